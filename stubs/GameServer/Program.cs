// Stand-in for the game server (see GameServer.cs): starts it on the ports that
// GAME_SERVER_HTTP_PORT, GAME_SERVER_AUTH_PORT and GAME_SERVER_LOBBY_PORT name (defaults 18080,
// 18081, 18082; 0 takes a free port), prints them, and serves until the process is stopped.
using System;
using System.Threading;

namespace LocalServer
{
	static class Program
	{
		static int Port(string name, int fallback)
		{
			int port;
			return int.TryParse(Environment.GetEnvironmentVariable(name), out port) ? port : fallback;
		}

		static void Main()
		{
			GameServer server = new GameServer();
			server.Start(Port("GAME_SERVER_HTTP_PORT", 18080), Port("GAME_SERVER_AUTH_PORT", 18081), Port("GAME_SERVER_LOBBY_PORT", 18082));
			Console.WriteLine("content server  GAME_CONTENT_URL=" + server.ContentUrl);
			Console.WriteLine("login server    " + GameServer.Host + ":" + server.AuthPort);
			Console.WriteLine("lobby server    " + GameServer.Host + ":" + server.LobbyPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
