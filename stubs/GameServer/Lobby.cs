// Stand-in for the game server's lobby server (see GameServer.cs): the lobby session of a player
// who logged in at the login server, and the requests of the game.
using System;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		void AddLobbyHandlers()
		{
			On<gc_ls_player_login_req>(lobbyHandlers, LobbyLogin);
			OnPlayer<gc_ls_player_logout_req>(Logout);
			OnPlayer<gc_ls_player_unregister_req>(Unregister);
			AddBootHandlers();
			AddGarageHandlers();
			AddGachaHandlers();
			AddShopHandlers();
			AddMessageHandlers();
			AddAccountHandlers();
			AddMissionHandlers();
			AddClanHandlers();
			AddLeagueHandlers();
			AddCupHandlers();
		}

		/// <summary>
		/// A lobby request that needs a logged-in player; without one it gets SESSION_KEY_MISMATCH.
		/// </summary>
		void OnPlayer<TReq>(Func<Session, Player, TReq, IObjectBase> handler) where TReq : IObjectBase, new()
		{
			On<TReq>(lobbyHandlers, (s, r) => s.Player != null ? handler(s, s.Player, r) : Refuse(typeof(TReq), ErrorCode.SESSION_KEY_MISMATCH));
		}

		/// <summary>
		/// The session id comes from the player's last login at the login server.
		/// </summary>
		IObjectBase LobbyLogin(Session session, gc_ls_player_login_req req)
		{
			gc_ls_player_login_ans ans = new gc_ls_player_login_ans();
			Player player;
			if (!loginSessions.TryGetValue(req.GetRequestInfo().GetPropTable(PropColumn.session_id), out player))
			{
				ans.SetResult(ErrorCode.SESSION_KEY_MISMATCH);
				return ans;
			}
			session.Player = player;
			session.LsSessionId = NewId();
			ans.GetAnswerInfo().SetPropTable(PropColumn.ls_session_id, session.LsSessionId);
			ans.SetResult(ErrorCode.SUCCESS);
			return ans;
		}

		IObjectBase Logout(Session session, Player player, gc_ls_player_logout_req req)
		{
			session.Player = null;
			gc_ls_player_logout_ans ans = new gc_ls_player_logout_ans();
			ans.SetResult(ErrorCode.SUCCESS);
			return ans;
		}

		/// <summary>
		/// Deletes the account; the request must carry this lobby session's id.
		/// </summary>
		IObjectBase Unregister(Session session, Player player, gc_ls_player_unregister_req req)
		{
			gc_ls_player_unregister_ans ans = new gc_ls_player_unregister_ans();
			if (req.GetRequestInfo().GetPropTable(PropColumn.ls_session_id) != session.LsSessionId)
			{
				ans.SetResult(ErrorCode.SESSION_KEY_MISMATCH);
				return ans;
			}
			players.Remove(player.PlayerNo);
			loginSessions.Remove(player.SessionId);
			session.Player = null;
			ans.SetResult(ErrorCode.SUCCESS);
			return ans;
		}
	}
}
