// Stand-in for the game's content server (see GameServer.cs), over HTTP on loopback:
//   /api/v1/ServerInfo?platform_no=&lang_no=&client_ver=&device_id=&country_code=
//       the JSON that BundleData reads: asset_url (this server's /bundle/), the login server's
//       address, request_timeout, bundle_list, language_info ({"Language": [{"name", "url"}],
//       "Font": {language name: font name}}), and "update" for an old client;
//   /language/NAME.txt  a language file ("KEY = value" lines);
//   /bundle/NAME.unity3d  a blank asset bundle for each name in the bundle list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace LocalServer
{
	/// <summary>
	/// Serves HTTP on loopback from a background thread; given port 0, Start first binds a
	/// TcpListener briefly to pick a free port. Stop closes the listener, and the exception that
	/// GetContext then throws ends the serving loop. Requests are answered by path: unknown paths
	/// and unlisted names get 404, and thrown errors get 500. Each bundle length in ServerInfo
	/// matches the bundle served, since both come from BlankBundle. A client version below the
	/// data's gets an essential update entry.
	/// </summary>
	class ContentServer
	{
		readonly GameServer server;
		readonly GameData data;
		HttpListener listener;

		public int Port { get; private set; }

		public ContentServer(GameServer server, GameData data)
		{
			this.server = server;
			this.data = data;
		}

		public void Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add("http://" + GameServer.Host + ":" + port + "/");
			listener.Start();
			Port = port;
			HttpListener l = listener;
			new Thread(() => Serve(l)) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			if (listener != null) listener.Close();
			listener = null;
		}

		void Serve(HttpListener l)
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = l.GetContext(); }
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
				try
				{
					Answer(context.Request, context.Response);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("content server: " + e);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		void Answer(HttpListenerRequest request, HttpListenerResponse response)
		{
			string path = request.Url.AbsolutePath;
			byte[] body = null;
			if (path == "/api/v1/ServerInfo")
			{
				int clientVersion;
				int.TryParse(request.QueryString["client_ver"], out clientVersion);
				body = Encoding.UTF8.GetBytes(ServerInfo(clientVersion).ToJsonString());
				response.ContentType = "application/json";
			}
			else if (path.StartsWith("/language/") && path.EndsWith(".txt"))
			{
				string name = path.Substring(10, path.Length - 14);
				if (data.Languages.Contains(name)) body = File.ReadAllBytes(Path.Combine(data.Dir, "language", name + ".txt"));
				response.ContentType = "text/plain; charset=utf-8";
			}
			else if (path.StartsWith("/bundle/") && path.EndsWith(".unity3d"))
			{
				string name = path.Substring(8, path.Length - 16);
				if (BundleNames().Contains(name)) body = BlankBundle(name);
			}
			if (body == null)
			{
				response.StatusCode = 404;
				return;
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
		}

		JsonObject ServerInfo(int clientVersion)
		{
			string url = server.ContentUrl;
			JsonArray languages = new JsonArray();
			foreach (string language in data.Languages)
			{
				languages.Add(new JsonObject { ["name"] = language, ["url"] = url + "language/" + language + ".txt" });
			}
			JsonObject bundles = new JsonObject();
			// The track bundles load when a race needs them, the others at start.
			foreach (string name in BundleNames())
			{
				bundles[name + ".unity3d"] = BundleEntry(name, data.Bundles.Contains(name));
			}
			JsonObject info = new JsonObject
			{
				["server_name"] = "local",
				["asset_url"] = url + "bundle/",
				["record_enable"] = data.Root["record_enable"].DeepClone(),
				["request_timeout"] = data.RequestTimeout,
				["auth_server"] = new JsonObject { ["ip"] = GameServer.Host, ["port"] = server.AuthPort },
				["language_info"] = new JsonObject { ["Language"] = languages, ["Font"] = data.Root["fonts"].DeepClone() },
				["bundle_list"] = bundles
			};
			if (clientVersion < data.ClientVersion)
			{
				info["update"] = new JsonObject
				{
					["message"] = "A new version (" + data.ClientVersion + ") is out.",
					["install_url"] = url + "install",
					["ver"] = data.ClientVersion,
					["essential"] = true
				};
			}
			return info;
		}

		IEnumerable<string> BundleNames()
		{
			return data.Bundles.Concat(data.Tracks.Select(t => t.ToString()));
		}

		// A crc of "0" asks for no check.
		JsonObject BundleEntry(string name, bool initDownload)
		{
			return new JsonObject
			{
				["ver"] = 1,
				["cache"] = true,
				["crc"] = "0",
				["length"] = BlankBundle(name).Length,
				["InitDownload"] = initDownload
			};
		}

		// A blank bundle holds only its name.
		static byte[] BlankBundle(string name)
		{
			return Encoding.UTF8.GetBytes(name);
		}
	}
}
