// Stand-in for the Android Bluetooth Multiplayer plugin (LostPolygon), which carries Unity's legacy
// networking over Bluetooth. Here the radio is this machine's loopback: this adapter is there and on,
// and the other device in range is another game running on this machine. A server started here
// listens on the port of the setting GAME_BLUETOOTH_PORT (default 18090); the device list of another
// game finds it there, with its name, and picking it connects the two (while the server listens, one
// guest at a time). Unity's networking (see Network) then travels over that link; when one side stops,
// the other hears of it. Each event is raised as the plugin does, in a later frame on the main thread.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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
		public BluetoothDevice(string address, string name)
		{
			Address = address;
			Name = name;
			IsConnectable = true;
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

		// what a device that knocks asks for: its name (the other's device list), or a connection
		const byte AskName = 1, AskJoin = 2;

		static readonly object gate = new object();
		static BluetoothMultiplayerMode mode;
		static bool listening;
		static bool verbose;
		static TcpListener server;
		static Link link;
		static GameObject deviceList;

		static AndroidBluetoothMultiplayer()
		{
			EngineHost.OnReset += Close;
		}

		static void Log(string line)
		{
			if (verbose)
				Debug.Log("Bluetooth: " + line);
		}

		static int Port
		{
			get
			{
				int port;
				return int.TryParse(Environment.GetEnvironmentVariable("GAME_BLUETOOTH_PORT"), out port) ? port : 18090;
			}
		}

		// this adapter's name, as the other device's list shows it
		static string Name
		{
			get { return SystemInfo.deviceModel + " " + SystemInfo.deviceUniqueIdentifier.Substring(0, 6); }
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

		// port: the one Unity's networking uses on both sides, which the link carries
		public static void StartServer(int port)
		{
			mode = BluetoothMultiplayerMode.Server;
			server = new TcpListener(IPAddress.Loopback, Port);
			server.Start();
			string name = Name;
			new Thread(() => Answer(server, name)) { IsBackground = true }.Start();
			Log("server on port " + Port);
			StartListening();
		}

		// the server's side: each device that knocks gets this adapter's name, or (while listening and
		// free) the link
		static void Answer(TcpListener listener, string adapter)
		{
			while (true)
			{
				Link other;
				try { other = new Link(listener.AcceptTcpClient()); }
				catch (Exception) { return; }
				try
				{
					byte ask = other.reader.ReadByte();
					string name = other.reader.ReadString();
					lock (gate)
					{
						bool join = ask == AskJoin && listening && link == null;
						other.writer.Write(join || ask == AskName);
						if (join || ask == AskName)
							other.writer.Write(adapter);
						if (!join)
						{
							other.Close();
							continue;
						}
						link = other;
					}
					other.device = new BluetoothDevice(other.Address, name);
					PluginCallbacks.Post(() =>
					{
						Network.tunnel = other.Send;
						ClientConnected?.Invoke(other.device);
					});
					other.Start(d => ClientDisconnected?.Invoke(d));
				}
				catch (IOException)
				{
					other.Close();
				}
			}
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

		// The device list looks once, when it opens.
		public static void StopDiscovery()
		{
			Log("no discovery running");
		}

		public static void Stop()
		{
			StopListening();
			Close();
		}

		static void Close()
		{
			lock (gate)
			{
				listening = false;
				mode = BluetoothMultiplayerMode.None;
				if (server != null)
					server.Stop();
				server = null;
				if (link != null)
					link.Close();
				link = null;
			}
		}

		// The system's device list (a window of its own): the device running a server on this
		// machine, by its name; tapping it picks it.
		public static void ShowDeviceList(bool showAllDeviceTypes)
		{
			BluetoothDevice device;
			try
			{
				Link other = new Link(new TcpClient("127.0.0.1", Port));
				device = new BluetoothDevice(other.Address, Knock(other, AskName));
				other.Close();
			}
			catch (Exception e) when (e is IOException || e is SocketException)
			{
				Log("no device in range");
				return;
			}
			if (deviceList)
				UnityEngine.Object.Destroy(deviceList);
			deviceList = new GameObject("BluetoothDeviceList");
			GameObject entry = new GameObject("Device0");
			entry.transform.parent = deviceList.transform;
			entry.AddComponent<UILabel>().text = device.Name;
			EventDelegate.Add(entry.AddComponent<UIButton>().onClick, () =>
			{
				UnityEngine.Object.Destroy(deviceList);
				PluginCallbacks.Post(() => DevicePicked?.Invoke(device));
			});
		}

		static string Knock(Link other, byte ask)
		{
			other.writer.Write(ask);
			other.writer.Write(Name);
			return other.reader.ReadBoolean() ? other.reader.ReadString() : null;
		}

		public static void Connect(string address, int port)
		{
			string[] hostAndPort = address.Split(':');
			BluetoothDevice device = new BluetoothDevice(address, address);
			try
			{
				Link other = new Link(new TcpClient(hostAndPort[0], int.Parse(hostAndPort[1])));
				string name = Knock(other, AskJoin);
				if (name == null)
					throw new IOException("refused");
				other.device = device = new BluetoothDevice(address, name);
				lock (gate)
				{
					link = other;
					mode = BluetoothMultiplayerMode.Client;
				}
				Network.tunnel = other.Send;
				PluginCallbacks.Post(() => ConnectedToServer?.Invoke(other.device));
				other.Start(d => DisconnectedFromServer?.Invoke(d));
			}
			catch (Exception e) when (e is IOException || e is SocketException)
			{
				Log("no connection to " + address + ": " + e.Message);
				PluginCallbacks.Post(() => ConnectionToServerFailed?.Invoke(device));
			}
		}

		// One connection to the other device. Once made, it carries Unity's networking both ways; its
		// messages and its end reach the main thread in a later frame.
		sealed class Link
		{
			readonly TcpClient client;
			internal readonly BinaryReader reader;
			internal readonly BinaryWriter writer;
			internal BluetoothDevice device;
			volatile bool closed;

			internal Link(TcpClient client)
			{
				this.client = client;
				client.NoDelay = true;
				reader = new BinaryReader(client.GetStream());
				writer = new BinaryWriter(client.GetStream());
			}

			internal string Address
			{
				get { return "127.0.0.1:" + ((IPEndPoint)client.Client.RemoteEndPoint).Port; }
			}

			// ended: the event this side raises when the other ends the link
			internal void Start(Action<BluetoothDevice> ended)
			{
				new Thread(() =>
				{
					try
					{
						while (true)
						{
							byte[] message = reader.ReadBytes(reader.ReadInt32());
							PluginCallbacks.Post(() => { if (!closed) Network.Receive(message); });
						}
					}
					catch (Exception) when (!closed)
					{
						PluginCallbacks.Post(() =>
						{
							if (closed)
								return;
							Close();
							lock (gate)
							{
								if (link == this)
									link = null;
								if (mode == BluetoothMultiplayerMode.Client)
									mode = BluetoothMultiplayerMode.None;
							}
							Network.TunnelClosed();
							ended(device);
						});
					}
					catch (Exception)
					{
					}
				}) { IsBackground = true }.Start();
			}

			internal void Send(byte[] message)
			{
				try
				{
					lock (writer)
					{
						writer.Write(message.Length);
						writer.Write(message);
					}
				}
				catch (IOException)
				{
				}
			}

			internal void Close()
			{
				closed = true;
				client.Close();
				if (Network.tunnel == Send)
					Network.tunnel = null;
			}
		}
	}
}
