// Stand-in for the game server's game data and player records (see GameServer.cs): the data
// file gamedata.json and the language folder beside the program, and the state of one player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace LocalServer
{
	public class GameData
	{
		public readonly string Dir;
		public readonly JsonObject Root;

		public GameData(string dir)
		{
			Dir = dir;
			Root = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "gamedata.json"))).AsObject();
		}

		public int ClientVersion { get { return (int)Root["client_version"]; } }
		public int RequestTimeout { get { return (int)Root["request_timeout"]; } }
		public IEnumerable<string> Bundles { get { return Root["bundles"].AsArray().Select(b => (string)b); } }
		public IEnumerable<int> Tracks { get { return Root["tracks"].AsArray().Select(t => (int)t["no"]); } }

		/// <summary>
		/// The languages served: one file language/NAME.txt each.
		/// </summary>
		public IEnumerable<string> Languages
		{
			get { return Directory.GetFiles(Path.Combine(Dir, "language"), "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal); }
		}

		public Player NewPlayer(long playerNo, string nickname)
		{
			return new Player { PlayerNo = playerNo, Nickname = nickname };
		}
	}

	public class Player
	{
		public long PlayerNo;
		public string Nickname;
		public string CountryCode;
		public int LanguageCode;
		public int SessionId;
		public int ChatSessionId;
		public int SessionKey;
	}
}
