/*
 * Drives the main lobby screen: it loads the main atlas texture, wires popup, shop, back-key and
 * friend events, and requests the league rank summary. It then polls the server for lobby events,
 * and that answer feeds the pack banners, the daily attendance board, the review popup, the
 * challenge cup button and the clan timeline. One enableClick flag gates most input: each click
 * handler clears it, and a popup, shop or request callback reopens it, so any path that closes it
 * must lead to one that reopens it. Most buttons end in LoadUI, which loads the next menu and then
 * unhooks the delegates that AddPopupDelegate registered. The league area animates rank cars and
 * indicators from the rank table, rotates operator tooltips through a fixed state cycle, and a
 * tutorial path steps GameManager.tutorialIndex through 101, 105 and 106.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Party;
using WrtSoundEffect;
using tellalix.protocol;

public class UIMain : MonoBehaviour
{
	/// <summary>
	/// Static, so it is taken from the Panel-Shop object only while null and is then shared by
	/// every UIMain instance.
	/// </summary>
	private static ShopUIManager shopUIManager;                           //!< 상점 UI매니저
	private GameObject goCamera;
	public GameObject m_goMissionButton; //!< 미션 버튼

	public GameObject goLeagueButton; //!< 리그 버튼
	public GameObject m_goLeagueLockButton; //!< 리그 잠금 버튼

	public GameObject goChallengeCup; //!< 챌린지컵 버튼
	public GameObject m_goChallengeCupLockButton; //!< 챌린지컵 버튼

	public GameObject m_goClanButton; //!< 클랜 버튼
	public GameObject m_goClanButtonLock; //!< 클랜 버튼
	public GameObject m_goBlueTooth; //!< 블루투스 버튼
	public GameObject m_goBoardBtnBadge; //!< 게시판 배지

	public GameObject m_goGoogleLoginButton; //!< 구글 로그인 버튼
	public GameObject m_goAppleLoginButton; //!< 애플 로그인 버튼
	public GameObject m_goMoreButtonGroup; //!< 그 외 버튼들
	public GameObject m_goFriendButton; //!< 친구 버튼
	public GameObject m_goCollectionButton; //!< 컬렉션 버튼
	public GameObject m_goSubCollectionButton; //!< 서브 컬렉션 버튼
	public GameObject m_goPracticeButton; //!< 연습 버튼
	public GameObject m_goEventButton; //!< 이벤트 버튼
	public Transform m_trMoreGroupBg; //!< S모아보기 배경

	public GameObject m_plDailyQuest; //!< 일일 퀘스트 패널
	public GameObject m_goRemainTime; //!< 남은 시간Ui오브젝트
	public SendClockManager m_scmSandClock; //!< 모래시계 숫자 출력 entity
	public UILabel m_lbQuestTitle; //!< 퀘스트 타이틀텍스트
	public UILabel m_lbQuestReward; //!< 퀘스트 보상설명텍스트
	public UILabel m_lbQuestInfo; //!< 퀘스트 목표텍스트
	public UILabel m_lbQuestRemainHour; //!< 남은 시간
	public UILabel m_lbQuestRemainMin; //!< 남은 시간Min
	public UILabel m_lbQuestOkButton; //!< 출석체크 아이템수
	public GameObject m_goDailyQuestMainButton;
	public UISprite m_spMessageBadge; //!< 새소식 펫워커 스프라이트
	public UILabel m_lbMessageBadgeCnt; //!< 새소식 펫워커 갯수
	public UISprite m_spAchieveBadge; //!< 업적달성 펫워커 스프라이트

	public GameObject goCarList; //!< 순위 나열 차 그룹
	public GameObject goRankIndicatorList; //!< 순위 Indicator 그룹
	/// <summary>
	/// CarTween fills this with the FG sprite objects of indicators 1 to 6, and StartShowRankNumber
	/// reads those slots; index 0 is never written.
	/// </summary>
	private GameObject[] goRankNumList = new GameObject[7]; //!< 순위 숫자 목록

	public UIAtlas atlasMain; //!< 아틀라스

	public UILabel labelPlayerLv; //!< 레벨
	public UISlider sliderPlayerExp; //!< 경험치
	public UILabel labelPlayerGem; //!< 젬
	public UILabel labelPlayerCoin; //!< 코인
	public UILabel labelPlayerName; //!< 닉네임

	public UILabel labelFriends; //!< 친구
	public UILabel labelParts; //!< 파츠
	public UILabel labelMessage; //!< 메시지
	public UILabel labelOption; //!< 옵션

	public UILabel labelGarage; //!< 차고

	public GameObject m_goLeagueCloseAni; //!< 리그 문닫힘 애니메이션

	public GameObject m_goOperator_dalvotix; //!< 정비사 1
	public GameObject m_goOperator_cylarix; //!< 정비사 2
	public GameObject goOperatorToolTip; //!< 정비사 툴팁
	public UILabel labelToolTip; //!< 정비사 툴팁 텍스트

	/// <summary>
	/// Input gate shared by most handlers: false blocks clicks and the back key until polling or a
	/// popup, shop or request callback sets it true again.
	/// </summary>
	private bool enableClick = false;
	private PopupUIManager popupUIManager;

	// 출석 체크
	public GameObject m_goPanelDailyReward; //!< 출첵 보상 페널
	public GameObject m_goDayRewardInfoItem; //!< 출첵 보상 각 날짜 보상 아이템
	public GameObject m_goDailyRewardBg;
	public UILabel m_lbDailyRewardTitle; //!< 출첵 제목

	// 출첵 팝업
	public GameObject m_goDailyRewardPopup; //!< 출첵 결과 팝업
	public UILabel m_lbDailyRewardPopupTitle; //!< 출첵 결과 타이틀
	public UILabel m_lbDailyRewardPopupDesc; //!< 출첵 결과 상세설명

	/// <summary>
	/// Static cache of DataManager.instance.playerManager, assigned in InitInstance only while
	/// null.
	/// </summary>
	private static PlayerDataManager playerMgrInstance = null;

	/// <summary>
	/// Local positions for the attendance board, 4 rows of 7 days, recomputed by InitDailyReward on
	/// each call.
	/// </summary>
	private Vector3[,] m_vecDailyItemPosition = new Vector3[4, 7];
	/// <summary>
	/// Reward per day, built from the polling answer only when a daily reward is due outside the
	/// tutorial.
	/// </summary>
	private game_daily_reward_table_info m_dailyRewardTable = null;
	private game_daily_mission_info m_dailyQuestInfo = null; // 일일 미션

	/// <summary>
	/// Stamp of the current day on the attendance board, prepared hidden by InitDailyReward and
	/// revealed by ShowDailyRewardStampAndPopup.
	/// </summary>
	private GameObject m_goDailyRewardStamp = null; // 현대날짜 스탬프
	/// <summary>
	/// Set from the clan acquire count in the polling answer; ClanButtonEffect opens the clanner
	/// view for 0 or more and the non-clanner view for the initial -1 or any other negative value.
	/// </summary>
	private int max_clan_mission_no = -1;
	/// <summary>
	/// Clan number from polling; InitClanTime treats 0 as no clan and starts a timeline session for
	/// a positive value.
	/// </summary>
	private int mClanNo = 0;
	private int mClanNewbieCount = 0;
	// 일일 미션 체크용
	private int m_daily_mission_count = -1;
	/// <summary>
	/// Together with m_daily_mission_count this is -1 until polling, which resets both to 0 before
	/// parsing; with a full count, a reward value of 0 means claimable and 1 means already claimed.
	/// </summary>
	private int m_daily_mission_reward = -1;

	// 튜토리얼
	public UIPanel panelTutorial;
	public GameObject[] tutorialCharacter;
	public GameObject[] tutorialObject;
	public UISprite tutorialBackground;
	public UILabel labelTutorial;
	public UITexture operatorIcon;

	// 이벤트 코드
	public UIPanel m_plEventCodePopup;
	public UIInput m_ipCodeInput_1;
	public UIInput m_ipCodeInput_2;
	public UIInput m_ipCodeInput_3;
	public UIInput m_ipCodeInput_4;
	public UILabel m_lbEventDesc;

	// 평가 팝업
	public GameObject m_goEvaluationPopup;
	public GameObject m_goEvalAppleOkButton;
	public GameObject m_goEvalGoogleOkButton;

	public Transform trEveryplay;

	/// <summary>
	/// Localized text of the current tutorial step, written to labelTutorial by LoadString or at
	/// once by SkipTutorialComment.
	/// </summary>
	private string fullComment = string.Empty;
	/// <summary>
	/// True while an intro or fade effect runs; it makes ShowTutorialComment, SkipTutorialComment
	/// and TutorialCommentComplete return early.
	/// </summary>
	private bool mIsTutorialEffect;
	/// <summary>
	/// mIsTutorialSkip marks that the step's full text is already shown, so the next tap moves on;
	/// mIsTutorialComplete permits the next step to start.
	/// </summary>
	private bool mIsTutorialSkip;
	private bool mIsTutorialComplete;

	/// <summary>
	/// Set by polling when an unlocked cup reports new content; InitChallengeStatus then shows the
	/// cup badge.
	/// </summary>
	private bool m_needCupNewBadge;

	// 패키지
	private int packType;
	/// <summary>
	/// Read from polling together with packType, which picks the banner (1 starter with countdown,
	/// 2 monthly, 3 monthly with remaining-day label) at packItemObject index packType - 1; this
	/// value is the day count shown for type 3 and passed to the monthly info popup.
	/// </summary>
	private int packRemainTime;
	private int packExpiredTime;
	/// <summary>
	/// Set by the pack buy methods so ShopBuyCompleted re-polls the server instead of only
	/// refreshing the money labels.
	/// </summary>
	private bool mIsBuyPack;
	public GameObject[] packItemObject;
	/// <summary>
	/// Countdown on the starter pack banner, kept so its closeTimeEvent can be unhooked before it
	/// is replaced or this menu is torn down.
	/// </summary>
	private RemainTimeClockManager mRemainSandClock;

	private GameOptionsUIManager gameOptionUIManager;

	/// <summary>
	/// Hides the recording control when BundleData disables recording or Everyplay reports that
	/// recording is unsupported.
	/// </summary>
	void Awake()
	{
		if (BundleData.recordEnable == false)
		{
			trEveryplay.gameObject.SetActive(false);
		}

		if (Everyplay.IsRecordingSupported() == false)
		{
			trEveryplay.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start()
	{
		// The parent is cached because LoadOption adds prefabs under it; InitInstance runs only at
		// the end of the LoadAtlas coroutine, after the atlas texture has arrived.
		goCamera = transform.parent.gameObject;
		StartCoroutine(LoadAtlas());
	}

	/// <summary>
	/// Runs once from LoadAtlas. Events are hooked before the league request starts, because that
	/// request chain can end in popups whose buttons are routed through those delegates.
	/// </summary>
	void InitInstance()
	{
		if (playerMgrInstance == null)
		{
			playerMgrInstance = DataManager.instance.playerManager;
		}

		// GameObject.Find returns null when no active object has this name, so Panel-Shop must
		// exist and be active when this runs.
		UIPanel shopPanel = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();

		if (shopUIManager == null)
		{
			shopUIManager = shopPanel.GetComponent<ShopUIManager>();
		}

		UIPanel popupRoot = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		// Unlike shopUIManager, this reference is looked up again on every InitInstance.
		popupUIManager = popupRoot.GetComponent<PopupUIManager>();

		AddPopupDelegate();

		// The mission button's shine stays off once the player has entered missions; before that
		// it glows with a badge, but only when tutorial is 0.
		if (Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_MISSION_ENTER))
		{
			m_goMissionButton.transform.Find("shine").gameObject.SetActive(false);
		}
		else
		{
			if (DataManager.instance.tutorial == 0)
			{
				m_goMissionButton.transform.Find("shine").gameObject.SetActive(true);
				m_goMissionButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
			}
		}

		// InitLeagueStatus starts the request chain that ends in event polling; the cup button is
		// set up only when that polling answer arrives.
		InitPlayerValue();
		InitLeagueStatus();
		InitClanStatus(); // 챌린지 컵은 리그 로딩 후 활성화

		InitBottomButton();
		// The Apple button starts hidden, and Update keeps it hidden every frame while the login
		// type is not Apple.
		m_goGoogleLoginButton.SetActive(true);
		m_goAppleLoginButton.SetActive(false);

		m_spAchieveBadge.gameObject.SetActive(false);
		m_spMessageBadge.gameObject.SetActive(false);

		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_TUTORIAL_START);

		// Tutorial value 3 starts the lobby tutorial at step 101: operators and tutorial objects
		// are hidden, character 1 fades in its second guide icon, and the speech bubble stays
		// hidden until ShowFirstTutorial or AfterBrightBG.
		if (DataManager.instance.tutorial == 3)
		{
			mIsTutorialEffect = true;
			NGUITools.SetActive(operatorIcon.gameObject, false);
			m_goOperator_dalvotix.SetActive(false);
			m_goOperator_cylarix.SetActive(false);
			NGUITools.SetActive(panelTutorial.gameObject, true);

			foreach (GameObject iter in tutorialObject)
			{
				NGUITools.SetActive(iter, false);
			}

			NGUITools.SetActive(tutorialCharacter[0], false);
			NGUITools.SetActive(tutorialCharacter[1], true);
			GameManager.tutorialIndex = 101;
			UITexture GuideIcon = tutorialCharacter[1].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
			UITexture GuideIcon2 = tutorialCharacter[1].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
			GuideIcon.gameObject.SetActive(false);
			GuideIcon2.gameObject.GetComponent<TweenAlpha>().Play(true);
			UISprite commentBG = tutorialCharacter[1].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
			NGUITools.SetActive(commentBG.gameObject, false);
		}
		else
		{
			// Outside the tutorial the event popup is requested only while
			// GameManager.isShowEventPopup is false.
			if (DataManager.instance.tutorial == 0)
			{
				if (GameManager.isShowEventPopup == false)
				{
					WRTCylarixHubListener.instance.ShowEventPopup();
				}
			}
		}
	}

	/// <summary>
	/// Reveals the bubble and clears the effect flag so ShowTutorialComment can proceed, because
	/// that method returns whenever an effect is running or completion is not set.
	/// </summary>
	public void ShowFirstTutorial()
	{
		UISprite commentBG = tutorialCharacter[1].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
		NGUITools.SetActive(commentBG.gameObject, true);
		mIsTutorialEffect = false;
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}

	public void BrightOpenBG()
	{
		// Reaches ShowTutorialComment half a second later through AfterBrightBG.
		Invoke("AfterBrightBG", 0.5f);
	}

	public void AfterBrightBG()
	{
		// Cancels any other pending AfterBrightBG, so a second BrightOpenBG within the half second
		// does not start the same step twice.
		CancelInvoke("AfterBrightBG");
		mIsTutorialEffect = false;
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}

	/// <summary>
	/// Starts one tutorial step: it clears completion so the step cannot restart, loads the text
	/// for TUTODIAL_ plus the step index (step 105 reads TUTODIAL_105), switches the character for
	/// step 101 versus 105 and 106, and shows the text 0.1 s later through LoadString.
	/// </summary>
	private void ShowTutorialComment()
	{
		if (mIsTutorialEffect || !mIsTutorialComplete)
			return;

		mIsTutorialComplete = false;
		mIsTutorialSkip = false;
		// The tap hint tutorialObject[0] stays hidden until the text is fully shown.
		NGUITools.SetActive(tutorialObject[0], false);

		string commentKey = string.Format("TUTODIAL_{0}", GameManager.tutorialIndex);
		fullComment = Localization.Localize(commentKey);

		labelTutorial.text = string.Empty;

		switch (GameManager.tutorialIndex)
		{
			case 101:
				NGUITools.SetActive(tutorialCharacter[0], false);
				NGUITools.SetActive(tutorialCharacter[1], true);
				UITexture GuideIcon = tutorialCharacter[1].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
				UITexture GuideIcon2 = tutorialCharacter[1].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
				GuideIcon.gameObject.SetActive(false);
				GuideIcon2.gameObject.SetActive(true);
				break;
			case 105:
			case 106:
				NGUITools.SetActive(tutorialCharacter[0], true);
				NGUITools.SetActive(tutorialCharacter[1], false);
				UITexture GuideIcon_1 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
				UITexture GuideIcon2_2 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
				GuideIcon_1.gameObject.SetActive(false);
				GuideIcon2_2.gameObject.SetActive(true);
				break;
		}

		// A tap before this fires reaches SkipTutorialComment, which cancels it and shows the text
		// at once.
		Invoke("LoadString", 0.1f);
	}

	/// <summary>
	/// Delayed half of ShowTutorialComment. The early return covers a tap that already finished the
	/// step; otherwise it shows the text and calls SkipTutorialComment, which performs the same
	/// advance as a tap.
	/// </summary>
	private void LoadString()
	{
		if (mIsTutorialSkip)
		{
			if (mIsTutorialComplete)
				return;
		}
		
		labelTutorial.text = fullComment;
		SkipTutorialComment();
	}

	/// <summary>
	/// Two-phase tap handler. The first call for a step shows the full text and advances: 101
	/// becomes 105, 105 becomes 106, and 106 dims the background to 0.7, shows tutorialObject[1]
	/// and sets the effect flag, which stops the chain. The second call sees the new index: 105
	/// (after step 101) plays the background fade while the effect flag blocks input; anything else
	/// schedules TutorialCommentComplete in 0.2 s, which starts the next step.
	/// </summary>
	public void SkipTutorialComment()
	{
		if (mIsTutorialEffect)
			return;

		// Looked up on every call; the panel needs a child named Background.
		UISprite bg = panelTutorial.gameObject.transform.Find("Background").GetComponent<UISprite>();
		if (mIsTutorialSkip == false)
		{
			mIsTutorialSkip = true;
			CancelInvoke("LoadString");
			labelTutorial.text = fullComment;
			
			switch (GameManager.tutorialIndex)
			{
				case 101:
					NGUITools.SetActive(tutorialObject[0], true);
					GameManager.tutorialIndex = 105;
					break;
				case 105:
					NGUITools.SetActive(tutorialObject[0], true);
					GameManager.tutorialIndex++;
					break;
				case 106:
					bg.alpha = 0.7f;
					NGUITools.SetActive(tutorialObject[1], true);
					mIsTutorialEffect = true;
					break;
			}

			mIsTutorialComplete = true;
		}
		else
		{
			if (GameManager.tutorialIndex == 105)
			{
				mIsTutorialEffect = true;
				bg.gameObject.GetComponent<TweenAlpha>().Play(true);
			}
			else
			{
				Invoke("TutorialCommentComplete", 0.2f);
			}
		}
	}

	/// <summary>
	/// Guarded like ShowTutorialComment, so nothing happens while an effect runs; it cancels
	/// duplicate pending calls before starting the next step.
	/// </summary>
	private void TutorialCommentComplete()
	{
		if (mIsTutorialEffect || !mIsTutorialComplete)
			return;

		CancelInvoke("TutorialCommentComplete");

		ShowTutorialComment();
	}

	/// <summary>
	/// First link of the startup chain: waits for the texture, activates the panels, shows either
	/// the friend or the collection button by the invite flag, asks for new articles and then calls
	/// InitInstance.
	/// </summary>
	IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtlasTexture(atlasMain, "MainAtlas"));
		transform.Find("PanelBot").gameObject.SetActive(true);

		if (GameManager.isEnableInviteFriend == true)
		{
			m_goFriendButton.SetActive(true);
			m_goCollectionButton.SetActive(false);
		}
		else
		{
			m_goFriendButton.SetActive(false);
			m_goCollectionButton.SetActive(true);
		}
		transform.Find("PanelBG").gameObject.SetActive(true);
		transform.Find("PanelTop").gameObject.SetActive(true);

		WRTCylarixHubListener.instance.HasNewArticle();

		InitInstance();
		yield return null;
	}

	/// <summary>
	/// The texture is assigned to the atlas material inside the callback, and the caller resumes
	/// only after the loader coroutine finishes.
	/// </summary>
	IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, delegate(Texture2D texture) {
			atlas.spriteMaterial.mainTexture = texture;
		}));
	}

	/// <summary>
	/// Checked every frame: the Apple login button is turned off whenever it is active and the
	/// current login type is not Apple.
	/// </summary>
	void Update()
	{
		if (CylarixHubPlugin.GetLoginType() != (int)CylarixHubPlugin.LoginType.LOGIN_TYPE_APPLE)
		{
			if (m_goAppleLoginButton.activeSelf == true)
				m_goAppleLoginButton.SetActive(false);
		}
	}

	/// <summary>
	/// Ignored while the click gate is closed. It handles the topmost open layer first: shop,
	/// attendance result popup, attendance board, options; when none of these is open it asks to
	/// quit, and OnRightBtn quits on QUIT_GAME.
	/// </summary>
	void OnBackKey()
	{
		if(enableClick == false)
		{
			return;
		}

		// 상점을 닫는다
		for (int i = 0; i < packItemObject.Length; ++i)
		{
			if (packItemObject[i].activeSelf == true)
			{
				shopUIManager.CloseShop();
				break;
			}
		}
		// If a pack banner was active, CloseShop was called once above; while the shop still
		// reports open, the key press ends here.
		if (shopUIManager.isOpenShop == true)
		{
			return;
		}

		if (m_goDailyRewardPopup.activeInHierarchy)
		{
			OnDailyRewardPopupButton();
			return;
		}

		if (m_goPanelDailyReward.activeInHierarchy)
		{
			DailyRewardClose();
			return;
		}

		// goOptions stays null until the options button has been used once.
		if(goOptions != null && goOptions.activeInHierarchy)
		{
			return;
		}

		// The popup id comes back to OnRightBtn and OnLeftBtn.
		popupUIManager.OpenChoosePopup(Localization.Localize("QUIT_TITLE"), Localization.Localize("QUIT_DESC"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)eBugCode.QUIT_GAME);
	}

	/* Daily Reward */
	private void InitDailyReward(int rewardCnt)
	{
		// Builds the attendance board with one child per day in m_dailyRewardTable, each showing
		// count, day, reward icon and a stamp state relative to rewardCnt. Example: rewardCnt 3
		// stamps and dims days 1 and 2, prepares an animated stamp for day 3 and leaves later days
		// unstamped.
		for (int j = 0; j < 4; ++j)
		{
			for (int i = 0; i < 7; ++i)
			{
				// Steps are 129 across and -92 down from (-388, 172); day 9 uses row 1, column 1,
				// position (-259, 80). Days must be 1 to 28 to stay inside this 4 by 7 grid.
				m_vecDailyItemPosition[j, i] = new Vector3(-388 + 129 * i, 172 + (-92) * j, 0);
			}
		}

		// Adds the server time gap set by Common.Util.SetTimeGap during polling, so the month in
		// the title follows server time.
		long curTime = Common.Util.GetCurTime() + Common.Util.timeGap;
		m_lbDailyRewardTitle.text = string.Format(Localization.Localize("ATTENDENCE_TITLE"), Common.Util.TimeFormatStringMonth(curTime));
		
		// Stays null until a polling answer includes a due reward; in that case only the empty
		// panel is shown.
		if (m_dailyRewardTable != null)
		{
			Dictionary<short, game_item_info>.Enumerator it = m_dailyRewardTable.GetItemTable().GetEnumerator();
			while (it.MoveNext())
			{
				int day = it.Current.Key;
				
				int itemNo = 0;
				int itemCnt = 0;
				// The day's items are read to the end and the last pair is kept, so each day shows
				// one item; an empty table leaves item 0 and count 0.
				Dictionary<short, int>.Enumerator it2 = it.Current.Value.GetItemTable().GetEnumerator();
				while (it2.MoveNext())
				{
					itemNo = it2.Current.Key;
					itemCnt = it2.Current.Value;
				}

				GameObject go = NGUITools.AddChild(m_goPanelDailyReward, m_goDayRewardInfoItem);
				UILabel lbRewardCnt = go.transform.Find("Label_reward_cnt").GetComponent<UILabel>();
				UILabel lbDayCnt = go.transform.Find("Label_day_cnt").GetComponent<UILabel>();
				GameObject goRewards = go.transform.Find("Rewards").gameObject;
				GameObject goStamp = go.transform.Find("Sprite_reward_stamp").gameObject;
				GameObject goDim = go.transform.Find("Sprite_dim").gameObject;
				UITexture textureCarIcon = goRewards.transform.Find("Texture_car_icon").GetComponent<UITexture>();
				textureCarIcon.gameObject.SetActive(false);

				// Earlier days get stamp and dim. The current day gets a stamp that tweens from
				// scale 12 to 1 and alpha 0 to 1, each over 0.3 s after a 0.3 s delay. Later days
				// get no stamp.
				if (rewardCnt > day)
				{
					goStamp.SetActive(true);
					goDim.SetActive(true);
				}
				else if(rewardCnt == day)
				{
					goStamp.transform.localScale = new Vector3(12, 12, 12);
					TweenScale scaleTween = NGUITools.AddMissingComponent<TweenScale>(goStamp);
					scaleTween.from = new Vector3(12, 12, 12);
					scaleTween.to = new Vector3(1, 1, 1);
					scaleTween.duration = 0.3f;
					scaleTween.delay = 0.3f;

					TweenAlpha alphaTween = NGUITools.AddMissingComponent<TweenAlpha>(goStamp);
					alphaTween.from = 0;
					alphaTween.to = 1;
					alphaTween.duration = 0.3f;
					alphaTween.delay = 0.3f;
					EventDelegate.Add(scaleTween.onFinished, EndOfStampAni);

					// The tweens are disabled and the stamp hidden here;
					// ShowDailyRewardStampAndPopup enables and plays them later, and EndOfStampAni
					// plays a sound when the scale tween ends.
					alphaTween.enabled = false;
					scaleTween.enabled = false;
					goStamp.GetComponent<UISprite>().alpha = 0f;
					m_goDailyRewardStamp = goStamp;
					goDim.SetActive(true);
					goStamp.SetActive(false);
				}
				else
				{
					goStamp.SetActive(false);
				}
				
				lbRewardCnt.text = "x" + itemCnt.ToString();
				lbRewardCnt.gameObject.SetActive(true);
				lbDayCnt.text = day.ToString();
				lbDayCnt.gameObject.SetActive(true);
				
				// Item numbers pick the icon as noted on each case; exp card numbers 1998, 2998,
				// 3998 and 4998 map to sprites comm_class_c3 down to comm_class_c0.
				switch (itemNo)
				{
					// 코인
					case 315:
						goRewards.transform.Find("Sprite_reward_coin").gameObject.SetActive(true);
						break;
					// 젬
					case 314:
						goRewards.transform.Find("Sprite_reward_trophy").gameObject.SetActive(true);
						break;
					// 클로바
					case 730:
						goRewards.transform.Find("Sprite_reward_clover").gameObject.SetActive(true);
						break;
					// 연료
					case 725:
						goRewards.transform.Find("Sprite_reward_gasoline").gameObject.SetActive(true);
						break;
					// 쿠폰
					case 320:
						goRewards.transform.Find("Sprite_reward_coupon").gameObject.SetActive(true);
						break;
					// 경험치 카드
					case 1998:
						goRewards.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c3";
						goRewards.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;
					case 2998:
						goRewards.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c2";
						goRewards.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;
					case 3998:
						goRewards.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c1";
						goRewards.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;
					case 4998:
						goRewards.transform.Find("Sprite_reward_exp").GetComponent<UISprite>().spriteName = "comm_class_c0";
						goRewards.transform.Find("Sprite_reward_exp").gameObject.SetActive(true);
						break;

					// 차량 카드
					default:
					    // Car cards get a downloaded icon only when the last digit is 1 or 2; the
					    // grade sprite comes from the thousands digit, so 3021 loads
					    // parts_car_3021 and uses popup_c2.
					    if (GarageDataManager.instance.IsValidCarCard((short)itemNo))
						{
							if (itemNo % 10 == 1 || itemNo % 10 == 2)
							{
								// The texture arrives asynchronously, so the icon can appear after
								// the panel is shown; the lambda captures this iteration's own
								// textureCarIcon and itemNo.
								StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + itemNo, delegate(Texture2D texture)
								{
									textureCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
									textureCarIcon.mainTexture = texture;
									textureCarIcon.gameObject.SetActive(true);

									int gradeType = itemNo / 1000;
									textureCarIcon.transform.Find("Sprite_grade").GetComponent<UISprite>().spriteName = "popup_c" + (gradeType - 1);
								}));
							}
						}
						else
						{
							// 에러
						}

						break;
				}
				
				// Day 1 uses slot [0,0] and day 28 uses slot [3,6].
				go.transform.localPosition = m_vecDailyItemPosition[(day-1)/7, (day-1)%7];
				go.SetActive(true);
			}
		}

		// Shown even when the table is null.
		m_goPanelDailyReward.SetActive(true);
	}

	/// <summary>
	/// Hooked to the scale tween of the current day's stamp.
	/// </summary>
	private void EndOfStampAni()
	{
		UISoundEffectPlayer.PlayClip(EffectName.RANK_PANEL);
	}

	// 출석 체크 닫기
	private void OnDailyRewardCloseButtonClicked()
	{
		StartCoroutine(DailyRewardCloseButtonEffect());
	}

	/// <summary>
	/// The click gate is not touched; the board closes after 0.1 s.
	/// </summary>
	private IEnumerator DailyRewardCloseButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		DailyRewardClose();
	}

	/// <summary>
	/// After the board closes, ShowStarterPackForce reopens the click gate, which
	/// OnMainEventPolling left closed when a reward was shown while the starter pack auto-show flag
	/// was set.
	/// </summary>
	private void DailyRewardClose()
	{
		m_goPanelDailyReward.SetActive(false);

		ShowStarterPackForce();
	}

	/* Daily Quest */
	private void OnDailyQuestButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(DailyQuestMainButtonEffect());
	}

	/// <summary>
	/// Requires m_dailyQuestInfo from polling. Fills the quest panel with mission text by type,
	/// time left until the next day, the coin reward, and a state: a full count with reward flag 0
	/// is claimable, a full count with flag 1 is done and claimed, anything else is in progress.
	/// Example: count 2 of 3 shows "(2/3)".
	/// </summary>
	private IEnumerator DailyQuestMainButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		int type = m_dailyQuestInfo.GetPropTable((short)eProp.TYPE);
		int totalCnt = m_dailyQuestInfo.GetPropTable((short)eProp.TOTAL_COUNT);
		int rewardCoin = m_dailyQuestInfo.GetPropTable((short)eProp.REWARD_COIN);
		string strMission = string.Empty;

		// A type outside these three leaves the mission text empty.
		switch (type)
		{
		case (int)eDailyMissionType.DAILY_MISSION_NORMAL:
			strMission = string.Format(Localization.Localize("DAILY_QUEST_MISSION"), totalCnt);
			break;
		case (int)eDailyMissionType.DAILY_MISSION_LEAGUE:
			strMission = string.Format(Localization.Localize("DAILY_QUEST_LEAGUE"), totalCnt);
			break;
		case (int)eDailyMissionType.DAILY_MISSION_CUP:
			strMission = string.Format(Localization.Localize("DAILY_QUEST_CUP"), totalCnt);
			break;
		}

		long curTime = Common.Util.GetCurTime();

		int hour = 0;
		int min = 0;
		// Hour and minute labels come from the out parameters; the return value drives the sand
		// clock.
		long nextDayTime = Common.Util.RemainTimeToNextDay(curTime, out hour, out min);

		m_lbQuestRemainHour.text = hour.ToString() + "h";
		m_lbQuestRemainMin.text = min.ToString() + "m";
		// {0:n0} groups thousands, so 12000 becomes 12,000 under an en-US culture.
		m_lbQuestReward.text = Localization.Localize("DAILY_QUEST_REWARD_COIN") + " x" + string.Format("{0:n0}", rewardCoin);

		if (m_daily_mission_count == totalCnt && m_daily_mission_reward == 0)
		{
			m_lbQuestOkButton.text = Localization.Localize("ACHIEVE_BUTTON_REWARD");
			m_lbQuestTitle.text = Localization.Localize("DAILY_QUEST_DONE");
		}
		else if (m_daily_mission_count == totalCnt && m_daily_mission_reward == 1)
		{
			m_lbQuestOkButton.text = Localization.Localize("OK");
			m_lbQuestTitle.text = Localization.Localize("DAILY_QUEST_DONE");
			m_lbQuestReward.text += " " + Localization.Localize("DAILY_QUEST_REWARD_COMPLETE");
		}
		else
		{
			m_lbQuestOkButton.text = Localization.Localize("OK");
			m_lbQuestTitle.text = Localization.Localize("DAILY_QUEST_ING");
		}

		StartCoroutine(m_scmSandClock.StartSendClockAnimation((int)nextDayTime));

		m_lbQuestInfo.text = strMission + string.Format(" ({0}/{1})", m_daily_mission_count, totalCnt);
		m_plDailyQuest.SetActive(true);

		// Reopens the gate closed by OnDailyQuestButtonClicked.
		enableClick = true;
	}

	public void EveryPlayShow()
	{
		Everyplay.Show();
	}

	private void OnDailyQuestCloseButtonClicked(GameObject notUsed)
	{
		StartCoroutine(DailyQuestCloseButtonEffect());
	}

	private IEnumerator DailyQuestCloseButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		DailyQuestClose();
	}

	private void DailyQuestClose()
	{
		m_plDailyQuest.SetActive(false);
	}

	private void OnDailyQuestOkButtonClicked(GameObject notUsed)
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(DailyQuestOkButtonEffect());
	}

	/// <summary>
	/// Claims the reward only in the claimable state. Its callback reopens the gate and, on
	/// success, shows the end stamp on the main quest button; on failure it shows an error popup.
	/// In other states it plays the basic sound and closes.
	/// </summary>
	private IEnumerator DailyQuestOkButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		int count = m_dailyQuestInfo.GetPropTable((short)eProp.TOTAL_COUNT);

		if (m_daily_mission_count == count && m_daily_mission_reward == 0)
		{
			RequestGetDailyQuestReward(delegate(int result)
			{
				enableClick = true;
				if (result == Common.ErrorCode.SUCCESS)
				{
					UISoundEffectPlayer.PlayClip(EffectName.REWARD);
					GameObject stamp = m_goDailyQuestMainButton.transform.Find("Sprite_state_end").gameObject;
					stamp.SetActive(true);
					m_plDailyQuest.SetActive(false);
				}
				else
				{
					m_plDailyQuest.SetActive(false);
					ShowErrorResult(result, false);
				}
			});
		}
		else
		{
			UISoundEffectPlayer.PlayClip(EffectName.BASIC);
			enableClick = true;
			m_plDailyQuest.SetActive(false);
		}
	}

	/// <summary>
	/// Sends the current money info with the minus conversion type. On success it stores the new
	/// money, refreshes the labels and copies the reward flag and count from the answer, so
	/// reopening the panel shows the claimed state. OnComplete receives the result code in every
	/// case.
	/// </summary>
	private void RequestGetDailyQuestReward(System.Action<int> OnComplete)
	{
		enableClick = false;

		NetSender<gc_ls_player_daily_mission_reward_req, gc_ls_player_daily_mission_reward_ans> sender = new NetSender<gc_ls_player_daily_mission_reward_req, gc_ls_player_daily_mission_reward_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)eProp.CONVER_TYPE, (int)eItemConver.ITEM_CONVER_MINUS);

		sender.Send(delegate(gc_ls_player_daily_mission_reward_ans ans)
		{
			int result = ans.GetResult();

			if (result == Common.ErrorCode.SUCCESS)
			{
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				RefreshPlayerInfo();
				m_daily_mission_reward = ans.GetAnswerInfo().GetPropTable((short)eProp.DAILY_MISSION_REWARD_COMPLETE);
				m_daily_mission_count = ans.GetAnswerInfo().GetPropTable((short)eProp.DAILY_MISSION_ACQUIRE_COUNT);
			}
			else
			{
			}

			OnComplete((int)result);
		});
	}

	/* Daily Quest end */

	public void OpenGemShop()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(TrophyButtonEffect());
	}

	/// <summary>
	/// Clears mIsBuyPack so a purchase here only refreshes the money labels; the gate reopens
	/// through the shop callbacks.
	/// </summary>
	private IEnumerator TrophyButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		mIsBuyPack = false;
		shopUIManager.OpenTrophyShop();
	}

	/// <summary>
	/// The gem label shows GetPlayerStar.
	/// </summary>
	public void RefreshPlayerInfo()
	{
		labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
		labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
	}

	/// <summary>
	/// Same refresh as RefreshPlayerInfo, plus reopening the click gate.
	/// </summary>
	void OnShopResult()
	{
		enableClick = true;
		labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
		labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
	}

	/// <summary>
	/// Hooked to shopBuyItemResult. After a pack purchase it re-polls, and the answer rebuilds the
	/// pack banners; the polling request keeps the gate closed until then.
	/// </summary>
	private void ShopBuyCompleted()
	{
		if (mIsBuyPack)
		{
			mIsBuyPack = false;
			this.RequestMainEventPolling(OnMainEventPolling);
		}
		else
		{
			RefreshPlayerInfo();
		}
	}

	/// <summary>
	/// Hooked to shopCloseButtnClicked and detached while the options screen is open.
	/// </summary>
	private void ShopCloseButtonClicked()
	{
		RefreshPlayerInfo();
		enableClick = true;
	}

	void InitBottomButton()
	{
		m_goBlueTooth.SetActive(true);
	}

	/// <summary>
	/// Progress 0 shows the lock with the configured open level as "LV." plus the number; otherwise
	/// the clan button is shown, glowing with a badge until the first clan entry is recorded.
	/// </summary>
	void InitClanStatus()
	{
		if (PlayerDataManager.instance.game_clan_progress == 0)
		{
			m_goClanButton.gameObject.SetActive(false);
			m_goClanButtonLock.SetActive(true);

			int openLv = DataManager.instance.gameConfigInfo.GetPropTable((short)eProp.CLAN_OPEN_LEVEL_CLAN);
			m_goClanButtonLock.transform.Find("Label_openLv").GetComponent<UILabel>().text = "LV." + openLv.ToString();
		}
		else
		{
			if (Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_CLAN_ENTER))
			{
				m_goClanButton.transform.Find("shine").gameObject.SetActive(false);
			}
			else
			{
				m_goClanButton.transform.Find("shine").gameObject.SetActive(true);
				m_goClanButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
			}

			m_goClanButton.gameObject.SetActive(true);
			m_goClanButtonLock.SetActive(false);
		}
	}

	/// <summary>
	/// Same lock-or-button pattern as the clan, plus the new-cup badge flag from polling, so this
	/// must run after the polling answer.
	/// </summary>
	void InitChallengeStatus()
	{
		if(PlayerDataManager.instance.game_cup_progress == 0)
		{
			goChallengeCup.gameObject.SetActive(false);

			m_goChallengeCupLockButton.SetActive(true);

			int openLv = DataManager.instance.gameConfigInfo.GetPropTable((short)eProp.CLAN_OPEN_LEVEL_CUP);
			m_goChallengeCupLockButton.transform.Find("Label_openLv").GetComponent<UILabel>().text = "LV." + openLv.ToString();
		}
		else
		{
			if (Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_CUP_ENTER))
			{
				goChallengeCup.transform.Find("shine").gameObject.SetActive(false);
			}
			else
			{
				goChallengeCup.transform.Find("shine").gameObject.SetActive(true);
				goChallengeCup.transform.Find("Sprite_badge").gameObject.SetActive(true);
			}

			if (m_needCupNewBadge)
			{
				goChallengeCup.transform.Find("Sprite_badge").gameObject.SetActive(true);
			}

			goChallengeCup.gameObject.SetActive(true);
			m_goChallengeCupLockButton.SetActive(false);
		}
	}

	/// <summary>
	/// The answer arrives in OnLeagueRaceRankSummary, which continues the startup chain.
	/// </summary>
	void InitLeagueStatus()
	{
		LeagueManager.instance.RequestPlayerLeagueRaceRankSummary(OnLeagueRaceRankSummary);
	}

	/// <summary>
	/// Sets up the league area from player progress and league status, then continues to friend
	/// inflow or straight to polling. An empty-summary error reloads league data and calls this
	/// again; any other error shows a popup whose OK reloads the main menu.
	/// </summary>
	void OnLeagueRaceRankSummary(int result)
	{
		if (result == Common.ErrorCode.SUCCESS)
		{
			// Progress 0 with a league before start or ready shows the locked button, its open
			// level and the default tooltip; other statuses change nothing in this branch.
			if (PlayerDataManager.instance.game_league_progress == 0)
			{
				if (LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.BEBORE_AND_NOT_EMPTY
					|| LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.READY)
				{
					goCarList.SetActive(false);
					goRankIndicatorList.SetActive(true);
					goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = false;

                    goLeagueButton.SetActive(false);
					m_goLeagueLockButton.SetActive(true);
                    int openLv = DataManager.instance.gameConfigInfo.GetPropTable((short)eProp.CLAN_OPEN_LEVEL_LEAGUE);
                    m_goLeagueLockButton.transform.Find("Label_openLv").GetComponent<UILabel>().text = "LV." + openLv.ToString();

					DisplayLeaueTooltipDefault();
				}
			}
			else
			{
				// Unlocked but not started: static indicators, the badge, a ready or default
				// tooltip, and shine until the first league entry is recorded.
				if (LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.BEBORE_AND_NOT_EMPTY
					|| LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.READY)
				{
					goCarList.SetActive(false);
					goRankIndicatorList.SetActive(true);
					goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = false;

					goLeagueButton.SetActive(true);
					m_goLeagueLockButton.SetActive(false);

					goLeagueButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
					DisplayLeaueTooltipDefault2();

					if (Party.PartytrackData.instance.IsItPlayedBefore(Party.PartytrackData.Activity.FIRST_LEAGUE_MAIN_ENTER))
					{
						goLeagueButton.transform.Find("shine").gameObject.SetActive(false);
					}
					else
					{
						goLeagueButton.transform.Find("shine").gameObject.SetActive(true);
					}
				}
				else if (PlayerDataManager.instance.game_league_progress != 0
					&& LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.RUNNING)
				{
					// Running league: the button is shown and the cars are animated from the rank
					// table.
					goLeagueButton.SetActive(true);
					m_goLeagueLockButton.SetActive(false);

					CarTween();
					DisplayLeaueTooltip();
				}
				else if (PlayerDataManager.instance.game_league_progress != 0
					&& LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.FINISH)
				{
					int divisionNo = LeagueManager.instance.leagueInfo.GetPropTable((short)eProp.DIVISION_NO);
					if(RankData.instance.IsLeagueButtonNew(divisionNo))
					{
						goLeagueButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
						RankData.instance.ResetEnterStamp();
					}

					// Remaining whole days: 50.5 hours gives stamp 2, and 0 or negative hours give
					// 0.
					float remainHour = LeagueManager.instance.RemainHourFloat;

					int stamp = 0;

					if(remainHour > 0)
					{
						stamp = (int)(remainHour / 24);
					}

					// The reward badge appears when the player has a recorded race time and
					// RankData has no entry stamp for that day index.
					bool isRaceTime = !Common.Util.IsEmptyRaceTime(LeagueManager.instance.leagueRaceTime);
					if (isRaceTime)
					{
						bool isEnterAlready = RankData.instance.GetEnterStamp(stamp);
						if (isEnterAlready == false)
						{
							goLeagueButton.transform.Find("Sprite_badge_reward").gameObject.SetActive(true);
						}
						else
						{
							goLeagueButton.transform.Find("Sprite_badge_reward").gameObject.SetActive(false);
						}
					}

					goLeagueButton.SetActive(true);
					m_goLeagueLockButton.SetActive(false);

					CarTween();
					DisplayLeaueTooltip();
				}
			}

            // With friend invites on, polling waits for the inflow result in
            // LoadInviteListComplete or LoadInviteListFailed; each of them starts polling and
            // re-enables the screen.
            if (GameManager.isEnableInviteFriend == true)
			{
				CylarixHubPlugin.GetInflowFriends();
            }
            else
            {
                RequestMainEventPolling(OnMainEventPolling);

                RequestErrorHandler.instance.SetDisableScreen(false);
            }
		}
		else
		{
			if (result == Common.ErrorCode.RESULT_ERROR_LEAGUE_RACE_RANK_SUMMARY_INFO_EMPTY)
			{
				StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnLeagueRaceRankSummary));
			}
			else
			{
				ShowErrorResult(result, true);
			}
		}
	}

	/// <summary>
	/// isNew drives the friend badge before polling starts.
	/// </summary>
	private void LoadInviteListComplete(bool isNew)
	{
		m_goFriendButton.transform.Find("Sprite_badge").gameObject.SetActive(isNew);
		RequestMainEventPolling(OnMainEventPolling);
		RequestErrorHandler.instance.SetDisableScreen(false);
	}

	private void LoadInviteListFailed(int statusCode)
	{
		m_goFriendButton.transform.Find("Sprite_badge").gameObject.SetActive(false);
		RequestMainEventPolling(OnMainEventPolling);
		RequestErrorHandler.instance.SetDisableScreen(false);
	}

	/// <summary>
	/// The tooltip object is shown only when tutorial is 0.
	/// </summary>
	private void DisplayLeaueTooltipDefault()
	{
		string key = string.Empty;
		string text = string.Empty;
		key = "MAIN_DIALOG_DEFAULT";

		text = Localization.Localize(key);
		labelToolTip.text = text;

		if (DataManager.instance.tutorial == 0)
		{
			goOperatorToolTip.SetActive(true);
		}
		else
		{
			goOperatorToolTip.SetActive(false);
		}
	}

	/// <summary>
	/// READY uses the third default text and other statuses the second.
	/// </summary>
	private void DisplayLeaueTooltipDefault2()
	{
		string key = string.Empty;
		string text = string.Empty;
		if(LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.READY)
		{
			key = "MAIN_DIALOG_DEFAULT3";
		}
		else
		{
			key = "MAIN_DIALOG_DEFAULT2";
		}

		text = Localization.Localize(key);
		labelToolTip.text = text;

		if (DataManager.instance.tutorial == 0)
		{
			goOperatorToolTip.SetActive(true);
		}
		else
		{
			goOperatorToolTip.SetActive(false);
		}
	}

	/// <summary>
	/// Order of the tooltip rotation. DisplayLeaueTooltip advances one state per call and wraps
	/// after Normal3 back to Rank, so it relies on this declaration order.
	/// </summary>
	enum TooltipState
	{
		Rank,
		Normal1,
		UpDown,
		Normal2,
		Remain,
		Normal3
	}

	/// <summary>
	/// Current rotation state; it persists across calls on this instance.
	/// </summary>
	TooltipState tooltipState = TooltipState.Rank;

	/// <summary>
	/// These lists hold localization keys; DisplayLeaueTooltip picks a list by state, rank and
	/// class rating.
	/// </summary>
	List<string> rank1TipList = new List<string>
	{
		"MAIN_DIALOG_1ST_01",
		"MAIN_DIALOG_1ST_02"
	};
	List<string> rankTipList = new List<string>
	{
		"MAIN_DIALOG_NOT1ST_01",
		"MAIN_DIALOG_NOT1ST_02"
	};
	List<string> upTipList = new List<string>
	{
		"MAIN_DIALOG_UPG_01",
		"MAIN_DIALOG_UPG_02",
		"MAIN_DIALOG_UPG_03"
	};
	List<string> downTipList = new List<string>
	{
		"MAIN_DIALOG_DOG_01",
		"MAIN_DIALOG_DOG_02",
		"MAIN_DIALOG_DOG_03"
	};
	List<string> stayTipList = new List<string>
	{
		"MAIN_DIALOG_STA_01",
		"MAIN_DIALOG_STA_02",
		"MAIN_DIALOG_STA_03"
	};
	/// <summary>
	/// 23 general keys; the Normal states draw an index from 0 to 23, and 23 means skipping to the
	/// next state.
	/// </summary>
	List<string> normalTipList = new List<string>
	{
		"MAIN_DIALOG_GENERAL_01",
		"MAIN_DIALOG_GENERAL_02",
		"MAIN_DIALOG_GENERAL_03",
		"MAIN_DIALOG_GENERAL_04",
		"MAIN_DIALOG_GENERAL_05",
		"MAIN_DIALOG_GENERAL_06",
		"MAIN_DIALOG_GENERAL_07",
		"MAIN_DIALOG_GENERAL_08",
		"MAIN_DIALOG_GENERAL_09",
		"MAIN_DIALOG_GENERAL_10",
		"MAIN_DIALOG_GENERAL_11",
		"MAIN_DIALOG_GENERAL_12",
		"MAIN_DIALOG_GENERAL_13",
		"MAIN_DIALOG_GENERAL_14",
		"MAIN_DIALOG_GENERAL_15",
		"MAIN_DIALOG_GENERAL_16",
		"MAIN_DIALOG_GENERAL_17",
		"MAIN_DIALOG_GENERAL_18",
		"MAIN_DIALOG_GENERAL_19",
		"MAIN_DIALOG_GENERAL_20",
		"MAIN_DIALOG_GENERAL_21",
		"MAIN_DIALOG_GENERAL_22",
		"MAIN_DIALOG_GENERAL_23"
	};

	/// <summary>
	/// Picks the operator text. Progress 0, or a league before start or ready, falls back to the
	/// default texts; no recorded race time gives the not-recorded text; otherwise the text follows
	/// tooltipState, which then advances.
	/// </summary>
	public void DisplayLeaueTooltip()
	{
		string key = string.Empty;
		string text = string.Empty;

		if (PlayerDataManager.instance.game_league_progress == 0)
		{
			DisplayLeaueTooltipDefault();
			return;
		}
		else
		{
			if (LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.BEBORE_AND_NOT_EMPTY
				|| LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.READY)
			{
				DisplayLeaueTooltipDefault2();
				return;
			}
		}

		if (Common.Util.IsEmptyRaceTime(LeagueManager.instance.leagueRaceTime))
		{
            key = "MAIN_DIALOG_NOTRECORD_01";
            text = Localization.Localize(key);
		}
		else
		{
			System.Random random = new System.Random();
			switch (tooltipState)
			{
				case TooltipState.Rank:
					// First place: key 01 shows the lead over rank 2, so 30 points against 24
					// gives 6; when no rank 2 row is found the text stays empty. Key 02 takes no
					// number.
					if (LeagueManager.instance.leagueRank == 1)
					{
						key = rank1TipList[random.Next(rank1TipList.Count)];

						if (key == "MAIN_DIALOG_1ST_01")
						{
							player_league_rank_info info = null;
							if (LeagueManager.instance.league_rank_table.GetLeagueRankTable((short)2, out info))
							{
								int gap = info.GetPropTable((short)eProp.LEAGUE_POINT);
								text = string.Format(Localization.Localize(key), LeagueManager.instance.leaguePoint - gap);
							}
						}
						else
						{
							text = Localization.Localize(key);
						}
					}
					else
					{
						// Other places: point is the rank above's points minus the player's own.
						// For rank 3 with 18 against rank 2's 21, key 01 gets 2 and 3, and key 02
						// gets 3, with a gap of 0 shown as 1.
						key = rankTipList[random.Next(rankTipList.Count)];
						int gap = 0;
						player_league_rank_info info = null;
						if (LeagueManager.instance.league_rank_table.GetLeagueRankTable((short)(LeagueManager.instance.leagueRank - 1), out info))
						{
							gap = info.GetPropTable((short)eProp.LEAGUE_POINT);
						}

						int point = gap - LeagueManager.instance.leaguePoint;
						if (key == "MAIN_DIALOG_NOT1ST_01")
						{
							text = string.Format(Localization.Localize(key), LeagueManager.instance.leagueRank - 1, point);
						}
						else if (key == "MAIN_DIALOG_NOT1ST_02")
						{
							if (point == 0)
							{
								point = 1;
							}
							text = string.Format(Localization.Localize(key), point);
						}
					}
					break;

				case TooltipState.Normal1:
				case TooltipState.Normal2:
				case TooltipState.Normal3:
					// When 23 is drawn, the state advances and this method recurses once. Normal1
					// leads to UpDown, Normal2 to Remain and Normal3 to Rank, and none of those
					// recurse.
					int normalTipIndex = random.Next(normalTipList.Count + 1);
					if (normalTipIndex >= normalTipList.Count)
					{
						tooltipState++;
						if (tooltipState > TooltipState.Normal3)
							tooltipState = TooltipState.Rank;

						DisplayLeaueTooltip();
						return;
					}
					key = normalTipList[normalTipIndex];
					text = Localization.Localize(key);
					break;

				case TooltipState.UpDown:
					if (LeagueManager.instance.classRating == (int)eRaceRating.UP)
					{
						key = upTipList[random.Next(upTipList.Count)];
					}
					else if (LeagueManager.instance.classRating == (int)eRaceRating.STAY)
					{
						key = stayTipList[random.Next(stayTipList.Count)];
					}
					else if (LeagueManager.instance.classRating == (int)eRaceRating.DOWN)
					{
						key = downTipList[random.Next(downTipList.Count)];
					}

					text = Localization.Localize(key);
					break;

				case TooltipState.Remain:
					key = "MAIN_DIALOG_TIMELIMIT_01";
					text = string.Format(Localization.Localize(key), LeagueManager.instance.LeagueRemainString);
					break;
			}


			// Example: a call in Rank leaves Normal1 for the next call, and Normal3 wraps to Rank.
			tooltipState++;
			if (tooltipState > TooltipState.Normal3)
				tooltipState = TooltipState.Rank;
		}

		// The early-return branches set this label inside the default methods instead.
		labelToolTip.text = text;
	}

	/// <summary>
	/// CarTween passes 1.8 s when points changed and 0 otherwise.
	/// </summary>
	public void OnCarTweenPosFinished(float delay)
	{
		StartCoroutine(StartShowRankNumber(delay));
	}

	/// <summary>
	/// After the delay it slides the indicator list in and waits 0.31 s. It then fades in each rank
	/// number among slots 1 to 6 that has a sprite name. After slot 6 it waits 0.3 s and shows the
	/// tooltip when tutorial is 0. Each run adds a new TweenAlpha to every number it shows.
	/// </summary>
	IEnumerator StartShowRankNumber(float delay)
	{
		yield return new WaitForSeconds(delay);
		goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = true;
		goRankIndicatorList.gameObject.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds(0.01f);
		yield return new WaitForSeconds(0.3f);
		for (int i = 1; i < 7; ++i)
		{
			// An empty sprite name is how CarTween marks a rank without a recorded race time, so
			// that number stays hidden.
			bool needRankNum = (goRankNumList[i].GetComponent<UISprite>().spriteName == string.Empty) ? false : true;
			if (needRankNum)
			{
				goRankNumList[i].SetActive(true);
				TweenAlpha twAlpha = goRankNumList[i].AddComponent<TweenAlpha>();
				twAlpha.duration = 0.3f;
				twAlpha.from = 0f;
				twAlpha.to = 1f;
				twAlpha.PlayForward();
			}

			if(i == 6)
			{
				yield return new WaitForSeconds(0.3f);

				if (DataManager.instance.tutorial == 0)
				{
					goOperatorToolTip.SetActive(true);
				}
				else
				{
					goOperatorToolTip.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Closes the gate, then asks for lobby events with invite status, view mode, money info and,
	/// when known, the last visit to the clan member list. The answer updates pack times, the
	/// server time gap, clan data, daily mission state, badges and the cup badge flag. OnComplete
	/// runs in every case, with count 0 and reward null on failure.
	/// </summary>
	private void RequestMainEventPolling(System.Action<int, game_item_info, int> OnComplete)
	{
		enableClick = false;

		NetSender<gc_ls_player_event_polling_req, gc_ls_player_event_polling_ans> sender = new NetSender<gc_ls_player_event_polling_req, gc_ls_player_event_polling_ans>();

		int isInvitedUser = AuthConnector.isInvitedUser ? 1 : 0;
		sender.GetReq().GetRequestInfo().SetPropTable((short)eProp.IS_INVITED_USER, isInvitedUser);
		sender.GetReq().GetRequestInfo().SetPropTable((short)eProp.VIEW_MODE_NO, (int)GameSettings.instance.viewMode);
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

		// A value of 0 or below means no visit is recorded, so the property is not sent.
		if (RankData.instance.ClanMemberLastVisitedTime > 0)
		{
			sender.GetReq().GetRequestInfo().SetPropTable((short)eProp.VISITED_TIME_CLAN_MEMBER_LIST, RankData.instance.ClanMemberLastVisitedTime);
		}

		sender.GetReq().GetRequestInfo().SetPropTable((short)eProp.CONVER_TYPE, (int)eItemConver.ITEM_CONVER_MINUS);

		sender.Send(delegate(gc_ls_player_event_polling_ans ans)
		{
			int result = ans.GetResult();
			
			int dailyRewardCnt = 0;
			int newBadgeLeagueCnt = 0;
			int newBadgeFriendCnt = 0;
			// Reset before parsing, so a failed answer leaves mission state at 0 rather than the
			// values from an earlier poll.
			m_daily_mission_count = 0;
			m_daily_mission_reward = 0;
			game_item_info intentDailyReward = null;
			game_cup_no_table_info cupNoInfo = null;

			if (result == Common.ErrorCode.SUCCESS)
			{
				packType = ans.GetAnswerInfo().GetPropTable((short)eProp.MAIL_PACK_TYPE);
				packRemainTime = ans.GetAnswerInfo().GetPropTable((short)eProp.MAIL_PACK_REMAIN_TIME);
				packExpiredTime = ans.GetAnswerInfo().GetPropTable((short)eProp.MAIL_PACK_EXPIRED_TIME);

				// Type 1 stores the starter pack close time and type 3 the monthly reset time,
				// both derived from the expired-time value.
				if(packType == 1)
				{
					ShopDataManager.starterPackCloseTime = Common.Util.GetCloseTimeFromRemainTime(packExpiredTime);
				}
				else if(packType == 3)
				{
					ShopDataManager.monthlyPackResetTime = Common.Util.GetCloseTimeFromRemainTime(packExpiredTime);
				}

				int curTime = ans.GetAnswerInfo().GetPropTable((short)eProp.CUR_TIME);
				// Sets the gap that InitDailyReward and the reward popup add to local time.
				Common.Util.SetTimeGap(curTime);

				dailyRewardCnt = ans.GetAnswerInfo().GetPropTable((short)eProp.POLLING_DAILY_REWARD_COUNT);
				newBadgeFriendCnt = ans.GetAnswerInfo().GetPropTable((short)eProp.POLLING_NEW_BADGE_COUNT);
				newBadgeLeagueCnt = ans.GetAnswerInfo().GetPropTable((short)eProp.POLLING_NEW_BADGE100_LEAGUE);
				max_clan_mission_no = ans.GetAnswerInfo().GetPropTable((short)eProp.CLAN_ACQUIRE_COUNT);
				mClanNo = ans.GetAnswerInfo().GetPropTable((short)eProp.CLAN_CLAN_NO);
				mClanNewbieCount = ans.GetAnswerInfo().GetPropTable((short)eProp.NEW_CLAN_MEMBER_CNT);

				PlayerDataManager.instance.maxClanMissionNo = max_clan_mission_no;

				m_daily_mission_count = ans.GetAnswerInfo().GetPropTable((short)eProp.DAILY_MISSION_ACQUIRE_COUNT);
				m_daily_mission_reward = ans.GetAnswerInfo().GetPropTable((short)eProp.DAILY_MISSION_REWARD_COMPLETE);
				m_dailyQuestInfo = new game_daily_mission_info(ans.GetDailyMissionInfo());

				cupNoInfo = new game_cup_no_table_info(ans.GetCupNoInfo());

				if(mClanNewbieCount > 0)
				{
					m_goClanButton.transform.Find("shine").gameObject.SetActive(true);
					m_goClanButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
				}

				CupManager.instance.t1CouponAcquireCnt = ans.GetAnswerInfo().GetPropTable((short)eProp.COUPON_ACHIEVEMENT_CNT);

				// Reward data is built only outside the tutorial; during it, OnComplete gets a
				// positive count with a null reward, which OnMainEventPolling treats as no reward.
				if (dailyRewardCnt > 0 && DataManager.instance.tutorial == 0)
				{
					m_dailyRewardTable = new game_daily_reward_table_info(ans.GetDailyRewardTable());
					DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
					DataManager.instance.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
					intentDailyReward = new game_item_info(ans.GetObtainedRewards());
				}

				if (newBadgeLeagueCnt > 0)
				{
					m_spAchieveBadge.gameObject.SetActive(true);
				}
				else
				{
					m_spAchieveBadge.gameObject.SetActive(false);
				}

				if (newBadgeFriendCnt > 0)
				{
					m_spMessageBadge.gameObject.SetActive(true);
					m_lbMessageBadgeCnt.text = newBadgeFriendCnt.ToString();
				}
				else
				{
					m_spMessageBadge.gameObject.SetActive(false);
				}

				// For each cup, pivotInt is its unlock level and dailyCId the daily cup's level,
				// both 0 when LimitLv lacks them. The easy cup is skipped once the player reaches
				// the daily cup level, and the daily cup is skipped below it; at level 20 with a
				// daily level of 15, the daily cup is checked and the easy cup is not.
				foreach (KeyValuePair<short, int> data in cupNoInfo.GetCupNoTable())
				{
					int pivotInt = 0;
					CupManager.instance.LimitLv.TryGetValue(data.Key, out pivotInt);

					int dailyCId = 0;
					CupManager.instance.LimitLv.TryGetValue((int)eCupNo.CUP_DAILY, out dailyCId);
					int plyLv = PlayerDataManager.instance.GetPlayerLevel();

					if (data.Key == (int)eCupNo.CUP_EASY && plyLv >= dailyCId)
					{
						continue;
					}
					else if (data.Key == (int)eCupNo.CUP_DAILY && plyLv < dailyCId)
					{
						continue;
					}
					
					if(plyLv >= pivotInt && RankData.instance.IsCupButtonNew(data.Key, data.Value))
					{
						m_needCupNewBadge = true;
					}
				}
			}
			else
			{
			}

			OnComplete(dailyRewardCnt, intentDailyReward, result);
		});
	}

	/// <summary>
	/// Unhooks any previous countdown, then shows the banner at packType - 1 and hides the rest, so
	/// type 0 hides them all. Type 1 then starts the starter countdown; types 2 and 3 set up the
	/// monthly banner.
	/// </summary>
	private void RefreshPackInfo()
	{
		if (mRemainSandClock != null)
		{
			mRemainSandClock.closeTimeEvent -= PackEventClose;
			mRemainSandClock.CloseTimeObject();
			mRemainSandClock = null;
		}

		for (int i = 0; i < packItemObject.Length; ++i)
		{
			if (i == packType - 1)
				packItemObject[i].SetActive(true);
			else
				packItemObject[i].SetActive(false);
		}

		switch(packType)
		{
			case 1:
				ShowStarterPack();
				break;
			case 2:
				ShowMonthlyPack(false);
				break;
			case 3:
				ShowMonthlyPack(true);
				break;
		}
	}

	/// <summary>
	/// Opens the starter pack shop when the pack is offered, the auto-show flag is set and there is
	/// no tutorial; the flag is cleared first, so later calls only reopen the gate. The gate opens
	/// before BuyStarterPack because that method returns while the gate is closed.
	/// </summary>
	void ShowStarterPackForce()
	{
		if (packType == 1
			&& GameManager.isShowStarterPack
			&& DataManager.instance.tutorial == 0)
		{
			GameManager.isShowStarterPack = false;
			enableClick = true;
			BuyStarterPack();
		}
		else
		{
			enableClick = true;
		}
	}

	/// <summary>
	/// Fired when the starter countdown ends; switches to the type 2 banner at index 1 and drops
	/// the clock.
	/// </summary>
	private void PackEventClose()
	{
		if (mRemainSandClock != null)
		{
			mRemainSandClock.closeTimeEvent -= PackEventClose;
			mRemainSandClock.CloseTimeObject();
			mRemainSandClock = null;
		}

		packType = 2;
			
		packItemObject[0].SetActive(false);
		packItemObject[1].SetActive(true);
		packItemObject[2].SetActive(false);
	}

	/// <summary>
	/// Needs packItemObject[0] to contain TimeIcon with a RemainTimeClockManager; that clock raises
	/// closeTimeEvent into PackEventClose.
	/// </summary>
	void ShowStarterPack()
	{
		UISprite ClockIcon = packItemObject[0].transform.Find("TimeIcon").GetComponent<UISprite>();
		mRemainSandClock = ClockIcon.gameObject.GetComponent<RemainTimeClockManager>();
		mRemainSandClock.closeTimeEvent += new RemainTimeClockManager.CloseTimeEvent(PackEventClose);

		StartCoroutine(mRemainSandClock.StartRemainClockAnimation((int)packExpiredTime, true));
	}

	/// <summary>
	/// Clears the starter auto-show flag, so in a monthly pack state ShowStarterPackForce only
	/// reopens the gate. With isBuy true the remaining days go into Label-Day.
	/// </summary>
	void ShowMonthlyPack(bool isBuy)
	{
		GameManager.isShowStarterPack = false;

		if(isBuy == true)
		{
			UILabel remainTime = packItemObject[2].transform.Find("Label-Day").GetComponent<UILabel>();
			remainTime.text = string.Format("{0}", packRemainTime);
		}
	}

	/// <summary>
	/// mIsBuyPack makes ShopBuyCompleted re-poll after the purchase.
	/// </summary>
	public void BuyStarterPack()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		mIsBuyPack = true;
		shopUIManager.OpenPackShop((int)eMoneyNo.GEM_10000);
	}

	public void BuyMonthlyPack()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		mIsBuyPack = true;
		shopUIManager.OpenPackShop((int)eMoneyNo.MONTHLY_PACK);
	}
	
	/// <summary>
	/// Opens the monthly info with the days left; the gate reopens through the shop callbacks.
	/// </summary>
	public void GetMonthlyPack()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		shopUIManager.OpenMonthlyPackInfo(packRemainTime);
	}

	/// <summary>
	/// Last link of the startup chain: applies the polling answer to banners, the attendance board,
	/// the review popup, the cup button, the operators, the middle panel and the clan timeline.
	/// </summary>
	void OnMainEventPolling(int dailyRewardCnt, game_item_info reward, int result)
	{
		if (result == Common.ErrorCode.SUCCESS)
		{
			// 스타터팩 노출 및 만료 기간 Display
			RefreshPackInfo();

			if (dailyRewardCnt > 0 && reward != null)
			{
				InitDailyReward(dailyRewardCnt);

				int rewardItemNo = 0;
				int rewardItemCnt = 0;

				Dictionary<short, int>.Enumerator rewardItr = reward.GetItemTable().GetEnumerator();
				while (rewardItr.MoveNext())
				{
					rewardItemNo = rewardItr.Current.Key;
					rewardItemCnt = rewardItr.Current.Value;
				}

				StartCoroutine(ShowDailyRewardStampAndPopup(rewardItemNo, rewardItemCnt));
			}
			
			// It shows only when dailyRewardCnt is 0 or less, so it never appears together with
			// the attendance popup.
			StartCoroutine(ShowEvaluatePopup(dailyRewardCnt));

			// With the auto-show flag clear, input opens now. With the flag set and no reward,
			// ShowStarterPackForce opens it. With the flag set and a reward shown, the gate stays
			// closed until DailyRewardClose.
			if (GameManager.isShowStarterPack == false)
			{
				enableClick = true;	
			}
			else if(dailyRewardCnt <= 0 || reward == null)
			{
				ShowStarterPackForce();
			}

			// Runs here because it reads m_needCupNewBadge from this answer.
			InitChallengeStatus();//챌린지 컵은 리그 로딩 후 활성화

			if (DataManager.instance.tutorial == 0)
			{
				m_goOperator_dalvotix.SetActive(true);
				m_goOperator_cylarix.SetActive(false);
			}
			else
			{
				m_goOperator_dalvotix.SetActive(false);
				m_goOperator_cylarix.SetActive(false);
			}

			// 이벤트결과창 출력후 오브젝트 보여주도록
			transform.Find("PanelMid").gameObject.SetActive(true);
			
			// Unloads the previous menu once this one is ready, keeping the main atlas by name.
			LoadMenuManager.instance.DestroyBeforeMenu(atlasMain.name);

			InitClanTime();

			if (GameManager.isNewArticle == true)
			{
				m_goBoardBtnBadge.SetActive(true);
			}
		}
		else
		{
			enableClick = false;
			string errTitle = Localization.Localize("ERROR_POPUP_TITLE");
			string errMsg = Localization.Localize("POPUP_MAIN_EVENT_POLLING_ERROR");
			// The gate stays closed until the error popup's button handler runs.
			popupUIManager.OpenSinglePopup(errTitle, errMsg, Localization.Localize("OK"), 39);
		}
	}

	/// <summary>
	/// Starts a timeline session for the clan when none exists or is starting, ends it after the
	/// player leaves a clan, and loads the timeline prefab in both cases; LoadTimeline stops early
	/// if it already exists.
	/// </summary>
	private void InitClanTime()
	{
		if (mClanNo > 0 && !ClanManager.instance.timeLineInitialized && !ClanManager.instance.timeLineInitializing)
		{
			CylarixHubPlugin.InitTimelineSession(mClanNo.ToString());
			ClanManager.instance.timeLineInitializing = true;
		}
		else if (mClanNo == 0 && ClanManager.instance.timeLineInitialized)
		{
			CylarixHubPlugin.DestroyTimelineSession();
			ClanManager.instance.timeLineInitialized = false;
		}

		StartCoroutine(LoadTimeline());
	}
	
	/// <summary>
	/// After 1 s it plays the stamp tweens prepared in InitDailyReward, and after another 1 s it
	/// fills and shows the result popup. It needs m_goDailyRewardStamp, which InitDailyReward sets
	/// only when a board day equals the reward count.
	/// </summary>
	IEnumerator ShowDailyRewardStampAndPopup(int itemNo, int itemCnt)
	{
		yield return new WaitForSeconds(1f);

		m_goDailyRewardStamp.SetActive(true);
		m_goDailyRewardStamp.GetComponent<TweenScale>().enabled = true;
		m_goDailyRewardStamp.GetComponent<TweenAlpha>().enabled = true;
		m_goDailyRewardStamp.GetComponent<TweenScale>().PlayForward();
		m_goDailyRewardStamp.GetComponent<TweenAlpha>().PlayForward();

		yield return new WaitForSeconds(1f);

		long cur = Common.Util.GetCurTime() + Common.Util.timeGap;

		string title = string.Format(Localization.Localize("ATTENDENCE_TITLE"), Common.Util.TimeFormatStringMonth(cur));
		string msg = string.Empty;
		string itemName = string.Empty;
		switch (itemNo)
		{
		// 코인
		case 315:
			itemName = Localization.Localize("COIN");
			break;
		// 젬
		case 314:
			itemName = Localization.Localize("GOODS_NAME_GEM");
			break;
		// 클로바
		case 730:
			itemName = Localization.Localize("GOODS_NAME_CLOVER");
			break;
		// 연료
		case 725:
			itemName = Localization.Localize("GOODS_NAME_GASOLINE");
			break;
		// 쿠폰
		case 320:
			itemName = Localization.Localize("GOODS_NAME_COUPON");
			break;
		// 차량 카드
		default:
			// Car cards use a localized car name and exp cards their exp name; other numbers leave
			// the name empty.
			if (GarageDataManager.instance.IsValidCarCard((short)itemNo))
			{
				itemName = Localization.Localize(GarageDataManager.GetCarName((short)itemNo));
			}
			else if(GarageDataManager.IsExpCard((short)itemNo))
			{
				itemName = GarageDataManager.GetExpName((short)itemNo);
			}

			break;
		}

		msg = string.Format(Localization.Localize("MAIN_DAILY_POPUP_DETAIL"), itemName, itemCnt.ToString());

		m_lbDailyRewardPopupTitle.text = title;
		m_lbDailyRewardPopupDesc.text = msg;
		m_goDailyRewardPopup.SetActive(true);
	}

	/// <summary>
	/// Refreshes money so the granted reward shows; the back key also reaches this method.
	/// </summary>
	public void OnDailyRewardPopupButton()
	{
		RefreshPlayerInfo();
		m_goDailyRewardPopup.SetActive(false);
	}

	/// <summary>
	/// Fades the indicators named 1 to 6 from 0 to 1 over 0.5 s, adding a new TweenAlpha on each
	/// call.
	/// </summary>
	void RankTween()
	{
		for (int i = 0; i < 6; ++i)
		{
			GameObject go = goRankIndicatorList.transform.Find((i + 1).ToString()).gameObject;
			TweenAlpha twAlpha = go.AddComponent<TweenAlpha>();
			twAlpha.from = 0;
			twAlpha.to = 1;
			twAlpha.duration = 0.5f;
			twAlpha.PlayForward();
		}
	}

	/// <summary>
	/// Places one car per rank table row on the track, tweening from a previous point to the
	/// current one, and fills the rank number sprites. The player always drives Car_04; the other
	/// rows use Car_01 to Car_06 but skip Car_04.
	/// </summary>
	void CarTween()
	{
        SortedDictionary<long, player_league_rank_info> sortedRankTable = new SortedDictionary<long, player_league_rank_info>();
		long[] arrangeIndex = new long[6];

		int myLastCarNum = 1;
		bool isPointChanged = true;
		int maxPoint = 0;

		if(LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.FINISH)
		{
            // FINISH and RUNNING use races times 6, so 4 races give 24; other statuses use
            // MAX_LEAGUE_POINT.
            maxPoint = LeagueManager.instance.leagueRaceInfo.Count * 6;
		}
		else if(LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.RUNNING)
		{
            maxPoint = LeagueManager.instance.leagueRaceInfo.Count * 6;
		}
		else
		{
			maxPoint = LeagueManager.MAX_LEAGUE_POINT;
		}

        Dictionary<short, player_league_rank_info>.Enumerator rankItr = LeagueManager.instance.league_rank_table.GetLeagueRankTable().GetEnumerator();
		while (rankItr.MoveNext())
		{
			uint ownerNoHigh = (uint)rankItr.Current.Value.GetPropTable((short)eProp.OWNER_NO_HIGH);
			uint ownerNoLow = (uint)rankItr.Current.Value.GetPropTable((short)eProp.OWNER_NO);
			// Owner numbers come as two ints; each is cast to uint first so that a negative low
			// half does not sign-extend over the high half.
			long ownerNo = ((long)ownerNoHigh << 32) | ownerNoLow;
			// The rank table keys are ranks 1 to 6, so arrangeIndex maps rank - 1 to an owner;
			// SortedDictionary.Add throws on a duplicate owner number.
			arrangeIndex[rankItr.Current.Key - 1] = ownerNo;
			sortedRankTable.Add(ownerNo, rankItr.Current.Value);

			if(LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.FINISH)
			{
				int divisionNo = LeagueManager.instance.leagueInfo.GetPropTable((short)eProp.DIVISION_NO);
				int classNo = LeagueManager.instance.classNo;
				float point = rankItr.Current.Value.GetPropTable((short)eProp.LEAGUE_POINT);
				long ownerToken = ownerNo;
				int outRank = (int)point;
				if (RankData.instance.IsPointChangedForMain(divisionNo, classNo, ownerToken, outRank))
				{
					isPointChanged = true;
				}
			}
		}

		// Iterates in ascending owner number rather than rank order, so the rank is recovered from
		// arrangeIndex below.
		SortedDictionary<long, player_league_rank_info>.Enumerator it = sortedRankTable.GetEnumerator();
		while (it.MoveNext())
		{
			uint ownerNoHigh = (uint)it.Current.Value.GetPropTable((int)eProp.OWNER_NO_HIGH);
			uint ownerNoLow = (uint)it.Current.Value.GetPropTable((int)eProp.OWNER_NO);
			long ownerNo = ((long)ownerNoHigh << 32) | ownerNoLow;
			bool isMe = (ownerNo == AuthConnector.playerID);

			// 라벨링
			int rankId = 0;
			// Linear search for this owner's rank; 0 when absent.
			for (int i = 0; i < 6; ++i)
			{
				if (arrangeIndex[i] == ownerNo)
				{
					rankId = i + 1;
				}
			}

			int raceTime = it.Current.Value.GetPropTable((int)eProp.RACE_TIME);
			// Scales league points onto the MAX_LEAGUE_POINT track length.
			float curPoint = it.Current.Value.GetPropTable((int)eProp.LEAGUE_POINT) * LeagueManager.MAX_LEAGUE_POINT / maxPoint;
			float prePoint = 0f;

			long ownerToken = ownerNo;
			int outPrevRank = rankId;

			int outRank = (int)curPoint;
			int outPrevPoint = 0;
			int outPrevSkipCnt = 0;

			if (LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.FINISH)
			{
				int divisionNo = LeagueManager.instance.leagueInfo.GetPropTable((short)eProp.DIVISION_NO);
				int classNo = LeagueManager.instance.classNo;

				// In FINISH, RankData compares against the stored previous rank and point and is
				// saved after each car; RUNNING uses the amateur variant. outPrevSkipCnt becomes
				// the start point when points did not change.
				RankData.instance.LeagueRankForMain(divisionNo, classNo, ownerToken, outPrevRank, outRank, out outPrevPoint, out outPrevSkipCnt);
				RankData.instance.SerializeLeagueRankForMain();
			}
			else if(LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.RUNNING)
			{
				RankData.instance.AmateurLeagueRankForMain(ownerToken, outRank, out outPrevSkipCnt);
				RankData.instance.SerializeAmateurLeagueRankForMain();
			}

			if (isPointChanged)
			{
				prePoint = 0;
			}
			else
			{
				prePoint = outPrevSkipCnt;
			}

			float curCarPosX = 0;
			float preCarPosX = 0;
			float carFrontMaxPos = 179f;
			// Track mapping: y falls 11.16667 per point from 179, width grows by 1.070718 and
			// height by 1.08537 per point, and duration is points / 24 s. For curPoint 12: y 45,
			// width about 0.44, height about 0.37, duration 0.5 s, and the player's x (271.125 -
			// 45) * 32 / 268 = 27.
			float curCarPosY = (-11.16667f * curPoint) + carFrontMaxPos;
			float preCarPosY = (-11.16667f * prePoint) + carFrontMaxPos;
			float curCarWidth = 0.194f * Mathf.Pow(1.070718f, curPoint);
			float preCarWidth = 0.194f * Mathf.Pow(1.070718f, prePoint);
			float curCarHeight = 0.14f * Mathf.Pow(1.08537f, curPoint);
			float preCarHeight = 0.14f * Mathf.Pow(1.08537f, prePoint);	
			float tweenDelay = curPoint / 24f;

			string carName = string.Empty;

			// The player always uses Car_04 and indicator 4, with an orange number.
			if (isMe)
			{
				carName = "Car_04";

				preCarPosX = ((271.125f - preCarPosY) * 32) / 268;
				curCarPosX = ((271.125f - curCarPosY) * 32) / 268;

				goCarList.transform.Find(carName).transform.localScale = new Vector3(preCarWidth, preCarHeight, 1);
				goCarList.transform.Find(carName).transform.localPosition = new Vector3(preCarPosX, preCarPosY, 0);
				
				goCarList.transform.Find(carName).GetComponent<TweenPosition>().from = new Vector3(preCarPosX, preCarPosY, 0);
				goCarList.transform.Find(carName).GetComponent<TweenScale>().from = new Vector3(preCarWidth, preCarHeight, 1);
				goCarList.transform.Find(carName).GetComponent<TweenPosition>().to = new Vector3(curCarPosX, curCarPosY, 0);
				goCarList.transform.Find(carName).GetComponent<TweenScale>().to = new Vector3(curCarWidth, curCarHeight, 1);
				
				if (isPointChanged)
				{
					goCarList.transform.Find(carName).GetComponent<TweenPosition>().delay = 1f;
					goCarList.transform.Find(carName).GetComponent<TweenScale>().delay = 1f;
					goCarList.transform.Find(carName).GetComponent<TweenPosition>().duration = tweenDelay;
					goCarList.transform.Find(carName).GetComponent<TweenScale>().duration = tweenDelay;
				}
				else
				{
					goCarList.transform.Find(carName).GetComponent<TweenPosition>().duration = 0;
					goCarList.transform.Find(carName).GetComponent<TweenScale>().duration = 0;
				}

				// With no recorded race time the number sprite is cleared and FG and BG are
				// hidden, so StartShowRankNumber skips it. Otherwise the sprite is ranking_0 plus
				// rank plus _01, such as ranking_03_01, and stays hidden until the fade-in.
				if (Common.Util.IsEmptyRaceTime(raceTime))
				{
					goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject.SetActive(false);
					goRankIndicatorList.transform.Find("4").transform.Find("FG").GetComponent<UISprite>().spriteName = string.Empty;
					goRankNumList[4] = goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject;
					goRankIndicatorList.transform.Find("4").transform.Find("BG").gameObject.SetActive(false);
                }
				else
				{
					goRankIndicatorList.transform.Find("4").transform.Find("FG").GetComponent<UISprite>().spriteName = "ranking_0" + rankId + "_01";
					goRankIndicatorList.transform.Find("4").transform.Find("FG").GetComponent<UISprite>().color = new Color(1f, 0.3176471f, 0.07450981f);
					goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject.SetActive(false);
					goRankNumList[4] = goRankIndicatorList.transform.Find("4").transform.Find("FG").gameObject;
					goRankIndicatorList.transform.Find("4").transform.Find("BG").gameObject.SetActive(true);
                }
			}
			else
			{
				// Each other car follows its own lane line, with x derived from y using that
				// lane's anchor and slope. Case 4 first steps to 5, so the five other rows use
				// cars 1, 2, 3, 5 and 6.
				switch (myLastCarNum)
				{
					case 1:
						preCarPosX = ((preCarPosY - 240.2f) * 162) / 268;
						curCarPosX = ((curCarPosY - 240.2f) * 162) / 268;
						break;
					case 2:
						preCarPosX = ((preCarPosY - 236.02127f) * 94) / 268;
						curCarPosX = ((curCarPosY - 236.02127f) * 94) / 268;
						break;
					case 3:
						preCarPosX = ((preCarPosY - 222.2258f) * 31) / 268;
						curCarPosX = ((curCarPosY - 222.2258f) * 31) / 268;
						break;
					case 4:
						myLastCarNum += 1;
						preCarPosX = ((254.375f - preCarPosY) * 96) / 268;
						curCarPosX = ((254.375f - curCarPosY) * 96) / 268;
						break;
					case 5:
						preCarPosX = ((254.375f - preCarPosY) * 96) / 268;
						curCarPosX = ((254.375f - curCarPosY) * 96) / 268;
						break;
					case 6:
						preCarPosX = ((249.35f - preCarPosY) * 160) / 268;
						curCarPosX = ((249.35f - curCarPosY) * 160) / 268;
						break;
					default:
						break;
				}

				carName = "Car_0" + myLastCarNum;
				goCarList.transform.Find(carName).transform.localScale = new Vector3(preCarWidth, preCarHeight, 1);
				goCarList.transform.Find(carName).transform.localPosition = new Vector3(preCarPosX, preCarPosY, 0);
				
				goCarList.transform.Find(carName).GetComponent<TweenPosition>().from = new Vector3(preCarPosX, preCarPosY, 0);
				goCarList.transform.Find(carName).GetComponent<TweenScale>().from = new Vector3(preCarWidth, preCarHeight, 1);
				goCarList.transform.Find(carName).GetComponent<TweenPosition>().to = new Vector3(curCarPosX, curCarPosY, 0);
				goCarList.transform.Find(carName).GetComponent<TweenScale>().to = new Vector3(curCarWidth, curCarHeight, 1);
				
				if (isPointChanged)
				{
					goCarList.transform.Find(carName).GetComponent<TweenPosition>().delay = 1f;
					goCarList.transform.Find(carName).GetComponent<TweenScale>().delay = 1f;

					goCarList.transform.Find(carName).GetComponent<TweenPosition>().duration = tweenDelay;
					goCarList.transform.Find(carName).GetComponent<TweenScale>().duration = tweenDelay;
				}
				else
				{
					goCarList.transform.Find(carName).GetComponent<TweenPosition>().duration = 0;
					goCarList.transform.Find(carName).GetComponent<TweenScale>().duration = 0;
				}

				if (Common.Util.IsEmptyRaceTime(raceTime))
				{
					goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("FG").GetComponent<UISprite>().spriteName = string.Empty;
					goRankNumList[myLastCarNum] = goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("FG").gameObject; // 해당 번호 목록 변수에 담아두기
					goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("FG").gameObject.SetActive(false);
					goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("BG").gameObject.SetActive(false);
                }
				else
				{
					goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("FG").GetComponent<UISprite>().spriteName = "ranking_0" + rankId + "_01";
					goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("FG").GetComponent<UISprite>().color = new Color(0.1764706f, 1f, 0.6f);
					goRankNumList[myLastCarNum] = goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("FG").gameObject; // 해당 번호 목록 변수에 담아두기
					goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("FG").gameObject.SetActive(false);
					goRankIndicatorList.transform.Find(myLastCarNum.ToString()).transform.Find("BG").gameObject.SetActive(true);
                }

				// Next car slot for the other players.
				myLastCarNum += 1;
			}
		}

		goRankIndicatorList.gameObject.SetActive(true);
		goRankIndicatorList.gameObject.GetComponent<TweenPosition>().enabled = false;

		// With changed points the rank numbers wait 1.8 s, after the cars' 1 s tween delay;
		// otherwise they appear at once.
		if (isPointChanged)
		{
			OnCarTweenPosFinished(1.8f);
		}
		else
		{
			OnCarTweenPosFinished(0);
		}
	}

	/// <summary>
	/// Used at startup and again when the options screen reports a player info change.
	/// </summary>
	void InitPlayerValue()
	{
		labelPlayerLv.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerLevel());
		labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
		labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
		sliderPlayerExp.value = playerMgrInstance.GetPlayerExpSlider();
		labelPlayerName.text = DataManager.instance.playerNickName;
	}

	public void onCooperationButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(CoMissionButtonEffect());
	}

	/// <summary>
	/// Resets clanMissionNo to 0 before opening the clan mission menu.
	/// </summary>
	IEnumerator CoMissionButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		StageManager.instance.clanMissionNo = 0;
		StartCoroutine(LoadUI("UIClanMission", "ClanMission"));
	}

	public void onMissionButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(MissionButtonEffect());
	}

	/// <summary>
	/// Practice and Bluetooth load at once, without the 0.1 s wait used by the other buttons.
	/// </summary>
	public void onPracticeButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(LoadUI("UIPractice", "Practice"));
	}

	public void onBlueToothButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(LoadUI("UIBlueTooth", "BlueTooth"));
	}

	IEnumerator MissionButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadUI("UIMission", "Mission"));
	}

	public void onGarageButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(GarageButtonEffect());
	}

	/// <summary>
	/// Sets main as the return path and turns on garage mode before loading the dual garage.
	/// </summary>
	IEnumerator GarageButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;
		GameManager.isGarageMode = true;

		StartCoroutine(LoadUI("UIDualGarage", "DualGarage"));
	}

	/// <summary>
	/// A league that is before start and not empty first asks for confirmation. OnRightBtn with
	/// LEAGUE_ENTRY continues to LeagueButtonEffect, and the left button reopens the gate.
	/// </summary>
	public void onLeagueGoButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		if (LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.BEBORE_AND_NOT_EMPTY)
		{
			popupUIManager.OpenChoosePopup(Localization.Localize("TITLE_LEAGUE"), Localization.Localize("MUI_LEAGUEJOIN_AMA"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)eBugCode.LEAGUE_ENTRY);
			return;
		}

		StartCoroutine(LeagueButtonEffect());
	}

	IEnumerator LeagueButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		// Finished leagues open the League view; other statuses open the amateur view.
		if (LeagueManager.instance.LeagueProgress == (int)eLeagueStatus.FINISH)
		{
			StartCoroutine(LoadUI("UILeague", "League"));
		}
		else
		{
			StartCoroutine(LoadUI("UILeague", "LeagueAmateur"));
		}
	}

	public void onCupButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(CupButtonEffect());
	}

	IEnumerator CupButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadUI("UICup", "UIChallengeCup"));
	}

	public void onCrewButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(CrewButtonEffect());
	}

	IEnumerator CrewButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadUI("UICrewSystem", "CrewSystemMain"));
	}

	public void onAchievementButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(AchievementButtonEffect());
	}

	IEnumerator AchievementButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadUI("UIAchievement", "Achievement"));
	}

	public void OnClanClick()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(ClanButtonEffect());
	}

	/// <summary>
	/// max_clan_mission_no comes from polling and is -1 until the answer arrives.
	/// </summary>
	IEnumerator ClanButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		if (max_clan_mission_no >= 0)
		{
			StartCoroutine(LoadUI("UIClan", "Clanner"));
		}
		else
		{
			StartCoroutine(LoadUI("UIClan", "NonClanner"));
		}
	}

	public void onPartsButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(PartsButtonEffect());
	}

	IEnumerator PartsButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;
		GameManager.purchasePathMode = GameManager.PurchasePath.PATH_MAIN;
		StartCoroutine(LoadUI("UIGacha", "Gacha"));
	}

	public void onMessageButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(MessageButtonEffect());
	}

	IEnumerator MessageButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;
		GameManager.purchasePathMode = GameManager.PurchasePath.PATH_MAIN;
		StartCoroutine(LoadUI("Message", "Message"));
	}

	/// <summary>
	/// Leaves the gate open; it shows the login guide or, when connected to Google Play Games, the
	/// achievements.
	/// </summary>
	public void OnGoogleLogInButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		UISoundEffectPlayer.PlayClip(EffectName.BASIC);

		bool result = CylarixHubPlugin.IsConnectGooglePlayGames();
		
		if (result == false)
		{
			CylarixHubPlugin.ShowLoginGuidePage();
		}
		else
		{
			GooglePlayServiceHelper.ShowAchieveMents();
		}
	}

	/// <summary>
	/// The confirmation answer comes back to OnRightBtn with LOG_OUT.
	/// </summary>
	public void OnGoogleLogOutButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		popupUIManager.OpenChoosePopup(Localization.Localize("MAIN_ACCOUNT_LOGOUT_TITLE"), Localization.Localize("MAIN_ACCOUNT_LOGOUT"), Localization.Localize("CANCEL"), Localization.Localize("OK"), (int)eBugCode.LOG_OUT);
	}

	/// <summary>
	/// Found once under the parent as GameOptions and reused afterwards.
	/// </summary>
	private GameObject goOptions;
	public void onOptionButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;
		StartCoroutine(OptionButtonEffect());
	}

	/// <summary>
	/// Hooks the options callbacks and detaches the shop close handler while options are open;
	/// CloseGameOption reverses both. The gate reopens right away, but OnBackKey ignores presses
	/// while options are active.
	/// </summary>
	IEnumerator OptionButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);
		
		if (m_goMoreButtonGroup.activeSelf == true)
		{
			m_goMoreButtonGroup.SetActive(false);
		}

		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;

		if (goOptions == null)
		{
			goOptions = transform.parent.Find("GameOptions").gameObject;
		}

		gameOptionUIManager = goOptions.GetComponent<GameOptionsUIManager>();

		if (gameOptionUIManager != null)
		{
			gameOptionUIManager.changePlayerInfo += new GameOptionsUIManager.ChangePlayerInfo(ChangePlayerInfo);
			gameOptionUIManager.closeGameOptionPopup += CloseGameOption;
			shopUIManager.shopCloseButtnClicked -= new ShopUIManager.ShopCloseButtnClicked(ShopCloseButtonClicked);
		}

		goOptions.SetActive(true);
		enableClick = true;
	}

	/// <summary>
	/// Restores shop close handling and drops the options callbacks.
	/// </summary>
	void CloseGameOption()
	{
		shopUIManager.shopCloseButtnClicked += new ShopUIManager.ShopCloseButtnClicked(ShopCloseButtonClicked);

		if (gameOptionUIManager != null)
		{
			gameOptionUIManager.changePlayerInfo -= new GameOptionsUIManager.ChangePlayerInfo(ChangePlayerInfo);
			gameOptionUIManager.closeGameOptionPopup -= CloseGameOption;
			gameOptionUIManager = null;
		}
	}

	void ChangePlayerInfo()
	{
		InitPlayerValue();
	}

	/// <summary>
	/// Picks the title and text from the parent object's name. An unrecognized parent reopens the
	/// gate without a popup; otherwise the gate waits for the popup's button handler.
	/// </summary>
	public void LockedButtonClicked(GameObject target)
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		string parentName = target.transform.parent.name;

		string title = string.Empty;
		string desc = string.Empty;

		if(parentName.Equals("Co-Mission_lock"))
		{
			title = Localization.Localize("COMISSION_TITLE");
			desc = Localization.Localize("MSG_MAIN_CLANMISSIONCLS");
		}
		else if (parentName.Equals("Cup_lock"))
		{
			title = Localization.Localize("TITLE_CHALLENGE_CUP");
			desc = Localization.Localize("MSG_MAIN_CUPCLS");
		}
		else if(parentName.Equals("League_lock"))
		{
			title = Localization.Localize("TITLE_LEAGUE");
			desc = Localization.Localize("MSG_MAIN_LEAGUECLS");
		}
		else if(parentName.Equals("Clan_lock"))
		{
			title = Localization.Localize("CLAN_CLAN");
			desc = Localization.Localize("MSG_MAIN_CLANCLS");
		}
		else
		{
			enableClick = true;
			return;
		}

		popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), 1);
	}

	/// <summary>
	/// Loads a prefab from a bundle and adds it under the cached camera parent; nothing is added
	/// when the loader returns null.
	/// </summary>
	IEnumerator LoadOption(string bundleName, string assetName)
	{
		GameObject pref = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(bundleName, assetName, delegate(GameObject result)
		{
			pref = result;
		}));

		if (pref != null)
		{
			NGUITools.AddChild(goCamera, pref);
		}
	}

	/// <summary>
	/// Each handler hooked here is unhooked in RemovePopupDelegate, which runs on destroy, after
	/// LoadUI and on disconnect, so a new handler needs its matching removal there.
	/// </summary>
	private void AddPopupDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		popupUIManager.pushPopupCloseBtn += OnCloseBtn;
		popupUIManager.pushChoosePopupLeftBtn += OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += OnRightBtn;
		shopUIManager.shopBuyItemResult += new ShopUIManager.ShopBuyItemResult(ShopBuyCompleted);
		shopUIManager.shopCloseButtnClicked += new ShopUIManager.ShopCloseButtnClicked(ShopCloseButtonClicked);

		FriendDataManager.instance.loadInvitePlayerCylarixHub += LoadInviteListComplete;
		FriendDataManager.instance.failLoadInvitePlayer += LoadInviteListFailed;
	}

	void OnDestroy()
	{
		RemovePopupDelegate();
	}

	/// <summary>
	/// Also ends the starter countdown so its event no longer calls into this object. This can run
	/// more than once, after LoadUI and again in OnDestroy; removing a delegate that is not
	/// attached has no effect in C#.
	/// </summary>
	private void RemovePopupDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
		popupUIManager.pushPopupCloseBtn -= OnCloseBtn;
		popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= OnRightBtn;
		shopUIManager.shopBuyItemResult -= new ShopUIManager.ShopBuyItemResult(ShopBuyCompleted);
		shopUIManager.shopCloseButtnClicked -= new ShopUIManager.ShopCloseButtnClicked(ShopCloseButtonClicked);

		FriendDataManager.instance.loadInvitePlayerCylarixHub -= LoadInviteListComplete;
		FriendDataManager.instance.failLoadInvitePlayer -= LoadInviteListFailed;

		if (mRemainSandClock != null)
		{
			mRemainSandClock.closeTimeEvent -= PackEventClose;
			mRemainSandClock.CloseTimeObject();
			mRemainSandClock = null;
		}
	}

	/// <summary>
	/// Closing any popup only reopens the gate.
	/// </summary>
	public void OnCloseBtn(int popupType)
	{
		enableClick = true;
	}

	/// <summary>
	/// DISCONNECT_GAME reloads the main menu, unhooks events, destroys this object and frees the
	/// atlas texture. SINGLE_UPDATE refreshes money. REQUEST_FAIL re-polls and leaves the gate to
	/// the answer. Other types reopen the gate.
	/// </summary>
	public void OnOkBtn(int popupType)
	{
		if (popupType == (int)eBugCode.DISCONNECT_GAME)
		{
			MainMenuManager mainMenu = GameObject.Find("UI Root").GetComponent<MainMenuManager>();
			mainMenu.OnMainReloading();

			RemovePopupDelegate();
			NGUITools.Destroy(gameObject);
			// The texture is unloaded and the reference cleared so the shared atlas material no
			// longer holds it.
			Resources.UnloadAsset((UnityEngine.Object)atlasMain.spriteMaterial.mainTexture);
			atlasMain.spriteMaterial.mainTexture = null;
			Resources.UnloadUnusedAssets();
		}
		else if (popupType == (int)eBugCode.SINGLE_UPDATE)
		{
			labelPlayerGem.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
			labelPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
			enableClick = true;
		}
		else if (popupType == (int)eBugCode.REQUEST_FAIL)
		{
			RequestMainEventPolling(OnMainEventPolling);
		}
		else
		{
			enableClick = true;
		}
	}

	/// <summary>
	/// Declining any choice popup only reopens the gate.
	/// </summary>
	public void OnLeftBtn(int popupType)
	{
		enableClick = true;
	}

	/// <summary>
	/// Confirms the choice popups opened by this menu: logout keeps the gate closed, league entry
	/// continues to the league menu, and quit ends the application; any other type reopens the
	/// gate.
	/// </summary>
	public void OnRightBtn(int popupType)
	{
		if (popupType == (int)eBugCode.LOG_OUT)
		{
			enableClick = false;
			CylarixHubPlugin.Logout();
		}
		else if(popupType == (int)eBugCode.LEAGUE_ENTRY)
		{
			StartCoroutine(LeagueButtonEffect());
		}
		else if (popupType == (int)eBugCode.QUIT_GAME)
		{
			Application.Quit();
		}
		else
		{
			enableClick = true;
		}
	}

	/// <summary>
	/// 팝업 창을 띄우지못하는 오류가 난 상태에서 에러를 초기화면에 표시해준다.
	/// </summary>
	/// <param name="resultCode">에러 코드</param>
	/// <param name="isBack">확인 버튼 두고 Main으로 되돌릴 건지</param>
	public void ShowErrorResult(int resultCode, bool isBack)
	{
		string errTitle = Localization.Localize("ERROR_POPUP_TITLE");
		string errMsg = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
		// isBack uses DISCONNECT_GAME, so OK reloads the main menu; otherwise type 1 is used and
		// the OK handler reopens the gate.
		if (isBack == true)
		{
			popupUIManager.OpenSinglePopup(errTitle, errMsg, Localization.Localize("OK"), (int)eBugCode.DISCONNECT_GAME);
		}
		else
		{
			popupUIManager.OpenSinglePopup(errTitle, errMsg, Localization.Localize("OK"), 1);
		}
	}

	GameObject goTimeline;
	/// <summary>
	/// Closed and open x of the timeline before scaling by PanelBG's x scale; at scale 1 it rests
	/// at -945 and slides to -256.
	/// </summary>
	float timelinePosX = -945f;
	float timelineToX = -256f;

	/// <summary>
	/// Loads the timeline once. BgPanel is offset by +256 (scaled), so after the slide to -256 it
	/// sits at the parent's origin. After 0.2 s the handle gets a one-shot click bound to
	/// OnHandleOpen.
	/// </summary>
	IEnumerator LoadTimeline()
	{
		if (goTimeline != null)
			yield break;

		string bundleName = "UIMain";
		string assetName = "MainTimeLine";

		GameObject pref = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(bundleName, assetName, delegate (GameObject result)
		{
			pref = result;

			if (pref != null)
			{
				goTimeline = NGUITools.AddChild(gameObject, pref);
				goTimeline.transform.localPosition = new Vector3(timelinePosX * transform.Find("PanelBG").localScale.x, 0, 0);
				goTimeline.transform.Find("BgPanel").localPosition = new Vector3(-timelineToX * transform.Find("PanelBG").localScale.x, 0, 0);
				goTimeline.GetComponent<UIMainTimeLine>().owner = this;
				goTimeline.GetComponent<UIMainTimeLine>().clanNo = mClanNo;
			}
		}));

		yield return new WaitForSeconds(0.2f);

		// Needs the prefab to have loaded, since goTimeline is set only inside that callback.
		UIEventTrigger evtTrigger = NGUITools.AddMissingComponent<UIEventTrigger>(goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").gameObject);
		EventDelegate.Add(evtTrigger.onClick, OnHandleOpen, true);
	}

	public void ShowArticlePage()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(BoardButtonClickEffect());
	}

	/// <summary>
	/// Tears down the timeline, waits for LoadMenuManager to load the next menu with this object
	/// and the atlas, then unhooks delegates so this menu stops handling the back key, popups and
	/// shop events.
	/// </summary>
	IEnumerator LoadUI(string bundleName, string assetName)
	{
		if (goTimeline != null)
		{
			goTimeline.GetComponent<UIMainTimeLine>().DestroyTimeLine();
		}

		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasMain, null, true));
		RemovePopupDelegate();
	}

	/// <summary>
	/// Slides over 0.25 s to the open or closed x, scaled like LoadTimeline, turns the handle
	/// arrow, and calls the matching one-shot finish handler when done.
	/// </summary>
	void TweenTimeline(bool forward)
	{
		TweenRotation arrowTween = goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle/Arrow").GetComponent<TweenRotation>();

		if (forward == true)
		{
			TweenPosition posTween = TweenPosition.Begin(goTimeline, 0.25f, new Vector3(timelineToX * transform.Find("PanelBG").localScale.x, 0, 0));
			
			EventDelegate.Add(posTween.onFinished, OnTimlineOpenFinish, true);

			arrowTween.PlayForward();
		}
		else
		{
			TweenPosition posTween = TweenPosition.Begin(goTimeline, 0.25f, new Vector3(timelinePosX * transform.Find("PanelBG").localScale.x, 0, 0));
			
			EventDelegate.Add(posTween.onFinished, OnTimlineCloseFinish, true);

			arrowTween.PlayReverse();
		}
	}

	/// <summary>
	/// The collider stays off until the slide finishes, so taps during the slide are ignored; child
	/// panels go up 10 depths to draw above the lobby.
	/// </summary>
	public void OnHandleOpen()
	{
		goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = false;
		goTimeline.transform.Find("BgPanel").gameObject.SetActive(true);

		UIPanel[] childPanels = goTimeline.transform.GetComponentsInChildren<UIPanel>(true);
		foreach(UIPanel panel in childPanels)
		{
			panel.depth += 10;
		}

		TweenTimeline(true);
	}

	public void OnHandleClose()
	{
		goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = false;
		TweenTimeline(false);
	}

	/// <summary>
	/// Re-arms the handle as a one-shot close, so taps alternate between opening and closing.
	/// </summary>
	public void OnTimlineOpenFinish()
	{
		EventDelegate.Add(goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<UIEventTrigger>().onClick, OnHandleClose, true);
		goTimeline.GetComponent<UIMainTimeLine>().OnChatOpen();
		goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = true;
	}

	public void OnTimlineCloseFinish()
	{
		goTimeline.transform.Find("BgPanel").gameObject.SetActive(false);
		EventDelegate.Add(goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<UIEventTrigger>().onClick, OnHandleOpen, true);
		goTimeline.GetComponent<UIMainTimeLine>().OnChatClose();
		goTimeline.transform.Find("chat_base/base_mid/base_side_R/Handle").GetComponent<BoxCollider>().enabled = true;
	}


	/// <summary>
	/// Clears the new-article flag and badge before opening the board.
	/// </summary>
	IEnumerator BoardButtonClickEffect()
	{
		yield return new WaitForSeconds(0.1f);
		GameManager.isNewArticle = false;
		m_goBoardBtnBadge.SetActive(false);
		CylarixHubPlugin.ShowArticlePage(0);
		enableClick = true;
	}

	public void ShowCollection()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		StartCoroutine(CollectionButtonClickEffect());
	}

	IEnumerator CollectionButtonClickEffect()
	{
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(LoadUI("UICarCollection", "CarCollection"));
	}

	/// <summary>
	/// Toggles the extra button group. With invites on, the sub collection button shows and the
	/// layout is event 6.4, practice 90, background -36; otherwise event -78.52, practice 6.4,
	/// background -114.
	/// </summary>
	public void OnMoreButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}

		if (m_goMoreButtonGroup.activeSelf == true)
		{
			m_goMoreButtonGroup.SetActive(false);
		}
		else
		{
			m_goMoreButtonGroup.SetActive(true);
			m_goSubCollectionButton.SetActive(GameManager.isEnableInviteFriend);
			if (GameManager.isEnableInviteFriend)
			{
				m_goEventButton.SetActive(true);
				m_goEventButton.transform.localPosition = new Vector3(0, 6.4f, 0);
				m_goPracticeButton.transform.localPosition = new Vector3(0, 90, 0);
				m_trMoreGroupBg.localPosition = new Vector3(-2.66f, -36f, 0);
			}
			else
			{
				m_goEventButton.SetActive(true);
				m_goEventButton.transform.localPosition = new Vector3(0, -78.52f, 0);
				m_goPracticeButton.transform.localPosition = new Vector3(0, 6.4f, 0);
				m_trMoreGroupBg.localPosition = new Vector3(-2.66f, -114f, 0);
			}
		}
	}
	
	/// <summary>
	/// Proceeds only with at least one invite channel; otherwise it shows a not-yet-supported popup
	/// and reopens the gate.
	/// </summary>
	public void OnFriendButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}
		enableClick = false;

		if (FriendDataManager.instance.inviteChannelList != null && FriendDataManager.instance.inviteChannelList.Count > 0)
		{
			StartCoroutine(FriendButtonEffect());
		}
		else
		{
			enableClick = true;
			popupUIManager.OpenSinglePopup(string.Empty, Localization.Localize("LABEL_SUPPORT_NOT_YET"), Localization.Localize("OK"), 1);
		}
	}

	IEnumerator FriendButtonEffect()
	{
		yield return new WaitForSeconds(0.1f);

		if (m_goMoreButtonGroup.activeSelf == true)
		{
			m_goMoreButtonGroup.SetActive(false);
		}

		StartCoroutine(LoadUI("UIFriend", "Friend"));
	}

	/// <summary>
	/// Offers the review popup only when no daily reward was shown, the player has reached the
	/// configured level, and neither evaluated nor cancelled is recorded.
	/// </summary>
	IEnumerator ShowEvaluatePopup(int dailyRewardCnt)
	{
		yield return new WaitForSeconds(0.1f);
		int playerLevel = DataManager.instance.gameConfigInfo.GetPropTable((int)eProp.OPEN_REVIEW_LEVEL);
		bool isEvaluated;
		bool isCancled;
		RankData.instance.GetIsEvaluatedValue(out isEvaluated, out isCancled);
		if (dailyRewardCnt <= 0 && PlayerDataManager.instance.GetPlayerLevel() >= playerLevel && !isEvaluated && !isCancled)
		{
			m_goEvalAppleOkButton.SetActive(false);
			m_goEvalGoogleOkButton.SetActive(true);
			m_goEvaluationPopup.SetActive(true);
		}
	}

	/// <summary>
	/// Sends the review reward request and stores (true, true), so the popup is not offered again.
	/// </summary>
	public void OnEvaluateOkButton()
	{
		if (enableClick == false)
		{
			return;
		}
		
		RequestEvaluateReward();
		RankData.instance.SetIsEvaluatedValue(true, true);
	}

	/// <summary>
	/// A clover value of 0 in the answer shows the already-evaluated popup and keeps the gate
	/// closed until it is dismissed; any other value refreshes money, closes the popup and opens
	/// the store page.
	/// </summary>
	void RequestEvaluateReward()
	{
		NetSender<gc_ls_player_review_event_req, gc_ls_player_review_event_ans> sender = new NetSender<gc_ls_player_review_event_req, gc_ls_player_review_event_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)eProp.CONVER_TYPE, (int)eItemConver.ITEM_CONVER_MINUS);

		sender.Send(delegate(gc_ls_player_review_event_ans ans)
		{
			int result = ans.GetResult();

			if (result == Common.ErrorCode.SUCCESS)
			{
				int clover = ans.GetAnswerInfo().GetPropTable((short)eProp.ITEM_NO_CLOVER);

				if (clover == 0)
				{
					m_goEvaluationPopup.SetActive(false);
					enableClick = false;
					string errMsg = Localization.Localize("EVALUATE_ALREADY");
					popupUIManager.OpenSinglePopup(Localization.Localize("EVALUATE_TITLE"), errMsg, Localization.Localize("OK"), 0);
				}
				else
				{
					RefreshPlayerInfo();
					string url = string.Empty;
					url = "https://play.google.com/store/apps/details?id=com.example.racing";
					m_goEvaluationPopup.SetActive(false);
					Application.OpenURL(url);
					enableClick = true;
				}
			}
		});
	}

	/// <summary>
	/// Stores (true, true) like the OK button, so the popup is not offered again.
	/// </summary>
	public void OnEvaluateCancelButton()
	{
		if(enableClick == false)
		{
			return;
		}

		m_goEvaluationPopup.SetActive(false);
		RankData.instance.SetIsEvaluatedValue(true, true);
	}

	/// <summary>
	/// Stores only the evaluated flag; ShowEvaluatePopup still stops offering the popup because it
	/// requires both flags to be false.
	/// </summary>
	public void OnEvaluateCloseButton()
	{
		if (enableClick == false)
		{
			return;
		}

		m_goEvaluationPopup.SetActive(false);
		RankData.instance.SetIsEvaluatedValue(true, false);
	}

	/// <summary>
	/// All four code fields are cleared each time the panel opens.
	/// </summary>
	public void OnEventCodeButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}

		if(m_goMoreButtonGroup.activeSelf == true)
		{
			m_goMoreButtonGroup.SetActive(false);
		}

		m_lbEventDesc.text = Localization.Localize("EVENT_CODE_DESC");
		m_ipCodeInput_1.value = string.Empty;
		m_ipCodeInput_2.value = string.Empty;
		m_ipCodeInput_3.value = string.Empty;
		m_ipCodeInput_4.value = string.Empty;
		m_plEventCodePopup.gameObject.SetActive(true);
	}

	/// <summary>
	/// Success closes the panel and shows a popup with the gate closed until its button is pressed;
	/// known error codes show their message in the panel, and other codes leave the LOADING text.
	/// </summary>
	public void OnEventCodeOkButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}

		m_lbEventDesc.text = Localization.Localize("LOADING");
		enableClick = false;
		RequestEventCode(delegate(int result)
		{
			enableClick = true;
			if (result == (int)Common.ErrorCode.SUCCESS)
			{
				enableClick = false;
				string errMsg = Localization.Localize("EVENT_CODE_SUCCESS");
				popupUIManager.OpenSinglePopup(Localization.Localize("EVENT_CODE"), errMsg, Localization.Localize("OK"), 0);
				m_plEventCodePopup.gameObject.SetActive(false);
			}
			else if (result == (int)Common.ErrorCode.RESULT_COUPON_CODE_AVAILABLE_TIME_EXPIRED)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_EXPIRED");
			}
			else if (result == (int)Common.ErrorCode.RESULT_COUPON_CODE_ALREADY_USED)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_ALREADY_USED");
			}
			else if (result == (int)Common.ErrorCode.RESULT_COUPON_NOT_EXIST)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_NOT_EXISTS");
			}
			else if (result == (int)Common.ErrorCode.RESULT_COUPON_CODE_ALREADY_TAKE)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_ALREADY_TAKED");
			}
			else if (result == (int)Common.ErrorCode.RESULT_COUPON_ACQUISITION_MAX)
			{
				m_lbEventDesc.text = Localization.Localize("EVENT_CODE_ERROR_REACH_MAX_CNT");
			}
			else
			{
				// 에러
			}
		});
	}

	public void OnEventCloseButtonClicked()
	{
		if (enableClick == false)
		{
			return;
		}

		m_plEventCodePopup.gameObject.SetActive(false);
	}

	void RequestEventCode(System.Action<int> OnComplete)
	{
		NetSender<gc_ls_player_coupon_code_req, gc_ls_player_coupon_code_ans> sender = new NetSender<gc_ls_player_coupon_code_req, gc_ls_player_coupon_code_ans>();
		// The four fields are joined with hyphens, so AB12, CD34, EF56 and GH78 become
		// AB12-CD34-EF56-GH78; empty fields still add their hyphen.
		string eventCode = m_ipCodeInput_1.value + "-" + m_ipCodeInput_2.value + "-" + m_ipCodeInput_3.value + "-" + m_ipCodeInput_4.value;
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetTextTable((short)eProp.NPKI, eventCode);
		sender.GetReq().GetRequestInfo().SetPropTable((short)eProp.CONVER_TYPE, (int)eItemConver.ITEM_CONVER_MINUS);

		sender.Send(delegate(gc_ls_player_coupon_code_ans answer)
		{
			gc_ls_player_coupon_code_ans ans = answer;

			int result = ans.GetResult();

			OnComplete((int)result);
		});
	}
	
	/// <summary>
	/// Called from outside when a new timeline message arrives; it only lights the clan badge.
	/// </summary>
	public void OnNewTimeLineMessage()
	{
		m_goClanButton.transform.Find("Sprite_badge").gameObject.SetActive(true);
	}
}
