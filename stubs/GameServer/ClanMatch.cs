// Stand-in for the game server's lobby server (see GameServer.cs): the clan match of the season
// of gamedata.json's clan_match. A clan meets the clan its season pairs it with; members race the
// scenarios (clan_match.races): an attack or defence race runs against the fastest ghost another
// player left on the scenario (an attack keeps the racer's own ghost there), a record race against
// the clan's best ghost on the course. A won attack or defence adds match points to the clan.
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
		/// Each player's clan match wins, losses and points (index 0, 1, 2) in the running season.
		/// </summary>
		readonly Dictionary<long, int[]> clanMatchStats = new Dictionary<long, int[]>();

		void AddClanMatchHandlers()
		{
			OnPlayer<gc_ls_player_clan_match_req>(ClanMatch);
			OnPlayer<gc_ls_player_clan_match_attack_race_start_req>(ClanAttackStart);
			OnPlayer<gc_ls_player_clan_match_attack_race_finish_req>(ClanAttackFinish);
			OnPlayer<gc_ls_player_clan_match_defence_race_start_req>(ClanDefenceStart);
			OnPlayer<gc_ls_player_clan_match_defence_race_finish_req>(ClanDefenceFinish);
			OnPlayer<gc_ls_player_clan_match_record_race_start_req>(ClanRecordStart);
			OnPlayer<gc_ls_player_clan_match_record_race_finish_req>(ClanRecordFinish);
		}

		int ClanSeason
		{
			get { return (int)data.Root["clan_match"]["season"]; }
		}

		int[] MatchStats(long playerNo)
		{
			int[] stats;
			if (!clanMatchStats.TryGetValue(playerNo, out stats)) clanMatchStats[playerNo] = stats = new int[3];
			return stats;
		}

		/// <summary>
		/// The clan a clan meets this season: the other clans in number order, turned by the season.
		/// </summary>
		Clan Opponent(Clan clan)
		{
			List<Clan> others = Clans.Where(c => c != clan).OrderBy(c => c.No).ToList();
			return others.Count == 0 ? null : others[(ClanSeason + clan.No) % others.Count];
		}

		int SeasonPoints(Clan clan)
		{
			return clan.Members.Keys.Sum(m => MatchStats(m)[2]);
		}

		/// <summary>
		/// SUCCESS, or why the player cannot race the clan match: not in a clan (SOLO_PLAYING_STATE),
		/// another season (WRONG_CLAN_SEASON).
		/// </summary>
		short ClanMatchOpen(Player player, int season)
		{
			if (ClanOf(player) == null || Opponent(ClanOf(player)) == null) return ErrorCode.SOLO_PLAYING_STATE;
			return season == ClanSeason ? ErrorCode.SUCCESS : ErrorCode.WRONG_CLAN_SEASON;
		}

		clan_simple_info ClanSimple(Clan clan)
		{
			clan_simple_info info = new clan_simple_info();
			foreach (KeyValuePair<short, int> p in ClanInfo(clan).GetPropTable()) info.SetPropTable(p.Key, p.Value);
			foreach (KeyValuePair<short, string> t in ClanInfo(clan).GetTextTable()) info.SetTextTable(t.Key, t.Value);
			// the match screen reads the match's points under one key, its result popup under the other
			int points = SeasonPoints(clan);
			info.SetPropTable(MyClanDef.eMatchPoint, points);
			info.SetPropTable(MyClanDef.eBattlePoint, points);
			info.SetPropTable(MyClanDef.eTotalContWin, clan.WinStreak);
			info.SetPropTable(K(enum_prop.CLAN_TOTAL_MEMBER), Config().GetPropTable(K(p_tbl.clan_member_max)));
			return info;
		}

		/// <summary>
		/// A clan's members for the match screen: car, season wins, losses and points, rank by
		/// points; a rival's car is its gamedata car.
		/// </summary>
		clan_match_odds_list_info Odds(Clan clan)
		{
			List<clan_match_odds_info> rows = new List<clan_match_odds_info>();
			foreach (long member in clan.Members.Keys.OrderByDescending(m => MatchStats(m)[2]))
			{
				clan_match_odds_info row = new clan_match_odds_info();
				Player racer;
				RaceRecord rival = Rival(member);
				int[] stats = MatchStats(member);
				int carNo = players.TryGetValue(member, out racer) ? racer.Prop(PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO) : rival != null ? rival.CarNo : 0;
				player_car_info car = racer != null ? PlayerCar(racer, carNo) : null;
				row.SetPlayerNo(member);
				row.SetPropTable(K(enum_prop.GUILD_OKDOL_DUEL_CAR), carNo);
				row.SetPropTable(K(enum_prop.USER_CAR_LEVEL), car != null ? car.GetPropTable(K(CarProp.CAR_LEVEL)) : rival != null ? rival.CarLv : 1);
				row.SetPropTable(K(enum_prop.USER_WIN_TOTAL), stats[0]);
				row.SetPropTable(K(enum_prop.USER_RECORD_LOSE), stats[1]);
				row.SetPropTable(K(enum_prop.POINT_TOTAL), stats[2]);
				row.SetPropTable(K(enum_prop.POINT_REVENGE), 0);
				row.SetPropTable(K(enum_prop.USER_RANK), rows.Count + 1);
				// the member rows (UIClanDetail) show the member's authority from this key
				row.SetPropTable(K(enum_prop.USER_LOGIN_ELAPSE_TIME), clan.Members[member]);
				row.SetTextTable(K(enum_prop.USER_NICKNAME), MemberName(member));
				row.SetTextTable(K(enum_prop.CLAN_FLAG), racer != null ? racer.CountryCode ?? string.Empty : rival != null ? rival.Country : string.Empty);
				rows.Add(row);
			}
			clan_match_odds_list_info list = new clan_match_odds_list_info();
			list.SetInfoList(rows.ToArray());
			return list;
		}

		RaceRecord Rival(long playerNo)
		{
			return Rivals.FirstOrDefault(r => r.PlayerNo == playerNo);
		}

		string MemberName(long playerNo)
		{
			Player racer;
			return players.TryGetValue(playerNo, out racer) ? racer.Nickname : Rival(playerNo)?.Nickname ?? string.Empty;
		}

		/// <summary>
		/// The player's entries on the season's races, one of each a race: the attack on the
		/// opposing member who holds it, the defence against the one who attacks it (each race its
		/// next member), and the clan's best time on its course (race_no), with who holds it.
		/// </summary>
		void MatchEntries(Player player, Clan enemy, gc_ls_player_clan_match_ans ans)
		{
			ans.SetRaceTable(ProtocolJson.Fill(new game_clan_match_race_table_info(), data.Root["clan_match"]["races"]));
			List<long> members = enemy.Members.Keys.ToList();
			List<clan_match_attack_info> attacks = new List<clan_match_attack_info>();
			List<clan_match_defence_info> defences = new List<clan_match_defence_info>();
			List<clan_match_record_info> clanRecords = new List<clan_match_record_info>();
			foreach (KeyValuePair<short, game_clan_match_race_info> race in ans.GetRaceTable().GetRaceTable().OrderBy(r => r.Key))
			{
				long defender = members[attacks.Count % members.Count], attacker = members[(attacks.Count + 1) % members.Count];
				clan_match_attack_info attack = new clan_match_attack_info();
				attack.SetPropTable(prop.uniq_no, race.Key);
				attack.SetPlayerNo(defender);
				attack.SetTextTable(prop.nickname, MemberName(defender));
				attack.SetRaceInfo(race.Value);
				attacks.Add(attack);
				clan_match_defence_info defence = new clan_match_defence_info();
				defence.SetPropTable(prop.uniq_no, race.Key);
				defence.SetPlayerNo(attacker);
				defence.SetTextTable(prop.nickname, MemberName(attacker));
				defences.Add(defence);
				int course = race.Value.GetPropTable(prop.race_no);
				Dictionary<long, RaceRecord> raced;
				RaceRecord best = records.TryGetValue("clanrecord:" + ClanOf(player).No + ":" + course, out raced) ? raced.Values.OrderBy(r => r.Time).FirstOrDefault() : null;
				clan_match_record_info record = new clan_match_record_info();
				record.SetPropTable(prop.uniq_no, race.Key);
				record.SetPropTable(prop.track_uniq_no, course);
				record.SetPropTable(prop.race_time, best != null ? best.Time : 0);
				record.SetPlayerNo(best != null ? best.PlayerNo : 0);
				record.SetTextTable(prop.nickname, best != null ? best.Nickname : string.Empty);
				clanRecords.Add(record);
			}
			ans.GetAttackList().SetInfoList(attacks.ToArray());
			ans.GetDefenceList().SetInfoList(defences.ToArray());
			ans.GetRecordList().SetRecordList(clanRecords.ToArray());
		}

		/// <summary>
		/// The player's clan and the clan it meets this season (season 0: the running one, which
		/// the answer names), their members, the match's standing by season points (win, lose or
		/// draw), and the player's entries.
		/// </summary>
		IObjectBase ClanMatch(Session session, Player player, gc_ls_player_clan_match_req req)
		{
			gc_ls_player_clan_match_ans ans = new gc_ls_player_clan_match_ans();
			int season = req.GetRequestInfo().GetPropTable(K(enum_prop.CLAN_SEASON_NO));
			short open = ClanMatchOpen(player, season == 0 ? ClanSeason : season);
			if (open != ErrorCode.SUCCESS)
			{
				ans.SetResult(open);
				return ans;
			}
			Clan clan = ClanOf(player);
			Clan enemy = Opponent(clan);
			int mine = SeasonPoints(clan), theirs = SeasonPoints(enemy);
			ans.GetAnswerInfo().SetPropTable(K(enum_prop.CLAN_MATCH_RESULT), mine > theirs ? ClanDef.eMatch_Result_Win : mine < theirs ? ClanDef.eMatch_Result_Lose : ClanDef.eMatch_Result_Draw);
			ans.SetClan1Info(ClanSimple(clan));
			ans.SetClan2Info(ClanSimple(enemy));
			ans.SetOdds1List(Odds(clan));
			ans.SetOdds2List(Odds(enemy));
			ans.GetAnswerInfo().SetPropTable(K(enum_prop.CLAN_SEASON_NO), ClanSeason);
			MatchEntries(player, enemy, ans);
			return Ok(ans);
		}

		/// <summary>
		/// The fastest ghost another player left on a scenario (the player's own if none), for an
		/// attack or defence race; its time is what the race must beat.
		/// </summary>
		player_ghost_play_table_info MatchGhost(Player player, string course)
		{
			player_ghost_play_table_info ghost = Ghost(player, course);
			player.Races.GhostTime = ghost.GetPropTable(K(player_ghost_play_table.CLEAR_TIME));
			return ghost;
		}

		IObjectBase ClanAttackStart(Session session, Player player, gc_ls_player_clan_match_attack_race_start_req req)
		{
			gc_ls_player_clan_match_attack_race_start_ans ans = new gc_ls_player_clan_match_attack_race_start_ans();
			player_request_info info = req.GetRequestInfo();
			short result = ClanMatchOpen(player, info.GetPropTable(prop.clan_match_season));
			if (result == ErrorCode.SUCCESS && MatchStats(player.PlayerNo)[0] + MatchStats(player.PlayerNo)[1] >= Config().GetPropTable(prop.clan_max_attack_chance)) result = ErrorCode.SYSTEM_ERROR;
			string course = "clanmatch:" + info.GetPropTable(prop.uniq_no);
			if (result == ErrorCode.SUCCESS)
			{
				result = BeginRace(player, course, info.GetPropTable(prop.car_no), req.GetGameItems(), 0, ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			}
			if (result == ErrorCode.SUCCESS)
			{
				ans.SetGameItems(req.GetGameItems());
				ans.SetGhostTableInfo(MatchGhost(player, course));
			}
			ans.SetResult(result);
			return ans;
		}

		IObjectBase ClanDefenceStart(Session session, Player player, gc_ls_player_clan_match_defence_race_start_req req)
		{
			gc_ls_player_clan_match_defence_race_start_ans ans = new gc_ls_player_clan_match_defence_race_start_ans();
			player_request_info info = req.GetRequestInfo();
			short result = ClanMatchOpen(player, info.GetPropTable(K(request_info.CLAN_MATCH_SEASON)));
			string course = "clanmatch:" + info.GetPropTable(K(request_info.SELECT_TRACKCODE));
			if (result == ErrorCode.SUCCESS)
			{
				result = BeginRace(player, course, info.GetPropTable(K(request_info.CAR_NO)), req.GetGameItems(), 0, ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			}
			if (result == ErrorCode.SUCCESS)
			{
				ans.SetGameItems(req.GetGameItems());
				ans.SetGhostTableInfo(MatchGhost(player, course));
			}
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// An attack or defence result: beating the ghost's time (or racing with none) wins, counts
		/// for the player and adds match points to the clan; it pays clan_match's win or lose coins.
		/// </summary>
		bool MatchResult(Player player, int time, player_answer_info answer)
		{
			bool won = time > 0 && (player.Races.GhostTime == 0 || time < player.Races.GhostTime);
			int[] stats = MatchStats(player.PlayerNo);
			stats[won ? 0 : 1]++;
			Clan clan = ClanOf(player);
			if (won)
			{
				stats[2] += (int)data.Root["clan_match"]["point"];
				clan.MatchPoint += (int)data.Root["clan_match"]["point"];
				clan.Point += (int)data.Root["clan_match"]["point"];
			}
			Reward(player, (int)data.Root["clan_match"][won ? "winCoin" : "loseCoin"], 0);
			answer.SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_CLAN_MATCH_FINALRESULT), won ? ClanDef.eMatch_Result_Win : ClanDef.eMatch_Result_Lose);
			return won;
		}

		IObjectBase ClanAttackFinish(Session session, Player player, gc_ls_player_clan_match_attack_race_finish_req req)
		{
			gc_ls_player_clan_match_attack_race_finish_ans ans = new gc_ls_player_clan_match_attack_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			string course = "clanmatch:" + info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SCENARIO));
			short open = ClanMatchOpen(player, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SEASON)));
			if (open != ErrorCode.SUCCESS || !EndRace(player, info, course))
			{
				ans.SetResult(open != ErrorCode.SUCCESS ? open : ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			int time = info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME));
			MatchResult(player, time, ans.GetAnswerInfo());
			Record(player, course, time, req.GetGhostTableInfo().GetGhostInfo(), req.GetGhostTableInfo().GetPropTable(K(PLAYER_GHOST_TABLE_PROP.POLAYER_GHOST_TABLE_PROP_STARTPOS)));
			Dictionary<long, RaceRecord> raced;
			RaceRecord mine;
			int rank = records.TryGetValue(course, out raced) && raced.TryGetValue(player.PlayerNo, out mine) ? raced.Values.Count(r => r.Time < mine.Time) + 1 : 0;
			ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_RANK), rank);
			CopyMoney(player, ans.GetMoneyInfo());
			return Ok(ans);
		}

		IObjectBase ClanDefenceFinish(Session session, Player player, gc_ls_player_clan_match_defence_race_finish_req req)
		{
			gc_ls_player_clan_match_defence_race_finish_ans ans = new gc_ls_player_clan_match_defence_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			string course = "clanmatch:" + info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SCENARIO));
			short open = ClanMatchOpen(player, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SEASON)));
			if (open != ErrorCode.SUCCESS || !EndRace(player, info, course))
			{
				ans.SetResult(open != ErrorCode.SUCCESS ? open : ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			MatchResult(player, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME)), ans.GetAnswerInfo());
			CopyMoney(player, ans.GetMoneyInfo());
			return Ok(ans);
		}

		/// <summary>
		/// A record race runs against the clan's best ghost on the course.
		/// </summary>
		IObjectBase ClanRecordStart(Session session, Player player, gc_ls_player_clan_match_record_race_start_req req)
		{
			gc_ls_player_clan_match_record_race_start_ans ans = new gc_ls_player_clan_match_record_race_start_ans();
			player_request_info info = req.GetRequestInfo();
			short result = ClanMatchOpen(player, info.GetPropTable(prop.clan_match_season));
			string course = "clanrecord:" + ClanOf(player)?.No + ":" + info.GetPropTable(prop.track_uniq_no);
			if (result == ErrorCode.SUCCESS)
			{
				result = BeginRace(player, course, info.GetPropTable(prop.car_no), req.GetGameItems(), 0, ans.GetAnswerInfo(), ans.GetMoneyInfo(), ans.GetCarLevelStatInfo(), ans.GetCarTableInfo());
			}
			if (result == ErrorCode.SUCCESS)
			{
				ans.SetGameItems(req.GetGameItems());
				ans.SetGhostTableInfo(Ghost(player, course));
			}
			ans.SetResult(result);
			return ans;
		}

		/// <summary>
		/// A record race keeps the racer's best time and ghost for the clan, answers the best time
		/// before it and pays clan_match's lose coins.
		/// </summary>
		IObjectBase ClanRecordFinish(Session session, Player player, gc_ls_player_clan_match_record_race_finish_req req)
		{
			gc_ls_player_clan_match_record_race_finish_ans ans = new gc_ls_player_clan_match_record_race_finish_ans();
			player_request_info info = req.GetRequestInfo();
			string course = "clanrecord:" + ClanOf(player)?.No + ":" + info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_COURSE));
			short open = ClanMatchOpen(player, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SEASON)));
			if (open != ErrorCode.SUCCESS || !EndRace(player, info, course))
			{
				ans.SetResult(open != ErrorCode.SUCCESS ? open : ErrorCode.SYSTEM_ERROR);
				return ans;
			}
			int best = Record(player, course, info.GetPropTable(K(PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME)), req.GetGhostTableInfo().GetGhostInfo(), 1);
			Reward(player, (int)data.Root["clan_match"]["loseCoin"], 0);
			ans.GetAnswerInfo().SetPropTable(K(PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BEST_RACED_TIME), best);
			CopyMoney(player, ans.GetMoneyInfo());
			return Ok(ans);
		}
	}
}
