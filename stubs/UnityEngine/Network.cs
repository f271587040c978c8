// Stand-in for Unity's legacy networking (Network): this process is its only peer. A server can be
// started here; a connection can only reach a server of this process, and a process that runs the
// server cannot also connect to it, so a connection never comes up and nothing travels to another
// peer. Network messages (OnServerInitialized, OnFailedToConnect, OnDisconnectedFromServer) reach
// every active object in a later frame, as in Unity.
using System.Diagnostics;

namespace UnityEngine
{
	public enum NetworkPeerType
	{
		Disconnected = 0,
		Server = 1,
	}

	public enum NetworkConnectionError
	{
		AlreadyConnectedToAnotherServer = -1,
		NoError = 0,
		ConnectionFailed = 15,
	}

	public struct NetworkPlayer
	{
	}

	public struct NetworkMessageInfo
	{
		public double timestamp;
	}

	public static class Network
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static NetworkPeerType peer;
		static int lastViewId;

		static Network()
		{
			EngineHost.OnReset += () => peer = NetworkPeerType.Disconnected;
		}

		public static bool isServer
		{
			get { return peer == NetworkPeerType.Server; }
		}

		public static NetworkPeerType peerType
		{
			get { return peer; }
		}

		public static double time
		{
			get { return clock.Elapsed.TotalSeconds; }
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peer != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			peer = NetworkPeerType.Server;
			Tell("OnServerInitialized", null);
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string ip, int remotePort)
		{
			if (peer != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			Tell("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			if (peer == NetworkPeerType.Disconnected)
				return;
			peer = NetworkPeerType.Disconnected;
			Tell("OnDisconnectedFromServer", null);
		}

		public static NetworkViewID AllocateViewID()
		{
			return new NetworkViewID(++lastViewId);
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
}
