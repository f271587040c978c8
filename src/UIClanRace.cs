using UnityEngine;
using System.Collections;
using tellalix;
using tellalix.protocol;

/// <summary>
/// The clan match (UIClan/ClanRace, from the clan home and again after an attack or defence race):
/// the player's clan and the clan the season pairs it with, as the clan match answer holds them,
/// and the player's attack and defence entries, a row each with its race's track and the opposing
/// member. A row's button chooses its race and opens the race's garage; the match's detail
/// (UIClanDetail) and its result (UIClanResultPopup) open from here. UIClanPracticeRace shows the
/// record entries the same way.
/// </summary>
public class UIClanRace : MonoBehaviour
{
	public Transform trPanel;
	public UIAtlas atlasClan;

	public UILabel labelMyClan;
	public UILabel labelMyPoint;
	public UILabel labelEnemyClan;
	public UILabel labelEnemyGrade;
	public UILabel labelEnemyPoint;
	public UILabel labelResult;

	public UIGrid gridAttack;
	public UIGrid gridDefence;
	// a row: its Track, Name and Time labels and its Button, which sends OnEntry
	public GameObject prefEntry;

	protected ClanManager clanMgr;
	protected gc_ls_player_clan_match_ans match;
	bool enableClick = false;

	void Start()
	{
		if (BackFromRace())
		{
			LoadMenuManager.instance.ShowDarkLoadingProgress();
		}
		StartCoroutine(UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan));
	}

	/// <summary>
	/// The main menu opens this screen again after one of its races: the race's flag is done with.
	/// </summary>
	protected virtual bool BackFromRace()
	{
		bool back = GameManager.isPlayClanMatchAttack || GameManager.isPlayClanMatchDefence;
		GameManager.isPlayClanMatchAttack = false;
		GameManager.isPlayClanMatchDefence = false;
		return back;
	}

	void Start2()
	{
		clanMgr = ClanManager.instance;
		clanMgr.RequestPlayerClanMatch(OnClanMatch);
	}

	void OnClanMatch(int result, gc_ls_player_clan_match_ans ans)
	{
		LoadMenuManager.instance.DestroyBeforeMenu(atlasClan.name);
		BackKeyEventHandler.instance.onBackKeyEvent += OnBack;
		enableClick = true;

		if (result != Common.ErrorCode.SUCCESS)
		{
			PopupUIManager popup = GameObject.Find("Panel-Popup").GetComponent<PopupUIManager>();
			popup.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), string.Format(Localization.Localize("ERROR_CODE"), result),
				Localization.Localize("OK"), (int)PopupMessage.PopupType.DEFAULT);
			return;
		}

		match = ans;
		clan_simple_info mine = ans.GetClan1Info();
		clan_simple_info enemy = ans.GetClan2Info();
		labelMyClan.text = mine.GetTextTable(MyClanDef.eName);
		labelMyPoint.text = string.Format("{0:n0}", mine.GetPropTable(MyClanDef.eMatchPoint));
		labelEnemyClan.text = enemy.GetTextTable(MyClanDef.eName);
		// Grades are stored from 0 and shown from 1.
		labelEnemyGrade.text = (enemy.GetPropTable(MyClanDef.eGrade) + 1).ToString();
		labelEnemyPoint.text = string.Format("{0:n0}", enemy.GetPropTable(MyClanDef.eMatchPoint));
		int standing = clanMgr.mClanMatchResult;
		labelResult.text = Localization.Localize(standing == ClanDef.eMatch_Result_Win ? "CLAN_WINNING" : standing == ClanDef.eMatch_Result_Lose ? "CLAN_LOSING" : "CLAN_DRAW");

		ShowEntries();
		trPanel.gameObject.SetActive(true);
	}

	protected virtual void ShowEntries()
	{
		clan_match_attack_info[] attacks = match.GetAttackList().GetInfoList();
		for (int i = 0; i < attacks.Length; i++)
		{
			AddEntry(gridAttack, i, attacks[i].GetPropTable(prop.uniq_no), attacks[i].GetTextTable(prop.nickname));
		}
		clan_match_defence_info[] defences = match.GetDefenceList().GetInfoList();
		for (int i = 0; i < defences.Length; i++)
		{
			AddEntry(gridDefence, i, defences[i].GetPropTable(prop.uniq_no), defences[i].GetTextTable(prop.nickname));
		}
	}

	/// <summary>
	/// A row named by its place in its list: the track of its race and the member's name.
	/// </summary>
	protected Transform AddEntry(UIGrid grid, int index, int uniqNo, string name)
	{
		Transform row = NGUITools.AddChild(grid.gameObject, prefEntry).transform;
		row.name = index.ToString();
		row.Find("Track").GetComponent<UILabel>().text = ClanManager.GetMatchTrackName(Race(uniqNo));
		row.Find("Name").GetComponent<UILabel>().text = name;
		row.gameObject.SetActive(true);
		grid.repositionNow = true;
		return row;
	}

	protected game_clan_match_race_info Race(int uniqNo)
	{
		game_clan_match_race_info race;
		match.GetRaceTable().GetRaceTable((short)uniqNo, out race);
		return race ?? new game_clan_match_race_info();
	}

	/// <summary>
	/// A row's button: its entry's race in its list's mode, then the race's garage.
	/// </summary>
	public void OnEntry(GameObject button)
	{
		if (!enableClick)
			return;
		enableClick = false;

		Transform row = button.transform.parent;
		SelectEntry(row.parent, int.Parse(row.name));
		StartCoroutine(LoadPanel("UIDualGarage", "DualGarage"));
	}

	protected virtual void SelectEntry(Transform list, int index)
	{
		if (list == gridAttack.transform)
		{
			int uniqNo = match.GetAttackList().GetInfoList(index).GetPropTable(prop.uniq_no);
			clanMgr.SelectMatchRace(GameManager.RaceMode.RACE_CLAN_MATCH_ATTACK, uniqNo, Race(uniqNo));
		}
		else
		{
			int uniqNo = match.GetDefenceList().GetInfoList(index).GetPropTable(prop.uniq_no);
			clanMgr.SelectMatchRace(GameManager.RaceMode.RACE_CLAN_MATCH_DEFENCE, uniqNo, Race(uniqNo));
		}
	}

	/// <summary>
	/// Both clans' members (UIClanDetail), which goes back to this screen.
	/// </summary>
	public void OnDetail()
	{
		if (!enableClick || match == null)
			return;
		enableClick = false;

		clanMgr.mBackAssetName = "ClanRace";
		StartCoroutine(LoadPanel("UIClan", "ClanDetail"));
	}

	/// <summary>
	/// The match's result so far (UIClanResultPopup) over this screen.
	/// </summary>
	public void OnResult()
	{
		if (!enableClick || match == null)
			return;

		StartCoroutine(ShowResult());
	}

	IEnumerator ShowResult()
	{
		GameObject pref = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>("UIClan", "ClanResult", (GameObject result) => { pref = result; }));
		if (pref != null)
		{
			NGUITools.AddChild(transform.parent.gameObject, pref);
		}
	}

	public void OnBack()
	{
		if (!enableClick)
			return;
		enableClick = false;

		StartCoroutine(LoadPanel("UIClan", "Clanner"));
	}

	IEnumerator LoadPanel(string bundleName, string assetName)
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBack;
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasClan));
	}
}
