// Stand-in for the Cylarix hub SDK's Facebook helper: there is no Facebook account on this machine,
// so the player is never logged in and each request answers, in a later frame, as failed.
using System;
using System.Collections.Generic;
using MiniJSON;

public class CylarixFBHelper
{
	static readonly CylarixFBHelper instance = new CylarixFBHelper();

	public static CylarixFBHelper Instance
	{
		get { return instance; }
	}

	public bool IsFBLoggedin()
	{
		return false;
	}

	public bool IsInvitationFromFacebook()
	{
		return false;
	}

	public void LoginFacebook(Action<bool> onLogin)
	{
		PluginCallbacks.Post(() => onLogin(false));
	}

	public void LogoutFacebook(Action onLogout)
	{
		PluginCallbacks.Post(onLogout);
	}

	public void UpdateFriendsFromFacebook(Action<bool, long> onUpdate)
	{
		PluginCallbacks.Post(() => onUpdate(false, CylarixAPICallbackMgr.StatusFailed));
	}

	public void InviteFriends(string message, Action<string> onInvite)
	{
		UnityEngine.Debug.Log("Facebook: invite not sent (not logged in): " + message);
		var answer = new Dictionary<string, object>();
		answer["error_message"] = "not logged in to Facebook";
		string json = Json.Serialize(answer);
		PluginCallbacks.Post(() => onInvite(json));
	}
}
