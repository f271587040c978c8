using System;
using System.Collections.Generic;
using UnityEngine;
using tellalix.protocol;

/// <summary>
/// Lazily created singleton with the clan state that the clan screens, the garage and the race
/// share, the clan requests (make a clan, read and answer an invite, the clan match and its race
/// chosen for the garage), and the clan timeline: the hub's timeline answers are parsed here, and
/// msgList keeps the clan's last MAX_CLAN_MSG_COUNT messages between the screens that show them.
/// </summary>
public class ClanManager
{
	public const int MAX_CLAN_MSG_COUNT = 50;

	// The answers to a clan invite (the request's message_reply).
	public const int INVITE_ACCEPT = 0;
	public const int INVITE_REFUSE = 1;

	// The hub's status of a good answer.
	const long TIMELINE_STATUS_OK = 1000;

	/// <summary>
	/// One timeline message. Type 0 is a member's message, type 1 a notice of the clan. The times
	/// are the hub's (milliseconds since 1970).
	/// </summary>
	public class TimeLineMsg
	{
		public long createTime;
		public long id;
		public string msg;
		public string nickname;
		public string userId;
		public long type;

		public TimeLineMsg(long createTime, long id, string msg, string nickname, string userId, long type)
		{
			this.createTime = createTime;
			this.id = id;
			this.msg = msg;
			this.nickname = nickname;
			this.userId = userId;
			this.type = type;
		}
	}

	private static ClanManager m_instance = null;

	// The hub's timeline session of the clan: set up once, not again while it is being set up.
	public bool timeLineInitialized;
	public bool timeLineInitializing;
	public List<TimeLineMsg> msgList = new List<TimeLineMsg>();

	public int mClanNo;

	// The clan match chosen on the clan race screens, which the race start and finish send.
	public int mClanMatchSeason;
	public int mClanMatchResult;
	public int mSelectTrackUniqueNo;
	public int mSelectUniqueNo;
	public int mSelectDefenceRaceNo;
	public int mSelectAttackRaceNo;
	public game_clan_match_race_info mMatchRaceInfo;

	// The last finished match: its result and the two clans (1 is the player's).
	public clan_match_result_info mLastestMatchResultInfo;
	public int mClanLastestMatchResult;
	public int mClanLastMatchResult;
	public clan_simple_info mClanSimpleInfo1;
	public clan_simple_info mClanSimpleInfo2;

	// The screen that the clan match detail goes back to.
	public string mBackAssetName = string.Empty;

	public static ClanManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new ClanManager();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// The message list of a hub timeline answer ({"statusCode":1000,"result":[…]}), each entry a
	/// dictionary with id, create_time, user_id, nick_name and message; null for a failed answer.
	/// </summary>
	public static List<object> ParseTimeline(string msg)
	{
		Dictionary<string, object> answer = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;
		object status;
		object result;
		if (answer == null || !answer.TryGetValue("statusCode", out status) || !(status is long) || (long)status != TIMELINE_STATUS_OK)
		{
			return null;
		}
		answer.TryGetValue("result", out result);
		return result as List<object>;
	}

	/// <summary>
	/// The text of a timeline message's body ({"type":0,"msg":"…"}). False for a body of another
	/// type than 0 or 1, or without a text.
	/// </summary>
	public static bool CreateMsgFromObject(Dictionary<string, object> msgObj, out string msg)
	{
		object type;
		object text;
		msg = string.Empty;
		if (!msgObj.TryGetValue("type", out type) || !(type is long) || ((long)type != 0 && (long)type != 1))
		{
			return false;
		}
		if (!msgObj.TryGetValue("msg", out text) || !(text is string))
		{
			return false;
		}
		msg = (string)text;
		return true;
	}

	/// <summary>
	/// How long ago a message was written, in its largest whole unit: days, else hours, else
	/// minutes. A time above Int32.MaxValue is in milliseconds, a smaller one in seconds.
	/// </summary>
	public static string CreateTimeToString(long createTime)
	{
		long seconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (createTime > Int32.MaxValue ? createTime / 1000 : createTime);
		if (seconds >= 86400)
		{
			return string.Format(Localization.Localize("DAY"), seconds / 86400);
		}
		if (seconds >= 3600)
		{
			return string.Format(Localization.Localize("HOUR"), seconds / 3600);
		}
		return string.Format(Localization.Localize("MIN"), Math.Max(seconds / 60, 0));
	}

	/// <summary>
	/// Founds a clan for coins; on success the coins left come from the answer and the player is
	/// in the new clan (answer key clan_no).
	/// </summary>
	public void RequestPlayerMakeClan(Action<int> OnComplete, string clanName, string clanWelcome, int costCoin, short clanPublic, short clanAggresive, short limitLevel)
	{
		var sender = new NetSender<gc_ls_player_make_clan_req, gc_ls_player_make_clan_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		player_request_info info = sender.GetReq().GetRequestInfo();
		info.SetPropTable(tellalix.prop.cost_coin, costCoin);
		info.SetPropTable(tellalix.prop.clan_public, clanPublic);
		info.SetPropTable(tellalix.prop.clan_aggresive, clanAggresive);
		info.SetPropTable(tellalix.prop.clan_limit_level, limitLevel);
		sender.GetReq().SetTextTable(tellalix.prop.clan_name, clanName);
		sender.GetReq().SetTextTable(tellalix.prop.clan_welcome, clanWelcome);
		sender.Send((gc_ls_player_make_clan_ans ans) =>
		{
			int result = ans.GetResult();
			if (result == Common.ErrorCode.SUCCESS)
			{
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				EnterClan(ans.GetAnswerInfo().GetPropTable(tellalix.prop.clan_no));
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Answers the clan invite of a mailbox message (INVITE_ACCEPT or INVITE_REFUSE). The callback
	/// gets the result and the seconds left before the player may join a clan again (answer key
	/// clan_join_remain_time); an accepted invite puts the player in the clan (answer key clan_no).
	/// </summary>
	public void RequestPlayerClanInviteReply(Action<int, int> OnComplete, int messageNo, int reply)
	{
		var sender = new NetSender<gc_ls_player_clan_invite_reply_req, gc_ls_player_clan_invite_reply_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		player_request_info info = sender.GetReq().GetRequestInfo();
		info.SetPropTable(tellalix.prop.message_no, messageNo);
		info.SetPropTable(tellalix.prop.message_reply, reply);
		sender.Send((gc_ls_player_clan_invite_reply_ans ans) =>
		{
			int result = ans.GetResult();
			player_answer_info answer = ans.GetAnswerInfo();
			if (result == Common.ErrorCode.SUCCESS && reply == INVITE_ACCEPT)
			{
				EnterClan(answer.GetPropTable(tellalix.prop.clan_no));
			}
			OnComplete(result, answer.GetPropTable(tellalix.prop.clan_join_remain_time));
		});
	}

	/// <summary>
	/// Reads the clan that a mailbox message invites to; the callback gets null unless the
	/// result is SUCCESS.
	/// </summary>
	public void RequestPlayerClanInviteMessage(Action<int, clan_info> OnComplete, int messageNo)
	{
		var sender = new NetSender<gc_ls_player_clan_invite_message_req, gc_ls_player_clan_invite_message_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable(tellalix.prop.message_no, messageNo);
		sender.Send((gc_ls_player_clan_invite_message_ans ans) =>
		{
			int result = ans.GetResult();
			OnComplete(result, result == Common.ErrorCode.SUCCESS ? new clan_info(ans.GetClanInfo()) : null);
		});
	}

	/// <summary>
	/// The clan match of the season as UIClanDetail requests it, for the season of the last answer
	/// (0 before one: the running season). A good answer names the season and the match's result,
	/// and its two clans are the ones the result popup shows.
	/// </summary>
	public void RequestPlayerClanMatch(Action<int, gc_ls_player_clan_match_ans> OnComplete)
	{
		var sender = new NetSender<gc_ls_player_clan_match_req, gc_ls_player_clan_match_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		player_request_info info = sender.GetReq().GetRequestInfo();
		info.SetPropTable((short)enum_prop.CLAN_SEASON_NO, mClanMatchSeason);
		info.SetPropTable((short)enum_prop.CLAN_MATCH_RESULT, mClanMatchResult);
		info.SetPropTable((short)enum_prop.USER_LIST_SORT, 1);
		sender.Send((gc_ls_player_clan_match_ans ans) =>
		{
			int result = ans.GetResult();
			if (result == Common.ErrorCode.SUCCESS)
			{
				mClanMatchSeason = ans.GetAnswerInfo().GetPropTable((short)enum_prop.CLAN_SEASON_NO);
				mClanMatchResult = mClanLastMatchResult = ans.GetAnswerInfo().GetPropTable((short)enum_prop.CLAN_MATCH_RESULT);
				mClanSimpleInfo1 = ans.GetClan1Info();
				mClanSimpleInfo2 = ans.GetClan2Info();
			}
			OnComplete(result, ans);
		});
	}

	/// <summary>
	/// Chooses a clan match race (its number and its race of the season) in a clan match mode for
	/// the garage, which starts the race and sends these back at its finish.
	/// </summary>
	public void SelectMatchRace(GameManager.RaceMode mode, int uniqNo, game_clan_match_race_info race)
	{
		mSelectUniqueNo = uniqNo;
		mSelectAttackRaceNo = uniqNo;
		mSelectDefenceRaceNo = uniqNo;
		mSelectTrackUniqueNo = race.GetPropTable(League.GAME_LEAGUE_RACE_TRACK_INFO_RACE_NO_ATTR_GROW__EQUAL_INDEX);
		mMatchRaceInfo = race;
		GameManager.raceMode = mode;
		GameManager.isGarageMode = false;
	}

	public static string GetMatchTrackName(game_clan_match_race_info race)
	{
		return GarageDataManager.GetTrackName(race.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_TRACK_NO_EQUAL_INDEX), race.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_REVERSE_FLAG_EQUAL_INDEX),
			race.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_WEATHER_EQUAL_INDEX), race.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_OBSTACLES_ATTR_EQUAL_INDEX));
	}

	// A new clan has its own timeline: the old clan's messages go.
	void EnterClan(int clanNo)
	{
		mClanNo = clanNo;
		msgList.Clear();
	}

	/// <summary>
	/// Takes every child off the transform at once (and destroys it), so rows built next are the
	/// only children.
	/// </summary>
	public void RemoveChildren(Transform parent)
	{
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			NGUITools.Destroy(parent.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Authority 0 is the clan's master (ClanMissionScrollList gives it the gold background), 1 a
	/// sub-master, any other value a member.
	/// </summary>
	public string GetClanAuthoritySpriteName(int authority)
	{
		switch (authority)
		{
			case 0: return "cn_auth_master";
			case 1: return "cn_auth_submaster";
			default: return "cn_auth_member";
		}
	}

	public string GetClanAuthorityString(int authority)
	{
		switch (authority)
		{
			case 0: return Localization.Localize("CLAN_MASTER");
			case 1: return Localization.Localize("CLAN_SUBMASTER");
			default: return Localization.Localize("CLAN_MEMBER");
		}
	}
}
