// Stand-in for the game server's lobby server (see GameServer.cs): the main menu's daily quest,
// coupon codes and review reward, the friends' invites, the Google achievements of the player's
// first actions, and the player's account: nickname, language, crew set and the profile others see.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		readonly HashSet<string> usedCoupons = new HashSet<string>();

		void AddAccountHandlers()
		{
			OnPlayer<gc_ls_player_daily_mission_reward_req>(DailyMissionReward);
			OnPlayer<gc_ls_player_coupon_code_req>(CouponCode);
			OnPlayer<gc_ls_player_review_event_req>(ReviewReward);
			OnPlayer<gc_ls_player_invite_list_req>(InviteList);
			OnPlayer<gc_ls_player_set_nickname_req>(SetNickname);
			OnPlayer<gc_ls_player_language_set_req>(SetLanguage);
			OnPlayer<gc_ls_player_crew_set_req>(SetCrew);
			OnPlayer<gc_ls_player_profile_req>(Profile);
		}

		/// <summary>
		/// The event poll's part of the player's state: the day's quest count and reward flag, and the pack offer.
		/// </summary>
		static void PollingState(Player player, player_answer_info info, long now)
		{
			player.DailyMission(now);
			info.SetPropTable((short)eProp.DAILY_MISSION_ACQUIRE_COUNT, player.DailyMissionCount);
			info.SetPropTable((short)eProp.DAILY_MISSION_REWARD_COMPLETE, player.DailyMissionRewarded);
			PackState(player, info, now);
		}

		// the courses of each kind of daily quest (eDailyMissionType): stage and special mission races, league races, cup races
		static readonly string[][] questCourses = { new string[0], new[] { "stage:", "mission:" }, new[] { "league:", "amateur:" }, new[] { "cup:", "expert:" } };

		game_daily_mission_info DailyQuest()
		{
			return ProtocolJson.Fill(new game_daily_mission_info(), data.Root["event_polling"]["dailyMissionInfo"]);
		}

		/// <summary>
		/// A finished race of the day's quest kind counts towards the quest, up to the quest's count.
		/// </summary>
		void CountQuestRace(Player player, string course)
		{
			game_daily_mission_info quest = DailyQuest();
			int kind = quest.GetPropTable((short)eProp.TYPE);
			player.DailyMission(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			if (kind > 0 && kind < questCourses.Length && questCourses[kind].Any(course.StartsWith))
			{
				player.DailyMissionCount = Math.Min(player.DailyMissionCount + 1, quest.GetPropTable((short)eProp.TOTAL_COUNT));
			}
		}

		/// <summary>
		/// The daily quest's coins, once a day, when the day's count has reached the quest's.
		/// </summary>
		IObjectBase DailyMissionReward(Session session, Player player, gc_ls_player_daily_mission_reward_req req)
		{
			game_daily_mission_info quest = DailyQuest();
			player.DailyMission(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			if (player.DailyMissionRewarded != 0 || player.DailyMissionCount < quest.GetPropTable((short)eProp.TOTAL_COUNT))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			player.DailyMissionRewarded = 1;
			player.AddMoney((short)pl.coin, quest.GetPropTable((short)eProp.REWARD_COIN));
			gc_ls_player_daily_mission_reward_ans ans = new gc_ls_player_daily_mission_reward_ans();
			ans.GetAnswerInfo().SetPropTable((short)eProp.DAILY_MISSION_ACQUIRE_COUNT, player.DailyMissionCount);
			ans.GetAnswerInfo().SetPropTable((short)eProp.DAILY_MISSION_REWARD_COMPLETE, player.DailyMissionRewarded);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// A code of gamedata.json's coupons gives its items once to each player before it closes;
		/// a single-use code only to its first player. The items come as a mailbox message
		/// (coupon_message, under the code), paid when it is read.
		/// </summary>
		IObjectBase CouponCode(Session session, Player player, gc_ls_player_coupon_code_req req)
		{
			string code = (req.GetTextTable((short)eProp.NPKI) ?? string.Empty).ToUpperInvariant();
			JsonNode coupon = data.Root["coupons"][code];
			short result = coupon == null ? ErrorCode.RESULT_COUPON_NOT_EXIST
				: ProtocolJson.Number(coupon["close"]) <= DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? ErrorCode.RESULT_COUPON_CODE_AVAILABLE_TIME_EXPIRED
				: player.Coupons.Contains(code) ? ErrorCode.RESULT_COUPON_CODE_ALREADY_TAKE
				: (int)coupon["single"] == 1 && usedCoupons.Contains(code) ? ErrorCode.RESULT_COUPON_CODE_ALREADY_USED
				: ErrorCode.SUCCESS;
			if (result == ErrorCode.SUCCESS)
			{
				player.Coupons.Add(code);
				usedCoupons.Add(code);
				player_message_box_info message = ProtocolJson.Fill(new player_message_box_info(), data.Root["coupon_message"]);
				message.SetPropTable((short)PropertyCodeEx.MSGBOX_NO, NewId());
				message.SetTextTable((short)PropertyCodeEx.CDN_MAILBOX_SUBTITLE, code);
				player.Post(message, ProtocolJson.Fill(new game_item_info(), coupon["gift"]), DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			}
			gc_ls_player_coupon_code_ans ans = new gc_ls_player_coupon_code_ans();
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// The review reward's clovers, once; a second review is answered with none.
		/// </summary>
		IObjectBase ReviewReward(Session session, Player player, gc_ls_player_review_event_req req)
		{
			int clover = player.Reviewed ? 0 : Rule("review_clover");
			player.Reviewed = true;
			player.AddMoney((short)pl.clover, clover);
			gc_ls_player_review_event_ans ans = new gc_ls_player_review_event_ans();
			ans.GetAnswerInfo().SetPropTable((short)eProp.ITEM_NO_CLOVER, clover);
			return Ok(ans);
		}

		/// <summary>
		/// The Google achievement (gamedata.json's achievements) that the player's first action of a
		/// kind unlocks: its number under the answer's key, once.
		/// </summary>
		void Achieve(Player player, string action, player_answer_info answer, short key)
		{
			JsonNode achievement = data.Root["achievements"][action];
			if (achievement != null && player.Achievements.Add(action)) answer.SetPropTable(key, (int)achievement);
		}

		/// <summary>
		/// Which of the friends the player invited (the hub's user numbers) have joined the game,
		/// and the invite rewards of gamedata.json's table that their count has reached, each once.
		/// </summary>
		IObjectBase InviteList(Session session, Player player, gc_ls_player_invite_list_req req)
		{
			gc_ls_player_invite_list_ans ans = new gc_ls_player_invite_list_ans();
			short row = 0;
			foreach (long playerNo in req.GetPlayerNoList().Distinct())
			{
				Player friend;
				if (playerNo == player.PlayerNo || !players.TryGetValue(playerNo, out friend)) continue;
				player_invite_info invite = new player_invite_info();
				invite.SetPlayerNo(playerNo);
				invite.SetTextTable((short)PROPERTYTABLE.PLAYER_NICKNAME, friend.Nickname);
				ans.GetInviteTableInfo().SetInviteTable(++row, invite);
			}
			foreach (KeyValuePair<short, game_invite_gift_reward_info> reward in FromData(new gc_ls_game_invite_gift_reward_table_ans(), "invite_gift_reward_table")
				.GetGiftRewardTable().GetRewardTable().Where(r => r.Key > player.InviteRewardsGiven && r.Key <= row).OrderBy(r => r.Key))
			{
				player.Grant(reward.Value.GetItemTable());
				player.InviteRewardsGiven = reward.Key;
			}
			ans.GetAnswerInfo().SetPropTable(tellalix.prop.invite_count, row);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// A new nickname, under the same rules as at registration, for the config's price in gems.
		/// </summary>
		IObjectBase SetNickname(Session session, Player player, gc_ls_player_set_nickname_req req)
		{
			string nickname = req.GetTextTable((short)PROPERTYTABLE.PLAYER_NICKNAME) ?? string.Empty;
			int cost = FromData(new gc_ls_game_config_ans(), "game_config").GetConfigInfo().GetPropTable((short)p_tbl.change_nickname_cost);
			if (nickname.Length < 2 || nickname.Length > 9 || !nicknameChars.IsMatch(nickname)) return Refuse(req.GetType(), ErrorCode.NICKNAME_FILTER_ERROR);
			if (NicknameTaken(nickname, player.PlayerNo))
			{
				return Refuse(req.GetType(), ErrorCode.NICKNAME_ALREADY_USED);
			}
			if (player.Money((short)pl.total_get_star) < cost) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			player.AddMoney((short)pl.total_get_star, -cost);
			player.Nickname = nickname;
			gc_ls_player_set_nickname_ans ans = new gc_ls_player_set_nickname_ans();
			ans.SetTextTable((short)PROPERTYTABLE.PLAYER_NICKNAME, nickname);
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			return Ok(ans);
		}

		IObjectBase SetLanguage(Session session, Player player, gc_ls_player_language_set_req req)
		{
			player.LanguageCode = req.GetRequestInfo().GetPropTable(tellalix.prop.lang_no);
			gc_ls_player_language_set_ans ans = new gc_ls_player_language_set_ans();
			ans.GetAnswerInfo().SetPropTable(tellalix.prop.lang_no, player.LanguageCode);
			return Ok(ans);
		}

		static readonly p_tbl[] crewSlots = { p_tbl.crew_set_table_1, p_tbl.crew_set_table_2, p_tbl.crew_set_table_3, p_tbl.crew_set_table_4 };

		/// <summary>
		/// Puts the player's crews in the four places (driver, mechanic, engineer, manager); 0
		/// leaves a place empty. The manager leads the crew.
		/// </summary>
		IObjectBase SetCrew(Session session, Player player, gc_ls_player_crew_set_req req)
		{
			int[] crews = crewSlots.Select(s => req.GetRequestInfo().GetPropTable((short)s)).ToArray();
			if (crews.Any(c => c != 0 && !player.Info.GetCrewTableInfo().GetCrewTable().ContainsKey((short)c)) || crews.Where(c => c != 0).Distinct().Count() != crews.Count(c => c != 0))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			player_crew_set_info set = player.Info.GetCrewSetInfo();
			for (int i = 0; i < crewSlots.Length; i++) set.SetPropTable((short)crewSlots[i], crews[i]);
			set.SetPropTable((short)PLAYER_CREW_SET_PROP.PLAYER_CREW_SET_PROP_CREW_MASTER_NO, crews[3]);
			gc_ls_player_crew_set_ans ans = new gc_ls_player_crew_set_ans();
			ans.SetCrewSetInfo(new player_crew_set_info(set));
			return Ok(ans);
		}

		/// <summary>
		/// Another player's (or rival's) level, nickname, league class and the driver and mechanic of
		/// their crew set (the crew's grade, the hundreds digit of its number, as its frame colour).
		/// </summary>
		IObjectBase Profile(Session session, Player player, gc_ls_player_profile_req req)
		{
			Player other;
			RaceRecord rival = Rivals.FirstOrDefault(r => r.PlayerNo == req.GetPlayerNo());
			if (!players.TryGetValue(req.GetPlayerNo(), out other) && rival != null) other = data.NewPlayer(rival.PlayerNo, rival.Nickname);	// a rival's is a new player's
			if (other == null) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			gc_ls_player_profile_ans ans = new gc_ls_player_profile_ans();
			player_profile_info info = ans.GetInfo();
			info.SetPropTable((short)PlayerPropType.LEVEL__VALUE, other.Info.GetLevelInfo().GetPropTable((short)pl.level));
			info.SetPropTable((short)PlayerPropType.LAST_CLASS_NO, other.Prop(PROPERTYTABLE.GAME_INFO_LEAGUE_PROGRESS));
			info.SetTextTable((short)PlayerTextType.NICK_NAME, other.Nickname);
			info.SetTextTable((short)PlayerTextType.CLAN_NAME, string.Empty);
			foreach (crew_kind kind in new[] { crew_kind.DRIVER, crew_kind.MECHANIC })
			{
				player_crew_info crew;
				int crewNo = other.Info.GetCrewSetInfo().GetPropTable((short)crewSlots[(int)kind - 1]);
				if (!other.Info.GetCrewTableInfo().GetCrewTable().TryGetValue((short)crewNo, out crew)) continue;
				player_crew_info shown = new player_crew_info();
				shown.SetPropTable((short)crew_prop_table.SKIND, (int)kind);
				shown.SetPropTable((short)crew_prop_table.LEVEL, crew.GetPropTable((short)player_crew_info.PropType.CREW_LEVEL));
				shown.SetPropTable((short)crew_prop_table.ICON, crewNo);
				shown.SetPropTable((short)crew_prop_table.STATE, crewNo % 1000 / 100);
				shown.SetTextTable((short)crew_text_table.NICKNAME, crew.GetTextTable((short)crew_text_table.NICKNAME));
				info.GetCrewTableInfo().SetCrewTable((short)kind, shown);
			}
			return Ok(ans);
		}
	}
}
