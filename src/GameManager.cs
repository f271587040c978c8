/*
 * Runs the start-up flow of the game and then stays alive across scenes as a single instance. It
 * checks the network, waits for the start button, checks the asset bundle version, downloads
 * bundles and the language file, logs in to the lobby, loads the game tables one request at a time
 * and finally moves to the main menu. Most steps are started by callbacks from other components,
 * not by a fixed call chain. The private `state` field records the current step, and OnTouchYes
 * and OnTouchNo read it so that a single dialog button can retry or continue whichever step raised
 * the dialog. The many static flags are shared with other screens, and ReLogin resets them before
 * it sends the game back to the Initial scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using tellalix.protocol;
using Party;
using SpringCat.NET.Logging;

//	부팅하면 처음으로 실행되는 코드.
//	부팅 후 스키드마크나 데이터 로딩 등 필수적으로 사용되는 코드들의 시작점.

public class GameManager : MonoBehaviour, IInitialDialogController
{
	/// <summary>
	/// Each data loader takes a callback that receives an int result. StartReceiveData treats only
	/// NetError.NONE as success.
	/// </summary>
	private delegate void RequestData( Action<int> OnComplete );

	/// <summary>
	/// The boot step in progress. OnTouchYes and OnTouchNo switch on this value, so the same dialog
	/// button does something different for each step that opened the dialog.
	/// </summary>
	public enum GameManagerState
	{
		Init,
		CheckNetwork,
		CylarixHubLogin,
		CheckAssetBundle,
		GoTestBed,
		PassValidation,
		LoginSuccess,
		LoginFail,
		GameDataReceive,
		GameDataReceiveComplete,
		LogoutSuccess,
		LogoutFail,
		LoadStoreItemFail,
		ProtocolTestEnd,
		ServerEmergency,	// 서버 점검.
		ClientUpdateForce,	// 클라이언트 강제 업데이트.
		ClientUpdateOrCancel,	// 클라이언트 강제 업데이트 or 취소.
	}

	/// <summary>
	/// RACE_NONE is the value that InitializeStaticValue restores.
	/// </summary>
	public enum RaceMode
	{
		RACE_NONE			= 0,
		RACE_MISSION		= 490,
		RACE_LEAGUE			= 491,
		RACE_CHALLENGE		= 492,
		RACE_SPECIAL_MISSION = 493,
		RACE_CLAN_MISSION	= 494,
		RACE_CLAN_MATCH_RECORD	= 495,
		RACE_CLAN_MATCH_ATTACK	= 496,
		RACE_CLAN_MATCH_DEFENCE	= 497,
		RACE_EXPERT_CHALLENGE	= 498,
		RACE_PRACTICE		= 499,
		RACE_BLUETOOTH		= 500
	}

	/// <summary>
	/// Tutorial states of DataManager.tutorial (0 none, 10 the first mission race, 12 the challenge
	/// mission after it); the same numbers as DataManager.TUTORIAL_ENABLE and Define.FirstTutorialPlay.
	/// </summary>
	public enum TUTORIAL { NONE = 0, MISSION_FIRST_RACE = 10, CHALLENGE_MISSION = 12 }

	/// <summary>
	/// Tutorial lines of the mission stage screen (tutorialIndex, shown as "TUTODIAL_n"): a step plus
	/// one is the next line; the first mission race's MISSION_02.STEP00 is followed by MISSION_01.STEP10.
	/// </summary>
	public enum TUTORIAL_MISSION_01 { STEP01 = 101, STEP10 = 110 }
	public enum TUTORIAL_MISSION_02 { STEP00 = 109, STEP02 = 111 }
	public enum TUTORIAL_MISSION_03 { STEP00 = 300, STEP11 = 311, STEP12 = 312 }

	/// <summary>
	/// Index of the tutorial characters of the mission stage screen.
	/// </summary>
	public enum TUTORIAL_TARGET { NPC, MAINCHAR }

	/// <summary>
	/// Popup ids of the mission stage screen; from 1000 up they keep clear of the plain numbers
	/// (0-65) other screens pass and PopupUIManager treats specially.
	/// </summary>
	public enum POPUP { CLAN_MISSION_FAIL = 1001, MUI_RESET_RACE, MUI_CAR_REWARD, COMMON_ERROR, BACK_TO_MAIN }

	/// <summary>
	/// The first race number of a stage (races are numbered from 1).
	/// </summary>
	public enum RACE { FIRST = 1 }

	/// <summary>
	/// Gacha table number of the card purchase at the end of a mission (gacha tables are numbered
	/// from 1).
	/// </summary>
	public enum LocalGachaTable { PURCHASE_CARD = 1 }

	public enum PurchasePath
	{
		PATH_NONE = 0,	// 구입 화면 진입경로만 관리.
		PATH_MAIN = 1,
		PATH_GARAGE,
		PATH_GARAGE_TUNING,
	}

	/// <summary>
	/// InitializeStaticValue resets this to DEFAULT_PATH_NONE.
	/// </summary>
	public enum DefaultPath
	{
		DEFAULT_PATH_NONE = 0,			// 시작하는 곳 없이 부팅했을 경우.
		DEFAULT_PATH_MAIN = 1,			// 창 입장해서 바로 '경기 시작' 터치.
		DEFAULT_PATH_MISSION = 2,		// 창 입장해서 바로 'PIT' 터치.
		DEFAULT_PATH_SELECT_CAR = 3,	// 창 입장해서 바로 'PIT' - 'CHANGE CAR' 터치.
		DEFAULT_PATH_PURCHASE = 4,		// 창 입장해서 바로 '상점' 터치.
	}

	/// <summary>
	/// The first GameManager to reach Awake stores itself here. Any later copy destroys its own
	/// GameObject, so this field keeps pointing at the instance that survives scene loads.
	/// </summary>
	public static GameManager m_instance;

	/// <summary>
	/// These statics live through scene loads. Only InitializeStaticValue or a setter changes them.
	/// </summary>
	private static RaceMode mRaceMode;						// 경기 모드.
	private static PurchasePath mPurchasePathMode;			// 구입 화면 진입경로.
	private static DefaultPath mDefaultPath;				// 창에 바로 입장시 초기 화면

	public Int32 prioty_1_last_no = 0;
	public Int32 prioty_2_last_no = 0;
	/// <summary>
	/// InitializeStaticValue resets most of these flags. isPlayPracticeRace, isPlayBlueToothRace,
	/// isDirectReLogin, isNewArticle, isNewClanArticle, isEnableInviteFriend, isFBProcess,
	/// isShowStarterPack and isAutoDrive keep their values across ReLogin.
	/// </summary>
	public static int selectCar;
	public static bool isShowEventPopup = false;
	public static bool isGarageMode = false;
	public static bool isIgnoreNoBuildCar = false;
	public static bool isGoPurchaseParts = false;
	public static bool isGoGarage = false;
	public static bool isRaceRetry = false;
	public static bool isPlayMission = false;
	public static bool needMissionAnimation = false;
	public static bool needSpecialMissionAnimation = false;
	public static bool isPlayLeague = false;
	public static bool isPlayChallenge = false;
	public static bool isPlaySpecialMission = false;
	public static bool isPlayClanMission = false;
	public static bool isPlayClanMatchRecord = false;
	public static bool isPlayClanMatchAttack = false;
	public static bool isPlayClanMatchDefence = false;
	public static bool isPlayPracticeRace = false;
	public static bool isPlayBlueToothRace = false;
	public static bool isDirectReLogin = false;
	public static bool goToSpecialMissionMain = false;
	public static bool goClanner = false;
	public static bool isMissionBack = false;
	public static bool isLeagueBack = false;
	public static bool slowHardware = false;
	public static int tutorialIndex = 0;
	public static bool isNewArticle = false;
	public static bool isNewClanArticle = false;
	public static bool isEnableInviteFriend = false;
	public static bool isFBProcess = false;
	public static bool isShowStarterPack = false;
	public static bool isAutoDrive = false;

	public bool isPrioty_1 = true;
	public SongTable songTable = new SongTable();

	// 타이틀 로고 이미지.
	private GameObject m_goTitleLogoCN;
	/// <summary>
	/// InitGameSetting fills these from the title panel, and LevelWasLoaded fills them again.
	/// ShowTitleLogo switches them on or off and moves them.
	/// </summary>
	private GameObject m_goTitleLogoENG;
	private GameObject m_goTitleLogoJP;
	private GameObject m_goLogoChoq;
	private GameObject m_goLogoChoqEng;
	private GameObject m_goLogoNissan;
	private GameObject m_goLogoKia;

	// 솔라리스 허브 닉네임
	public static string cylarixHubNickName = String.Empty;

    // 솔라리스 국가 그룹
    public static short cylarixCountryGroup = 0;
    /// <summary>
    /// Maps a group number to an array of two-letter country codes. SetCountryGroup scans these
    /// arrays, and a code found in neither gives group 0. For example, "US" gives 1, "GB" gives 2
    /// and "ZZ" gives 0.
    /// </summary>
    private static Dictionary<short, object> countryGroupDic = new Dictionary<short, object>()
    {
		{ 1, new string[] {	// ENG
				"AD", "VA", "RU", "UA", "BY", "MD", "AL", "GE", "AM", "TR", "SM", "MK", "LI", "CA", "US", "MX", "BB", "AG", "GD", "KN", "LC", "VC", 
				"BS", "DM", "CU", "DO", "HT", "TT", "AZ", "BT", "IN", "PK", "AF", "LK", "MM", "LB", "JO", "SY", "IQ", "KW", "SA", "YE", "OM", "AE", 
				"BH", "QA", "MN", "NP", "IR", "UZ", "TJ", "KG", "TM", "JP", "KR", "VN", "HK", "MO", "KH", "LA", "CN", "TW", "BD", "MV", "MY", "AU", 
				"ID", "TL", "PH", "TH", "SG", "BN", "NZ", "NR", "PG", "TO", "SB", "VU", "FJ", "KI", "WS", "FM", "MH", "PW", "TV", "NU", "EG", "DZ", 
				"MA", "TN", "LY", "GM", "SN", "MR", "ML", "GN", "CI", "BF", "NE", "TG", "BJ", "MU", "LR", "SL", "GH", "NG", "TD", "CF", "CM", "CV", 
				"ST", "GQ", "GA", "CG", "CD", "AO", "GW", "SC", "SD", "RW", "ET", "SO", "DJ", "KE", "TZ", "UG", "BI", "MZ", "ZM", "MG", "ZW", "NA", 
				"MW", "LS", "BW", "SZ", "KM", "ZA", "ER", "SS", "BZ", "GT", "SV", "HN", "NI", "CR", "PA", "PE", "AR", "BR", "CO", "VE", "BO", "GY", 
				"EC", "PY", "SR", "UY", "MC", "JM", "KZ", "XK", "IL", "CL"}
		},
		{ 2, new string[] {	// EU
				"GR", "NL", "BE", "FR", "ES", "HU", "BA", "HR", "RS", "IT", "RO", "CH", "CZ", "SK", "AT", "GB", "DK", 
				"SE", "NO", "FI", "LT", "LV", "EE", "PL", "DE", "PT", "DE", "GI", "PT", "LU", "IE", "IS", "MT", "CY", 
				"BG", "FO", "ME", "PR", "VG", "BM", "AN", "AW", "AI", "TC", "AS", "PF", "CK", "RE", "SI"}
		}
	};

    public LoadingScreenController m_scriptLoadingScreenController;

	/// <summary>
	/// Set from "/UI/Camera" at start and again each time the Initial scene loads. Every UI lookup
	/// in this class is a path under this object.
	/// </summary>
	private GameObject goCamera;

	private static Dictionary<string, int> reservedTable1;
	private static Dictionary<string, int> reservedTable2;
	private static Dictionary<string, int> reservedTable3;

	/// <summary>
	/// Stays null until SetLimitItem is called with a non-null dictionary.
	/// </summary>
	private static Dictionary<short, game_shop_product_info> mLimitItemDic = null;

	/// <summary>
	/// 경기 모드 저장
	/// </summary>
	public static RaceMode raceMode
	{
		get { return mRaceMode; }
		set { mRaceMode = value; }
	}

	/// <summary>
	/// 구입 화면 진입경로.
	/// </summary>
	public static PurchasePath purchasePathMode
	{
		get { return mPurchasePathMode; }
		set { mPurchasePathMode = value; }
	}

	/// <summary>
	/// 초기 화면.
	/// </summary>
	public static DefaultPath defaultPath
	{
		get { return mDefaultPath; }
		set { mDefaultPath = value; }
	}

	/// <summary>
	/// CylarixHubPlugin 국가코드 값으로 그룹화
	/// </summary>
	/// <param name="countryCode">국가코드</param>
	public static void SetCountryGroup( string countryCode )
	{
		// Returns on the first match, so a code that appeared in more than one group would take
		// the group that enumeration reaches first.
		foreach( KeyValuePair<short, object> entry in countryGroupDic )
        {
			string[] countryArray = (string[])entry.Value;
            for( int i = 0; i < countryArray.Length; ++i )
            {
				if( countryArray[i] == countryCode )
                {
					cylarixCountryGroup = entry.Key;
					return;
                }
                else
                {
					continue;
                }
            }
        }

		// Reached only when no array holds the code. Group 0 stands for "no group".
		cylarixCountryGroup = 0;
	}

	/// <summary>
	/// 타임 세일 목록
	/// </summary>
	public static Dictionary<short, game_shop_product_info> limitItemDic
	{
		get { return mLimitItemDic; }
	}

	/// <summary>
	/// 타임 세일 목록
	/// </summary>
	/// <param name="itemDic">타임 세일 아이템의 리스트.</param>
	public static void SetLimitItem( Dictionary<short, game_shop_product_info> itemDic )
	{
		// Clearing the old dictionary empties it for any caller still holding the reference that
		// limitItemDic returned.
		if( mLimitItemDic != null )
		{
			mLimitItemDic.Clear();
			mLimitItemDic = null;
		}

		if( itemDic != null )
		{
			// A new dictionary is built from itemDic's entries, so keys the caller adds or removes
			// later do not change it. A null itemDic leaves the list null.
			mLimitItemDic = new Dictionary<short, game_shop_product_info>( itemDic );
		}
	}

	/// <summary>
	/// 초기화. DontDestroyOnLoad 적용.
	/// </summary>
	void Awake()
	{
		// Singleton setup. Only the first instance runs OnAwake, which caches the transform that
		// InitGameSetting needs later.
		if (m_instance == null) {
			m_instance = this;
			// The object survives scene loads, so its UI references to the Initial scene go stale.
			// LevelWasLoaded finds them again.
			DontDestroyOnLoad (gameObject);
			OnAwake ();
		}
		else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// 초기화. 타이틀 화면
	/// </summary>
	void Start()
	{
		// The guard stops a duplicate that is being destroyed from starting the boot a second
		// time.
		if( m_instance == this )
		{
			OnStart();
		}
	}

	/// <summary>
	/// Only sets a flag. Update then calls LevelWasLoaded once in the next frame, and several loads
	/// before that Update collapse into a single call.
	/// </summary>
	void OnLevelWasLoaded( int level )
	{
		if( !levelLoaded )
		{
			levelLoaded = true;
		}
	}

	void Update()
	{
		if( levelLoaded )
		{
			levelLoaded = false;
			LevelWasLoaded();
		}
	}

	/// <summary>
	/// 게임 매니저 반환.
	/// </summary>
	/// <returns>The instance.</returns>
	public static GameManager instance
	{
        get { return m_instance;}
	}

	/// <summary>
	/// Lets other code read or change the boot step that the dialog buttons act on.
	/// </summary>
	public GameManagerState hubState
	{
		get { return state; }
		set { state = value; }
	}

	public GameSettings settings
	{
		get { return m_settings; }
	}

	private bool levelLoaded;

	/// <summary>
	/// When true, StartReceiveData goes on to the store check or the main menu by itself. When
	/// false, it shows a "Go" dialog and waits. LoginFast sets it to true.
	/// </summary>
	private bool loginFast = true;

	/// <summary>
	/// Cached in OnAwake. InitGameSetting finds the "Setting" child through it, so OnAwake must run
	/// before OnStart.
	/// </summary>
	private Transform m_transform;

	private GameManagerState state;

	[HideInInspector]
	public InitialDialogController dialog;

	private GameSettings m_settings;
	private UISprite bgDesc;
	private UILabel description;
	private UIButton btnStart;
	private UIPanel panelTestBed;
	private UIPanel panelStart;

	/// <summary>
	/// Set by ReLogin and by login result 21005, then passed to InitCylarixHub.
	/// InitializeStaticValue clears it.
	/// </summary>
	private static bool isReAgreeCylarixHub = false;

	/// <summary>
	/// OnProtocolTestComplete compares the number of finished tests with this value. At the default
	/// of -1, the first completion already ends the run.
	/// </summary>
	[HideInInspector]
	public int protocolTestCount = -1;	// Test Bed 의 Loads Tester.
	private int protocolCompleteCount = 0;

	//===================================================
	//Init - CheckNetwork - CheckAssetBundle - Login - Getdata1 - Getdata2 - End
	public static bool isGameCenterReLogin = false;

	/// <summary>
	/// 설명 문구 설정.
	/// </summary>
	public void SetDescription( string str )
	{
        // A non-empty string shows the background and sets the label. An empty string hides only
        // the background and leaves the label's text as it was.
        if (str != string.Empty && bgDesc != null)
        {
            NGUITools.SetActive( bgDesc.gameObject, true );
            description.text = str;
        }
        else
        {
			if( str == string.Empty )
			{
				NGUITools.SetActive( bgDesc.gameObject, false );	
			}
        }
	}

	/// <summary>
	/// 초기화. Awake()
	/// </summary>
	private void OnAwake()
	{
		m_transform = transform;
	}

	/// <summary>
	/// 초기화. Start()
	/// </summary>
	private void OnStart()
	{
		// The camera must be found before InitGameSetting, because every UI lookup there is a path
		// under goCamera.
		state = GameManagerState.Init;
        goCamera = GameObject.Find("/UI/Camera").gameObject;

		// The handlers below have empty bodies, so the log messages sent to them are dropped here.
		Log.debugCallback_ += DebugCallback;
		Log.errorCallback_ += ErrorCallback;
		Log.infoCallback_ += InfoCallback;
		
		// The settings and UI references are in place before InitCylarixHub starts, so the hub
		// callbacks that follow can use the dialog and description.
		InitGameSetting();
		InitCylarixHub();
	}

	/// <summary>
	/// Chooses the title logo and the small-logo layout from the hub's country code. "CN" shows the
	/// CN title instead of the English one but uses the same layout as "KR" and every other
	/// country. "JP" shows both the English and JP titles, switches to the m_goLogoChoq object at x
	/// 284, and moves the other two logos to 417 and 538.
	/// </summary>
	public void ShowTitleLogo()
	{
		if( CylarixHubPlugin.GetCountry() == "CN" )
		{
			m_goTitleLogoENG.SetActive( false );
			m_goTitleLogoCN.SetActive( true );
			m_goTitleLogoJP.SetActive( false );

			m_goLogoChoq.transform.localPosition = new Vector3( 417.0f, 300.0f );
			m_goLogoChoq.SetActive( false );
			m_goLogoChoqEng.transform.localPosition = new Vector3( 417.0f, 300.0f );
			m_goLogoChoqEng.SetActive( true );
			m_goLogoNissan.transform.localPosition = new Vector3( 538.0f, 300.0f );
			m_goLogoKia.transform.localPosition = new Vector3( 284.0f, 300.0f );
		}
		else if( CylarixHubPlugin.GetCountry() == "JP" )
		{
			m_goTitleLogoENG.SetActive( true );
			m_goTitleLogoCN.SetActive( false );
			m_goTitleLogoJP.SetActive( true );

			m_goLogoChoq.transform.localPosition = new Vector3( 284.0f, 300.0f );
			m_goLogoChoq.SetActive( true );
			m_goLogoChoqEng.transform.localPosition = new Vector3( 284.0f, 300.0f );
			m_goLogoChoqEng.SetActive( false );
			m_goLogoNissan.transform.localPosition = new Vector3( 417.0f, 300.0f );
			m_goLogoKia.transform.localPosition = new Vector3( 538.0f, 300.0f );
		}
		else if( CylarixHubPlugin.GetCountry() == "KR" )
		{
			m_goTitleLogoENG.SetActive( true );
			m_goTitleLogoCN.SetActive( false );
			m_goTitleLogoJP.SetActive( false );
			
			m_goLogoChoq.transform.localPosition = new Vector3( 417.0f, 300.0f );
			m_goLogoChoq.SetActive( false );
			m_goLogoChoqEng.transform.localPosition = new Vector3( 417.0f, 300.0f );
			m_goLogoChoqEng.SetActive( true );
			m_goLogoNissan.transform.localPosition = new Vector3( 538.0f, 300.0f );
			m_goLogoKia.transform.localPosition = new Vector3( 284.0f, 300.0f );
		}
		else
		{
			m_goTitleLogoENG.SetActive( true );
			m_goTitleLogoCN.SetActive( false );
			m_goTitleLogoJP.SetActive( false );

			m_goLogoChoq.transform.localPosition = new Vector3( 417.0f, 300.0f );
			m_goLogoChoq.SetActive( false );
			m_goLogoChoqEng.transform.localPosition = new Vector3( 417.0f, 300.0f );
			m_goLogoChoqEng.SetActive( true );
			m_goLogoNissan.transform.localPosition = new Vector3( 538.0f, 300.0f );
			m_goLogoKia.transform.localPosition = new Vector3( 284.0f, 300.0f );
		}
	}

	/// <summary>
	/// CylarixHub 초기화
	/// </summary>
	public void InitCylarixHub()
	{
		// Clears the player id before the hub is initialised again, which matters when this runs a
		// second time after ReLogin or login result 21005.
		AuthConnector.playerID = 0;

		// The listener is initialised before any plugin call, so it is ready for the callbacks
		// that Initialize triggers.
		WRTCylarixHubListener.instance.Init();
		CylarixHubPlugin.SetDebugMode( false );
		
		bool isReAgree = true;	// 리얼배포 전에 닉네임 강제로 변경 가능함.
		if ( isReAgreeCylarixHub ) {
			isReAgree = true;
		}

		CylarixHubPlugin.SetEnabled( "timelinechat", true );
		CylarixHubPlugin.GooglePlayOnStart();
		// The hub's callbacks, routed through WRTCylarixHubListener, drive the next steps of the
		// boot.
		CylarixHubPlugin.Initialize("YOUR_APP_ID", "YOUR_APP_SECRET", GetStoreType(), "1.4.2", isReAgree );
	}

	//------------------------------------
    // Don't Remove !!!!!!!!	
	//------------------------------------
	public void ErrorCallback(string message, params object[] args)
	{          
	}

	//------------------------------------
    // Don't Remove !!!!!!!!	
	//------------------------------------
    public void InfoCallback(string message, params object[] args)
    {
	}

	//------------------------------------
    // Don't Remove !!!!!!!!	
	//------------------------------------
	public void DebugCallback(string message, params object[] args)
	{
	}

	/// <summary>
	/// Puts the race mode, paths and most static flags back to their defaults. ReLogin calls this
	/// first, so the next session does not inherit race or menu state.
	/// </summary>
	public void InitializeStaticValue()
	{
		mRaceMode = RaceMode.RACE_NONE;
		mPurchasePathMode = PurchasePath.PATH_NONE;
		mDefaultPath = DefaultPath.DEFAULT_PATH_NONE;
		GameManager.isReAgreeCylarixHub = false;
		selectCar = 0;
		isShowEventPopup = false;
		isGarageMode = false;
		isIgnoreNoBuildCar = false;
		isGoPurchaseParts = false;
		isGoGarage = false;
		isRaceRetry = false;
		isPlayMission = false;
		needMissionAnimation = false;
		needSpecialMissionAnimation = false;
		isPlayLeague = false;
		isPlayChallenge = false;
		isPlaySpecialMission = false;
		isPlayClanMission = false;
		isPlayClanMatchRecord = false;
		isPlayClanMatchAttack = false;
		isPlayClanMatchDefence = false;
		goToSpecialMissionMain = false;
		goClanner = false;
		isMissionBack = false;
		isLeagueBack = false;
		slowHardware = false;
		tutorialIndex = 0;
	}

	/// <summary>
	/// Pausing stops the Google Play link and the hub session. Resuming starts them again in the
	/// reverse order.
	/// </summary>
	public void OnApplicationPause( bool didPause )
	{
		if( didPause )
		{
			CylarixHubPlugin.GooglePlayOnDestroy();
			CylarixHubPlugin.CylarixStopSession();
		}
		else
		{
			CylarixHubPlugin.CylarixStartSession();
			CylarixHubPlugin.GooglePlayOnStart();
		}
	}

	/// <summary>
	/// Stores whether the friend update succeeded as the invited-user flag. It then always
	/// continues to LoginFast, whatever the result, and ignores status.
	/// </summary>
	public void onUpdateFriendsFromFacebook( bool isSuccess, long status )
	{
		AuthConnector.isInvitedUser = isSuccess;
		StartCoroutine( LoginFast() );
	}

	//================================================
	//	시작.
	//================================================
	//	인터넷 연결 체크.
	public void CheckNetwork()
	{
		// Recording this step first means the "Retry" on the network error dialog runs
		// CheckNetwork again through OnTouchYes.
		state = GameManagerState.CheckNetwork;

		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			ShowNetworkCheckError();
		}
		else
		{
			// Shows the start button and sets state to CylarixHubLogin. Pressing the button calls
			// OnTouchYes, which then starts StartCylarixHubProcess.
			ShowLoginButton();
		}
	}

	public string GetStoreType()
	{
		// This value is passed to the hub's Initialize call in InitCylarixHub.
		return "GOOGLE";
	}

	/// <summary>
	/// Starts store setup and a session check. The session result comes back through a callback,
	/// not a return value.
	/// </summary>
	public void StartCylarixHubProcess()
	{
		SetDescription( "loading..." );

		IABManager.instance.InitializeStore();
		CylarixHubPlugin.IsValidSession();

		// Requires a WRTCrashReport component on this same GameObject.
		AuthConnector.instance.CrashLog = GetComponent<WRTCrashReport>().GetLastCrash();
	}
	
	/// <summary>
	/// Must run after goCamera and m_transform are set. Each Find path must exist under the camera,
	/// because a missing child would make GetComponent or .gameObject fail.
	/// </summary>
	public void InitGameSetting()
	{
		m_settings = m_transform.Find( "Setting" ).GetComponent<GameSettings>();

		GameSettings.instance.Initialise();

		dialog = goCamera.transform.Find( "Panel/Dialog" ).GetComponent<InitialDialogController>();
		description = goCamera.transform.Find( "Panel/Label-Description" ).GetComponent<UILabel>();
		bgDesc = goCamera.transform.Find( "Panel/BG-Description" ).GetComponent<UISprite>();
		btnStart = goCamera.transform.Find( "Panel/Btn-Start" ).GetComponent<UIButton>();
		panelTestBed = goCamera.transform.Find( "PanelTestBed" ).GetComponent<UIPanel>();
		panelStart = goCamera.transform.Find( "Panel" ).GetComponent<UIPanel>();

		m_goTitleLogoCN = goCamera.transform.Find( "Panel/Texture_logo_cn" ).gameObject;
		m_goTitleLogoENG = goCamera.transform.Find( "Panel/Texture_logo_eng" ).gameObject;
		m_goTitleLogoJP = goCamera.transform.Find( "Panel/Texture_choroq" ).gameObject;
		m_goLogoChoq = goCamera.transform.Find( "Panel/Texture_logo_choq" ).gameObject;
		m_goLogoChoqEng = goCamera.transform.Find( "Panel/Texture_logo_choq_eng" ).gameObject;
		m_goLogoNissan = goCamera.transform.Find( "Panel/Texture_logo_nissan" ).gameObject;
		m_goLogoKia = goCamera.transform.Find( "Panel/Texture_logo_kia" ).gameObject;

		m_goTitleLogoENG.SetActive( true );
		m_goTitleLogoCN.SetActive( false );
		m_goTitleLogoJP.SetActive( false );

		panelTestBed.gameObject.SetActive( false );

		// Lets the dialog report button presses back to this object's OnTouchYes and OnTouchNo.
		dialog.SetListener( this );

		EventDelegate.Add( btnStart.onClick, OnTouchYes );

		// The start button stays hidden until CheckNetwork finds a connection and calls
		// ShowLoginButton.
		NGUITools.SetActive( btnStart.gameObject, false );

		SetDescription( string.Empty );
		description.gameObject.SetActive( true );

		// The listed older devices set slowHardware. An iPhone4S keeps normal settings but gets 2x
		// antialiasing. Every other device is left unchanged.
		if( ( iPhoneSettings.generation == iPhoneGeneration.iPhone4 ) 
		   || ( iPhoneSettings.generation == iPhoneGeneration.iPad2Gen )
		   || ( iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen )
		   || ( iPhoneSettings.generation == iPhoneGeneration.iPad1Gen )
		   || ( iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen ) )
		{
			slowHardware = true;
		}
        else if (iPhoneSettings.generation == iPhoneGeneration.iPhone4S)
        {
            QualitySettings.antiAliasing = 2;
        }
    }

	/// <summary>
	/// CDN에 새로운 에셋 번들이 있는지 체크한다.
	/// </summary>
	public void CheckAssetBundle()
	{
		// Setting this state first means both the failure dialog's retry and OnTouchNo run
		// CheckAssetBundle again.
		state = GameManagerState.CheckAssetBundle;
		SetDescription( "loading text resource..." );

		// Maps the hub's language tag to languageCode, with English for anything else. For
		// example, "zh-Hant" gives LANGUAGE_CHINESE2 and "pt" gives LANGUAGE_ENGLISH.
		string language = CylarixHubPlugin.GetLanguage();
		switch( language )
		{
		case "fr":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_FRANCE;	break;
		case "de":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_GERMAN;	break;
		case "it":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_ITALY;	break;
		case "es":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_SPANISH;	break;
		case "ko":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_KOREAN;	break;
		case "ja":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_JAPANESE;	break;
		case "zh-Hans":
		case "zh-rcn":	AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_CHINESE;	break;
		case "zh-ttw":
		case "zh-Hant":	AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_CHINESE2;	break;
		default:		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_ENGLISH;	break;
		}

		// 번들 파일들이 로컬과 CDN에 존재 하는지 체크후 로컬에 다운로드 한다.
		if( BundleData.CheckAssetBundles() )
		{
			GameObject build = GameObject.Find( "BuildVersion" );
			if( build != null )
			{
				build.GetComponent<BuildVersion>().ShowVersion();
			}

			// Reached only when the bundle list check succeeded. The version decision comes next.
			OnVersionCheckComplete();
		}
		else	// 서버로부터 버전 정보를 받아오는데 실패 했음.
		{
			OnCheckAssetBundleFailed( "Can not find asset bundle list." );
		}
	}

	/// <summary>
	/// 버전 정보 로드 완료.
	/// </summary>
	public void OnVersionCheckComplete()
	{
		// A maintenance message takes priority over any update info. Without update info, the
		// bundle download starts directly.
		SetDescription( "Complete version check" );

		string emergencyMsg = BundleData.GetEmergencyMessage();
		Dictionary<string, object> Info = BundleData.GetUpdateInfo();

		if( emergencyMsg != null )
		{
			state = GameManagerState.ServerEmergency;
			NGUITools.SetActive( dialog.gameObject, true );
			dialog.ShowMessage( emergencyMsg, "OK" );
		}
		else if( Info != null )
		{
			string message = Info["message"] as string;
			string url = Info["install_url"] as string;
			// The boxed value must be unboxed as a long before it is narrowed to int. Unboxing it
			// straight to int would throw InvalidCastException.
			int version = (int)((long)Info["ver"]);
			bool essential = (bool)Info["essential"];
			
			// An essential update always forces the update dialog. Otherwise only a version above
			// 72 offers OK or Cancel. For example, ver 73 with essential false gives
			// ClientUpdateOrCancel, and ver 72 goes straight to DownLoadAssetBundle.
			if ( essential )
            {
                state = GameManagerState.ClientUpdateForce;
                NGUITools.SetActive( dialog.gameObject, true );
                dialog.ShowMessage( message, "OK" );
			}
			else if( version > 72 )
			{
				state = GameManagerState.ClientUpdateOrCancel;
				NGUITools.SetActive( dialog.gameObject, true );
				dialog.ShowMessage( message, "OK", "Cancel" );
            }
            else
            {
                DownLoadAssetBundle();
            }
        }
		else
		{
			DownLoadAssetBundle();
		}
	}

	//  번들 파일추가 다운로드.
	private void DownLoadAssetBundle()
	{
		// Runs as a coroutine on this component, so the StopAllCoroutines call in
		// OnCheckAssetBundleCompleted also ends it.
		StartCoroutine( AssetBundleManager.instance.DownloadAssetBundle() );
	}

	/// <summary>
	/// 에셋 번들들 다운로드 리스트 출력
	/// </summary>
	/// <param name="totalCount">전체 개수.</param>
	/// <param name="curIndex">다운 받아진 개수.</param>
	/// <param name="contentsName">다운 받아진 번들 이름.</param>
	public void ShowDownloadList( int totalCount, int curIndex, string contentsName )
	{
		// Called once for each downloaded bundle, so this event is sent on every progress update,
		// not only once. The description reads, for example, "(3/10)".
		PartytrackPlugIn.SendEvent (PartytrackData.Activity.FIRST_CDN_DOWNLOAD_START);
		SetDescription( string.Format( "loading graphic data...({0}/{1})", curIndex, totalCount ) );
	}

	/// <summary>
	/// 로컬 스토리지로 부터 파일 로드.
	/// </summary>
	/// <param name="bundleName">번들 이름.</param>
	public void ShowStorageLoadList( string bundleName )
	{
		SetDescription( "loading resources..." );
	}

	/// <summary>
	/// 다운로드 완료 후 처리 
	/// </summary>
	public void ShowDownloadComplete()
	{
		SetDescription( "now loading..." );
		// The download is finished, so the flow moves on to the language file.
		PartytrackPlugIn.SendEvent (PartytrackData.Activity.FIRST_CDN_DOWNLOAD_END);
		OnCheckAssetBundleCompleted();
	}

	/// <summary>
	/// 레벨 로드 완료.
	/// OnLevelWasLoaded(int level)에서 호출됨.
	/// </summary>
	private void LevelWasLoaded()
	{
		// Runs for every scene load, not only the Initial scene.
		if( SplashSceneController.instance != null )
		{
			SplashSceneController.instance.DestroySplash();
		}

		// This object outlives the scene, so every UI reference and the start-button handler must
		// be found and attached again in the newly loaded Initial scene.
		if (Application.loadedLevelName == "Initial") {
            goCamera = GameObject.Find("/UI/Camera").gameObject;

			dialog = goCamera.transform.Find( "Panel/Dialog" ).GetComponent<InitialDialogController>();
			description = goCamera.transform.Find( "Panel/Label-Description" ).GetComponent<UILabel>();
			bgDesc = goCamera.transform.Find( "Panel/BG-Description" ).GetComponent<UISprite>();
			btnStart = goCamera.transform.Find( "Panel/Btn-Start" ).GetComponent<UIButton>();
			panelTestBed = goCamera.transform.Find( "PanelTestBed" ).GetComponent<UIPanel>();
			panelStart = goCamera.transform.Find( "Panel" ).GetComponent<UIPanel>();

			m_goTitleLogoCN = goCamera.transform.Find( "Panel/Texture_logo_cn" ).gameObject;
			m_goTitleLogoENG = goCamera.transform.Find( "Panel/Texture_logo_eng" ).gameObject;
			m_goTitleLogoJP = goCamera.transform.Find( "Panel/Texture_choroq" ).gameObject;
			m_goLogoChoq = goCamera.transform.Find( "Panel/Texture_logo_choq" ).gameObject;
			m_goLogoChoqEng = goCamera.transform.Find( "Panel/Texture_logo_choq_eng" ).gameObject;
			m_goLogoNissan = goCamera.transform.Find( "Panel/Texture_logo_nissan" ).gameObject;
			m_goLogoKia = goCamera.transform.Find( "Panel/Texture_logo_kia" ).gameObject;

			m_goTitleLogoENG.SetActive( true );
			m_goTitleLogoCN.SetActive( false );
			m_goTitleLogoJP.SetActive( false );

			dialog.SetListener( this );

			EventDelegate.Add( btnStart.onClick, OnTouchYes );
		}

		// Coming back to Initial from any scene but the splash screen, such as after ReLogin,
		// restarts the hub from scratch. With isDirectReLogin set, it logs in straight away
		// instead. The flag is cleared so it applies to one return only.
		if (Application.loadedLevelName == "Initial" && TransitionManager.instance.prevSceneName != "Splash")
        {
			//=======================================
			panelStart.gameObject.SetActive( true );
			description.gameObject.SetActive( true );

			// 만약 메인 화면에서 구글 플레이를 끊고 바로 다시 연결한 경우.
			if( isDirectReLogin == false )
			{
				InitCylarixHub();
			}
			else
			{
				isDirectReLogin = false;
				NGUITools.SetActive( btnStart.gameObject, false );
				Login();
			}

        }
	}

	/// <summary>
	/// CDN으로 부터 다운로드에 실패했을 때 Asset Bundle Componenet에 의해 호출됨.
	/// </summary>
	public void OnCheckAssetBundleFailed( string error )
	{
		// Keeping this state makes "retry" call CheckAssetBundle again, which re-reads the
		// language and the bundle list.
		state = GameManagerState.CheckAssetBundle;
		NGUITools.SetActive( dialog.gameObject, true );
		dialog.ShowMessage( error, "retry" );
	}

	/// <summary>
	/// CDN으로 부터 다운로드에 완료 후 로드 실패 했을 때 LobbySceneController에 의해 호출됨.
	/// </summary>
	/// <param name="bundle">번들 이름.</param>
	/// <param name="asset">에셋 이름.</param>
	public void OnAssetBundleLoadError( string bundle, string asset )
	{
		// Uses the same retry path as OnCheckAssetBundleFailed.
		state = GameManagerState.CheckAssetBundle;
		NGUITools.SetActive( dialog.gameObject, true );
		dialog.ShowMessage( "Resource Load Error " + bundle + " " + asset, "retry" );
	}

	/// <summary>
	/// 번들 파일 다운로드가 완료 됐을 때 호출.
	/// </summary>
	public void OnCheckAssetBundleCompleted()
	{
        // Stops every coroutine on this component, including the bundle download started by
        // DownLoadAssetBundle, before the language file is requested.
        StopAllCoroutines();
		//=======================================
        isShowStarterPack = true;   // 스타터 팩 항상 뜨도록.

		// 텍스트 리소스를 다운 받는다.
		BundleData.GetLanguageFile( OnLanguageDownloadComplete );
	}

	/// <summary>
	/// 언어 리소스 다운로드 완료.
	/// </summary>
	public void OnLanguageDownloadComplete()
	{
		StopAllCoroutines();
		// In PassValidation both dialog buttons do nothing, so the dialog cannot restart a step
		// while text assets load.
		state = GameManagerState.PassValidation;

        WrtSoundEffect.SoundEffectLoader.instance.OnAssetComplete();

        // Sets Localization's current language from the languageCode chosen in CheckAssetBundle
        // before the text assets are loaded.
        ChangeLanguage();
        Localization.instance.InitLoadTextAsset(BundleData.fontInfo, BundleData.languageFiles);
    }

	/// <summary>
	/// 텍스트 리소스 로드 후 호출됨.
	/// </summary>
	public void OnLoadAssetTextCompleted()
	{
		StopAllCoroutines();
		// Text is ready, so login starts. Login chooses between the Facebook path and LoginFast.
		Login();
	}

	/// <summary>
	/// 패닐의 Yes 버튼 이벤트.
	/// </summary>
	public void OnTouchYes()
	{
		// The dialog is hidden before anything else. A lost connection takes priority over every
		// state and brings the dialog back with the network error.
		NGUITools.SetActive( dialog.gameObject, false );

		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			ShowNetworkCheckError();
			return;
		}

		switch( state )
		{
		case GameManagerState.ClientUpdateForce:
		case GameManagerState.ClientUpdateOrCancel:
			{
				// Opens the store link and quits. If no update info is found, nothing happens and
				// the dialog stays hidden.
				Dictionary<string, object> info = BundleData.GetUpdateInfo();
				if( info != null )
				{
					string url = info["install_url"] as string;
					Application.OpenURL( url );

					CylarixHubPlugin.GooglePlayOnDestroy();
					CylarixHubPlugin.CylarixStopSession();
					Application.Quit();
				}
			}
			break;
		case GameManagerState.ServerEmergency:
			CylarixHubPlugin.GooglePlayOnDestroy();
			CylarixHubPlugin.CylarixStopSession();
			Application.Quit();
			break;
		case GameManagerState.Init:
			break;
		case GameManagerState.CheckNetwork:
			CheckNetwork();
			break;
		case GameManagerState.CylarixHubLogin:
			GameSettings.instance.testBedLaunched = false;
			NGUITools.SetActive( btnStart.gameObject, false );
			StartCylarixHubProcess();
			break;
		case GameManagerState.GoTestBed:
			panelStart.gameObject.SetActive( false );
			panelTestBed.gameObject.SetActive( true );
			TestBed.instance.ShowTestBedScreen();
			break;
		case GameManagerState.CheckAssetBundle:
			CheckAssetBundle();
			break;
		case GameManagerState.PassValidation:
			break;
		case GameManagerState.LoginSuccess:
		// A failed store item load and a successful login both restart the whole table download
		// from the first request.
		case GameManagerState.LoadStoreItemFail:
			StartCoroutine( StartReceiveData() );
			break;
		case GameManagerState.GameDataReceive:
			StartCoroutine( StartReceiveData() );
			break;
		case GameManagerState.GameDataReceiveComplete:
			// The same choice StartReceiveData makes at its end: skip the item check and go to the
			// menu, or load the store items first.
			if (IABManager.isSkipItemCheck)
            {
                TransitionToMainMenu();
            }
            else
            {
                IABManager.instance.InitStoreItemList();
            }
            break;
		case GameManagerState.LoginFail:
			LoginRetry();
			break;
		case GameManagerState.LogoutSuccess:
			CheckAssetBundle();
			break;
		case GameManagerState.LogoutFail:
			LogoutRetry();
			break;
		case GameManagerState.ProtocolTestEnd:
			ProtocolTest();
			break;
		}
	}

	/// <summary>
	/// Leaves the test bed screen and restarts login from the start panel.
	/// </summary>
	public void OnBackToStart()
	{
		panelTestBed.gameObject.SetActive( false );
		TestBed.instance.HideTestBedScreen();

		panelStart.gameObject.SetActive( true );
		Login();
	}

	/// <summary>
	/// 패널의 No 버튼 이벤트.
	/// </summary>
	public void OnTouchNo()
	{
		// Unlike OnTouchYes, this handler does not hide the dialog itself. States that are not
		// listed, such as ClientUpdateForce or ServerEmergency, do nothing.
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			ShowNetworkCheckError();
			return;
		}

		switch( state )
		{
		case GameManagerState.ClientUpdateOrCancel:
			// Cancelling the optional update continues with the bundle download as if no update
			// were offered.
			DownLoadAssetBundle();
			break;
		case GameManagerState.Init:
			break;
		case GameManagerState.CheckNetwork:
			ShowNetworkCheckError();
			break;
		case GameManagerState.GoTestBed:
			Login();
			break;
		case GameManagerState.CheckAssetBundle:
			CheckAssetBundle();
			break;
		case GameManagerState.PassValidation:
			break;
		case GameManagerState.LoginSuccess:
			break;
		case GameManagerState.GameDataReceiveComplete:
			break;
		case GameManagerState.LoginFail:
			break;
		case GameManagerState.LogoutSuccess:
			break;
		case GameManagerState.LogoutFail:
			break;
		case GameManagerState.ProtocolTestEnd:
			ProtocolTestEnd();
			break;
		}
	}

	//===============================================
	// Network Check.
	private void ShowNetworkCheckError()
	{
		// Leaves state unchanged, so "Retry" through OnTouchYes reruns whichever step was current
		// when the connection dropped.
		NGUITools.SetActive( dialog.gameObject, true );
		dialog.TypeConvertTo( DialogController.DialogType.OneButton );
		dialog.ShowMessage( "Network Disconnected.", "Retry" );
	}

	private void ShowLoginDialog()
	{
		dialog.TypeConvertTo( DialogController.DialogType.TwoButton );
		dialog.ShowMessage( "Launch Tellalix ?" );
	}

	/// <summary>
	/// Clears the loading text and sets the step that OnTouchYes turns into StartCylarixHubProcess.
	/// </summary>
	private void ShowLoginButton()
	{
		SetDescription( string.Empty );
		state = GameManagerState.CylarixHubLogin;
		NGUITools.SetActive( btnStart.gameObject, true );
	}

	public void ReadyPlayerReceiveData()
    {
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_GAMEDATA_DOWNLOAD_START);

		// This state makes the "Go" and retry dialogs restart StartReceiveData.
		state = GameManagerState.GameDataReceive;

        StartCoroutine(StartReceiveData());
	}

	public void LoadStoreItemDataFail( long errorCode )
	{
        NGUITools.SetActive(dialog.gameObject, true);

		// The "Retry" button maps, through OnTouchYes, to a full restart of StartReceiveData.
		state = GameManagerState.LoadStoreItemFail;
		dialog.TypeConvertTo( DialogController.DialogType.OneButton );
		string str = string.Format( "Failed To Load Item.\nError code : {0}", errorCode );
		dialog.ShowMessage( str, "Retry" );
	}

	/// <summary>
	/// 데이터 수신 시작.
	/// </summary>
	/// <returns>The receive data.</returns>
	IEnumerator StartReceiveData()
	{
		// Loads the game tables in the order they are listed. Each request is sent only after the
		// previous one has reported success. The progress bar shows successes divided by total;
		// for example, 7 of the 21 requests gives about 0.33.
		DataManager dataMan = DataManager.instance;
		StageManager stageData = StageManager.instance;
		LeagueManager leagueManager = LeagueManager.instance;
		CupManager cupManager = CupManager.instance;

		Dictionary<RequestData, string> requestAction = new Dictionary<RequestData, string>()
		{
			{ RequestPlayerInfoForMain, "RequestPlayerInfoForMain" },
			{ dataMan.RequestGameConfigData, "RequestGameConfigData" },
			{ cupManager.RequestGameCup, "RequestGameCup" },
			{ dataMan.RequestGachaTableData, "RequestGachaTableData" },
			{ leagueManager.RequestGameLeagueData, "RequestGameLeagueData" },
			{ leagueManager.RequestPlayerLeagueRaceRankSummary, "RequestPlayerLeagueRaceRankSummary" },
			{ dataMan.RequestGameConstData, "RequestGameConstData" },
			{ dataMan.RequestGamePlayerLevelData, "RequestGamePlayerLevelData" },
			{ dataMan.RequestCardTableData, "RequestCardTableData" },
			{ dataMan.RequestCarTableData, "RequestCarTableData" },
			{ dataMan.RequestCarLevelTableData, "RequestCarLevelTableData" },
			{ stageData.RequestStage, "RequestStage" },
			{ stageData.RequestStageReward, "RequestStageReward" },
			{ dataMan.RequestTrackTableData, "RequestTrackTableData" },
			{ dataMan.RequestGameCrewLevelTable, "RequestGameCrewLevelTable" },
			{ dataMan.RequestGameCrewTable, "RequestGameCrewTable" },
			{ dataMan.RequestGameScoutTableInfo, "RequestGameScoutTableInfo" },
			{ dataMan.RequestGasolineTableData, "RequestGasolineTableData" },
			{ dataMan.RequestTrackPoolData, "RequestTrackPoolData" },
			{ GachaDataManager.instance.RequestCoinShopInfo, "RequestCoinShopInfo" },
			{ FriendDataManager.instance.RequestInviteRewardInfo, "RequestInviteRewardInfo" },
		};

		DownloadProgressManager dpm = (GameObject.Find( "/UI/Camera/Panel/DownloadProgress" )).GetComponent<DownloadProgressManager>();

		// 전체 수행해야할 요청 개수.
		int numOfRequest = requestAction.Count;

		// 성공한 요청 개수.
		int successReqCount = 0;

		// Shared between the loop and the callback closure. It is reset to true for each request,
		// and only a NONE result sets it to false. Any other result leaves it true, so the loop
		// keeps waiting on that request.
		bool pendingReq;
		foreach( KeyValuePair<RequestData, string> action in requestAction )
		{
			pendingReq = true;

			action.Key.Invoke( (ret) =>
			   {
				   SetDescription( "loading user data..." );

				   if( ret == (int)NetError.NONE )
				   {
					   pendingReq = false;
					   successReqCount++;

					   if( dpm != null )
					   {
                         dpm.ShowInitialLoadingProgress((float)successReqCount / (float)numOfRequest);
					   }
				   }
			   } );

			// If the callback already ran during Invoke, pendingReq is false here and the polling
			// loop is skipped.
			yield return new WaitForEndOfFrame();

			while( pendingReq )
			{
				yield return new WaitForSeconds( 0.1f );
			}
		}

		// Marks the download as done, so the "Go" dialog's Yes takes the same store or menu branch
		// as below.
		state = GameManagerState.GameDataReceiveComplete;
        PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_GAMEDATA_DOWNLOAD_END);

		if( dpm != null )
		{
            dpm.ShowInitialLoadingProgress(1.0f);
			dpm.StopShowInitialLoadingTips();
		}

		// With loginFast set, the store check or menu transition starts after a short wait.
		// Otherwise the user confirms through the "Go" dialog.
		if( loginFast )
		{
			yield return new WaitForEndOfFrame();
			yield return new WaitForSeconds( 0.1f );
            if (IABManager.isSkipItemCheck)
            {
                TransitionToMainMenu();
            }
            else
            {
                IABManager.instance.InitStoreItemList();
            }
        }
		else
		{
			dialog.TypeConvertTo( DialogController.DialogType.OneButton );
			dialog.ShowMessage( "Transition to menu scene.", "Go" );
		}
	}

	//	[FIRST_CONNECT]
	//		1. 유저 정보 요청은 GC_LS_PLAYER_INFO.
	//		2. 선수 정보 요청은 GC_LS_CREW_INFO.
    private void RequestPlayerInfoForMain( Action<int> OnComplete )
    {
        NetSender<gc_ls_player_info_req, gc_ls_player_info_ans> sender = new NetSender<gc_ls_player_info_req, gc_ls_player_info_ans>();

        // 친구 초대 유저면 1
        int invitedUser = AuthConnector.isInvitedUser ? (int)FRIEND.INVITED_USER : (int)FRIEND.NOT_INVITED_USER;
        sender.GetReq().GetRequestInfo().SetPropTable( (short)PROPERTYTABLE.PLAYER_INVITE_FRIEND, invitedUser );
        sender.GetReq().GetRequestInfo().SetPropTable( (short)PROPERTYTABLE.REFERENCE_PLAYER_LEVEL_INFO, (short)INFO_LEVEL.LEVEL_1 );

        sender.Send((ans) =>
		{

            int ret = ans.GetResult();

            DataManager.instance.moneyInfoDic = new Dictionary<short, int>( ans.GetMoneyInfo().GetPropTable() );
            DataManager.instance.levelInfoDic = new Dictionary<short, int>( ans.GetLevelInfo().GetPropTable() );

			DataManager.instance.tutorial = ans.GetAnswerInfo().GetPropTable( (short)PROPERTYTABLE.INFO_TUTORIAL_MAINMENU );
			DataManager.instance.tutorialEx = ans.GetAnswerInfo().GetPropTable( (short)PROPERTYTABLE.INFO_TUTORIAL_RACE );
			DataManager.instance.tutorialGacha = ans.GetAnswerInfo().GetPropTable( (short)PROPERTYTABLE.INFO_TUTORIAL_GACHA );
			DataManager.instance.titleCarNo = ans.GetAnswerInfo().GetPropTable((short)PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO);

            DataManager.instance.playerCarDictionary = new Dictionary<short, player_car_info>(ans.GetCarTableInfo().GetCarTable());
            DataManager.instance.playerCardDictionary = new Dictionary<short, player_card_info>(ans.GetCardTableInfo().GetCardTable());

			LeagueManager.instance.UpdateLeagueProgress( ans.GetAnswerInfo().GetPropTable((short)PROPERTYTABLE.LEAGUE_PROGRESS_INFO ) );

            // 아래 3개는 설정돌림판 통합 전까지 삭제 되지 않도록 합니다.
            PlayerDataManager.instance.game_league_progress = ans.GetAnswerInfo().GetPropTable((short)PROPERTYTABLE.GAME_INFO_LEAGUE_PROGRESS);
            PlayerDataManager.instance.game_cup_progress = ans.GetAnswerInfo().GetPropTable((short)PROPERTYTABLE.GAME_INFO_CUP_PROGRESS);
            PlayerDataManager.instance.game_clan_progress = ans.GetAnswerInfo().GetPropTable((short)PROPERTYTABLE.GAME_INFO_CLAN_PROGRESS);

			StageManager.instance.player_stage_table = new player_stage_table_info( ans.GetStageTableInfo() );
			StageManager.instance.UpdatePlayerStageCurrentTable( ans.GetStageCurTableInfo() );

			string playerNick = String.Empty;
			// If the key is missing, TryGetValue sets playerNick to null, replacing the
			// String.Empty it started with.
			ans.GetTextTable().TryGetValue( (short)PROPERTYTABLE.PLAYER_NICKNAME, out playerNick );

			DataManager.instance.playerNickName = playerNick;

			// If the server's nickname differs from the hub's, the server's name is pushed to the
			// hub.
			if( DataManager.instance.playerNickName != GameManager.cylarixHubNickName )
			{
				WRTCylarixHubListener.instance.SetCylarixHubNickName( DataManager.instance.playerNickName );
			}

			DataManager.instance.ChangePlayerCrewTable( new player_crew_table_info( ans.GetCrewTableInfo() ) );
			DataManager.instance.ChangePlayerCrewSetInfo( new player_crew_set_info( ans.GetCrewSetInfo() ) );

			RankData.instance.SetOldPlayerALLCrewInfo( new player_crew_table_info( ans.GetCrewTableInfo() ).GetCrewTable() );

			// Reports the server's result code. StartReceiveData moves on only when it equals
			// NetError.NONE.
			OnComplete.Invoke( ret );
		} );
    }

    private void Login()
    {
        // The Facebook path is used only when the invite feature is on and auto-connect is
        // enabled. Every other case goes straight to LoginFast.
        if (isEnableInviteFriend)	// 친구 초대 기능이 켜져있는 지역만 로그인할 때마다 페이스북 로그인이 동작 하도록.
		{
			if( GameSettings.instance.isAutoConnectFB == true )
			{
				LoginFacebook();
			}
			else
			{
				StartCoroutine( LoginFast() );
			}
        }
        else
        {
            StartCoroutine(LoginFast());
        }
    }

	public void ChangeLanguage()
	{
		// Unknown codes fall back to English, as in CheckAssetBundle's own mapping.
		switch( AuthConnector.languageCode )
		{
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_FRANCE: Localization.instance.currentLanguage = "French"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_GERMAN: Localization.instance.currentLanguage = "German"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_ITALY: Localization.instance.currentLanguage = "Italian"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_SPANISH: Localization.instance.currentLanguage = "Spanish"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_KOREAN: Localization.instance.currentLanguage = "Korean"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_JAPANESE: Localization.instance.currentLanguage = "Japanese"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_ENGLISH: Localization.instance.currentLanguage = "English"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_CHINESE: Localization.instance.currentLanguage = "Chinese"; break;
		case (short)WRTLanguageData.LanguageCode.LANGUAGE_CHINESE2: Localization.instance.currentLanguage = "Chinese2"; break;
		default:
			Localization.instance.currentLanguage = "English";
			break;
		}
	}

    private void LoginFacebook()
    {
        // If Facebook is not logged in, isFBProcess stays true until OnConnectFacebook runs. If it
        // is already logged in, the friend update starts at once and its callback goes on to
        // LoginFast.
        if (CylarixFBHelper.Instance.IsFBLoggedin() == false)
        {
            isFBProcess = true;
            CylarixFBHelper.Instance.LoginFacebook( OnConnectFacebook );
        }
        else
        {
            isFBProcess = false;
            CylarixFBHelper.Instance.UpdateFriendsFromFacebook( onUpdateFriendsFromFacebook );
        }
    }

	public void OnConnectFacebook( bool isOpen )
    {
        isFBProcess = false;

        // When isOpen is false, no further login step starts from here.
        if( isOpen == true )
        {
            CylarixFBHelper.Instance.UpdateFriendsFromFacebook( onUpdateFriendsFromFacebook );
        }
    }

	private IEnumerator LoginFast()
	{
		loginFast = true;

		// Connects to the lobby only when no connection exists. An existing connection skips
		// straight to the data download.
		if( !LobbyConnector.instance.IsConnected() )
		{
			yield return StartCoroutine( LobbyConnector.instance.Connect( ( ret, code ) =>
			  {
				  // A new account opens the nickname panel instead of loading data.
				  // CompletePlayerInfo later resumes login through LoginFast.
				  if( code == (short)tellalix.shared.NetConst.ReasonCode.REASON_NEW_LOGIN )
				  {
					  RequestErrorHandler.instance.SetDisableScreen( false );
					  SetDescription( string.Empty );

					  // Same tag-to-code mapping as in CheckAssetBundle, repeated here for a new
					  // account.
					  string language = CylarixHubPlugin.GetLanguage();
					  switch( language )
					  {
					  case "fr":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_FRANCE;	break;
					  case "de":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_GERMAN;	break;
					  case "it":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_ITALY;	break;
					  case "es":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_SPANISH;	break;
					  case "ko":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_KOREAN;	break;
					  case "ja":		AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_JAPANESE;	break;
                      case "zh-Hans":
                      case "zh-rcn":	AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_CHINESE;	break;
                      case "zh-ttw":
                      case "zh-Hant":	AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_CHINESE2;	break;
					  default:			AuthConnector.languageCode = (short)WRTLanguageData.LanguageCode.LANGUAGE_ENGLISH;	break;
					  }

					  PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_INPUT_NICKNAME);
					  StartCoroutine( OpenPlayerInfo() );
				  }
				  else if( code == (short)NetError.NONE )
				  {
					  RequestErrorHandler.instance.SetDisableScreen( false );
					  state = GameManagerState.LoginSuccess;

                      ChangeLanguage();

                      // Only these six languages are pushed back to the hub. English and both
                      // Chinese codes leave the hub's language as it was.
                      if (AuthConnector.languageCode == (short)WRTLanguageData.LanguageCode.LANGUAGE_JAPANESE)
                      {
                          CylarixHubPlugin.SetLanguage("ja");
                      }
                      else if (AuthConnector.languageCode == (short)WRTLanguageData.LanguageCode.LANGUAGE_KOREAN)
                      {
                          CylarixHubPlugin.SetLanguage("ko");
                      }
                      else if (AuthConnector.languageCode == (short)WRTLanguageData.LanguageCode.LANGUAGE_FRANCE)
                      {
                          CylarixHubPlugin.SetLanguage("fr");
                      }
                      else if (AuthConnector.languageCode == (short)WRTLanguageData.LanguageCode.LANGUAGE_GERMAN)
                      {
                          CylarixHubPlugin.SetLanguage("de");
                      }
                      else if (AuthConnector.languageCode == (short)WRTLanguageData.LanguageCode.LANGUAGE_ITALY)
                      {
                          CylarixHubPlugin.SetLanguage("it");
                      }
                      else if (AuthConnector.languageCode == (short)WRTLanguageData.LanguageCode.LANGUAGE_SPANISH)
                      {
                          CylarixHubPlugin.SetLanguage("es");
                      }

                      ReadyPlayerReceiveData();
				  }
				  // 서버 점검 중.
				  else if( code == 20001 )
				  {
					  RequestErrorHandler.instance.ShowSystemErrorPopup( string.Empty, true );
				  }
				  else if( code == 21001 )	// 서버 점검.
				  {
					  RequestErrorHandler.instance.ShowSystemErrorPopup( "ERROR_UNDER_MAINTENANCE", true );
				  }
				  else if( code == 21002 )	// 클라이언트 버전 오류.
				  {
					  RequestErrorHandler.instance.ShowSystemErrorPopup( "ERROR_CLIENT_VERSION_MISMATCH", true );
				  }
				  else if( code == 21004 )	// 블럭된 유저.
				  {
					  RequestErrorHandler.instance.ShowSystemErrorPopup( "ERROR_BLOCKED_PLAYER", true );
				  }
				  else if( code == 21005 )
                  {
					  // The hub is initialised again with the re-agree flag set, and the flow
					  // restarts from its callbacks.
					  isReAgreeCylarixHub = true;
					  InitCylarixHub();
				  }
				  else
				  {
					  // LoginFail makes OnTouchYes call LoginRetry. The message depends on the
					  // error code and, for a token failure, on whether the network is reachable.
					  state = GameManagerState.LoginFail;

					  string errMsg = String.Empty;

					  if( code == (short)NetError.SELVASAPI_TOKEN_VALIDATE_FAILED )		// ERROR_NETWORK_DISABLED
					  {
						  if( Application.internetReachability == NetworkReachability.NotReachable )
						  {
							  errMsg = Localization.Localize( "ERROR_NETWORK_DISABLED" );
						  }
						  else
						  {
							  errMsg = Localization.Localize( "ERROR_NETWORK_UNSTABLE" );
						  }
					  }
					  else if( code == (short)NetError.CLIENT_EXC_BAD_PROTOCOL || code == (short)NetError.CLIENT_EXC_UNEXPECTED_MSG_TYPE )		// ERROR_DESERIALIZE_FAIL
					  {
						  errMsg = Localization.Localize( "ERROR_DESERIALIZE_FAIL" );
					  }
					  else
					  {
						  errMsg = Localization.Localize( "ERROR_LOG_IN_RETRY" );
					  }

					  RequestErrorHandler.instance.ShowLogInRetryPopup( errMsg );
				  }
			  } ) );
		}
		else
		{
			ReadyPlayerReceiveData();
		}
	}

	public void CompletePlayerInfo()
	{
		// Runs after the nickname panel is finished. It fires the events for a new player and then
		// returns to the login flow.
		PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_INPUT_NICKNAME_COMPLETE);
        CylarixHubPlugin.CreateEvent(string.Empty, "level_up", "user_level", 1);

        if (isEnableInviteFriend)	// 친구 초대 기능 막음.
        {
            // Only an install that arrived through a Facebook invitation turns on auto-connect,
            // saves it to PlayerPrefs and logs in through Facebook.
            if (CylarixFBHelper.Instance.IsInvitationFromFacebook())
			{
                GameSettings.instance.isAutoConnectFB = true;
                PlayerPrefs.SetInt("FacebookAutoLogin", 1);
                LoginFacebook();
            }
            else
            {
                StartCoroutine(LoginFast());
            }
        }
        else
        {
            StartCoroutine(LoginFast());
        }
	}

	/// <summary>
	/// 플레이어 닉네임 변경.
	/// </summary>
	/// <returns>The player information.</returns>
	private IEnumerator OpenPlayerInfo()
	{
		// If the prefab is not found in Resources, nothing is added and the flow waits here.
		GameObject prefPanel = Resources.Load( "NewUser/Panel-PlayerInfo" ) as GameObject;

		if( prefPanel != null )
		{
			NGUITools.AddChild( goCamera, prefPanel );
		}

		yield return null;
	}

	/// <summary>
	/// 로그아웃
	/// </summary>
	private void Logout()
	{
		// The result code goes to OnLogoutComplete, which sets the state for the dialog button.
		NetSender<gc_ls_player_logout_req, gc_ls_player_logout_ans>	sender = new NetSender<gc_ls_player_logout_req, gc_ls_player_logout_ans>();
		sender.Send( (gc_ls_player_logout_ans ans) =>
		{

            int ret = ans.GetResult();

            OnLogoutComplete(ret);
        } );
	}

	/// <summary>
	/// 로그 아웃시 호출됨.
	/// </summary>
	/// <param name="result">Result.</param>
	private void OnLogoutComplete( int result )
	{
		// Success sets LogoutSuccess, so "Go Back" runs CheckAssetBundle again. Failure sets
		// LogoutFail, so "Retry" sends the logout again.
		if( result == (int)NetError.NONE )
		{
			state = GameManagerState.LogoutSuccess;

			dialog.TypeConvertTo( DialogController.DialogType.OneButton );
			dialog.ShowMessage( "Logout Success.", "Go Back" );
		}
		else
		{
			state = GameManagerState.LogoutFail;

			dialog.TypeConvertTo( DialogController.DialogType.OneButton );
			dialog.ShowMessage( "Logout Fail.", "Retry" );
		}
	}

	/// <summary>
	/// 로그인 재시도.
	/// </summary>
	public void LoginRetry()
	{
		// Reruns the whole LoginFast path, including the lobby connect if the connection is gone.
		StartCoroutine( LoginFast() );
	}

	/// <summary>
	/// 로그아웃 재시도.
	/// </summary>
	public void LogoutRetry()
	{
		Logout();
	}

	public void TransitionToMainMenu()
	{
		// Removes the test bed, if one is open, before leaving the Initial scene.
		if( TestBed.instance != null )
		{
			Destroy( TestBed.instance.gameObject );
		}

		TransitionManager.instance.TransitionInitialToMain();		
	}

	//=======================================================
	// ★★★★★★★★    Protocol Test. ★★★★★★★★★
	//       Data Receiver 프리팹을 Test 폴더에 넣고 켬.
	//=======================================================
	private void ProtocolTest()
	{
		// Any earlier DataReceiver is destroyed before a new one is created from the
		// Test/DataReceiver prefab. The fixed name lets the next run and ProtocolTestEnd find it.
		GameObject dataReceiver = GameObject.Find( "DataReceiver" );
		if( dataReceiver != null )
		{
			Destroy( dataReceiver );
		}

		GameObject prefProtocolTest = Resources.Load( "Test/DataReceiver" ) as GameObject;// 프리팹 파일 로드 
		dataReceiver = UnityEngine.Object.Instantiate( prefProtocolTest ) as GameObject;	// 프리팹 파일로 부터 Object 생성.
		dataReceiver.name = "DataReceiver";
	}

	public void OnProtocolTestComplete()
	{
		// Counts finished tests. For example, with protocolTestCount at 3, the third call resets
		// the counter and asks "Again" or "Back".
		protocolCompleteCount ++;

		if( protocolCompleteCount >= protocolTestCount )
		{
			protocolCompleteCount = 0;
			state = GameManagerState.ProtocolTestEnd;
			dialog.TypeConvertTo( DialogController.DialogType.TwoButton );
			dialog.ShowMessage( "All request has been completed. ", "Again", "Back" );
		}
	}

	public void ProtocolTestEnd()
	{
		// Removes the test receiver and restarts the asset bundle check.
		GameObject dataReceiver = GameObject.Find( "DataReceiver" );
		if( dataReceiver != null )
		{
			Destroy( dataReceiver );
		}

        CheckAssetBundle();
	}

	//====================================================
	// ★★★★★★★★★★★★★★ ReLogin. ★★★★★★★★★★★★★★★
	//====================================================
	public void ReLogin()
    {
		// The statics are reset first. isReAgreeCylarixHub is set only afterwards, because
		// InitializeStaticValue clears it.
		InitializeStaticValue();

		isReAgreeCylarixHub = true;

		AuthConnector.instance.asSessionKey = 0;// 세션 키 초기화
		// Both connections are closed and the sender's coroutines are stopped before the scene
		// changes, so no old request completes in the new session.
		LobbyConnector.m_isFirstLogin = 1;

		// Auth, Lobby 연결 종료.
		AuthConnector.instance.Disconnect();
		LobbyConnector.instance.Disconnect();

		// 코루틴 종료.
		LobbySender.instance.StopAllCoroutines();

		// GooglePlay Services 연결 해제.
		CylarixHubPlugin.GooglePlayOnDestroy();

		// Loading the Initial scene from here makes LevelWasLoaded run InitCylarixHub again, or
		// Login when isDirectReLogin is set.
		TransitionManager.instance.TransitionMainToInitial();

		// 모든 팝업 제거.
		RequestErrorHandler.instance.SetDisableScreen( false );
	}
}
