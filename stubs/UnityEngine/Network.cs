// Stand-in for Unity's legacy networking (Network) between two games: the server and one client. Its
// messages travel over the link that the Bluetooth plugin stand-in makes to the other game on this
// machine (the tunnel); without one, a connection fails. A server started here takes the client that
// connects over the link; a client connects to the server at the link's other end. Each peer tells
// the other of a disconnect, and a link that ends drops the connection. Network messages
// (OnServerInitialized, OnPlayerConnected, OnConnectedToServer, OnFailedToConnect,
// OnPlayerDisconnected, OnDisconnectedFromServer) reach every active object in a later frame, as in
// Unity. Network.time is this machine's clock, which both games share, as peers share it in Unity.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public enum NetworkPeerType
	{
		Disconnected = 0,
		Server = 1,
		Client = 2,
		Connecting = 3,
	}

	public enum NetworkConnectionError
	{
		AlreadyConnectedToAnotherServer = -1,
		NoError = 0,
		ConnectionFailed = 15,
	}

	public struct NetworkPlayer
	{
		internal int index;
	}

	public struct NetworkMessageInfo
	{
		public double timestamp;
	}

	public static class Network
	{
		// what travels between the peers: the first byte of each message
		internal const byte Connect_ = 1, Accepted = 2, Refused = 3, Disconnect_ = 4, Rpc = 5, State = 6;

		static NetworkPeerType peer;
		static bool otherConnected;
		static int lastViewId;
		internal static int playerIndex;

		// sends a message to the other game (set by the Bluetooth plugin while its link is up)
		internal static Action<byte[]> tunnel;

		static Network()
		{
			EngineHost.OnReset += () => { peer = NetworkPeerType.Disconnected; otherConnected = false; tunnel = null; };
		}

		public static bool isServer
		{
			get { return peer == NetworkPeerType.Server; }
		}

		public static bool isClient
		{
			get { return peer == NetworkPeerType.Client; }
		}

		public static NetworkPeerType peerType
		{
			get { return peer; }
		}

		public static double time
		{
			get { return Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency; }
		}

		// there is another peer to send to
		internal static bool connected
		{
			get { return otherConnected && tunnel != null; }
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peer != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			peer = NetworkPeerType.Server;
			playerIndex = 0;
			Tell("OnServerInitialized", null);
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string ip, int remotePort)
		{
			if (peer != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			if (tunnel == null)
			{
				Tell("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				return NetworkConnectionError.NoError;
			}
			peer = NetworkPeerType.Connecting;
			tunnel(new[] { Connect_ });
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			if (peer == NetworkPeerType.Disconnected)
				return;
			if (connected)
				tunnel(new[] { Disconnect_ });
			peer = NetworkPeerType.Disconnected;
			otherConnected = false;
			Tell("OnDisconnectedFromServer", null);
		}

		public static NetworkViewID AllocateViewID()
		{
			return new NetworkViewID(playerIndex, ++lastViewId);
		}

		// a message from the other game
		internal static void Receive(byte[] message)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(message));
			switch (reader.ReadByte())
			{
			case Connect_:
				bool take = peer == NetworkPeerType.Server && !otherConnected;
				tunnel(new[] { take ? Accepted : Refused });
				if (take)
				{
					otherConnected = true;
					NetworkSync.Begin();
					Tell("OnPlayerConnected", new NetworkPlayer { index = 1 });
				}
				break;
			case Accepted:
				peer = NetworkPeerType.Client;
				playerIndex = 1;
				otherConnected = true;
				NetworkSync.Begin();
				Tell("OnConnectedToServer", null);
				break;
			case Refused:
				peer = NetworkPeerType.Disconnected;
				Tell("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				break;
			case Disconnect_:
				Dropped();
				break;
			case Rpc:
				NetworkView.ReceiveRpc(reader);
				break;
			case State:
				NetworkView.ReceiveState(reader);
				break;
			}
		}

		// the link to the other game ended
		internal static void TunnelClosed()
		{
			tunnel = null;
			if (peer == NetworkPeerType.Connecting)
			{
				peer = NetworkPeerType.Disconnected;
				Tell("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			}
			else if (otherConnected)
				Dropped();
		}

		static void Dropped()
		{
			otherConnected = false;
			if (peer == NetworkPeerType.Server)
				Tell("OnPlayerDisconnected", new NetworkPlayer { index = 1 });
			else if (peer == NetworkPeerType.Client)
			{
				peer = NetworkPeerType.Disconnected;
				Tell("OnDisconnectedFromServer", null);
			}
		}

		static void Tell(string message, object value)
		{
			PluginCallbacks.Post(() =>
			{
				foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
					go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			});
		}
	}

	// Sends the state of this peer's observed views to the other, 15 times a second, as Unity does.
	internal class NetworkSync : MonoBehaviour
	{
		static NetworkSync running;
		double next;

		internal static void Begin()
		{
			if (running)
				return;
			GameObject go = new GameObject("NetworkSync");
			DontDestroyOnLoad(go);
			running = go.AddComponent<NetworkSync>();
		}

		void Update()
		{
			if (!Network.connected || Network.time < next)
				return;
			next = Network.time + 1.0 / 15;
			foreach (NetworkView view in (NetworkView[])FindObjectsOfType(typeof(NetworkView)))
				view.SendState();
		}
	}
}
