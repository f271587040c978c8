/*
 * Shows the entry screen for a player without a clan once the clan atlas has loaded, then routes
 * its back, create and recommend buttons to other UI it loads. Buttons stay inactive until loading
 * finishes. Each works only once, because it clears the click flag before loading the next panel.
 */
using UnityEngine;
using System.Collections;

public class UINonClanner : MonoBehaviour
{
	public Transform trPanel;
	public Transform trTop;
	private bool enableClick = false;
	public UIAtlas atlasClan;

	void Start()
	{
		StartCoroutine( UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan) );
	}
	
	void Start2()
	{
		trPanel.gameObject.SetActive(true);
		trTop.gameObject.SetActive(true);
		
		enableClick = true;
		
		LoadMenuManager.instance.DestroyBeforeMenu(atlasClan.name);

		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CLAN_ENTER);

		// TOOLTIP
		if( RankData.instance.IsToolTipShow( RankData.ToolTipShow.TIP.CLAN_HELP) == false)
		{
			GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp.Show(UIHelp.HELP_TITLE.CLAN_START);
			RankData.instance.SetToolTipShow( RankData.ToolTipShow.TIP.CLAN_HELP );
		}
		
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}

	void BackEvent()
	{
		OnBack ();
	}

	IEnumerator LoadPanel(string bundleName, string assetName)
	{
		// Unsubscribes the back key before the replacement UI loads, so a later back press does
		// not reach this screen.
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		yield return StartCoroutine( LoadMenuManager.instance.LoadUI(bundleName, assetName, this.gameObject, atlasClan) );
	}
	
	IEnumerator ChangeBackButton()
	{
		yield return StartCoroutine( LoadPanel("UIMain", "Main") );
	}
	
	public void OnBack()
	{
		if(!enableClick)
			return;
		enableClick = false;
		
		StartCoroutine(ChangeBackButton());
	}

	public void OnClanCreate()
	{
		if (!enableClick)
		return;
		enableClick = false;
		
		StartCoroutine( LoadPanel("UIClan", "ClanCreate") );
	}
	
	public void OnClanRecommend()
	{
		if (!enableClick)
		return;
		enableClick = false;
		
		StartCoroutine( LoadPanel("UIClan", "ClanRecommend") );
	}
}
