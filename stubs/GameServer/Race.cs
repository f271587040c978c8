// Stand-in for the game server's lobby server (see GameServer.cs): what every race mode shares.
// A race start spends the car's gasoline and the race items the player does not own yet, and
// hands out a server key that the finish must bring back; a finish pays coins and experience
// (the level follows the const table's level steps) and keeps each player's best time and ghost
// per course, for the rankings and as the ghost a later race runs against. The rivals of
// gamedata.json race every course at their lap time, so the lists are never empty.
using System;
using System.Collections.Generic;
using System.Linq;
using tellalix;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	/// <summary>
	/// One racer's best time on a course; a rival's has no ghost.
	/// </summary>
	public class RaceRecord
	{
		public long PlayerNo;
		public string Nickname;
		public string Country;
		public int CarNo;
		public int CarLv;
		public int Driver;
		public int Mechanic;
		public int Time;
		public int StartPosition;
		public long Date;
		public byte[] Ghost;
	}

	/// <summary>
	/// A player's racing state: the race running now and the progress of the modes.
	/// </summary>
	public class PlayerRaces
	{
		/// <summary>
		/// The server key of the race started last (0: none running), its course and car.
		/// </summary>
		public int Key;
		public string Course;
		public int CarNo;
		public readonly player_mission_progress_table_info Missions = new player_mission_progress_table_info();
		public int LeagueClass = 1;
		/// <summary>
		/// The day the league's daily reward was paid last, and how many days it was paid.
		/// </summary>
		public int LeagueRewardDay;
		public int LeagueRewardDays;
		public int CupPoints;
		/// <summary>
		/// Chances left per joined cup ("cup:CLASS:CUP" or "expert:CLASS:CUP").
		/// </summary>
		public readonly Dictionary<string, int> CupChances = new Dictionary<string, int>();
		/// <summary>
		/// The stage race the last clan mission key was given for, and that key.
		/// </summary>
		public int ClanMissionKey;
		public game_clan_mission_race_info ClanMissionRace;
		/// <summary>
		/// The time of the ghost a clan match race started against (0: none).
		/// </summary>
		public int GhostTime;
		/// <summary>
		/// The day the clan car rents were counted on.
		/// </summary>
		public int RentDay;
		public bool Push = true;
	}

	public partial class GameServer
	{
		readonly Dictionary<string, Dictionary<long, RaceRecord>> records = new Dictionary<string, Dictionary<long, RaceRecord>>();
		List<RaceRecord> rivals;

		/// <summary>
		/// The rivals of gamedata.json: each has a lap time its records on any course are made of.
		/// </summary>
		List<RaceRecord> Rivals
		{
			get
			{
				return rivals ?? (rivals = data.Root["rivals"].AsArray().Select(r => new RaceRecord
				{
					PlayerNo = (long)r["playerNo"], Nickname = (string)r["nickname"], Country = (string)r["country"],
					CarNo = (int)r["carNo"], CarLv = (int)r["carLv"], Time = (int)r["lapTime"]
				}).ToList());
			}
		}

		game_config_info Config()
		{
			return ((gc_ls_game_config_ans)GameConfig()).GetConfigInfo();
		}

		static short K(Enum key)
		{
			return Convert.ToInt16(key);
		}

		static int Now()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		static void SetPlayerNo(Dictionary<short, int> props, long playerNo)
		{
			props[prop.player_no_high] = (int)(playerNo >> 32);
			props[prop.player_no_low] = (int)playerNo;
		}

		static void CopyMoney(Player player, player_money_info money)
		{
			foreach (KeyValuePair<short, int> m in player.Info.GetMoneyInfo().GetPropTable()) money.SetPropTable(m.Key, m.Value);
		}

		static void CopyLevel(Player player, player_level_info level)
		{
			foreach (KeyValuePair<short, int> l in player.Info.GetLevelInfo().GetPropTable()) level.SetPropTable(l.Key, l.Value);
		}

		static player_car_info PlayerCar(Player player, int carNo)
		{
			player_car_info car;
			return player.Cars.TryGetValue((short)carNo, out car) ? car : null;
		}

		/// <summary>
		/// Starts a race of the player's car (or, with rentPlayerNo, of a clan mate's title car, which
		/// burns no gasoline; player_rules' rent_max a day): the gasoline the car's grade uses, the items the player does not hold
		/// bought at the item table's price, a new server key; fills the answer's key, team skill,
		/// money, car and the car's stats at its level. Returns the result code.
		/// </summary>
		short BeginRace(Player player, string course, int carNo, short[] items, long rentPlayerNo, player_answer_info info, player_money_info money, game_car_level_stat_info stat, player_car_table_info cars)
		{
			Player owner = player;
			if (rentPlayerNo != 0)
			{
				if (player.Races.RentDay != Now() / 86400) player.RentsToday = 0;
				player.Races.RentDay = Now() / 86400;
				if (!players.TryGetValue(rentPlayerNo, out owner) || owner.ClanNo == 0 || owner.ClanNo != player.ClanNo || player.RentsToday >= Rule("rent_max")) return ErrorCode.CODE_EMPTY_RENT_CAR;
			}
			player_car_info car = PlayerCar(owner, carNo);
			if (car == null) return rentPlayerNo != 0 ? ErrorCode.CODE_EMPTY_RENT_CAR : ErrorCode.SYSTEM_ERROR;
			game_car_gasoline_info gasoline;
			int gas = owner == player && Tables.GetCarGasolineTableInfo().GetGasolineTable().TryGetValue((short)(carNo / 1000), out gasoline) ? gasoline.GetPropTable(prop.consume_count) : 0;
			if (car.GetPropTable(K(CarProp.CAR_GASOLINE)) < gas) return ErrorCode.SYSTEM_ERROR;
			Dictionary<short, game_shop_item_info> shop = ProtocolJson.Fill(new gc_ls_player_item_ans(), data.Root["item"]).GetItemTableInfo().GetItemTable();
			int cost = 0;
			game_shop_item_info price;
			foreach (short item in items)
			{
				if (player.Money(item) == 0 && shop.TryGetValue(item, out price)) cost += price.GetPropTable(K(ShopItemProp.PURCHASE_PRICE));
			}
			if (player.Money(K(pl.coin)) < cost) return ErrorCode.COIN_SHORT;
			foreach (short item in items)
			{
				if (player.Money(item) > 0) player.AddMoney(item, -1);
			}
			player.AddMoney(K(pl.coin), -cost);
			car.SetPropTable(K(CarProp.CAR_GASOLINE), car.GetPropTable(K(CarProp.CAR_GASOLINE)) - gas);
			if (owner != player) player.RentsToday++;
			player.Races.Key = NewId();
			player.Races.Course = course;
			player.Races.CarNo = carNo;
			info.SetPropTable(K(answer_info.RACE_SERVER_KEY), player.Races.Key);
			TeamSkill(player, info);
			CopyMoney(player, money);
			if (owner == player) cars.SetCarTable((short)carNo, new player_car_info(car));
			game_car_info carInfo = GameCar(carNo);
			game_car_level_stat_info levelStat;
			if (carInfo != null && carInfo.GetLevelStatTableInfo().GetLevelStatTable().TryGetValue((short)car.GetPropTable(K(CarProp.CAR_LEVEL)), out levelStat))
			{
				foreach (KeyValuePair<short, int> s in levelStat.GetPropTable()) stat.SetPropTable(s.Key, s.Value);
			}
			return ErrorCode.SUCCESS;
		}

		/// <summary>
		/// The crew manager's team skill sets in one race in three: its level, then a duration and a
		/// volume that grow with the level (levels 1-5), as the local races work it out.
		/// </summary>
		void TeamSkill(Player player, player_answer_info info)
		{
			player_crew_info manager;
			int managerNo = player.Info.GetCrewSetInfo().GetPropTable(K(p_tbl.crew_set_table_4));
			int level = player.Info.GetCrewTableInfo().GetCrewTable().TryGetValue((short)managerNo, out manager) ? manager.GetPropTable(K(crew_prop_table.LEVEL)) : 0;
			bool sets = level >= 1 && level <= 5 && random.Next(3) == 0;
			info.SetPropTable(K(answer_info.FACTOR_CENTRY_TEAM_SKILL_LEVEL), level);
			info.SetPropTable(K(answer_info.FACTOR_CENTRY_TEAM_SKILL_EFFECT), sets ? level + 4 : 0);
			info.SetPropTable(K(answer_info.FACTOR_CENTRY_TEAM_SKILL_SUCCESS), sets ? 25 + level * 5 : 0);
		}

		/// <summary>
		/// A finish must bring back the key of the race running now, on its course; that race
		/// then ends.
		/// </summary>
		bool EndRace(Player player, player_request_info req, string course)
		{
			bool running = player.Races.Key != 0 && req.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY)) == player.Races.Key && player.Races.Course == course;
			if (running)
			{
				player.Races.Key = 0;
				CountQuestRace(player, course);
			}
			return running;
		}

		/// <summary>
		/// Pays coins and experience. A level starts at its row's experience in the const table's
		/// level table; at the last level the experience stays 0 (the result screens read 0 as the
		/// top level).
		/// </summary>
		void Reward(Player player, int coin, int exp)
		{
			player.AddMoney(K(pl.coin), coin);
			Dictionary<short, game_player_level_info> levels = Tables.GetPlayerLevelTableInfo().GetLevelTable();
			player_level_info level = player.Info.GetLevelInfo();
			int lv = level.GetPropTable(K(pl.level));
			if (!levels.ContainsKey((short)(lv + 1))) return;
			int total = level.GetPropTable(K(pl.exp)) + exp;
			while (levels.ContainsKey((short)(lv + 1)) && total >= levels[(short)(lv + 1)].GetPropTable((short)game_player_level_info.PropTableIndex.NECESSARY_EXP)) lv++;
			level.SetPropTable(K(pl.level), lv);
			level.SetPropTable(K(pl.exp), levels.ContainsKey((short)(lv + 1)) ? total : 0);
			OpenModes(player);
		}

		/// <summary>
		/// League, cup and clan open at the game config's levels; an open mode stays open.
		/// </summary>
		void OpenModes(Player player)
		{
			game_config_info config = Config();
			int lv = player.Info.GetLevelInfo().GetPropTable(K(pl.level));
			player_answer_info info = player.Info.GetAnswerInfo();
			if (lv >= config.GetPropTable(K(eProp.CLAN_OPEN_LEVEL_LEAGUE))) info.SetPropTable(K(PROPERTYTABLE.GAME_INFO_LEAGUE_PROGRESS), 1);
			if (lv >= config.GetPropTable(K(eProp.CLAN_OPEN_LEVEL_CUP))) info.SetPropTable(K(PROPERTYTABLE.GAME_INFO_CUP_PROGRESS), 1);
			if (lv >= config.GetPropTable(K(eProp.CLAN_OPEN_LEVEL_CLAN))) info.SetPropTable(K(PROPERTYTABLE.GAME_INFO_CLAN_PROGRESS), 1);
		}

		/// <summary>
		/// The modes' progress flags of a finish answer.
		/// </summary>
		static void CopyModes(Player player, player_answer_info answer)
		{
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_LEAGUE_PROGRESS), player.Prop(PROPERTYTABLE.GAME_INFO_LEAGUE_PROGRESS));
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_CUP_PROGRESS), player.Prop(PROPERTYTABLE.GAME_INFO_CUP_PROGRESS));
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_CLAN_PROGRESS), player.Prop(PROPERTYTABLE.GAME_INFO_CLAN_PROGRESS));
		}

		/// <summary>
		/// Keeps the player's time on a course if it is the best so far (with the ghost sent along);
		/// returns the best time before this race (0: none).
		/// </summary>
		int Record(Player player, string course, int time, byte[] ghost, int startPosition)
		{
			Dictionary<long, RaceRecord> course_;
			if (!records.TryGetValue(course, out course_)) records[course] = course_ = new Dictionary<long, RaceRecord>();
			RaceRecord best;
			course_.TryGetValue(player.PlayerNo, out best);
			int before = best != null ? best.Time : 0;
			if (time > 0 && (best == null || time < best.Time))
			{
				player_car_info car = PlayerCar(player, player.Races.CarNo);
				course_[player.PlayerNo] = new RaceRecord
				{
					PlayerNo = player.PlayerNo, Nickname = player.Nickname, Country = player.CountryCode, CarNo = player.Races.CarNo,
					CarLv = car != null ? car.GetPropTable(K(CarProp.CAR_LEVEL)) : 1, Time = time, StartPosition = startPosition, Date = Now(),
					Driver = player.Info.GetCrewSetInfo().GetPropTable(global::Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX),
					Mechanic = player.Info.GetCrewSetInfo().GetPropTable(global::Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX),
					Ghost = ghost != null && ghost.Length > 0 ? ghost : null
				};
			}
			return before;
		}

		/// <summary>
		/// Everyone's best on a course, fastest first: the players' records and the rivals at their
		/// lap time times the course's laps.
		/// </summary>
		List<RaceRecord> Standings(string course, int laps)
		{
			Dictionary<long, RaceRecord> course_;
			IEnumerable<RaceRecord> own = records.TryGetValue(course, out course_) ? course_.Values : Enumerable.Empty<RaceRecord>();
			return own.Concat(Rivals.Select(r => new RaceRecord
			{
				PlayerNo = r.PlayerNo, Nickname = r.Nickname, Country = r.Country, CarNo = r.CarNo, CarLv = r.CarLv, Time = r.Time * Math.Max(laps, 1)
			})).OrderBy(r => r.Time).ToList();
		}

		/// <summary>
		/// The fastest ghost on a course (another player's before the player's own), as a race
		/// start hands it out: car, start position, driver, nickname and the compressed replay.
		/// </summary>
		player_ghost_play_table_info Ghost(Player player, string course)
		{
			player_ghost_play_table_info ghost = new player_ghost_play_table_info();
			Dictionary<long, RaceRecord> course_;
			if (!records.TryGetValue(course, out course_)) return ghost;
			RaceRecord best = course_.Values.Where(r => r.Ghost != null).OrderBy(r => r.PlayerNo == player.PlayerNo).ThenBy(r => r.Time).FirstOrDefault();
			if (best == null) return ghost;
			ghost.SetPropTable(global::Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX, best.CarNo);
			ghost.SetPropTable(global::Player.PLAYER_GHOST_PLAY_TABLE_POSITION_ATTR_EQUAL_INDEX, best.StartPosition);
			ghost.SetPropTable(global::Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX, best.Driver);
			ghost.SetPropTable(K(player_ghost_play_table.CLEAR_TIME), best.Time);
			ghost.SetTextTable(global::Player.PLAYER_GHOST_PLAY_TABLE_USER_NAME_EQUAL_INDEX, best.Nickname);
			ghost.SetGhostInfo(best.Ghost);
			return ghost;
		}

		/// <summary>
		/// A world ranking of a course: the top ten and the five around the player, each row
		/// keyed by its rank.
		/// </summary>
		void WorldRank(Player player, string course, int laps, player_world_rank_table_info top, player_world_rank_table_info surround)
		{
			List<RaceRecord> standings = Standings(course, laps);
			int mine = standings.FindIndex(r => r.PlayerNo == player.PlayerNo) + 1;
			top.SetPlayerRank(mine);
			surround.SetPlayerRank(mine);
			for (int i = 0; i < standings.Count; i++)
			{
				if (i < 10) top.SetRankTable(i + 1, RankRow(standings[i], i + 1));
				if (mine > 0 && Math.Abs(i + 1 - mine) <= 2) surround.SetRankTable(i + 1, RankRow(standings[i], i + 1));
			}
		}

		static player_world_rank_info RankRow(RaceRecord r, int rank)
		{
			player_world_rank_info row = new player_world_rank_info();
			SetPlayerNo(row.GetPropTable(), r.PlayerNo);
			row.SetPropTable(K(PlayerPropType.WORLD_RANK), rank);
			row.SetPropTable(K(PlayerPropType.CLASS_A_NODE_NO), r.CarNo);
			row.SetPropTable(K(PlayerPropType.PTYPE_C_LEVEL), r.CarLv);
			row.SetPropTable(K(PlayerPropType.WEEKLY_RACE), r.Time);
			row.SetTextTable(K(PlayerTextType.NICK_NAME), r.Nickname ?? string.Empty);
			row.SetTextTable(K(PlayerTextType.COUNTRY_CODE), r.Country ?? string.Empty);
			return row;
		}
	}
}
