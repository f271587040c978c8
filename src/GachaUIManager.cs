/*
 * Drives the card-draw screen: it loads its atlas, suspends the garage or mission view that opened
 * it, asks GachaDataManager for the draw list, and then reacts to that manager's success and error
 * events. From those events it shows draw results, the build and over-limit animations, a
 * catalogue and a coin shop. Requests go out through the data managers and replies come back
 * through the delegates wired in AddAllDelegate, so every step is split between a request method
 * and a callback. mIsEnableKey is the shared input lock: most handlers return while it is false,
 * clear it while a request or animation runs, and set it again when the step ends. mGachaState
 * records which sub-screen is showing and tells BackEvent and the animation callbacks what to do
 * next. Animation stages hand off through GachaAnimationHandler events, Invoke timers and
 * end-of-frame coroutines, guarded by the isRun flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Party;

public class GachaUIManager : MonoBehaviour {
	/// <summary>
	/// Sub-screen the manager is in. BackEvent switches on it, and STATE_NONE makes BackEvent
	/// ignore input once closing has begun. WaitDisable reads the build and over-limit animation
	/// values to hold back the draw reveal.
	/// </summary>
	private enum GachaState {
		STATE_NONE = 0,
		STATE_GACHA_MAIN = 1,
		STATE_GACHA_ANIM = 2,
		STATE_GACHA_MAKE_ANIM = 3,
		STATE_GACHA_OVERLIMIT_ANIM = 4,
		STATE_GACHA_NEW_CARD = 5,
		STATE_GACHA_EXIST_CARD = 6,
		STATE_GACHA_CATALOGUE = 7,
		STATE_GACHA_COIN_SHOP = 8,
	};
	/// <summary>
	/// These managers are static, so they outlive one instance. InitInstance fills each one only
	/// while it is null. The garage and mission-stage references are set back to null when that
	/// view is resumed, so a later instance looks them up again.
	/// </summary>
	private static PlayerDataManager playerDataManager = null;
	private static GarageDataManager garageDataManager;
	private static GachaDataManager gachaDataManager;
	private static ShopUIManager shopUIManager;
	private static PopupUIManager popupUIManager;
	private static GarageUIManager garageUIManager;
	private static UIMissionStage uiMissionStage;
	private static CrewDataManager crewDataManager;
	private RemainTimeClockManager mRemainSandClock;
	/// <summary>
	/// Level stat row of the crew member in the position slot. SetCrewInfo fills it, and it is
	/// passed to IsEnableOverLimit whenever an over-limit cost is worked out.
	/// </summary>
	private tellalix.protocol.game_crew_level_stat_info mEngineerStateInfo;
	public UIAtlas AtlasGacha;

	public UIPanel panelGacha;
	public UIPanel panelCatalogueScrollView;
	public UIPanel panelCoinShopScrollView;
	public UIPanel panelCatalogue;
	public UIPanel panelCoinShop;
	public UIPanel panelSorting;
	public GameObject[] gachaObject;
	public UIToggle[] toggleGacha;
	public UILabel labelGachaPoint;
	public UILabel labelTrophyCount;
	public UILabel labelCloverCount;
	public UIPanel panelTutorial;
	public GameObject[] tutorialCharacter;
	public GameObject[] tutorialObject;
	public UILabel labelTutorial;
	/// <summary>
	/// Card number of the last single draw or coin-shop purchase. The last digit marks the card
	/// variant, and the rest is shared by the normal (+1) and special (+2) numbers of one car, as
	/// the / 10 * 10 arithmetic below uses it.
	/// </summary>
	private int mResultCardNo;
	/// <summary>
	/// Input lock shared by the button handlers. It is false while a request, an animation or a
	/// scroll list build is pending.
	/// </summary>
	private bool mIsEnableKey;
	/// <summary>
	/// Selected draw type, 1 to 4. It is used both as the key into gachaTableDictionary and as the
	/// index into gachaObject, whose slot 0 is the shared frame.
	/// </summary>
	private short mGachaIndex;
	private GachaScrollList gachaScrollList;
	private GachaScrollList coinShopScrollList;
	private bool mIsGachaTutorial;
	/// <summary>
	/// True from StartSequenceGacha until ShowSequenceGachaFinish. It switches the animation chain
	/// to the multi-card path.
	/// </summary>
	private bool mIsSequenceGacha;
	public GameObject luckyObject;
	public UISprite[] luckyIcon;
	private GachaState mGachaState;
	public bool isNewCoinShop;
	public GameObject newCoinIcon;
	public UISprite tutorialDimBG;
	private bool mIsTutorialEnableKey;
	/// <summary>
	/// Starts true so the first ShowTutorialComment call passes its guard.
	/// </summary>
	private bool mIsTutorialComplete = true;
	private bool mIsTutorialSkip;
	/// <summary>
	/// Localized text for the current tutorial step, held between ShowTutorialComment and the
	/// delayed LoadString.
	/// </summary>
	private string fullComment = string.Empty;
	private int mEventExpiredSec;
	public UILabel labelRemainHours;
	public UILabel labelRemainMins;
	public GameObject eventObj;
	public UIButton btnCatalogue;

	/// <summary>
	/// Number of draws the sequence button will buy, worked out in SetSequenceButton. A value of 0
	/// disables that button.
	/// </summary>
	private int mSequenceGachaCount;
	/// <summary>
	/// Lucky point count of the current draw type, drawn as up to seven icons by RefreshLuckyPoint
	/// and replaced by each draw result.
	/// </summary>
	private int mCurLuckyPoint;
	private tellalix.protocol.game_gacha_info mGachaInfo;
	/// <summary>
	/// Which of the seven lucky icons ShowDiamondEffect lights next.
	/// </summary>
	private int diamondEffectIdx;
	/// <summary>
	/// Whether the current single coupon draw also spends clovers. StartBonusGacha and
	/// ShowExistCardBtn turn it off when clovers or coupons can no longer cover the draw.
	/// </summary>
	private bool mIsWithClover;
	public UIPanel panelGachaEffect;
	public Camera[] effectCarmera;
	public GameObject labelStart;
	public GameObject[] uiEffectObj;
	public GameObject[] uiSequenceCardObj;
	public GameObject[] carGradeObj;
	public ParticleSystem particleObj;
	public ParticleSystem[] starParticleObj;
	public ParticleSystem[] shineParticleObj;
	public UITexture targetCarTexture;
	public Animation gachaAnimation;
	public Animation gachaShineAnimation;
	public Animation gachaHighCardAnimation;
	private GachaAnimationHandler gachaHandler;
	private GachaAnimationHandler gachaShineHandler;
	private GachaAnimationHandler gachaHighCardHandler;
	private GachaAnimationHandler gachaMakeCardHandler;
	/// <summary>
	/// isRunGachaAni, isRunGachaShineAni and isRunEtcAni mark the draw, high-grade and build shine
	/// animations as running. Each finish method checks and clears its flag first, so a skip tap
	/// and the animation's own stop event cannot both run the follow-up.
	/// </summary>
	private bool isRunGachaAni;
	private bool isRunEtcAni;
	/// <summary>
	/// Set for a single draw above grade 3, so the first shine finish plays the second curtain pair
	/// instead of moving on.
	/// </summary>
	private bool isOpenGoldCurtain;
	public Animation[] curtainAnimation;
	public UITexture[] gachaAniBGTexture;
	public GameObject btnSequenceCloseObj;
	private bool isRunGachaShineAni;
	public UISprite[] carTypeIcon;
	public UISlider[] sliderCarInfo;
	public UILabel[] labelCarInfo;
	/// <summary>
	/// Set by ShowGachaCard(false). It is true only when neither the normal nor the special number
	/// of the drawn car is owned.
	/// </summary>
	private bool mIsNewCard;
	public GameObject objNormalGetCard;
	public GameObject objOverLimitGetCard;
	public UIButton btnAgain;
	/// <summary>
	/// Cost returned by IsEnableOverLimit, or -1 when over-limit is not offered. It is shown in the
	/// over-limit popups and checked against coins in StartOverLimit.
	/// </summary>
	private int mOverLimitCost;
	/// <summary>
	/// Owned car that an over-limit applies to, chosen in OverLimitCar: the normal number if owned,
	/// else the special one, else 0.
	/// </summary>
	private int mTargetCarNo;
	private bool mIsUniqueCard;
	public UISprite[] buildEffect;
	public UISprite[] uniqueIconEffect;
	/// <summary>
	/// Multiplier for the speed label. It stays 1 unless GameSettings asks for MPH, in which case
	/// Start sets 0.62137.
	/// </summary>
	private float kpm_to_mph = 1.0f;

	public UILabel labelCatalogueTitle;
	public UILabel labelCoinShopGold;
	public GameObject selectCardInfoObj;
	public UIButton[] btnCoinShop;
	private int mCoinShopCardNo;
	private int mCoinShopCardPrice;
	private bool mIsEnableBuy;
	private int mSelectCoinShopIndex;
	/// <summary>
	/// True while a coin-shop purchase result is on screen. WaitDisable3 then shows coin-shop
	/// buttons instead of the draw result buttons.
	/// </summary>
	private bool mIsOpenCoinShopEffect;
	public UIButton[] coinResultBtn;

	/// <summary>
	/// Catalogue filters: the grades and the four car types ticked in the sorting panel.
	/// InitInstance fills both with every value, and both are passed to GetCarList.
	/// </summary>
	private List<int> filterList = new List<int>();
	private List<int> specList = new List<int>();
	void Start() 
	{
		// The tutorial flag is read once here. ShowGachaResult clears it at the first draw reply,
		// whatever the result code.
		if (DataManager.instance.tutorialGacha == 1)
		{
			mIsGachaTutorial = true;
		}
		else
		{
			mIsGachaTutorial = false;
		}
		// Initialisation waits for the atlas texture, so no UI setup runs until LoadAtlas resumes.
		StartCoroutine(LoadAtlas());

		if(GameSettings.instance.MPH)
		{
			kpm_to_mph = 0.62137f;
		}
	}

	/// <summary>
	/// Loads the atlas texture and only then runs InitGachaUIManager, which sends the request for
	/// the draw list.
	/// </summary>
	IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtlasTexture(AtlasGacha, "GachaAtlas"));
		InitGachaUIManager();
		yield return null;
	}

	IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		// The loaded texture is assigned to the atlas's shared material, so every sprite drawn
		// from this atlas picks it up.
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (Texture2D texture) =>
            {
				atlas.spriteMaterial.mainTexture = texture as Texture;
			}));
	}

	/// <summary>
	/// Looks up each collaborator the first time it is needed. A garage or mission-stage screen, if
	/// present, is suspended here and later resumed by BackEvent, which is how the screen knows
	/// where to return. This must run before AddAllDelegate, because that call dereferences the
	/// popup, shop and gacha managers found here.
	/// </summary>
	private void InitInstance()
	{
		if (garageUIManager == null)
		{
			// Find is called twice; the first call only tests that the object exists.
			if (GameObject.Find("DualGarage(Clone)") != null)
			{
				garageUIManager = GameObject.Find("DualGarage(Clone)").GetComponent<GarageUIManager>();
				garageUIManager.SuspendView();
			}
		}

		if (uiMissionStage == null)
		{
			if (GameObject.Find("MissionStage(Clone)") != null)
			{
				uiMissionStage = GameObject.Find("MissionStage(Clone)").GetComponent<UIMissionStage>();
				uiMissionStage.SuspendView();
			}
		}

		if (gachaScrollList == null)
		{
			UIGrid grid = panelCatalogueScrollView.transform.Find("Grid").GetComponent<UIGrid>();
			gachaScrollList = grid.GetComponent<GachaScrollList>();
		}

		if (coinShopScrollList == null)
		{
			UIGrid grid = panelCoinShopScrollView.transform.Find("Grid").GetComponent<UIGrid>();
			coinShopScrollList = grid.GetComponent<GachaScrollList>();
		}
		
		if (playerDataManager == null)
		{
			playerDataManager = PlayerDataManager.instance;
		}

		if (garageDataManager == null)
		{
			garageDataManager = GarageDataManager.instance;
		}

		if (gachaDataManager == null)
		{
			gachaDataManager = GachaDataManager.instance;
		}

		if (crewDataManager == null)
		{
			crewDataManager = CrewDataManager.instance;
		}

		SetCrewInfo();

		// Every grade and all four types start selected, so the catalogue first lists every car in
		// the draw.
		for (int i = 0; i < Common.Def.MAX_CAR_GRADE; i++)
		{
			filterList.Add(i + 1);
		}

		for (int i = 0; i < 4; i++)
		{
			specList.Add(i + 1);
		}

		// Panel-Popup and Panel-Shop are looked up unconditionally, so both must exist in the
		// scene even when the static references are already set.
		UIPanel panelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		if (popupUIManager == null)
		{
            popupUIManager = panelPopup.GetComponent<PopupUIManager>();
		}

		UIPanel panelShop = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();
		if (shopUIManager == null)
		{
			shopUIManager = panelShop.GetComponent<ShopUIManager>();
		}

		AddAllDelegate();
	}

	/// <summary>
	/// Scans the crew set's property table for the POSITION entry. A nonzero value is a crew
	/// number, and that crew's CREW_LEVEL picks a row of its level stat table. If no entry matches,
	/// mEngineerStateInfo keeps whatever value it had.
	/// </summary>
	private void SetCrewInfo()
	{
		int crewNo = 0;
		int crewLevel = 0;
		foreach (var crewInfo in crewDataManager.playerCrewSetInfo.GetPropTable())
		{
			if (crewInfo.Key == (short)tellalix.protocol.player_crew_info.PropType.POSITION && crewInfo.Value != 0)
			{
				crewNo = crewInfo.Value;
				tellalix.protocol.player_crew_info playerCrewInfo = crewDataManager.playerCrewInfo[(short)crewNo];
				crewLevel = playerCrewInfo.GetPropTable((short)tellalix.protocol.player_crew_info.PropType.CREW_LEVEL);
				tellalix.protocol.game_crew_info gameCrewInfo = crewDataManager.gameCrewInfo[(short)crewNo];
				tellalix.protocol.game_crew_level_stat_table_info tableInfo = gameCrewInfo.GetLevelStatTableInfo();
				mEngineerStateInfo = tableInfo.GetLevelStatTable()[(short)crewLevel];
			}
		}
	}

	/// <summary>
	/// Removing a handler that is not subscribed does nothing, so calling RemoveAllDelegate here
	/// after BackEvent or OpenCarCollection already did is harmless.
	/// </summary>
	private void OnDestroy()
	{
		RemoveAllDelegate();
	}

	/// <summary>
	/// Every handler added here is removed in RemoveAllDelegate. ResumeView adds them again after
	/// OpenCarCollection removed them, so the two must stay paired or a handler would fire twice.
	/// </summary>
	private void AddAllDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
		gachaDataManager.gachaListSuccess += ShowGachaList;
		gachaDataManager.buildCardSuccess += ShowBuildCarResult;
		gachaDataManager.gachaResultSuccess += ShowGachaResult;
		gachaDataManager.overLimitResultSuccess += ShowOverLimitCarResult;
		gachaDataManager.errorResult += ShowErrorResult;

		popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;

		shopUIManager.shopBuyItemResult += RefreshPlayerInfo;
		shopUIManager.shopCloseButtnClicked += CloseShop;
	}

	public void RemoveAllDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		gachaDataManager.gachaListSuccess -= ShowGachaList;
		gachaDataManager.buildCardSuccess -= ShowBuildCarResult;
		gachaDataManager.gachaResultSuccess -= ShowGachaResult;
		gachaDataManager.errorResult -= ShowErrorResult;
		gachaDataManager.overLimitResultSuccess -= ShowOverLimitCarResult;
		
		popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;

		shopUIManager.shopBuyItemResult -= RefreshPlayerInfo;
		shopUIManager.shopCloseButtnClicked -= CloseShop;

        // The sand clock is also detached and closed, so its end event cannot call EventCloseTime
        // on a screen that is leaving.
        if (mRemainSandClock != null)
        {
			mRemainSandClock.closeTimeEvent -= EventCloseTime;
            mRemainSandClock.CloseTimeObject();
            mRemainSandClock = null;
        }
	}

	/// <summary>
	/// mGachaIndex starts at 1, so LoadBGComplete opens the coupon draw unless the tutorial
	/// switches it to 2.
	/// </summary>
	private void InitGachaUIManager()
	{
		InitInstance();
		RefreshPlayerInfo();
		mGachaIndex = 1;

		if(gachaDataManager.isCoinShopNeedNewBtn != 0)
		{
			NGUITools.SetActive(newCoinIcon, true);
		}
		else
		{
			NGUITools.SetActive(newCoinIcon, false);
		}

		// All draw panels stay hidden until the list reply arrives and the backgrounds have been
		// requested.
		for (int i = 0; i < gachaObject.Length; i++)
		{
			NGUITools.SetActive(gachaObject[i], false);
		}
		// The reply comes back through gachaListSuccess, which calls ShowGachaList.
		gachaDataManager.RequestGachaList();
	}

	/// <summary>
	/// Starts one tutorial step for GameManager.tutorialIndex (120 to 122). It clears the label,
	/// arranges the guide characters and schedules LoadString 0.1 seconds later. It returns early
	/// while a step is still running, or once step 122 has set mIsTutorialEnableKey, which ends the
	/// chain of steps.
	/// </summary>
	private void ShowTutorialComment()
	{
		if (mIsTutorialEnableKey || !mIsTutorialComplete)
		{
			return;
		}

		mIsTutorialComplete = false;
		mIsTutorialSkip = false;
		NGUITools.SetActive(tutorialObject[0], false);
		string localizeKey = string.Format("TUTODIAL_EX_{0}", GameManager.tutorialIndex);
		fullComment = Localization.Localize(localizeKey);
		labelTutorial.text = string.Empty;
		switch (GameManager.tutorialIndex)
		{
		// 코인 부스터 설명
		case 120:
		case 121:
			NGUITools.SetActive(tutorialCharacter[0], false);
			NGUITools.SetActive(tutorialCharacter[1], true);

			UITexture guideIconTexture = tutorialCharacter[1].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
			UITexture guideIconTexture2 = tutorialCharacter[1].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
			guideIconTexture.gameObject.SetActive(false);
			guideIconTexture2.gameObject.SetActive(true);
			break;
		// 가산점보고 저주보차 뽑기
		case 122:
			NGUITools.SetActive(tutorialObject[2], false);
			NGUITools.SetActive(tutorialCharacter[0], true);
			NGUITools.SetActive(tutorialCharacter[1], false);
			UITexture guideIconTexture3 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
			UITexture guideIconTexture4 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
			guideIconTexture3.gameObject.SetActive(false);
			guideIconTexture4.gameObject.SetActive(true);
			break;
		}

		// LoadString shows the full text and then acts as the first tap of SkipTutorialComment.
		Invoke("LoadString", 0.1f);
	}

	/// <summary>
	/// Does nothing if the step was already skipped and completed before the timer fired.
	/// </summary>
	private void LoadString()
	{
		if (mIsTutorialSkip == true && mIsTutorialComplete == true)
		{
			return;
		}
		labelTutorial.text = fullComment;
		SkipTutorialComment();
	}

	/// <summary>
	/// The first tap for a step shows the whole text, reveals the step's guide object, advances
	/// tutorialIndex and marks the step complete. A later tap, with mIsTutorialSkip already true,
	/// schedules TutorialCommentComplete, which starts the next step. Example: at 120 the first
	/// call shows tutorialObject[0] and moves to 121; the next tap leads to ShowTutorialComment for
	/// step 121.
	/// </summary>
	public void SkipTutorialComment()
	{
		if (!mIsTutorialSkip)
		{
			mIsTutorialSkip = true;
			CancelInvoke("LoadString");
			labelTutorial.text = fullComment;
			switch (GameManager.tutorialIndex)
			{
				// 코인 부스터 설명
				case 120:
					NGUITools.SetActive(tutorialObject[0], true);
					GameManager.tutorialIndex++;
					break;
				case 121:
					tutorialDimBG.alpha = 0.7f;
					NGUITools.SetActive(tutorialObject[2], true);
					GameManager.tutorialIndex++;
					break;
				// 가산점보고 저주보차 뽑기
				case 122:
					// During step 122 the trophy label shows 25 more than the real balance.
					// StartGacha writes the real value back when the tutorial draw starts.
					labelTrophyCount.text = string.Format("{0:n0}", playerDataManager.GetPlayerStar() + 25);
					NGUITools.SetActive(tutorialObject[1], true);
					GameManager.tutorialIndex++;
					// Setting the tutorial key lets StartGacha through in tutorial mode. It also
					// stops ShowTutorialComment from starting any further step.
					mIsTutorialEnableKey = true;
					break;
			}
			mIsTutorialComplete = true;
		}
		else
		{
			Invoke("TutorialCommentComplete", 0.2f);
		}
	}

	/// <summary>
	/// Runs only if the current step is complete. It cancels duplicate pending calls from repeated
	/// taps before opening the next step.
	/// </summary>
	private void TutorialCommentComplete()
	{
		if (!mIsTutorialComplete)
		{
			return;
		}
		CancelInvoke("TutorialCommentComplete");
		ShowTutorialComment();
	}

	/// <summary>
	/// Rewrites the coupon, trophy and clover labels from PlayerDataManager. It also runs after a
	/// shop purchase through shopBuyItemResult.
	/// </summary>
	private void RefreshPlayerInfo()
	{
		labelGachaPoint.text = string.Format("{0:n0}", playerDataManager.GetPlayerGachaPoint());
		labelTrophyCount.text = string.Format("{0:n0}", playerDataManager.GetPlayerStar());
		labelCloverCount.text = string.Format("{0:n0}", playerDataManager.GetPlayerClover());
	}

	/// <summary>
	/// Brightens the label of the tab at mGachaIndex - 1 and greys the rest; for example, index 3
	/// makes the third tab white.
	/// </summary>
	public void ChangeToggleState()
	{
		for (int i = 0; i < toggleGacha.Length; i++)
		{
			UILabel label = toggleGacha[i].gameObject.transform.Find("Label").GetComponent<UILabel>();
			if (i == mGachaIndex - 1)
			{
				label.color = new Color(1f, 1f, 1f);
			}
			else
			{
				label.color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}

	/// <summary>
	/// Goes over TOGGLE_GRADE_COUNT icon slots of the shared frame. Slots past MAX_CAR_GRADE are
	/// hidden, grades in the list are drawn white and the others dark, so the player sees which
	/// grades this draw type can give.
	/// </summary>
	private void ChangeEnableGrade(List<int> grade)
	{
		for (int i = 0; i < Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			string iconName = string.Format("Icon{0}", (i + 1));
			UISprite icon = gachaObject[0].transform.Find(iconName).GetComponent<UISprite>();
			if (i >= Common.Def.MAX_CAR_GRADE)
			{
				icon.gameObject.SetActive(false);
			}
			else if (grade.Contains(i + 1))
			{
				icon.color = new Color(1f, 1f, 1f);
			}
			else
			{
				icon.color = new Color(0.2f, 0.2f, 0.2f);
			}
		}
	}

	/// <summary>
	/// Callback for gachaListSuccess. It is also the path taken after the list is re-requested when
	/// an event draw turns out to be closed.
	/// </summary>
	public void ShowGachaList()
	{
		CheckEvent();
		LoadBGImage();
	}

	/// <summary>
	/// Starts one background download per entry of gachaTableDictionary, reading keys 1 to Count
	/// and putting each into gachaObject[key]. The dictionary must therefore be keyed from 1
	/// without gaps, and gachaObject must hold Count + 1 slots.
	/// </summary>
	private void LoadBGImage()
	{
		for (int i = 0; i < DataManager.instance.gachaTableDictionary.Count; i++)
		{
			tellalix.protocol.game_gacha_info gachaInfo = DataManager.instance.gachaTableDictionary[(short)(i + 1)];
			string backgroundURL = gachaInfo.GetTextTable((short)tellalix.protocol.game_gacha_info.TextType.BACKGROUND);
			UITexture bgTexture = gachaObject[i + 1].transform.Find("BG-Texture").GetComponent<UITexture>();
			StartCoroutine(LoadBackground(backgroundURL, bgTexture, i));
		}
	}

	IEnumerator LoadBackground(string url, UITexture bgTexture, int index)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadGachaTexture(url, (Texture2D texture) =>
            {
				if (texture != null)
				{
					bgTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					bgTexture.mainTexture = texture;
				}

				// LoadBGComplete is triggered from the callback for the last index, whether or not
				// that texture loaded.
				if (index == DataManager.instance.gachaTableDictionary.Count - 1)
				{
					LoadBGComplete();
				}
			}));
	}

	/// <summary>
	/// Shows the shared frame, unlocks input and opens the draw type stored in mGachaIndex.
	/// mGachaIndex is reset to 0 before each Show call, because those methods return early when the
	/// requested index is already selected.
	/// </summary>
	public void LoadBGComplete()
	{
		NGUITools.SetActive(gachaObject[0].gameObject, true);
		mIsEnableKey = true;
		
		if (mIsGachaTutorial)
		{
			NGUITools.SetActive(panelTutorial.gameObject, true);
			// Each pass hides one guide object and resets the tutorial flags to step 120 before
			// calling ShowTutorialComment.
			foreach (GameObject guideObject in tutorialObject)
			{
				NGUITools.SetActive(guideObject, false);
				mIsTutorialEnableKey = false;
				mIsTutorialComplete = true;
				GameManager.tutorialIndex = 120;
				ShowTutorialComment();
			}
			// The tutorial always opens the second draw type.
			mGachaIndex = 2;
			InitToggleState();
		}
		else
		{
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_CARD_PURCHASE);
		}
		switch (mGachaIndex)
		{
		case 1:
			mGachaIndex = 0;
			ShowCouponGacha();
			break;
		case 2:
			mGachaIndex = 0;
			ShowPreminuGacha();
			break;
		case 3:
			mGachaIndex = 0;
			ShowChoroqGacha();
			break;
		case 4:
			mGachaIndex = 0;
			ShowZentemexGacha();
			break;
		}
	}

	/// <summary>
	/// Sets each tab's badge from its draw's TAG. Default clears the sprite, event shows the
	/// promotion sprite with its label, and new shows the new sprite without the label. Tabs are
	/// matched to dictionary keys 1 to toggleGacha.Length, and any other tag value leaves the tab
	/// unchanged.
	/// </summary>
	public void CheckEvent()
	{
		for (int i = 0; i < toggleGacha.Length; i++)
		{
			tellalix.protocol.game_gacha_info gachaInfo = DataManager.instance.gachaTableDictionary[(short)(i + 1)];
			int tagIndex = gachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.TAG);
			UISprite toggleIcon = toggleGacha[i].gameObject.transform.Find("Icon").GetComponent<UISprite>();
			UILabel labelToggleIcon = toggleIcon.gameObject.transform.Find("Label").GetComponent<UILabel>();
            if (tagIndex == (int)Common.Def.GachaTag.TAG_SET_DEFAULT)
            {
                toggleIcon.spriteName = string.Empty;
                NGUITools.SetActive(labelToggleIcon.gameObject, false);
            }
			else if (tagIndex == (int)Common.Def.GachaTag.TAG_SET_EVENT)
			{
				toggleIcon.spriteName = "add_gm_promotion";
				NGUITools.SetActive(labelToggleIcon.gameObject, true);
			}
			else if (tagIndex == (int)Common.Def.GachaTag.TAG_SET_NEW)
			{
				toggleIcon.spriteName = "mn_new";
				NGUITools.SetActive(labelToggleIcon.gameObject, false);
			}
		}
	}

	/// <summary>
	/// Puts the toggle values back to match mGachaIndex. It is called when a tab tap is refused, so
	/// the clicked toggle does not stay selected.
	/// </summary>
	private void InitToggleState()
	{
		for (int i = 0; i < toggleGacha.Length; i++)
		{
			if (mGachaIndex - 1 == i)
			{
				toggleGacha[i].value = true;
			}	
			else
			{
				toggleGacha[i].value = false;
			}	
		}
	}

	/// <summary>
	/// Tab handler for draw 1. The four Show methods differ only in their index and in whether the
	/// catalogue button shows (hidden for 1 and 2). A tap on the current tab, or while input is
	/// locked, only resyncs the toggles.
	/// </summary>
	public void ShowCouponGacha()
	{
		if (!mIsEnableKey || mGachaIndex == 1)
		{
			InitToggleState();
			return;
		}
		mIsEnableKey = false;
		mGachaIndex = 1;
		NGUITools.SetActive(btnCatalogue.gameObject, false);

		ChangeToggleState();
		ShowGachaDetail();
	}

	public void ShowPreminuGacha()
	{
		if (!mIsEnableKey || mGachaIndex == 2)
		{
			InitToggleState();
			return;
		}
		mIsEnableKey = false;
		mGachaIndex = 2;
		NGUITools.SetActive(btnCatalogue.gameObject, false);

		ChangeToggleState();
		ShowGachaDetail();
	}

	public void ShowChoroqGacha()
	{
		if (!mIsEnableKey || mGachaIndex == 3)
		{
			InitToggleState();
			return;
		}
		mIsEnableKey = false;
		mGachaIndex = 3;
		NGUITools.SetActive(btnCatalogue.gameObject, true);

		ChangeToggleState();
		ShowGachaDetail();
	}

	public void ShowZentemexGacha()
	{
		if (!mIsEnableKey || mGachaIndex == 4)
		{
			InitToggleState();
			return;
		}
		mIsEnableKey = false;
		mGachaIndex = 4;
		NGUITools.SetActive(btnCatalogue.gameObject, true);

		ChangeToggleState();
		ShowGachaDetail();
	}

	/// <summary>
	/// Fills the selected draw panel from its game_gacha_info: lucky meter, grade icons, currency
	/// icon and price, the coupon-only clover and sequence buttons, and the event tag. It ends by
	/// setting the main state, unlocking input, clearing the request error screen and releasing the
	/// previous menu, so every tab switch passes through here.
	/// </summary>
	private void ShowGachaDetail()
	{
		mGachaInfo = DataManager.instance.gachaTableDictionary[mGachaIndex];
		mCurLuckyPoint = mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.LUCKY_POINT);
		// The coupon draw has no lucky meter.
		if (mGachaIndex == 1)
		{
			NGUITools.SetActive(luckyObject, false);
		}
		else
		{
			NGUITools.SetActive(luckyObject, true);
			RefreshLuckyPoint();
		}
		
		List<int> gachaGrades = new List<int>();
		// The grade values are copied into a list of ints for ChangeEnableGrade.
		for (int i = 0; i < mGachaInfo.GetGradeList().Length; i++)
		{
			gachaGrades.Add((int)mGachaInfo.GetGradeList(i));
		}
		ChangeEnableGrade(gachaGrades);

		for (int i = 1; i < gachaObject.Length; i++)
		{
			if (i == mGachaIndex)
			{
                NGUITools.SetActive(gachaObject[i].gameObject, true);
            }
			else
			{
				NGUITools.SetActive(gachaObject[i].gameObject, false);
			}		
		}

        UISprite icon = gachaObject[mGachaIndex].transform.Find("Button/Icon").GetComponent<UISprite>();
		UILabel labelIconPrice = gachaObject[mGachaIndex].transform.Find("Button/Icon/Label-Price").GetComponent<UILabel>();

		// Unknown currency types get an empty sprite name, but the price is still shown.
		switch (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CURRENCY_TYPE))
		{
			case (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_COUPON:
				icon.spriteName = "comm_class_coupon";
				break;
			case (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_STAR:
				icon.spriteName = "comm_class_cup";
				break;
			case (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_CLOVER:
				icon.spriteName = "comm_class_clover";
				break;
            case (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_COIN:
				icon.spriteName = "comm_class_coin";
				break;
			default:
				icon.spriteName = string.Empty;
				break;
		}
		labelIconPrice.text = string.Format("{0:n0}", mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT));
		
		//setting coupon gacha sequence button
        if (mGachaIndex == 1)
        {
			UILabel labelTitle = gachaObject[mGachaIndex].transform.Find("Button/Label-Title").GetComponent<UILabel>();
			// The coupon draw button text is fixed to one draw. The two clover-button labels show
			// the plain AMOUNT price and the CLOVER_CASH price.
			labelTitle.text = string.Format(Localization.Localize("LABEL_REMAIN_COUNT"), 1);
			UILabel labelSingleCloverIconPrice = gachaObject[mGachaIndex].transform.Find("Button-Clover/Icon/Label-Price").GetComponent<UILabel>();
			UILabel labelDoubleCloverIconPrice = gachaObject[mGachaIndex].transform.Find("Button-Clover/CloverIcon/Label-Price").GetComponent<UILabel>();
			labelSingleCloverIconPrice.text = labelIconPrice.text;
			labelDoubleCloverIconPrice.text = string.Format("{0:n0}", mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CLOVER_CASH));
            SetSequenceButton();
        }

		//setting event tag
		UISprite tagIcon = eventObj.transform.Find("Icon").GetComponent<UISprite>();
		UILabel lblTagIcon = tagIcon.gameObject.transform.Find("Label").GetComponent<UILabel>();

		// The event and new branches below differ only in the tag sprite and label. Each first
		// detaches and closes any running clock, so its end event cannot fire EventCloseTime for
		// the newly selected draw. It then starts the clock on TimeIcon with the TAG_EXPIRED
		// value.
		mEventExpiredSec = mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.TAG_EXPIRED);
		if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.TAG) == (short)Common.Def.GachaTag.TAG_SET_EVENT)
		{
			eventObj.SetActive(true);

            if (mRemainSandClock != null) 
            {
				mRemainSandClock.closeTimeEvent -= EventCloseTime;
                mRemainSandClock.CloseTimeObject();
                mRemainSandClock = null;
            }
            UISprite remainingTimeIcon = eventObj.transform.Find("UI-Time/TimeIcon").GetComponent<UISprite>();
            mRemainSandClock = remainingTimeIcon.gameObject.GetComponent<RemainTimeClockManager>();
            mRemainSandClock.closeTimeEvent += EventCloseTime;

            StartCoroutine(mRemainSandClock.StartRemainClockAnimation(mEventExpiredSec, false));

			tagIcon.spriteName = "add_gm_promotion";
			NGUITools.SetActive(lblTagIcon.gameObject, true);

			UILabel labelEventTitle = eventObj.transform.Find("Label-Event").GetComponent<UILabel>();
			labelEventTitle.text = mGachaInfo.GetTextTable((short)tellalix.protocol.game_gacha_info.TextType.TAG);
		}
		else if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.TAG) == (short)Common.Def.GachaTag.TAG_SET_NEW)
		{
			eventObj.SetActive(true);

            if (mRemainSandClock != null) 
            {
				mRemainSandClock.closeTimeEvent -= EventCloseTime;
                mRemainSandClock.CloseTimeObject();
                mRemainSandClock = null;
            }
            UISprite remainingTimeIcon = eventObj.transform.Find("UI-Time/TimeIcon").GetComponent<UISprite>();
            mRemainSandClock = remainingTimeIcon.gameObject.GetComponent<RemainTimeClockManager>();
            mRemainSandClock.closeTimeEvent += EventCloseTime;
 
            StartCoroutine(mRemainSandClock.StartRemainClockAnimation(mEventExpiredSec, false));

			tagIcon.spriteName = "mn_new";
			NGUITools.SetActive(lblTagIcon.gameObject, false);

			UILabel labelEventTitle = eventObj.transform.Find("Label-Event").GetComponent<UILabel>();
			labelEventTitle.text = mGachaInfo.GetTextTable((short)tellalix.protocol.game_gacha_info.TextType.TAG);			
		}
		else
		{
			// With no tag, EventCloseTime hides the event box and stops the clock.
			EventCloseTime();
		}
		mGachaState = GachaState.STATE_GACHA_MAIN;
		mIsEnableKey = true;
		RequestErrorHandler.instance.SetDisableScreen(false);
		LoadMenuManager.instance.DestroyBeforeMenu(AtlasGacha.name);
	}

	/// <summary>
	/// Works out how many coupon draws the player can buy at once: coupon balance / AMOUNT by
	/// integer division, capped at MAX_GACHA_SEQUENCE and set to 0 below MIN_GACHA_SEQUENCE. For
	/// example, 57 coupons at AMOUNT 5 gives 11 before the cap. AMOUNT must not be 0, because
	/// integer division by zero throws. A count of 0 greys the button and prices it as one draw;
	/// otherwise the price is AMOUNT times the count.
	/// </summary>
	private void SetSequenceButton()
	{	
		UIButton btnSequence = gachaObject[mGachaIndex].transform.Find("Button-Sequence").GetComponent<UIButton>();
		UILabel labelBtnSequenceIconPrice = gachaObject[mGachaIndex].transform.Find("Button-Sequence/Icon/Label-Price").GetComponent<UILabel>();
		mSequenceGachaCount = playerDataManager.GetPlayerGachaPoint() / mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT);
		if (mSequenceGachaCount > Common.Def.MAX_GACHA_SEQUENCE)
		{
			mSequenceGachaCount = Common.Def.MAX_GACHA_SEQUENCE;
		}          
		else if (mSequenceGachaCount < Common.Def.MIN_GACHA_SEQUENCE)
		{
			mSequenceGachaCount = 0;
		}
		UILabel labelBtnSequenceLabel = gachaObject[mGachaIndex].transform.Find("Button-Sequence/Label").GetComponent<UILabel>();
		if (mSequenceGachaCount == 0)
		{
			btnSequence.isEnabled = false;
			labelBtnSequenceLabel.text = string.Format(Localization.Localize("LABEL_SEQUENCE_COUNT"), 1);
			labelBtnSequenceIconPrice.text = string.Format("{0:n0}", mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT));
			UILabel labelGray = labelBtnSequenceLabel;
			labelBtnSequenceLabel.color = labelBtnSequenceIconPrice.color = labelGray.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			btnSequence.isEnabled = true;
			labelBtnSequenceLabel.text = string.Format(Localization.Localize("LABEL_SEQUENCE_COUNT"), mSequenceGachaCount);
			labelBtnSequenceIconPrice.text = string.Format("{0:n0}", mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT) * mSequenceGachaCount);
			labelBtnSequenceLabel.color = new Color(1f, 1f, 1f);
			labelBtnSequenceIconPrice.color = new Color(1, (200f / 255f), (77f / 255f));
		}
	}

	/// <summary>
	/// End handler of the sand clock, and the no-tag path of ShowGachaDetail. It unsubscribes
	/// before closing the clock and drops the reference, so a later call only hides the box.
	/// </summary>
	private void EventCloseTime()
	{
        if (mRemainSandClock != null) 
        {
			mRemainSandClock.closeTimeEvent -= EventCloseTime;
            mRemainSandClock.CloseTimeObject();
            mRemainSandClock = null;
        }
        
		eventObj.SetActive(false);
	}

	/// <summary>
	/// Shows the first mCurLuckyPoint of the seven lucky icons with their shine hidden, and at
	/// exactly 7 starts the looping shine. CancelInvoke runs first so a loop from an earlier
	/// refresh stops. For example, 3 points shows icons 0 to 2 and starts no loop.
	/// </summary>
	private void RefreshLuckyPoint()
	{
		NGUITools.SetActive(luckyObject, true);
		CancelInvoke("ShowDiamondEffect");
		diamondEffectIdx = 0;
		for (int i = 0; i < 7; i++)
		{
			UISprite shineIcon = luckyIcon[i].gameObject.transform.Find("Shine").GetComponent<UISprite>();
			NGUITools.SetActive(shineIcon.gameObject, false);

			if (mCurLuckyPoint > i)
			{
				NGUITools.SetActive(luckyIcon[i].gameObject, true);
			}	
			else
			{
				NGUITools.SetActive(luckyIcon[i].gameObject, false);
			}	
		}

		if (mCurLuckyPoint == 7)
		{
			ShowDiamondEffect();
		}
	}

	/// <summary>
	/// Replays the fade tween on one icon's shine and moves to the next icon, wrapping from 6 to 0.
	/// It schedules itself every 0.25 seconds until RefreshLuckyPoint cancels it.
	/// </summary>
	private void ShowDiamondEffect()
	{
		UISprite shineIcon = luckyIcon[diamondEffectIdx].gameObject.transform.Find("Shine").GetComponent<UISprite>();
		NGUITools.SetActive(shineIcon.gameObject, true);
		shineIcon.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		shineIcon.gameObject.GetComponent<TweenAlpha>().Play(true);

		diamondEffectIdx++;
		if (diamondEffectIdx > 6)
		{
			diamondEffectIdx = 0;
		}

		Invoke("ShowDiamondEffect", 0.25f);
	}

	//쿠폰 10배 뽑기
	public void StartSequenceGacha()
	{
		// Refuses when the sequence count is 0. The request asks for mSequenceGachaCount draws
		// without clovers, and the reply reaches ShowGachaResult with a per-card count dictionary.
		if (!mIsEnableKey || mSequenceGachaCount <= 0)
		{
			return;
		}

		mIsEnableKey = false;
		mIsSequenceGacha = true;
		mIsWithClover = false;
		PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_COUPON_BUY);
        gachaDataManager.RequestStartGacha(mGachaIndex, mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.GACHAPON_TYPE), mIsWithClover, mSequenceGachaCount);
	}

	//쿠폰 1배 뽑기 클로버 사용
	public void StartGachaWithClover()
	{
		// For coupon currency, clovers are checked before coupons. Each shortage opens a type-1
		// popup whose button unlocks input again. The draw itself is a single draw that spends
		// clovers.
		if (!mIsEnableKey)
		{
			return;
		}

		mIsEnableKey = false;
		if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CURRENCY_TYPE) == (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_COUPON)
		{
			if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CLOVER_CASH) > playerDataManager.GetPlayerClover())	//클로버 보유량 부족
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_CLOVER_TITLE"), Localization.Localize("CLOVER_POPUP_DESC"), Localization.Localize("OK"), 1);
				return;
			}
			else if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT) > playerDataManager.GetPlayerGachaPoint())	//쿠폰 보유량 부족
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COUPON_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COUPON"), Localization.Localize("OK"), 1);
				return;
			}
		}
		mIsWithClover = true;
		PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_COUPON_BUY);
		gachaDataManager.RequestStartGacha(mGachaIndex, mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.GACHAPON_TYPE), mIsWithClover, 1);
	}

	//일반 뽑기
	public void StartGacha()
	{
		// Single draw. In tutorial mode it skips the balance checks and tracking events, and fires
		// only once step 122 has enabled the tutorial key. Otherwise it checks the coupon or star
		// balance for those currencies, sends a tracking event for the draw type and requests one
		// draw.
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;
		mIsWithClover = false;
		if (mIsGachaTutorial)
		{
			if (!mIsTutorialEnableKey)
			{
				// Input is unlocked again, so the tap is simply ignored until the tutorial allows
				// it.
				mIsEnableKey = true;
				return;
			}
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.PAY);
			mIsTutorialEnableKey = false;
			labelTrophyCount.text = string.Format("{0:n0}", playerDataManager.GetPlayerStar());
			NGUITools.SetActive(panelTutorial.gameObject, false);
			gachaDataManager.RequestStartGacha(mGachaIndex, mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.GACHAPON_TYPE), mIsWithClover, 1);
			return;
		}

		if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CURRENCY_TYPE) == (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_COUPON)	//쿠폰으로 뽑았을 때
		{	
			if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT) > playerDataManager.GetPlayerGachaPoint())	//쿠폰 보유량 부족
			{
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COUPON_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COUPON"), Localization.Localize("OK"), 1);
				return;
			}
		}
		else if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CURRENCY_TYPE) == (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_STAR)	//스타로 뽑았을 때
		{
			if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT) > playerDataManager.GetPlayerStar())	//스타 보유량 부족
			{
				// Popup type 4 makes PushSinglePopupBtn open the trophy shop when its button is
				// pressed.
				popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_GEM_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_GEM_DESC"), Localization.Localize("OK"), 4);
				return;
			}
		}

		switch (mGachaIndex)
		{
			case 1://Coupon
				PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_COUPON_BUY);
				break;
			case 2://Premium
				PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_PREMIUM_COUPON_BUY);
				break;
			case 3://Choroq
				PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_CHOROQ_COUPON_BUY);
				break;
			case 4://Zentemex
				PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_ZENTEMEX_COUPON_BUY);
				break;
		}
        gachaDataManager.RequestStartGacha(mGachaIndex, mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.GACHAPON_TYPE), mIsWithClover, 1);
	}

	public void OpenTrophyShop()
	{
		if(!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;
		shopUIManager.OpenTrophyShop();
	}

	/// <summary>
	/// Runs when the shop closes. Balances may have changed, so the labels are refreshed before
	/// input is unlocked.
	/// </summary>
	public void CloseShop()
	{
		RefreshPlayerInfo();
		mIsEnableKey = true;
	}

	/// <summary>
	/// Types 59 and 60 come from ShowGachaResult when the event draw has not started or has ended.
	/// Closing that popup hides all panels, forgets the result and reloads the draw list, which
	/// rebuilds the screen through ShowGachaList. Any other popup just unlocks input.
	/// </summary>
	private void PushPopupCloseBtn(int popupType)
	{
		if (popupType == 59 || popupType == 60)
		{
			for (int i = 0; i < gachaObject.Length; i++)
			{
				NGUITools.SetActive(gachaObject[i], false);
			}
			mResultCardNo = 0;
			gachaDataManager.RequestGachaList();
		}
		else
		{
			mIsEnableKey = true;
		}
	}

	/// <summary>
	/// Same handling as PushPopupCloseBtn, plus type 4 (the star shortage from StartGacha), which
	/// opens the trophy shop.
	/// </summary>
	private void PushSinglePopupBtn(int popupType)
	{
		if (popupType == 4)	//부족한 스타
		{
			mIsEnableKey = true;
			shopUIManager.OpenTrophyShop();
		}
		else if(popupType == 59 || popupType == 60) // 이벤트 날짜 문제로 가챠 불가
		{
			for (int i = 0; i < gachaObject.Length; i++)
			{
				NGUITools.SetActive(gachaObject[i], false);
			}
			mResultCardNo = 0;
			gachaDataManager.RequestGachaList();
		}
		else
		{
			mIsEnableKey = true;
		}
	}

	private void PushChoosePopupLeftBtn(int popupType)
	{
		mIsEnableKey = true;
	}

	/// <summary>
	/// Type 58 is the over-limit confirmation opened by OverLimitCar, and its right button starts
	/// the over-limit. Any other choice just unlocks input.
	/// </summary>
	private void PushChoosePopupRightBtn(int popupType)
	{
		if (popupType == 58)
		{
            StartOverLimit();
		}
		else
		{
			mIsEnableKey = true;
		}
	}

	/// <summary>
	/// Back key handler. It is ignored while input is locked, after closing has begun or while the
	/// shop is open, and an open sorting panel is closed first. Otherwise it steps back one level
	/// by state: leave the screen from main, skip a running animation, confirm a new card, close an
	/// existing card's result, or go from the catalogue or coin shop back to the main panel.
	/// </summary>
	public void BackEvent()
	{
		if (!mIsEnableKey || mGachaState == GachaState.STATE_NONE || shopUIManager.isOpenShop)
		{
			return;
		}
		
		if (panelSorting.gameObject.activeSelf)
		{
			CloseSortingMenu();
			return;
		}

		switch (mGachaState)
		{
			case GachaState.STATE_GACHA_MAIN:
				// STATE_NONE is set before the delegates are removed, so further back presses are
				// ignored while the screen closes.
				mGachaState = GachaState.STATE_NONE;
				RemoveAllDelegate();
				// Returns to whichever view InitInstance suspended: the garage first, then the
				// mission stage, and otherwise the main UI is loaded.
				if (garageUIManager != null)
				{
					ResumeGarageUI();
				}
				else if (uiMissionStage != null)
				{
					ResumeMissionStage();
				}
				else
				{
					StartCoroutine(CloseUI());
				}
				break;
			case GachaState.STATE_GACHA_ANIM:
			case GachaState.STATE_GACHA_MAKE_ANIM:
			case GachaState.STATE_GACHA_OVERLIMIT_ANIM:
				SkipAnimation();
				break;
			case GachaState.STATE_GACHA_NEW_CARD:
				ConfirmNewGachaResult();
				break;
			case GachaState.STATE_GACHA_EXIST_CARD:
                CloseGachaResult();
				break;
			case GachaState.STATE_GACHA_CATALOGUE:
				mIsEnableKey = false;
				gachaScrollList.RemoveScrollList();
				NGUITools.SetActive(panelCatalogue.gameObject, false);
				NGUITools.SetActive(gachaObject[0], true);

				for (int i = 1; i < gachaObject.Length; i++)
				{
					if (i == mGachaIndex)
					{  
						NGUITools.SetActive(gachaObject[i], true);
					}
					else
					{
						NGUITools.SetActive(gachaObject[i], false);
					}
				}
				mGachaState = GachaState.STATE_GACHA_MAIN;
				mIsEnableKey = true;
				break;
			case GachaState.STATE_GACHA_COIN_SHOP:
				mIsEnableKey = false;
				// Because the flag is set to 0 here, the check below hides the new-coin icon after
				// the coin shop has been visited.
				GachaDataManager.instance.isCoinShopNeedNewBtn = 0;
				coinShopScrollList.RemoveScrollList();
				if(gachaDataManager.isCoinShopNeedNewBtn != 0)
				{
					NGUITools.SetActive(newCoinIcon, true);
				}
				else
				{
					NGUITools.SetActive(newCoinIcon, false);
				}
				NGUITools.SetActive(panelCoinShop.gameObject, false);
				NGUITools.SetActive(gachaObject[0], true);

				for (int i = 1; i < gachaObject.Length; i++)
				{
					if (i == mGachaIndex)
					{  
						NGUITools.SetActive(gachaObject[i], true);
					}
					else
					{
						NGUITools.SetActive(gachaObject[i], false);
					}
				}
				mGachaState = GachaState.STATE_GACHA_MAIN;
				mIsEnableKey = true;
				break;
		}
	}

	/// <summary>
	/// Resumes the suspended view and clears the static reference, so the next gacha screen
	/// searches again. It then destroys this object, unloads the atlas texture and clears it from
	/// the shared material.
	/// </summary>
	void ResumeMissionStage()
	{
		uiMissionStage.ResumeView();
		uiMissionStage = null;
		NGUITools.Destroy(this.gameObject);

		Resources.UnloadAsset(AtlasGacha.spriteMaterial.mainTexture);
		AtlasGacha.spriteMaterial.mainTexture = null;
	}

	void ResumeGarageUI()
	{
		garageUIManager.ResumeView();
		garageUIManager = null;
		NGUITools.Destroy(this.gameObject);

		Resources.UnloadAsset(AtlasGacha.spriteMaterial.mainTexture);
		AtlasGacha.spriteMaterial.mainTexture = null;
	}

	/// <summary>
	/// Used when no garage or mission view was suspended. It hands this object and the gacha atlas
	/// to LoadUI together with the UIMain bundle and the Main asset.
	/// </summary>
	IEnumerator CloseUI()
	{
		string bundleName = "UIMain";
		string assetName = "Main";
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, AtlasGacha, null, true, null));
		yield return null;
	}

	/// <summary>
	/// Reply to every draw request. Closed-event codes open popup 59 or 60 and stop. On success it
	/// stores the card and the lucky point, writing the point back into mGachaInfo so the meter
	/// stays right after a tab switch. It then refreshes balances and shows the effect panel with
	/// the start label waiting for a tap. Other codes change nothing here beyond the tutorial flag.
	/// </summary>
	public void ShowGachaResult (int result, int cardNo, int luckyPoint, Dictionary<short, int> sequenceDic)
	{
		mIsGachaTutorial = false;
		if (result == Common.ErrorCode.GATCHA_CLOSED_BEFORE_START)
		{
			popupUIManager.OpenSinglePopup(string.Empty, Localization.Localize("MSG_POPUP_CARDBUY_EVENTSTART"), Localization.Localize("OK"), 59);
			return;
		}
		else if (result == Common.ErrorCode.GATCHA_CLOSED_AFTER_GACHA)
		{
			popupUIManager.OpenSinglePopup(string.Empty, Localization.Localize("MSG_POPUP_CARDBUY_EVENTEND"), Localization.Localize("OK"), 60);
			return;
		}
		if (result == Common.ErrorCode.SUCCESS)
		{
			isOpenGoldCurtain = false;
			mResultCardNo = cardNo;
			mCurLuckyPoint = luckyPoint;
			mGachaInfo.SetPropTable((short)tellalix.protocol.game_gacha_info.PropType.LUCKY_POINT, mCurLuckyPoint);
			
			RefreshPlayerInfo();

			// Only non-coupon draws redraw the meter with the new point.
			if(mGachaIndex != 1)
			{
				RefreshLuckyPoint();
			}
			NGUITools.SetActive(panelGachaEffect.gameObject, true);
			NGUITools.SetActive(particleObj.gameObject, false);
			particleObj.Stop();
			// Effect camera 0 is brought in front for the draw animation. CloseGachaEffect and the
			// finish methods put it back to -1.
			effectCarmera[0].depth = 1;
			labelStart.SetActive(true);
			InitGachaAnimation();
			NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_OBJECT], true);

			// Sequence card slots are filled before the animation starts; their names stay hidden
			// until ShowSequenceGachaFinish.
			if (mIsSequenceGacha)
			{
				SetSequenceGachaResult(sequenceDic);
			}
		}
	}

	/// <summary>
	/// Puts the background alpha and the four curtain scales back to 1 before each draw, since the
	/// previous animation may have changed them.
	/// </summary>
	private void InitGachaAnimation()
	{
		foreach (UITexture bgTexture in gachaAniBGTexture)
		{
			bgTexture.alpha = 1f;
		}

		GameObject uiObjectParts = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_OBJECT].transform.Find("UI-ObjectParts").gameObject;
		uiObjectParts.SetActive(true);
		curtainAnimation[0].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		curtainAnimation[1].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		curtainAnimation[2].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		curtainAnimation[3].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Hides every effect object, sends both effect cameras behind (depth -1) and stops the
	/// particles. It is used when a result is closed.
	/// </summary>
	private void CloseGachaEffect()
	{
		for (int i = 0; i < uiEffectObj.Length; i++)
		{
			NGUITools.SetActive(uiEffectObj[i], false);
		}
		effectCarmera[0].depth = -1;
		effectCarmera[1].depth = -1;
		NGUITools.SetActive(particleObj.gameObject, false);
		particleObj.Stop();
		NGUITools.SetActive(panelGachaEffect.gameObject, false);
	}

	/// <summary>
	/// Tap handler for the effect screen, also reached from BackEvent. The first tap, while the
	/// start label shows, begins the animation. Later taps end whichever stage is running by
	/// calling its finish method directly, and that method's flag guard keeps the real stop event
	/// from repeating it.
	/// </summary>
	public void SkipAnimation()
	{	
		if (labelStart.activeSelf)
		{
			labelStart.SetActive(false);
			StartGachaAnimation();	
			return;
		}

		if (isRunGachaAni)
		{
			mIsEnableKey = false;
			ClearGachaAnimation();
		}
		else if (isRunGachaShineAni)
		{
			mIsEnableKey = false;
			GachaHighAnimationFinish();
		}
		else if (isRunEtcAni)
		{
			mIsEnableBuy = false;
			ShineCarAnimationFinish();
		}
	}

	/// <summary>
	/// Skip path for the draw animation. It detaches both draw handlers and hides the shine
	/// particles and gold curtain. It then shares WaitDisable with the normal finish, so the reveal
	/// is the same either way.
	/// </summary>
	private void ClearGachaAnimation()
	{
		if (!isRunGachaAni)
		{
			return;
		}

		isRunGachaAni = false;
		
		if (gachaShineHandler != null)
		{
			gachaShineHandler.stopAnimation -= GachaShineAnimationFinish;
			gachaShineHandler.stopParticle -= GachaShineStopParticle;
		}
		gachaShineHandler = null;

		if (gachaHandler != null)
		{
			gachaHandler.stopAnimation -= GachaAnimationFinish;
		}
		gachaHandler = null;

		// 파티클 이펙트 제거
		shineParticleObj[0].gameObject.SetActive(false);
    	shineParticleObj[1].gameObject.SetActive(false);

		isRunGachaShineAni = false;
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_GOLD], false);
		effectCarmera[0].depth = -1;
		StartCoroutine(WaitDisable());
	}

	/// <summary>
	/// sequenceDic maps each card number to how many times it was drawn, and slots are filled in
	/// order, one per copy. Example: {1231: 2, 1452: 1} fills slots 0 and 1 with car 1231, and slot
	/// 2 with car 1451's icon and name, its type sprite taken from the card's last digit. Slots
	/// from mSequenceGachaCount onward are then hidden.
	/// </summary>
	public void SetSequenceGachaResult(Dictionary<short, int> sequenceDic)
	{
		int frame = 0;
		foreach (var item in sequenceDic)
		{
			tellalix.protocol.game_car_info carInfo = garageDataManager.GetGameCarInfo(item.Key);
			// Icons and names use the normal number (+1) for both variants; only the type sprite
			// tells special from normal.
			int carNo = item.Key / 10 * 10 + 1;
			int carGrade = GarageDataManager.GetCarGrade(item.Key);
			for (int i = 0; i < item.Value; i++)
			{
				uiSequenceCardObj[frame].SetActive(true);
				UITexture carIcon = uiSequenceCardObj[frame].transform.Find("Texture-CarIcon").GetComponent<UITexture>();
				StartCoroutine(LoadCarIcon(carIcon, carNo.ToString()));
				UISprite carType = uiSequenceCardObj[frame].transform.Find("CardType").GetComponent<UISprite>();
				if (item.Key % 10 == (int)Common.Def.CarGradeCardType.SPECIAL)
				{
					carType.spriteName = "card_special";
				}
				else
				{
					carType.spriteName = "card_normal";
				}
				UISprite gradeIcon = uiSequenceCardObj[frame].transform.Find("Grade").GetComponent<UISprite>();
				// Grade sprites are numbered from 0, so grade 3 uses popup_c2.
				gradeIcon.spriteName = string.Format("popup_c{0}", carGrade - 1);
				UILabel carName = uiSequenceCardObj[frame].transform.Find("Label-CarName").GetComponent<UILabel>();
				carName.text = Localization.Localize(GarageDataManager.GetCarName((short)carNo));
				carName.gameObject.SetActive(false);
				frame++;
			}
		}

		for (int i = 0; i < uiSequenceCardObj.Length; i++)
		{
			if (i > mSequenceGachaCount - 1)
			{
				uiSequenceCardObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Opens the first curtain pair and subscribes to the shine animation's stop and particle
	/// events. For a single draw it loads the car icon and grade stars, and above grade 3 it sets
	/// the gold curtain flag. A sequence draw hides the single car texture instead.
	/// </summary>
	public void StartGachaAnimation()
	{
		curtainAnimation[0].Play();
		curtainAnimation[1].Play();

		shineParticleObj[0].gameObject.SetActive(true);
    	shineParticleObj[1].gameObject.SetActive(true);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.GET_CREW_LIGHT);

		if (gachaShineHandler == null)
		{
			gachaShineHandler = gachaShineAnimation.GetComponent<GachaAnimationHandler>();
		}
		gachaShineHandler.stopAnimation += GachaShineAnimationFinish;
		gachaShineHandler.stopParticle += GachaShineStopParticle;
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_LIGHT_EFFECT], true);
		
		if (mIsSequenceGacha)
		{
			targetCarTexture.gameObject.SetActive(false);
		}
		else
		{
			int resultGrade = GarageDataManager.GetCarGrade((short)mResultCardNo);
			if (resultGrade > 3)
			{
				isOpenGoldCurtain = true;
				NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_GOLD], true);
			}

			targetCarTexture.gameObject.SetActive(true);
			int carNo = (mResultCardNo / 10 * 10) + 1;
			StartCoroutine(LoadCarIcon(targetCarTexture, carNo.ToString()));
			
			// Grade objects 0 to grade - 1 are shown; for example, grade 4 lights the first four.
			for (int i = 0; i < carGradeObj.Length; i++)
			{
				if (resultGrade - 1 >= i)
				{
					carGradeObj[i].SetActive(true);
				}
				else
				{
					carGradeObj[i].SetActive(false);
				}
			}
		}
		
		isRunGachaAni = true;
		// 예외적으로 애니메이션 상태를 미리 설정
		mGachaState = GachaState.STATE_GACHA_ANIM;
	}

	/// <summary>
	/// stopParticle handler of the shine animation. For a sequence draw it also hides the draw
	/// object.
	/// </summary>
	public void GachaShineStopParticle()
    {
        // 파티클 이펙트 제거
        shineParticleObj[0].gameObject.SetActive(false);
        shineParticleObj[1].gameObject.SetActive(false);
        
        if (mIsSequenceGacha)
        {
            uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_OBJECT].SetActive(false);
        }
    }

	public void ShowSequenceGachaResult()
	{
		if (mIsSequenceGacha)
		{
			uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_OBJECT].SetActive(false);
			uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_SEQUENCE].SetActive(true);
			btnSequenceCloseObj.SetActive(false);
		}
	}

	/// <summary>
	/// Stop handler of the shine animation. Sequence draws go straight to GachaAnimationFinish. A
	/// single draw with the gold flag set plays the second curtain pair and clears the flag. The
	/// shine handler stays subscribed, so its next stop event reaches the else branch, which hides
	/// the gold layer and starts the curtain fade.
	/// </summary>
	public void GachaShineAnimationFinish()
	{
		WrtSoundEffect.UISoundEffectPlayer.StopClip(WrtSoundEffect.EffectName.GET_CREW_LIGHT);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_LIGHT_EFFECT], false);
		if (mIsSequenceGacha)
		{
			GachaAnimationFinish();
		}
		else
		{
			if (isOpenGoldCurtain)
			{
				curtainAnimation[2].Play();
				curtainAnimation[3].Play();

				shineParticleObj[0].gameObject.SetActive(true);
	    		shineParticleObj[1].gameObject.SetActive(true);
			
				NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_LIGHT_EFFECT], true);

				isOpenGoldCurtain = false;
			}
			else
			{
				NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_GOLD], false);
				ShowCurtainAlphaAnimation();
			}
		}
	}

	/// <summary>
	/// Moves from the shine handler to the main draw animation handler, so GachaAnimationFinish
	/// receives the next stop event.
	/// </summary>
	public void ShowCurtainAlphaAnimation()
	{
		if (gachaShineHandler != null)
		{
			gachaShineHandler.stopAnimation -= GachaShineAnimationFinish;
			gachaShineHandler.stopParticle -= GachaShineStopParticle;
		}
		gachaShineHandler = null;

		if (gachaHandler == null)
		{
			gachaHandler = gachaAnimation.GetComponent<GachaAnimationHandler>();
		}
		gachaHandler.stopAnimation += GachaAnimationFinish;
		gachaAnimation.Play();
	}

	/// <summary>
	/// Normal end of the draw animation. The isRunGachaAni guard makes it do nothing if
	/// ClearGachaAnimation has already run.
	/// </summary>
	public void GachaAnimationFinish()
	{
		if (!isRunGachaAni)
		{
			return;
		}

		isRunGachaAni = false;
		if (gachaHandler != null)
		{
			gachaHandler.stopAnimation -= GachaAnimationFinish;
		}
		gachaHandler = null;
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_GOLD], false);
		effectCarmera[0].depth = -1;
		StartCoroutine(WaitDisable());
	}

	/// <summary>
	/// Waits until the end of the frame before hiding the draw and light objects and revealing the
	/// result, and does nothing more if a build or over-limit animation state has been set by then.
	/// Single draws of grade 4 or higher get the high-card animation, which
	/// GachaHighAnimationFinish ends. Lower grades get the dust effect, with ShowDustAndCarInfo 1.5
	/// seconds later.
	/// </summary>
	IEnumerator WaitDisable()
	{
		yield return new WaitForEndOfFrame();
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_OBJECT], false);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_LIGHT_EFFECT], false);
		if (mGachaState != GachaState.STATE_GACHA_MAKE_ANIM && mGachaState != GachaState.STATE_GACHA_OVERLIMIT_ANIM)
		{
			if (mIsSequenceGacha)
			{
				ShowSequenceGachaResult();
				NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_DUST], true);
				WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);
				foreach (ParticleSystem starParticle in starParticleObj)
				{
					starParticle.Play();
				}
				// Car names and the close button appear 1.5 seconds after the dust effect.
				Invoke("ShowSequenceGachaFinish", 1.5f);
			}
			else
			{
				ShowGachaCard(false);
				int carGrade = GarageDataManager.GetCarGrade((short)mResultCardNo);
				if (carGrade >= 4)
				{
					if (gachaHighCardHandler == null)
					{
						gachaHighCardHandler = gachaHighCardAnimation.GetComponent<GachaAnimationHandler>();
					}
					gachaHighCardHandler.stopAnimation += GachaHighAnimationFinish;
					effectCarmera[1].depth = 1;
					NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_HIGH_CARD], true);
					WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYSPR);
					isRunGachaShineAni = true;
				}
				else
				{
					NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_DUST], true);
					WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.STAR_DUST);
					foreach (ParticleSystem starParticle in starParticleObj)
					{
						starParticle.Play();
					}
					Invoke("ShowDustAndCarInfo", 1.5f);
				}
			}
		}
	}

	/// <summary>
	/// Ends the sequence draw by showing names for the used slots, the close button and the
	/// particles. It clears the sequence flag, so the next draw takes the single path, and unlocks
	/// input.
	/// </summary>
	private void ShowSequenceGachaFinish()
	{
		for (int i = 0; i < uiSequenceCardObj.Length; i++)
		{
			if (i < mSequenceGachaCount)
			{
				UILabel carName = uiSequenceCardObj[i].transform.Find("Label-CarName").GetComponent<UILabel>();
				carName.gameObject.SetActive(true);
			}
		}
		btnSequenceCloseObj.SetActive(true);
		NGUITools.SetActive(particleObj.gameObject, true);
		particleObj.Play();

		mIsSequenceGacha = false;
		mIsEnableKey = true;
	}

	/// <summary>
	/// Shows the card details and the new-card or existing-card buttons, chosen by the mIsNewCard
	/// value that ShowGachaCard(false) set earlier. It then tints the particles by grade: 4 cyan, 5
	/// yellow, any other white.
	/// </summary>
	private void ShowDustAndCarInfo()
	{
		ShowGachaCard(true);
		if (mIsNewCard)
		{
			ShowNewCardBtn();
		}
		else
		{
			ShowExistCardBtn(true);
		}

		int carGrade = GarageDataManager.GetCarGrade((short)mResultCardNo);
		switch (carGrade)
		{
		case 4:
			particleObj.startColor = new Color(0f, 1f, 1f);
			break;
		case 5:
			particleObj.startColor = new Color(1f, 1f, 0f);
			break;
		default:
			particleObj.startColor = new Color(1f, 1f, 1f);
			break;
		}
		NGUITools.SetActive(particleObj.gameObject, true);
		particleObj.Play();
		mIsEnableKey = true;
	}

	/// <summary>
	/// End of the high-card animation, reached from its stop event or from a skip; the flag guard
	/// lets only the first caller through.
	/// </summary>
	public void GachaHighAnimationFinish()
	{
		if (!isRunGachaShineAni)
		{
			return;
		}

		isRunGachaShineAni = false;
		
		if (gachaHighCardHandler != null)
		{
			gachaHighCardHandler.stopAnimation -= GachaHighAnimationFinish;
		}
		gachaHighCardHandler = null;
		effectCarmera[1].depth = -1;
		StartCoroutine(WaitDisable2());
	}

	IEnumerator WaitDisable2()
	{
		yield return new WaitForEndOfFrame();
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_HIGH_CARD], false);
		ShowDustAndCarInfo();
	}

	/// <summary>
	/// With false it shows the card face (type and grade) and sets mIsNewCard; with true it fills
	/// the detail panel. Callers that read mIsNewCard must make the false call first.
	/// </summary>
	public void ShowGachaCard(bool isShowDetail)
	{
		tellalix.protocol.game_car_info baseCarInfo = garageDataManager.GetGameCarInfo((short)mResultCardNo);
		int normalCarNo = (mResultCardNo / 10 * 10) + 1;
		int specalCarNo = (mResultCardNo / 10 * 10) + 2;
		int carGrade = GarageDataManager.GetCarGrade((short)mResultCardNo);
		if (!isShowDetail)
		{
			NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD], true);

			// A card counts as new only when neither variant is owned; for example, drawing 1232
			// while owning 1231 is not new.
			if (!garageDataManager.IsExistCar((short)normalCarNo) && !garageDataManager.IsExistCar((short)specalCarNo))
			{
				mIsNewCard = true;
			}
			else
			{
				mIsNewCard = false;
			}
			UISprite carType = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD].transform.Find("CardType").GetComponent<UISprite>();
			if (mResultCardNo % 10 == (int)Common.Def.CarGradeCardType.SPECIAL)
			{
				carType.spriteName = "card_special";
			}
			else
			{
				carType.spriteName = "card_normal";
			}
			UISprite gradeIcon = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD].transform.Find("Grade").GetComponent<UISprite>();
			gradeIcon.spriteName = string.Format("popup_c{0}", carGrade - 1);			
		}
		else
		{
			string cardTypeUIText = string.Empty;
			NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO], true);
			UILabel carName = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO].transform.Find("Label-CardName").GetComponent<UILabel>();
			carName.text = Localization.Localize(GarageDataManager.GetCarName((short)normalCarNo));

			// 카드 상세 정보 표시
			int resultLevel = 0;
			int curOverLimitCardCount = 0;
			tellalix.protocol.player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo((short)mResultCardNo);
			Dictionary<short, tellalix.protocol.game_car_level_stat_info> levelStatTable = baseCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
			int maxLevelCount = garageDataManager.GetFullMaxLevel((short)mResultCardNo);
			// For an unowned car, both the level and the over-limit count become maxLevelCount, so
			// the over-limit bar shows full.
			if (playerCarInfo != null)
			{
				resultLevel = playerCarInfo.GetPropTable((short)tellalix.protocol.player_car_info.PropType.LEVEL);
				curOverLimitCardCount = playerCarInfo.GetPropTable((short)tellalix.protocol.player_car_info.PropType.CLIMIT);
			}
			else
			{
				resultLevel = maxLevelCount;
				curOverLimitCardCount = maxLevelCount;
			}

			// levelStatTable must contain resultLevel, or this Dictionary lookup throws
			// KeyNotFoundException.
			tellalix.protocol.game_car_level_stat_info resultLevelStatInfo = levelStatTable[(short)resultLevel];
			sliderCarInfo[0].value = (float)curOverLimitCardCount / (float)maxLevelCount;
			// The speed slider divides the raw value by 12 and then by 291.66666, so a raw 3500
			// fills it (3500 / 12 = 291.67). The label applies kpm_to_mph before its own / 12.
			sliderCarInfo[1].value = resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.SPEED_MAX) / 12f / 291.66666f;
			sliderCarInfo[2].value = resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.RPM_MAX) / 100f;
			labelCarInfo[0].text = string.Format("{0:n0}", curOverLimitCardCount);
			labelCarInfo[1].text = string.Format("{0:n0}", resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.SPEED_MAX) * kpm_to_mph / 12f);
			labelCarInfo[2].text = string.Format("{0:n0}", resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.RPM_MAX));
			// Each acceleration figure is the integer average of the on-road, rain and off-road
			// values, minus 100. For example, 160, 170 and 181 average to 170, giving a label of
			// 70 and a max slider of 70 / 120 = 0.58; the min slider divides by 150 instead.
			int averageMaxAccel = (resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MAX_ONROAD) + resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MAX_ONROAD_RAIN) + resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MAX_OFFROAD)) / 3;
			int averageMinAccel = (resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MIN_ONROAD) + resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MIN_ONROAD_RAIN) + resultLevelStatInfo.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MIN_OFFROAD)) / 3;
			labelCarInfo[3].text = string.Format("{0:n0}", averageMaxAccel - 100);
			sliderCarInfo[3].value = (averageMaxAccel - 100) / 120f;
			labelCarInfo[4].text = string.Format("{0:n0}", averageMinAccel - 100);
			sliderCarInfo[4].value = (averageMinAccel - 100) / 150f;

			// Terrain flags are gathered in a fixed order. The first one sets icon 0 and the type
			// text. Any later one sets icon 1 and switches the text to a combined key, the rain
			// version if that later flag is a rain type. With no flags, both icons get the -1
			// sprite and the text key stays empty.
			List<int> carTypes = new List<int>();
			if (baseCarInfo.GetPropTable((short)tellalix.protocol.game_car_info.PropType.ENABLE_ROAD_ON) == 1)
			{
				carTypes.Add((int)Common.Def.CarTypeIcon.TYPE_ONROAD);
			}

			if (baseCarInfo.GetPropTable((short)tellalix.protocol.game_car_info.PropType.ENABLE_RAIN_ON) == 1)
			{
				carTypes.Add((int)Common.Def.CarTypeIcon.TYPE_ONROAD_RAIN);
			}

			if (baseCarInfo.GetPropTable((short)tellalix.protocol.game_car_info.PropType.ENABLE_ROAD_OFF) == 1)
			{
				carTypes.Add((int)Common.Def.CarTypeIcon.TYPE_OFFROAD);
			}

			if (baseCarInfo.GetPropTable((short)tellalix.protocol.game_car_info.PropType.ENABLE_RAIN_OFF) == 1)
			{
				carTypes.Add((int)Common.Def.CarTypeIcon.TYPE_OFFROAD_RAIN);
			}

			carTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
			carTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
			for (int i = 0; i < carTypes.Count; i++)
			{
				if (i == 0)
                {
					carTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(carTypes[i]);
					switch (carTypes[i])
                    {
						case (int)Common.Def.CarTypeIcon.TYPE_ONROAD:
							cardTypeUIText = "ONROAD";
							break;
						case (int)Common.Def.CarTypeIcon.TYPE_ONROAD_RAIN:
							cardTypeUIText = "ONROAD_RAIN";
							break;
						case (int)Common.Def.CarTypeIcon.TYPE_OFFROAD:
							cardTypeUIText = "OFFROAD";
							break;
						case (int)Common.Def.CarTypeIcon.TYPE_OFFROAD_RAIN:
							cardTypeUIText = "OFFROAD_RAIN";
							break;
					}
				}
                else
                {
					carTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(carTypes[i]);
					if (carTypes[i] == (int)Common.Def.CarTypeIcon.TYPE_ONROAD_RAIN || carTypes[i] == (int)Common.Def.CarTypeIcon.TYPE_OFFROAD_RAIN)
					{
						cardTypeUIText = "ON_OFF_ROAD_RAIN";
					}
					else
					{
						cardTypeUIText = "ON_OFF_ROAD";
					}
				}
			}

			UILabel carTypeUILabel = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO].transform.Find("Label-CardType").GetComponent<UILabel>();
			carTypeUILabel.text = Localization.Localize(cardTypeUIText);		
			UILabel carAccelTypeUILabel = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO].transform.Find("Label-CardAcceleType").GetComponent<UILabel>();
			SetAccelType(carAccelTypeUILabel, resultLevelStatInfo);
		}
	}

	/// <summary>
	/// Picks the text for the terrain with the highest ACC_MIN value. Ties favour rain on-road,
	/// then on-road, then off-road; for example, 120, 120 and 110 gives ACCELTYPE_INFO2.
	/// </summary>
	private void SetAccelType(UILabel label, tellalix.protocol.game_car_level_stat_info info)
	{
		List<int> accList = new List<int>();

		int onRoadAccel = info.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MIN_ONROAD);
		int onRoadRainAccel = info.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MIN_ONROAD_RAIN);
		int offRoadAccel = info.GetPropTable((short)tellalix.protocol.game_car_level_stat_info.PropType.ACC_MIN_OFFROAD);

		accList.Add(onRoadAccel);
		accList.Add(onRoadRainAccel);
		accList.Add(offRoadAccel);
		accList.Sort();

		int maxAccel = accList[2];
		string labelKey = string.Empty;
		if (maxAccel == onRoadRainAccel)
		{
			labelKey = "ACCELTYPE_INFO2";
		}
		else if (maxAccel == onRoadAccel)
		{
			labelKey = "ACCELTYPE_INFO1";
		}
		else
		{
			labelKey = "ACCELTYPE_INFO3";
		}

		label.text = Localization.Localize(labelKey);
	}

	/// <summary>
	/// Swaps to the new-card buttons. In this state BackEvent calls ConfirmNewGachaResult.
	/// </summary>
	public void ShowNewCardBtn()
	{
		mGachaState = GachaState.STATE_GACHA_NEW_CARD;
		mIsEnableKey = true;
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_EXIST], false);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_NEW], true);
	}

	/// <summary>
	/// Shows the existing-card buttons. With isShowOverLimit the over-limit offer appears unless
	/// IsEnableOverLimit returns -1. The again button shows only when the same currency can pay for
	/// another draw, with both clovers and coupons checked for a clover draw. For other currencies
	/// it always shows.
	/// </summary>
	private void ShowExistCardBtn(bool isShowOverLimit)
	{
		mGachaState = GachaState.STATE_GACHA_EXIST_CARD;
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_EXIST], true);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_NEW], false);

		if (!isShowOverLimit)
		{
			NGUITools.SetActive(objNormalGetCard, true);
			NGUITools.SetActive(objOverLimitGetCard, false);
		}
		else
		{
			mOverLimitCost = garageDataManager.IsEnableOverLimit((short)mResultCardNo, mEngineerStateInfo);
			if (mOverLimitCost == -1)
			{
				NGUITools.SetActive(objNormalGetCard, true);
				NGUITools.SetActive(objOverLimitGetCard, false);
			}
			else
			{
				NGUITools.SetActive(objNormalGetCard, false);
				NGUITools.SetActive(objOverLimitGetCard, true);
			}
		}

		if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CURRENCY_TYPE) == (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_COUPON)
		{
			if (mIsWithClover)
			{
				if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CLOVER_CASH) > playerDataManager.GetPlayerClover() || mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT) > playerDataManager.GetPlayerGachaPoint())
				{
					// 다시 뽑기 불가 시 미사용으로 처리
					NGUITools.SetActive(btnAgain.gameObject, false);
					mIsWithClover = false;
				}
			}
			else if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT) > playerDataManager.GetPlayerGachaPoint())
			{
				NGUITools.SetActive(btnAgain.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(btnAgain.gameObject, true);
			}
		}
		else if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CURRENCY_TYPE) == (short)tellalix.protocol.game_gacha_info.CurrencyType.CURRENCY_STAR)
		{
			if (mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.AMOUNT) > playerDataManager.GetPlayerStar())
			{
				NGUITools.SetActive(btnAgain.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(btnAgain.gameObject, true);
			}
		}
		else
		{
			NGUITools.SetActive(btnAgain.gameObject, true);
		}

		mIsEnableKey = true;
	}

	/// <summary>
	/// Falls back to the plain get-card buttons.
	/// </summary>
	public void CloseNonOverLimit()
	{
		NGUITools.SetActive(objNormalGetCard, true);
		NGUITools.SetActive(objOverLimitGetCard, false);
	}

	/// <summary>
	/// Over-limit button. It picks the owned variant as the target, then chooses a popup. Grade 1
	/// cars get a refusal. A target whose GetCarEnableOverLimit is 0 gets the unique-max choice
	/// when a special card was drawn while the normal car is owned, and a plain refusal otherwise.
	/// Anything else gets the cost confirmation. Choice popups use type 58, which leads to
	/// StartOverLimit, and input stays locked until a popup button is pressed.
	/// </summary>
	public void OverLimitCar()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;

		int normalCarNo = (mResultCardNo / 10 * 10) + 1;
		int specalCarNo = (mResultCardNo / 10 * 10) + 2;
		mTargetCarNo = 0;
		if (garageDataManager.IsExistCar((short)normalCarNo))
		{
			mTargetCarNo = normalCarNo;
		}
		else if (garageDataManager.IsExistCar((short)specalCarNo))
		{
			mTargetCarNo = specalCarNo;
		}

		int carGrade = GarageDataManager.GetCarGrade((short)mTargetCarNo);
		int enableOverLimit = garageDataManager.GetCarEnableOverLimit((short)mTargetCarNo);
		if (carGrade != 1)
		{
			if (enableOverLimit == 0)
			{
				if (mTargetCarNo == normalCarNo && specalCarNo == mResultCardNo)
				{
					string desc = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_MAX_DESC"), mOverLimitCost);
					popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), desc, Localization.Localize("CANCEL"), Localization.Localize("OK"), 58);
				}
				else
				{
					popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_MAX_DISABLE_DESC"), Localization.Localize("OK"), 1);
				}
				return;
			}

			string popupDesc = string.Empty;
			// The unique text is used only when the drawn card is special and the owned target is
			// the normal car.
			if (specalCarNo == mResultCardNo)
			{
				if (mTargetCarNo == normalCarNo)
				{
					popupDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_DESC"), mOverLimitCost);
				}
				else
				{
					popupDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), mOverLimitCost);
				}
			}
			else
			{
				popupDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), mOverLimitCost);
			}
			popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), popupDesc, Localization.Localize("CANCEL"), Localization.Localize("OK"), 58);
		}
		else
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_DISABLE_DESC"), Localization.Localize("OK"), 1);
		}
	}

	/// <summary>
	/// Checks coins against mOverLimitCost, and a shortage opens a type-1 popup that unlocks input.
	/// Otherwise it clears the result display and requests the over-limit with two flags set by
	/// whether the drawn card is the special (+2), the normal (+1) or another variant; for example,
	/// 1232 passes false, true. The reply arrives at ShowOverLimitCarResult.
	/// </summary>
	private void StartOverLimit()
	{
		if (mOverLimitCost > playerDataManager.GetPlayerCoin())
		{
			mIsEnableKey = false;
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"), 1);
		}
		else
		{
			isRunGachaAni = false;
			isRunGachaShineAni = false;
			NGUITools.SetActive(particleObj.gameObject, false);
			particleObj.Stop();
			NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_EXIST], false);
			NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO], false);
			if (mGachaState == GachaState.STATE_GACHA_COIN_SHOP)
			{
				NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_COIN_SHOP], false);
			}

			int specalCarNo = (mResultCardNo / 10 * 10) + 2;
			int normalCarNo = (mResultCardNo / 10 * 10) + 1;
			if (mResultCardNo == specalCarNo)
			{
				gachaDataManager.StartOverLimiteCar((short)mTargetCarNo, mOverLimitCost, false, true);
			}
			else if (mResultCardNo == normalCarNo)
			{	
				gachaDataManager.StartOverLimiteCar((short)mTargetCarNo, mOverLimitCost, false, false);
			}
			else
			{
				gachaDataManager.StartOverLimiteCar((short)mTargetCarNo, mOverLimitCost, true, false);
			}				
		}
	}

	// 이미 보유한 차량 연출 시작
	private void ShowOverLimitCarResult(bool isUseUniqueCard)
	{
		// The reply flag picks whether the card view shows the special or the normal number of the
		// target car. The state is set to over-limit animation before the white flash starts,
		// because the flash steps branch on it.
		mIsUniqueCard = isUseUniqueCard;
		int carNo;
		if (mIsUniqueCard)
		{
			carNo = (mTargetCarNo / 10 * 10) + 2;
		}
		else
		{
			carNo = (mTargetCarNo / 10 * 10) + 1;
		}
		mGachaState = GachaState.STATE_GACHA_OVERLIMIT_ANIM;
		ShowCarInfo(carNo, false);
		StartWhiteEffect();
	}

	/// <summary>
	/// Returns to main. The coupon draw recomputes its sequence button because the coupon balance
	/// has changed.
	/// </summary>
	public void CloseGachaResult()
	{
		mGachaState = GachaState.STATE_GACHA_MAIN;
		if (mGachaIndex == 1)
		{
			SetSequenceButton();
		}
		
		CloseGachaEffect();
		mIsEnableKey = true;
	}

	// 신차량 제작
	public void StartBuildCar()
	{
		// Build button for a new card. It stops the particles and hides the result widgets, then
		// requests the build; the reply calls ShowBuildCarResult.
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;

		isRunGachaAni = false;
		isRunGachaShineAni = false;
		foreach (ParticleSystem starParticle in starParticleObj)
		{
			starParticle.Stop();
		}
		NGUITools.SetActive(particleObj.gameObject, false);
		particleObj.Stop();
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_DUST], false);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_NEW], false);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO], false);
		if (mGachaState == GachaState.STATE_GACHA_COIN_SHOP)
		{
			NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_COIN_SHOP], false);
		}
		gachaDataManager.RequestBuildCard((short)mResultCardNo);
	}

	/// <summary>
	/// The state is set before StartWhiteEffect because ReverseWhiteEffect and EndWhiteEffect
	/// branch on it.
	/// </summary>
	private void ShowBuildCarResult()
	{
		mGachaState = GachaState.STATE_GACHA_MAKE_ANIM;
		ShowCarInfo(mResultCardNo, true);
		StartWhiteEffect();
	}

	/// <summary>
	/// First flash step: fades white layer 0 in from alpha 0, with layer 1 preset to 1. The later
	/// steps are ReverseWhiteEffect and EndWhiteEffect.
	/// </summary>
	private void StartWhiteEffect()
	{
		buildEffect[0].alpha = 0f;
		buildEffect[1].alpha = 1f;

		buildEffect[0].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		buildEffect[1].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();

		NGUITools.SetActive(buildEffect[0].gameObject, true);
		buildEffect[0].gameObject.GetComponent<TweenAlpha>().Play(true);
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYACC);
	}

	/// <summary>
	/// Swaps the first card face for CARD2. In the over-limit state both wing icons are hidden, and
	/// the normal icon's alpha and tweens are reset so EndWhiteEffect can play them from the start.
	/// In the build state the unique icon is shown.
	/// </summary>
	public void ReverseWhiteEffect()
	{
		NGUITools.SetActive(buildEffect[0].gameObject, false);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD], false);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD2], true);
		if (mGachaState == GachaState.STATE_GACHA_OVERLIMIT_ANIM)
		{
			NGUITools.SetActive(uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_UNIQUE].gameObject, false);
			NGUITools.SetActive(uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].gameObject, false);
			uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].alpha = 0;
			uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].gameObject.GetComponent<TweenScale>().ResetToBeginning();
		}
		else
		{
			NGUITools.SetActive(uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_UNIQUE].gameObject, true);
			NGUITools.SetActive(uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].gameObject, false);
		}
		NGUITools.SetActive(buildEffect[1].gameObject, true);
		buildEffect[1].gameObject.GetComponent<TweenAlpha>().Play(true);
	}

	/// <summary>
	/// A build goes on to the shine animation; an over-limit instead plays the normal wing icon's
	/// fade and scale.
	/// </summary>
	public void EndWhiteEffect()
	{
		NGUITools.SetActive(buildEffect[1].gameObject, false);
		if (mGachaState == GachaState.STATE_GACHA_MAKE_ANIM)
		{
			StartShineEffect();
		}
		else
		{
			NGUITools.SetActive(uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].gameObject, true);
			uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].gameObject.GetComponent<TweenAlpha>().Play(true);
			uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].gameObject.GetComponent<TweenScale>().PlayForward();
		}
	}

	/// <summary>
	/// Uses the same high-card animation object as the draw, but with its own handler field and
	/// ShineCarAnimationFinish as the stop callback. isRunEtcAni keeps it from starting twice.
	/// </summary>
	public void StartShineEffect()
	{
		if (isRunEtcAni)
		{
			return;
		}

		if (gachaMakeCardHandler == null)
		{
			gachaMakeCardHandler = gachaHighCardAnimation.GetComponent<GachaAnimationHandler>();
		}
		gachaMakeCardHandler.stopAnimation += ShineCarAnimationFinish;
		isRunEtcAni = true;
		effectCarmera[1].depth = 1;
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_HIGH_CARD], true);
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CAR_BUY_LAYSPR);
	}

	private void ShineCarAnimationFinish()
	{
		if (!isRunEtcAni)
		{
			return;
		}

		isRunEtcAni = false;
		
		if (gachaMakeCardHandler != null)
		{
			gachaMakeCardHandler.stopAnimation -= ShineCarAnimationFinish;
		}
		gachaMakeCardHandler = null;
		StartCoroutine(WaitDisable3());
	}

	/// <summary>
	/// After the shine, a coin-shop purchase shows the coin buttons with only forward visible and
	/// returns to the coin-shop state. A draw instead shows the card details and the existing-card
	/// buttons without an over-limit offer.
	/// </summary>
	IEnumerator WaitDisable3()
	{
		yield return new WaitForEndOfFrame();
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_HIGH_CARD], false);

		if (mIsOpenCoinShopEffect)
		{
			uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO].SetActive(true);
			uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_COIN_SHOP].SetActive(true);
			coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_BUILD].gameObject.SetActive(false);
			coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_FORWARD].gameObject.SetActive(true);
			coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_OVER_LIMIT].gameObject.SetActive(false);
            coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_INSUFFICIENT_COIN].gameObject.SetActive(false);
			mGachaState = GachaState.STATE_GACHA_COIN_SHOP;
		}
        else
        {
			ShowGachaCard(true);
			ShowExistCardBtn(false);
        }

		NGUITools.SetActive(particleObj.gameObject, true);
		particleObj.Play();
		mIsEnableKey = true;
	}

	/// <summary>
	/// Fills CARD2 for the build or over-limit reveal: wing sprite by variant, grade sprite, and
	/// three over-limit slots. Slots are shown up to the car's maximum and ticked up to its current
	/// count; for example, max 2 and current 1 show slots 1 and 2 with only slot 1 ticked.
	/// </summary>
	private void ShowCarInfo(int carNo, bool isBuild)
	{
		if (carNo % 10 == (int)Common.Def.CarGradeCardType.SPECIAL)
        {
            string fileName = "grge_sell_count_wing_sp";
			uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].spriteName = fileName;
            uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_UNIQUE].spriteName = fileName;
        }
        else
        {
            string fileName = "grge_sell_count_wing_nm";
			uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_NORMAL].spriteName = fileName;
            uniqueIconEffect[(int)Common.Def.CarUniqueType.TYPE_UNIQUE].spriteName = fileName;
        }

		int carGrade = GarageDataManager.GetCarGrade((short)carNo);
		int maxOverLimitCount = garageDataManager.GetCarMaxOverLimitCount((short)carNo);
		int curOverLimitCount = garageDataManager.GetCarOverLimitCount((short)carNo);
		
		UISprite lblCarGrade = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD2].transform.Find("Grade").GetComponent<UISprite>();
		lblCarGrade.spriteName = string.Format("popup_c{0}", carGrade - 1);
		for (int i = 0; i < 3; i++)
		{
			string strObject = string.Format("UI-OverLimit/OverLimit{0}", i + 1);
			GameObject overLimitObject = uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD2].transform.Find(strObject).gameObject;
			UISprite checkMarkIcon = overLimitObject.transform.Find("Checkmark").GetComponent<UISprite>();
			if (maxOverLimitCount >= i + 1)
			{
				NGUITools.SetActive(overLimitObject, true);
				if (curOverLimitCount >= i + 1)
				{
					NGUITools.SetActive(checkMarkIcon.gameObject, true);
				}
				else
				{
					NGUITools.SetActive(checkMarkIcon.gameObject, false);
				}
			}
            else
			{
				NGUITools.SetActive(overLimitObject, false);
			}
		}
	}

	// 신차량 표시 종료
	public void ConfirmNewGachaResult()
	{
		// Leaves the new-card buttons for the existing-card ones, without the over-limit offer.
		ShowExistCardBtn(false);
	}

	// 가챠 1회 더 뽑기
	public void StartBonusGacha()
	{
		// Again button. Closing the result unlocks input, so the lock is set again before another
		// single draw is requested.
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;
		CloseGachaResult();

		mIsEnableKey = false;

        // 클로버 잔량이 부족하면 클로버 미사용으로 뽑기
        if (mIsWithClover && mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.CLOVER_CASH) > playerDataManager.GetPlayerClover())
        {
			mIsWithClover = false;
		}

        gachaDataManager.RequestStartGacha(mGachaIndex, mGachaInfo.GetPropTable((short)tellalix.protocol.game_gacha_info.PropType.GACHAPON_TYPE), mIsWithClover, 1);
	}

	/// <summary>
	/// Fetches a car icon from the CarIcon bundle. The null check covers a texture object destroyed
	/// while loading, and each load creates a new material.
	/// </summary>
	IEnumerator LoadCarIcon(UITexture carTexture, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", fileName, (Texture2D texture) =>
            {
				if (carTexture != null)
				{
					carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					carTexture.mainTexture = texture;
				}
			}));
	}

	/// <summary>
	/// Handler for errorResult and for failed coin purchases. It unlocks input and shows the code
	/// in a type-1 popup.
	/// </summary>
	public void ShowErrorResult(int resultCode)
	{
		mIsEnableKey = true;
		string title = string.Empty;
		string desc = string.Empty;
		title = Localization.Localize("ERROR_POPUP_TITLE");
		desc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
		popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), 1);
	}

	// 차고에서 방금 획득한 차량으로 차 정보 확인
	public void OpenCarCollection()
	{
		// Passes the result card to the car collection through garageDataManager and hides the
		// effect layers. It then drops all delegates and loads the collection UI with this object;
		// ResumeView restores the delegates and input on return.
		if (!mIsEnableKey)
		{
			return;
		}
		garageDataManager.mCollectionCarFromGacha = mResultCardNo;
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_DUST], false);
		NGUITools.SetActive(uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_HIGH_CARD], false);
		mIsEnableKey = false;
		RemoveAllDelegate();
		StartCoroutine(SuspendUI());
	}

	IEnumerator SuspendUI()
	{
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI("UICarCollection", "CarCollection", this.gameObject, null, null, false, null));
	}

	/// <summary>
	/// Counterpart of OpenCarCollection: it adds back the delegates that method removed.
	/// </summary>
	public void ResumeView()
	{
		NGUITools.SetActive(this.gameObject, true);
		AddAllDelegate();
		mIsEnableKey = true;
	}

	/// <summary>
	/// Locks input and hides this object.
	/// </summary>
	public void SuspendView()
	{
		mIsEnableKey = false;
		NGUITools.SetActive(this.gameObject, false);
	}

	/// <summary>
	/// Opens the catalogue for the selected draw type, with a title built from the localized
	/// catalogue label and the type name. It hides the draw panels and builds the list, and
	/// ShowScrollComplete unlocks input.
	/// </summary>
	public void ShowCatalogue()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;

		mGachaState = GachaState.STATE_GACHA_CATALOGUE;

		NGUITools.SetActive(panelCatalogue.gameObject, true);

		string currentGachaTypeName = string.Empty;
		switch(mGachaIndex)
		{
			case 1:
				currentGachaTypeName = Localization.Localize("TITLE_COUPON");
				break;
			case 2:
				currentGachaTypeName = Localization.Localize("TITLE_PREMIUM");
				break;
			case 3:
				currentGachaTypeName = Localization.Localize("TITLE_CHOROQ");
				break;
			case 4:
				currentGachaTypeName = Localization.Localize("TITLE_ZENTEMEX");
				break;
		}

		labelCatalogueTitle.text = string.Format(Localization.Localize("TITLE_CATALOGUE") + "(" + currentGachaTypeName + ")");


		for (int i = 0; i < gachaObject.Length; i++)
		{
			NGUITools.SetActive(gachaObject[i].gameObject, false);
		}

		ShowCatalogueList();
	}

	/// <summary>
	/// The current filters and draw index go to GetCarList. A one-shot completion handler unlocks
	/// input once the scroll list is built.
	/// </summary>
	private void ShowCatalogueList()
	{
		List<short> gachaCarList = gachaDataManager.GetCarList(mGachaInfo.GetCardList(), filterList, specList, mGachaIndex);
		gachaScrollList.scrollListComplete += ShowScrollComplete;
		gachaScrollList.ShowGachaCatalogueScrollList(gachaCarList);
	}

	private void ShowScrollComplete()
	{
		gachaScrollList.scrollListComplete -= ShowScrollComplete;
		mIsEnableKey = true;
	}

	/// <summary>
	/// Copies filterList and specList onto the toggles. Grade toggles past MAX_CAR_GRADE are
	/// hidden.
	/// </summary>
	public void OpenSortingMenu()
	{
		NGUITools.SetActive(panelSorting.gameObject, true);
		for (int i = 0; i < Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			string objectName = string.Format("CarSorting/Toggle-Grade{0}", i + 1);
			UIToggle toggle = panelSorting.gameObject.transform.Find(objectName).GetComponent<UIToggle>();
			if (i >= Common.Def.MAX_CAR_GRADE)
			{
				toggle.gameObject.SetActive(false);
			}
			else
			{
				toggle.value = false;
				foreach (int value in filterList)
				{
					if (value == i + 1)
					{
						toggle.value = true;
						break;
					}
				}
			}
		}

		for (int i = 0; i < 4; i++)
		{
			string objectName = string.Format("CarSorting/Toggle-Type{0}", i + 1);
			UIToggle toggle = panelSorting.gameObject.transform.Find(objectName).GetComponent<UIToggle>();
			toggle.value = false;
			foreach (int value in specList)
			{
				if (value == i + 1)
				{
					toggle.value = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds both filters from the toggles and refreshes the list, with input locked until it is
	/// done. Unticking every toggle leaves a list empty, and it is passed to GetCarList as it is.
	/// </summary>
	public void SaveCarSorting()
	{
		filterList.Clear();
		specList.Clear();
		for (int i = 0; i < Common.Def.MAX_CAR_GRADE; i++)
		{
			string objectName = string.Format("CarSorting/Toggle-Grade{0}", i + 1);
			UIToggle toggle = panelSorting.gameObject.transform.Find(objectName).GetComponent<UIToggle>();
			if (toggle.value)
			{
				filterList.Add(i + 1);
			}
		}

		for (int i = 0; i < 4; i++)
		{
			string objectName = string.Format("CarSorting/Toggle-Type{0}", i + 1);
			UIToggle toggle = panelSorting.gameObject.transform.Find(objectName).GetComponent<UIToggle>();
			if (toggle.value)
			{
				specList.Add(i + 1);
			}
		}

		CloseSortingMenu();

		mIsEnableKey = false;

		ShowCatalogueList();
	}

	public void CloseSortingMenu()
	{
		NGUITools.SetActive(panelSorting.gameObject, false);
	}

	/* 코인 부스터 */
	public void OpenCoinShop()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;

		ShowCoinShopList();
	}

	/// <summary>
	/// Buy and cancel stay disabled and grey until SelectCardInShop picks an item, and the detail
	/// trigger is reset to no car. The list is rebuilt from coinShopInfoDic on every call,
	/// including the return from a purchase result.
	/// </summary>
	private void ShowCoinShopList()
	{
		mGachaState = GachaState.STATE_GACHA_COIN_SHOP;

		NGUITools.SetActive(panelCoinShop.gameObject, true);

		UILabel labelBuy = btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY].gameObject.transform.Find("Label").GetComponent<UILabel>();
		UILabel labelCancel = btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_CANCEL].gameObject.transform.Find("Label").GetComponent<UILabel>();

		btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY].isEnabled = false;
		btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_CANCEL].isEnabled = false;

		labelBuy.color = new Color(0.5f, 0.5f, 0.5f);
		labelCancel.color = new Color(0.5f, 0.5f, 0.5f);

		CarDetailInfoScrollItemTrigger cardDetailInfo = selectCardInfoObj.GetComponent<CarDetailInfoScrollItemTrigger>();
		cardDetailInfo.carLv = cardDetailInfo.carNo = 0;
		cardDetailInfo.type = UICarInfoPopupManager.infoType.CATALOG;

		labelCoinShopGold.text = string.Format("{0:n0}", playerDataManager.GetPlayerCoin());

		for (int i = 0; i < gachaObject.Length; i++)
		{
			NGUITools.SetActive(gachaObject[i].gameObject, false);
		}
		coinShopScrollList.scrollListComplete += ShowCoinShopScrollComplete;
		coinShopScrollList.ShowGachaCoinShopScrollList(gachaDataManager.coinShopInfoDic);
	}

	private void ShowCoinShopScrollComplete()
	{
		coinShopScrollList.scrollListComplete -= ShowCoinShopScrollComplete;
		mIsEnableKey = true;
	}

	/// <summary>
	/// Item tap in the coin shop. Cancel is always enabled and Buy follows isEnableBuy. A cardNo of
	/// 0 only clears the detail trigger, leaving the stored card, price and index as they were; any
	/// other value stores them for PurchaseCard.
	/// </summary>
	public void SelectCardInShop(int index, int cardNo, int cardPrice, bool isEnableBuy)
	{
		if (!mIsEnableKey)
		{
			return;
		}
		CarDetailInfoScrollItemTrigger cardDetailInfo = selectCardInfoObj.GetComponent<CarDetailInfoScrollItemTrigger>();
		mIsEnableBuy = isEnableBuy;	

		UILabel labelBuy = btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY].gameObject.transform.Find("Label").GetComponent<UILabel>();
		UILabel labelCancel = btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_CANCEL].gameObject.transform.Find("Label").GetComponent<UILabel>();
		labelCancel.color = new Color(1f, 1f, 1f);
		if (cardNo == 0)
		{
			btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_CANCEL].isEnabled = true;
			btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY].isEnabled = mIsEnableBuy;

			if (mIsEnableBuy)
			{
				labelBuy.color = new Color(1f, 1f, 1f);
			}
			else
			{
				labelBuy.color = new Color(0.5f, 0.5f, 0.5f);
			}
			cardDetailInfo.carNo = cardDetailInfo.carLv = 0;
		}
		else
		{
			btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_CANCEL].isEnabled = true;
			btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY].isEnabled = mIsEnableBuy;	

			if (mIsEnableBuy)
			{
				labelBuy.color = new Color(1f, 1f, 1f);
			}
			else
			{
				labelBuy.color = new Color(0.5f, 0.5f, 0.5f);
			}

			mCoinShopCardNo = cardNo;
			mCoinShopCardPrice = cardPrice;
			mSelectCoinShopIndex = index;

			cardDetailInfo.carLv = 0;
			cardDetailInfo.carNo = (short)cardNo;	
		}
	}

	/// <summary>
	/// Checks the stored price against coins. A shortage restores the buy button and opens a type-1
	/// popup that unlocks input; otherwise the request carries PurchaseCoinShopResult as its reply
	/// callback.
	/// </summary>
	public void PurchaseCard()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;

		btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY].isEnabled = false;

		if (mCoinShopCardPrice > playerDataManager.GetPlayerCoin())
		{
			btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY].isEnabled = mIsEnableBuy;
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"), 1);
		}
		else
		{
			gachaDataManager.RequestCoinShopBuyItem(mSelectCoinShopIndex, (short)mCoinShopCardNo, mCoinShopCardPrice, PurchaseCoinShopResult);
		}
	}

	/// <summary>
	/// On success it shows the bought card at once, without the curtain animation, and sets up the
	/// coin-shop result buttons. A new car offers build and over-limit. An owned car whose two
	/// variants both report 0 from GetCarEnableOverLimit offers only forward. Otherwise the
	/// over-limit cost is computed and build and insufficient-coin are shown. Failures go to
	/// ShowErrorResult.
	/// </summary>
	private void PurchaseCoinShopResult(int result, int cardNo)
	{
		if (result == Common.ErrorCode.SUCCESS)
		{
			// The new-coin badge field is compared with the card number, so buying that card
			// clears it.
			if(cardNo == gachaDataManager.isCoinShopNeedNewBtn)
			{
				gachaDataManager.isCoinShopNeedNewBtn = 0;
			}
			mResultCardNo = cardNo;
			int normalCarNo = (mResultCardNo / 10 * 10) + 1;
			int specalCarNo = (mResultCardNo / 10 * 10) + 2;

			coinShopScrollList.RemoveScrollList();
			NGUITools.SetActive(panelGachaEffect.gameObject, true);
			labelStart.SetActive(false);
			NGUITools.SetActive(particleObj.gameObject, true);
			particleObj.Play();
			StartCoroutine(LoadCarIcon(targetCarTexture, mResultCardNo.ToString()));
			effectCarmera[1].depth = 1;
			// The detail view is drawn first. The face call below sets mIsNewCard, which the
			// branch after it reads.
			ShowGachaCard(true);
			ShowGachaCard(false);
			uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_COIN_SHOP].SetActive(true);

			if(mIsNewCard)
			{
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_BUILD].gameObject.SetActive(true);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_FORWARD].gameObject.SetActive(false);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_OVER_LIMIT].gameObject.SetActive(true);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_INSUFFICIENT_COIN].gameObject.SetActive(false);
			}
			else if(garageDataManager.GetCarEnableOverLimit((short)normalCarNo) == 0 && garageDataManager.GetCarEnableOverLimit((short)specalCarNo) == 0)
			{
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_BUILD].gameObject.SetActive(false);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_FORWARD].gameObject.SetActive(true);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_OVER_LIMIT].gameObject.SetActive(false);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_INSUFFICIENT_COIN].gameObject.SetActive(false);
			}
			else
			{
				mOverLimitCost = garageDataManager.IsEnableOverLimit((short)mResultCardNo, mEngineerStateInfo);
				
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_BUILD].gameObject.SetActive(true);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_FORWARD].gameObject.SetActive(false);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_OVER_LIMIT].gameObject.SetActive(false);
				coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_INSUFFICIENT_COIN].gameObject.SetActive(true);
			}

			mIsOpenCoinShopEffect = true;
			mIsEnableKey = true;
		}
		else
		{
			ShowErrorResult(result);
		}
	}

	/// <summary>
	/// Hides the purchase result, sends camera 1 back, clears the coin-shop effect flag and
	/// rebuilds the shop list.
	/// </summary>
	public void CloseCoinShopEffect()
	{
		if (!mIsEnableKey)
		{
			return;
		}
		mIsEnableKey = false;

		uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD].gameObject.SetActive(false);
		uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO].gameObject.SetActive(false);
		uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD2].gameObject.SetActive(false);
		uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_COIN_SHOP].gameObject.SetActive(false);
		particleObj.Stop();
		effectCarmera[1].depth = -1;
		panelGachaEffect.gameObject.SetActive(false);
		mIsOpenCoinShopEffect = false;
		ShowCoinShopList();
	}
}
