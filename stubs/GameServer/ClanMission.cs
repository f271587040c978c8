// Stand-in for the game server's lobby server (see GameServer.cs): clan missions. The clan
// missions of gamedata.json are open to every player; a clan member who wins a stage race gets a
// key to make a clan mission of that race for the clan (its goal: the member's time). A mission
// is a time attack until it closes; the first win clears it, and then everyone who raced it may
// take its badges once.
using System;
using System.Collections.Generic;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public class ClanMissionRun
	{
		public int No;
		public Clan Clan;
		public string Creator;
		public int Level;
		public int Badge;
		public int CloseTime;
		public int Races;
		public long Winner;
		public game_clan_mission_race_info Race;
		public game_race_position_table_info Positions;
		/// <summary>
		/// Each racer's best result, failed races and whether the badges were taken.
		/// </summary>
		public readonly Dictionary<long, player_clan_mission_history_info> History = new Dictionary<long, player_clan_mission_history_info>();
		public readonly Dictionary<long, int> Losses = new Dictionary<long, int>();
		public readonly HashSet<long> Rewarded = new HashSet<long>();
	}

	public partial class GameServer
	{
		List<ClanMissionRun> openMissions;

		void AddClanMissionHandlers()
		{
			OnPlayer<gc_ls_player_make_clan_mission_req>(MakeClanMission);
			OnPlayer<gc_ls_player_clan_mission_table_req>(ClanMissionTable);
			OnPlayer<gc_ls_player_clan_mission_req>(ClanMissionDetail);
			OnPlayer<gc_ls_player_clan_mission_race_start_req>(ClanMissionRaceStart);
			OnPlayer<gc_ls_player_clan_mission_race_finish_req>(ClanMissionRaceFinish);
			OnPlayer<gc_ls_player_clan_mission_obtain_reward_req>(ClanMissionReward);
			OnPlayer<gc_ls_player_push_config_req>(PushConfig);
		}

		/// <summary>
		/// The missions open to all, from gamedata.json's clan_missions (numbers from 1; a player's
		/// clan's missions follow them).
		/// </summary>
		List<ClanMissionRun> OpenMissions
		{
			get
			{
				return openMissions ?? (openMissions = data.Root["clan_missions"].AsArray().Select(m => new ClanMissionRun
				{
					No = (int)m["no"], Creator = (string)m["creator"], Level = (int)m["level"], Badge = (int)m["badge"],
					CloseTime = (int)ProtocolJson.Number(m["closeTime"]),
					Race = ProtocolJson.Fill(new game_clan_mission_race_info(), m["race"]),
					Positions = ProtocolJson.Fill(new game_race_position_table_info(), m["positions"])
				}).ToList());
			}
		}

		IEnumerable<ClanMissionRun> MissionsOf(Player player)
		{
			Clan clan = ClanOf(player);
			return clan == null ? OpenMissions : OpenMissions.Concat(clan.Missions);
		}

		ClanMissionRun MissionOf(Player player, int no)
		{
			return MissionsOf(player).FirstOrDefault(m => m.No == no);
		}

		/// <summary>
		/// A clan member who won a stage race gets a key for a clan mission of it: the race's track,
		/// laps, weather, obstacles and direction, the member's time as the goal (the time attack
		/// starts with a lap's share of a tenth more than it, and each lap adds as much).
		/// </summary>
		void GiveClanMissionKey(Player player, game_stage_race_info raceInfo, game_race_condition_table_info conditions, int time)
		{
			if (ClanOf(player) == null || time <= 0) return;
			int laps = Math.Max(raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_LAP_ATTR_EQUAL_INDEX), 1);
			int trackNo = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_TRACK_NO_EQUAL_INDEX);
			game_track_info track;
			game_clan_mission_race_info race = new game_clan_mission_race_info();
			race.SetPropTable(K(game_clan_mission_race_info.table.sl_stage), trackNo);
			race.SetPropTable(K(game_clan_mission_race_info.table.limit_lap), laps);
			race.SetPropTable(K(game_clan_mission_race_info.table.hyper_speed), raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_WEATHER_EQUAL_INDEX));
			race.SetPropTable(K(game_clan_mission_race_info.table.mc_mode), raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX));
			race.SetPropTable(ClanMission.GAME_CLAN_MISSION_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX, raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX));
			race.SetPropTable(K(game_clan_mission_race_info.table.time_attack), Tables.GetTrackTableInfo().GetTrackTable().TryGetValue((short)trackNo, out track) ? track.GetPropTable(K(TrackProp.ROAD_KIND)) : (int)ESelectableRoadKind.ERECT);
			race.SetPropTable(K(game_clan_mission_race_info.table.race_time), time);
			race.SetPropTable(K(game_clan_mission_race_info.table.stage_lv), 1);
			for (short lap = 1; lap <= laps; lap++) race.GetConditionTable().SetConditionTable(lap, time * 11 / 10 / laps);
			player.Races.ClanMissionKey = NewId();
			player.Races.ClanMissionRace = race;
		}

		/// <summary>
		/// Makes the clan mission of the key the last stage race gave; it closes after the game
		/// config's clan mission time. Without a clan or a key no mission is made (number 0).
		/// </summary>
		IObjectBase MakeClanMission(Session session, Player player, gc_ls_player_make_clan_mission_req req)
		{
			gc_ls_player_make_clan_mission_ans ans = new gc_ls_player_make_clan_mission_ans();
			Clan clan = ClanOf(player);
			int key = req.GetRequestInfo().GetPropTable(prop.clan_mission_key);
			if (clan != null && key != 0 && key == player.Races.ClanMissionKey)
			{
				ClanMissionRun mission = new ClanMissionRun
				{
					No = MissionsOf(player).Max(m => m.No) + 1, Clan = clan, Creator = player.Nickname, Level = 1, Badge = 5,
					CloseTime = Now() + Config().GetPropTable(K(p_tbl.clan_mission_bonus_time)), Race = player.Races.ClanMissionRace,
					Positions = new game_race_position_table_info()
				};
				mission.Positions.SetPositionTable(1, new game_race_position_info());
				mission.Positions.GetPositionTable()[1].SetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX, 0);
				clan.Missions.Add(mission);
				player.Races.ClanMissionKey = 0;
				ans.GetAnswerInfo().SetPropTable(prop.clan_mission_no, mission.No);
				ans.GetAnswerInfo().SetPropTable(prop.clan_mission_expire_in_sec, mission.CloseTime - Now());
			}
			return Ok(ans);
		}

		/// <summary>
		/// The missions still running (available) and the closed or cleared ones (disabled), with
		/// the player's push setting.
		/// </summary>
		IObjectBase ClanMissionTable(Session session, Player player, gc_ls_player_clan_mission_table_req req)
		{
			gc_ls_player_clan_mission_table_ans ans = new gc_ls_player_clan_mission_table_ans();
			ans.GetAvailableListInfo().SetListInfo(MissionsOf(player).Where(m => Running(m)).Select(m => Summary(player, m)).ToArray());
			ans.GetDisableListInfo().SetListInfo(MissionsOf(player).Where(m => !Running(m)).Select(m => Summary(player, m)).ToArray());
			ans.GetAnswerInfo().SetPropTable(prop.push_enabled, player.Races.Push ? 1 : 0);
			return Ok(ans);
		}

		static bool Running(ClanMissionRun mission)
		{
			return mission.Winner == 0 && mission.CloseTime > Now();
		}

		/// <summary>
		/// A mission's state for the player: 0 running, 1 cleared with badges to take, 2 cleared.
		/// </summary>
		static int Achieved(Player player, ClanMissionRun mission)
		{
			if (mission.Winner == 0) return 0;
			return mission.History.ContainsKey(player.PlayerNo) && !mission.Rewarded.Contains(player.PlayerNo) ? 1 : 2;
		}

		game_clan_mission_summary_info Summary(Player player, ClanMissionRun mission)
		{
			game_clan_mission_summary_info summary = new game_clan_mission_summary_info();
			summary.SetPropTable(prop.mission_no, mission.No);
			summary.SetPropTable(K(game_clan_mission_summary_info.table.target), mission.No);
			summary.SetPropTable(K(game_clan_mission_summary_info.table.level), mission.Level);
			summary.SetPropTable(prop.repeat_count, mission.Races);
			summary.SetPropTable(prop.achieve_completed, Achieved(player, mission));
			summary.SetPropTable(prop.clan_mission_expire_in_sec, Running(mission) ? mission.CloseTime - Now() : 0);
			summary.SetPropTable(K(game_clan_mission_summary_info.table.prize_badge), mission.Badge);
			summary.SetPropTable(prop.track_no, mission.Race.GetPropTable(K(game_clan_mission_race_info.table.sl_stage)));
			summary.SetTextTable(K(game_clan_mission_summary_info.table.creator), mission.Creator);
			return summary;
		}

		IObjectBase ClanMissionDetail(Session session, Player player, gc_ls_player_clan_mission_req req)
		{
			gc_ls_player_clan_mission_ans ans = new gc_ls_player_clan_mission_ans();
			ClanMissionRun mission = MissionOf(player, req.GetRequestInfo().GetPropTable(prop.mission_no));
			if (mission == null)
			{
				ans.SetResult(ErrorCode.FAIL_SIDEROLL_SESSION_GET_INFO);
				return ans;
			}
			game_clan_mission_info info = ans.GetMissionInfo();
			info.SetPropTable(K(game_clan_mission_summary_info.table.target), mission.No);
			info.SetPropTable(K(game_clan_mission_summary_info.table.level), mission.Level);
			info.SetPropTable(K(game_clan_mission_summary_info.table.prize_badge), mission.Badge);
			info.SetPropTable(K(game_clan_mission_summary_info.table.win), mission.Winner == 0 ? 0 : Achieved(player, mission));
			info.SetPropTable(K(game_clan_mission_summary_info.table.racer), mission.History.ContainsKey(player.PlayerNo) ? 1 : 0);
			info.SetTextTable(K(game_clan_mission_summary_info.table.creator), mission.Creator);
			info.SetRaceInfo(new game_clan_mission_race_info(mission.Race));
			ans.GetHistoryListInfo().SetListInfo(mission.History.Values.OrderBy(h => h.GetPropTable(prop.race_time)).Select(h => new player_clan_mission_history_info(h)).ToArray());
			ans.GetAnswerInfo().SetPropTable(prop.clan_member_count, mission.Clan != null ? mission.Clan.Members.Count : mission.History.Count);
			ans.GetAnswerInfo().SetPropTable(prop.clan_mission_lose_count, mission.Losses.GetValueOrDefault(player.PlayerNo));
			return Ok(ans);
		}

		IObjectBase ClanMissionRaceStart(Session session, Player player, gc_ls_player_clan_mission_race_start_req req)
		{
			gc_ls_player_clan_mission_race_start_ans ans = new gc_ls_player_clan_mission_race_start_ans();
			ClanMissionRun mission = MissionOf(player, req.GetRequestInfo().GetPropTable(prop.mission_no));
			if (mission == null || !Running(mission))
			{
				ans.SetResult(ErrorCode.FAIL_SIDEROLL_SESSION_END);
				return ans;
			}
			short result = BeginRace(player, "clanmission:" + mission.No, req.GetRequestInfo().GetPropTable(prop.car_no), req.GetGameItems(), req.GetRentPlayerNo(),
				ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			if (result == ErrorCode.SUCCESS)
			{
				ans.SetGameItems(req.GetGameItems());
				ans.SetPositionTable(new game_race_position_table_info(mission.Positions));
			}
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// A clan mission race: every lap run in time wins (and clears the mission, adding its level
		/// times ten to the clan's points); the racer's best goes in the history. A win pays a
		/// hundred coins a mission level.
		/// </summary>
		IObjectBase ClanMissionRaceFinish(Session session, Player player, gc_ls_player_clan_mission_race_finish_req req)
		{
			gc_ls_player_clan_mission_race_finish_ans ans = new gc_ls_player_clan_mission_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			ClanMissionRun mission = MissionOf(player, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLAN_MISSIONNO)));
			if (mission == null || !EndRace(player, info, "clanmission:" + mission.No))
			{
				ans.SetResult(ErrorCode.FAIL_SIDEROLL_SESSION_END);
				return ans;
			}
			if (!Running(mission))
			{
				ans.SetResult(ErrorCode.FAIL_SIDEROLL_SESSION_GET_INFO);
				return ans;
			}
			int time = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME));
			bool won = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP)) >= mission.Race.GetPropTable(K(game_clan_mission_race_info.table.limit_lap));
			mission.Races++;
			player_clan_mission_history_info best;
			if (!mission.History.TryGetValue(player.PlayerNo, out best) || won && (best.GetPropTable(prop.race_complete) == 0 || time < best.GetPropTable(prop.race_time)))
			{
				Clan clan = ClanOf(player);
				player_car_info car = PlayerCar(player, player.Races.CarNo);
				best = new player_clan_mission_history_info();
				best.SetPlayerNo(player.PlayerNo);
				best.SetPropTable(prop.player_lv, player.Info.GetLevelInfo().GetPropTable(K(pl.level)));
				best.SetPropTable(prop.car_no, player.Races.CarNo);
				best.SetPropTable(prop.car_lv, car != null ? car.GetPropTable(K(CarProp.CAR_LEVEL)) : info.GetPropTable(prop.car_lv));
				best.SetPropTable(prop.race_time, time);
				best.SetPropTable(prop.clan_authority, clan != null ? clan.Members[player.PlayerNo] : MEMBER);
				best.SetPropTable(prop.race_complete, won ? 1 : 0);
				best.SetTextTable(prop.nickname, player.Nickname);
				best.SetTextTable(prop.country_code, player.CountryCode ?? string.Empty);
				mission.History[player.PlayerNo] = best;
			}
			if (won)
			{
				mission.Winner = player.PlayerNo;
				if (mission.Clan != null) mission.Clan.Point += mission.Level * 10;
				Reward(player, mission.Level * 100, 0);
			}
			else
			{
				mission.Losses[player.PlayerNo] = mission.Losses.GetValueOrDefault(player.PlayerNo) + 1;
			}
			ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CLAN_SUCCESS_RESULT), won ? (int)PLAYER_CLAN_MISSION_RACE_RESULT_PROP.PLAYER_CLAN_MISSION_RACE_RESULT_SUCCESS : 0);
			ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_REWARD_COIN), won ? mission.Level * 100 : 0);
			ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CLAN_OPEN_POPUP), 0);
			CopyMoney(player, ans.GetMoneyInfo());
			return Ok(ans);
		}

		/// <summary>
		/// A racer of a cleared mission takes its badges once; the target says whether the player
		/// (1) or another racer (2) cleared it.
		/// </summary>
		IObjectBase ClanMissionReward(Session session, Player player, gc_ls_player_clan_mission_obtain_reward_req req)
		{
			gc_ls_player_clan_mission_obtain_reward_ans ans = new gc_ls_player_clan_mission_obtain_reward_ans();
			ClanMissionRun mission = MissionOf(player, req.GetRequestInfo().GetPropTable(prop.mission_no));
			if (mission == null || Achieved(player, mission) != 1)
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			mission.Rewarded.Add(player.PlayerNo);
			player.AddMoney(K(pl.clan_badge), mission.Badge);
			ans.GetAnswerInfo().SetPropTable(prop.reward_badge, mission.Badge);
			ans.GetAnswerInfo().SetPropTable(prop.clan_mission_reward_target, mission.Winner == player.PlayerNo ? 1 : 2);
			CopyMoney(player, ans.GetMoneyInfo());
			return Ok(ans);
		}

		IObjectBase PushConfig(Session session, Player player, gc_ls_player_push_config_req req)
		{
			player.Races.Push = req.GetRequestInfo().GetPropTable(prop.push_enabled) != 0;
			return Ok(new gc_ls_player_push_config_ans());
		}
	}
}
