// Stand-in for the game server (login server, lobby server and content server), which is not in
// the repo. One process on loopback: it keeps each player's state in memory, reads its game data
// from gamedata.json beside it, and answers every request with one gc_compressed_ans built from
// that state and the request's own values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using ICSharpCode.SharpZipLib.BZip2;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		public const string Host = "127.0.0.1";

		delegate IObjectBase Handler(Session session, IObjectBase request);

		readonly object sync = new object();
		readonly GameData data;
		readonly ContentServer content;
		readonly Random random = new Random();
		readonly List<TcpListener> listeners = new List<TcpListener>();
		readonly List<Session> sessions = new List<Session>();
		readonly Dictionary<uint, Type> messageTypes = new Dictionary<uint, Type>();
		readonly Dictionary<uint, Handler> authHandlers = new Dictionary<uint, Handler>();
		readonly Dictionary<uint, Handler> lobbyHandlers = new Dictionary<uint, Handler>();

		public int AuthPort { get; private set; }
		public int LobbyPort { get; private set; }
		public int HttpPort { get { return content.Port; } }
		public string ContentUrl { get { return "http://" + Host + ":" + HttpPort + "/"; } }

		/// <summary>
		/// A test's switch: while false, requests are read and nothing is answered, as by a server
		/// that hangs.
		/// </summary>
		public bool Answering { get; set; }

		/// <summary>
		/// dataDir holds gamedata.json and the language folder; by default the program's own folder.
		/// </summary>
		public GameServer(string dataDir = null)
		{
			data = new GameData(dataDir ?? AppContext.BaseDirectory);
			content = new ContentServer(this, data);
			Answering = true;
			foreach (Type t in typeof(gc_compressed_ans).Assembly.GetTypes())
			{
				if (t.IsAbstract || !typeof(IObjectBase).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null) continue;
				messageTypes[((IObjectBase)Activator.CreateInstance(t)).RuntimeTypeInfo().Id] = t;
			}
			AddAuthHandlers();
			AddLobbyHandlers();
		}

		/// <summary>
		/// Opens the three ports on loopback; 0 takes a free port.
		/// </summary>
		public void Start(int httpPort = 0, int authPort = 0, int lobbyPort = 0)
		{
			AuthPort = Listen(authPort, Def.TELLALIX_AUTH_CRYPTO_KEY(), authHandlers);
			LobbyPort = Listen(lobbyPort, Def.TELLALIX_LOBBY_CRYPTO_SEED(), lobbyHandlers);
			content.Start(httpPort);
		}

		public void Stop()
		{
			content.Stop();
			lock (sync)
			{
				foreach (TcpListener l in listeners) l.Stop();
				foreach (Session s in sessions) s.Client.Close();
				listeners.Clear();
				sessions.Clear();
			}
		}

		void On<TReq>(Dictionary<uint, Handler> table, Func<Session, TReq, IObjectBase> handler) where TReq : IObjectBase, new()
		{
			table[new TReq().RuntimeTypeInfo().Id] = (s, r) => handler(s, (TReq)r);
		}

		int Listen(int port, ulong key, Dictionary<uint, Handler> handlers)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			lock (sync) listeners.Add(listener);
			byte[] keyBytes = BitConverter.GetBytes(key).Reverse().ToArray();
			new Thread(() => Accept(listener, keyBytes, handlers)) { IsBackground = true }.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		void Accept(TcpListener listener, byte[] key, Dictionary<uint, Handler> handlers)
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
				Session session = new Session(client, key);
				lock (sync) sessions.Add(session);
				new Thread(() => Serve(session, handlers)) { IsBackground = true }.Start();
			}
		}

		void Serve(Session session, Dictionary<uint, Handler> handlers)
		{
			uint typeId;
			byte[] body;
			while (session.Link.Receive(out typeId, out body))
			{
				gc_compressed_ans reply;
				lock (sync)
				{
					if (!Answering) continue;
					reply = Pack(Answer(session, typeId, body, handlers));
				}
				session.Link.Send(reply);
			}
			lock (sync) sessions.Remove(session);
			session.Client.Close();
		}

		IObjectBase Answer(Session session, uint typeId, byte[] body, Dictionary<uint, Handler> handlers)
		{
			Type type;
			if (!messageTypes.TryGetValue(typeId, out type)) return null;
			IObjectBase request = (IObjectBase)Activator.CreateInstance(type);
			Handler handler;
			if (!request.Deserialize(new MemoryStream(body)) || !handlers.TryGetValue(typeId, out handler)) return Refuse(type, ErrorCode.SYSTEM_ERROR);
			return handler(session, request);
		}

		/// <summary>
		/// The request's answer (its name with _ans for _req) carrying only a result code; a request
		/// the server does not serve, or that does not decode, gets SYSTEM_ERROR.
		/// </summary>
		static IObjectBase Refuse(Type requestType, short result)
		{
			string name = requestType.FullName;
			Type answerType = name.EndsWith("_req") ? requestType.Assembly.GetType(name.Substring(0, name.Length - 4) + "_ans") : null;
			if (answerType == null) return null;
			IObjectBase answer = (IObjectBase)Activator.CreateInstance(answerType);
			MethodInfo setResult = answerType.GetMethod("SetResult", new[] { typeof(short) });
			if (setResult != null) setResult.Invoke(answer, new object[] { result });
			return answer;
		}

		/// <summary>
		/// The answer's bytes compressed as Util.DecompressServerAnswer reads them: their length as
		/// a 4-byte little-endian int, then a BZip2 stream. A request with no known answer type gets
		/// a bare result code, which no answer decodes from.
		/// </summary>
		static gc_compressed_ans Pack(IObjectBase answer)
		{
			MemoryStream plain = new MemoryStream();
			if (answer != null) answer.Serialize(plain);
			else new BinaryWriter(plain).Write(ErrorCode.SYSTEM_ERROR);
			MemoryStream packed = new MemoryStream();
			packed.Write(BitConverter.GetBytes((int)plain.Length), 0, 4);
			using (BZip2OutputStream bzip = new BZip2OutputStream(packed) { IsStreamOwner = false })
			{
				bzip.Write(plain.ToArray(), 0, (int)plain.Length);
			}
			gc_compressed_ans reply = new gc_compressed_ans();
			reply.SetData(packed.ToArray());
			return reply;
		}

		int NewId()
		{
			return random.Next(1, int.MaxValue);
		}

		class Session
		{
			public readonly TcpClient Client;
			public readonly Link Link;
			public Player Player;
			public int LsSessionId;

			public Session(TcpClient client, byte[] key)
			{
				Client = client;
				Link = new Link(client.GetStream());
				Link.SetCryptoKey(key);
			}
		}
	}
}
