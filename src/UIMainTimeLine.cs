using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clan timeline's side panel on the main screen (UIMain/MainTimeLine). While the player has
/// a clan it takes the hub's timeline answers, adds the new messages to ClanManager.msgList and,
/// while the panel is open, shows one row per message (named by its createTime, like the clan
/// screen's chat). Without a clan the open panel shows only its no-clan notice.
/// </summary>
public class UIMainTimeLine : MonoBehaviour, ITimeline
{
	// Set by the main screen when it adds the panel (not a part of the prefab).
	[System.NonSerialized]
	public UIMain owner;
	public int clanNo;

	public Transform trGrid;
	public GameObject prefMsg;
	public GameObject goNoClan;

	bool isChatOpen = false;
	ClanManager clanMgr;

	void Start()
	{
		clanMgr = ClanManager.instance;

		if (clanNo > 0)
		{
			WRTCylarixHubListener.instance.RegisterTimeline(this);

			// The main screen started the session; once it is set up the list can be fetched,
			// before that OnInitTimeline fetches it.
			if (clanMgr.timeLineInitialized && !clanMgr.timeLineInitializing)
			{
				CylarixHubPlugin.GetTimelineList();
			}
		}
	}

	/// <summary>
	/// Must run before the main screen goes away: stops the refresh and leaves the listener.
	/// </summary>
	public void DestroyTimeLine()
	{
		CylarixHubPlugin.CloseRefreshTimeline();
		if (clanNo > 0)
		{
			WRTCylarixHubListener.instance.UnregisterTimeline();
		}
	}

	public void OnChatOpen()
	{
		isChatOpen = true;
		goNoClan.SetActive(clanNo <= 0);
		if (clanNo <= 0)
		{
			return;
		}

		clanMgr.RemoveChildren(trGrid);
		foreach (ClanManager.TimeLineMsg msg in clanMgr.msgList)
		{
			AddMessageRow(msg);
		}
		trGrid.GetComponent<UIClanTimeLineTable>().repositionNow = true;

		CylarixHubPlugin.OpenRefreshTimeline();
	}

	public void OnChatClose()
	{
		isChatOpen = false;
		clanMgr.RemoveChildren(trGrid);
		CylarixHubPlugin.CloseRefreshTimeline();
	}

	public void OnInitTimeline(string msg)
	{
		CylarixHubPlugin.GetTimelineList();
	}

	public void OnNewTimeline(string msg)
	{
		CylarixHubPlugin.GetTimelineList();
	}

	public void OnRefreshTimeline(string msg)
	{
		CylarixHubPlugin.GetTimelineList();
	}

	public void OnSendTimelineMessage(string msg)
	{
		CylarixHubPlugin.GetTimelineList();
	}

	public void OnFailedToSendTimelineMessage(string msg)
	{
		// This panel sends no messages, so no send of its own can fail.
	}

	/// <summary>
	/// Adds the list's good messages (as the clan screen's chat reads them) to msgList, dropping
	/// the oldest past MAX_CLAN_MSG_COUNT, and shows them when the panel is open.
	/// </summary>
	public void OnGetTimelineList(string msg)
	{
		List<object> list = ClanManager.ParseTimeline(msg);
		if (list == null)
		{
			return;
		}

		foreach (object entry in list)
		{
			ClanManager.TimeLineMsg line = ReadMessage(entry as Dictionary<string, object>);
			if (line == null)
			{
				continue;
			}

			clanMgr.msgList.Add(line);
			if (ClanManager.MAX_CLAN_MSG_COUNT < clanMgr.msgList.Count)
			{
				ClanManager.TimeLineMsg removeMsg = clanMgr.msgList[0];
				clanMgr.msgList.RemoveAt(0);
				if (isChatOpen)
				{
					NGUITools.Destroy(trGrid.Find(removeMsg.createTime.ToString()).gameObject);
				}
			}

			if (isChatOpen)
			{
				AddMessageRow(line);
			}
		}

		if (isChatOpen)
		{
			trGrid.GetComponent<UIClanTimeLineTable>().repositionNow = true;
		}
	}

	// Null for an entry without a user, or whose message is not a message body of type 0 or 1.
	static ClanManager.TimeLineMsg ReadMessage(Dictionary<string, object> line)
	{
		if (line == null || !(line["message"] is string) || string.IsNullOrEmpty(line["user_id"] as string))
		{
			return null;
		}

		Dictionary<string, object> body = MiniJSON.Json.Deserialize((string)line["message"]) as Dictionary<string, object>;
		string text;
		if (body == null || !ClanManager.CreateMsgFromObject(body, out text))
		{
			return null;
		}

		long type = (long)body["type"];
		string nickname = (0 == type) ? line["nick_name"] as string : Localization.Localize("CLAN_TIMELINE_CLANMSG");
		return new ClanManager.TimeLineMsg((long)line["create_time"], (long)line["id"], text, nickname, (string)line["user_id"], type);
	}

	void AddMessageRow(ClanManager.TimeLineMsg msg)
	{
		GameObject row = NGUITools.AddChild(trGrid.gameObject, prefMsg);
		row.name = msg.createTime.ToString();
		row.transform.Find("nickname").GetComponent<UILabel>().text = msg.nickname;
		row.transform.Find("msg").GetComponent<UILabel>().text = msg.msg;
		row.transform.Find("ago").GetComponent<UILabel>().text = ClanManager.CreateTimeToString(msg.createTime);
		row.SetActive(true);
	}
}
