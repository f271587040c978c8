// Stand-in for the game server's login server (see GameServer.cs): login, nickname check and
// registration of a new player; a player of gamedata.json's accounts logs in as registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using SpringCat.NET.Wave;
using tellalix;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		// The characters the nickname input lets through (InitialPlayerInfo).
		static readonly Regex nicknameChars = new Regex(@"^[0-9a-zA-Zᄀ-ᇸㄱ-ㆍ가-힣一-龥Ａ-Ｚａ-ｚｦ-ﾝぁ-ゔァ-ヴー々〆〤ÁÉÍÓÚ-áéíóu-ñÑàâçéèêëîïôûùüÿñæœ]*$");

		readonly Dictionary<long, Player> players = new Dictionary<long, Player>();
		readonly Dictionary<int, Player> loginSessions = new Dictionary<int, Player>();
		readonly Dictionary<long, string> acceptedNicknames = new Dictionary<long, string>();

		void AddAuthHandlers()
		{
			On<gc_as_player_login_req>(authHandlers, Login);
			On<gc_as_player_verify_nickname_req>(authHandlers, VerifyNickname);
			On<gc_as_player_register_req>(authHandlers, Register);
		}

		IObjectBase Login(Session session, gc_as_player_login_req req)
		{
			gc_as_player_login_ans ans = new gc_as_player_login_ans();
			ans.SetLobbyIp(Host);
			ans.GetAnswerInfo().SetPropTable(PropColumn.tcp_port, LobbyPort);
			Player player;
			if (req.GetRequestInfo().GetPropTable(PropColumn.version) < data.ClientVersion)
			{
				ans.SetResult(ErrorCode.VERSION_NOT_MATCH);
			}
			else if (!players.TryGetValue(req.GetPlayerNo(), out player) && (player = Account(req.GetPlayerNo())) == null)
			{
				ans.SetResult(tellalix.shared.NetConst.ReasonCode.REASON_NEW_LOGIN);
			}
			else
			{
				loginSessions.Remove(player.SessionId);
				player.SessionId = NewId();
				player.ChatSessionId = NewId();
				player.SessionKey = NewId();
				loginSessions[player.SessionId] = player;
				player_answer_info info = ans.GetAnswerInfo();
				info.SetPropTable(PropColumn.language_code, player.LanguageCode);
				info.SetPropTable(PropColumn.session_id, player.SessionId);
				info.SetPropTable(PropColumn.chat_session_id, player.ChatSessionId);
				info.SetPropTable(PropColumn.session_key_new, player.SessionKey);
				ans.SetResult(ErrorCode.SUCCESS);
			}
			return ans;
		}

		/// <summary>
		/// A player that gamedata.json's accounts hold from before (by player number): a new
		/// player's start with the account's nickname and country, its experience (and the level
		/// and modes that come with it) and its own mailbox messages besides; null for none.
		/// </summary>
		Player Account(long playerNo)
		{
			JsonNode account = data.Root["accounts"]?[playerNo.ToString()];
			if (account == null) return null;
			Player player = data.NewPlayer(playerNo, (string)account["nickname"]);
			player.CountryCode = (string)account["country"];
			player.LanguageCode = prop.lang_en;
			player.AddMails(account["messages"]);
			Reward(player, 0, (int)account["exp"]);
			return players[playerNo] = player;
		}

		/// <summary>
		/// A nickname has 2 to 9 characters of the input's set, no space, and is not held by
		/// another player; an accepted one is kept for this player number until it registers.
		/// </summary>
		IObjectBase VerifyNickname(Session session, gc_as_player_verify_nickname_req req)
		{
			gc_as_player_verify_nickname_ans ans = new gc_as_player_verify_nickname_ans();
			string nickname = req.GetTextTable(TextColumn.nickname) ?? string.Empty;
			bool taken = NicknameTaken(nickname, req.GetPlayerNo());
			if (nickname.Length < 2 || nickname.Length > 9 || !nicknameChars.IsMatch(nickname))
			{
				ans.SetResult(ErrorCode.NICKNAME_FILTER_ERROR);
			}
			else if (taken)
			{
				ans.SetResult(ErrorCode.NICKNAME_ALREADY_USED);
			}
			else
			{
				acceptedNicknames[req.GetPlayerNo()] = nickname;
				ans.SetResult(ErrorCode.SUCCESS);
			}
			return ans;
		}

		/// <summary>
		/// A nickname is taken by a player of this run, by one accepted for another player number, or
		/// by a player of gamedata.json's accounts.
		/// </summary>
		bool NicknameTaken(string nickname, long playerNo)
		{
			Func<string, bool> same = n => string.Equals(n, nickname, StringComparison.OrdinalIgnoreCase);
			return players.Values.Any(p => same(p.Nickname)) || acceptedNicknames.Any(a => a.Key != playerNo && same(a.Value))
				|| data.Root["accounts"].AsObject().Any(a => same((string)a.Value["nickname"]));
		}

		IObjectBase Register(Session session, gc_as_player_register_req req)
		{
			gc_as_player_register_ans ans = new gc_as_player_register_ans();
			long playerNo = req.GetPlayerNo();
			string nickname;
			// A player with an account, or without an accepted nickname, cannot register.
			if (players.ContainsKey(playerNo) || !acceptedNicknames.TryGetValue(playerNo, out nickname))
			{
				ans.SetResult(ErrorCode.NICKNAME_FILTER_ERROR);
				return ans;
			}
			acceptedNicknames.Remove(playerNo);
			Player player = data.NewPlayer(playerNo, nickname);
			player.CountryCode = req.GetTextTable(TextColumn.country_code);
			player.LanguageCode = req.GetRequestInfo().GetPropTable(PropColumn.language_code);
			// GAME_TUTORIAL: the tutorial state a new player starts in (the game's DataManager.tutorial; none by
			// default), with the tuning tutorial (tutorialEx 1) to come
			int tutorial;
			if (int.TryParse(Environment.GetEnvironmentVariable("GAME_TUTORIAL"), out tutorial))
			{
				player.SetProp(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU, tutorial);
				player.SetProp(PROPERTYTABLE.INFO_TUTORIAL_RACE, 1);
			}
			player.SessionKey = NewId();
			players[playerNo] = player;
			ans.GetAnswerInfo().SetPropTable(PropColumn.session_key_new, player.SessionKey);
			ans.SetResult(ErrorCode.SUCCESS);
			return ans;
		}
	}
}
