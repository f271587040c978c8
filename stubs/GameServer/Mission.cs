// Stand-in for the game server's lobby server (see GameServer.cs): the mission map's stages and
// the special missions. A stage (the const table's stage table) has the races of gamedata.json's
// stage_race_table; the player opens a stage, races its races in order (a cleared race opens the
// next), and clears the stage by clearing the last one. The player's stage table and current
// stage table are kept in the player info answer's shape, so the next player info shows them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using SpringCat.NET.Wave;
using tellalix;
using tellalix.protocol;
using Common;
using StageInfo = GameDbDefine.GamePropPlayerStageInfo;
using StageCurrent = GameDbDefine.GamePropPlayerStageCurrentInfo;

namespace LocalServer
{
	public partial class GameServer
	{
		void AddMissionHandlers()
		{
			OnPlayer<gc_ls_game_stage_race_table_req>(StageRaceTable);
			OnPlayer<gc_ls_player_stage_new_open_req>(StageOpen);
			OnPlayer<gc_ls_player_stage_race_start_req>(StageRaceStart);
			OnPlayer<gc_ls_player_stage_race_finish_req>(StageRaceFinish);
			OnPlayer<gc_ls_player_stage_race_rest_req>(StageRaceReset);
			OnPlayer<gc_ls_player_stage_race_world_rank_req>(StageWorldRank);
			OnPlayer<gc_ls_player_mission_table_req>(MissionTable);
			OnPlayer<gc_ls_player_mission_race_world_rank_req>(MissionWorldRank);
			OnPlayer<gc_ls_player_mission_race_start_req>(MissionRaceStart);
			OnPlayer<gc_ls_player_mission_race_finish_req>(MissionRaceFinish);
		}

		/// <summary>
		/// A stage's races, positions and conditions (null: no such stage).
		/// </summary>
		gc_ls_game_stage_race_table_ans StageRaces(int stage)
		{
			JsonNode races = data.Root["stage_race_table"][stage.ToString()];
			return races == null ? null : ProtocolJson.Fill(new gc_ls_game_stage_race_table_ans(), races);
		}

		IObjectBase StageRaceTable(Session session, Player player, gc_ls_game_stage_race_table_req req)
		{
			gc_ls_game_stage_race_table_ans ans = StageRaces(req.GetRequestInfo().GetPropTable(prop.stage_no));
			return ans == null ? Refuse(typeof(gc_ls_game_stage_race_table_req), ErrorCode.SYSTEM_ERROR) : Ok(ans);
		}

		player_stage_table_info Stages(Player player)
		{
			return player.Info.GetStageTableInfo();
		}

		player_stage_current_table_info Current(Player player)
		{
			return player.Info.GetStageCurTableInfo();
		}

		static player_stage_current_info OpenRace()
		{
			player_stage_current_info race = new player_stage_current_info();
			race.SetPropTable(K(player_stage_current_info.KEYS.STAGE_CURRENT_RACE_COMPLETE_KEY), (int)RaceRank.RACERANK_OVER);
			race.SetPropTable(K(player_stage_current_info.KEYS.STAGE_ACHIEVE_NO_KEY), (int)RaceRank.RACERANK_OVER);
			race.SetPropTable(StageInfo.COUNT, 0);
			race.SetPropTable(StageCurrent.RACE_COUNT, 0);
			return race;
		}

		/// <summary>
		/// Makes a stage the current one, with its first race open. A map stage opens once the
		/// stage before it was cleared (stage 1 and the tutorial stages always); the request's stage
		/// type must be the stage's.
		/// </summary>
		IObjectBase StageOpen(Session session, Player player, gc_ls_player_stage_new_open_req req)
		{
			gc_ls_player_stage_new_open_ans ans = new gc_ls_player_stage_new_open_ans();
			int stage = req.GetRequestInfo().GetPropTable(prop.stage_no);
			int type = req.GetRequestInfo().GetPropTable(GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE);
			game_stage_info stageInfo;
			player_stage_info before;
			bool open = Tables.GetStageTableInfo().GetStageTable().TryGetValue((short)stage, out stageInfo)
				&& stageInfo.GetPropTable(GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE) == type && StageRaces(stage) != null
				&& (stage == 1 || type != 1 || Stages(player).GetStageTable().ContainsKey((short)stage)
					|| Stages(player).GetStageTable((short)(stage - 1), out before) && before.GetPropTable(StageInfo.COUNT) > 0);
			if (!open)
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			if (!Stages(player).GetStageTable().ContainsKey((short)stage))
			{
				player_stage_info info = new player_stage_info();
				info.SetPropTable(StageInfo.COUNT, 0);
				info.SetPropTable(StageInfo.ACHIEVE_COUNT, (int)RaceRank.RACERANK_OVER);
				info.SetPropTable(K(player_stage_info.KEYS.STAGE_ACHIEVE_NO_KEY), (int)RaceRank.RACERANK_OVER);
				Stages(player).SetStageTable((short)stage, info);
			}
			player_stage_current_table_info current = new player_stage_current_table_info();
			current.SetPropTable(StageCurrent.STAGE, stage);
			current.SetStageCurrentTable(1, OpenRace());
			player.Info.SetStageCurTableInfo(current);
			ans.SetStageTableInfo(new player_stage_table_info(Stages(player)));
			ans.SetStageCurTableInfo(new player_stage_current_table_info(current));
			return Ok(ans);
		}

		/// <summary>
		/// Starts an open race of the current stage.
		/// </summary>
		IObjectBase StageRaceStart(Session session, Player player, gc_ls_player_stage_race_start_req req)
		{
			gc_ls_player_stage_race_start_ans ans = new gc_ls_player_stage_race_start_ans();
			int stage = req.GetRequestInfo().GetPropTable(prop.stage_no);
			int raceNo = req.GetRequestInfo().GetPropTable(prop.race_no);
			player_stage_current_info race;
			if (stage != Current(player).GetPropTable(StageCurrent.STAGE) || !Current(player).GetStageCurrentTable((short)raceNo, out race))
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			short result = BeginRace(player, "stage:" + stage + ":" + raceNo, req.GetRequestInfo().GetPropTable(prop.car_no), req.GetGameItems(), req.GetRentPlayerNo(),
				ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			if (result == ErrorCode.SUCCESS)
			{
				race.SetPropTable(StageCurrent.RACE_COUNT, race.GetPropTable(StageCurrent.RACE_COUNT) + 1);
				ans.SetGameItems(req.GetGameItems());
			}
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// Whether a mission race was won: in the normal and boss modes a place no worse than the
		/// race's first condition, in the elimination mode the last car left in, in the timed modes
		/// every lap run before the time ran out.
		/// </summary>
		static bool Cleared(int mode, int position, int racedLap, int laps, game_race_condition_table_info conditions)
		{
			switch (mode)
			{
				case Mission.CLEAR_CONDITION_NORMAL:
				case Mission.CLEAR_CONDITION_BOSS:
					return position > 0 && position <= conditions.GetConditionTable().GetValueOrDefault((short)1, 1);
				case Mission.CLEAR_CONDITION_DROPOUT:
					return position == 1;
				default:
					return racedLap >= laps;
			}
		}

		/// <summary>
		/// A won race's rank by its place: 1st S, 2nd A, 3rd B, else C; a lost one RACERANK_OVER.
		/// </summary>
		static int RankOf(bool cleared, int position)
		{
			return !cleared ? (int)RaceRank.RACERANK_OVER : Math.Max((int)RaceRank.RACERANK_S, Math.Min(position, (int)RaceRank.RACERANK_C));
		}

		/// <summary>
		/// A stage race's result. A won race pays the race's coins and experience (a lost one a fifth
		/// of the experience), counts as cleared, keeps its best rank and opens the next race; its
		/// first clear gives the race's card. Winning the last race clears the stage: the stage's
		/// clear count and best rank rise, trophies for a better rank than before are paid (for the
		/// C and D ranks experience), its first clear gives the stage's reward car, and the current
		/// stage starts over. A player in a clan gets a key to make a clan mission of the race.
		/// </summary>
		IObjectBase StageRaceFinish(Session session, Player player, gc_ls_player_stage_race_finish_req req)
		{
			gc_ls_player_stage_race_finish_ans ans = new gc_ls_player_stage_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			int stage = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_STAGE_KEY));
			int raceNo = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_KEY));
			gc_ls_game_stage_race_table_ans races = StageRaces(stage);
			game_stage_race_info raceInfo = null;
			player_stage_current_info race = null;
			if (!EndRace(player, info, "stage:" + stage + ":" + raceNo) || races == null || !races.GetRaceTableInfo().GetStageRaceTable((short)raceNo, out raceInfo)
				|| !Current(player).GetStageCurrentTable((short)raceNo, out race))
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			int laps = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_LAP_ATTR_EQUAL_INDEX);
			game_race_condition_table_info conditions;
			races.GetRaceConditionTable().GetRaceConditionTable((short)raceNo, out conditions);
			int time = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME));
			bool cleared = Cleared(raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_RACE_MODE_EQUAL_INDEX), info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION)),
				info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP)), laps, conditions ?? new game_race_condition_table_info());
			int rank = RankOf(cleared, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION)));
			int exp = raceInfo.GetPropTable(prop.player_exp);
			Reward(player, cleared ? raceInfo.GetPropTable(prop.reward_coin) : 0, cleared ? exp : exp / 5);
			player.Races.ClanMissionKey = 0;
			if (cleared)
			{
				Record(player, "stage:" + stage + ":" + raceNo, time, null, 0);
				int best = race.GetPropTable(K(player_stage_current_info.KEYS.STAGE_ACHIEVE_NO_KEY));
				if (best == (int)RaceRank.RACERANK_OVER || rank < best) best = rank;
				race.SetPropTable(K(player_stage_current_info.KEYS.STAGE_ACHIEVE_NO_KEY), best);
				race.SetPropTable(K(player_stage_current_info.KEYS.STAGE_CURRENT_RACE_COMPLETE_KEY), best);
				race.SetPropTable(StageInfo.COUNT, race.GetPropTable(StageInfo.COUNT) + 1);
				if (race.GetPropTable(StageInfo.COUNT) == 1 && raceInfo.GetPropTable(prop.card_no) > 0) GiveCard(player, (short)raceInfo.GetPropTable(prop.card_no), ans.GetCardTableInfo());
				if (races.GetRaceTableInfo().GetStageRaceTable().ContainsKey((short)(raceNo + 1)) && !Current(player).GetStageCurrentTable().ContainsKey((short)(raceNo + 1)))
				{
					Current(player).SetStageCurrentTable((short)(raceNo + 1), OpenRace());
				}
				if (player.Prop(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU) == (int)Define.FirstTutorialPlay.Training)
				{
					player.Info.GetAnswerInfo().SetPropTable(K(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU), (int)Define.FirstTutorialPlay.Final);
				}
				GiveClanMissionKey(player, raceInfo, conditions, time);
			}
			ans.SetStageCurTableInfo(new player_stage_current_table_info(Current(player)));
			player_stage_table_info stages = new player_stage_table_info();
			if (cleared && !races.GetRaceTableInfo().GetStageRaceTable().ContainsKey((short)(raceNo + 1)))
			{
				ClearStage(player, stage, ans);
			}
			player_stage_info stageInfo;
			if (Stages(player).GetStageTable((short)stage, out stageInfo)) stages.SetStageTable((short)stage, new player_stage_info(stageInfo));
			ans.SetStageTableInfo(stages);
			player_answer_info answer = ans.GetAnswerInfo();
			// (a lost race's result offers the tuning tutorial while it is to come, the limited offer otherwise)
			if (!cleared && player.Prop(PROPERTYTABLE.INFO_TUTORIAL_RACE) == 0) ans.SetLimitedItemInfo(LimitedOffer(answer));
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_TUTORIAL), player.Prop(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU));
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CLAN_MISSION_REF_NO), player.Races.ClanMissionKey);
			CopyModes(player, answer);
			WorldRank(player, "stage:" + stage + ":" + raceNo, laps, ans.GetTopRankTableInfo(), ans.GetSurroundRankTableInfo());
			CopyLevel(player, ans.GetLevelInfo());
			CopyMoney(player, ans.GetMoneyInfo());
			player_car_info car = PlayerCar(player, player.Races.CarNo);
			if (car != null) ans.GetCarTableInfo().SetCarTable((short)player.Races.CarNo, new player_car_info(car));
			return Ok(ans);
		}

		/// <summary>
		/// The stage's clear: its rank is the mean of its races' ranks, its time (for the stage's
		/// world rank) the sum of their best times.
		/// </summary>
		void ClearStage(Player player, int stage, gc_ls_player_stage_race_finish_ans ans)
		{
			Dictionary<short, player_stage_current_info> done = Current(player).GetStageCurrentTable();
			int rank = (int)Math.Round(done.Values.Average(r => r.GetPropTable(K(player_stage_current_info.KEYS.STAGE_ACHIEVE_NO_KEY))), MidpointRounding.AwayFromZero);
			player_stage_info stageInfo = Stages(player).GetStageTable()[(short)stage];
			Record(player, "stage:" + stage, done.Keys.Sum(r => records["stage:" + stage + ":" + r][player.PlayerNo].Time), null, 0);
			int count = stageInfo.GetPropTable(StageInfo.COUNT) + 1;
			int best = stageInfo.GetPropTable(K(player_stage_info.KEYS.STAGE_ACHIEVE_NO_KEY));
			stageInfo.SetPropTable(StageInfo.COUNT, count);
			if (best == (int)RaceRank.RACERANK_OVER || rank < best)
			{
				int trophies = StageTrophies(rank) - (best == (int)RaceRank.RACERANK_OVER ? 0 : StageTrophies(best));
				if (trophies > 0) player.AddMoney(K(pl.total_get_star), trophies);
				game_config_info config = Config();
				if (rank == (int)RaceRank.RACERANK_C) Reward(player, 0, config.GetPropTable(K(game_config_info.KEYS.STAGE_ACHIEVE_BAD)));
				if (rank > (int)RaceRank.RACERANK_C) Reward(player, 0, config.GetPropTable(K(game_config_info.KEYS.STAGE_ACHIEVE_TRY_AGAIN)));
				stageInfo.SetPropTable(StageInfo.ACHIEVE_COUNT, rank);
				stageInfo.SetPropTable(K(player_stage_info.KEYS.STAGE_ACHIEVE_NO_KEY), rank);
			}
			ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_STAGE_RANK), rank);
			if (count == 1)
			{
				Current(player).SetPropTable(K(player_stage_current_info.KEYS.NEW_STAGE_NO_KEY), stage);
				JsonNode reward = data.Root["stage_reward_table"]["stageRewardInfo"]["stageRewardTable"][stage.ToString()];
				foreach (KeyValuePair<string, JsonNode> car in reward == null ? new JsonObject() : reward["itemTable"].AsObject())
				{
					short carNo = (short)ProtocolJson.Number(car.Key);
					game_car_info gameCar;
					if (PlayerCar(player, carNo) != null || !Tables.GetCarTableInfo().GetCarTable().TryGetValue(carNo, out gameCar)) continue;
					player_car_info newCar = NewCar(gameCar, (int)ProtocolJson.Number(car.Value));
					player.Cars[carNo] = newCar;
					player.Collection.Add(carNo);
					ans.GetRewardCarTableInfo().SetCarTable((short)carNo, new player_car_info(newCar));
				}
			}
			else
			{
				Current(player).SetPropTable(K(player_stage_current_info.KEYS.NEW_STAGE_NO_KEY), 0);
			}
			ans.SetStageCurTableInfo(new player_stage_current_table_info(Current(player)));
			Current(player).GetStageCurrentTable().Clear();
		}

		/// <summary>
		/// Trophies of a stage rank, as the stage result adds them up: S takes the S, A and B
		/// trophies, A the A and B ones, B the B ones; C and D give experience instead.
		/// </summary>
		int StageTrophies(int rank)
		{
			game_config_info config = Config();
			int b = config.GetPropTable(K(game_config_info.KEYS.STAGE_ACHIEVE_NEXT_TIME));
			int a = config.GetPropTable(K(game_config_info.KEYS.STAGE_ACHIEVE_GOOD)) + b;
			switch (rank)
			{
				case (int)RaceRank.RACERANK_S: return config.GetPropTable(K(game_config_info.KEYS.STAGE_ACHIEVE_PERFECT)) + a;
				case (int)RaceRank.RACERANK_A: return a;
				case (int)RaceRank.RACERANK_B: return b;
				default: return 0;
			}
		}

		/// <summary>
		/// One more of a card; the answer's card table gets the card's new count.
		/// </summary>
		static void GiveCard(Player player, short cardNo, player_card_table_info gained)
		{
			player.AddCard(cardNo, 1);
			gained.SetCardTable(cardNo, new player_card_info(player.Cards[cardNo]));
		}

		/// <summary>
		/// Starts the current stage's run over: only the first race is open again, no race ranked.
		/// </summary>
		IObjectBase StageRaceReset(Session session, Player player, gc_ls_player_stage_race_rest_req req)
		{
			gc_ls_player_stage_race_rest_ans ans = new gc_ls_player_stage_race_rest_ans();
			int stage = req.GetRequestInfo().GetPropTable(prop.stage_no);
			if (stage == 0 || stage != Current(player).GetPropTable(StageCurrent.STAGE))
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			Current(player).GetStageCurrentTable().Clear();
			Current(player).SetStageCurrentTable(1, OpenRace());
			ans.SetStageCurTableInfo(new player_stage_current_table_info(Current(player)));
			ans.SetStageTableInfo(new player_stage_table_info(Stages(player)));
			return Ok(ans);
		}

		IObjectBase StageWorldRank(Session session, Player player, gc_ls_player_stage_race_world_rank_req req)
		{
			gc_ls_player_stage_race_world_rank_ans ans = new gc_ls_player_stage_race_world_rank_ans();
			int stage = req.GetRequestInfo().GetPropTable(prop.stage_no);
			int raceNo = req.GetRequestInfo().GetPropTable(prop.race_no);
			gc_ls_game_stage_race_table_ans races = StageRaces(stage);
			if (races == null || raceNo != 0 && !races.GetRaceTableInfo().GetStageRaceTable().ContainsKey((short)raceNo))
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			// race 0: the stage's own rank, of the summed times of its races (kept when the stage is cleared)
			IEnumerable<game_stage_race_info> ranked = races.GetRaceTableInfo().GetStageRaceTable().Where(r => raceNo == 0 || r.Key == raceNo).Select(r => r.Value);
			WorldRank(player, "stage:" + stage + (raceNo == 0 ? "" : ":" + raceNo), ranked.Sum(r => r.GetPropTable(Car.GAME_STAGE_RACE_INFO_LAP_ATTR_EQUAL_INDEX)),
				ans.GetTopRankTableInfo(), ans.GetSurroundRankTableInfo());
			return Ok(ans);
		}

		/// <summary>
		/// The special missions of gamedata.json that have not closed, and the player's progress in
		/// each: a mission not played yet has its first race open.
		/// </summary>
		game_mission_table_info Missions(Player player)
		{
			game_mission_table_info missions = ProtocolJson.Fill(new game_mission_table_info(), data.Root["mission_table"]);
			foreach (short no in missions.GetMissionTable().Keys.ToList())
			{
				if (missions.GetMissionTable()[no].GetPropTable(prop.close_time) <= Now())
				{
					missions.GetMissionTable().Remove(no);
				}
				else if (!player.Races.Missions.GetProgressTable().ContainsKey(no))
				{
					player_mission_progress_info progress = new player_mission_progress_info();
					progress.SetPropTable(K(PLAYER_MISSION_PROGRESS_PROP.PLAYER_MISSION_PROGRESS_PROP_CUR_STEP), 0);
					progress.SetRaceProgressTable(1, new player_mission_progress_race_info());
					player.Races.Missions.SetProgressTable(no, progress);
				}
			}
			return missions;
		}

		IObjectBase MissionTable(Session session, Player player, gc_ls_player_mission_table_req req)
		{
			gc_ls_player_mission_table_ans ans = new gc_ls_player_mission_table_ans();
			ans.SetMissionTableInfo(Missions(player));
			ans.SetProgressTableInfo(new player_mission_progress_table_info(player.Races.Missions));
			return Ok(ans);
		}

		/// <summary>
		/// A running special mission and an open race of it (false: the mission closed or the race
		/// is not open).
		/// </summary>
		bool OpenMission(Player player, int missionNo, int raceNo, out game_mission_info mission, out player_mission_progress_info progress)
		{
			progress = null;
			return Missions(player).GetMissionTable().TryGetValue((short)missionNo, out mission)
				&& player.Races.Missions.GetProgressTable().TryGetValue((short)missionNo, out progress)
				&& (raceNo == 0 || progress.GetRaceProgressTable().ContainsKey((short)raceNo));
		}

		IObjectBase MissionWorldRank(Session session, Player player, gc_ls_player_mission_race_world_rank_req req)
		{
			gc_ls_player_mission_race_world_rank_ans ans = new gc_ls_player_mission_race_world_rank_ans();
			int missionNo = req.GetRequestInfo().GetPropTable(prop.mission_no);
			game_mission_info mission;
			player_mission_progress_info progress;
			if (!OpenMission(player, missionNo, 0, out mission, out progress))
			{
				ans.SetResult(ErrorCode.RESULT_SPE_INVALID_MISSION_STATUS);
				return ans;
			}
			WorldRank(player, "mission:" + missionNo, MissionLaps(mission, 1), ans.GetTopRankTableInfo(), ans.GetSurroundRankTableInfo());
			return Ok(ans);
		}

		static int MissionLaps(game_mission_info mission, int raceNo)
		{
			game_mission_race_info race;
			return mission.GetRaceTableInfo().GetMissionRaceTable().TryGetValue((short)raceNo, out race) ? race.GetPropTable(Car.GAME_MISSION_RACE_INFO_LAP_ATTR_EQUAL_INDEX) : 1;
		}

		IObjectBase MissionRaceStart(Session session, Player player, gc_ls_player_mission_race_start_req req)
		{
			gc_ls_player_mission_race_start_ans ans = new gc_ls_player_mission_race_start_ans();
			int missionNo = req.GetRequestInfo().GetPropTable(prop.mission_no);
			int raceNo = req.GetRequestInfo().GetPropTable(prop.race_no);
			game_mission_info mission;
			player_mission_progress_info progress;
			if (!OpenMission(player, missionNo, raceNo, out mission, out progress))
			{
				ans.SetResult(ErrorCode.RESULT_SPE_INVALID_MISSION_STATUS);
				return ans;
			}
			short result = BeginRace(player, "mission:" + missionNo + ":" + raceNo, req.GetRequestInfo().GetPropTable(prop.car_no), req.GetGameItems(), req.GetRentPlayerNo(),
				ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			if (result == ErrorCode.SUCCESS) ans.SetGameItems(req.GetGameItems());
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// A special mission race's result. A won race pays its coins and experience, gets a score,
		/// its rank, and opens the next race; winning the last race takes the mission a step up (to
		/// its top step) and pays the mission's trophies, and its races start over.
		/// </summary>
		IObjectBase MissionRaceFinish(Session session, Player player, gc_ls_player_mission_race_finish_req req)
		{
			gc_ls_player_mission_race_finish_ans ans = new gc_ls_player_mission_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			int missionNo = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_MISSIONNO));
			int raceNo = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_KEY));
			game_mission_info mission;
			player_mission_progress_info progress;
			game_mission_race_info raceInfo = null;
			if (!EndRace(player, info, "mission:" + missionNo + ":" + raceNo) || !OpenMission(player, missionNo, raceNo, out mission, out progress)
				|| !mission.GetRaceTableInfo().GetMissionRaceTable((short)raceNo, out raceInfo))
			{
				ans.SetResult(ErrorCode.RESULT_SPE_INVALID_MISSION_STATUS);
				return ans;
			}
			game_race_condition_table_info conditions;
			mission.GetRaceConditionTable().GetRaceConditionTable((short)raceNo, out conditions);
			int laps = raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_LAP_ATTR_EQUAL_INDEX);
			int position = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION));
			player_mission_progress_info shown = progress;
			bool cleared = Cleared(raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_RACE_MODE_EQUAL_INDEX), position,
				info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP)), laps, conditions ?? new game_race_condition_table_info());
			int exp = raceInfo.GetPropTable(prop.player_exp);
			Reward(player, cleared ? raceInfo.GetPropTable(prop.reward_coin) : 0, cleared ? exp : exp / 5);
			if (cleared)
			{
				Record(player, "mission:" + missionNo, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME)), null, 0);
				player_mission_progress_race_info race = progress.GetRaceProgressTable()[(short)raceNo];
				race.SetPropTable(K(player_mission_progress_race_info.KEYS.SPECIAL_PROGRESS_RACE_ACHIEVE_NO_KEY), RankOf(true, position));
				race.GetScoreInfonMap().SetRaceScoreInfo((short)(race.GetScoreInfonMap().GetRaceScoreInfo().Count + 1), new player_mission_progress_score_info());
				progress.SetPropTable(K(player_mission_progress_info.KEYS.SPECIAL_PROGRESS_RACE_COMPLETE_COUNT_KEY), progress.GetRaceProgressTable().Count);
				if (mission.GetRaceTableInfo().GetMissionRaceTable().ContainsKey((short)(raceNo + 1)))
				{
					if (!progress.GetRaceProgressTable().ContainsKey((short)(raceNo + 1))) progress.SetRaceProgressTable((short)(raceNo + 1), new player_mission_progress_race_info());
				}
				else
				{
					int step = progress.GetPropTable(K(PLAYER_MISSION_PROGRESS_PROP.PLAYER_MISSION_PROGRESS_PROP_CUR_STEP));
					if (step < mission.GetPropTable(K(PLAYER_MISSION_PROP.PLAYER_MISSION_PROP_MAX_STEP)))
					{
						progress.SetPropTable(K(PLAYER_MISSION_PROGRESS_PROP.PLAYER_MISSION_PROGRESS_PROP_CUR_STEP), step + 1);
						player.AddMoney(K(pl.total_get_star), mission.GetPropTable(K(game_mission_info.KEYS.MISSION_SPECIAL_REWARD_TROPHY_KEY)));
					}
					progress.SetPropTable(K(player_mission_progress_info.KEYS.SPECIAL_PROGRESS_ACHIEVE_NO_KEY), progress.GetPropTable(K(PLAYER_MISSION_PROGRESS_PROP.PLAYER_MISSION_PROGRESS_PROP_CUR_STEP)));
					shown = new player_mission_progress_info(progress);
					progress.GetRaceProgressTable().Clear();
					progress.SetRaceProgressTable(1, new player_mission_progress_race_info());
				}
			}
			ans.SetProgressInfo(shown == progress ? new player_mission_progress_info(progress) : shown);
			ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CONDITION), cleared ? 1 : 0);
			CopyModes(player, ans.GetAnswerInfo());
			WorldRank(player, "mission:" + missionNo, MissionLaps(mission, 1), ans.GetTopRankTableInfo(), ans.GetSurroundRankTableInfo());
			CopyLevel(player, ans.GetLevelInfo());
			CopyMoney(player, ans.GetMoneyInfo());
			player_car_info car = PlayerCar(player, player.Races.CarNo);
			if (car != null) ans.GetCarTableInfo().SetCarTable((short)player.Races.CarNo, new player_car_info(car));
			return Ok(ans);
		}
	}
}
