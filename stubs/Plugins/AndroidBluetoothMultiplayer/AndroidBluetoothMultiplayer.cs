// Stand-in for the Android Bluetooth Multiplayer plugin (LostPolygon), which carries Unity's legacy
// networking over Bluetooth. This machine's adapter is there and on; no other device is in range, so
// the device list finds none and a connection fails. A server started here listens. Each event is
// raised as the plugin does, in a later frame on the main thread.
using System;
using UnityEngine;

namespace LostPolygon.AndroidBluetoothMultiplayer
{
	public enum BluetoothMultiplayerMode
	{
		None,
		Server,
		Client,
	}

	public class BluetoothDevice
	{
		public BluetoothDevice(string address)
		{
			Address = address;
			Name = address;
		}

		public string Address { get; private set; }
		public string Name { get; private set; }
		public int DeviceClass { get; private set; }
		public bool IsConnectable { get; private set; }
	}

	public static class AndroidBluetoothMultiplayer
	{
		public static event Action ListeningStarted;
		public static event Action ListeningStopped;
		public static event Action AdapterEnabled;
		public static event Action AdapterEnableFailed;
		public static event Action AdapterDisabled;
		public static event Action<int> DiscoverabilityEnabled;
		public static event Action DiscoverabilityEnableFailed;
		public static event Action<BluetoothDevice> ConnectedToServer;
		public static event Action<BluetoothDevice> ConnectionToServerFailed;
		public static event Action<BluetoothDevice> DisconnectedFromServer;
		public static event Action<BluetoothDevice> ClientConnected;
		public static event Action<BluetoothDevice> ClientDisconnected;
		public static event Action<BluetoothDevice> DevicePicked;

		static BluetoothMultiplayerMode mode;
		static bool listening;
		static bool verbose;

		static AndroidBluetoothMultiplayer()
		{
			EngineHost.OnReset += () => { mode = BluetoothMultiplayerMode.None; listening = false; };
		}

		static void Log(string line)
		{
			if (verbose)
				Debug.Log("Bluetooth: " + line);
		}

		public static bool Initialize(string uuid)
		{
			Log("initialized for " + uuid);
			return true;
		}

		public static void SetVerboseLog(bool on)
		{
			verbose = on;
		}

		public static bool GetIsBluetoothAvailable()
		{
			return true;
		}

		public static bool GetIsBluetoothEnabled()
		{
			return true;
		}

		public static BluetoothMultiplayerMode GetCurrentMode()
		{
			return mode;
		}

		public static void RequestEnableBluetooth()
		{
			PluginCallbacks.Post(() => AdapterEnabled?.Invoke());
		}

		public static void RequestEnableDiscoverability(int seconds)
		{
			PluginCallbacks.Post(() => DiscoverabilityEnabled?.Invoke(seconds));
		}

		public static void StartServer(int port)
		{
			mode = BluetoothMultiplayerMode.Server;
			Log("server on port " + port);
			StartListening();
		}

		public static void StartListening()
		{
			if (mode != BluetoothMultiplayerMode.Server || listening)
				return;
			listening = true;
			PluginCallbacks.Post(() => ListeningStarted?.Invoke());
		}

		public static void StopListening()
		{
			if (!listening)
				return;
			listening = false;
			PluginCallbacks.Post(() => ListeningStopped?.Invoke());
		}

		// Discovery only runs while the device list is open, which closes at once here.
		public static void StopDiscovery()
		{
			Log("no discovery running");
		}

		public static void Stop()
		{
			StopListening();
			mode = BluetoothMultiplayerMode.None;
		}

		public static void ShowDeviceList(bool showAllDeviceTypes)
		{
			Log("no device in range");
		}

		public static void Connect(string address, int port)
		{
			Log("no device " + address + " in range");
			var device = new BluetoothDevice(address);
			PluginCallbacks.Post(() => ConnectionToServerFailed?.Invoke(device));
		}
	}
}
