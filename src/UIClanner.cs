using UnityEngine;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// Home screen of a clan member (UIClan/Clanner): the player's clan and the clan ranking, the
/// clan's timeline chat, the daily clan reward, and the way to the clan mission and clan races.
/// Like UINonClanner its buttons stay disabled until the clan atlas has loaded; they are also
/// disabled while one of its popups is open.
/// </summary>
public class UIClanner : MonoBehaviour
{
	public Transform trPanel;
	public Transform trTop;
	public UIAtlas atlasClan;

	public UIClanTimeLine timeLine;
	public GameObject goNewMessage;

	public UILabel labelClanName;
	public UILabel labelClanGrade;
	public UILabel labelClanPoint;
	public UILabel labelClanRank;
	public UIClanRankingGrid gridRanking;
	public GameObject prefRankItem;

	private bool enableClick = false;
	private PopupUIManager popupUIManager;

	void Start()
	{
		StartCoroutine( UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan) );
	}

	void Start2()
	{
		trPanel.gameObject.SetActive(true);
		trTop.gameObject.SetActive(true);
		timeLine.ownerClanner = this;

		popupUIManager = GameObject.Find("Panel-Popup").GetComponent<UIPanel>().GetComponent<PopupUIManager>();

		enableClick = true;

		LoadMenuManager.instance.DestroyBeforeMenu(atlasClan.name);

		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;

		RequestClanRankList();
	}

	/// <summary>
	/// The clan ranking (p:clan_rank_list): the clans in rank order; the answer also names the
	/// player's clan (clan_no) and whether a daily clan reward waits (clan_daily_reward above 0).
	/// </summary>
	void RequestClanRankList()
	{
		var sender = new NetSender<gc_ls_player_clan_rank_list_req, gc_ls_player_clan_rank_list_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.Send((gc_ls_player_clan_rank_list_ans ans) =>
		{
			int result = ans.GetResult();
			if (result != Common.ErrorCode.SUCCESS)
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), string.Format(Localization.Localize("ERROR_CODE"), result),
					Localization.Localize("OK"), (int)PopupMessage.PopupType.DEFAULT);
				return;
			}

			int clanNo = ans.GetAnswerInfo().GetPropTable(tellalix.prop.clan_no);
			if (clanNo > 0)
			{
				ClanManager.instance.mClanNo = clanNo;
			}
			ShowRanking(ans.GetListInfo().GetClanList());

			if (ans.GetAnswerInfo().GetPropTable(tellalix.prop.clan_daily_reward) > 0)
			{
				StartCoroutine(ShowDailyReward());
			}
		});
	}

	/// <summary>
	/// One row per clan, named by its place in the list; the player's clan also fills the top.
	/// </summary>
	void ShowRanking(clan_info[] clans)
	{
		ClanManager.instance.RemoveChildren(gridRanking.transform);
		for (int i = 0; i < clans.Length; i++)
		{
			clan_info clan = clans[i];
			Transform row = NGUITools.AddChild(gridRanking.gameObject, prefRankItem).transform;
			row.name = i.ToString();
			row.Find("Rank").GetComponent<UILabel>().text = clan.GetPropTable(MyClanDef.eRank).ToString();
			row.Find("Name").GetComponent<UILabel>().text = clan.GetTextTable(MyClanDef.eName);
			row.Find("Point").GetComponent<UILabel>().text = string.Format("{0:n0}", clan.GetPropTable(MyClanDef.ePoint));
			row.gameObject.SetActive(true);

			if (clan.GetPropTable(tellalix.prop.clan_no) == ClanManager.instance.mClanNo)
			{
				// Grades are stored from 0 and shown from 1.
				labelClanName.text = clan.GetTextTable(MyClanDef.eName);
				labelClanGrade.text = (clan.GetPropTable(MyClanDef.eGrade) + 1).ToString();
				labelClanPoint.text = string.Format("{0:n0}", clan.GetPropTable(MyClanDef.ePoint));
				labelClanRank.text = clan.GetPropTable(MyClanDef.eRank).ToString();
			}
		}
		gridRanking.repositionNow = true;
	}

	IEnumerator ShowDailyReward()
	{
		enableClick = false;

		GameObject pref = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>("UIClan", "ClanDailyReward", (GameObject result) => { pref = result; }));
		if (pref == null)
		{
			enableClick = true;
			yield break;
		}
		NGUITools.AddChild(transform.parent.gameObject, pref).GetComponent<UIClanDailyReward>().clanner = this;
	}

	public void OnDailyRewardClose()
	{
		enableClick = true;
	}

	public void OnClanResultClose()
	{
		enableClick = true;
	}

	public void OnNewTimeLineMessage()
	{
		goNewMessage.SetActive(true);
	}

	/// <summary>
	/// The chat was open, so its messages have been seen.
	/// </summary>
	public void OnTimeLineClose()
	{
		goNewMessage.SetActive(false);
	}

	void BackEvent()
	{
		OnBack();
	}

	IEnumerator LoadPanel(string bundleName, string assetName)
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		timeLine.DestroyTimeLine();
		yield return StartCoroutine( LoadMenuManager.instance.LoadUI(bundleName, assetName, this.gameObject, atlasClan) );
	}

	void Go(string bundleName, string assetName)
	{
		if (!enableClick)
			return;
		enableClick = false;

		StartCoroutine( LoadPanel(bundleName, assetName) );
	}

	public void OnBack()
	{
		Go("UIMain", "Main");
	}

	public void OnClanMission()
	{
		Go("UIClanMission", "ClanMission");
	}

	public void OnClanRace()
	{
		Go("UIClan", "ClanRace");
	}

	public void OnPracticeRace()
	{
		Go("UIClan", "PracticeRace");
	}
}
