// Stand-in for the game server's lobby server (see GameServer.cs): the challenge cups and the
// expert cups of gamedata.json's expert_cup. A player joins a cup that is open (its close time
// not passed, the player's level reached) for its cost (coins; an expert cup's in trophies) and
// gets its chances; each race spends one, a retry buys one more. A cup race runs against the
// cup's other racers and its fastest ghost; its place in the cup's standings adds the season's
// points of that place for the cup's class.
using System;
using System.Collections.Generic;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		/// <summary>
		/// One cup of a class: the class's and the cup's values.
		/// </summary>
		class CupDef
		{
			public bool Expert;
			public int ClassNo;
			public int CupNo;
			public Dictionary<short, int> Class;
			public Dictionary<short, int> Cup;

			public string Course { get { return (Expert ? "expert:" : "cup:") + ClassNo + ":" + CupNo; } }
			public int CloseTime { get { return Cup.GetValueOrDefault(prop.close_time); } }
			public int Level { get { return Cup.GetValueOrDefault(game_cup_info.game_cup_info_field.PL); } }
			public int Laps { get { return Value(Car.GAME_CUP_INFO_LAP_ATTR_EQUAL_INDEX); } }

			/// <summary>
			/// A value of the cup, else of its class.
			/// </summary>
			public int Value(short key)
			{
				int value;
				return Cup.TryGetValue(key, out value) ? value : Class.GetValueOrDefault(key);
			}
		}

		void AddCupHandlers()
		{
			OnPlayer<gc_ls_player_expert_cup_rank_summary_req>(CupRankSummary);
			OnPlayer<gc_ls_player_cup_join_req>((s, p, r) =>
			{
				gc_ls_player_cup_join_ans ans = new gc_ls_player_cup_join_ans();
				ans.SetResult(CupJoin(p, FindCup(false, r.GetRequestInfo()), ans.GetAnswerInfo(), ans.GetMoneyInfo()));
				return ans;
			});
			OnPlayer<gc_ls_player_expert_cup_join_req>((s, p, r) =>
			{
				gc_ls_player_expert_cup_join_ans ans = new gc_ls_player_expert_cup_join_ans();
				ans.SetResult(CupJoin(p, FindCup(true, r.GetRequestInfo()), ans.GetAnswerInfo(), ans.GetMoneyInfo()));
				return ans;
			});
			OnPlayer<gc_ls_player_cup_class_rank_req>(CupClassRank);
			OnPlayer<gc_ls_player_expert_cup_class_rank_req>(ExpertCupClassRank);
			OnPlayer<gc_ls_player_expert_cup_retry_req>(CupRetry);
			OnPlayer<gc_ls_player_cup_race_start_req>(CupRaceStart);
			OnPlayer<gc_ls_player_expert_cup_race_start_req>(ExpertCupRaceStart);
			OnPlayer<gc_ls_player_cup_race_finish_v2_req>(CupRaceFinish);
			OnPlayer<gc_ls_player_expert_cup_race_finish_req>(ExpertCupRaceFinish);
			OnPlayer<gc_ls_player_cup_history_rank_summary_req>((s, p, r) => Ok(new gc_ls_player_cup_history_rank_summary_ans()));
			OnPlayer<gc_ls_player_cup_history_rank_req>((s, p, r) => Ok(new gc_ls_player_cup_history_rank_ans()));
			OnPlayer<gc_ls_player_expert_cup_history_rank_summary_req>((s, p, r) => Ok(new gc_ls_player_expert_cup_history_rank_summary_ans()));
			OnPlayer<gc_ls_player_expert_cup_history_rank_req>((s, p, r) => Ok(new gc_ls_player_expert_cup_history_rank_ans()));
		}

		gc_ls_game_expert_cup_v2_ans Cups()
		{
			return ProtocolJson.Fill(new gc_ls_game_expert_cup_v2_ans(), data.Root["expert_cup"]);
		}

		IEnumerable<CupDef> AllCups()
		{
			gc_ls_game_expert_cup_v2_ans cups = Cups();
			foreach (KeyValuePair<short, game_cup_class_info> c in cups.GetClassTableInfo().GetClassTable())
			{
				foreach (KeyValuePair<short, game_cup_info> cup in c.Value.GetCupTable())
				{
					yield return new CupDef { ClassNo = c.Key, CupNo = cup.Key, Class = c.Value.GetPropTable(), Cup = cup.Value.GetPropTable() };
				}
			}
			foreach (KeyValuePair<short, game_expert_cup_class_info> c in cups.GetExpertClassTableInfo().GetExpertClassTable())
			{
				foreach (KeyValuePair<short, game_expert_cup_info> cup in c.Value.GetExpertCupTable())
				{
					yield return new CupDef { Expert = true, ClassNo = c.Key, CupNo = cup.Key, Class = c.Value.GetPropTable(), Cup = cup.Value.GetPropTable() };
				}
			}
		}

		CupDef FindCup(bool expert, int classNo, int cupNo)
		{
			return AllCups().FirstOrDefault(c => c.Expert == expert && c.ClassNo == classNo && c.CupNo == cupNo);
		}

		/// <summary>
		/// The cup a join, rank or retry request names (class and cup no; the keys of both kinds
		/// are the same numbers).
		/// </summary>
		CupDef FindCup(bool expert, player_request_info info)
		{
			return FindCup(expert, info.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.CL), info.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.CN));
		}

		static int Chances(Player player, CupDef cup)
		{
			return player.Races.CupChances.GetValueOrDefault(cup.Course);
		}

		/// <summary>
		/// Joining pays the cup's cost (an expert cup's in trophies, else coins) and gives its
		/// chances; the cup must be open and the player's level reached. Joining a joined cup
		/// changes nothing.
		/// </summary>
		short CupJoin(Player player, CupDef cup, player_answer_info info, player_money_info money)
		{
			short currency = cup != null && cup.Expert ? K(pl.total_get_star) : K(pl.coin);
			int cost = cup == null ? 0 : cup.Value(prop.cup_cost);
			if (cup == null || cup.CloseTime <= Now()) return ErrorCode.INVALID_CUP_NO;
			if (player.Info.GetLevelInfo().GetPropTable(K(pl.level)) < cup.Level) return ErrorCode.SYSTEM_ERROR;
			if (!player.Races.CupChances.ContainsKey(cup.Course))
			{
				if (player.Money(currency) < cost) return ErrorCode.COIN_SHORT;
				player.AddMoney(currency, -cost);
				player.Races.CupChances[cup.Course] = cup.Value(prop.chance);
			}
			info.SetPropTable(prop.remain_chance, Chances(player, cup));
			CopyMoney(player, money);
			return ErrorCode.SUCCESS;
		}

		/// <summary>
		/// One more chance in a joined cup, for the cup's retry price in its retry item (coins, or
		/// trophies for the gem item).
		/// </summary>
		IObjectBase CupRetry(Session session, Player player, gc_ls_player_expert_cup_retry_req req)
		{
			gc_ls_player_expert_cup_retry_ans ans = new gc_ls_player_expert_cup_retry_ans();
			player_request_info info = req.GetRequestInfo();
			CupDef cup = FindCup(true, info) ?? FindCup(false, info);
			int price = cup == null ? 0 : cup.Value(game_cup_info.game_cup_info_field.RF);
			int item = cup == null ? 0 : cup.Value(game_cup_info.game_cup_info_field.RI);
			if (cup == null || cup.CloseTime <= Now() || !player.Races.CupChances.ContainsKey(cup.Course) || (item != (int)ITEM_TYPE.COIN && item != (int)ITEM_TYPE.GEM))
			{
				ans.SetResult(cup == null || cup.CloseTime <= Now() ? ErrorCode.INVALID_CUP_NO : ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			short currency = item == (int)ITEM_TYPE.GEM ? K(pl.total_get_star) : K(pl.coin);
			if (player.Money(currency) < price)
			{
				ans.SetResult(ErrorCode.COIN_SHORT);
				return ans;
			}
			player.AddMoney(currency, -price);
			player.Races.CupChances[cup.Course]++;
			ans.GetAnswerInfo().SetPropTable(prop.remain_chance, Chances(player, cup));
			CopyMoney(player, ans.GetMoneyInfo());
			return Ok(ans);
		}

		/// <summary>
		/// The player's season points and, per class of each joined cup, the cup's standings (the
		/// player's row with the chances left).
		/// </summary>
		IObjectBase CupRankSummary(Session session, Player player, gc_ls_player_expert_cup_rank_summary_req req)
		{
			gc_ls_player_expert_cup_rank_summary_ans ans = new gc_ls_player_expert_cup_rank_summary_ans();
			foreach (CupDef cup in AllCups().Where(c => player.Races.CupChances.ContainsKey(c.Course)))
			{
				List<RaceRecord> standings = CupStandings(player, cup);
				if (cup.Expert)
				{
					player_expert_cup_rank_table_info table = new player_expert_cup_rank_table_info();
					for (int i = 0; i < standings.Count; i++)
					{
						player_expert_cup_rank_info row = new player_expert_cup_rank_info();
						SummaryRow(row.GetPropTable(), player, cup, standings[i], i + 1);
						table.SetRankTable((short)(i + 1), row);
					}
					ans.GetExpertRankSummaryTable().SetRankSummaryTable((short)cup.ClassNo, table);
				}
				else
				{
					player_cup_rank_table_info table = new player_cup_rank_table_info();
					for (int i = 0; i < standings.Count; i++)
					{
						player_cup_rank_info row = new player_cup_rank_info();
						SummaryRow(row.GetPropTable(), player, cup, standings[i], i + 1);
						table.SetRankTable((short)(i + 1), row);
					}
					ans.GetRankSummaryTable().SetRankSummaryTable((short)cup.ClassNo, table);
					ans.GetAnswerInfo().SetPropTable(player_cup_rank_summary_info.player_cup_rank_summary_info_field.CP, cup.ClassNo);
				}
			}
			ans.GetAnswerInfo().SetPropTable(player_cup_rank_summary_info.player_cup_rank_summary_info_field.PT, player.Races.CupPoints);
			return Ok(ans);
		}

		static void SummaryRow(Dictionary<short, int> row, Player player, CupDef cup, RaceRecord racer, int rank)
		{
			SetPlayerNo(row, racer.PlayerNo);
			row[player_cup_rank_info.player_cup_rank_info_field.CL] = cup.ClassNo;
			row[player_cup_rank_info.player_cup_rank_info_field.CN] = cup.CupNo;
			row[player_cup_rank_info.player_cup_rank_info_field.CG] = racer.CarNo / 1000;
			row[player_cup_rank_info.player_cup_rank_info_field.RN] = racer.Time == 0 ? 0 : rank;
			row[prop.race_time] = racer.Time;
			row[player_cup_rank_info.player_cup_rank_info_field.RC] = racer.PlayerNo == player.PlayerNo ? Chances(player, cup) : 0;
		}

		/// <summary>
		/// A cup's standings: the times raced in it and the rivals; the player, joined without a
		/// time yet, last.
		/// </summary>
		List<RaceRecord> CupStandings(Player player, CupDef cup)
		{
			List<RaceRecord> standings = Standings(cup.Course, cup.Laps);
			if (!standings.Any(r => r.PlayerNo == player.PlayerNo) && player.Races.CupChances.ContainsKey(cup.Course))
			{
				standings.Add(new RaceRecord { PlayerNo = player.PlayerNo, Nickname = player.Nickname, Country = player.CountryCode, CarNo = player.Prop(PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO), CarLv = 1 });
			}
			return standings;
		}

		/// <summary>
		/// A cup's standings as the class rank list shows them, with the class's prize of each
		/// place (its props 1, 11, 21, 31, 41 for places 1-5; -1: none).
		/// </summary>
		void ClassRankRow(Dictionary<short, int> row, Dictionary<short, string> texts, CupDef cup, RaceRecord racer, int rank)
		{
			SetPlayerNo(row, racer.PlayerNo);
			row[player_cup_class_rank_info.PROPERTY.CAR] = racer.CarNo;
			row[player_cup_class_rank_info.PROPERTY.CAR_LEVEL] = racer.CarLv;
			row[player_cup_class_rank_info.PROPERTY.RACE_TIME] = racer.Time;
			row[player_cup_class_rank_info.PROPERTY.PRIZE_TYPE] = (int)RewardSummaryInfo.ItemType.COIN;
			row[player_cup_class_rank_info.PROPERTY.PRIZE_COUNT] = Math.Max(0, cup.Class.GetValueOrDefault((short)(1 + 10 * (Math.Min(rank, 5) - 1)), -1));
			texts[player_cup_class_rank_info.PROPERTY.OTHER_PLAYER_NAME] = racer.Nickname ?? string.Empty;
			texts[player_cup_class_rank_info.PROPERTY.OTHER_PLAYER_COUNTRY] = racer.Country ?? string.Empty;
		}

		player_cup_class_rank_table_info CupRankTable(Player player, CupDef cup)
		{
			player_cup_class_rank_table_info table = new player_cup_class_rank_table_info();
			List<RaceRecord> standings = CupStandings(player, cup);
			for (int i = 0; i < standings.Count; i++)
			{
				player_cup_class_rank_info row = new player_cup_class_rank_info();
				ClassRankRow(row.GetPropTable(), row.GetTextTable(), cup, standings[i], i + 1);
				table.SetRankTable((short)(i + 1), row);
			}
			return table;
		}

		player_expert_cup_class_rank_table_info ExpertRankTable(Player player, CupDef cup)
		{
			player_expert_cup_class_rank_table_info table = new player_expert_cup_class_rank_table_info();
			List<RaceRecord> standings = CupStandings(player, cup);
			for (int i = 0; i < standings.Count; i++)
			{
				player_expert_cup_class_rank_info row = new player_expert_cup_class_rank_info();
				ClassRankRow(row.GetPropTable(), row.GetTextTable(), cup, standings[i], i + 1);
				table.SetRankTable((short)(i + 1), row);
			}
			return table;
		}

		IObjectBase CupClassRank(Session session, Player player, gc_ls_player_cup_class_rank_req req)
		{
			gc_ls_player_cup_class_rank_ans ans = new gc_ls_player_cup_class_rank_ans();
			CupDef cup = FindCup(false, req.GetRequestInfo());
			if (cup == null)
			{
				ans.SetResult(ErrorCode.INVALID_CUP_NO);
				return ans;
			}
			ans.SetRankTable(CupRankTable(player, cup));
			return Ok(ans);
		}

		IObjectBase ExpertCupClassRank(Session session, Player player, gc_ls_player_expert_cup_class_rank_req req)
		{
			gc_ls_player_expert_cup_class_rank_ans ans = new gc_ls_player_expert_cup_class_rank_ans();
			CupDef cup = FindCup(true, req.GetRequestInfo());
			if (cup == null)
			{
				ans.SetResult(ErrorCode.INVALID_CUP_NO);
				return ans;
			}
			ans.SetRankTable(ExpertRankTable(player, cup));
			return Ok(ans);
		}

		/// <summary>
		/// SUCCESS when a cup race may start: the cup open and joined, a chance left and the car's
		/// grade within the cup's.
		/// </summary>
		short CupStartable(Player player, CupDef cup, player_request_info info)
		{
			if (cup == null || cup.CloseTime <= Now()) return ErrorCode.INVALID_CUP_NO;
			if (Chances(player, cup) <= 0 || info.GetPropTable(K(request_info.ENEMY_CAR_NO)) / 1000 > cup.Value(game_cup_info.game_cup_info_field.GL)) return ErrorCode.SYSTEM_ERROR;
			return ErrorCode.SUCCESS;
		}

		IObjectBase CupRaceStart(Session session, Player player, gc_ls_player_cup_race_start_req req)
		{
			gc_ls_player_cup_race_start_ans ans = new gc_ls_player_cup_race_start_ans();
			player_request_info info = req.GetRequestInfo();
			CupDef cup = FindCup(false, info.GetPropTable(K(request_info.CUP_CLASS)), info.GetPropTable(K(request_info.CUP_GROUP)));
			short result = CupStartable(player, cup, info);
			if (result == ErrorCode.SUCCESS)
			{
				result = BeginRace(player, cup.Course, info.GetPropTable(K(request_info.ENEMY_CAR_NO)), req.GetGameItems(), 0, ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			}
			if (result == ErrorCode.SUCCESS)
			{
				player.Races.CupChances[cup.Course]--;
				ans.GetAnswerInfo().SetPropTable(K(answer_info.COURSE_DIFFICULTY), cup.ClassNo);
				ans.SetGameItems(req.GetGameItems());
				List<RaceRecord> grid = Grid(player, cup.Course, cup.Laps);
				for (int i = 0; i < grid.Count; i++)
				{
					player_cup_position_car_info row = new player_cup_position_car_info();
					PositionRow(row.GetPropTable(), row.GetTextTable(), grid[i]);
					ans.GetPositionCarTableInfo().SetPositionTable((short)(i + 1), row);
				}
				ans.SetGhostTableInfo(Ghost(player, cup.Course));
				ans.SetRankTableInfo(CupRankTable(player, cup));
			}
			ans.SetResult(result);
			return ans;
		}

		IObjectBase ExpertCupRaceStart(Session session, Player player, gc_ls_player_expert_cup_race_start_req req)
		{
			gc_ls_player_expert_cup_race_start_ans ans = new gc_ls_player_expert_cup_race_start_ans();
			player_request_info info = req.GetRequestInfo();
			CupDef cup = FindCup(true, info.GetPropTable(K(request_info.CUP_CLASS)), info.GetPropTable(K(request_info.CUP_GROUP)));
			short result = CupStartable(player, cup, info);
			if (result == ErrorCode.SUCCESS)
			{
				result = BeginRace(player, cup.Course, info.GetPropTable(K(request_info.ENEMY_CAR_NO)), req.GetGameItems(), 0, ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			}
			if (result == ErrorCode.SUCCESS)
			{
				player.Races.CupChances[cup.Course]--;
				ans.GetAnswerInfo().SetPropTable(K(answer_info.COURSE_DIFFICULTY), cup.ClassNo);
				ans.SetGameItems(req.GetGameItems());
				List<RaceRecord> grid = Grid(player, cup.Course, cup.Laps);
				for (int i = 0; i < grid.Count; i++)
				{
					player_expert_cup_position_car_info row = new player_expert_cup_position_car_info();
					PositionRow(row.GetPropTable(), row.GetTextTable(), grid[i]);
					ans.GetPositionCarTableInfo().SetPositionTable((short)(i + 1), row);
				}
				ans.SetGhostTableInfo(Ghost(player, cup.Course));
				ans.SetRankTableInfo(ExpertRankTable(player, cup));
			}
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// A cup race's result: the best time and ghost kept, the cup's coins divided by the place
		/// and its experience paid, the season points of the player's place in the cup for the
		/// cup's class added; a race lost (slower than the best before) gets the limited offer. Returns
		/// the best time before (−1: the race was not running or the cup closed).
		/// </summary>
		int CupFinish(Player player, CupDef cup, player_request_info info, player_ghost_play_table_info ghost, player_answer_info answer, Action<game_limited_item_info> offer)
		{
			if (cup == null || !EndRace(player, info, cup.Course) || cup.CloseTime <= Now()) return -1;
			int time = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME));
			int placeBefore = Standings(cup.Course, cup.Laps).FindIndex(r => r.PlayerNo == player.PlayerNo) + 1;
			int before = Record(player, cup.Course, time, ghost.GetGhostInfo(), ghost.GetPropTable(K(PLAYER_GHOST_TABLE_PROP.POLAYER_GHOST_TABLE_PROP_STARTPOS)));
			int position = Math.Max(1, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION)));
			Reward(player, cup.Value(prop.reward_coin) / position, cup.Value(prop.player_exp));
			int place = Standings(cup.Course, cup.Laps).FindIndex(r => r.PlayerNo == player.PlayerNo) + 1;
			game_cup_season_point_rank_info points;
			if (Cups().GetCupSeasonInfo().GetPointClassRankInfo().GetClassTable().TryGetValue((short)cup.ClassNo, out points)) player.Races.CupPoints += points.GetRankTable((short)place);
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BEST_RACED_TIME), before);
			// 2: the record moved the player in the class's ranking (the answer's table shows it), 1: a record
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CHANGE_RANK_CONDITION), place != placeBefore ? 2 : before == 0 || time < before ? 1 : 0);
			if (before > 0 && time >= before) offer(LimitedOffer(answer));
			return before;
		}

		IObjectBase CupRaceFinish(Session session, Player player, gc_ls_player_cup_race_finish_v2_req req)
		{
			gc_ls_player_cup_race_finish_v2_ans ans = new gc_ls_player_cup_race_finish_v2_ans();
			player_request_info info = req.GetRequestInfo();
			CupDef cup = FindCup(false, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLASS_NO)), info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CUP_NO)));
			if (CupFinish(player, cup, info, req.GetGhostTableInfo(), ans.GetAnswerInfo(), ans.SetLimitedItemInfo) < 0)
			{
				ans.SetResult(ErrorCode.RESULT_INVALID_CUP_STARTED_TIME);
				return ans;
			}
			ans.SetRankTable(CupRankTable(player, cup));
			CopyLevel(player, ans.GetLevelInfo());
			CopyMoney(player, ans.GetMoneyInfo());
			ans.GetCarTableInfo().SetCarTable((short)player.Races.CarNo, new player_car_info(PlayerCar(player, player.Races.CarNo)));
			return Ok(ans);
		}

		IObjectBase ExpertCupRaceFinish(Session session, Player player, gc_ls_player_expert_cup_race_finish_req req)
		{
			gc_ls_player_expert_cup_race_finish_ans ans = new gc_ls_player_expert_cup_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			CupDef cup = FindCup(true, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLASS_NO)), info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CUP_NO)));
			if (CupFinish(player, cup, info, req.GetGhostTableInfo(), ans.GetAnswerInfo(), ans.SetLimitedItemInfo) < 0)
			{
				ans.SetResult(ErrorCode.RESULT_INVALID_CUP_STARTED_TIME);
				return ans;
			}
			ans.SetRankTable(ExpertRankTable(player, cup));
			CopyLevel(player, ans.GetLevelInfo());
			CopyMoney(player, ans.GetMoneyInfo());
			ans.GetCarTableInfo().SetCarTable((short)player.Races.CarNo, new player_car_info(PlayerCar(player, player.Races.CarNo)));
			return Ok(ans);
		}
	}
}
