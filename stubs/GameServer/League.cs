// Stand-in for the game server's lobby server (see GameServer.cs): the league of gamedata.json.
// A new player races the amateur league (league progress 2) until its tracks' summed best times
// reach a tier of its achieve table, which pays the tier's trophies and moves the player to the
// main league (progress 1). A league race runs against the other racers of the league (the rivals
// and the players with a time there) and the fastest ghost on the track; the league's points are
// each racer's place on each track (1st 6 points … 6th 1 point).
using System;
using System.Collections.Generic;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix;
using tellalix.protocol;
using Common;
using DataDic;

namespace LocalServer
{
	public partial class GameServer
	{
		void AddLeagueHandlers()
		{
			OnPlayer<gc_ls_player_league_race_rank_summary_v2_req>(LeagueSummary);
			OnPlayer<gc_ls_player_league_race_start_req>(LeagueRaceStart);
			OnPlayer<gc_ls_player_league_race_finish_req>(LeagueRaceFinish);
			OnPlayer<gc_ls_player_league_world_rank_req>(LeagueWorldRank);
			OnPlayer<gc_ls_player_league_all_race_rank_req>(LeagueAllRaceRank);
			OnPlayer<gc_ls_player_league_history_summary_req>((s, p, r) => Ok(new gc_ls_player_league_history_summary_ans()));
			OnPlayer<gc_ls_player_league_history_rank_req>((s, p, r) => Ok(new gc_ls_player_league_history_rank_ans()));
			OnPlayer<gc_ls_game_league_season_rank_table_req>((s, p, r) => FromData(new gc_ls_game_league_season_rank_table_ans(), "league_season_rank_table"));
			OnPlayer<gc_ls_game_league_reward_table_req>((s, p, r) => FromData(new gc_ls_game_league_reward_table_ans(), "league_reward_table"));
		}

		gc_ls_game_league_ans Leagues()
		{
			return ProtocolJson.Fill(new gc_ls_game_league_ans(), data.Root["league"]);
		}

		static bool Amateur(Player player)
		{
			return player.Prop(PROPERTYTABLE.LEAGUE_PROGRESS_INFO) == eLeagueType.ELEAGUE_SERVICE_TYPE_AMATEUR;
		}

		/// <summary>
		/// The races of the league the player is in, and the prefix of their courses.
		/// </summary>
		Dictionary<short, game_league_race_info> LeagueRaces(Player player, out string course, out int leagueNo)
		{
			gc_ls_game_league_ans leagues = Leagues();
			bool amateur = Amateur(player);
			Dictionary<short, int> props = amateur ? leagues.GetAmateurLeagueInfo().GetPropTable() : leagues.GetLeagueInfo().GetPropTable();
			leagueNo = props.GetValueOrDefault(type_table_define.game_league_info_league_no);
			course = (amateur ? "amateur:" : "league:") + leagueNo + ":";
			return amateur ? leagues.GetAmateurLeagueInfo().GetRaceTableInfo().GetRaceTable() : leagues.GetLeagueInfo().GetRaceTableInfo().GetRaceTable();
		}

		static int Laps(game_league_race_info race)
		{
			return race.GetTrackInfo().GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_LAP_EQUAL_INDEX);
		}

		/// <summary>
		/// Everyone racing the player's league (or only the player's group of six: the player and
		/// the league's first five rivals) with their points by place on each track among them and
		/// summed best time, by points.
		/// </summary>
		List<KeyValuePair<RaceRecord, int>> LeagueStandings(Player player, bool group)
		{
			HashSet<long> members = new HashSet<long>(Rivals.Select(r => r.PlayerNo).OrderBy(n => n).Take(5)) { player.PlayerNo };
			string course;
			int leagueNo;
			Dictionary<short, game_league_race_info> races = LeagueRaces(player, out course, out leagueNo);
			Dictionary<long, RaceRecord> racers = new Dictionary<long, RaceRecord>();
			Dictionary<long, int> points = new Dictionary<long, int>();
			racers[player.PlayerNo] = new RaceRecord { PlayerNo = player.PlayerNo, Nickname = player.Nickname, Country = player.CountryCode };
			foreach (KeyValuePair<short, game_league_race_info> race in races)
			{
				List<RaceRecord> standings = Standings(course + race.Key, Laps(race.Value)).Where(r => !group || members.Contains(r.PlayerNo)).ToList();
				for (int i = 0; i < standings.Count; i++)
				{
					RaceRecord known;
					if (!racers.TryGetValue(standings[i].PlayerNo, out known) || known.CarNo == 0) racers[standings[i].PlayerNo] = known = new RaceRecord
					{
						PlayerNo = standings[i].PlayerNo, Nickname = standings[i].Nickname, Country = standings[i].Country, CarNo = standings[i].CarNo, CarLv = standings[i].CarLv
					};
					known.Time += standings[i].Time;
					points[standings[i].PlayerNo] = points.GetValueOrDefault(standings[i].PlayerNo) + Math.Max(0, 6 - i);
				}
			}
			return racers.Values.Select(r => new KeyValuePair<RaceRecord, int>(r, points.GetValueOrDefault(r.PlayerNo)))
				.OrderByDescending(r => r.Value).ThenBy(r => r.Key.Time == 0 ? int.MaxValue : r.Key.Time).ToList();
		}

		/// <summary>
		/// The league rank table: place, points, summed time; the top three go up a class, the last
		/// three (of more than six) down.
		/// </summary>
		player_league_rank_table_info LeagueRankTable(List<KeyValuePair<RaceRecord, int>> standings)
		{
			player_league_rank_table_info table = new player_league_rank_table_info();
			for (int i = 0; i < standings.Count; i++)
			{
				player_league_rank_info row = new player_league_rank_info();
				SetPlayerNo(row.GetPropTable(), standings[i].Key.PlayerNo);
				row.SetPropTable(type_table_define.player_league_rank_info_point, standings[i].Value);
				row.SetPropTable(type_table_define.player_league_rank_info_race_time, standings[i].Key.Time);
				row.SetPropTable(type_table_define.player_league_rank_info_class_rating, (int)(i < 3 ? eRaceRating.UP : standings.Count > 6 && i >= standings.Count - 3 ? eRaceRating.DOWN : eRaceRating.STAY));
				row.SetTextTable(type_table_define.player_league_rank_info_nickname, standings[i].Key.Nickname ?? string.Empty);
				row.SetTextTable(K(GameTextType.COUNTRY), standings[i].Key.Country ?? string.Empty);
				table.SetLeagueRankTable((short)(i + 1), row);
			}
			return table;
		}

		/// <summary>
		/// A league track's standings, keyed by place; the player, without a time there yet, last.
		/// </summary>
		player_league_race_rank_table_info RaceRankTable(Player player, string course, int laps)
		{
			player_league_race_rank_table_info table = new player_league_race_rank_table_info();
			List<RaceRecord> standings = Standings(course, laps);
			if (!standings.Any(r => r.PlayerNo == player.PlayerNo)) standings.Add(new RaceRecord { PlayerNo = player.PlayerNo, Nickname = player.Nickname });
			for (int i = 0; i < standings.Count; i++)
			{
				player_league_race_rank_info row = new player_league_race_rank_info();
				SetPlayerNo(row.GetPropTable(), standings[i].PlayerNo);
				row.SetPropTable(type_table_define.player_league_race_rank_info_race_time, standings[i].Time);
				row.SetPropTable(type_table_define.player_league_race_rank_info_num_of_rank, i + 1);
				row.SetTextTable(type_table_define.player_league_race_rank_info_nickname, standings[i].Nickname ?? string.Empty);
				row.SetTextTable(type_table_define.player_league_race_rank_info_race_date, standings[i].Date == 0 ? string.Empty : DateTimeOffset.FromUnixTimeSeconds(standings[i].Date).ToString("yyyy-MM-dd"));
				table.SetLeagueRaceRankTable((short)(i + 1), row);
			}
			return table;
		}

		/// <summary>
		/// The season ranking by league points: the top ten and the five around the player.
		/// </summary>
		static void SeasonRank(Player player, List<KeyValuePair<RaceRecord, int>> standings, player_world_rank_table_info top, player_world_rank_table_info surround)
		{
			int mine = standings.FindIndex(r => r.Key.PlayerNo == player.PlayerNo) + 1;
			top.SetPlayerRank(mine);
			surround.SetPlayerRank(mine);
			for (int i = 0; i < standings.Count; i++)
			{
				player_world_rank_info row = RankRow(standings[i].Key, i + 1);
				row.SetPropTable(K(PlayerPropType.WEEKLY_RANK), i + 1);
				row.SetPropTable(type_table_define.player_league_rank_info_point, standings[i].Value);
				if (i < 10) top.SetRankTable(i + 1, row);
				if (Math.Abs(i + 1 - mine) <= 2) surround.SetRankTable(i + 1, new player_world_rank_info(row));
			}
		}

		/// <summary>
		/// The league the player is in (the amateur league at league progress 2), the player's class, rankings of each track and of the league, and once a
		/// day for a player with league points the daily reward of the league's daily table for
		/// the player's place. A request for another league than the running one is told the
		/// season has ended.
		/// </summary>
		IObjectBase LeagueSummary(Session session, Player player, gc_ls_player_league_race_rank_summary_v2_req req)
		{
			gc_ls_player_league_race_rank_summary_v2_ans ans = ProtocolJson.Fill(new gc_ls_player_league_race_rank_summary_v2_ans(), data.Root["league"]);
			bool amateur = Amateur(player);
			int leagueNo = req.GetRequestInfo().GetPropTable(type_table_define.request_info_league_no);
			player_answer_info info = ans.GetAnswerInfo();
			info.SetPropTable(type_table_define.answer_info_service_type, amateur ? eLeagueType.ELEAGUE_SERVICE_TYPE_AMATEUR : eLeagueType.ELEAGUE_SERVICE_TYPE_LEAGUE);
			if (!amateur && leagueNo != 0 && leagueNo != ans.GetLeagueInfo().GetPropTable(type_table_define.game_league_info_league_no))
			{
				ans.SetResult(ErrorCode.ERROR_LEAGUE_SEASON_END);
				return ans;
			}
			string course;
			int runningNo;
			Dictionary<short, game_league_race_info> races = LeagueRaces(player, out course, out runningNo);
			List<KeyValuePair<RaceRecord, int>> standings = LeagueStandings(player, true);
			info.SetPropTable(type_table_define.answer_info_class_no, player.Races.LeagueClass);
			info.SetPropTable(type_table_define.answer_info_league_group_no, 1);
			foreach (KeyValuePair<short, game_league_race_info> race in races)
			{
				ans.GetAllRaceRankTableInfo().SetAllRaceRankTable(race.Key, RaceRankTable(player, course + race.Key, Laps(race.Value)));
				player_world_rank_table_info top = new player_world_rank_table_info(), surround = new player_world_rank_table_info();
				WorldRank(player, course + race.Key, Laps(race.Value), top, surround);
				// the world ranks are the game's by the track's own number, the race ranks by the race's
				int trackUniqNo = race.Value.GetTrackInfo().GetPropTable(League.GAME_LEAGUE_RACE_TRACK_INFO_RACE_NO_ATTR_GROW__EQUAL_INDEX);
				ans.GetTopRankTableInfo().SetLeagueWorldRankTable(trackUniqNo, top);
				ans.GetSurroundRankTableInfo().SetLeagueWorldRankTable(trackUniqNo, surround);
			}
			ans.SetLeagueRankTable(LeagueRankTable(standings));
			SeasonRank(player, LeagueStandings(player, false), ans.GetTopRankInfo(), ans.GetSurroundRankInfo());
			int place = standings.FindIndex(r => r.Key.PlayerNo == player.PlayerNo) + 1;
			int today = Now() / 86400;
			game_item_info reward = ans.GetLeagueInfo().GetDailyRewardTableInfo().GetRewardItemTable().OrderBy(r => r.Key).Where(r => r.Key >= place).Select(r => r.Value).FirstOrDefault();
			if (!amateur && player.Races.LeagueRewardDay < today && standings[place - 1].Value > 0 && reward != null)
			{
				player.Races.LeagueRewardDay = today;
				player.Races.LeagueRewardDays++;
				player.Grant(reward.GetItemTable());
				ans.GetLeagueDailyRewardTable().SetRewardItemTable((short)place, new game_item_info(reward));
				info.SetPropTable(type_table_define.answer_info_daily_duty_type, 1);
				info.SetPropTable(type_table_define.answer_info_daily_duty_days, player.Races.LeagueRewardDays);
				info.SetPropTable(type_table_define.answer_info_daily_duty_rank, place);
			}
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// A league race on one of the league's tracks: the grid is the player and the five racers
		/// of the league just ahead of the player's best there, fastest in front; the track's
		/// fastest ghost runs along.
		/// </summary>
		IObjectBase LeagueRaceStart(Session session, Player player, gc_ls_player_league_race_start_req req)
		{
			gc_ls_player_league_race_start_ans ans = new gc_ls_player_league_race_start_ans();
			string course;
			int leagueNo;
			int raceNo = req.GetRequestInfo().GetPropTable(K(request_info.TRACK_CODE));
			game_league_race_info race;
			if (!LeagueRaces(player, out course, out leagueNo).TryGetValue((short)raceNo, out race) || player.Prop(PROPERTYTABLE.GAME_INFO_LEAGUE_PROGRESS) == 0)
			{
				ans.GetAnswerInfo().SetPropTable(K(answer_info.CONTEST_PROGRESS), player.Prop(PROPERTYTABLE.LEAGUE_PROGRESS_INFO));
				ans.SetResult(ErrorCode.ERROR_LEAGUE_SEASON_END);
				return ans;
			}
			course += raceNo;
			short result = BeginRace(player, course, req.GetRequestInfo().GetPropTable(K(request_info.CAR_NO)), req.GetGameItems(), 0,
				ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			if (result == ErrorCode.SUCCESS)
			{
				ans.SetGameItems(req.GetGameItems());
				List<RaceRecord> grid = Grid(player, course, Laps(race));
				for (int i = 0; i < grid.Count; i++)
				{
					player_league_position_car_info row = new player_league_position_car_info();
					PositionRow(row.GetPropTable(), row.GetTextTable(), grid[i]);
					ans.GetPositionTableInfo().SetPositionTable((short)(i + 1), row);
				}
				ans.SetGhostTableInfo(Ghost(player, course));
				ans.SetRaceRankTableInfo(RaceRankTable(player, course, Laps(race)));
			}
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// The field of a league or cup race: the five racers other than the player just ahead of
		/// the player's best on the course (or the slowest five), and the player with the car just
		/// started, fastest first.
		/// </summary>
		List<RaceRecord> Grid(Player player, string course, int laps)
		{
			List<RaceRecord> others = Standings(course, laps).Where(r => r.PlayerNo != player.PlayerNo && r.CarNo != 0).ToList();
			Dictionary<long, RaceRecord> mine;
			int best = records.TryGetValue(course, out mine) && mine.ContainsKey(player.PlayerNo) ? mine[player.PlayerNo].Time : int.MaxValue;
			int ahead = others.Count(r => r.Time < best);
			List<RaceRecord> grid = others.Skip(Math.Max(0, ahead - 5)).Take(5).Select(r => new RaceRecord
			{
				PlayerNo = r.PlayerNo, Nickname = r.Nickname, CarNo = r.CarNo, CarLv = StatLevel(r.CarNo, r.CarLv), Driver = r.Driver, Mechanic = r.Mechanic, Time = r.Time
			}).ToList();
			player_car_info car = PlayerCar(player, player.Races.CarNo);
			grid.Add(new RaceRecord
			{
				PlayerNo = player.PlayerNo, Nickname = player.Nickname, CarNo = player.Races.CarNo, CarLv = car.GetPropTable(K(CarProp.CAR_LEVEL)), Time = best,
				Driver = player.Info.GetCrewSetInfo().GetPropTable(global::Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX),
				Mechanic = player.Info.GetCrewSetInfo().GetPropTable(global::Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX)
			});
			return grid.OrderBy(r => r.Time).ToList();
		}

		/// <summary>
		/// The highest level up to a car's level that the const table has its stats for (the race
		/// looks its rivals' stats up there).
		/// </summary>
		int StatLevel(int carNo, int level)
		{
			game_car_info car = GameCar(carNo);
			IEnumerable<short> levels = car != null ? car.GetLevelStatTableInfo().GetLevelStatTable().Keys : Enumerable.Empty<short>();
			return levels.Where(l => l <= level).DefaultIfEmpty((short)1).Max();
		}

		/// <summary>
		/// A racer of a race start's position table: who, car and crew.
		/// </summary>
		static void PositionRow(Dictionary<short, int> props, Dictionary<short, string> texts, RaceRecord racer)
		{
			SetPlayerNo(props, racer.PlayerNo);
			props[Car.PLAYER_CAR_INFO_CAR_NO_ATTR_EQUAL_INDEX] = racer.CarNo;
			props[Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX] = racer.CarLv;
			props[global::Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX] = racer.Driver;
			props[global::Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX] = racer.Mechanic;
			texts[global::Player.PLAYER_POSITION_CAR_INFO_USER_NAME_EQUAL_INDEX] = racer.Nickname ?? string.Empty;
		}

		/// <summary>
		/// A league race's result: the time (and ghost) is kept if it is the player's best on the
		/// track, the track's coins are paid divided by the place, and the track's experience. In
		/// the amateur league, best times on every track summing within a tier of the achieve
		/// table pay the tier's items and move the player to the main league.
		/// </summary>
		IObjectBase LeagueRaceFinish(Session session, Player player, gc_ls_player_league_race_finish_req req)
		{
			gc_ls_player_league_race_finish_ans ans = new gc_ls_player_league_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			string course;
			int leagueNo;
			int raceNo = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_KEY));
			Dictionary<short, game_league_race_info> races = LeagueRaces(player, out course, out leagueNo);
			game_league_race_info race;
			if (!races.TryGetValue((short)raceNo, out race) || !EndRace(player, info, course + raceNo))
			{
				ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_LEAGUE_PROGRESS), player.Prop(PROPERTYTABLE.LEAGUE_PROGRESS_INFO));
				ans.SetResult(ErrorCode.RESULT_INVALID_LEAGUE_STARTED_TIME);
				return ans;
			}
			int time = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME));
			int position = Math.Max(1, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION)));
			int before = Record(player, course + raceNo, time, req.GetGhostTableInfo().GetGhostInfo(), req.GetGhostTableInfo().GetPropTable(K(PLAYER_GHOST_TABLE_PROP.POLAYER_GHOST_TABLE_PROP_STARTPOS)));
			game_league_race_track_info track = race.GetTrackInfo();
			Reward(player, track.GetPropTable(prop.reward_coin) / position, track.GetPropTable(prop.player_exp));
			player_answer_info answer = ans.GetAnswerInfo();
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BEST_RACED_TIME), before);
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CHANGE_RANK_CONDITION), before == 0 || time < before ? 1 : 0);
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_TRACK_UNIQ_NO), track.GetPropTable(League.GAME_LEAGUE_RACE_TRACK_INFO_RACE_NO_ATTR_GROW__EQUAL_INDEX));
			if (Amateur(player)) Graduate(player, course, races);
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_LEAGUE_PROGRESS), player.Prop(PROPERTYTABLE.LEAGUE_PROGRESS_INFO));
			ans.SetRaceRankTableInfo(RaceRankTable(player, course + raceNo, Laps(race)));
			ans.SetRankTableInfo(LeagueRankTable(LeagueStandings(player, true)));
			CopyLevel(player, ans.GetLevelInfo());
			CopyMoney(player, ans.GetMoneyInfo());
			ans.GetCarTableInfo().SetCarTable((short)player.Races.CarNo, new player_car_info(PlayerCar(player, player.Races.CarNo)));
			return Ok(ans);
		}

		/// <summary>
		/// The amateur league's end: best times on all its tracks summing within the first tier
		/// (by the achieve table's order) whose time they meet.
		/// </summary>
		void Graduate(Player player, string course, Dictionary<short, game_league_race_info> races)
		{
			Dictionary<long, RaceRecord> best;
			int sum = 0;
			foreach (short raceNo in races.Keys)
			{
				if (!records.TryGetValue(course + raceNo, out best) || !best.ContainsKey(player.PlayerNo)) return;
				sum += best[player.PlayerNo].Time;
			}
			foreach (KeyValuePair<short, game_amateur_achieve_table_info> tier in Leagues().GetAmateurLeagueInfo().GetRewardTableInfo().GetAchieveTable().OrderBy(t => t.Key))
			{
				if (sum > tier.Value.GetPropTable(K(PropertyIndex.RACE_TIME))) continue;
				player.Grant(tier.Value.GetItemTable());
				player.Info.GetAnswerInfo().SetPropTable(K(PROPERTYTABLE.LEAGUE_PROGRESS_INFO), eLeagueType.ELEAGUE_SERVICE_TYPE_LEAGUE);
				return;
			}
		}

		/// <summary>
		/// The season ranking of a league: the running league's by points; an earlier league has
		/// none kept.
		/// </summary>
		IObjectBase LeagueWorldRank(Session session, Player player, gc_ls_player_league_world_rank_req req)
		{
			gc_ls_player_league_world_rank_ans ans = new gc_ls_player_league_world_rank_ans();
			string course;
			int leagueNo;
			LeagueRaces(player, out course, out leagueNo);
			if (req.GetRequestInfo().GetPropTable(prop.league_no) == leagueNo) SeasonRank(player, LeagueStandings(player, false), ans.GetTopRankInfo(), ans.GetSurroundRankInfo());
			return Ok(ans);
		}

		IObjectBase LeagueAllRaceRank(Session session, Player player, gc_ls_player_league_all_race_rank_req req)
		{
			gc_ls_player_league_all_race_rank_ans ans = new gc_ls_player_league_all_race_rank_ans();
			string course;
			int leagueNo;
			foreach (KeyValuePair<short, game_league_race_info> race in LeagueRaces(player, out course, out leagueNo))
			{
				ans.GetAllRaceRankTableInfo().SetAllRaceRankTable(race.Key, RaceRankTable(player, course + race.Key, Laps(race.Value)));
			}
			return Ok(ans);
		}
	}
}
