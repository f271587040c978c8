/*
 * Shows the world ranking for the league track selected in LeagueManager, as a top list and a list
 * around the player. Start loads the atlas texture from the bundle. InitInstance then hooks the
 * back key, reads both tables cached per track and draws them, and the panels are switched on.
 * Input is gated by enableClick, which turns true once the top list reports ready and is cleared
 * by whichever close path runs first. Closing notifies whichever league screen is set, then
 * destroys the object and unloads the atlas texture.
 */
using UnityEngine;
using System.Collections;

public class UILeagueWorldRank : MonoBehaviour 
{
	public GameObject m_goPlayerRankScrollView;
	public GameObject m_goTopRankScrollView;
	
	public GameObject m_goBackButton;
	public UISprite m_spBackButton_Pressed;
	
	public GameObject m_goPanelMid;
	public GameObject m_goPanelTop;
	
	public UILabel m_lbNoRank;
	
	public UIAtlas atlasLeagueWorldRank;
	
	public UILeague uiLeague;
	
	// For amateur
	public UILeagueAmateur uiLeagueAmateur;
	
	/// <summary>
	/// Stays off until the top list is drawn. It is cleared before closing so the back key and the
	/// button cannot both close.
	/// </summary>
	private bool	enableClick = false;

	// Use this for initialization
	void Start() 
	{
		enableClick = false;
		
		StartCoroutine(LoadAtlas());
	}
	
	void OnEnable()
	{
		
	}
	
	// Update is called once per frame
	void Update() 
	{

	}
	
	/// <summary>
	/// Back key closes immediately, without the button's 0.3 second pressed effect.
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
		
		// Both dictionaries are keyed by this track number. A track with no entry shows empty
		// lists and the no-rank label.
		int selectTrackUniqNo = LeagueManager.instance.selectTrackUniqNo;
		
		// When TryGetValue misses it overwrites these with the default value, so a fresh instance
		// is assigned again for a track that has no cached entry.
		tellalix.protocol.player_world_rank_table_info topRankTableInfo = new tellalix.protocol.player_world_rank_table_info();
		if (!LeagueManager.instance.leagueWorldRankTopDic.TryGetValue(selectTrackUniqNo, out topRankTableInfo))
			topRankTableInfo = new tellalix.protocol.player_world_rank_table_info();
		
		tellalix.protocol.player_world_rank_table_info localRankTableInfo = new tellalix.protocol.player_world_rank_table_info();
		if (!LeagueManager.instance.leagueWorldRankLocalDic.TryGetValue(selectTrackUniqNo, out localRankTableInfo))
			localRankTableInfo = new tellalix.protocol.player_world_rank_table_info();
		
		
		// Input is re-enabled only through this callback.
		topRankList.onListReady += OnListReady;
		StartCoroutine(topRankList.ShowWorldRankingScrollList(topRankTableInfo.GetRankTable()));
		StartCoroutine(localRankList.ShowPlayerRankingScrollList(localRankTableInfo.GetRankTable()));
		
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
	
	
	/// <summary>
	/// Touch stays locked from here until DestorySelf unlocks it.
	/// </summary>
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
		// 랭킹 닫기.
		if (uiLeague != null)
			uiLeague.OnWorldRankClose();
		
		// For amateur
		if (uiLeagueAmateur != null)
			uiLeagueAmateur.OnWorldRankClose();
		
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
	/// Back key handler is removed here because InitInstance added it to the singleton. Without
	/// this, the singleton would keep calling a destroyed screen.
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
