/*
 * Drives the garage and pre-race car screens. After the garage atlas texture is loaded, it builds
 * either the main view or the race view depending on GameManager.isGarageMode. It hides itself
 * while the gacha UI is loaded and, on return, restores the screen for its saved GarageState.
 * Input is gated by mIsEnableKey, and during tutorials also by mIsTutorialEnableKey. The tutorial
 * dialogue runs as a loop: ShowTutorialComment lays out the step for GameManager.tutorialIndex,
 * LoadString shows its text, SkipTutorialComment reveals the step and advances the index, and a
 * later tap returns through TutorialCommentComplete to ShowTutorialComment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour
{
	/// <summary>
	/// Static, so these references are shared by every GarageUIManager instance; the methods below
	/// use them without null checks.
	/// </summary>
	private static PlayerDataManager playerMgrInstance;
	private static GarageDataManager garageDataManager;
	private static ShopUIManager shopUIManager;
	private static PopupUIManager popupUIManager;
	private static StageManager stageMgrInstance;
	private static LeagueManager leagueMgrInstance;
	private static CupManager cupMgrInstance;
	private static ExpertCupManager expertCupMgrInstance;
	private static ShopDataManager shopDataManager;
	private static CrewDataManager crewDataManager;
	/// <summary>
	/// Current screen; ResumeDetailView reads it to decide what to rebuild when the view comes back
	/// from the gacha screen.
	/// </summary>
	private GarageUIManager.GarageState mGarageState;

	// Atlas
	public UIAtlas atlasGarageV2;

	// panel
	public UIPanel panelGarage;
	public UIPanel panelRaceCar;
	public UIPanel panelBottom;
	public UIPanel panelBuyItem;
	public UIPanel panelGarageInRace;
	public UIPanel panelGarageScrollView;
	public UIPanel panelSort;
	public UIPanel panelBreakResult;
	public UIPanel panelTuning;
	public UIPanel panelGasoline;
	public UIPanel panelCardList;
	public UIPanel panelPlayerCardScrollView;
	public UIPanel panelSkip;
	public UIPanel panelCompound;

	// GameObject

	public GameObject uiGarageCarInfo;
	public GameObject uiHaveCard;
	public GameObject uiTuningCardInfo;

	public UILabel labelPlayerCoin; // ui Label
	public UILabel labelPlayerCoinRace;
	public UILabel[] labelCarInfo; // ui Label
	public UISlider sliderCarAccel; //ui slider
	public UISlider sliderCarCornering;
	public UISlider[] sliderCarInfo; //ui slider
	public UIToggle btnTitleCar;
	public UISprite[] spriteCarTypeIcon;

	//sortBtn
	public GameObject objCardInfo;
	public GameObject carSorting;
	public GameObject cardSorting;

	// Data

	// in Garage
	GarageScrollList garageScrollList;
	GarageScrollList playerCardScrollList;
	short mSelectCarNo;
	long mSelectRentUserNo;
	int mCost;
	/// <summary>
	/// General input gate: OpenGachaView returns while it is false, SuspendView clears it, and
	/// ResumeDetailView sets it again for the states it restores.
	/// </summary>
	bool mIsEnableKey;

	/// <summary>
	/// Speed display multiplier; it stays 1 unless Start finds GameSettings.instance.MPH set.
	/// </summary>
	private float kpm_to_mph = 1f;


	// tutorial
	public UIPanel panelTutorial;
    public GameObject[] tutorialCharacter;
    public GameObject[] tutorialObject; 
    public UILabel labelTutorial;
    public UIToggle[] toggleGarage;
	public GameObject m_goBackButton;
	public GameObject m_goManageCarButton;
	public UILabel m_lbBlueToothWait;


	bool mIsNoMachingCar;
	GarageUIManager garageUIManager;
	public UISprite tutorialDimBG;
	/// <summary>
	/// Set while a background effect plays; ShowTutorialComment and SkipTutorialComment both do
	/// nothing until AfterBrightBG or ShowFirstTutorial clears it.
	/// </summary>
	bool mIsTutorialEffect;
	/// <summary>
	/// Full localized text of the current tutorial step, shown either by LoadString or by an early
	/// SkipTutorialComment.
	/// </summary>
	string fullComment = string.Empty;
	/// <summary>
	/// When true, the dialogue waits for a tutorial action such as SelectTutorialCard, and
	/// ShowTutorialComment refuses to advance.
	/// </summary>
	bool mIsTutorialEnableKey;
	/// <summary>
	/// Starts true so the first ShowTutorialComment call passes its guard; each shown step clears
	/// it, and SkipTutorialComment sets it again once the step is revealed.
	/// </summary>
	bool mIsTutorialComplete = true;
	bool mIsTutorialSkip;
	game_crew_level_stat_info mEngineerStateInfo;
	game_crew_level_stat_info mManagerStateInfo;

	// rent
	public GameObject panelNoMatchCar;
	public UILabel labelNoMatchCar;
	bool mIsEnableOverLimit;
	bool mIsRentMode;
	public UIToggle[] toggleRent;
	public GameObject objRentInfo;
	public GameObject objRentOwnerInfo;
	public GameObject objMyInfo;
	public UILabel labelRentCount;
	public UILabel labelRentMaxCount;
	public UILabel labelRentUserLv;
	public UILabel labelRentUser;
	public UILabel labelEmptyCar;
	int mEnableRentMaxCount = 0;
	int mEnableRentCount = 0;

    int[] mMatchingIndex = new int[2] { -1, -1 };

	// tuning
	public UISprite[] enableTuningIcon;
	List<GameObject> mTableList;
	public GameObject resultItem;
	public UITable tableBreakResult;
	bool mIsUniqueCard;

	//gasoline
	public UISlider sliderGasolineBar;
	public UILabel labelSpendValue;
	public UILabel labelSpendCoin;
	public UILabel labelCurGasolineValue;
	public UIImageButton btnStartCharge;
	public UIToggle toggleGasolineTankStatus;
	public UILabel labelGasolineTankStatus;
	public UISprite[] spriteTangGage;
	int mMaxGas;
	int mCurGas;

	// public
	public UILabel labelTuningPlayerCoin;
	public UILabel labelTuningCost;
	public UITexture textureTuningCar;
	public UILabel labelTuningCarLvl;
	public UILabel labelTuningCurLvl;
	public UILabel labelExpLvl;
	public UILabel labelExp;
	public UISlider sliderCurExp;
	public UISlider sliderNewExp;
	/// <summary>
	/// Passed to the card scroll list together with the filter lists when the card list is rebuilt
	/// on resume.
	/// </summary>
	Dictionary<int, int> mSelectCardCountDic = new Dictionary<int, int>();
	public GameObject[] selectCardList;
	public UILabel labelCardListPlayerCoin;
	public UILabel labelDetailCurLvl;
	public UILabel labelDetailExpLvl;
	public UILabel labelDetailExp;
	public UISlider sliderDetailCurExp;
	public UISlider sliderDetailNewExp;
	
	int dummyLevel = 1;
	/// <summary>
	/// Static but not const, so a change at run time is seen by every instance.
	/// </summary>
	static int MAX_SELECT_TUNING_CARD_COUNT = 8;
	float mBeforeTuningSlideValue = 0f;
	float mAfterTuningSlideValue = 0f;
	int mSelectCarGrade;
	int mSelectCarTotalOverLimitCount;
	int mSelectCarCurOverLimitCount;
	int mTuningExp;
	public UISlider[] expectTuningGage;

	// detail
	int dummyExp = 0;
	public UISprite[] tuningUpIcon;
	public UILabel[] tuningUpGage;
	player_car_info oldCarInfo;
	player_car_info newCarInfo;

	// tutorial
	int mBeforeLvl;
	int mAfterLvl;

	// compound
	int mSelectCardNo;
	public UILabel labelTuningDetailCost;
	bool mIsNewCard;
	Dictionary<int, int> mCompoundCardDic = new Dictionary<int, int>();
	public GameObject[] compoundViewObj;
	public GameObject[] compoundObj;
	public GameObject[] compoundCardTypeObj;
	int[] compoundCardNoArray = new int[3];
	int[] compoundTypeArray = new int[3];
	int compoundDefaultCarType = -1;
	float[] compoundPercentArray = new float[3];
	float[] compoundPlusPercentArray = new float[3];
	string strCompoundAdventige = string.Empty;
	public GameObject percentObj;

	int mSelectCardIndex;
	short mSelectedCompoundCard;
	public UIPanel panelCompoundResult;
	public GameObject[] objCompoundType;
	short mCompoundResultCardNo;
	int mCompoundEffectCount;
	bool isAlphaEffectReverse;
	bool isCompoundEffectSkip;
	// ParticleObj
	public ParticleSystem compoundParticleObj;
	public Camera compoundEffectCamera;
	public Animation compoundAnimation;
	GachaAnimationHandler compoundAniHandler;

	// cardList
	public GameObject[] selectDetailCardList;

	List<int> filterList = new List<int>();
	List<int> specList = new List<int>();
	List<int> cardFilterList = new List<int>();
	List<int> cardSpecList = new List<int>();

	public UISprite[] spriteCompoundCardTypeIcon;
	public UILabel labelSellCardCost;
	public GameObject panelSellPopup;
	public UIInput inputObj;
	public UILabel labelPartsCount;
	public UILabel labelSellPrice;
	public UILabel labelSellCount;
	int sellCount = 1;

	// Effect
	public UIPanel panelEffect;
	public UITexture effectCarTexture;
	public GameObject[] uiEffectObj;
	public ParticleSystem particleObj;
	public UISprite[] uniqueIconEffect;
	public UISprite[] buildEffect;

	//VS Team battle
	int mSlotCount = 0;
	bool mIsBuildEffect = false;

	public Animation shineAnimation;
	GachaAnimationHandler shineAniHandler;


	// 연출 갓차
	short targetEffectCardNo;
	public Camera effectCarmera;
	public UISprite[] effectCarTypeIcon;
	public UISlider[] sliderEffectCarInfo;
	public UILabel[] labelEffectCarInfo;

	bool isRunAnimation;

	int mExpectLevel;
	public UILabel labelPlayerItemCoin;

	// race Info
	game_stage_race_info mRaceInfo;
	game_mission_race_info mSpecialMissionRaceInfo;
	game_clan_mission_race_info mClanMissionRaceInfo;
	game_cup_info mCupInfo;
	game_expert_cup_info mExpertCupInfo;
	game_league_race_track_info mLeagueRaceInfo;
	game_clan_match_race_info mClanMatchRaceInfo;
	List<int> mTrackTypeList = new List<int>();
	List<short> mRaceItemList = new List<short>();

	int mChallengeLimitCarGrade;

	// RaceItem
	public GameObject[] raceItemObj;
	public GameObject[] selectRaceItemObj;
	public UITable tableItemList;
	public UITable tableSelectItemList;
	public UILabel labelItemName;
	public UILabel labelItemDesc;
	public UILabel labelItemShopCurCoin;
	public UISprite focusIcon;
	public GameObject[] lockedObj;
	List<GameObject> mItemTableList;
	List<GameObject> mItemSelectTableList;
	int mCurRemainGas;

	bool isForceOpenGas = false;
	public GameObject disableTeamBuffItem;
	bool isForceRace;

	/// <summary>
	/// The atlas loads asynchronously, so the view is built later by LoadAtlas, not here; the speed
	/// factor is set before that coroutine finishes.
	/// </summary>
	void Start()
	{
		StartCoroutine(LoadAtlas());

		if( GameSettings.instance.MPH ){
			// 0.62137 is the number of miles in one kilometre, so values scaled by kpm_to_mph read
			// in miles per hour.
			kpm_to_mph = 0.62137f;
		}
	}

	/// <summary>
	/// Waits for the atlas texture to be assigned before building the view, so the first layout has
	/// the garage sprites available.
	/// </summary>
	IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtlasTexture(atlasGarageV2 , "DualGarageV2Atlas"));

		InitDualGarageUIManager();
		yield return null;
	}

	/// <summary>
	/// Same wait as LoadAtlas, but ends by restoring the saved state instead of building the view
	/// from scratch.
	/// </summary>
	IEnumerator LoadResumeAtlas()
	{
		yield return StartCoroutine(LoadAtlasTexture(atlasGarageV2 , "DualGarageV2Atlas"));
		ResumeDetailView();
		yield return null;
	}

	/// <summary>
	/// Loading is delegated to AssetBundleManager under the UIAtlasTexture group; the callback
	/// swaps the loaded texture onto the atlas's spriteMaterial.
	/// </summary>
	IEnumerator LoadAtlasTexture( UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine( AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture" , fileName, (Texture2D texture) => 
		                                                                          {
			atlas.spriteMaterial.mainTexture = texture;
		}));
	}

	/// <summary>
	/// InitInstance runs first because InitMainView already uses static managers, such as
	/// playerMgrInstance through ShowPlayerCoin.
	/// </summary>
	void InitDualGarageUIManager()
	{
		InitInstance();
		InitMainView();
	}

	/// <summary>
	/// mIsEnableKey is cleared at once, so repeated presses are turned away while the gacha UI
	/// loads.
	/// </summary>
	public void OpenGachaView()
	{
		if( mIsEnableKey == false ) return;
		
		mIsEnableKey = false;

		// During any tutorial the button only works when the current step has opened tutorial
		// input.
		if( DataManager.instance.tutorial != 0 ){
			if( mIsTutorialEnableKey == false ){
				return;
			}
		}

		// In tutorial 1 the press consumes that permission, so it cannot fire twice.
		if( DataManager.instance.tutorial == 1 ){
			mIsTutorialEnableKey = false;
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);
		}
    
		// Garage callbacks are detached while the gacha screen is up; ResumeDetailView reattaches
		// them with AddAllDelegate.
		RemoveAllDelegate();

		StartCoroutine(SuspendUI());
	}
	
	/// <summary>
	/// Sets GarageDataManager.isCollectionFromGarage before loading UIGacha, and ResumeView clears
	/// it, so the flag is true only while a gacha screen opened from here is up.
	/// </summary>
	IEnumerator SuspendUI()
	{
		GarageDataManager.isCollectionFromGarage = true;

		yield return StartCoroutine(LoadMenuManager.instance.LoadUI("UIGacha" , "Gacha" , gameObject , null , null, false));

	}


	/// <summary>
	/// Return path from the gacha screen; the atlas texture is reloaded only when it is null,
	/// otherwise the saved state is restored at once.
	/// </summary>
	public void ResumeView()
	{
		GarageDataManager.isCollectionFromGarage = false;

		NGUITools.SetActive(gameObject , true);

		if( atlasGarageV2.spriteMaterial.mainTexture == null ){
			StartCoroutine(LoadResumeAtlas());
		}else{
			ResumeDetailView();
		}
	}

	/// <summary>
	/// Card list and tuning detail rebuild the player card list with the saved filters and
	/// selection counts; tuning only re-enables input; compound detail reselects its compound
	/// cards; every other state resets the list.
	/// </summary>
	void ResumeDetailView()
	{
		AddAllDelegate();

		if( mGarageState == GarageUIManager.GarageState.STATE_GARAGE_CARD_LIST
		   || mGarageState == GarageUIManager.GarageState.STATE_GARAGE_TUNING_DETAIL  ){
			mIsNewCard = false;
			
			List<short> selectedTuningDataList = garageDataManager.GetPlayerCardList(cardFilterList, cardSpecList);
			
			// The completion handler is added before ShowCardScrollList runs, so it is in place
			// when the list reports it has finished.
			playerCardScrollList.scrollListComplete += CardScrollListComplete;
			playerCardScrollList.ShowCardScrollList(selectedTuningDataList, mSelectCardCountDic); 
			
			mIsEnableKey = true;
		}	
		else if( mGarageState == GarageUIManager.GarageState.STATE_GARAGE_TUNING ){
			mIsEnableKey = true;
		}
		else if( mGarageState == GarageUIManager.GarageState.STATE_GARAGE_COMPOUND_DETAIL ){
			mIsEnableKey = true;
			SelectCompoundCardList();
		}else{
			ResetList();
		}

		// Tutorial 1 restarts its dialogue at step 127 after the gacha visit, with all highlight
		// objects hidden first.
		if( DataManager.instance.tutorial == 1 ){ // tuning tutorial
			mIsEnableKey = true;
			
			NGUITools.SetActive(panelTutorial.gameObject, true);
			
			foreach(GameObject tutorialObj in tutorialObject){
				NGUITools.SetActive(tutorialObj, false );
			}
			
			mIsTutorialEnableKey = false;
			// These values let ShowTutorialComment pass its guard for the first step.
			mIsTutorialComplete = true;
			GameManager.tutorialIndex = 127;
			ShowTutorialComment();
		}
	}

	/// <summary>
	/// Input is disabled before hiding, so no garage action runs while the object is inactive.
	/// </summary>
	public void SuspendView()
	{
		mIsEnableKey = false;
		NGUITools.SetActive(gameObject , false);
	}
 
	void ShowTitleCarBtn(bool isShow)
	{
		NGUITools.SetActive(btnTitleCar.gameObject, isShow);
	}	

	// 플레이어 코인
	void ShowPlayerCoin()
	{
		// The {0:n0} format adds group separators and drops decimals; for example, 1234567 coins
		// reads 1,234,567 in an English culture. The garage label and the race label get the same
		// string.
		labelPlayerCoin.text = labelPlayerCoinRace.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin() );
	}


	void InitRentToggleBtn()
	{
		// Rent mode always starts off, with the player's own info shown.
		mIsRentMode = false;

		NGUITools.SetActive(objRentInfo, false);
		NGUITools.SetActive(objMyInfo, true);

		// Rent toggles appear only in the three mission race modes and only when maxClanMissionNo
		// is not -1; in that case the first toggle starts selected.
		if( GameManager.raceMode == GameManager.RaceMode.RACE_MISSION 
		   || GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION 
		   || GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION){
			if( PlayerDataManager.instance.maxClanMissionNo != -1 ){
				NGUITools.SetActive(toggleRent[0].gameObject, true );
				NGUITools.SetActive(toggleRent[1].gameObject, true );
				toggleRent[0].value = true;
				toggleRent[1].value = false;
			}else{
				NGUITools.SetActive(toggleRent[0].gameObject, false );
				NGUITools.SetActive(toggleRent[1].gameObject, false );
			}
		}else{
			NGUITools.SetActive(toggleRent[0].gameObject, false );
			NGUITools.SetActive(toggleRent[1].gameObject, false );
		}
	}

	// 시작 설정
	void InitMainView()
	{
		InitCarValue(); // 차량 정보 탭

		ShowPlayerCoin (); // 플레이어 코인
		ShowTitleCarBtn (true); // 타이틀 버튼


		// Garage mode opens the main panel in STATE_GARAGE_MAIN. Otherwise the race car panel
		// opens in STATE_GARAGE_RACE, and InitRaceData and the rent toggles are set up before
		// ResetList runs.
		if (GameManager.isGarageMode) {
			mGarageState = GarageState.STATE_GARAGE_MAIN;
            toggleGarage[0].value = true;

				// The Partytrack event is sent only when no tutorial is running.
				if( DataManager.instance.tutorial == 0 ){
					PartytrackPlugIn.SendEvent( Party.PartytrackData.Activity.FIRST_GARAGE_ENTER );
				}

			NGUITools.SetActive(panelGarage.gameObject, true);
			ResetList ();
			
			NGUITools.SetActive(panelBottom.gameObject, true);
			// Both branches lay out the bottom bar the same way; Find returns null for a missing
			// child, so these names must match the panel hierarchy.
			GameObject defaultBottom = panelBottom.gameObject.transform.Find("UI-Default").GetComponent<Transform>().gameObject;
			NGUITools.SetActive( defaultBottom , true);
			GameObject typeBottom = panelBottom.gameObject.transform.Find("UI-CarType").GetComponent<Transform>().gameObject;
			typeBottom.transform.localPosition = new Vector3( 178 , 20 , 0 );

			// Tutorial 3 starts the dialogue at step 110; highlight objects are hidden first, and
			// the flags are set so ShowTutorialComment passes its guard.
			if( DataManager.instance.tutorial == 3 ){ // 가라지 튜토리얼 처리
				NGUITools.SetActive(panelTutorial.gameObject, true);

				foreach(GameObject tutorialObj in tutorialObject){
					NGUITools.SetActive(tutorialObj, false );
				}

				mIsTutorialEnableKey = false;
				mIsTutorialComplete = true;
				GameManager.tutorialIndex = 110;
				ShowTutorialComment();
			}
        }
        else {
			mGarageState = GarageState.STATE_GARAGE_RACE;
			InitRaceData ();
			NGUITools.SetActive(panelRaceCar.gameObject, true);
			InitRentToggleBtn();
			ResetList ();
			
			NGUITools.SetActive(panelBottom.gameObject, true);
			GameObject defaultBottom = panelBottom.gameObject.transform.Find("UI-Default").GetComponent<Transform>().gameObject;
			NGUITools.SetActive( defaultBottom , true);
			GameObject typeBottom = panelBottom.gameObject.transform.Find("UI-CarType").GetComponent<Transform>().gameObject;
			typeBottom.transform.localPosition = new Vector3( 178 , 20 , 0 );

			if( DataManager.instance.tutorial == 3 ){ // 레이스 튜토리얼 처리
				NGUITools.SetActive(panelTutorial.gameObject, true);

				foreach(GameObject tutorialObj in tutorialObject){
					NGUITools.SetActive(tutorialObj, false );
				}

				mIsTutorialEnableKey = false;
				mIsTutorialComplete = true;
				GameManager.tutorialIndex = 110;
				ShowTutorialComment();
			}else if( DataManager.instance.tutorial == 1 ){ // 튜닝 튜토리얼 처리
				NGUITools.SetActive(panelTutorial.gameObject, true);

				foreach(GameObject tutorialObj in tutorialObject){
					NGUITools.SetActive(tutorialObj, false );
				}

				mIsTutorialEnableKey = false;
				mIsTutorialComplete = true;

				GameManager.tutorialIndex = 128;

				ShowTutorialComment();
			}

			// In Bluetooth races the back button's collider is turned off so it cannot be tapped,
			// and the manage car button is hidden.
			if( GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH )
			{
				m_goBackButton.collider.enabled = false;
				m_goManageCarButton.SetActive(false);
			}
        }
    }

	/// <summary>
	/// Works only while a step waits for input; step 214 opens that input and shows
	/// tutorialObject[14]. This method hides that highlight, calls SelectDummyCard and moves on to
	/// the next comment.
	/// </summary>
	public void SelectTutorialCard()
	{
		if( mIsTutorialEnableKey == false ){
			return;
		}

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TAB);

		mIsTutorialEnableKey = false;
		NGUITools.SetActive(tutorialObject[14], false);
		SelectDummyCard();
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}

	/// <summary>
	/// Starts the tuning dialogue at step 201 with the background fully opaque and the comment
	/// bubble hidden; mIsTutorialEffect blocks comments until ShowFirstTutorial shows the bubble
	/// and clears it.
	/// </summary>
	void ShowTuningTutorial()
	{
		mIsTutorialEffect = true;
		NGUITools.SetActive(panelTutorial.gameObject, true);
		
		foreach(GameObject tutorialObj in tutorialObject){
			NGUITools.SetActive(tutorialObj, false );
		}
		UISprite background = panelTutorial.gameObject.transform.Find("Background").GetComponent<UISprite>();
		background.alpha = 1f;
		
		NGUITools.SetActive( tutorialCharacter[0], true );
		NGUITools.SetActive( tutorialCharacter[1], false );
		GameManager.tutorialIndex = 201;
		
		UITexture _guideIcon = tutorialCharacter[0].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
		UITexture _guideIcon2 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
		
		_guideIcon.gameObject.SetActive( false );
		_guideIcon2.gameObject.GetComponent<TweenAlpha>().Play( true );
		UISprite commentBG = tutorialCharacter[0].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
		NGUITools.SetActive(commentBG.gameObject, false);
	}
	
	public void ShowFirstTutorial()
	{
		UISprite commentBG = tutorialCharacter[0].gameObject.transform.Find("CommentBG").GetComponent<UISprite>();
		NGUITools.SetActive(commentBG.gameObject, true);
		
		mIsTutorialEffect = false;
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}
	
	/// <summary>
	/// After 0.5 s, AfterBrightBG clears the effect flag and shows the next comment.
	/// </summary>
	public void BrightOpenBG()
	{
		Invoke("AfterBrightBG" , 0.5f );
	}
	
	public void AfterBrightBG()
	{
		// Cancelling first drops any other pending AfterBrightBG call, so one comment follows even
		// if it is also called directly.
		CancelInvoke("AfterBrightBG");
		mIsTutorialEffect = false;
		mIsTutorialComplete = true;
		ShowTutorialComment();
	}
	
	/// <summary>
	/// Hides the tutorial panel, disables input and sets mSelectCarNo to 0 before the request,
	/// whose callback is ShowTuningTutorialComplete.
	/// </summary>
	public void TuningTutorialComplete()
	{
		NGUITools.SetActive(panelTutorial.gameObject, false );
		mIsEnableKey = false;
		mSelectCarNo = 0;
		garageDataManager.RequestTutorialTuning(false, ShowTuningTutorialComplete);
	}
	
	/// <summary>
	/// Returns early while an effect plays, while a step waits for input, or while the current
	/// comment is not yet revealed, which stops a step from being shown twice.
	/// </summary>
	void ShowTutorialComment()
	{
		if( mIsTutorialEffect == true || mIsTutorialEnableKey == true || mIsTutorialComplete == false )
			return;
		
		// Clearing both flags marks this step as started; the next SkipTutorialComment reveals it.
		mIsTutorialComplete = false; 
		mIsTutorialSkip = false;
		
		NGUITools.SetActive( tutorialObject[0], false );
		// The localization key is built from the step number; for example, step 128 reads
		// TUTODIAL_128.
		string keyValue = string.Format("TUTODIAL_{0}", GameManager.tutorialIndex);
		
		// Step 221 shows no text; it ends the tutorial through TuningTutorialComplete, with the
		// tutorial key set so later ShowTutorialComment calls return.
		if( GameManager.tutorialIndex == 221 )
		{
			mIsTutorialEnableKey = true;
			TuningTutorialComplete();
			return;
		}
		else if( GameManager.tutorialIndex == 201 )
		{
			// Only step 201 inserts the player's nickname into its text.
			fullComment = string.Format(Localization.Localize(keyValue), DataManager.instance.playerNickName);
		}
		else
		{
			fullComment = Localization.Localize(keyValue); 
		}
		
		// The label is emptied now and filled 0.1 s later by LoadString, unless a tap fills it
		// first.
		labelTutorial.text = string.Empty; 
		
		// Steps in the first group use tutorialCharacter[1] and those in the second use
		// tutorialCharacter[0]; any other index keeps the current character and dim level.
		switch( GameManager.tutorialIndex )
		{
		case 110 : 
		case 112 :
		case 118 : 
		case 119 :
		case 127 : 
		case 128 : 
		case 129 :
		case 204 : 
		case 209 : 
		case 210 : 
		case 211 :
		case 213 : 
		case 214 : 
		case 215 : 
		case 219 : 
		case 220 :
		{
			// The alpha checks run in order, so step 209, listed in both, ends at 0.7.
			if( GameManager.tutorialIndex == 112 || GameManager.tutorialIndex == 209 || GameManager.tutorialIndex == 213 ||
			   GameManager.tutorialIndex == 215 || GameManager.tutorialIndex == 210 || GameManager.tutorialIndex == 219 ){
				tutorialDimBG.alpha = 0.01f;
			}
			
			if( GameManager.tutorialIndex == 118 || GameManager.tutorialIndex == 127 || GameManager.tutorialIndex == 214 || GameManager.tutorialIndex == 209 ){
				tutorialDimBG.alpha = 0.7f;
			}
			
			// Hides highlights that the previous step's reveal showed; for example, step 119 hides
			// objects 18 and 9, which were shown when step 118 was revealed.
			if( GameManager.tutorialIndex == 119 ){
				NGUITools.SetActive(tutorialObject[18], false);                    
				NGUITools.SetActive(tutorialObject[9], false);                    
			}else if( GameManager.tutorialIndex == 129 ){
				UISprite arrowIcon = tutorialObject[7].transform.Find("ArrowIcon").GetComponent<UISprite>();
				arrowIcon.gameObject.SetActive(false);
			}else if( GameManager.tutorialIndex == 210 ){
				NGUITools.SetActive(tutorialObject[17], false);                    
			}else if( GameManager.tutorialIndex == 213 ){
				NGUITools.SetActive(tutorialObject[4], false);                    
			}
			
			NGUITools.SetActive( tutorialCharacter[0], false ); 
			NGUITools.SetActive( tutorialCharacter[1], true ); 
			
			UITexture guideIcon = tutorialCharacter[1].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
			UITexture guideIcon2 = tutorialCharacter[1].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
			
			guideIcon.gameObject.SetActive( false );
			guideIcon2.gameObject.SetActive( true );
			
			break;
		}
		case 111 : 
		case 113 :
		case 130 : 
		case 131 :
		case 201 : 
		case 202 :
		case 203 :
		case 205 : 
		case 206 :
		case 207 : 
		case 208 :
		case 212 : 
		case 216 : 
		case 217 : 
		case 218 :
		{
			if( GameManager.tutorialIndex == 111 ){
				NGUITools.SetActive(tutorialObject[18], false);  
			}
			
			if( GameManager.tutorialIndex == 113 || GameManager.tutorialIndex == 205 || GameManager.tutorialIndex == 208 || 
			   GameManager.tutorialIndex == 212 || GameManager.tutorialIndex == 216  ){	
				tutorialDimBG.alpha = 0.7f;			
			}
			
			// As above: 130 hides objects 7 and 8 from steps 128 and 129, 206 hides 3 from 205,
			// 212 hides 11 from 211, 217 hides 5 from 216, and 218 hides 15 from 217.
			if( GameManager.tutorialIndex == 130 ){
				NGUITools.SetActive(tutorialObject[7], false);
                NGUITools.SetActive(tutorialObject[8], false);
			}else if( GameManager.tutorialIndex == 206 ){
				tutorialDimBG.alpha = 0.01f;
				NGUITools.SetActive(tutorialObject[3], false);	
			}else if( GameManager.tutorialIndex == 212 ){
				NGUITools.SetActive(tutorialObject[11], false);                    
			}else if( GameManager.tutorialIndex == 217 ){
				NGUITools.SetActive(tutorialObject[5], false);                    
			}else if( GameManager.tutorialIndex == 218 ){
				NGUITools.SetActive(tutorialObject[15], false);                    
			}
			
			NGUITools.SetActive( tutorialCharacter[0], true );
			NGUITools.SetActive( tutorialCharacter[1], false ); 
			
			UITexture guideIcon = tutorialCharacter[0].gameObject.transform.Find("GuideIcon").GetComponent<UITexture>();
			UITexture guideIcon2 = tutorialCharacter[0].gameObject.transform.Find("GuideIcon2").GetComponent<UITexture>();
			
			guideIcon.gameObject.SetActive( false );
			guideIcon2.gameObject.SetActive( true );
			
			break;
		}
		}
    
		// The text appears after 0.1 s; a tap before then calls SkipTutorialComment, which cancels
		// this invoke.
		Invoke("LoadString" , 0.1f );
	}
	
	/// <summary>
	/// Returns if a tap already revealed the step; otherwise it shows the text and reveals the step
	/// itself, so each comment ends up revealed even without input.
	/// </summary>
	void LoadString()
	{
		if( mIsTutorialSkip == true && mIsTutorialComplete == true ) return;
		
		labelTutorial.text = fullComment;
		SkipTutorialComment();
	}
	
	// 튜토리얼 스킵
	public void SkipTutorialComment()
	{
		// The first call for a step (mIsTutorialSkip false) reveals it; a later call moves on to
		// the next step.
		if( mIsTutorialEffect == true )
			return;
		
		if( mIsTutorialSkip == false ){
			mIsTutorialSkip = true;
			CancelInvoke("LoadString");
			labelTutorial.text = fullComment;
			// Each case shows the step's highlight objects and usually increments tutorialIndex,
			// so the next ShowTutorialComment uses the new number. For example, at 110 the dim
			// goes to 0.7, objects 18 and 0 appear, and the index becomes 111.
			switch( GameManager.tutorialIndex )
			{
			case 110 : 
			{
				tutorialDimBG.alpha = 0.7f;
				NGUITools.SetActive(tutorialObject[18], true);
				NGUITools.SetActive(tutorialObject[0], true);
				GameManager.tutorialIndex++;
				break;
			}
			case 204 :
			case 210 :
			case 213 :
			case 215 :
			case 219 :
			case 220 : 
			case 112 :
			{
				NGUITools.SetActive(tutorialObject[0], true);
				GameManager.tutorialIndex++;
				break;
			}
			case 209 : 
			{
				NGUITools.SetActive(tutorialObject[0], true);
				NGUITools.SetActive(tutorialObject[17], true);
				GameManager.tutorialIndex++;
				break;
			}
			case 211 :
			{
				NGUITools.SetActive(tutorialObject[0], true);
				NGUITools.SetActive(tutorialObject[11], true);
				GameManager.tutorialIndex++;
				break;                
			}
			case 118 : 
			{
				NGUITools.SetActive(tutorialObject[0], true);
				NGUITools.SetActive(tutorialObject[18], true);
				NGUITools.SetActive(tutorialObject[9], true);
				GameManager.tutorialIndex++;			
				break;
			}
			case 128 : 
			{
				NGUITools.SetActive(tutorialObject[0], true);
				NGUITools.SetActive(tutorialObject[7], true);
				GameManager.tutorialIndex++;
				break;
			}
			case 129 :
			{
				NGUITools.SetActive(tutorialObject[0], true);
				NGUITools.SetActive(tutorialObject[8], true);
                GameManager.tutorialIndex++;
				break;
            }
            // Steps that set mIsTutorialEnableKey wait for a tutorial action; until it runs,
            // ShowTutorialComment returns at once, so tapping does not move on.
            case 111 :
			case 130 :{
				NGUITools.SetActive(tutorialObject[1], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			case 113 :
			case 131 :{
				NGUITools.SetActive(tutorialObject[2], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			case 214 :{
				NGUITools.SetActive(tutorialObject[14], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			// Step 119 opens input but leaves the index at 119.
			case 119 :{
				NGUITools.SetActive(tutorialObject[10], true);
				mIsTutorialEnableKey = true;
				break;
			}
			case 201 :                  
			case 202 :
			case 203 :
			case 206 :
			case 207 :
			case 217 :{
				NGUITools.SetActive(tutorialObject[0], true);
				if( GameManager.tutorialIndex == 217 ){
					NGUITools.SetActive(tutorialObject[15], true);
				}
				GameManager.tutorialIndex++;
				break;
			}
			case 205 :{
				NGUITools.SetActive(tutorialObject[3], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			case 208 : {
				NGUITools.SetActive(tutorialObject[16], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			case 212 : {
				NGUITools.SetActive(tutorialObject[4], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			case 216 : {
				NGUITools.SetActive(tutorialObject[5], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			case 218 : {					
				NGUITools.SetActive(tutorialObject[6], true);
				mIsTutorialEnableKey = true;
				GameManager.tutorialIndex++;
				break;
			}
			}
			
			// Marks the step as revealed; this lets LoadString return early and lets
			// TutorialCommentComplete continue.
			mIsTutorialComplete = true;
		}
		else if( GameManager.tutorialIndex == 203 )
		{
			// A later tap at step 203 fades the background instead of moving on; mIsTutorialEffect
			// blocks the dialogue until AfterBrightBG or ShowFirstTutorial clears it.
			mIsTutorialEffect = true;
			UISprite background = panelTutorial.gameObject.transform.Find("Background").GetComponent<UISprite>();
			background.gameObject.GetComponent<TweenAlpha>().Play( true );
		}
		else{
			// Any other later tap shows the next comment after 0.2 s.
			Invoke("TutorialCommentComplete" , 0.2f );
		}
	}
	
	void TutorialCommentComplete()
	{
		// Continues only if the current step was revealed; cancelling drops duplicate pending
		// calls from quick repeated taps, so the next step is shown once.
		if( mIsTutorialComplete == false ) return;
		CancelInvoke("TutorialCommentComplete");
		ShowTutorialComment();
	}
}
