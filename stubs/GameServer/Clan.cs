// Stand-in for the game server's lobby server (see GameServer.cs): clans. The clans of
// gamedata.json (their members are the rivals) are there from the start; a player founds a clan
// for the game config's coins, or joins one through an invitation. A clan's points come from its
// members' clan missions and clan matches; the rank list orders the clans by points.
using System;
using System.Collections.Generic;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public class Clan
	{
		public int No;
		public string Name;
		public string Welcome;
		public int Public;
		public int Aggressive;
		public int LimitLevel;
		public int Point;
		public int Grade;
		public int MatchPoint;
		public int Win;
		public int Lose;
		public int WinStreak;
		/// <summary>
		/// Members and their authority (0 master, 1 sub-master, 2 member, as the game reads them), in joining order.
		/// </summary>
		public readonly Dictionary<long, int> Members = new Dictionary<long, int>();
		public readonly List<ClanMissionRun> Missions = new List<ClanMissionRun>();
	}

	public partial class GameServer
	{
		const int MASTER = 0, SUBMASTER = 1, MEMBER = 2;
		List<Clan> clans;
		/// <summary>
		/// The day each player last got the clan's daily reward.
		/// </summary>
		readonly Dictionary<long, int> clanRewardDays = new Dictionary<long, int>();

		List<Clan> Clans
		{
			get
			{
				if (clans != null) return clans;
				clans = new List<Clan>();
				foreach (var c in data.Root["clans"].AsArray())
				{
					Clan clan = new Clan
					{
						No = (int)c["no"], Name = (string)c["name"], Welcome = (string)c["welcome"], Public = 1, Point = (int)c["point"],
						Grade = (int)c["grade"], Win = (int)c["win"], Lose = (int)c["lose"]
					};
					foreach (var m in c["members"].AsArray()) clan.Members[(long)m] = clan.Members.Count == 0 ? MASTER : MEMBER;
					clans.Add(clan);
				}
				return clans;
			}
		}

		void AddClanHandlers()
		{
			OnPlayer<gc_ls_player_make_clan_req>(MakeClan);
			OnPlayer<gc_ls_player_recommend_clan_req>(RecommendClan);
			OnPlayer<gc_ls_player_edit_clan_req>(EditClan);
			OnPlayer<gc_ls_player_edit_clan_member_req>(EditClanMember);
			OnPlayer<gc_ls_player_clan_rank_list_req>(ClanRankList);
			OnPlayer<gc_ls_player_clan_invite_req>(ClanInvite);
			OnPlayer<gc_ls_player_clan_invite_message_req>(ClanInviteMessage);
			OnPlayer<gc_ls_player_clan_invite_reply_req>(ClanInviteReply);
			AddClanMissionHandlers();
			AddClanMatchHandlers();
		}

		Clan ClanOf(Player player)
		{
			return Clans.FirstOrDefault(c => c.Members.ContainsKey(player.PlayerNo));
		}

		/// <summary>
		/// A clan as the lists show it, its rank by points among all clans.
		/// </summary>
		clan_info ClanInfo(Clan clan)
		{
			clan_info info = new clan_info();
			info.SetPropTable(prop.clan_no, clan.No);
			info.SetPropTable(MyClanDef.eRank, Clans.Count(c => c.Point > clan.Point) + 1);
			info.SetPropTable(MyClanDef.ePoint, clan.Point);
			info.SetPropTable(MyClanDef.eGrade, clan.Grade);
			info.SetPropTable(MyClanDef.eTotalWin, clan.Win);
			info.SetPropTable(MyClanDef.eTotalLose, clan.Lose);
			info.SetPropTable(K(enum_prop.CLAN_MEMBER_CNT), clan.Members.Count);
			info.SetPropTable(prop.clan_public, clan.Public);
			info.SetPropTable(prop.clan_aggresive, clan.Aggressive);
			info.SetPropTable(prop.clan_limit_level, clan.LimitLevel);
			info.SetTextTable(MyClanDef.eName, clan.Name);
			info.SetTextTable(K(enum_prop.CLAN_WELCOME), clan.Welcome ?? string.Empty);
			return info;
		}

		/// <summary>
		/// The main menu's poll: the player's clan and its newest clan mission's number (-1: no clan).
		/// </summary>
		void ClanPolling(Player player, player_answer_info info)
		{
			Clan clan = ClanOf(player);
			info.SetPropTable(K(eProp.CLAN_CLAN_NO), clan != null ? clan.No : 0);
			info.SetPropTable(K(eProp.CLAN_ACQUIRE_COUNT), clan == null ? -1 : clan.Missions.Count == 0 ? 0 : clan.Missions.Max(m => m.No));
		}

		/// <summary>
		/// Founds a clan: the player must be in none, the clan mode open, the name (1-9 characters,
		/// no space) not taken, and the game config's cost in coins paid.
		/// </summary>
		IObjectBase MakeClan(Session session, Player player, gc_ls_player_make_clan_req req)
		{
			gc_ls_player_make_clan_ans ans = new gc_ls_player_make_clan_ans();
			string name = req.GetTextTable(prop.clan_name) ?? string.Empty;
			int cost = Config().GetPropTable(K(p_tbl.clan_make_cost_coin));
			if (ClanOf(player) != null || player.Prop(PROPERTYTABLE.GAME_INFO_CLAN_PROGRESS) == 0 || name.Length == 0 || name.Length > 9 || name.Any(char.IsWhiteSpace)
				|| Clans.Any(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)))
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			if (player.Money(K(pl.coin)) < cost)
			{
				ans.SetResult(ErrorCode.COIN_SHORT);
				return ans;
			}
			player.AddMoney(K(pl.coin), -cost);
			player_request_info info = req.GetRequestInfo();
			Clan clan = new Clan
			{
				No = Clans.Max(c => c.No) + 1, Name = name, Welcome = req.GetTextTable(prop.clan_welcome), Public = info.GetPropTable(prop.clan_public),
				Aggressive = info.GetPropTable(prop.clan_aggresive), LimitLevel = info.GetPropTable(prop.clan_limit_level)
			};
			clan.Members[player.PlayerNo] = MASTER;
			player.ClanNo = clan.No;
			Clans.Add(clan);
			ans.GetAnswerInfo().SetPropTable(prop.clan_no, clan.No);
			CopyMoney(player, ans.GetMoneyInfo());
			return Ok(ans);
		}

		/// <summary>
		/// Clans a player without one can join: public, not full, their level limit met; a name in
		/// the request narrows them to names holding it.
		/// </summary>
		IObjectBase RecommendClan(Session session, Player player, gc_ls_player_recommend_clan_req req)
		{
			gc_ls_player_recommend_clan_ans ans = new gc_ls_player_recommend_clan_ans();
			string name = req.GetTextTable(prop.clan_name) ?? string.Empty;
			int level = player.Info.GetLevelInfo().GetPropTable(K(pl.level));
			int max = Config().GetPropTable(K(p_tbl.clan_member_max));
			ans.GetListInfo().SetClanList(Clans.Where(c => c.Public != 0 && c.Members.Count < max && c.LimitLevel <= level && !c.Members.ContainsKey(player.PlayerNo)
				&& c.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).Select(ClanInfo).ToArray());
			return Ok(ans);
		}

		/// <summary>
		/// The master or a sub-master changes the clan's settings and welcome text.
		/// </summary>
		IObjectBase EditClan(Session session, Player player, gc_ls_player_edit_clan_req req)
		{
			gc_ls_player_edit_clan_ans ans = new gc_ls_player_edit_clan_ans();
			Clan clan = ClanOf(player);
			if (clan == null || clan.Members[player.PlayerNo] == MEMBER)
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			int value;
			player_request_info info = req.GetRequestInfo();
			if (info.GetPropTable(prop.clan_public, out value)) clan.Public = value;
			if (info.GetPropTable(prop.clan_aggresive, out value)) clan.Aggressive = value;
			if (info.GetPropTable(prop.clan_limit_level, out value)) clan.LimitLevel = value;
			string welcome = req.GetTextTable(prop.clan_welcome);
			if (welcome != null) clan.Welcome = welcome;
			clan_info shown = ClanInfo(clan);
			foreach (KeyValuePair<short, int> p in shown.GetPropTable()) ans.GetAnswerInfo().SetPropTable(p.Key, p.Value);
			foreach (KeyValuePair<short, string> t in shown.GetTextTable()) ans.SetTextTable(t.Key, t.Value);
			return Ok(ans);
		}

		/// <summary>
		/// The master gives a member an authority, or expels one (clan_forced_fire); a master who
		/// makes another member master becomes a member.
		/// </summary>
		IObjectBase EditClanMember(Session session, Player player, gc_ls_player_edit_clan_member_req req)
		{
			gc_ls_player_edit_clan_member_ans ans = new gc_ls_player_edit_clan_member_ans();
			Clan clan = ClanOf(player);
			long member = req.GetPlayerNo();
			int authority = req.GetRequestInfo().GetPropTable(prop.clan_authority);
			if (clan == null || clan.Members[player.PlayerNo] != MASTER || member == player.PlayerNo || !clan.Members.ContainsKey(member)
				|| (req.GetRequestInfo().GetPropTable(prop.clan_forced_fire) == 0 && (authority < MASTER || authority > MEMBER)))
			{
				ans.SetResult(ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			if (req.GetRequestInfo().GetPropTable(prop.clan_forced_fire) != 0)
			{
				clan.Members.Remove(member);
				if (players.ContainsKey(member)) players[member].ClanNo = 0;
			}
			else
			{
				clan.Members[member] = authority;
				if (authority == MASTER) clan.Members[player.PlayerNo] = MEMBER;
			}
			ans.GetAnswerInfo().SetPropTable(K(enum_prop.CLAN_MEMBER_CNT), clan.Members.Count);
			return Ok(ans);
		}

		/// <summary>
		/// All clans by rank, the player's clan, and once a day for a clan member the daily reward:
		/// one clan badge.
		/// </summary>
		IObjectBase ClanRankList(Session session, Player player, gc_ls_player_clan_rank_list_req req)
		{
			gc_ls_player_clan_rank_list_ans ans = new gc_ls_player_clan_rank_list_ans();
			Clan clan = ClanOf(player);
			ans.GetListInfo().SetClanList(Clans.OrderByDescending(c => c.Point).Select(ClanInfo).ToArray());
			int today = Now() / 86400;
			int day;
			if (clan != null && (!clanRewardDays.TryGetValue(player.PlayerNo, out day) || day < today))
			{
				clanRewardDays[player.PlayerNo] = today;
				player.AddMoney(K(pl.clan_badge), 1);
				ans.GetAnswerInfo().SetPropTable(prop.clan_daily_reward, 1);
			}
			ans.GetAnswerInfo().SetPropTable(prop.clan_no, clan != null ? clan.No : 0);
			return Ok(ans);
		}

		/// <summary>
		/// A master or sub-master invites a player by nickname who is in no clan; the invitation
		/// waits in the player's mailbox (a clan invitation message for a week, naming the clan)
		/// until the player replies.
		/// </summary>
		IObjectBase ClanInvite(Session session, Player player, gc_ls_player_clan_invite_req req)
		{
			gc_ls_player_clan_invite_ans ans = new gc_ls_player_clan_invite_ans();
			Clan clan = ClanOf(player);
			string nickname = req.GetTextTable(prop.nickname) ?? string.Empty;
			Player invited = players.Values.FirstOrDefault(p => string.Equals(p.Nickname, nickname, StringComparison.OrdinalIgnoreCase));
			if (clan == null || clan.Members[player.PlayerNo] == MEMBER || invited == null || ClanOf(invited) != null
				|| clan.Members.Count >= Config().GetPropTable(K(p_tbl.clan_member_max)))
			{
				ans.SetResult(ErrorCode.CCN_JOIN_FAIL);
				return ans;
			}
			int messageNo = NewId();
			Mail mail = new Mail { Info = new player_message_box_info(), Gift = new game_item_info(), Close = Now() + 7 * 86400 };
			mail.Info.SetPropTable((short)PropertyCodeEx.MSGBOX_NO, messageNo);
			mail.Info.SetPropTable((short)PropertyCodeEx.CDN_MAILBOX_MSG_TYPE, (int)PlayerMessageBoxManager.MSG_TYPE.INVITE_CLAN);
			mail.Info.SetPropTable(prop.clan_no, clan.No);
			mail.Info.SetTextTable((short)PropertyCodeEx.CDN_MAILBOX_TITLE, clan.Name);
			mail.Info.SetTextTable((short)PropertyCodeEx.CDN_MAILBOX_SUBTITLE, clan.Welcome ?? string.Empty);
			invited.Mails[messageNo] = mail;
			ans.GetAnswerInfo().SetPropTable(prop.message_no, messageNo);
			return Ok(ans);
		}

		/// <summary>
		/// The clan a clan invitation in the player's mailbox names.
		/// </summary>
		Clan InvitingClan(Player player, int messageNo)
		{
			Mail invite;
			return player.Mails.TryGetValue(messageNo, out invite) && invite.Info.GetPropTable((short)PropertyCodeEx.CDN_MAILBOX_MSG_TYPE) == (int)PlayerMessageBoxManager.MSG_TYPE.INVITE_CLAN
				? Clans.FirstOrDefault(c => c.No == invite.Info.GetPropTable(prop.clan_no)) : null;
		}

		IObjectBase ClanInviteMessage(Session session, Player player, gc_ls_player_clan_invite_message_req req)
		{
			gc_ls_player_clan_invite_message_ans ans = new gc_ls_player_clan_invite_message_ans();
			Clan clan = InvitingClan(player, req.GetRequestInfo().GetPropTable(prop.message_no));
			if (clan == null)
			{
				ans.SetResult(ErrorCode.CCN_JOIN_FAIL);
				return ans;
			}
			ans.SetClanInfo(ClanInfo(clan));
			return Ok(ans);
		}

		/// <summary>
		/// Accepting joins the inviting clan (if the player is still in none and it is not full);
		/// refusing drops the invitation.
		/// </summary>
		IObjectBase ClanInviteReply(Session session, Player player, gc_ls_player_clan_invite_reply_req req)
		{
			gc_ls_player_clan_invite_reply_ans ans = new gc_ls_player_clan_invite_reply_ans();
			int messageNo = req.GetRequestInfo().GetPropTable(prop.message_no);
			Clan clan = InvitingClan(player, messageNo);
			bool accept = req.GetRequestInfo().GetPropTable(prop.message_reply) == 0;
			if (clan == null || accept && (ClanOf(player) != null || clan.Members.Count >= Config().GetPropTable(K(p_tbl.clan_member_max))))
			{
				ans.SetResult(ErrorCode.CCN_JOIN_FAIL);
				return ans;
			}
			player.Mails.Remove(messageNo);
			if (accept)
			{
				clan.Members[player.PlayerNo] = MEMBER;
				player.ClanNo = clan.No;
				ans.GetAnswerInfo().SetPropTable(prop.clan_no, clan.No);
			}
			ans.GetAnswerInfo().SetPropTable(prop.clan_join_remain_time, 0);
			return Ok(ans);
		}
	}
}
