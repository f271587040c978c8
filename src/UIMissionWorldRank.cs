/*
 * Shows a mission stage's world ranking, using the top table and the surrounding table that
 * StageManager holds when the atlas finishes loading. Start loads the atlas texture. InitInstance
 * then wires the back button and back key and draws both lists, and the panels are switched on.
 * enableClick becomes true when the top list is ready. Closing through the button or the back key
 * re-enables clicks on the sibling MissionStage screen and destroys this one, unloading the atlas
 * texture.
 */
using UnityEngine;
using System.Collections;

public class UIMissionWorldRank : MonoBehaviour 
{
	public GameObject m_goPlayerRankScrollView;
	public GameObject m_goTopRankScrollView;
	
	public GameObject m_goBackButton;
	public UISprite m_spBackButton_Pressed;
	
	public GameObject m_goPanelMid;
	public GameObject m_goPanelTop;
	
	public UILabel m_lbNoRank;
	
	public UIAtlas atlasLeagueWorldRank;
	
	private bool	enableClick = false;

	// Use this for initialization
	void Start() 
	{
		enableClick = false;
		
		StartCoroutine(LoadAtlas());
	}
	
	// Update is called once per frame
	void Update() 
	{
		
	}
	
	/// <summary>
	/// Closes at once. The guard and reset stop a second close while one is already in progress.
	/// </summary>
	private void OnBackKey()
	{
		if (!enableClick)
			return;
		
		enableClick = false;
		
		BackButtonAction();
	}
	
	
	private void InitInstance()
	{
		InitButtons();
		
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		
		WorldRankingScrollList topRankList = m_goTopRankScrollView.transform.Find("Grid").GetComponent<WorldRankingScrollList>();
		WorldRankingScrollList localRankList = m_goPlayerRankScrollView.transform.Find("Grid").GetComponent<WorldRankingScrollList>();
		
		tellalix.protocol.player_world_rank_table_info topRankTableInfo = new tellalix.protocol.player_world_rank_table_info();
		// The table shown is StageManager's value at this moment, so its ranking must already be
		// loaded when this screen starts.
		topRankTableInfo = StageManager.instance.playerStageWorldRankInfo;
		
		tellalix.protocol.player_world_rank_table_info localRankTableInfo = new tellalix.protocol.player_world_rank_table_info();
		localRankTableInfo = StageManager.instance.playerStageRaceSurroundWorldRankInfo;
		
		
		topRankList.onListReady += OnListReady;
		StartCoroutine(topRankList.ShowWorldRankingScrollList(topRankTableInfo.GetRankTable()));
		StartCoroutine(localRankList.ShowPlayerRankingScrollList(localRankTableInfo.GetRankTable()));
		
		// The no-rank label depends only on whether the surrounding table is empty.
		if (localRankTableInfo.GetRankTable().Count == 0)
		{
			m_lbNoRank.gameObject.SetActive(true);
		}
		else
		{
			m_lbNoRank.gameObject.SetActive(false);
		}
	}
	
	private void OnListReady()
	{
		enableClick = true;
		
		LoadMenuManager.instance.DestroyBeforeMenu(atlasLeagueWorldRank.name);
	}
	
	private void InitButtons()
	{
		UIButtonMessage back_button_msg = m_goBackButton.AddComponent<UIButtonMessage>();
		back_button_msg.target			= gameObject;
		back_button_msg.functionName	= "OnBackButtonClicked";
	}
	
	private void OnBackButtonClicked()
	{
		if (enableClick)
		{
			enableClick = false;
			StartCoroutine(BackButtonEffect());
		}
	}
	
	
	private IEnumerator BackButtonEffect()
	{
		MainMenuManager.EnableTouch(false);
		
		m_spBackButton_Pressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spBackButton_Pressed.gameObject.SetActive(false);
		
		BackButtonAction();
	}
	
	private void BackButtonAction()
	{
		// 스테이지 다시 열기.
		UIMissionStage uiMissionStage = transform.parent.Find("MissionStage(Clone)").GetComponent<UIMissionStage>();
		uiMissionStage.SetEnableClicked(true);
		
		DestorySelf();
	}
	
	
	private IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtlasTexture(atlasLeagueWorldRank, 
													 "UILeagueWorldRank"
						   							)
					   				);	// 혹시 모를 적용 싱크 문제 방지

		
		InitInstance();
		
		m_goPanelMid.SetActive(true);
		m_goPanelTop.SetActive(true);
		
		
		yield return null;
	}
	
	private IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		// 번들에서 불러오기
		yield return StartCoroutine(
									AssetBundleManager.instance.LoadAtlasTexture(
																				 "UIAtlasTexture",
																				 fileName,
																				 delegate(Texture2D texture)
			           															 { 
																					atlas.spriteMaterial.mainTexture = texture; 
																				 }
																				)
					   				);
	
		yield return null;
	}
	
	
	/// <summary>
	/// Unlocking touch here balances the lock taken in BackButtonEffect. The back key path never
	/// locked it, so there it only re-enables touch.
	/// </summary>
	private void DestorySelf()
	{
		MainMenuManager.EnableTouch(true);
		
		StopAllCoroutines();

		// Back Key 삭제
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;

		// 파괴
		NGUITools.Destroy(gameObject);
		
		// 번들 파괴
		Resources.UnloadAsset(atlasLeagueWorldRank.spriteMaterial.mainTexture);
		atlasLeagueWorldRank.spriteMaterial.mainTexture = null;
	}
}
