/*
 * Runs the stage screen of the mission mode. It lists the races of one stage, shows the player's
 * world rank and best clear rank, and after a finished stage plays the clear result with a counted
 * coupon reward. Start loads the mission atlas texture, then InitInstance subscribes the popup and
 * back-key handlers and requests the world rank. The rank callback builds one list item per race,
 * and once every item has reported ready the clear and turn-on animations run, sometimes followed
 * by the stage clear panel. The shared enableClick flag gates most buttons: a handler clears it
 * before starting work, and it is set again when an animation, popup or coroutine finishes.
 * Leaving the screen goes through LoadUI, which unsubscribes the handlers before the next menu
 * loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using tellalix.protocol;
using WrtSoundEffect;

public class UIMissionStage : MonoBehaviour {
	
	public GameObject m_goPanelMid;
	public GameObject m_goPanelBot;
	public GameObject m_goPanelTop;

	public GameObject m_goPanelClearInfo;
	/// <summary>
	/// Coupon labels of the clear info panel, one per achieve rank; OnStageClearInfoClicked writes
	/// indices 0 to 4.
	/// </summary>
	public UILabel[] m_lbCICouponCnt;
	/// <summary>
	/// Reward rows of the clear info panel; OnStageClearInfoClicked places indices 0 to 4 at x 0,
	/// 60 units apart from y 150 down to y -90.
	/// </summary>
	public GameObject[] m_goCIRewardList;
	/// <summary>
	/// Trophy rows paired with the reward rows, placed at x 180 on the same heights;
	/// SetClearInfoTrophyState fills and hides them.
	/// </summary>
	public GameObject[] m_goCITrophyList;
	public GameObject m_goCITrophySPM;
	/// <summary>
	/// One checkbox entry per special mission track; entries past the mission's track count are
	/// hidden, and entries up to the completed count get their check sprite.
	/// </summary>
	public GameObject[] m_goCITrophySPMList;
	
	public GameObject m_goMissionStageItemList;
	public GameObject m_goMissionStageItem;
	
	public GameObject m_goBackButtonMain;
	public UISprite m_spBackButtonPressed;
	
	public UILabel m_lbTitle;
	
	public GameObject m_goWorldRanking;
	public UISprite m_spWordRankPressed;
	public UILabel m_lbWorldRankCnt;
	public UILabel m_lbUnRanked;
	public UILabel m_lbSuffix;
	public UISprite m_spBestClearRank;
	public UISprite m_spBestRankSBg;
	public UISprite[] m_spBestClearRankDiamond;
	
	public GameObject m_goHelp;
	
	private PopupUIManager popupUIManager;
	/// <summary>
	/// Click gate shared by almost every handler: a handler returns at once while this is false and
	/// clears it before doing work. It stays false from ShowMyWorldRank until the list animation, a
	/// popup answer or the reward flow sets it again.
	/// </summary>
	private bool enableClick = false;

	/// <summary>
	/// The race item that shows the clear animation, set only when the race just played is the one
	/// found completed.
	/// </summary>
	private GameObject m_goCompleteAnimationTarget = null;
	/// <summary>
	/// The race item that shows the turn-on animation; the last uncompleted race with progress in
	/// table order wins.
	/// </summary>
	private GameObject m_goTurnOnAnimationTarget = null;
	/// <summary>
	/// Number of OnItemReady calls so far; compared with the race count and reset to zero once they
	/// match.
	/// </summary>
	private int itemReadyCalled = 0;
	//TUTORIAL
	public UIPanel		panelTutorial;						//튜토리얼 패널
	public UILabel		labelTutorial;						//튜토리얼 라벨
	public GameObject[]	tutorialCharacter;					//튜토리얼 캐릭터
	public GameObject[]	tutorialObject;						//튜토리얼 오브젝트 (터치)
	public UIAtlas		atlasMission;						//튜토리얼 아틀라스
	/// <summary>
	/// While true, the back button and the race start buttons do nothing; StartTutorialRace is the
	/// way into a race during the tutorial.
	/// </summary>
	private bool 		mIsOpenTutorial = false;			//튜토리얼 중?
	private MissionStageItemManager		tutorialMission;		//튜토리얼 미션 타겟
	private string		fullComment = string.Empty;			//튜토리얼 대사

	public UISprite		tutorialDimBG;
	/// <summary>
	/// True when the current comment has been fully handled, so ShowTutorialComment may start the
	/// next one.
	/// </summary>
	private bool		mIsTutorialComplete = true;
	/// <summary>
	/// Set only by steps that wait for a touch on the race; StartTutorialRace requires it, and
	/// ShowTutorialComment refuses to run while it is set.
	/// </summary>
	private bool 		mIsTutorialEnableKey = false;		//튜토리얼 터치
	/// <summary>
	/// False until the current comment has been revealed; a second skip call while it is true
	/// schedules the move to the next comment.
	/// </summary>
	private bool		mIsTutorialSkip = false;			// 튜토리얼 대사 스킵

	
	/// <summary>
	/// Number of entries in the current progress table, used by SetTrackRanking to decide how many
	/// of its four slots to show.
	/// </summary>
	private int mTrackCount = 0;
	/// <summary>
	/// Rank of the stage just played, 1 for S through 5 for D; it drives the rank animation, the
	/// diamonds and the reward choice.
	/// </summary>
	private int mStageAchieveNo = 0;
	
	public UIPanel panelStageClear;
	
	public GameObject m_goClearRankAni_A;
	public GameObject m_goClearRankAni_BCD;
	public UISprite m_spBCD;
	public GameObject m_goClearRankAni_S;
	
	public GameObject[] uiTrackRankResult;
	public GameObject[] m_goStageClearDiamonds;
	
	/// <summary>
	/// True while the coupon count runs, so SkipRewardGage acts only once per count.
	/// </summary>
	private bool isRewardEffect = false;
	/// <summary>
	/// Coupon amount the count ends at, taken from StageManager when the count starts.
	/// </summary>
	private int totalRewardCount = 0;
	private int curRewardCount = 0;
	public GameObject m_goReawrdCoupon;
	public UILabel m_lbRewardCouponCnt;
	public UISprite m_spRewardCoupon;
	public UILabel m_lbRewardTrophyCnt;
	public UISprite m_spRewardTrophy;
	
	public UILabel m_lbRewardExpCnt;
	public UISprite m_spRewardExp;
	
	public UIButton btnClose;
	public UIButton btnBuyCard;
	public GameObject m_goSimpleWorldRankInStageClear;
	public UILabel labelEnableCoupon;
	
	public Animation m_aniStageComplete;
	
	// SPM Bonus Item Animation
	public GameObject m_goSPMBonusPopup;
	public UILabel m_lbSPMBonusDesc;
	public GameObject m_goSPMBonusClosePressed;
	public UISprite m_spSPMBonusGoods;
	public SPMRewardOpenAniHandler m_aniSPMOpenAniHandler;
	public GameObject m_goSPMBonusOkPressed;

	
	// Use this for initialization
	void	Start() {

		//Tutorial
		if(DataManager.instance.tutorial != (int)GameManager.TUTORIAL.NONE) {
			// A running tutorial blocks the back and start buttons from the first frame, before
			// the list is built.
			mIsOpenTutorial = true;
		}

		// All setup waits for the atlas texture, so the panels stay hidden until InitInstance has
		// run.
		StartCoroutine(LoadAtlas());
	}
	
	void Update() {
	}
	
	/// <summary>
	/// Handles the device back key in priority order: the clear info panel, then the stage clear
	/// panel, then the bonus popup, and only then leaving for mission select.
	/// </summary>
	void OnBackKey() {

		if(enableClick == false) {
			return;
		}

		enableClick = false;
		
		if (m_goPanelClearInfo.activeInHierarchy) {
			// Closing an overlay keeps the player on this screen, so clicks are enabled again
			// right away.
			enableClick = true;
			m_goPanelClearInfo.SetActive(false);
		}
		
		else if (panelStageClear.gameObject.activeInHierarchy) {
			// The flag is restored first because CloseStageRanking returns at once while
			// enableClick is false.
			enableClick = true;
			CloseStageRanking();
		}

		else if (m_goSPMBonusPopup.gameObject.activeInHierarchy) {
			enableClick = true;
			m_goSPMBonusPopup.SetActive(false);
		}
		else {
			// Special mission stages return to their own main menu; normal stages return to the
			// mission list.
			if (StageManager.instance.isSpecialMission) {
				StartCoroutine(LoadUI("UIMission", "UISpecialMissionMain"));
			} else {
				StartCoroutine(LoadUI("UIMission", "Mission"));
			}
		}
	}
	
	IEnumerator LoadAtlas() {
		// The texture is set on the atlas material before InitInstance fills labels and sprites
		// and before the three panels become visible.
		yield return StartCoroutine(LoadAtlasTexture(atlasMission, "MissionAtlas"));
		
		InitInstance();
		m_goPanelMid.SetActive(true);
		m_goPanelBot.SetActive(true);
		m_goPanelTop.SetActive(true);

		yield return null;
	}
	
	IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName) {
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (texture) => {
			// Callback from the asset bundle loader; the loaded texture becomes the main texture
			// of the atlas material shared by this screen's sprites.
			atlas.spriteMaterial.mainTexture = texture;
		}));
	}
	
	void InitInstance() {
		// The popup panel is found by name in the scene, so a scene without an object named
		// Panel-Popup fails here.
		UIPanel panelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager = panelPopup.GetComponent<PopupUIManager>();
		// These subscriptions on shared objects are removed in RemovePopupDelegate, which LoadUI
		// calls before every exit.
		AddPopupDelegate();
		
		// The rank number stays hidden until OnWorldRank decides between a rank and the unranked
		// label.
		m_lbWorldRankCnt.gameObject.SetActive(false);

		InitButtons();
		
		if(StageManager.instance.isSpecialMission == true) {
			int index = StageManager.instance.selectedSpecialMissionDifficultyNo;
			m_lbTitle.text = StageManager.instance.GetDifficultString(index);	
		} else {
			// Stage strings 101 and 102 are titled A and B instead of their numbers.
			if (StageManager.instance.stageNoString == "101") {
				m_lbTitle.text = string.Format(Localization.Localize("MUI_STAGE_NO"), "A");
			} else if (StageManager.instance.stageNoString == "102") {
				m_lbTitle.text = string.Format(Localization.Localize("MUI_STAGE_NO"), "B");
			} else {
				m_lbTitle.text = string.Format(Localization.Localize("MUI_STAGE_NO"), StageManager.instance.stageNoString);
			}
		}
		
		m_goHelp.SetActive(true);
		
		// The world rank request's callback is what builds the race list, so the list only appears
		// after the rank response has arrived.
		ShowMyWorldRank();

		ShowMyBestClearRank();

	}

	void InitButtons() {
		UIButtonMessage btnMsg;
		// The button messages are added in code, so InitInstance must run only once per screen or
		// the handlers would fire twice.
		btnMsg = m_goBackButtonMain.AddComponent<UIButtonMessage>();
		btnMsg.target = gameObject;
		btnMsg.functionName = "OnBackButtonClicked";
		
		btnMsg = m_goWorldRanking.AddComponent<UIButtonMessage>();
		btnMsg.target = gameObject;
		btnMsg.functionName = "OnWorldRankClicked";
	}
	
	void OnBackButtonClicked() {

		// During a tutorial the back button does nothing; the tutorial leaves through
		// TutorialFinish or StartTutorialRace.
		if (mIsOpenTutorial == true) {
			return;
		}

		if(enableClick == false) {
			return;
		}

		enableClick = false;
		StartCoroutine(BackButtonEffect());
	}
	
	IEnumerator BackButtonEffect() {
		// The pressed sprite shows for 0.3 seconds before the menu change; enableClick stays false
		// meanwhile, so a second tap cannot start a second load.
		m_spBackButtonPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spBackButtonPressed.gameObject.SetActive(false);
		
		if (StageManager.instance.isSpecialMission) {
			StartCoroutine(LoadUI("UIMission", "UISpecialMissionMain"));
		} else {
			StartCoroutine(LoadUI("UIMission", "Mission"));
		}
	}
	
	public void OnWorldRankClicked() {

		if (StageManager.instance.isSpecialMission == false) {
			// In normal missions the world rank button is blocked during any tutorial and on stage
			// 102; special missions skip both checks.
			if (DataManager.instance.tutorial != (int)GameManager.TUTORIAL.NONE || StageManager.instance.stageNo == 102) return;
		}
		if(enableClick == false) {
			return;
		}

		enableClick = false;
		StartCoroutine(WorldRankButtonEffect());
	}

	public void SetEnableClicked(bool enable)
	{
		// Lets other menus opened over this one restore or block the click gate.
		enableClick = enable;
	}
	
	IEnumerator WorldRankButtonEffect() {
		m_spWordRankPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spWordRankPressed.gameObject.SetActive(false);

		// Opened through LoadWorldRank, which keeps this screen's handlers subscribed.
		StartCoroutine(LoadWorldRank("UIWorldRank", "MissionWorldRank"));
	}

	
	/// <summary>
	/// Builds one list item per race of the stage in table order. Each item's setup is awaited
	/// before the next item is made, and each item's state comes from the player's current progress
	/// for that race.
	/// </summary>
	IEnumerator ShowMissionStage() {
		int recentRaceNo = StageManager.instance.raceNo;
		
		foreach(KeyValuePair<short, game_stage_race_info> race_stage in StageManager.instance.raceTable.GetStageRaceTable()) {
			int raceNo = race_stage.Key;
			
			const int START_POSITION = 210;
			const int POSITION_INDEX = -120;
			
			GameObject missionStageItem = NGUITools.AddChild(m_goMissionStageItemList, m_goMissionStageItem);
			// y = 210 - 120 × (raceNo - 1): race 1 sits at 210, race 2 at 90, race 3 at -30, race
			// 4 at -150.
			missionStageItem.transform.localPosition = new Vector3(0, START_POSITION + ((raceNo - 1) * POSITION_INDEX), 0);
			
			player_stage_current_info current_info;
			
			StageManager.instance.player_stage_current_table.GetStageCurrentTable((short)raceNo, out current_info);
			
			// Stays 0 when the race has no progress entry, which also makes the race DISABLE
			// below.
			int race_complete = 0;
			if (current_info != null) {
				race_complete = current_info.GetPropTable((int)player_stage_current_info.KEYS.STAGE_CURRENT_RACE_COMPLETE_KEY);
			}
			
			MissionStageItemManager.ItemState state = MissionStageItemManager.ItemState.DISABLE;
			
			// Example with animation on: the race just played that is complete gets
			// NEED_ANIMATION_CLEARED, other complete races CLEARED, an open race with progress
			// NEED_ANIMATION_TURN_ON, and a race without progress DISABLE. Without animation the
			// two animated states become CLEARED and TURN_ON.
			bool needAni = GameManager.needMissionAnimation;
			
			if (needAni) {
				if (current_info != null) {
					if (race_complete > 0) {
						if (recentRaceNo == raceNo) {
							state = MissionStageItemManager.ItemState.NEED_ANIMATION_CLEARED;
							m_goCompleteAnimationTarget = missionStageItem;
						} else {
							state = MissionStageItemManager.ItemState.CLEARED;
						}
					} else {
						state = MissionStageItemManager.ItemState.NEED_ANIMATION_TURN_ON;
						m_goTurnOnAnimationTarget = missionStageItem;
						
					}
				} else {
					state = MissionStageItemManager.ItemState.DISABLE;
				}
			} else {
				if (current_info != null) {
					if (race_complete > 0) {
						state = MissionStageItemManager.ItemState.CLEARED;
					} else {
						state = MissionStageItemManager.ItemState.TURN_ON;
					}
				} else {
					state = MissionStageItemManager.ItemState.DISABLE;
				}
			}
			
			MissionStageItemManager mgr = missionStageItem.GetComponent<MissionStageItemManager>();
			// Every item reports through OnItemReady, which counts the reports against the race
			// count.
			mgr.onItemReady += new MissionStageItemManager.OnItemReady(OnItemReady);
			
			yield return StartCoroutine(mgr.SetMissionRaceInfo(race_stage.Key, race_stage.Value, current_info, state));
			
			//TUTORIAL
			if (DataManager.instance.tutorial == (int)GameManager.TUTORIAL.CHALLENGE_MISSION) {
				tutorialMission = mgr;
			} else if (DataManager.instance.tutorial == (int)GameManager.TUTORIAL.MISSION_FIRST_RACE) {
				if (raceNo == (int)GameManager.RACE.FIRST) {
					tutorialMission = mgr;
				}
			}
		}
	}

	/// <summary>
	/// Same layout and state rules as ShowMissionStage, but the races come from the selected
	/// special mission's race table and the progress from the player's special mission progress.
	/// Each item gets the race's Song instead of the race info.
	/// </summary>
	IEnumerator ShowSPMissionStage() {
		int recentRaceNo = StageManager.instance.raceNo;
		
		player_mission_progress_info lastMission = new player_mission_progress_info();	
		StageManager.instance.specialMissionProgressTable.GetProgressTable((short)StageManager.instance.selectedSpecialMissionNo, out lastMission);
		
		foreach (KeyValuePair<short, game_mission_race_info> race_stage in StageManager.instance.specialMissionTable.GetMissionTable()[(short)StageManager.instance.selectedSpecialMissionNo].GetRaceTableInfo().GetMissionRaceTable()) {
			int raceNo = race_stage.Key;
			
			const int START_POSITION = 210;
			const int POSITION_INDEX = -120;
			
			GameObject missionStageItem = NGUITools.AddChild(m_goMissionStageItemList, m_goMissionStageItem);
			missionStageItem.transform.localPosition = new Vector3(0, START_POSITION + ((raceNo - 1) * POSITION_INDEX), 0);
			
			Song song = GameManager.instance.songTable.GetSong((short)race_stage.Value.GetMusic());
			
			player_mission_progress_race_info race_info;
			// A race without an entry keeps race_info null and is shown as DISABLE.
			lastMission.GetRaceProgressTable().TryGetValue((short)(raceNo), out race_info);

			int race_achieve_state = 0;
			
			if(race_info != null) {
				// A race counts as achieved as soon as any score entry in its progress is
				// non-null.
				foreach(KeyValuePair<short, player_mission_progress_score_info> race_score in race_info.GetScoreInfonMap().GetRaceScoreInfo()) {
					if(race_score.Value != null) {
						race_achieve_state = 1;
						break;
					}
				}
			}


			MissionStageItemManager.ItemState state = MissionStageItemManager.ItemState.DISABLE;
			
			bool needAni = GameManager.needMissionAnimation;
			
			if (needAni) {
				if (race_info != null) {
					if (race_achieve_state > 0) {
						
						if (recentRaceNo == raceNo) {
							state = MissionStageItemManager.ItemState.NEED_ANIMATION_CLEARED;
							m_goCompleteAnimationTarget = missionStageItem;
						} else {
							state = MissionStageItemManager.ItemState.CLEARED;
						}
					} else {
						state = MissionStageItemManager.ItemState.NEED_ANIMATION_TURN_ON;
						m_goTurnOnAnimationTarget = missionStageItem;
					}
				} else {
					state = MissionStageItemManager.ItemState.DISABLE;
				}
			} else {
				if (race_info != null) {
					if (race_achieve_state > 0) {
						state = MissionStageItemManager.ItemState.CLEARED;
					} else {
						state = MissionStageItemManager.ItemState.TURN_ON;
					}
				} else {
					state = MissionStageItemManager.ItemState.DISABLE;
				}
			}	
			
			MissionStageItemManager mgr = missionStageItem.GetComponent<MissionStageItemManager>();
			mgr.onItemReady += new MissionStageItemManager.OnItemReady(OnItemReady);
			
			yield return StartCoroutine(mgr.SetMissionRaceInfo(race_stage.Key, song, race_info, state));
			
			
			if(DataManager.instance.tutorial == (int)GameManager.TUTORIAL.CHALLENGE_MISSION) {
				tutorialMission = mgr;
			} else if(DataManager.instance.tutorial == (int)GameManager.TUTORIAL.MISSION_FIRST_RACE) {
				if(raceNo == (int)GameManager.RACE.FIRST)
				{
					tutorialMission = mgr;
				}
			}
			
			
		}
	}
	
	/// <summary>
	/// Runs once per list item that reports ready and counts the reports. The total is compared
	/// with the race count of whichever table the list was built from.
	/// </summary>
	void OnItemReady() {
		itemReadyCalled++;
		
		int raceCount = 0;
		if (StageManager.instance.isSpecialMission) {
			int missionNo = (int)StageManager.instance.selectedSpecialMissionNo;
			raceCount = StageManager.instance.specialMissionTable.GetMissionTable()[(short)missionNo].GetRaceTableInfo().GetMissionRaceTable().Count;
		} else {
			raceCount = StageManager.instance.raceTable.GetStageRaceTable().Count;
		}
		
		
		if (itemReadyCalled == raceCount) {

			// The previous menu is released only after the whole list is ready, and then the entry
			// animation starts.
			LoadMenuManager.instance.DestroyBeforeMenu(atlasMission.name);
			StartCoroutine(ShowMIssionStageAnimation());
			
			// Resetting the counter lets a later batch of ready calls start from zero again.
			raceCount = 0;
			itemReadyCalled = 0;
		}
	}
	
	/// <summary>
	/// After a 0.3 second pause, plays the entry animation chosen while building the list, then
	/// opens the tutorial if one is running.
	/// </summary>
	IEnumerator ShowMIssionStageAnimation() {
		yield return new WaitForSeconds(0.3f);
		
		// Both targets: the clear animation plays, then after 0.9 seconds the next race turns on
		// and clicks are enabled.
		if (m_goCompleteAnimationTarget != null && m_goTurnOnAnimationTarget != null) {
			MissionStageItemManager mgr = m_goCompleteAnimationTarget.GetComponent<MissionStageItemManager>();
			mgr.StartRaceCompleteAnimation();
			
			yield return new WaitForSeconds(0.9f);
			
			MissionStageItemManager mgr2 = m_goTurnOnAnimationTarget.GetComponent<MissionStageItemManager>();
			mgr2.StartTurnOnRaceAnimation();
			
			enableClick = true;
		}
		else if (m_goCompleteAnimationTarget != null && m_goTurnOnAnimationTarget == null) {
			MissionStageItemManager mgr = m_goCompleteAnimationTarget.GetComponent<MissionStageItemManager>();
			mgr.StartRaceCompleteAnimation();
			
			yield return new WaitForSeconds(0.9f);
			
			ShowStageClear();
		} else {
			enableClick = true;
		}
		
		if (DataManager.instance.tutorial == (int)GameManager.TUTORIAL.CHALLENGE_MISSION) {
			// The tutorial opens only after the list animation, with touch keys off and completion
			// set so ShowTutorialComment is allowed to run.
			mIsOpenTutorial = true;
			NGUITools.SetActive(panelTutorial.gameObject , true);
			
			foreach(GameObject go in tutorialObject) {
				NGUITools.SetActive(go , false);
			}
			
			mIsTutorialEnableKey = false;
			mIsTutorialComplete = true;
			
			GameManager.tutorialIndex = (int)GameManager.TUTORIAL_MISSION_01.STEP01;
			ShowTutorialComment();
		} else if (DataManager.instance.tutorial == (int)GameManager.TUTORIAL.MISSION_FIRST_RACE) {
			mIsOpenTutorial = true;
			// When the index already holds STEP02, the tutorial panel is not reopened and the
			// index is left as it is.
			if (GameManager.tutorialIndex != (int)GameManager.TUTORIAL_MISSION_02.STEP02) {
				NGUITools.SetActive(panelTutorial.gameObject , true);
				
				foreach(GameObject go in tutorialObject) {
					NGUITools.SetActive(go , false);
				}
				
				mIsTutorialEnableKey = false;
				mIsTutorialComplete = true;
				
				GameManager.tutorialIndex = (int)GameManager.TUTORIAL_MISSION_02.STEP00;
				ShowTutorialComment();
			}
		}
		
		yield return null;
	}
	
	
	#region Tutorial
	/// <summary>
	/// Starts showing the comment for the current GameManager.tutorialIndex. It does nothing while
	/// a touch is awaited or the previous comment is unfinished, and it reveals the text after 0.1
	/// seconds through LoadString.
	/// </summary>
	void ShowTutorialComment() {
		if (mIsTutorialEnableKey || !mIsTutorialComplete) {
			return;
		}
		mIsTutorialComplete = false;
		mIsTutorialSkip = false;
		
		NGUITools.SetActive(tutorialObject[0] , false);
		
		// STEP12 shows no new text: it goes straight to the skip handling, so the label keeps the
		// previous step's text while it fades out there.
		if (GameManager.tutorialIndex == (int)GameManager.TUTORIAL_MISSION_03.STEP12) {
			SkipTutorialComment();
			return;
		}
		
		// The localization key is built from the index, so index 12 reads "TUTODIAL_12".
		string strTutorial = string.Format("TUTODIAL_{0}" , GameManager.tutorialIndex);
		fullComment = Localization.Localize(strTutorial);
		
		// The label is emptied first so the old comment does not show during the 0.1 second delay.
		labelTutorial.text = string.Empty;
		
		// The NPC guide is shown for the listed MISSION_01 and MISSION_03 steps, and the main
		// character for MISSION_02 STEP00. In both cases the second icon is shown instead of the
		// first.
		switch(GameManager.tutorialIndex) {
		case (int)GameManager.TUTORIAL_MISSION_01.STEP10:
		case (int)GameManager.TUTORIAL_MISSION_03.STEP00:
		case (int)GameManager.TUTORIAL_MISSION_03.STEP11:
			if (GameManager.tutorialIndex == (int)GameManager.TUTORIAL_MISSION_03.STEP00) {
				tutorialDimBG.alpha = 0.01f;
			}

			if (GameManager.tutorialIndex == (int)GameManager.TUTORIAL_MISSION_01.STEP10) {
				NGUITools.SetActive(tutorialObject[2] , false);
			}

			NGUITools.SetActive(tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.NPC] , true);
			NGUITools.SetActive(tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.MAINCHAR] , false);
			
			UITexture tutorial_NPC_1 = tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.NPC].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
			UITexture tutorial_NPC_2 = tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.NPC].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
			
			tutorial_NPC_1.gameObject.SetActive(false);
			tutorial_NPC_2.gameObject.SetActive(true);
			break;
		case (int)GameManager.TUTORIAL_MISSION_02.STEP00:
			tutorialDimBG.alpha = 0.1f;

			NGUITools.SetActive(tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.NPC] , false);
			NGUITools.SetActive(tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.MAINCHAR] , true);
			
			UITexture tutorial_Maincharacter_1 = tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.MAINCHAR].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
			UITexture tutorial_Maincharacter_2 = tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.MAINCHAR].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
			
			tutorial_Maincharacter_1.gameObject.SetActive(false);
			tutorial_Maincharacter_2.gameObject.SetActive(true);
			break;
		}
		
		Invoke("LoadString", 0.1f);
	}
	
	/// <summary>
	/// Reveals the delayed comment. The guard stops a comment that was already revealed and
	/// finished by a skip from being handled twice.
	/// </summary>
	void LoadString() {
		if (mIsTutorialSkip && mIsTutorialComplete) return;
		
		labelTutorial.text = fullComment;
		SkipTutorialComment();
	}
	
	/// <summary>
	/// The first call per comment reveals the full text and runs the step's action, such as
	/// enabling the race touch or advancing the index. Later calls while the comment is shown
	/// schedule TutorialCommentComplete to move on.
	/// </summary>
	public void SkipTutorialComment() {
		
		if (!mIsTutorialSkip) {
			mIsTutorialSkip = true;
			
			// The pending delayed reveal is cancelled so LoadString cannot run the step's action a
			// second time.
			CancelInvoke("LoadString");
			labelTutorial.text = fullComment;
			
			switch(GameManager.tutorialIndex) {
			case (int)GameManager.TUTORIAL_MISSION_01.STEP10:
			case (int)GameManager.TUTORIAL_MISSION_03.STEP00:
				NGUITools.SetActive(tutorialObject[1] , true);
				mIsTutorialEnableKey = true;
				break;
			case (int)GameManager.TUTORIAL_MISSION_02.STEP00:
				NGUITools.SetActive(tutorialObject[0] , true); // 조종 튜토리얼로 이동할 때, 아무곳이나 터치시트
				NGUITools.SetActive(tutorialObject[2] , true); // 화살표 표시
				
				// The index advances by one here, so the next ShowTutorialComment call shows the
				// following step.
				GameManager.tutorialIndex++;
				break;
			case (int)GameManager.TUTORIAL_MISSION_03.STEP11:
				NGUITools.SetActive(tutorialObject[0] , true); // 조종 튜토리얼로 이동할 때, 아무곳이나 터치시트
				
				GameManager.tutorialIndex++;
				break;
			case (int)GameManager.TUTORIAL_MISSION_03.STEP12:
				mIsTutorialEnableKey = true;
				// Clears the cached current stage progress before the last tutorial step fades
				// out.
				StageManager.instance.player_stage_current_table.GetStageCurrentTable().Clear();

				UITexture NPC_1 = tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.NPC].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
				UITexture NPC_2 = tutorialCharacter[(int)GameManager.TUTORIAL_TARGET.NPC].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
				
				NPC_1.gameObject.SetActive(false);
				NPC_2.gameObject.GetComponent<TweenAlpha>().Play(true);
				
				labelTutorial.gameObject.GetComponent<TweenAlpha>().Play(true);
				NPC_1.gameObject.GetComponent<TweenAlpha>().Play(true);
				
				break;
			}
			
			mIsTutorialComplete = true;
		} else {
			// A further tap schedules the move to the next comment after 0.2 seconds instead of
			// acting at once, so rapid taps do not skip comments.
			Invoke("TutorialCommentComplete" , 0.2f);	// 스킵 연타 처리
		}
	}
	
	/// <summary>
	/// Moves on only when the current comment is complete. Pending calls from extra taps are
	/// cancelled so one ShowTutorialComment call results.
	/// </summary>
	void TutorialCommentComplete() {
		if (!mIsTutorialComplete) return;
		
		CancelInvoke("TutorialCommentComplete" );
		ShowTutorialComment();
	}
	
	
	public void TutorialFinish() {
		NGUITools.SetActive(panelTutorial.gameObject , false);
		
		StartCoroutine(LoadUI("UIMain", "Main"));
	}
	
	
	/// <summary>
	/// Works only while mIsTutorialEnableKey is set, which SkipTutorialComment does for MISSION_01
	/// STEP10, MISSION_03 STEP00 and MISSION_03 STEP12.
	/// </summary>
	public void StartTutorialRace() {

		if (mIsTutorialEnableKey == false) {
			return;
		}

		UISoundEffectPlayer.PlayClip(EffectName.BASIC);

		NGUITools.SetActive(panelTutorial.gameObject , false);
		
		// The tutorial target item was chosen while the list was built; its race number decides
		// which race the garage prepares.
		StageManager.instance.raceNo = tutorialMission.raceNo;

		GameManager.raceMode = GameManager.RaceMode.RACE_MISSION;
		GameManager.isGarageMode = false;
		StartCoroutine(LoadUI("UIDualGarage", "DualGarage"));
	}
	#endregion
	
	
	/// <summary>
	/// Shows the stored best rank of the stage or special mission, where 1 is the best rank and 0
	/// means none stored. The rank picks the sprite and the number of diamonds.
	/// </summary>
	void ShowMyBestClearRank() {
		for(int i=0; i<m_spBestClearRankDiamond.Length; i++) {
			m_spBestClearRankDiamond[i].gameObject.SetActive(false);
		}
		
		int achieveNo = 0;
		
		if (StageManager.instance.isSpecialMission) {
			player_mission_progress_info lastMission = null;
			int missionNo = (int)StageManager.instance.selectedSpecialMissionNo;
			StageManager.instance.specialMissionProgressTable.GetProgressTable().TryGetValue((short)missionNo, out lastMission);
			if(lastMission != null) {
				achieveNo = lastMission.GetPropTable((int)player_mission_progress_info.KEYS.SPECIAL_PROGRESS_ACHIEVE_NO_KEY);
			}
		} else {
			player_stage_info stageInfo = null;
			int stageNo = (int)StageManager.instance.stageNo;
			StageManager.instance.player_stage_table.GetStageTable().TryGetValue((short)stageNo, out stageInfo);
			if(stageInfo != null) {
				achieveNo = stageInfo.GetPropTable((int)player_stage_info.KEYS.STAGE_ACHIEVE_NO_KEY);
			}
		}
		
		// With no rank stored, the sprite is hidden and every diamond stays off.
		if (achieveNo == 0) {
			m_spBestClearRank.gameObject.SetActive(false);
		} else {
			// The sprite index is one lower than the rank: rank 3 shows "ms_rank_2".
			m_spBestClearRank.spriteName = "ms_rank_" + (achieveNo - 1).ToString();
			
			// Shows diamonds 0 through Length - achieveNo: with five diamonds, rank 1 lights all
			// five and rank 3 lights three.
			for(int i=m_spBestClearRankDiamond.Length - achieveNo, j=0; j<=i; j++) {
				m_spBestClearRankDiamond[j].gameObject.SetActive(true);
			}
			
			// Only rank 1 gets the extra background sprite.
			if (achieveNo == 1) {
				m_spBestRankSBg.gameObject.SetActive(true);
			} else {
				m_spBestRankSBg.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Requests the world rank of the current stage or special mission. OnWorldRank runs when the
	/// answer arrives and then builds the race list.
	/// </summary>
	void ShowMyWorldRank() {
		int stageNo = StageManager.instance.stageNo;
		int raceNo = 0;
		
		// After a race, a loading overlay is shown while the request runs, and both play flags are
		// cleared so this happens once per return.
		if ((GameManager.isPlayMission == true) || (GameManager.isPlaySpecialMission == true)) {
			LoadMenuManager.instance.ShowDarkLoadingProgress();
			GameManager.isPlayMission = false;
			GameManager.isPlaySpecialMission = false;
		}

		// Clicks stay blocked until the list animation or an error popup enables them again.
		enableClick = false;

		if (StageManager.instance.isSpecialMission) {
			stageNo = StageManager.instance.selectedSpecialMissionNo;
			// Special missions send the selected mission number; normal stages send the stage
			// number with race 0.
			StageManager.instance.RequestSPMissionRaceWorldRanking(stageNo, OnWorldRank);
		} else {
			StageManager.instance.RequestStageRaceWorldRanking(stageNo, raceNo, OnWorldRank);
		}
		
	}
	
	/// <summary>
	/// Shows the rank or hides the button on error. On success and on failure alike it goes on to
	/// build the race list.
	/// </summary>
	void OnWorldRank(int result) {
		if(result == Common.ErrorCode.SUCCESS) {
			int playerRank = StageManager.instance.playerStageWorldRankInfo.GetPlayerRank();
			// A rank of 0 is shown as the unranked label instead of a number.
			if (playerRank == 0) {
				m_lbWorldRankCnt.gameObject.SetActive(false);
				m_lbSuffix.gameObject.SetActive(false);
				m_lbUnRanked.gameObject.SetActive(true);
			} else {
				m_lbWorldRankCnt.text = "#" + playerRank.ToString();
				m_lbWorldRankCnt.gameObject.SetActive(true);
				m_lbSuffix.gameObject.SetActive(true);
				m_lbUnRanked.gameObject.SetActive(false);
			}
			m_goWorldRanking.SetActive(true);
			
		} else {
			m_goWorldRanking.SetActive(false);
			// An error opens a COMMON_ERROR popup, and OnOkBtn re-enables clicks when it is
			// closed.
			ShowErrorResult(result, false);
		}
		
		if (StageManager.instance.isSpecialMission) {
			StartCoroutine(ShowSPMissionStage());	
		} else {
			StartCoroutine(ShowMissionStage());	
		}
	}
	
	/// <summary>
	/// isBack picks the popup type: BACK_TO_MAIN when true, COMMON_ERROR otherwise. Both use the
	/// same localized title and an error text holding the code.
	/// </summary>
	public void ShowErrorResult(int resultCode, bool isBack) {
		string popupTitle = Localization.Localize("ERROR_POPUP_TITLE");
		string popupDesc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
		
		if (isBack) {
			popupUIManager.OpenSinglePopup(popupTitle, popupDesc, Localization.Localize("OK"),(int)GameManager.POPUP.BACK_TO_MAIN);
		} else {
			popupUIManager.OpenSinglePopup(popupTitle, popupDesc, Localization.Localize("OK"),(int)GameManager.POPUP.COMMON_ERROR);
		}
	}
	
	
	/// <summary>
	/// Subscribes this screen to the shared back-key and popup button events; each += must be
	/// matched by RemovePopupDelegate or the handlers keep firing after the screen is gone.
	/// </summary>
	void AddPopupDelegate() {
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		popupUIManager.pushChoosePopupLeftBtn += OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += OnRightBtn;
		popupUIManager.pushPopupCloseBtn += OnCloseBtn;
	}
	
	void RemovePopupDelegate() {
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
		popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= OnRightBtn;
		popupUIManager.pushPopupCloseBtn -= OnCloseBtn;
	}
	
	/// <summary>
	/// Any single-button popup, such as an error or a reward notice, re-enables clicks when
	/// confirmed.
	/// </summary>
	public void OnOkBtn(int popupType) {
		// 예외처리 다이얼로그
		enableClick = true;
	}
	
	/// <summary>
	/// Every left button re-enables clicks; only the clan mission popup also leaves for mission
	/// select.
	/// </summary>
	public void OnLeftBtn(int popupType) {
		// 클랜미션 실패 -> 미션 선택화면
		enableClick = true;
		
		if (popupType == (int)GameManager.POPUP.CLAN_MISSION_FAIL) {
			if (StageManager.instance.isSpecialMission) {
				StartCoroutine(LoadUI("UIMission", "UISpecialMissionMain"));
			} else {
				StartCoroutine(LoadUI("UIMission", "Mission"));
			}
		}
		
	}
	
	/// <summary>
	/// The clan mission popup's right button opens the clan mission menu; the reset popup's right
	/// button sends the reset request.
	/// </summary>
	public void OnRightBtn(int popupType) {
		// 클랜미션 실패 -> 클랜미션으로
		enableClick = true;
		if (popupType == (int)GameManager.POPUP.CLAN_MISSION_FAIL) {
			GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MISSION;	
			GameManager.raceMode = GameManager.RaceMode.RACE_NONE;
			StartCoroutine(LoadUI("UIClanMission", "ClanMission"));
		} else if (popupType == (int)GameManager.POPUP.MUI_RESET_RACE) {
			// Clicks are blocked again while the reset request is pending.
			enableClick = false;
			StageManager.instance.RequestRaceReset(OnRaceReset);
		}
	}
	
	/// <summary>
	/// Closing the clan mission popup leaves for mission select, like its left button.
	/// </summary>
	public void OnCloseBtn(int popupType) {
		enableClick = true;
		if (popupType == (int)GameManager.POPUP.CLAN_MISSION_FAIL) {
			if (StageManager.instance.isSpecialMission) {
				StartCoroutine(LoadUI("UIMission", "UISpecialMissionMain"));
			} else {
				StartCoroutine(LoadUI("UIMission", "Mission"));
			}
		}
	}
	
	/// <summary>
	/// Called from a race item. It stores the item's race number, sets the race mode for the
	/// mission type and opens the garage.
	/// </summary>
	public void OnStartButtonClicked(GameObject target) {

		if (mIsOpenTutorial == true) {
			return;
		}

		if(enableClick == false) {
			return;
		}
		
		enableClick = false;
		
		MissionStageItemManager mgr = target.GetComponent<MissionStageItemManager>();
		// The race to play is passed to the next menu through StageManager.raceNo.
		StageManager.instance.raceNo = mgr.raceNo;
		
		if (StageManager.instance.isSpecialMission) {
			GameManager.raceMode = GameManager.RaceMode.RACE_SPECIAL_MISSION;
		} else {
			GameManager.raceMode = GameManager.RaceMode.RACE_MISSION;
		}
		GameManager.isGarageMode = false;
		StartCoroutine(LoadUI("UIDualGarage", "DualGarage"));
	}
	
	/// <summary>
	/// Used for every exit from this screen. It clears the animation flag so the list does not
	/// animate again when revisited, and it unsubscribes the handlers before the next menu loads.
	/// </summary>
	public IEnumerator LoadUI(string bundleName, string assetName) {

		if(GameManager.needMissionAnimation == true) {
			GameManager.needMissionAnimation = false;
		}
		
		RemovePopupDelegate();
		
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasMission, null, true));
	}

	/// <summary>
	/// Opens the world rank menu without unsubscribing the handlers and without clearing the
	/// animation flag, passing false as the last argument where LoadUI passes true.
	/// </summary>
	IEnumerator LoadWorldRank(string bundleName, string assetName) {
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasMission, null, false));
	}

	//SPM
	public void OnSPMBonusCloseClicked() {
		// The close button blocks clicks during its 0.2 second press effect and restores them
		// before showing the clear buttons.
		if (enableClick == false) return;
		enableClick = false;
		
		StartCoroutine(SPMCloseBtnEffect());
	}
	
	
	/// <summary>
	/// After closing the bonus popup, the stage clear buttons and any pending reward popups are
	/// shown.
	/// </summary>
	IEnumerator SPMCloseBtnEffect() {
		m_goSPMBonusClosePressed.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		m_goSPMBonusClosePressed.SetActive(false);
		
		enableClick = true;
		m_goSPMBonusPopup.SetActive(false);

		StageClearButtonActivate();
	}
	
	
	/// <summary>
	/// The OK button leaves enableClick as it is during its 0.1 second press effect.
	/// </summary>
	public void OnSPMBonusOKClicked() {
		if (enableClick == false) return;
		StartCoroutine(SPMBonusOkClickEffect());
	}
	IEnumerator SPMBonusOkClickEffect() {
		m_goSPMBonusOkPressed.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		m_goSPMBonusOkPressed.SetActive(false);
		
		m_goSPMBonusPopup.SetActive(false);

		StageClearButtonActivate();
	}
	
	/// <summary>
	/// Runs when the bonus open animation stops. It enables clicks and resets the bonus item type
	/// to 0, so a later reward count does not show the popup again.
	/// </summary>
	public void OnSPMBonusAnimationEnd() {
		enableClick = true;
		StageManager.instance.spMissionBonusItemType = 0;
		StageManager.instance.needSPMClearAnimation = true;
	}
	
	public void SuspendView() {
		// Hides this screen while another menu, such as the card purchase opened by BuyCarCard, is
		// on top.
		NGUITools.SetActive(gameObject , false);
	}
	
	public void ResumeView() {
		NGUITools.SetActive(gameObject , true);
		// Coming back re-enables clicks and recomputes the buy card button, since the player's
		// points may have changed.
		enableClick = true;

		game_gacha_info playerGacha = DataManager.instance.gachaTableDictionary[(short)GameManager.LocalGachaTable.PURCHASE_CARD];
		int cardConversionCnt = playerGacha.GetPropTable((int)game_gacha_info.KEYS.GACHA_COUPON_CONVERSION_KEY);
		
		// The number of cards is the player's points divided by the points per card, so 250 points
		// at 100 per card offers 2 cards; with fewer points than one card the button hides.
		if(cardConversionCnt <= PlayerDataManager.instance.GetPlayerGachaPoint()) {
			int cardAmt = PlayerDataManager.instance.GetPlayerGachaPoint() / cardConversionCnt;			
			this.labelEnableCoupon.text = string.Format(Localization.Localize("STAGE_RESULT_COUPONBUY"), cardAmt);
			NGUITools.SetActive(	btnBuyCard.gameObject , true);
		} else {
			NGUITools.SetActive(	btnBuyCard.gameObject , false);
		}
	}
	
	/// <summary>
	/// Opens the purchase menu over this screen; clicks stay blocked until ResumeView.
	/// </summary>
	public void BuyCarCard() {		
		if (enableClick == false) return;		
		enableClick = false;		
		StartCoroutine(SuspendUI());
	}
	
	IEnumerator SuspendUI() {
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI("UIGacha", "Gacha", gameObject, null, null, false));
	}
	
	/// <summary>
	/// Fills the stage clear panel after the last race of a stage. It sets the reward labels and
	/// layout from the rank change, then the rank animation, the per-track ranks and the diamonds,
	/// and records a newly unlocked stage. The coupon count starts later from
	/// StartCouponRewardCounting.
	/// </summary>
	void ShowStageClear() {
		// stage clear result
		labelEnableCoupon.text = string.Empty;

		// Party Track
		if (StageManager.instance.stageNo >= 1 && StageManager.instance.stageNo <= 10) {
			// Only stages 1 to 10 send an event; its id is the base plus stageNo - 1, so stage 3
			// sends 27078.
			PartytrackPlugIn.SendEvent((Party.PartytrackData.Activity)(27076 + (StageManager.instance.stageNo - 1)));	
		}

		NGUITools.SetActive(panelStageClear.gameObject , true);
		NGUITools.SetActive(m_goReawrdCoupon , true);
		NGUITools.SetActive(btnClose.gameObject , false);
		NGUITools.SetActive(btnBuyCard.gameObject , false);
		NGUITools.SetActive(m_goSimpleWorldRankInStageClear , false);
		// The coupon label starts at 0; the count raises it later.
		m_lbRewardCouponCnt.text = string.Format("{0:n0}" , 0);

		if (StageManager.instance.isSpecialMission) {
			int stageNo = (int)StageManager.instance.selectedSpecialMissionNo;
			player_mission_progress_info playerStageCurrent = StageManager.instance.specialMissionProgressTable.GetProgressTable()[(short)stageNo];
			// The track count is the size of the current progress table, so SetTrackRanking shows
			// one slot per race that has progress.
			mTrackCount = playerStageCurrent.GetRaceProgressTable().Count;
		} else {
			player_stage_current_table_info playerStageCurrent = StageManager.instance.player_stage_current_table;
			mTrackCount = playerStageCurrent.GetStageCurrentTable().Count;
		}

		int worldRank = StageManager.instance.playerStageWorldRankInfo.GetPlayerRank ();
		UILabel worldRankLabel = m_goSimpleWorldRankInStageClear.transform.Find ("Label_rank_value").GetComponent<UILabel>();
		// A world rank of 0 is shown with the unranked text.
		if (worldRank == 0) {
			worldRankLabel.text = Localization.Localize("LUI_BUTTON_UNRANKED");
		} else {
			worldRankLabel.text = "#" + (worldRank).ToString();
		}

		mStageAchieveNo = StageManager.instance.curStageRank;

		// Trophy and experience rewards are shown only for normal stages outside the tutorial,
		// other than stage 102; every other case takes the no-reward layout.
		if(DataManager.instance.tutorial == (int)GameManager.TUTORIAL.NONE && StageManager.instance.stageNo != 102 && StageManager.instance.isSpecialMission == false) {
			player_stage_table_info playerStageTable = StageManager.instance.player_stage_table;
			int stageClearState = playerStageTable.GetStageTable()[(short)StageManager.instance.stageNo].GetPropTable(358);
			int oldAchieveNo = StageManager.instance.oldStageRank;

			// A reward is shown when the new rank beats the stored one (lower is better, 1 is S)
			// or when property 358 of the stage reads 1.
			if(mStageAchieveNo < oldAchieveNo || stageClearState == 1) {
				int nextTrophyCnt = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_NEXT_TIME);
				// Trophy amounts add up: with NEXT_TIME 10, GOOD 20 and PERFECT 30, rank 3 earns
				// 10, rank 2 earns 30 and rank 1 earns 60.
				int goodTrophyCnt = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_GOOD) + nextTrophyCnt;
				int mightTrophyCnt = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_PERFECT) + goodTrophyCnt;
				// The BAD value becomes the experience for rank 4 and TRY_AGAIN the experience for
				// rank 5; those ranks get no trophies.
				int perfectTrophyCnt = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_BAD);
				int tryAgainTrophyCnt = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_TRY_AGAIN);

				int trophyCnt = 0;
				int expCnt = 0;
				switch(mStageAchieveNo) {
				case 1:	trophyCnt = mightTrophyCnt;	break;
				case 2:	trophyCnt = goodTrophyCnt;	break;
				case 3:	trophyCnt = nextTrophyCnt;	break;
				case 4:	trophyCnt = 0; expCnt = perfectTrophyCnt;	break;
				case 5:	trophyCnt = 0; expCnt = tryAgainTrophyCnt;	break;
				default:	trophyCnt = 0;	expCnt = 0;	break;			
				}

				// Only the difference is shown: going from rank 2 to rank 1 with the amounts above
				// gives 60 - 30 = 30. An old rank of 1, 4, 5 or 0 subtracts nothing.
				switch(oldAchieveNo) {
				case 1:	break;
				case 2:	trophyCnt -= goodTrophyCnt;	break;
				case 3:	trophyCnt -= nextTrophyCnt;	break;
				default:	break;			
				}

				// A positive trophy amount shows trophies beside the coupon; otherwise the
				// experience amount is shown, and both layouts move the coupon label to make room.
				if(trophyCnt > 0) {
					// 트로피만 표시
					m_lbRewardTrophyCnt.text = trophyCnt.ToString();
					m_lbRewardTrophyCnt.gameObject.SetActive(true);
					m_spRewardTrophy.gameObject.SetActive(true);
					m_lbRewardCouponCnt.transform.localPosition = new Vector3(10.0f, 0f, 0f);
					m_spRewardCoupon.transform.localPosition = new Vector3(-35f, 0f, 0f);
				} else {
					// 경험치 표시
					m_lbRewardTrophyCnt.gameObject.SetActive(false);
					m_spRewardTrophy.gameObject.SetActive(false);
					m_lbRewardExpCnt.text = expCnt.ToString();
					m_lbRewardExpCnt.gameObject.SetActive(true);
					m_spRewardExp.gameObject.SetActive(true);
					m_lbRewardExpCnt.transform.localPosition = new Vector3(160f, 0f, 0f);
					m_spRewardExp.transform.localPosition = new Vector3(114f, 0f, 0f);
					m_lbRewardCouponCnt.transform.localPosition = new Vector3(-5.0f, 0f, 0f);
					m_spRewardCoupon.transform.localPosition = new Vector3(-50f, 0f, 0f);
				}
			} else {
				// 보상없음/
				m_lbRewardTrophyCnt.gameObject.SetActive(false);
				// With no reward, only the coupon remains and is moved toward the centre.
				m_spRewardTrophy.gameObject.SetActive(false);
				m_lbRewardExpCnt.gameObject.SetActive(false);
				m_spRewardExp.gameObject.SetActive(false);
				m_lbRewardCouponCnt.transform.localPosition = new Vector3(60f, 0f, 0f);
				m_spRewardCoupon.transform.localPosition = new Vector3(10f, 0f, 0f);
			}
		} else {
			// 보상없음
			m_lbRewardTrophyCnt.gameObject.SetActive(false);
			m_spRewardTrophy.gameObject.SetActive(false);
			m_lbRewardExpCnt.gameObject.SetActive(false);
			m_spRewardExp.gameObject.SetActive(false);			
			m_lbRewardCouponCnt.transform.localPosition = new Vector3(60f, 0f, 0f);
			m_spRewardCoupon.transform.localPosition = new Vector3(10f, 0f, 0f);
		}

		// achieve no / [A], BCD / S
		SetStageAchieveRank();
		
		// track	
		SetTrackRanking();
		
		// diamonds
		SetDiamond();

		// A new stage number other than 101 or 102 in a normal mission unlocks the following stage
		// when the table has it: a value of 5 sets newStageNo to 6 if stage 6 exists.
		short nextStageNo = (short)StageManager.instance.player_stage_current_table.GetPropTable((int)player_stage_current_info.KEYS.NEW_STAGE_NO_KEY);
		if(nextStageNo != 101 && nextStageNo != 102 && StageManager.instance.isSpecialMission == false) {
			//다음스테이지가 해금됨
			if (StageManager.instance.stage_table.GetStageTable().ContainsKey((short)(nextStageNo+1))) {
				StageManager.instance.newStageNo = (short)(nextStageNo+1);
			}
		}
	}
	
	/// <summary>
	/// Rank 1 plays the S animation, rank 2 the A animation, and ranks 3 to 5 share one animation
	/// whose sprite is picked by rank. Any other value leaves the three animations as they were.
	/// </summary>
	void SetStageAchieveRank() {
		switch (mStageAchieveNo) {
		case 1 :		// S
			m_goClearRankAni_S.SetActive(true);
			m_goClearRankAni_BCD.SetActive(false);
			m_goClearRankAni_A.SetActive(false);
			break;
			
		case 2 :		// [A]
			m_goClearRankAni_S.SetActive(false);
			m_goClearRankAni_BCD.SetActive(false);
			m_goClearRankAni_A.SetActive(true);
			break;
			
		case 3 :		// B
		case 4 :		// C
		case 5 :		// D
			m_goClearRankAni_S.SetActive(false);
			m_goClearRankAni_BCD.SetActive(true);
			m_goClearRankAni_A.SetActive(false);
			m_spBCD.spriteName = "ms_rank_" + (mStageAchieveNo - 1).ToString();
			break;
		}
	}

	/// <summary>
	/// Fills four track slots. Slots below mTrackCount read the race entry keyed i + 1, so the
	/// table must hold keys 1 to mTrackCount; the remaining slots are hidden.
	/// </summary>
	void SetTrackRanking() {
		int trackAchieveNo = 0;
		for (int i=0; i<4; i++) {
			if(i < mTrackCount) {

				if (StageManager.instance.isSpecialMission) {
					int missionNo = (int)StageManager.instance.selectedSpecialMissionNo;
					player_mission_progress_info playerStageCurrent = StageManager.instance.specialMissionProgressTable.GetProgressTable()[(short)missionNo];
					trackAchieveNo = playerStageCurrent.GetRaceProgressTable()[(short)(i+1)].GetPropTable((int)player_mission_progress_race_info.KEYS.SPECIAL_PROGRESS_RACE_ACHIEVE_NO_KEY);
				} else {
					player_stage_current_table_info playerStageCurrent = StageManager.instance.player_stage_current_table;
					trackAchieveNo = playerStageCurrent.GetStageCurrentTable()[(short)(i+1)].GetPropTable((int)player_stage_current_info.KEYS.STAGE_ACHIEVE_NO_KEY);
				}
				
				NGUITools.SetActive(uiTrackRankResult[i].gameObject , true);
				
				UISprite spRank = uiTrackRankResult[i].gameObject.transform.Find("Result").Find("Rank").GetComponent<UISprite>();
				// Same sprite rule as the best rank: race rank 2 shows "ms_rank_1".
				spRank.spriteName = "ms_rank_" + (trackAchieveNo - 1).ToString();
			} else {
				NGUITools.SetActive(uiTrackRankResult[i].gameObject , false);
			}
		}
	}

	/// <summary>
	/// Diamond j is lit when j &lt;= 5 - rank: rank 1 lights all five, rank 3 lights three, rank 5
	/// lights one.
	/// </summary>
	void SetDiamond() {
		for(int j=0; j<5; j++) {
			if (j <= 5 - mStageAchieveNo) {
				m_goStageClearDiamonds[j].SetActive(true);
			} else {
				m_goStageClearDiamonds[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Starts the coupon count shown after the clear animation. It stops the clear animation
	/// component, runs the count, and plays the loop sound while there is something to count.
	/// </summary>
	public void StartCouponRewardCounting() {
		m_aniStageComplete.enabled = false;

		// The count runs from curRewardCount up to this amount.
		totalRewardCount = StageManager.instance.playerMissionStageClearRewardCouponDiff;
		NGUITools.SetActive(m_goReawrdCoupon , true);

		isRewardEffect = true;
		ShowRewardGage();

		if (totalRewardCount != 0) {
			// The loop sound repeats every 0.125 seconds until RewardGageComplete cancels it; a
			// zero reward plays no sound.
			InvokeRepeating("PlayCouponGageSound", 0, 0.125f);
		}
	}

	private void PlayCouponGageSound() {
		UISoundEffectPlayer.PlayClip(EffectName.COUPON_LOOP);
	}

	/// <summary>
	/// Jumps the count to its end; it acts only while a count runs, so a later tap does nothing.
	/// </summary>
	public void SkipRewardGage() {
		if (isRewardEffect == true) {
			isRewardEffect = false;
			curRewardCount = totalRewardCount;
			RewardGageComplete();
		}
	}

	/// <summary>
	/// Raises the label by one every 0.01 seconds through Invoke. The label shows the value before
	/// the increment, and the final value is written by RewardGageComplete, so a reward of 3 shows
	/// 0, 1, 2 and then 3.
	/// </summary>
	void ShowRewardGage() {
		if (curRewardCount < totalRewardCount) {
			m_lbRewardCouponCnt.text = string.Format("{0:n0}", curRewardCount);
			curRewardCount++;
			Invoke("ShowRewardGage", 0.01f);
		} else {
			isRewardEffect = false;
			RewardGageComplete();
		}
	}

	/// <summary>
	/// Ends the count and picks what follows. In the first-race tutorial only the close button
	/// appears. On stage 102 the last tutorial comments start. Otherwise a special mission bonus
	/// popup or the normal clear buttons follow.
	/// </summary>
	void RewardGageComplete() {
		// for tutorial
		if (DataManager.instance.tutorial != (int)GameManager.TUTORIAL.MISSION_FIRST_RACE) {
			CancelInvoke("ShowRewardGage");
		}
		CancelInvoke("PlayCouponGageSound");
		UISoundEffectPlayer.StopClip(EffectName.COUPON_LOOP);
		
		// Writes the final amount whether the count ended on its own or was skipped.
		m_lbRewardCouponCnt.text = string.Format("{0:n0}", totalRewardCount);

		if (DataManager.instance.tutorial == (int)GameManager.TUTORIAL.MISSION_FIRST_RACE) {
			enableClick = true;
			PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_TUTORIAL_A_COMPLETE); // 파티 추적 미션 튜토리얼 완료
			
			this.labelEnableCoupon.text = string.Empty;
			NGUITools.SetActive(	btnClose.gameObject , true);
			NGUITools.SetActive(	btnBuyCard.gameObject , false);
		} else if ((StageManager.instance.isSpecialMission == false) && (StageManager.instance.stageNo == 102)) {
			mIsOpenTutorial = true;
			PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_TUTORIAL_B_COMPLETE); // 파티 추적 미션 튜토리얼 완료

			NGUITools.SetActive(panelTutorial.gameObject , true);
			
			foreach(GameObject go in tutorialObject) {
				NGUITools.SetActive(go , false);
			}
			
			mIsTutorialEnableKey = false;
			mIsTutorialComplete = true;
			
			// The tutorial restarts from STEP11, whose skip advances the index to the following
			// step and shows a touch sheet.
			GameManager.tutorialIndex = (int)GameManager.TUTORIAL_MISSION_03.STEP11;
			ShowTutorialComment();
		} else {
		
			// The bonus item type decides the popup text and goods sprite; an unknown type,
			// including 0, goes straight to the clear buttons.
			if (StageManager.instance.isSpecialMission) {
				switch(StageManager.instance.spMissionBonusItemType) {
				case (int)game_coupon_pack_product_info.ITEM_TYPE.COUPON :                // COUPON
			        StartCoroutine(StartSPMOpenAnimation("MSG_DESC_COUPON", "goods_03"));
					break;
				case (int)game_coupon_pack_product_info.ITEM_TYPE.CLOVER :                // CLOVER
			        StartCoroutine(StartSPMOpenAnimation("MSG_DESC_CLOVER", "goods_01"));
					break;
				case (int)game_coupon_pack_product_info.ITEM_TYPE.TROPHY :                // TROPHY
			        StartCoroutine(StartSPMOpenAnimation("MSG_DESC_TROPHY", "goods_02"));
					break;
				default :
					enableClick = true;
					StageClearButtonActivate();
					break;
				}			
			} else {
				enableClick=true;
				StageClearButtonActivate();
			}
		}
	}

	/// <summary>
	/// Opens one popup for a car reward and one for a card reward if either is present, then clears
	/// each so it is not shown again. Clicks stay blocked until the popup is confirmed.
	/// </summary>
	void ShowStageRewardPopup() {
		bool isCarPartyReward = (StageManager.instance.stageCarReward != null && StageManager.instance.stageCarReward.GetCarTable().Count > 0);
		bool isCardReward = (StageManager.instance.stageCardReward != null && StageManager.instance.stageCardReward.GetCardTable().Count > 0);

		if (isCarPartyReward) {
			enableClick=false;
			String popupDesc = string.Empty;
			// Each pass overwrites popupDesc, so with several cars the popup names the last one in
			// table order.
			foreach(KeyValuePair<short, player_car_info> pair in StageManager.instance.stageCarReward.GetCarTable()) {
				string carName = Localization.Localize(GarageDataManager.GetCarName(pair.Key));
				string carGrade = GarageDataManager.GetCarGrade(pair.Key).ToString();
				string stageNo = StageManager.instance.stageNo.ToString();
				popupDesc = string.Format(Localization.Localize("MUI_SPECIAL_CAR_REWARD_AFTER2"), stageNo, carGrade, carName);
			}
			StageManager.instance.stageCarReward = null;
			popupUIManager.OpenSinglePopup(Localization.Localize("MUI_SPECIAL_REWARD"), popupDesc, Localization.Localize("OK"), (int)GameManager.POPUP.MUI_CAR_REWARD);
		}

		// When both rewards exist, both popups are opened one after the other through the popup
		// manager.
		if (isCardReward) {
			enableClick=false;
			String popupDesc = string.Empty;
			foreach(KeyValuePair<short, player_card_info> pair in StageManager.instance.stageCardReward.GetCardTable()) {
				//카드가 유효한 카드인지 체크
				if(GarageDataManager.instance.IsValidCarCard(pair.Key)) {
					string carName = GarageDataManager.GetCardName(pair.Key);
					string carGrade = GarageDataManager.GetCarGrade(pair.Key).ToString();
					string stageNo = StageManager.instance.stageNo.ToString();
					popupDesc = string.Format(Localization.Localize("MUI_SPECIAL_CAR_REWARD_AFTER"), stageNo, carGrade, carName);
				}
			}
			StageManager.instance.stageCardReward = null;
			popupUIManager.OpenSinglePopup(Localization.Localize("MUI_SPECIAL_REWARD"), popupDesc, Localization.Localize("OK"), (int)GameManager.POPUP.MUI_CAR_REWARD);
		}
	}

	/// <summary>
	/// Shows the clear buttons after the reward flow: first any reward popups, then the close
	/// button and world rank, and the buy card button only when the player has points for at least
	/// one card.
	/// </summary>
	void StageClearButtonActivate() {
		ShowStageRewardPopup();

		game_gacha_info playerGacha = DataManager.instance.gachaTableDictionary[(short)GameManager.LocalGachaTable.PURCHASE_CARD];
		int cardConversionCnt = playerGacha.GetPropTable((int)game_gacha_info.KEYS.GACHA_COUPON_CONVERSION_KEY);
		
		NGUITools.SetActive(	btnClose.gameObject, true);
		NGUITools.SetActive(	m_goSimpleWorldRankInStageClear, true);
		if(cardConversionCnt <= PlayerDataManager.instance.GetPlayerGachaPoint()) {
			int cardAmt = PlayerDataManager.instance.GetPlayerGachaPoint() / cardConversionCnt;			
			this.labelEnableCoupon.text = string.Format(Localization.Localize("STAGE_RESULT_COUPONBUY"), cardAmt);
			NGUITools.SetActive(	btnBuyCard.gameObject , true);
		} else {
			NGUITools.SetActive(	btnBuyCard.gameObject , false);
		}
	}

	/// <summary>
	/// After a 0.7 second pause, fills the bonus popup with the localized amount text and the goods
	/// sprite, then plays the open animation. Clicks are enabled again only by
	/// OnSPMBonusAnimationEnd.
	/// </summary>
	IEnumerator StartSPMOpenAnimation(string popupDesc, string spriteName) {
		enableClick = false;
		yield return new WaitForSeconds(0.7f);
		
		string goods = string.Empty;
		goods = string.Format(Localization.Localize(popupDesc), StageManager.instance.spMissionBonusItemCount);
		m_lbSPMBonusDesc.text = string.Format(Localization.Localize("SUI_REWARD_POPUP_DESC"), goods);
		m_spSPMBonusGoods.spriteName = spriteName;
		
		m_goSPMBonusPopup.SetActive(true);
		// The end handler is added on each call, so each bonus popup shown on this screen adds one
		// more subscription.
		m_aniSPMOpenAniHandler.onStopAnimation += OnSPMBonusAnimationEnd;
		m_aniSPMOpenAniHandler.Play();
	}
	
	/// <summary>
	/// Closes the stage clear result and leaves. The current progress is cleared first so the list
	/// does not show the finished run again, and a clan mission is requested when a clan mission
	/// key is set.
	/// </summary>
	public void CloseStageRanking() {
		if (enableClick == false) {
			return;
		}
		
		enableClick=false;

		if (StageManager.instance.isSpecialMission) {
			int missionNo = (int)StageManager.instance.selectedSpecialMissionNo;
			StageManager.instance.specialMissionProgressTable.GetProgressTable()[(short)missionNo].GetRaceProgressTable().Clear();
		} else {
			StageManager.instance.player_stage_current_table.GetStageCurrentTable().Clear();
		}

		// With a clan mission key, the menu change waits for OnMakeClanMission instead of
		// happening here.
		if (StageManager.instance.clanMissionKey > 0) {
			StageManager.instance.RequestMakeClanMission(OnMakeClanMission);
		} else {
			if (StageManager.instance.isSpecialMission) {
				StartCoroutine(LoadUI("UIMission", "UISpecialMissionMain"));
			} else {
				StartCoroutine(LoadUI("UIMission", "Mission"));
			}
		}
	}

	/// <summary>
	/// A successful request with a clan mission number asks whether to start it; without a number
	/// the player goes back to mission select. A failed result does nothing here.
	/// </summary>
	void OnMakeClanMission(int result) {
		if (result == Common.ErrorCode.SUCCESS) {
			if (StageManager.instance.clanMissionNo > 0) {
				UISoundEffectPlayer.PlayClip(EffectName.CLAN_MISSION);
				enableClick=false;
				popupUIManager.OpenChoosePopup(Localization.Localize("COMISSION_TITLE"), Localization.Localize("COMISSION_POPUP_STARTMISSION"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)GameManager.POPUP.CLAN_MISSION_FAIL);
			}else {
				if (StageManager.instance.isSpecialMission) {
					StartCoroutine(LoadUI("UIMission", "UISpecialMissionMain"));
				} else {
					StartCoroutine(LoadUI("UIMission", "Mission"));
				}
			}
		}
	}
	
	/// <summary>
	/// Fills and opens the clear info panel with the total trophies, the coupon amount per rank
	/// and, for special missions, the track checklist. Normal stages also mark which rank trophies
	/// the best rank has already earned.
	/// </summary>
	public void OnStageClearInfoClicked() {
		if (enableClick == false) {
			return;
		}
		
		int trophyCnt = 0;
		int trackCnt = 0;
		
		if (StageManager.instance.isSpecialMission) {
			game_mission_info gameMissionInfo = null;
			int missionNo = StageManager.instance.selectedSpecialMissionNo;
			StageManager.instance.specialMissionTable.GetMissionTable().TryGetValue((short)missionNo, out gameMissionInfo);
			// The special mission entry is read without a null check, so the selected mission must
			// exist in the mission table.
			trophyCnt = gameMissionInfo.GetPropTable((int)game_mission_info.KEYS.MISSION_SPECIAL_REWARD_TROPHY_KEY);
			
			int trackSPMCnt = gameMissionInfo.GetPropTable((int)game_mission_info.KEYS.SPECIAL_TRACK_COUNT_KEY);
			
			player_mission_progress_info missionProgress = new player_mission_progress_info();
			StageManager.instance.specialMissionProgressTable.GetProgressTable((short)missionNo, out missionProgress);
			
			int completedTrack = 0;
			if (missionProgress != null) {
				// Without a progress entry the completed count stays 0 and no track is checked.
				completedTrack = missionProgress.GetPropTable((int)player_mission_progress_info.KEYS.SPECIAL_PROGRESS_RACE_COMPLETE_COUNT_KEY);
			}
			
			for(int i=0; i<m_goCITrophySPMList.Length; i++) {
				if (i + 1 <= trackSPMCnt) {
					m_goCITrophySPMList[i].SetActive(true);
					if (i + 1 <= completedTrack) {
						m_goCITrophySPMList[i].transform.Find("Sprite_check").gameObject.SetActive(true);
					} else {
						m_goCITrophySPMList[i].transform.Find("Sprite_check").gameObject.SetActive(false);
					}
				} else {
					m_goCITrophySPMList[i].SetActive(false);
				}
			}
			
			m_goCITrophySPM.SetActive(true);
		} else {
			game_stage_info gameStageInfo = null;
			int stageNo = StageManager.instance.stageNo;
			StageManager.instance.stage_table.GetStageTable().TryGetValue((short)stageNo, out gameStageInfo);
			trophyCnt = gameStageInfo.GetPropTable((int)game_stage_info.KEYS.TOTAL_TROPHY_KEY);
	
			player_stage_info playerStageInfo = null;
			StageManager.instance.player_stage_table.GetStageTable().TryGetValue((short)stageNo, out playerStageInfo);
			if (playerStageInfo != null) {
				// trackCnt holds the stored best rank (1 for S, 0 for none), not a track count; it
				// is passed on minus one.
				trackCnt = playerStageInfo.GetPropTable((int)player_stage_info.KEYS.STAGE_ACHIEVE_NO_KEY);
			}
			
			m_goCITrophySPM.SetActive(false);
			
			m_goCIRewardList[0].transform.localPosition = new Vector3(0, 150, 0);
			m_goCITrophyList[0].transform.localPosition = new Vector3(180, 150, 0);
			
			m_goCIRewardList[1].transform.localPosition = new Vector3(0, 90, 0);
			m_goCITrophyList[1].transform.localPosition = new Vector3(180, 90, 0);
			
			m_goCIRewardList[2].transform.localPosition = new Vector3(0, 30, 0);
			m_goCITrophyList[2].transform.localPosition = new Vector3(180, 30, 0);
			
			m_goCIRewardList[3].transform.localPosition = new Vector3(0, -30, 0);
			m_goCITrophyList[3].transform.localPosition = new Vector3(180, -30, 0);
			
			m_goCIRewardList[4].transform.localPosition = new Vector3(0, -90, 0);
			m_goCITrophyList[4].transform.localPosition = new Vector3(180, -90, 0);
		}
		
		// Coupons per row: a tenth of the trophies is rounded to the nearest ten (remainders 5 to
		// 9 go up) and added once per rank step. With 230 trophies, 23 becomes 20, so the rows
		// read 310, 290, 270, 250 and 230.
		for(int i=0; i<5; i++) {
			int couponMove = (int)(trophyCnt * 0.1f);
			couponMove += (((couponMove % 10) < 5) ? -(couponMove % 10) : (10 - (couponMove % 10)));
			int couponCnt = trophyCnt + couponMove * ((5) - (i + 1));
			m_lbCICouponCnt[i].text = couponCnt.ToString();
		}
		
		// Best rank 1 becomes case 0 and marks every trophy as received; no stored rank becomes -1
		// and takes the default case.
		ShowClearInfoTrophyCnt(trackCnt - 1);
		
		m_goPanelClearInfo.SetActive(true);
	}
	
	/// <summary>
	/// Shows one rank trophy row with its config amount, hiding it when the amount is 0. A received
	/// row is faded to 0.4 alpha and checked.
	/// </summary>
	void SetClearInfoTrophyState(int target, bool isReceived) {
		int value = 0;
		switch(target) {
		case 0: value = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_PERFECT);	break;
		case 1: value = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_GOOD);	break;
		case 2: value = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_NEXT_TIME);	break;
		case 3: value = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_BAD);	break;
		case 4: value = DataManager.instance.gameConfigInfo.GetPropTable((int)game_config_info.KEYS.STAGE_ACHIEVE_TRY_AGAIN);	break;
		default:	value = 0; break;
		}
		
		if(value == 0) {
			m_goCITrophyList[target].SetActive(false);
		} else {
			m_goCITrophyList[target].SetActive(true);
			m_goCITrophyList[target].transform.Find("Label_trophy").GetComponent<UILabel>().text = value.ToString();
			
			if(isReceived) {
				m_goCITrophyList[target].transform.Find("Sprite_trophy").GetComponent<UISprite>().alpha = 0.4f;
				m_goCITrophyList[target].transform.Find("Label_trophy").GetComponent<UILabel>().alpha = 0.4f;
				m_goCITrophyList[target].transform.Find("Sprite_check").gameObject.SetActive(true);
			} else {
				m_goCITrophyList[target].transform.Find("Sprite_check").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// For a normal stage, marks as received the trophies of the best rank and every lower rank, as
	/// trophies for ranks below the best are earned as well; special missions hide all rows.
	/// </summary>
	void ShowClearInfoTrophyCnt(int achieveNo) {
		if (StageManager.instance.isSpecialMission) {
			foreach(GameObject trophy in m_goCITrophyList) {
				trophy.SetActive(false);
			}
		} else {
			switch(achieveNo) {
			case 0:	        //S
				SetClearInfoTrophyState(0, true);
				SetClearInfoTrophyState(1, true);
				SetClearInfoTrophyState(2, true);
				SetClearInfoTrophyState(3, true);
				SetClearInfoTrophyState(4, true);
				break;
			case 1:     //[A]	
				SetClearInfoTrophyState(0, false);
				SetClearInfoTrophyState(1, true);
				SetClearInfoTrophyState(2, true);
				SetClearInfoTrophyState(3, true);
				SetClearInfoTrophyState(4, true);
				break;
			case 2:     //B
				SetClearInfoTrophyState(0, false);
				SetClearInfoTrophyState(1, false);
				SetClearInfoTrophyState(2, true);
				SetClearInfoTrophyState(3, true);
				SetClearInfoTrophyState(4, true);
				break;
			case 3:     //C
				SetClearInfoTrophyState(0, false);
				SetClearInfoTrophyState(1, false);
				SetClearInfoTrophyState(2, false);
				SetClearInfoTrophyState(3, true);
				SetClearInfoTrophyState(4, true);
				break;
			case 4:     //D
				SetClearInfoTrophyState(0, false);
				SetClearInfoTrophyState(1, false);
				SetClearInfoTrophyState(2, false);
				SetClearInfoTrophyState(3, false);
				SetClearInfoTrophyState(4, true);
				break;
			// With no rank stored, rows 0 to 2 are set as not received, while rows 3 and 4 are
			// left as they were.
			default:
				SetClearInfoTrophyState(0, false);      
				SetClearInfoTrophyState(1, false);
				SetClearInfoTrophyState(2, false);
				break;
			}
		}
	}
	
	public void OnStageClearInfoCloseClicked() {
		m_goPanelClearInfo.SetActive(false);
	}
	
	/// <summary>
	/// Asks before resetting the race progress; OnRightBtn sends the request when the player
	/// confirms.
	/// </summary>
	public void OnRaceResetClicked() {
		if (enableClick == false) {
			return;
		}
		enableClick = false;
		popupUIManager.OpenChoosePopup(Localization.Localize("TITLE_MISSION"), Localization.Localize("MUI_RESET_RACE"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)GameManager.POPUP.MUI_RESET_RACE);
	}
	
	/// <summary>
	/// After a successful reset this screen is loaded again through LoadUI, so the list is rebuilt
	/// from the new progress. On failure nothing happens here and clicks stay blocked.
	/// </summary>
	public void OnRaceReset(int result) {
		if (result == Common.ErrorCode.SUCCESS) {
			StartCoroutine(LoadUI("UIMission", "MissionStage"));
		}
		else {
			return;
		}
	}

}
