// Stand-in for the Cylarix hub SDK (sign-in, session, profile, invites, clan timeline chat, articles,
// push, language). It signs in one local user whose id and name come from the settings GAME_USER_ID
// and GAME_USER_NAME (default 1001 / Player); country and language come from GAME_COUNTRY and
// GAME_LANGUAGE (default US / en). Every answer goes through CylarixAPICallbackMgr to the listener,
// in a later frame on the main thread, as the SDK does. Sending to other apps (SMS, mail, Kakao, Line,
// iMessage) is one log line each of what is sent (mail, Kakao and Line open their app, which the player
// leaves at once); the hub's pages are a log line each and answer as closed at once. The device's
// contacts come from GAME_CONTACTS; its Google Play Games account is there unless GAME_GOOGLE_PLAY is off.
// The user's push setting is kept for the next start (a file in Application.persistentDataPath while off).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class CylarixHubPlugin
{
	public enum LOGIN_TYPE
	{
		GUEST = 1,
	}

	public enum LoginType
	{
		LOGIN_TYPE_APPLE = 5,
	}

	class TimelineEntry
	{
		public long id;
		public long createTime;
		public string userId;
		public string nickName;
		public string message;
	}

	internal static readonly string userId = Setting("GAME_USER_ID", "1001");
	static string nickName;
	static string language;
	static bool loggedIn;
	static bool sessionStarted;
	static bool googlePlayConnected;
	static bool pushEnabled;

	// The clan timelines hold the messages sent in this process; the open session hands out each
	// message once.
	static readonly Dictionary<string, List<TimelineEntry>> timelines = new Dictionary<string, List<TimelineEntry>>();
	static List<TimelineEntry> timeline;
	static int timelineRead;

	// The device as it starts: the local user signed in before. EngineHost.Reset starts it again.
	static CylarixHubPlugin()
	{
		Restart();
		EngineHost.OnReset += Restart;
	}

	static void Restart()
	{
		nickName = Setting("GAME_USER_NAME", "Player");
		language = Setting("GAME_LANGUAGE", "en");
		loggedIn = true;
		sessionStarted = googlePlayConnected = false;
		pushEnabled = !File.Exists(PushOffFile);
		timelines.Clear();
		timeline = null;
	}

	static string Setting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	static CylarixAPICallbackMgr Callbacks
	{
		get { return CylarixAPICallbackMgr.Instance; }
	}

	static Dictionary<string, object> User()
	{
		var user = new Dictionary<string, object>();
		user["user_id"] = userId;
		user["nick_name"] = nickName;
		return user;
	}

	public static void Initialize(string appId, string appSecret, string storeType, string version, bool reAgree)
	{
		Debug.Log("CylarixHub: initialize " + appId + " " + storeType + " " + version);
		Callbacks.Send((l, m) => l.onInitialize(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void SetDebugMode(bool on)
	{
		Debug.Log("CylarixHub: debug mode " + on);
	}

	public static void SetEnabled(string feature, bool on)
	{
		Debug.Log("CylarixHub: " + feature + " " + (on ? "on" : "off"));
	}

	public static void SetSystemPopupListener()
	{
		Debug.Log("CylarixHub: system popups go to the listener");
	}

	public static void CylarixStartSession()
	{
		sessionStarted = true;
	}

	public static void CylarixStopSession()
	{
		sessionStarted = false;
	}

	public static void IsValidSession()
	{
		if (sessionStarted && loggedIn)
			Callbacks.Send((l, m) => l.onValidSession(m), CylarixAPICallbackMgr.StatusOk);
		else
			Callbacks.Send((l, m) => l.onInvalidSession(m), CylarixAPICallbackMgr.StatusFailed);
	}

	public static void Login()
	{
		loggedIn = true;
		Callbacks.Send((l, m) => l.onLogin(m), CylarixAPICallbackMgr.StatusOk, User());
	}

	public static void Logout()
	{
		loggedIn = false;
		Callbacks.Send((l, m) => l.onLogout(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void UnRegister()
	{
		loggedIn = false;
		Callbacks.Send((l, m) => l.onUnRegister(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void LocalUser()
	{
		if (loggedIn)
			Callbacks.Send((l, m) => l.onLocalUser(m), CylarixAPICallbackMgr.StatusOk, User());
		else
			Callbacks.Send((l, m) => l.onFailedToLocalUser(m), CylarixAPICallbackMgr.StatusFailed);
	}

	public static string GetAccessToken()
	{
		return loggedIn ? "hub-token-" + userId : string.Empty;
	}

	public static int GetLoginType()
	{
		return loggedIn ? (int)LOGIN_TYPE.GUEST : 0;
	}

	public static void QueryInvitedUserReward()
	{
		Callbacks.Send((l, m) => l.onQueryInvitedUserReward(m), CylarixAPICallbackMgr.StatusOk, false);
	}

	public static void ModifyNickName(string name)
	{
		nickName = name;
		Callbacks.Send((l, m) => l.onModifyNickName(m), CylarixAPICallbackMgr.StatusOk, User());
	}

	public static string GetCountry()
	{
		return Setting("GAME_COUNTRY", "US");
	}

	public static string GetLanguage()
	{
		return language;
	}

	public static void SetLanguage(string code)
	{
		language = code;
	}

	public static void CreateEvent(string category, string name, string key, int value)
	{
		Debug.Log("CylarixHub: event " + name + " " + key + "=" + value);
	}

	public static bool IsAndroidPushEnabled()
	{
		return pushEnabled;
	}

	public static void SetAndroidPushEnabled(bool on)
	{
		pushEnabled = on;
		if (on) File.Delete(PushOffFile);
		else File.WriteAllText(PushOffFile, "off");
	}

	static string PushOffFile
	{
		get { return Path.Combine(Application.persistentDataPath, "CylarixHubPushOff." + userId); }
	}

	// Connects unless the device has no Google Play Games account (the setting GAME_GOOGLE_PLAY=off).
	public static void GooglePlayOnStart()
	{
		googlePlayConnected = Setting("GAME_GOOGLE_PLAY", "on") != "off";
	}

	public static void GooglePlayOnDestroy()
	{
		googlePlayConnected = false;
	}

	public static bool IsConnectGooglePlayGames()
	{
		return googlePlayConnected;
	}

	// Invites: the link to send, then the channel.

	public static void StoreLinkUrlForSMS(string phoneNumber)
	{
		StoreLinkUrlForSNS("sms");
	}

	public static void StoreLinkUrlForSNS(string channel)
	{
		var link = new Dictionary<string, object>();
		link["recommend_code"] = "R" + userId;
		link["down_url"] = Setting("GAME_CONTENT_URL", "http://127.0.0.1").TrimEnd('/') + "/install?recommend_code=R" + userId;
		Callbacks.Send((l, m) => l.onStoreLinkUrl(m), CylarixAPICallbackMgr.StatusOk, link);
	}

	// The contacts of this device: the setting GAME_CONTACTS, "name=number" a contact, comma-separated (default none).
	public static void GetInvitationList()
	{
		var contacts = new List<object>();
		foreach (string entry in Setting("GAME_CONTACTS", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = entry.Split('=');
			var contact = new Dictionary<string, object>();
			contact["name"] = parts[0].Trim();
			contact["phone_number"] = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			contact["email"] = string.Empty;
			contacts.Add(contact);
		}
		Callbacks.Send((l, m) => l.onGetInvitationList(m), CylarixAPICallbackMgr.StatusOk, contacts);
	}

	// The players who joined through this player's invites: none.
	public static void GetInflowFriends()
	{
		Callbacks.Send((l, m) => l.onGetInflowFriends(m), CylarixAPICallbackMgr.StatusOk, new List<object>());
	}

	public static void SendSms(string phoneNumber, string text)
	{
		Debug.Log("CylarixHub: SMS to " + phoneNumber + ": " + text);
		Callbacks.Send((l, m) => l.onSendSms(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void InviteByIMessage(string address, string text)
	{
		Debug.Log("CylarixHub: iMessage to " + address + ": " + text);
		Callbacks.Send((l, m) => l.onInviteByIMessage(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void SendEmail(string to, string title, string text)
	{
		SwitchToApp("mail " + title + ": " + text);
	}

	public static bool IsAvailableKakao()
	{
		return true;
	}

	public static void SendKakaoLink(KakaoLinkObject link)
	{
		SwitchToApp("Kakao link " + link.LabelText + " [" + link.ButtonText + "] " + link.ImageUrl);
	}

	public static bool IsAvailableLine()
	{
		return true;
	}

	public static void InviteByLine(string text)
	{
		SwitchToApp("Line invite: " + text);
	}

	// The other app opens with the message and the player comes back: the game goes to the background and returns.
	static void SwitchToApp(string message)
	{
		Debug.Log("CylarixHub: " + message);
		PluginCallbacks.Post(() =>
		{
			EngineHost.Pause(true);
			EngineHost.Pause(false);
		});
	}

	// Clan timeline chat.

	public static void InitTimelineSession(string clanNo)
	{
		if (!timelines.TryGetValue(clanNo, out timeline))
			timelines[clanNo] = timeline = new List<TimelineEntry>();
		timelineRead = 0;
		Callbacks.Send((l, m) => l.onInitTimeline(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void DestroyTimelineSession()
	{
		timeline = null;
	}

	public static void OpenRefreshTimeline()
	{
		Debug.Log("CylarixHub: timeline refresh on");
	}

	public static void CloseRefreshTimeline()
	{
		Debug.Log("CylarixHub: timeline refresh off");
	}

	public static void SendTimelineMessage(string message)
	{
		if (timeline == null)
		{
			Callbacks.Send((l, m) => l.onFailedToSendTimelineMessage(m), CylarixAPICallbackMgr.StatusFailed);
			return;
		}
		var entry = new TimelineEntry();
		entry.id = timeline.Count + 1;
		entry.createTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		entry.userId = userId;
		entry.nickName = nickName;
		entry.message = message;
		timeline.Add(entry);
		Callbacks.Send((l, m) => l.onSendTimelineMessage(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void GetTimelineList()
	{
		if (timeline == null)
		{
			Callbacks.Send((l, m) => l.onGetTimelineList(m), CylarixAPICallbackMgr.StatusFailed);
			return;
		}
		var list = new List<object>();
		for (; timelineRead < timeline.Count; timelineRead++)
		{
			TimelineEntry e = timeline[timelineRead];
			var line = new Dictionary<string, object>();
			line["id"] = e.id;
			line["create_time"] = e.createTime;
			line["user_id"] = e.userId;
			line["nick_name"] = e.nickName;
			line["message"] = e.message;
			list.Add(line);
		}
		Callbacks.Send((l, m) => l.onGetTimelineList(m), CylarixAPICallbackMgr.StatusOk, list);
	}

	// The hub's pages: nothing new to read; each page shows and closes at once.

	public static void HasNewArticle()
	{
		Callbacks.Send((l, m) => l.onHasNewArticle(m), CylarixAPICallbackMgr.StatusOk, NoNewArticle());
	}

	public static void HasNewClanArticle(string clanNo)
	{
		Callbacks.Send((l, m) => l.onHasNewClanArticle(m), CylarixAPICallbackMgr.StatusOk, NoNewArticle());
	}

	static Dictionary<string, object> NoNewArticle()
	{
		var result = new Dictionary<string, object>();
		result["isExist"] = false;
		return result;
	}

	public static void ShowArticlePage(int articleNo)
	{
		Debug.Log("CylarixHub: article page " + articleNo);
		Callbacks.Send((l, m) => l.onShowArticlePage(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void ShowClanArticlePage(string clanNo)
	{
		Debug.Log("CylarixHub: clan article page " + clanNo);
		Callbacks.Send((l, m) => l.onShowClanArticlePage(m), CylarixAPICallbackMgr.StatusOk);
	}

	public static void ShowEventPopupPage(bool show)
	{
		Debug.Log("CylarixHub: event page");
	}

	// The login guide links the guest to an account; closed at once, the user stays the same.
	public static void ShowLoginGuidePage()
	{
		Debug.Log("CylarixHub: login guide page");
		var result = new Dictionary<string, object>();
		result["oldUserId"] = userId;
		result["newUserId"] = userId;
		Callbacks.Send((l, m) => l.onShowLoginGuidePage(m), CylarixAPICallbackMgr.StatusOk, result);
	}

	public static void ShowDialog(string title, string message)
	{
		Debug.Log("CylarixHub dialog: " + title + ": " + message);
	}
}
