// Stand-in for the game server's game data and player records (see GameServer.cs): the data
// file gamedata.json and the language folder beside the program, and the state of one player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using tellalix.protocol;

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
		public IEnumerable<int> Tracks { get { return Root["const_table"]["trackTableInfo"]["trackTable"].AsObject().Select(t => int.Parse(t.Key)); } }

		/// <summary>
		/// The languages served: one file language/NAME.txt each.
		/// </summary>
		public IEnumerable<string> Languages
		{
			get { return Directory.GetFiles(Path.Combine(Dir, "language"), "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal); }
		}

		/// <summary>
		/// A player's start, from the new_player section: "info" in the shape of the player info
		/// answer, "coinShop" that of the coin shop table, "messages" the mailbox.
		/// </summary>
		public Player NewPlayer(long playerNo, string nickname)
		{
			Player player = new Player
			{
				PlayerNo = playerNo,
				Nickname = nickname,
				Info = ProtocolJson.Fill(new gc_ls_player_info_ans(), Root["new_player"]["info"]),
				CoinShop = ProtocolJson.Fill(new player_card_coin_shop_table_info(), Root["new_player"]["coinShop"])
			};
			player.Start(Root);
			return player;
		}
	}

	public partial class Player
	{
		public long PlayerNo;
		public string Nickname;
		public string CountryCode;
		public int LanguageCode;
		public int SessionId;
		public int ChatSessionId;
		public int SessionKey;
		public int AttendanceDay;
		public int AttendanceCount;

		/// <summary>
		/// The player's own data, kept in the shape of the player info answer (money, level,
		/// cars, cards, stages, crew, progress flags).
		/// </summary>
		public gc_ls_player_info_ans Info;
		public player_card_coin_shop_table_info CoinShop;
		public readonly PlayerRaces Races = new PlayerRaces();

		public int Prop(PROPERTYTABLE key)
		{
			return Info.GetAnswerInfo().GetPropTable((short)key);
		}

		public void AddMoney(short key, int amount)
		{
			Info.GetMoneyInfo().SetPropTable(key, Info.GetMoneyInfo().GetPropTable(key) + amount);
		}
	}
}
