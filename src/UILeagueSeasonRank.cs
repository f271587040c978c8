/*
 * Shows the league's season world ranking: a top list and a list around the player, with tabs for
 * the current and the previous season and a season reward popup. Start asks the server for the
 * previous season's tables. Only on success does it load the atlas texture, hook the back key and
 * draw the current season from LeagueManager. The enableClick flag gates every input: it turns
 * true when the top list reports ready, and each handler clears it before acting, so tab switches,
 * reward requests and closing cannot overlap. Closing notifies whichever league screen is set,
 * then destroys this object and unloads the atlas texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class UILeagueSeasonRank : MonoBehaviour 
{
	public GameObject m_goPlayerRankScrollView;
	public GameObject m_goTopRankScrollView;
	
	// Tab
	public UIToggle	m_tgCurrent;
	public UIToggle	m_tgLast;
	
	public GameObject m_goBackButton;
	public UISprite m_spBackButton_Pressed;
	
	public GameObject m_goPanelMid;
	public GameObject m_goPanelTop;
	
	public UILabel m_lbNoRank;
	
	// season reward popup
	public GameObject m_goSeasonRewardPopup;
		
	public GameObject[] m_goSeasonRewardListRank;
	public GameObject[] m_goSeasonRewardListReward;
	
	public UIAtlas atlasLeagueWorldRank;
	
	public UILeague uiLeague;
	
	// For amateur
	public UILeagueAmateur uiLeagueAmateur;
	
	
	/// <summary>
	/// Previous season tables filled by RequestLastSeasonRank. They stay null if that request
	/// fails, and then the last-season tab cannot be reached, because nothing ever enables clicks.
	/// </summary>
	private player_world_rank_table_info lastTop = null;
	private player_world_rank_table_info lastLocal = null;
	
	/// <summary>
	/// Input gate shared by the back key, back button, tabs and reward button. It is set true only
	/// in OnListReady and after a reward response.
	/// </summary>
	private bool	enableClick = false;

	// Use this for initialization
	void Start()
	{
		enableClick = false;
		
		RequestLastSeasonRank();
	}
	
	void OnEnable()
	{
	
	}

	
	// Update is called once per frame
	void Update()
	{
	
	}
	
		
	/// <summary>
	/// Back key path closes at once, without the pressed-sprite delay and touch lock that the
	/// on-screen button uses.
	/// </summary>
	private void OnBackKey()
	{
		if (!enableClick)
			return;
		
		enableClick = false;
		
		BackButtonAction();
	}
	
	
	/// <summary>
	/// Current season comes from LeagueManager and the previous one from the cached response. The
	/// no-rank label follows whether the player's surrounding table is empty.
	/// </summary>
	private void InitInstance(bool isCurrent)
	{
		InitButtons();
		
		WorldRankingScrollList topRankList = m_goTopRankScrollView.transform.Find("Grid").GetComponent<WorldRankingScrollList>();
		WorldRankingScrollList localRankList = m_goPlayerRankScrollView.transform.Find("Grid").GetComponent<WorldRankingScrollList>();
		
		player_world_rank_table_info topRankTableInfo = null;
		player_world_rank_table_info localRankTableInfo = null;
		if (isCurrent)
		{
			topRankTableInfo = LeagueManager.instance.seasonTop;
			localRankTableInfo = LeagueManager.instance.seasonLocal;
		}
		else
		{
			topRankTableInfo = lastTop;
			localRankTableInfo = lastLocal;
		}
		
		// Input comes back only through this ready callback, so clicks stay off until the top list
		// finishes drawing.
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
	
	/// <summary>
	/// Runs when the top list is drawn, and passes the atlas name to
	/// LoadMenuManager.DestroyBeforeMenu.
	/// </summary>
	private void OnListReady()
	{
		enableClick = true;
		
		LoadMenuManager.instance.DestroyBeforeMenu(atlasLeagueWorldRank.name);
	}
	
	private void InitButtons()
	{
		// Routes the back button's click to OnBackButtonClicked on this object by method name, so
		// that private method must keep its name.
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
	/// Locks touch, shows the pressed sprite for 0.3 seconds, then closes. DestorySelf is what
	/// unlocks touch again.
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
	
	
	/// <summary>
	/// The texture must be on the atlas before the lists draw, so the back key hook, InitInstance
	/// and panel activation all wait for the bundle load.
	/// </summary>
	private IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtlasTexture(atlasLeagueWorldRank, 
													 "UILeagueWorldRank"
						   							)
					   				);	// 혹시 모를 적용 싱크 문제 방지

		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		InitInstance(true);
		
		m_goPanelMid.SetActive(true);
		m_goPanelTop.SetActive(true);
		
		
		yield return null;
	}
	
	/// <summary>
	/// The callback puts the loaded texture on the atlas material. The extra yield waits one more
	/// frame before the caller continues.
	/// </summary>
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
	/// Teardown order: touch is unlocked, pending coroutines are stopped, the back key is unhooked
	/// and the object is destroyed. The atlas texture is then unloaded and cleared from the
	/// material.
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
	
	
	// tab
	
	public void OnTabCurrunt()
	{
		StartCoroutine(waitForTabList(true));
	}
	
	public void OnTabLast()
	{
		StartCoroutine(waitForTabList(false));
	}
	
	/// <summary>
	/// Both tabs use this, and it does nothing while input is disabled. It shows loading progress
	/// and waits 0.1 seconds before redrawing; input returns through OnListReady.
	/// </summary>
	private IEnumerator waitForTabList(bool isCurrent)
	{
		if (!enableClick)
			yield break;
			
		enableClick = false;
		
		LoadMenuManager.instance.ShowLoadingProgress();
		yield return new WaitForSeconds(0.1f);
		
		// 초기화.
		InitInstance(isCurrent);
	}
	
	private void RequestLastSeasonRank()
	{
		NetSender<gc_ls_player_league_world_rank_req, gc_ls_player_league_world_rank_ans> sender = new NetSender<gc_ls_player_league_world_rank_req, gc_ls_player_league_world_rank_ans>();
		
		// $전달방법(클라->서버) 이전 시즌의 랭크를 얻어오게 하기 위해 시즌에서 -1 해줌.
		sender.GetReq().GetRequestInfo().SetPropTable(306, LeagueManager.instance.leagueInfo.GetPropTable(306) - 1);
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		// Key 5 is set to the multiplayer play mode, as the reward request below also does.
		sender.GetReq().GetRequestInfo().SetPropTable(5, (int)game_play_mode.MULTI);
		
		sender.Send(delegate (gc_ls_player_league_world_rank_ans ans)
		{
			int result = ans.GetResult();
			if (result == Common.ErrorCode.SUCCESS)
			{
				// $서버에서 데이타를 받음.
				lastTop = new player_world_rank_table_info(ans.GetTopRankInfo());
				lastLocal = new player_world_rank_table_info(ans.GetSurroundRankInfo());
				
				// Atlas loading, and so the whole screen, starts only after a successful response.
				StartCoroutine(LoadAtlas());
				
				
			}
			else
			{
				lastTop = null;
				lastLocal = null;
			}
		});
	}
	
	/// <summary>
	/// Requests the season rank and reward table and fills the popup rows. Input is disabled until
	/// the response arrives and is restored on both success and error.
	/// </summary>
	public void OnClickSeasonRewardButton()
	{
		if (!enableClick)
			return;
		enableClick = false;
		
		NetSender<gc_ls_game_league_season_rank_table_req, gc_ls_game_league_season_rank_table_ans> sender = new NetSender<gc_ls_game_league_season_rank_table_req, gc_ls_game_league_season_rank_table_ans>();
		
		sender.GetReq().GetRequestInfo().SetPropTable(5, (int)game_play_mode.MULTI);
		
		sender.Send(delegate (gc_ls_game_league_season_rank_table_ans ans)
		{
			int result = ans.GetResult();
			if (result == Common.ErrorCode.SUCCESS)
			{
				game_league_season_rank_reward_table_info seasonRankRewardInfo = ans.GetSeasonRankRewardTable();
				
				// Row i reads table entry i + 1, so entries 1 to N must exist for N rank rows. The
				// reward row array is indexed in parallel and must be at least as long.
				for (int i = 0; i < m_goSeasonRewardListRank.Length; i++)
				{
					int beginRank = seasonRankRewardInfo.GetSeasonRankTable()[(short)(i + 1)].GetPropTable(377);
					int endRank = seasonRankRewardInfo.GetSeasonRankTable()[(short)(i + 1)].GetPropTable(378);
					m_goSeasonRewardListRank[i].transform.Find("Label_begin").GetComponent<UILabel>().text = (beginRank).ToString();
					m_goSeasonRewardListRank[i].transform.Find("Label_end").GetComponent<UILabel>().text = (endRank).ToString();
					
					// Player rank is 0 when no current-season table is loaded. The check mark
					// appears on each row whose inclusive range holds the rank; for example, rank
					// 15 marks a row from 11 to 20.
					int rank = LeagueManager.instance.seasonLocal == null ? 0 : LeagueManager.instance.seasonLocal.GetPlayerRank();
					if (beginRank <= rank && rank <= endRank)
					{
						m_goSeasonRewardListRank[i].transform.Find("Sprite_check").gameObject.SetActive(true);
					}
					else
					{
						m_goSeasonRewardListRank[i].transform.Find("Sprite_check").gameObject.SetActive(false);
					}
					
					UISprite rewardkindSprite = m_goSeasonRewardListReward[i].transform.Find("Sprite").GetComponent<UISprite>();
					UILabel rewardCountLabel = m_goSeasonRewardListReward[i].transform.Find("Label").GetComponent<UILabel>();
					
					game_item_info rewardItem = seasonRankRewardInfo.GetSeasonRankTable()[(short)(i + 1)].GetItemInfo();
					// When an entry has several items, the last one decides both count and sprite.
					// A key not in the switch leaves the previous sprite name in place.
					foreach (KeyValuePair<short, int> item in rewardItem.GetItemTable())
					{
						rewardCountLabel.text = (item.Value).ToString();
						switch (item.Key)
						{
							case 315:
								rewardkindSprite.spriteName = "comm_class_coin";
								break;
								
							case 730:
								rewardkindSprite.spriteName = "comm_class_clover";
								break;
								
							case 314:
								rewardkindSprite.spriteName = "comm_class_cup";
								break;
								
							case 725:
								rewardkindSprite.spriteName = "comm_class_gas";
								break;
								
							case 320:
								rewardkindSprite.spriteName = "comm_class_coupon";
								break;
						}
					}
				}
				
				enableClick = true;
				m_goSeasonRewardPopup.SetActive(true);
				
			}
			else
			{
				enableClick = true;
			}
		});
	}
	
	public void OnCloseSeasonRewardPopup()
	{
		m_goSeasonRewardPopup.SetActive(false);
	}
}
