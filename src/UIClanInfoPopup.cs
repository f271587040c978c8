using UnityEngine;
using tellalix.protocol;

/// <summary>
/// The clan of a mailbox invite (UIClan/ClanInfo, opened by MessageUIManager): shows the clan and
/// lets the player join it or refuse. An answer the server takes, or closing the popup, ends the
/// invite's message (MessageUIManager.OnClanInfoClose); an answer the server turns down shows the
/// mailbox's error popup and leaves the message.
/// </summary>
public class UIClanInfoPopup : MonoBehaviour
{
	// Set by the mailbox when it opens the popup (not a part of the prefab).
	[System.NonSerialized]
	public MessageUIManager uiMessageManager;
	public clan_info clanInfo;
	public int messageNo;

	public Transform trPanel;
	public UILabel labelName;
	public UILabel labelGrade;
	public UILabel labelRank;
	public UILabel labelPoint;
	public UILabel labelMember;
	public UILabel labelWelcome;
	public UIAtlas atlasClan;

	bool enableClick = false;

	void Start()
	{
		StartCoroutine(UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan));
	}

	void Start2()
	{
		// Grades are stored from 0 and shown from 1; rank 0 is no rank yet.
		int rank = clanInfo.GetPropTable(MyClanDef.eRank);
		labelName.text = clanInfo.GetTextTable(MyClanDef.eName);
		labelGrade.text = (clanInfo.GetPropTable(MyClanDef.eGrade) + 1).ToString();
		labelRank.text = rank > 0 ? rank.ToString() : "-";
		labelPoint.text = string.Format("{0:n0}", clanInfo.GetPropTable(MyClanDef.ePoint));
		labelMember.text = string.Format("{0}/{1}", clanInfo.GetPropTable((short)enum_prop.CLAN_MEMBER_CNT), DataManager.instance.clanMaxPlayerCount);
		labelWelcome.text = clanInfo.GetTextTable((short)enum_prop.CLAN_WELCOME);
		trPanel.gameObject.SetActive(true);

		enableClick = true;
		BackKeyEventHandler.instance.onBackKeyEvent += OnClose;
	}

	public void OnJoin()
	{
		Reply(ClanManager.INVITE_ACCEPT);
	}

	public void OnRefuse()
	{
		Reply(ClanManager.INVITE_REFUSE);
	}

	public void OnClose()
	{
		if (enableClick == false)
			return;
		enableClick = false;

		Close();
		uiMessageManager.OnClanInfoClose();
	}

	void Reply(int reply)
	{
		if (enableClick == false)
			return;
		enableClick = false;

		ClanManager.instance.RequestPlayerClanInviteReply(OnReply, messageNo, reply);
	}

	void OnReply(int result, int clanJoinRemainTime)
	{
		Close();
		if (result == Common.ErrorCode.SUCCESS)
		{
			uiMessageManager.OnClanInfoClose();
		}
		else
		{
			uiMessageManager.ShowErrorResult(result);
		}
	}

	void Close()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= OnClose;
		Destroy(gameObject);
	}
}
