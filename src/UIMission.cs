/*
 * Drives the mission map screen, where stages are shown as icons on a map split into four areas,
 * plus the track download popup and a short tutorial dialogue. Start launches LoadAtlas; once the
 * mission atlas is loaded and the special mission table arrives, OnRecieveSpecialMission works out
 * the highest open stage and the playable stage, picks an area, and tweens the map there. The
 * tween's finish callback draws that area's stage icons, the playable-stage circle and any
 * new-stage opening animation. The clickEnable flag is the shared input gate: each handler checks
 * it, clears it while a coroutine, popup or server request is in flight, and sets it again when
 * that work ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;
using WrtSoundEffect;

public class UIMission : MonoBehaviour {

	/*** 인스펙터 연동 변수 ***/
	public UITexture	texMap;					// 지도 텍스쳐
	/// <summary>
	/// Pressed-state image of the back button, shown for 0.3 s by BackButtonEffect before the main
	/// menu loads.
	/// </summary>
	public UISprite		m_spBackButtonPressed;	// 뒤로가기 버튼 image
	/// <summary>
	/// Top panel that holds the "TrackDownload" child; Start and WaitForDownloading hide that child
	/// once no tracks are left.
	/// </summary>
	public GameObject	panelEnlargeTop;		// 트랙다운로드 버튼
	public GameObject	panel;					// Mission 기본말풍선 패널	
	/// <summary>
	/// Parent of the stage areas; EnableAllArea turns it on and off.
	/// </summary>
	public GameObject	goStageList;			// 지도 스테이지 리스트
	public GameObject	goLeague;				// 경기장? (미사용 버튼)
	/// <summary>
	/// Turned off by every TransitionAreaN call and turned back on only by EnableSpecialMission,
	/// which runs after Area3 or Area4 has been drawn.
	/// </summary>
	public GameObject	goSpecialMission;		// 공동미션 & 스폐셜 미션 버튼
	public UISprite		m_spSpecialMissionButtonPressed;	// 공동미션, 스페셜버튼 Sprite
	/// <summary>
	/// Each goStageAreaN receives one generated child per stage when its area is drawn, and those
	/// children are destroyed when the map leaves the area, so redrawing does not stack duplicates.
	/// </summary>
	public GameObject 	goStageArea1;			// 지도 1단계(1~10)
	public GameObject 	goStageArea2;			// 지도 2단계
	public GameObject 	goStageArea3;			// 지도 3단계
	public GameObject 	goStageArea4;			// 지도 4단계
	/// <summary>
	/// Holds a "Circle1" child that DrawCircle moves onto the playable stage and animates.
	/// </summary>
	public GameObject	goCircle;				// 스테이지 파란색 원
	public UIAtlas		atlasMission;			// UIAtlasTexture/MissionAtlas.unity3d
	public UIAtlas		atlasCommon;			// UIAtlasTexture/Atlas.unity3d
	/// <summary>
	/// The four compass objects are pressed-state images, each shown for 0.3 s by the matching
	/// TransitionEffect coroutine.
	/// </summary>
	public GameObject 	m_goCompasPressed_1to2;	// 1StageArea->2StageArea
	public GameObject 	m_goCompasPressed_2to1;	// 2StageArea->1StageArea
	public GameObject 	m_goCompasPressed_2to3;	// 2StageArea->3StageArea
	public GameObject 	m_goCompasPressed_3to2;	// 3StageArea->2StageArea
	/// <summary>
	/// Prefab added under a stage icon when its achieve count is 1 (the S rank case in
	/// SetRankState).
	/// </summary>
	public GameObject	m_goSrankParticle;		// s랭크 파티클
	/// <summary>
	/// Prefab for the reward car badge placed below a stage that is not yet cleared; it must carry
	/// StageRewardPopupTrigger, UIButtonMessage, "Texture_thumb" and "Sprite_grade".
	/// </summary>
	public GameObject	m_preStageReward;		// Stage Reward Prefab
	public Transform	trPopupDownload;		// 트랙 다운로드 팝업 Panel

	/*** 기타 변수들 ***/
	private GameObject panelPopup;				// Mission 팝업창 으로 보임
	/// <summary>
	/// Last position tween started by a TransitionAreaN call; its onFinished carries the one-shot
	/// area-drawn callback.
	/// </summary>
	TweenPosition twPos;
	/// <summary>
	/// Highest stage number the map treats as reachable. Set in OnRecieveSpecialMission to
	/// playerMaxStageNo, or one past it once that stage has a non-zero completion count;
	/// DrawStageInfo compares every stage against it and the OnEnlargeArea handlers use it to show
	/// the arrows to the next area.
	/// </summary>
	private int enablePlayerMaxStageNo = 1; 	// 플레이어의 가장 높은 스테이지 넘버
	private int	playerMaxStageCompleteCount;	// 플레이어가 가장 높은 스테이지의 클리어 횟수
	private short playerMaxStageNo;				// 플레이어의 높은 스테이지 넘버
	private PlayerDataManager playerMgrInstance;
	/// <summary>
	/// Static, so it is looked up only while null and the value stays shared by every instance of
	/// this class.
	/// </summary>
	private static ShopUIManager shopUIManager = null;
	/// <summary>
	/// Input gate for buttons, the back key and stage clicks; false while a transition, popup,
	/// download, server request or new-stage animation is running.
	/// </summary>
	private bool clickEnable = false;			// 버튼 입력 가능 여부
	/// <summary>
	/// Parsed from the clicked stage object's name, which DrawStageInfo sets to the stage number;
	/// the open and stage-info requests use it later.
	/// </summary>
	private int targetStageNo;					// 대상 스테이지 (슬롯 유저 태그로 받은 값)
	/// <summary>
	/// Played by newNormalStageTween on a newly opened stage; it calls StageOpenSpriteChange and,
	/// when it stops, OnNewNormalStageTweenEnd.
	/// </summary>
	public NewStageOpenAnimationHandler aniNewStageNormal;	// 새로 개방되는 Stage 표시하는 Animation Reference
	private PopupUIManager popUiMgr;
	/// <summary>
	/// Localized text of the current tutorial comment; copied into labelTutorial when the comment
	/// is shown or skipped.
	/// </summary>
	private string fullComment = string.Empty;
	/// <summary>
	/// Duration used by user-driven area transitions; the first transition in
	/// OnRecieveSpecialMission passes 0.01 s so the map appears almost at once.
	/// </summary>
	private float tweenDuration = 0.5f;

	// 지도에 표시될 스테이지 별 위치 값 
	public static Dictionary<int, Vector2> stageAreaPos = new Dictionary<int, Vector2> ()
										{
												{1, new Vector2 (430, 130 	)},
												{2, new Vector2 (299, -35 	)}, // 튜토리얼 1,2 순서 변경으로.
												{3, new Vector2 (477, -85 	)},
												{4, new Vector2 (268, -215 	)},
												{5, new Vector2 (50, -111		)},
												{6, new Vector2 (100, 115 	)},
												{7, new Vector2 (-135, 35 	)},
												{8, new Vector2 (-170, -215 	)},
												{9, new Vector2 (-370, -100 	)},
												{10,new Vector2 (-390, 150 	)},
												{11, new Vector2 (-190, -215 	)},
												{12, new Vector2 (-440, -205 	)},
												{13,new Vector2 (-430, 100 	)},
												{14,new Vector2 (-185, 190 	)},
												{15,new Vector2 (-195, -35 	)},
												{16,new Vector2 (40, 60 	)},
												{17,new Vector2 (330, 160 	)},
												{18,new Vector2 (265, -30 	)},
												{19,new Vector2 (105, -185 	)},
												{20,new Vector2 (350, -200 	)},
												{21,new Vector2 (-405, -190 	)},
												{22,new Vector2 (-472, 78 	)},
												{23,new Vector2 (-330, 185 	)},
												{24,new Vector2 (-110, 160 	)},
												{25,new Vector2 (165, 140 	)},
												{26,new Vector2 (370, 55 	)},
												{27,new Vector2 (225, -110 	)},
												{28,new Vector2 (17, -50 	)},
												{29,new Vector2 (-220, -80 	)},
												{30,new Vector2 (-145, -260 	)},
												{31,new Vector2 (-260, 180 	)},
												{32,new Vector2 (-480, 130 	)},
												{33,new Vector2 (-390, -30 	)},
												{34,new Vector2 (-190, -140 	)},
												{35,new Vector2 (-110, 30 	)},
												{36,new Vector2 (90, -10 	)},
												{37,new Vector2 (40, -250 	)},
												{38,new Vector2 (250, -100 	)},
												{39,new Vector2 (250, 110 	)},
												{40,new Vector2 (420, 20 	)},
												{101,new Vector2 (430, 130 	)},
												{102,new Vector2 (299, 16 	)}
										};	
	/// <summary>
	/// Playable stage number. It starts from the server's current stage and may be moved one stage
	/// forward in OnRecieveSpecialMission; it picks the initial area and the circle position.
	/// </summary>
	private int availableStageNo;

	/***** 튜토리얼 *****/
	bool mIsTutorialSkip;							// tutorial 대화 Skip
	/// <summary>
	/// True when the current comment has been fully shown; ShowTutorialComment refuses to start a
	/// new comment while it is false.
	/// </summary>
	bool mIsTutorialComplete;						// comment 모두 출력 완료
	/// <summary>
	/// When true, the tutorial dialogue is finished for this step: further comments are blocked and
	/// stage clicks are allowed during the tutorial.
	/// </summary>
	bool mIsTutorialEnableKey;						// 시나리오에 따른 버튼 활성 여부
	public UIPanel panelTutorial;					// 튜토리얼 모드시 사용되는 Panel
	public UISprite tutorialDimBG;					// 튜토리얼 배경 Dim 처리 Object
	/// <summary>
	/// Index 0, 1, 2 and 4 are switched on by the tutorial steps; index 2 also serves as the parent
	/// of the tutorial stage icons in DrawStageArea1.
	/// </summary>
	public GameObject[] tutorialObject;				// tutorial Comment Obejct
	public UILabel labelTutorial;					// 튜토리얼시 출력되는 Comment Label

	/// <summary>
	/// Drawing state of one stage icon: DISABLED gets the lock sprite and no click handling,
	/// CURRENT the unlock sprite with a large label, CLEARED the clear sprite with a small offset
	/// label.
	/// </summary>
	private enum stageState
	{
		DISABLED = 0,
		CURRENT = 1,
		CLEARED = 2,
	}

	/// <summary>
	/// Waits for the mission atlas texture before asking for the special mission table, so
	/// OnRecieveSpecialMission, which draws with atlasMission, runs only after the texture is set.
	/// </summary>
	private IEnumerator LoadAtlas()
	{
		yield return StartCoroutine( LoadAtlasTexture( atlasMission , "MissionAtlas"));
		StageManager.instance.RequestSpecialMissionTableInfo(OnRecieveSpecialMission);
	}

	/// <summary>
	/// Runs the asset bundle loader and assigns the loaded texture to the atlas material, so every
	/// sprite using this atlas shows it.
	/// </summary>
	private IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine( AssetBundleManager.instance.LoadAtlasTexture ( "UIAtlasTexture", fileName , (texture) => {
			atlas.spriteMaterial.mainTexture = texture;
		} ) );
	}

	/// <summary>
	/// LoadAtlas yields at its first step, so the track check below runs in the same frame, before
	/// the atlas finishes loading.
	/// </summary>
	void Start()
	{
		StartCoroutine( LoadAtlas() );

		// The downloadable track list is built only once per StageManager lifetime; the flag keeps
		// later visits to this screen from scanning again.
		if ( !StageManager.instance.isTrackDownloadableCheck )
		{
			long totalSize = 0;
			AssetBundleManager.instance.GetDownloadableTrack( out StageManager.instance.trackList, out totalSize ); 			
			StageManager.instance.isTrackDownloadableCheck = true;
		}

		if ( StageManager.instance.trackList.Count == 0 )
		{
			// With nothing left to download, the top panel's download button is hidden.
			panelEnlargeTop.transform.Find( "TrackDownload" ).gameObject.SetActive( false );
		}
	}

	// 트랙 다운로드 버튼을 눌렀을 때.
	void OnTrackDownload()
	{
		// Pressing the button rebuilds the track list and total size, so the popup reflects
		// downloads done since Start.
		if ( clickEnable == false )
			return;

		long totalSize = 0;

		AssetBundleManager.instance.GetDownloadableTrack( out StageManager.instance.trackList, out totalSize ); 	

		if ( StageManager.instance.trackList.Count == 0 )
		{
			// Popup type 65 is passed on to PopupUIManager and comes back through the single-popup
			// callback.
			popUiMgr.OpenSinglePopup( Localization.Localize( "NEW_ALL_TRACK_DOWNLOAD" ), Localization.Localize( "NEW_ALL_TRACK_DOWNLOAD_NO_MORE" ), Localization.Localize("OK"), 65);
			return;
		}
		
		int  totalCount  = DataManager.instance.trackTableDic.Count;
		int  leftCount   = StageManager.instance.trackList.Count;
		int  leftSize    = Common.Util.ByteToMB( totalSize );

		// Tracks already present: total tracks in the table minus tracks still to download.
		// Example: 30 tracks with 12 left gives the label "18 / 30", while the other label reads
		// "12(nMB)" from the byte size converted to megabytes.
		int upCount = totalCount - leftCount;

		UILabel labelDownabeleTrackCount = trPopupDownload.Find( "DownloadableTrack/Sprite/Label" ).GetComponent<UILabel>();
		if ( labelDownabeleTrackCount != null )
		{
			labelDownabeleTrackCount.text = leftCount + "(" + leftSize + "MB" + ")";
		}

		UILabel labelTotalTrackCount = trPopupDownload.Find( "DownloadedTrack/Sprite/Label" ).GetComponent<UILabel>();
		if ( labelTotalTrackCount != null )
		{
			labelTotalTrackCount.text = upCount + " / " + totalCount;
		}

		trPopupDownload.gameObject.SetActive( true );
	}

	// 트랙 다운로드 팝업의 취소,엑스 버튼
	public void CloseDownloadPopup()
	{
		trPopupDownload.gameObject.SetActive( false );
	}

	// 트랙 다운로드 팝업의 취소 버튼
	void StopDownloadAllTrack()
	{
		if ( clickEnable == false )
		{
			AssetBundleManager.instance.requestingStopTrackDownload = true;
			clickEnable = true;
			return;
		}
	}

	/// <summary>
	/// Reached from the GO_ALL_TRACK_DOWNLOAD popup choice. Input stays blocked until
	/// WaitForDownloading sees the downloads finish.
	/// </summary>
	public void StartDownloadAllTrack()
	{
		clickEnable = false;

		CloseDownloadPopup();

		LoadingScreenController.instance.ShowLoadingScreen( LoadingScreenController.LoadingScreenType.AllTrackDownload, StageManager.instance.trackList.Count );
		StartCoroutine( AssetBundleManager.instance.DownloadTrackList( StageManager.instance.trackList ) );
		// Started by name, so it can be addressed with StopCoroutine("WaitForDownloading"); the
		// count is taken before the download coroutine changes anything.
		StartCoroutine( "WaitForDownloading", StageManager.instance.trackList.Count );
	}
	
	/// <summary>
	/// Polls every 0.1 s until the asset bundle manager reports at least count finished tracks;
	/// then it reopens input, hides the download button, empties the pending list and closes the
	/// loading screen.
	/// </summary>
	IEnumerator WaitForDownloading( int count )
	{
		while ( true )
		{
			if ( AssetBundleManager.instance.trackDownloadCompleteCount >= count )
			{
				clickEnable = true;
				// Main에서는 다운로드 못하도록. Mission에서 다운받으면 Main 트랙다운로드 버튼 삭제.
				panelEnlargeTop.transform.Find( "TrackDownload" ).gameObject.SetActive( false );
				StageManager.instance.trackList.Clear();
				LoadingScreenController.instance.HideLoadingScreen();
				yield break;
			}
			yield return new WaitForSeconds( 0.1f );
		}
	}

	/// <summary>
	/// Hardware back key path: goes straight to the main menu without the pressed-button effect
	/// that OnBack plays.
	/// </summary>
	private void OnBackKey() {
		/* Disable BackKey when User do somthing. */
		if (!clickEnable) return;
		
		clickEnable = false; // 버튼 입력 비활성화
		StartCoroutine(LoadUI( "UIMain", "Main"));
	}

	/// <summary>
	/// Callback for the special mission table request and the main setup step; the result code is
	/// not read. It hooks popup and back-key events, finds the highest open stage and the playable
	/// stage, decides which map area to show and whether a new-stage animation is pending, starts
	/// the area transition and sets up the tutorial dialogue.
	/// </summary>
	private void OnRecieveSpecialMission( int result )
	{
		StageManager.instance.isSpecialMission = false; // 스페셜미션에서 복귀할때를 위해. 
		panel.SetActive( true );

		panelPopup = this.transform.parent.Find( "Panel-Popup" ).gameObject;
		popUiMgr = panelPopup.GetComponent<PopupUIManager>();	// 창을 띄워주고 부모클래스의 값을 가져 온다.

		// Must be matched by RemovePopupDelegate, which LoadUI calls before leaving the screen; C#
		// events would otherwise keep this object subscribed, and a second add would subscribe it
		// twice.
		AddPopupDelegate(); // Popup Delegate 추가

		UIPanel panelShop = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();
		if (shopUIManager == null) {
			shopUIManager = panelShop.GetComponent<ShopUIManager>();
		}

	
		// 필드 값 설정
		Dictionary<short, player_stage_info> playerStageTable = StageManager.instance.player_stage_table.GetStageTable ();
		// Keys above 500 are skipped. When the tutorial is in any state other than DISABLE,
		// playerMaxStageNo becomes the highest stage whose table state is 2; when it is DISABLE,
		// the highest stage whose state is not 2. The completion count of that stage is kept with
		// it.
		foreach (KeyValuePair<short, player_stage_info> playerStageInfo in playerStageTable) {
				if ( playerStageInfo.Key > 500 ) // 공동미션 받은 슬롯은 제외
					continue;
				game_stage_info stageInfo = null;
				StageManager.instance.stage_table.GetStageTable( playerStageInfo.Key, out stageInfo );
				int state = stageInfo.GetPropTable(GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE);
				if (DataManager.instance.tutorial != (int)DataManager.TUTORIAL_ENABLE.DISABLE) {
						if (state == 2 && playerStageInfo.Key > playerMaxStageNo) {
								playerMaxStageNo = playerStageInfo.Key;

								playerMaxStageCompleteCount = playerStageInfo.Value.GetPropTable(GameDbDefine.GamePropPlayerStageInfo.COUNT);
						}
				} else {
						if (state != 2 && playerStageInfo.Key > playerMaxStageNo) { //튜토리얼 진행 중일때는 튜토리얼 진행 전인 Stage부터 Mission을 막는다.
								playerMaxStageNo = playerStageInfo.Key;

								playerMaxStageCompleteCount = playerStageInfo.Value.GetPropTable(GameDbDefine.GamePropPlayerStageInfo.COUNT);
						}
				}
		}

		// Start from the stage the server reports as current; 0 means none.
		availableStageNo = StageManager.instance.player_stage_current_table.GetPropTable(GameDbDefine.GamePropPlayerStageCurrentInfo.STAGE);
		
		int nowCompleteCount = 0;
		int maxCurrentCompleteCount = 0;
		player_stage_info stageState = null;

		if (availableStageNo > 0)
		{
			if( playerStageTable.TryGetValue( (short)availableStageNo, out stageState ) )
			{
				maxCurrentCompleteCount = stageState.GetPropTable( GameDbDefine.GamePropPlayerStageInfo.COUNT );
			}

			// Total races run across every entry of the current-stage table; any non-zero total
			// keeps availableStageNo where it is below.
			foreach (KeyValuePair<short, player_stage_current_info> stageCurrentState in StageManager.instance.player_stage_current_table.GetStageCurrentTable())
			{
				int race_count = stageCurrentState.Value.GetPropTable(GameDbDefine.GamePropPlayerStageCurrentInfo.RACE_COUNT);
			
				nowCompleteCount += race_count;
			}
		}

		// Candidate next stage: stages below 40 step by one, 40 stays at 40, tutorial stage 101
		// leads to 102, and 102 with the tutorial DISABLE leads back to stage 1 with the
		// highest-stage record reset. Any other value leaves 0, and a candidate missing from the
		// stage table falls back to availableStageNo.
		int nextAvailableStage = 0;
		if (availableStageNo < 40)
		{
			nextAvailableStage = availableStageNo + 1;
		}else if (availableStageNo == 40)
		{
			nextAvailableStage = availableStageNo;
		}else if (availableStageNo == 101)
		{
			nextAvailableStage = 102;
		}
		else if (availableStageNo == 102 && DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DISABLE)
		{
			nextAvailableStage = 1;
			playerMaxStageNo = 0;
			playerMaxStageCompleteCount = 0;
		}

		if( StageManager.instance.stage_table.GetStageTable().ContainsKey( (short)nextAvailableStage ) == false )
		{
			nextAvailableStage = availableStageNo;
		}

		// Shows the login guide when that option is on, the available stage's completion count is
		// exactly 1 and the next stage is 4.
		if( GameSettings.instance.isOpenLoginGuide &&
		   (maxCurrentCompleteCount == 1 && nextAvailableStage == 4) )
		{
			WRTCylarixHubListener.instance.ShowLogInGuidePage();
		}

		// Races in progress keep the current stage. Otherwise move to the next stage if the player
		// already has an entry for it with count 0, or if no entry exists but the current stage
		// has been completed. Example: current 7 with count 1 and no entry for 8 gives
		// availableStageNo 8.
		if (nowCompleteCount > 0)
		{
		}
		else if( StageManager.instance.player_stage_table.GetStageTable( (short)nextAvailableStage , out stageState ) )
		{
			if( stageState.GetPropTable( GameDbDefine.GamePropPlayerStageInfo.COUNT ) == 0 )
			{
				availableStageNo = nextAvailableStage;
				maxCurrentCompleteCount = 0;
			}
		}
		else if( maxCurrentCompleteCount > 0 )
		{
			availableStageNo = nextAvailableStage;
		}

		// With no qualifying stage found, stage 1 counts as the highest, with its completion count
		// if the player has one.
		if (playerMaxStageNo == 0)
		{
			playerMaxStageNo = 1;
			
			if( playerStageTable.TryGetValue( (short)playerMaxStageNo, out stageState ) )
			{
				playerMaxStageCompleteCount = stageState.GetPropTable( GameDbDefine.GamePropPlayerStageInfo.COUNT );
			}
		}

		// A completed highest stage makes the following one reachable. Example: highest stage 12
		// completed 3 times gives 13; if 13 is not in the stage table the value drops back to 12.
		if ( playerMaxStageCompleteCount > 0 ) {
			enablePlayerMaxStageNo = playerMaxStageNo + 1;
		} else {
			enablePlayerMaxStageNo = playerMaxStageNo;
		}

		if( StageManager.instance.stage_table.GetStageTable().ContainsKey( (short)enablePlayerMaxStageNo ) == false )
		{
			enablePlayerMaxStageNo = playerMaxStageNo;
		}

		if(playerMgrInstance == null)
		{
			playerMgrInstance = DataManager.instance.playerManager;
		}
		
		// A stage number outside all four ranges, such as 0, leaves MissionEnlargeStage at
		// whatever StageManager already held.
		if ( IsInArea1( availableStageNo ) )
		{
			StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area1;
		} else if ( IsInArea2( availableStageNo ) )
		{
			StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area2;
		} else if ( IsInArea3( availableStageNo ) )
		{
			StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area3;
		} else if ( IsInArea4( availableStageNo ) )
		{
			StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area4;
		}
		
		// A new stage that already has a player entry, or is a tutorial stage or above 40, is not
		// animated and is cleared here; otherwise input is held off until
		// OnNewNormalStageTweenEnd.
		if ( StageManager.instance.newStageNo > 0 )
		{
			int newStageNo = StageManager.instance.newStageNo;
			player_stage_info playerStageInfo = null;
			if( StageManager.instance.player_stage_table.GetStageTable( (short)newStageNo, out playerStageInfo ) )
			{
				StageManager.instance.newStageNo = 0;
			} else
			{	
				if( newStageNo == 101 || newStageNo == 102 || newStageNo > 40 ) // 튜토리얼 중에는 잠시 List에서 제외
				{
					StageManager.instance.newStageNo = 0;
				}
				else
				{
					clickEnable = false; // 오픈 연출하는 동안 버튼 입력 비활성화
				}
			}
		}

		// The 0.01 s tween makes the map jump to the chosen area; its finish callback draws that
		// area. With MissionEnlargeStage None nothing is drawn.
		switch ( StageManager.instance.MissionEnlargeStage ) {
		case StageManager.MissionEnlargeState.Area1:
			panelEnlargeTop.SetActive ( true ); 
			TransitionArea1 (0.01f);
			break;
		case StageManager.MissionEnlargeState.Area2:
			panelEnlargeTop.SetActive ( true ); 
			TransitionArea2 (0.01f);
			break;
		case StageManager.MissionEnlargeState.Area3:
			panelEnlargeTop.SetActive ( true );
			TransitionArea3 (0.01f);
			break;
		case StageManager.MissionEnlargeState.Area4:
			panelEnlargeTop.SetActive ( true ); 
			TransitionArea4 (0.01f);
			break;
		}

		// When a new-stage animation is pending, OnNewNormalStageTweenEnd reopens input instead.
		if ( StageManager.instance.newStageNo > 0 )
		{
		}
		else
		{
			clickEnable = true; // 특별한 연출이 없으므로 버튼 입력 활성화
		}

		LoadMenuManager.instance.DestroyBeforeMenu ( atlasMission.name );

		if ( DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DISABLE )
		{
			// Sends the tracking event through the plug-in only when the tutorial state is
			// DISABLE.
			PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_MISSION_ENTER);
		}

		// Tutorial state DONE starts the dialogue at comment 107 with the second guide icon; state
		// BEGIN starts at comment 114. In both cases the flags are set so ShowTutorialComment will
		// accept the call.
		if (DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DONE) {
				NGUITools.SetActive (panelTutorial.gameObject, true); // 튜토리얼 종료후 보너스를 보여주는 상황

				foreach (GameObject tutorialObj in tutorialObject) {
						NGUITools.SetActive (tutorialObj, false);
				}

				UITexture guideIcon = panelTutorial.gameObject.transform.Find ("UI-Default/GuideIcon").GetComponent<UITexture> ();
				UITexture guideIcon2 = panelTutorial.gameObject.transform.Find ("UI-Default/GuideIcon2").GetComponent<UITexture> ();

				guideIcon.gameObject.SetActive (false);
				guideIcon2.gameObject.SetActive (true); // 튜토리얼 보너스 획득 아이콘은 UI-Default에 표시 중. No갯수 대화인 107은 서브씬 국가판에서 표시됨

				GameManager.tutorialIndex = 107;

				mIsTutorialEnableKey = false;
				mIsTutorialComplete = true; // 튜토리얼 보너스는 무조건 한번씩 수령됨.

				ShowTutorialComment ();
		} else if (DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.BEGIN) {
			NGUITools.SetActive(panelTutorial.gameObject, true); // 튜토리얼 시작일 때 인사말을 해주는 상황

			foreach(GameObject tutorialObj in tutorialObject){
				NGUITools.SetActive(tutorialObj, false);
			}

			UITexture guideIcon = panelTutorial.gameObject.transform.Find ("UI-Default/GuideIcon").GetComponent<UITexture> ();
			UITexture guideIcon2 = panelTutorial.gameObject.transform.Find ("UI-Default/GuideIcon2").GetComponent<UITexture> ();
			
			guideIcon.gameObject.SetActive (false);

			GameManager.tutorialIndex = 114;
			mIsTutorialEnableKey = false;
			mIsTutorialComplete = true;

			ShowTutorialComment (); // 튜토리얼 시작 메시지 띄움
		}
	}

	// Tutorial 관련 function
	public void ShowTutorialComment()
	{
		if ( mIsTutorialEnableKey == true || mIsTutorialComplete == false )
			return;

		mIsTutorialComplete = false;
		mIsTutorialSkip = false;
		
		NGUITools.SetActive( tutorialObject[0], false );
			
		string commentKey = string.Format( "TUTODIAL_{0}", GameManager.tutorialIndex );
		fullComment = Localization.Localize( commentKey );
		labelTutorial.text = string.Empty;		

		switch ( GameManager.tutorialIndex )
		{
			case 107:
			case 114:
				NGUITools.SetActive( tutorialObject[2], true );
			break;
		}	

		this.Invoke( "LoadString", 0.1f );
	}

	/// <summary>
	/// Shows the full comment, then runs the first skip step. It returns when the comment has
	/// already been skipped and completed.
	/// </summary>
	void LoadString()
	{
		if ( mIsTutorialSkip == true && mIsTutorialComplete == true )
			return;

		labelTutorial.text = fullComment;

		SkipTutorialComment();
	}

	// 대화 스킵 및 완료
	public void SkipTutorialComment()
	{
		if ( mIsTutorialSkip == false )
		{
			mIsTutorialSkip = true;
            // Cancels a pending LoadString so a skip before the 0.1 s delay does not show the text
            // twice.
            this.CancelInvoke( "LoadString" );
            labelTutorial.text = fullComment;

		
			switch ( GameManager.tutorialIndex )
			{
				case 107: //튜토리얼 후 보너스 정보
				case 114: //튜토리얼 시작 - 인사
					tutorialDimBG.alpha = 0.01f;
					NGUITools.SetActive( tutorialObject[0], true );
					GameManager.tutorialIndex += 1; // 보너스는 No 갯수 설명 후 Yes 클릭까지 이벤트 진행
				break;
				case 108: //튜토리얼 후 보너스 기프트x3
					tutorialDimBG.alpha = 0.7f;
					mIsTutorialEnableKey = true;
					NGUITools.SetActive( tutorialObject[1], true );
					break;
				case 115:
					mIsTutorialEnableKey = true;
					tutorialDimBG.alpha = 0.7f;
					NGUITools.SetActive( tutorialObject[4], true );
					break;
			}
			
			mIsTutorialComplete = true;
		}
		else
		{
			this.Invoke( "TutorialCommentComplete", 0.2f );
		}
	}
	
	// Delay call
	private void TutorialCommentComplete()
	{
		if ( mIsTutorialComplete == false )
			return;

		this.CancelInvoke( "TutorialCommentComplete" );
		ShowTutorialComment();
	}

	/// <summary>
	/// Shows the special mission button only when the special mission table has entries and the
	/// tutorial state is DISABLE.
	/// </summary>
	private void EnableSpecialMission()
	{
		if (StageManager.instance.specialMissionTable.GetMissionTable().Count > 0 &&
		    DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DISABLE)
		{
			goSpecialMission.SetActive(true);
		}
	}
	
	/// <summary>
	/// Popup type 19 is passed on to PopupUIManager. Clearing NewAreaOpen keeps the popup from
	/// showing again; input stays blocked until a popup callback such as OnPopOk reopens it.
	/// </summary>
	void OpenNewAreaPopUp()
	{	
		string message = string.Empty;
		message = Localization.Localize( "MUI_NEW_AREA_OPEN" );
		popUiMgr.OpenSinglePopup(Localization.Localize("TITLE_MISSION"), message, Localization.Localize( "OK" ), 19);
		StageManager.instance.NewAreaOpen = StageManager.MissionEnlargeState.None;
		clickEnable = false;
	}

	void OpenRewardPopUp()
	{
	}
	
	// Number List 1 ~ 10
	private void DrawStageArea1()
	{
		goStageArea1.SetActive(true);
		foreach (KeyValuePair<short, game_stage_info> stage_info in StageManager.instance.stage_table.GetStageTable())
		{
			int stage_type = stage_info.Value.GetPropTable(GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE);
			int stage_no = stage_info.Key;
			
			if (DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DONE || 
			    DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.BEGIN ) {
				//튜토리얼 중이면 dim 처리 안된 상태에서 튜토리얼 Stage'A'만 보이도록 설정
				if(stage_type == 2 ) { //if문 추가하여 stage_no가 안보이게 설정.
					DrawStageInfo (tutorialObject [2], stage_info, stage_type, stage_no);
				}
			} else {
				// 튜토리얼이 아닐 경우 지도는 1~10 stage_no만 그림.
				if (stage_no > 10 )
				{
					continue;
				}				
				DrawStageInfo(goStageArea1, stage_info, stage_type, stage_no); // 튜토리얼중에는 그림 x
			}
		}
	}

	// Number List 11 ~ 20
	private void DrawStageArea2()
	{
		goStageArea2.SetActive(true);
		foreach (KeyValuePair<short, game_stage_info> stage_info in StageManager.instance.stage_table.GetStageTable())
		{
			int stage_type = stage_info.Value.GetPropTable(GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE);
			int stage_no = stage_info.Key;
			
			if (stage_no > 20 || stage_no < 11)
			{
				continue;
			}
			
			DrawStageInfo(goStageArea2, stage_info, stage_type, stage_no);
		}
	}
	
	// Number List 21 ~ 30
	private void DrawStageArea3()
	{
		goStageArea3.SetActive(true);
		foreach (KeyValuePair<short, game_stage_info> stage_info in StageManager.instance.stage_table.GetStageTable())
		{
			int stage_type = stage_info.Value.GetPropTable(GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE);
			int stage_no = stage_info.Key;
			
			if (stage_no > 30 || stage_no < 21)
			{
				continue;
			}
			
			DrawStageInfo(goStageArea3, stage_info, stage_type, stage_no);
		}
	}
	
	// Number List 31 ~ 40
	private void DrawStageArea4()
	{
		goStageArea4.SetActive(true);
		foreach (KeyValuePair<short, game_stage_info> stage_info in StageManager.instance.stage_table.GetStageTable())
		{
			int stage_type = stage_info.Value.GetPropTable(GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE);
			int stage_no = stage_info.Key;
			
			if (stage_no > 40 || stage_no < 31)
			{
				continue;
			}
			
			DrawStageInfo(goStageArea4, stage_info, stage_type, stage_no);
		}
	}
	
	// 인접 스테이지 잠금, 보상 차 튜토리얼(101, 102) 추가
	void DrawStageInfo(GameObject goStageArea, KeyValuePair<short, game_stage_info> stage_info, int stage_type, int stage_no)
	{
		stageState state = stageState.DISABLED;
		GameObject goChild = NGUITools.AddChild(goStageArea);
		
		short stageIndex = stage_info.Key;
		goChild.name = stageIndex.ToString();
		UISprite spStageImage = NGUITools.AddWidget<UISprite>(goChild);
		spStageImage.name = "StageIcon";
		UILabel labelStageName = NGUITools.AddWidget<UILabel>(goChild);
		labelStageName.name = "StageName";
		labelStageName.trueTypeFont = GameSettings.instance.defaultFont;
		labelStageName.overflowMethod = UILabel.Overflow.ResizeFreely;
		labelStageName.depth = 7;
		labelStageName.fontSize = 20;
		labelStageName.color = Color.black;
		
		if (stage_type == 1)
		{
			// stage_no must be a key of stageAreaPos, or the indexer throws.
			goChild.transform.localPosition = new Vector3(stageAreaPos[stage_no].x, stageAreaPos[stage_no].y, 0);
			
			labelStageName.text = stage_no.ToString();
			
			// 플레이어의 스테이지 넘버가 현재 인덱스와 같으면
			player_stage_info stageStateInfo = null;
			// Completion count of the reachable stage, read fresh for each icon. Example with
			// enablePlayerMaxStageNo 8 and count 0: stages 1 to 7 are CLEARED, 8 is CURRENT and 9
			// onward DISABLED; with count 2, stage 8 is CLEARED as well.
			StageManager.instance.player_stage_table.GetStageTable ( (short)enablePlayerMaxStageNo, out stageStateInfo );
			int playerMaxStageCompleteCount = 0;
			if (stageStateInfo != null) {
				playerMaxStageCompleteCount = stageStateInfo.GetPropTable (GameDbDefine.GamePropPlayerStageInfo.COUNT);
			}

			if (enablePlayerMaxStageNo < stage_no) {
				state = stageState.DISABLED;
				labelStageName.gameObject.SetActive (false);
			} else if (enablePlayerMaxStageNo == stage_no && playerMaxStageCompleteCount == 0) {
				state = stageState.CURRENT;
				labelStageName.color = ColorManager.color_5;
				labelStageName.fontSize = 35;							
				labelStageName.gameObject.SetActive (true);
			} else {
				state = stageState.CLEARED;
				labelStageName.color = ColorManager.color_1;
				labelStageName.fontSize = 20;
				labelStageName.gameObject.SetActive (true);
			}
		} else if (stage_type == 2) { // Area1에서만 stage_type == 2. 즉 튜토리얼
			if (DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DONE || 
			    DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.BEGIN ) {
				goChild.transform.localPosition = new Vector3(stageAreaPos[stage_no].x, stageAreaPos[stage_no].y, 0);
				
				if (stage_no == 101)
				{
					labelStageName.text = "A";
				} else if (stage_no == 102)
				{
					labelStageName.text = "B";
				}

				// 튜토리얼 미션을 클리어 하고 Stage 101의 OK를 눌러 보너스를 획득하진 않은 상황
				if(DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DONE)
				{
					if (stage_no == 101)
					{
						state = stageState.CURRENT;
						labelStageName.color = ColorManager.color_5;
						labelStageName.fontSize = 35;
						labelStageName.depth = 204; //상위에 뜨게 설정
						labelStageName.gameObject.SetActive (true);
					} else
					{
						state = stageState.DISABLED;
						labelStageName.gameObject.SetActive (false);
					}
				}
				// 튜토리얼 미션을 클리어 하고 보너스를 획득한 상태에서 Stage 102만 보이게 설정.
				else if(DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.BEGIN)
				{
					if (stage_no == 101)
					{
						state = stageState.CLEARED;
						labelStageName.color = ColorManager.color_1;
						labelStageName.fontSize = 20;
						labelStageName.gameObject.SetActive (true);
					} else
					{
						state = stageState.CURRENT;
						labelStageName.color = ColorManager.color_5;
						labelStageName.fontSize = 35;
						labelStageName.depth = 204;
						labelStageName.gameObject.SetActive (true);
					}
				}
			} else {
				return;
			}		
		}else		
		{
			return;
		}
		
		spStageImage.atlas = atlasMission;
		
		// Stage State에 따라 Sprite 변경
		if (state == stageState.DISABLED)
		{
			spStageImage.spriteName = "ms_map_lock";
			labelStageName.gameObject.SetActive(false);
		} else if (state == stageState.CURRENT)
		{
			spStageImage.spriteName = "ms_map_unlock";
			labelStageName.transform.localPosition = new Vector3(0, 0, 0);
			labelStageName.gameObject.SetActive(true);
			
			// A pending new-stage animation keeps the icon locked with no label until
			// StageOpenSpriteChange switches it to the unlock sprite.
			if(StageManager.instance.newStageNo > 0)
			{
				spStageImage.spriteName = "ms_map_lock";
				labelStageName.gameObject.SetActive(false);
			}
		} else
		{
			spStageImage.spriteName = "ms_map_clear";
			// Cleared stages move the number to the upper left, clear of the rank sprite that
			// SetRankState centres on the icon.
			labelStageName.transform.localPosition = new Vector3(-43, 35, 0);
			labelStageName.gameObject.SetActive(true);
		}

		player_stage_info playerStageInfo = null;
		StageManager.instance.player_stage_table.GetStageTable((short)stage_no, out playerStageInfo);
		
		// Rank marks are added only for stages with a player entry and an achieve count above 0.
		if (playerStageInfo != null)
		{
			int achieveCount = playerStageInfo.GetPropTable( GameDbDefine.GamePropPlayerStageInfo.ACHIEVE_COUNT );

			if ( achieveCount > 0 )
			{
				SetRankState(goChild, achieveCount, stage_info.Key);
			}
		}
		
		// 차량 보상 표시
		game_item_info rewardItemInfo = null;
		StageManager.instance.stage_reward_table.GetStageRewardTable( (short)stage_no, out rewardItemInfo );
		// The reward badge is added next to the stage, not under it, and sits 106 units lower.
		// Example: stage 5 at (50, -111) puts its badge at (50, -217).
		if ( rewardItemInfo != null && state != stageState.CLEARED )
		{
			UITexture txCar = null;
			UISprite spGrade = null;
			GameObject goStageReward = NGUITools.AddChild(goChild.transform.parent.gameObject, m_preStageReward);
			Vector3 pos = goChild.transform.localPosition;
			pos.y = pos.y - 106;
			goStageReward.transform.localPosition = pos;
			goStageReward.SetActive(false);
			
			StageRewardPopupTrigger stageReward = goStageReward.GetComponent<StageRewardPopupTrigger>();
			// 각 스테이지 별 보상 차량 CarNo
			int carNo = 0;
			// The item table is keyed by car number, so after the loop carNo holds the last key
			// enumerated; an empty table leaves 0.
			foreach (KeyValuePair<short, int> rewardCarLevel in rewardItemInfo.GetItemTable()) // Item Level을 Key 값으로 가지고 있다.
			{
				carNo = rewardCarLevel.Key;
			}
			
			stageReward.stageNo = stage_no;
			stageReward.rewardCarNo = carNo;

			txCar = goStageReward.transform.Find("Texture_thumb").GetComponent<UITexture>();
			spGrade = goStageReward.transform.Find("Sprite_grade").GetComponent<UISprite>();
			// Grade sprite name is "popup_c" plus the grade minus one, so grade 3 uses "popup_c2".
			spGrade.spriteName = "popup_c" + (GarageDataManager.GetCarGrade((short)carNo) - 1);

			// The badge stays hidden until the thumbnail texture has loaded; the callback then
			// shows it and sends its clicks to this object.
			StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo
																			,(Texture2D texture) => 
			{
				
				txCar.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				txCar.mainTexture = texture;
				txCar.gameObject.SetActive(true);
				spGrade.gameObject.SetActive(true);
				goStageReward.SetActive(true);
				goStageReward.GetComponent<UIButtonMessage>().target = this.gameObject;
			}));
		}

		spStageImage.MakePixelPerfect();
		spStageImage.depth = 5;

		// Tutorial stages being played are raised to depth 203, one below their labels at 204.
		if (DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.DONE && stage_no == 101) { 
			spStageImage.depth = 203;
		} else if ( DataManager.instance.tutorial == (int)DataManager.TUTORIAL_ENABLE.BEGIN && stage_no == 102 ) {
			spStageImage.depth = 203;
		}


		// Locked stages get no collider, so they cannot be clicked. Other stages send OnStageClick
		// with their own object, whose name carries the stage number, and darken to half
		// brightness while pressed.
		if (state != stageState.DISABLED)
		{
			NGUITools.AddWidgetCollider(goChild);
			UISoundEffectPlayer soundEffect = NGUITools.AddMissingComponent<WrtSoundEffect.UISoundEffectPlayer>( goChild );
			soundEffect.effectName = EffectName.BASIC;
			soundEffect.ChangeClip( EffectName.BASIC );

			UIButtonMessage buttonMessage = NGUITools.AddMissingComponent<UIButtonMessage>(goChild);
			buttonMessage.target = this.gameObject;
			buttonMessage.functionName = "OnStageClick";
			UIButton buttonColor = NGUITools.AddMissingComponent<UIButton>(goChild);
			buttonColor.tweenTarget = spStageImage.gameObject;
			buttonColor.pressed = new Color(0.5f, 0.5f, 0.5f);
			buttonColor.hover = new Color(1.0f, 1.0f, 1.0f);
			
		}
	}
	
	/// <summary>
	/// Called by a reward badge click. The localized format gets {0} stage number, {1} car grade
	/// and {2} car name, and the key depends on whether the player already owns the car. Popup type
	/// 0 reopens input through OnPopOk.
	/// </summary>
	public void OpenSpecialRewardBeforePopup( GameObject target )
	{
		clickEnable = false;
		StageRewardPopupTrigger stageReward = target.GetComponent<StageRewardPopupTrigger>();
		WrtSoundEffect.UISoundEffectPlayer.PlayClip( WrtSoundEffect.EffectName.BASIC );
		string stageNo = stageReward.stageNo.ToString();
		string carGrade = GarageDataManager.GetCarGrade( (short)stageReward.rewardCarNo).ToString();
		string carName = Localization.Localize( GarageDataManager.GetCarName( (short)stageReward.rewardCarNo ) );
		string format = string.Empty;
		if ( GarageDataManager.instance.IsExistCar( (short)stageReward.rewardCarNo ) )
		{
			format = Localization.Localize( "MUI_SPECIAL_CAR_REWARD_BEFOR" );
		} else {
			format = Localization.Localize( "MUI_SPECIAL_CAR_REWARD_BEFOR2" );
		}
		string message = string.Format( format, stageNo, carGrade, carName );
		popUiMgr.OpenSinglePopup( Localization.Localize("MUI_SPECIAL_REWARD") , message, Localization.Localize( "OK" ), 0 );
	}

	// 아틀라스 그림 로컬 다운로드가 되어야 그림이 그려질 수 있음.
	// 먼저 서버에서 다운로드 수 받아온 후 UIMission에서 Sprite 설정함.
	private void SetRankState(GameObject goStage, int achieveCount, int stageIndex)
	{
		UISprite star1 = NGUITools.AddWidget<UISprite>(goStage);
		UISprite star2 = NGUITools.AddWidget<UISprite>(goStage);
		UISprite star3 = NGUITools.AddWidget<UISprite>(goStage);
		UISprite star4 = NGUITools.AddWidget<UISprite>(goStage);
		UISprite star5 = NGUITools.AddWidget<UISprite>(goStage);
		UISprite spriteRank = NGUITools.AddWidget<UISprite>(goStage);
		spriteRank.name = "SpriteRank";
		spriteRank.atlas = atlasCommon; // SS가 추가되면 mission에서 관리.
		star1.atlas = atlasMission;
		star2.atlas = atlasMission;
		star3.atlas = atlasMission;
		star4.atlas = atlasMission;
		star5.atlas = atlasMission;
		
		star1.spriteName = "ms_map_clear_dot";
		star2.spriteName = "ms_map_clear_dot";
		star3.spriteName = "ms_map_clear_dot";
		star4.spriteName = "ms_map_clear_dot";
		star5.spriteName = "ms_map_clear_dot";
		
		star1.depth = 7;
		star2.depth = 7;
		star3.depth = 7;
		star4.depth = 7;
		star5.depth = 7;
		
		// Dots sit 39 units below the icon centre, about 19 units apart from x -37 to 39.
		star1.transform.localPosition = new Vector3(-37, -39, 0);
		star2.transform.localPosition = new Vector3(-18, -39, 0);
		star3.transform.localPosition = new Vector3(1, -39, 0);
		star4.transform.localPosition = new Vector3(20, -39, 0);
		star5.transform.localPosition = new Vector3(39, -39, 0);
		
		// CheckStageRank 통해 db에서 rank 1 ~ 5 통해 별 갯수 설정
		switch (achieveCount)
		{
		case 1:
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
			star4.gameObject.SetActive(false);
			star5.gameObject.SetActive(false);
			spriteRank.spriteName = "ms_rank_0";
			spriteRank.gameObject.SetActive(false);
			
			goStage.transform.Find("StageIcon").GetComponent<UISprite>().spriteName = "add_ms_map_clear_s";
			
			// S Grade 시의 보상 지급시에 파티클 추가.
			GameObject particle = NGUITools.AddChild(goStage.transform.Find("StageIcon").gameObject , m_goSrankParticle);
			particle.transform.localPosition = new Vector3(73.0f , 10.0f , 0.0f );
			// Each particle renderer follows the stage icon for its render queue, so the effect
			// draws relative to that sprite.
			particle.GetComponent<RenderQueueModifier>().m_target = goStage.transform.Find("StageIcon").GetComponent<UISprite>();
			foreach ( RenderQueueModifier rqm in particle.GetComponentsInChildren<RenderQueueModifier>() ) {
				rqm.m_target = goStage.transform.Find("StageIcon").GetComponent<UISprite>();
			}
			break;
		case 2:
			star1.gameObject.SetActive(true);
			star2.gameObject.SetActive(true);
			star3.gameObject.SetActive(true);
			star4.gameObject.SetActive(true);
			star5.gameObject.SetActive(false);
			spriteRank.spriteName = "ms_rank_1";
			break;
		case 3:
			star1.gameObject.SetActive(true);
			star2.gameObject.SetActive(true);
			star3.gameObject.SetActive(true);
			star4.gameObject.SetActive(false);
			star5.gameObject.SetActive(false);
			spriteRank.spriteName = "ms_rank_2";
			break;
		case 4:
			star1.gameObject.SetActive(true);
			star2.gameObject.SetActive(true);
			star3.gameObject.SetActive(false);
			star4.gameObject.SetActive(false);
			star5.gameObject.SetActive(false);
			spriteRank.spriteName = "ms_rank_3";
			break;
		case 5:
			star1.gameObject.SetActive(true);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
			star4.gameObject.SetActive(false);
			star5.gameObject.SetActive(false);
			spriteRank.spriteName = "ms_rank_4";
			break;
		}
		
		spriteRank.transform.localPosition = new Vector3(0, 0, 0);
		spriteRank.width = 85;
		spriteRank.height = 96;
		spriteRank.depth = 6;
		
		star1.MakePixelPerfect();
		star2.MakePixelPerfect();
		star3.MakePixelPerfect();
		star4.MakePixelPerfect();
		star5.MakePixelPerfect();
	}

	/// <summary>
	/// Area 1 also holds tutorial stages 101 and 102, so they pick the first map area.
	/// </summary>
	private bool IsInArea1(int stageNo)
	{
		if(stageNo >= 1 && stageNo <= 10 || stageNo == 101 || stageNo == 102 )
		{
			return true;
		}
		return false;
	}
	
	private bool IsInArea2(int stageNo)
	{
		if (stageNo >= 11 && stageNo <= 20)
		{
			return true;
		}
		return false;
	}
	
	private bool IsInArea3(int stageNo)
	{
		if (stageNo >= 21 && stageNo <= 30)
		{
			return true;
		}
		return false;
	}
	
	private bool IsInArea4(int stageNo)
	{
		if (stageNo >= 31 && stageNo <= 40)
		{
			return true;
		}
		return false;
	}
	
	// 가장 높은 스테이지 중 매치가 가능한 스테이지(최대 플레이 횟수 미만)에 circle 그림
	void DrawCircle()
	{
		if(StageManager.instance.newStageNo > 0)
		{
			return;
		}
		Dictionary<int, Vector2> positions = stageAreaPos;
		// stageAreaPos는 버튼 bottom을 가리키므로 보정 계산 필요.
		// 계산하여 맞지 않은 부분에 대해 상수 조정.
		float constXPos = 1f;
		float constYPos = -1f;
		goCircle.transform.localScale = new Vector3(1, 1, 1);
		// 해당 Aera가 아니면 return
		switch (StageManager.instance.MissionEnlargeStage){
			case StageManager.MissionEnlargeState.Area1: if (availableStageNo > 0 && !IsInArea1(availableStageNo)) return; break;
			case StageManager.MissionEnlargeState.Area2: if (availableStageNo > 0 && !IsInArea2(availableStageNo)) return; break;
			case StageManager.MissionEnlargeState.Area3: if (availableStageNo > 0 && !IsInArea3(availableStageNo)) return; break;
			case StageManager.MissionEnlargeState.Area4: if (availableStageNo > 0 && !IsInArea4(availableStageNo)) return; break;
			default: return;
		}

		if (availableStageNo > 0) {
			goCircle.transform.localPosition = new Vector3(positions[availableStageNo].x + constXPos, positions[availableStageNo].y + constYPos, 0);
		} else {
			int stageIndex = StageManager.instance.stageNo;
			goCircle.transform.localPosition = new Vector3(positions[stageIndex].x + constXPos, positions[stageIndex].y + constYPos, 0);
		}

		goCircle.transform.Find("Circle1").gameObject.SetActive(true);
		// Adds the tweens only if they are missing, then plays them forward from their configured
		// values.
		TweenScale twScale = NGUITools.AddMissingComponent<TweenScale>(goCircle.transform.Find("Circle1").gameObject);
		TweenAlpha twAlpha = NGUITools.AddMissingComponent<TweenAlpha>(goCircle.transform.Find("Circle1").gameObject);

        twScale.PlayForward();
	    
        twAlpha.PlayForward();
	}
	
	void Update()
	{
	}
	
	// 뒤로가기 버튼
	public void OnBack()
	{
		if ( clickEnable == false )
			return;
		
		clickEnable = false;
		StartCoroutine( BackButtonEffect() );
	}
	
	/// <summary>
	/// Shows the pressed image for 0.3 s, waits another 0.3 s, then loads the main menu.
	/// </summary>
	private IEnumerator BackButtonEffect() {
		m_spBackButtonPressed.gameObject.SetActive ( true );
		yield return new WaitForSeconds( 0.3f );
		m_spBackButtonPressed.gameObject.SetActive ( false );
		yield return new WaitForSeconds( 0.3f );
		StartCoroutine( LoadUI( "UIMain", "Main" ) );
	}

////////////////////////////////

// 인원미션 (코퍼레이션 아님)
	public void EnableAllArea(bool enable) {
		if (enable) {
		goStageList.SetActive(true);
		} else {
			goLeague.SetActive ( false );
			goSpecialMission.SetActive ( false );
			goStageList.SetActive ( false );
			goCircle.transform.Find("Circle1").gameObject.SetActive ( false );
		}
	}	
	
	private void DestroyCircle()
	{
		goCircle.transform.Find ( "Circle1" ).gameObject.SetActive ( false );
	}
	
	//Stage Area1 문양 클릭.
	public void OnTransitionArea1To2 () {
		if ( clickEnable == false )
			return;

		clickEnable = false;
		StartCoroutine( TransitionEffect1To2() );
	}

	/// <summary>
	/// Shows the pressed compass, hides the arrows, deactivates the old area and destroys its stage
	/// children before tweening to area 2. Destroying them matters because each draw adds fresh
	/// children.
	/// </summary>
	public IEnumerator TransitionEffect1To2() {
		m_goCompasPressed_1to2.SetActive ( true );
		yield return new WaitForSeconds( 0.3f );
		m_goCompasPressed_1to2.SetActive ( false );
		yield return new WaitForSeconds( 0.3f );
		panel.transform.Find ( "TransitionArea1To2" ).gameObject.SetActive ( false );
		goStageArea1.SetActive ( false );
		foreach(Transform childTransform in goStageArea1.transform) {
			DestroyObject( childTransform.gameObject );
		}
		DestroyCircle ();
		TransitionArea2 ( tweenDuration );
		clickEnable = true;
	}
	
	//Stage Area2 문양 클릭.
	public void OnTransitionArea2To1 () {
		if ( clickEnable == false )
			return;

		clickEnable = false;
		StartCoroutine( TransitionEffect2To1() );
	}

	/// <summary>
	/// Leaving area 2 hides both of its arrows; OnEnlargeArea1End decides which arrows appear next.
	/// </summary>
	public IEnumerator TransitionEffect2To1() {
		m_goCompasPressed_2to1.SetActive ( true );
		yield return new WaitForSeconds( 0.3f );
		m_goCompasPressed_2to1.SetActive ( false );
		yield return new WaitForSeconds( 0.3f );
		panel.transform.Find ( "TransitionArea2To1" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea2To3" ).gameObject.SetActive ( false );
		goStageArea2.SetActive ( false );
		foreach(Transform childTransform in goStageArea2.transform) {
			DestroyObject( childTransform.gameObject );
		}
		DestroyCircle ();
		TransitionArea1 ( tweenDuration );
		clickEnable = true;
	}
	
	public void OnTransitionArea2To3 () {
		if ( clickEnable == false )
			return;

		clickEnable = false;
		StartCoroutine( TransitionEffect2To3() );
	}

	public IEnumerator TransitionEffect2To3() {
		m_goCompasPressed_2to3.SetActive ( true );
		yield return new WaitForSeconds( 0.3f );
		m_goCompasPressed_2to3.SetActive ( false );
		yield return new WaitForSeconds( 0.3f );
		panel.transform.Find ( "TransitionArea2To3" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea2To1" ).gameObject.SetActive ( false );
		goStageArea2.SetActive ( false );
		foreach(Transform childTransform in goStageArea2.transform) {
			DestroyObject( childTransform.gameObject );
		}
		DestroyCircle ();
		TransitionArea3 ( tweenDuration );
		clickEnable = true;
	}
	

	
	public void OnTransitionArea3To2 () {
		if ( clickEnable == false )
			return;

		clickEnable = false;
		StartCoroutine( TransitionEffect3To2() );
	}

	public IEnumerator TransitionEffect3To2() {
		m_goCompasPressed_3to2.SetActive ( true );
		yield return new WaitForSeconds( 0.3f );
		m_goCompasPressed_3to2.SetActive ( false );
		yield return new WaitForSeconds( 0.3f );
		panel.transform.Find ( "TransitionArea3To2" ).gameObject.SetActive ( false );
		goStageArea3.SetActive ( false );
		foreach(Transform childTransform in goStageArea3.transform) {
			DestroyObject( childTransform.gameObject );
		}
		DestroyCircle ();
		TransitionArea2 ( tweenDuration );
		clickEnable = true;
	}
	
	public void OnTransitionArea3To4 () {
		if ( clickEnable == false )
			return;

		clickEnable = false;
		StartCoroutine( TransitionEffect3To4() );
	}

	/// <summary>
	/// Keeps the same 0.6 s timing as the other transitions, without a pressed image.
	/// </summary>
	public IEnumerator TransitionEffect3To4() {
		yield return new WaitForSeconds( 0.3f );
		yield return new WaitForSeconds( 0.3f );
		panel.transform.Find ( "TransitionArea3To2" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea3To4" ).gameObject.SetActive ( false );
		goStageArea3.SetActive ( false );
		foreach(Transform childTransform in goStageArea3.transform) {
			DestroyObject( childTransform.gameObject );
		}
		DestroyCircle ();
		TransitionArea4 ( tweenDuration );
		clickEnable = true;
	}
		
	public void OnTransitionArea4To3 () {
		if ( clickEnable == false )
			return;

		clickEnable = false;
		StartCoroutine( TransitionEffect4To3() );
	}

	public IEnumerator TransitionEffect4To3() {
		yield return new WaitForSeconds( 0.3f );
		yield return new WaitForSeconds( 0.3f );
		panel.transform.Find ( "TransitionArea4To3" ).gameObject.SetActive ( false );
		goStageArea4.SetActive ( false );
		foreach(Transform childTransform in goStageArea4.transform) {
			DestroyObject( childTransform.gameObject );
		}
		DestroyCircle ();
		TransitionArea3 ( tweenDuration );
		clickEnable = true;
	}
	
	// Area1 맵 연출.
	public void TransitionArea1 (float twDuration = 0.5f ) {
		StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area1;
		twPos = TweenPosition.Begin ( texMap.gameObject, twDuration, new Vector3 ( 600, 360, 0 ) );
		EventDelegate.Add (twPos.onFinished, this.OnEnlargeArea1End , true);
		texMap.gameObject.SetActive ( true );
		goSpecialMission.SetActive(false);
	}
	
	// Area2 맵 연출.
	public void TransitionArea2 (float twDuration = 0.5f) {
		StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area2;
		twPos = TweenPosition.Begin ( texMap.gameObject, twDuration, new Vector3 ( 600, -360, 0 ) );
		EventDelegate.Add (twPos.onFinished, this.OnEnlargeArea2End , true);
		texMap.gameObject.SetActive ( true );
		goSpecialMission.SetActive(false);
	}
	
	// Area3 맵 연출.
	public void TransitionArea3 (float twDuration = 0.5f) {
		StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area3;
		twPos = TweenPosition.Begin ( texMap.gameObject, twDuration, new Vector3 ( -600, -360, 0 ) );
		EventDelegate.Add (twPos.onFinished, this.OnEnlargeArea3End , true);
		texMap.gameObject.SetActive ( true );
		goSpecialMission.SetActive(false);
	}
	
	// Area4 맵 연출.
	public void TransitionArea4 (float twDuration = 0.5f) {
		StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.Area4;
		twPos = TweenPosition.Begin ( texMap.gameObject, twDuration, new Vector3 ( -600, 360, 0 ) );
		EventDelegate.Add ( twPos.onFinished , this.OnEnlargeArea4End , true );
		texMap.gameObject.SetActive ( true );
		goSpecialMission.SetActive(false);
	}
	
	// 매핑되는 모든 Transition Area를 UnShow
	void UnShowAllTransitionArea() {
		panel.transform.Find ( "TransitionArea1To2" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea2To1" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea2To3" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea3To2" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea3To4" ).gameObject.SetActive ( false );
		panel.transform.Find ( "TransitionArea4To3" ).gameObject.SetActive ( false );
	}
	
	/// <summary>
	/// Draws area 1, the circle and any new-stage animation. The arrow to area 2 appears only once
	/// stage 11 or above is reachable.
	/// </summary>
	public void OnEnlargeArea1End() {
		panelEnlargeTop.SetActive ( true );
		DrawStageArea1();	// Stage 정보 그림.
		DrawCircle();	// play 가능한 스테이지 표시.
		StartCoroutine( DrawNewStageOpen() ); // 오픈된 신규 스테이지 있으면 연출.
		UnShowAllTransitionArea ();

		if ( enablePlayerMaxStageNo >= 11 ) {
			panel.transform.Find ( "TransitionArea1To2" ).gameObject.SetActive ( true );
		}
	}
	
	/// <summary>
	/// The arrow back to area 1 always appears here; the arrow to area 3 needs stage 21 or above
	/// reachable.
	/// </summary>
	public void OnEnlargeArea2End() {
		panelEnlargeTop.SetActive ( true );
		DrawStageArea2();
		DrawCircle();
		StartCoroutine( DrawNewStageOpen() ); // 오픈된 신규 스테이지 있으면 연출.
		UnShowAllTransitionArea ();
		panel.transform.Find ( "TransitionArea2To1" ).gameObject.SetActive ( true );
		
		if ( enablePlayerMaxStageNo >= 21 ) {
			panel.transform.Find ( "TransitionArea2To3" ).gameObject.SetActive ( true );
		}	
	}
	
	public void OnEnlargeArea3End() {
		panelEnlargeTop.SetActive ( true );
		DrawStageArea3();
		DrawCircle();
		EnableSpecialMission(); // 공동 미션 버튼 활성화
		StartCoroutine( DrawNewStageOpen() ); // 오픈된 신규 스테이지 있으면 연출.
		UnShowAllTransitionArea ();
		panel.transform.Find ( "TransitionArea3To2" ).gameObject.SetActive ( true );

		// The arrow to area 4 needs stage 31 or above reachable.
		if ( enablePlayerMaxStageNo >= 31 ) {
			panel.transform.Find ( "TransitionArea3To4" ).gameObject.SetActive ( true );
		}
	}
	
	public void OnEnlargeArea4End() {
		panelEnlargeTop.SetActive ( true );
		DrawStageArea4();
		DrawCircle();
		EnableSpecialMission(); // 공동 미션 버튼 활성화
		StartCoroutine( DrawNewStageOpen() ); // 오픈된 신규 스테이지 있으면 연출.
		UnShowAllTransitionArea ();
		panel.transform.Find ( "TransitionArea4To3" ).gameObject.SetActive ( true );
	}
	
	// 새로 미션이 오픈되었고, 지도가 확장되지 않는 케이스(Area3 -> 4 -> 3, Area1 -> 2 -> 1)
	public IEnumerator newNormalStageTween()
	{
		int newStageIndex = StageManager.instance.newStageNo;
		if (newStageIndex == 0)
		{
			yield break;
		}
		
		game_stage_info stageInfo = null;
		if (StageManager.instance.stage_table.GetStageTable().TryGetValue(((short)newStageIndex), out stageInfo))
		{
	
		aniNewStageNormal.onStopAnimation += OnNewNormalStageTweenEnd;
		aniNewStageNormal.stageOpenSpriteChange += StageOpenSpriteChange;
		aniNewStageNormal.transform.localPosition = new Vector3(stageAreaPos[newStageIndex].x, stageAreaPos[newStageIndex].y, 0);
		aniNewStageNormal.gameObject.SetActive(true);
		aniNewStageNormal.Play();
		}
	}

	/// <summary>
	/// Called by the animation: finds the new stage's button by name in its area (the tutorial
	/// object for numbers outside the areas) and switches it from the locked look to the unlock
	/// sprite with its label.
	/// </summary>
	public void StageOpenSpriteChange()
	{
		int newStageIndex = StageManager.instance.newStageNo;
		game_stage_info stageInfo = null;
		
		if (StageManager.instance.stage_table.GetStageTable().TryGetValue(((short)newStageIndex), out stageInfo))
		{
			GameObject goStage = null;
			
			if (IsInArea1(newStageIndex))
				goStage = this.goStageArea1;
			else if (IsInArea2(newStageIndex))
				goStage = this.goStageArea2;
			else if (IsInArea3(newStageIndex))
				goStage = this.goStageArea3;
			else if (IsInArea4(newStageIndex))
				goStage = this.goStageArea4;
			else
				goStage = tutorialObject[2];
			
			Transform goStageTransform = goStage.transform.Find(newStageIndex.ToString());

			UISprite spriteStage = goStageTransform.Find("StageIcon").GetComponent<UISprite>();
			UILabel labelStageName = goStageTransform.Find("StageName").GetComponent<UILabel>();
			
			spriteStage.spriteName = "ms_map_unlock";
			labelStageName.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The circle is drawn 0.5 s later, after newStageNo has been cleared below, because DrawCircle
	/// returns while it is non-zero. A pending area-open popup follows after 1 s and keeps input
	/// blocked until it is closed.
	/// </summary>
	public void OnNewNormalStageTweenEnd()
	{
		aniNewStageNormal.gameObject.SetActive(false);
		int newStagceIndex = StageManager.instance.newStageNo;
		
		if (newStagceIndex == 0)
		{
			return;
		}
		
		clickEnable = true;
		this.Invoke("DrawCircle", 0.5f);
		
		if ( StageManager.instance.NewAreaOpen != StageManager.MissionEnlargeState.None )
		{
			clickEnable = false;
			this.Invoke( "OpenNewAreaPopUp", 1.0f ); // 영역확장시에 차량 받는것 등을 표시하기 위해. 
		}
		StageManager.instance.newStageNo = 0;
	}
	
	//입력으로 받은 StageIndex에 추가 StageField 오픈을 처리함.
	public IEnumerator DrawNewStageOpen()
	{
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(newNormalStageTween());
	}

	public void OnPopUpLeft (int type)
	{
		clickEnable = true;
	}

	/// <summary>
	/// Right-button popup choices: stage open request, leaving for the challenge cup or clan
	/// screens (with area state reset so this screen starts fresh next time), or starting the track
	/// download. Any other type reopens input.
	/// </summary>
	public void OnPopUpRight( int type )
	{
		if( type == ( int )PopupUIManager.Type.REQUEST_STAGE_OPEN ) {
			RequestPlayerStageOpen();
		} 
		else if (type == (int)PopupUIManager.Type.GO_CHALLENGECUP)
		{
			StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.None;
			StageManager.instance.NewAreaOpen = StageManager.MissionEnlargeState.None;
			StartCoroutine (LoadUI ("UICup", "UIChallengeCup"));
		}
		else if (type == (int)PopupUIManager.Type.GO_NON_CLANNER)
		{
			StageManager.instance.MissionEnlargeStage = StageManager.MissionEnlargeState.None;
			StageManager.instance.NewAreaOpen = StageManager.MissionEnlargeState.None;
			StartCoroutine (LoadUI ("UIClan", "NonClanner"));
		}else if ( type == (int)PopupUIManager.Type.GO_ALL_TRACK_DOWNLOAD ){
			StartDownloadAllTrack();
		} else {
			clickEnable = true;
		}
	}
	
	public void OnPopOk( int type ) 
	{
		clickEnable = true;
	}

	public void RemovePopupDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey; // BackKey event remove
		popUiMgr.pushPopupCloseBtn -= OnPopUpLeft;
		popUiMgr.pushChoosePopupLeftBtn -= OnPopUpLeft;
		popUiMgr.pushChoosePopupRightBtn -= OnPopUpRight;
		popUiMgr.pushSinglePopupBtn -= OnPopOk;
	}

	private void AddPopupDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey; // BackKey event add
		popUiMgr.pushPopupCloseBtn += OnPopUpLeft;
		popUiMgr.pushChoosePopupLeftBtn += OnPopUpLeft;
		popUiMgr.pushChoosePopupRightBtn += OnPopUpRight;
		popUiMgr.pushSinglePopupBtn += OnPopOk;
	}

	// 지도의 스테이지 버튼 클릭
	public void OnStageClick( GameObject goStage )
	{
		if ( clickEnable == false )
			return;

		if ( DataManager.instance.tutorial != (int)DataManager.TUTORIAL_ENABLE.DISABLE && mIsTutorialEnableKey == false )
			return;

		int currentStageNo = StageManager.instance.player_stage_current_table.GetPropTable( GameDbDefine.GamePropPlayerStageCurrentInfo.STAGE );
		// The button object's name is the stage number set in DrawStageInfo.
		targetStageNo = int.Parse( goStage.name );

		// Tutorial stages 101 and 102 send their own tracking events before the request.
		if ( targetStageNo == 101 )
		{
			PartytrackPlugIn.SendEvent( Party.PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_START );
		}
		else if ( targetStageNo == 102 )
		{
			PartytrackPlugIn.SendEvent( Party.PartytrackData.Activity.FIRST_TUTORIAL_STAGE_B_START );
		}

		// 현재 진행중인 스테이지가 아니면 스테이지 오픈 요청
		if ( currentStageNo != targetStageNo )
		{
			clickEnable = false;
			RequestPlayerStageOpen();
			return;
		}

		clickEnable = false;
		StageManager.instance.stageNo = targetStageNo;

		int raceCount = 0;
		foreach ( KeyValuePair<short, player_stage_current_info> stageCurrentState in StageManager.instance.player_stage_current_table.GetStageCurrentTable() )
		{
			raceCount += stageCurrentState.Value.GetPropTable( GameDbDefine.GamePropPlayerStageCurrentInfo.RACE_COUNT );
		}

		if ( raceCount > 0 )
		{
			StageManager.instance.RequestStageInfo( targetStageNo, OnStageInfo );
		}
		else
		{
			RequestPlayerStageOpen();
		}
	}

	/// <summary>
	/// Sends the open request with the stage's table state only when targetStageNo is in the stage
	/// table.
	/// </summary>
	private void RequestPlayerStageOpen()
	{
		game_stage_info stageInfo = null;
		if ( StageManager.instance.stage_table.GetStageTable().TryGetValue( (short)targetStageNo, out stageInfo ) )
		{
			StageManager.instance.RequestPlayerStageOpen( targetStageNo, stageInfo.GetPropTable( GameDbDefine.GamePropGameStageUnlockInfo.STAGE_STATE ), OnStageOpen );
		}
	}

	/// <summary>
	/// On failure input is reopened and an error popup shown; on success the stage info request
	/// follows.
	/// </summary>
	public void OnStageOpen( int result )
	{
		if ( result != Common.ErrorCode.SUCCESS )
		{
			clickEnable = true;
			ShowErrorResult( result, false );
			return;
		}

		StageManager.instance.RequestStageInfo( targetStageNo, OnStageInfo );
	}

	/// <summary>
	/// On success the mission stage screen is loaded through LoadUI.
	/// </summary>
	public void OnStageInfo( int result )
	{
		if ( result != Common.ErrorCode.SUCCESS )
		{
			clickEnable = true;
			ShowErrorResult( result, false );
			return;
		}

		StartCoroutine( LoadUI( "UIMission", "MissionStage" ) );
	}
	
	public void OnOkBtn(int popupType)
	{
		
	}

	/// <summary>
	/// isBack picks the popup type that returns to the main menu; otherwise a plain error popup is
	/// used.
	/// </summary>
	public void ShowErrorResult(int resultCode, bool isBack)
	{
		string title = Localization.Localize("ERROR_POPUP_TITLE");
		string errorCode = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
		
		if (isBack)
		{
			popUiMgr.OpenSinglePopup(title, errorCode, Localization.Localize("OK"), (int)PopupUIManager.Type.ERROR_ON_BACK_TO_MAIN);
		}
		else
		{
			popUiMgr.OpenSinglePopup(title, errorCode, Localization.Localize("OK"), (int)PopupUIManager.Type.ERROR);
		}
	}

	/// <summary>
	/// Loads the main menu when input is allowed.
	/// </summary>
	public void OnLeague()
	{
		if (clickEnable == false)
			return;
		
		clickEnable = false;
		StartCoroutine(LoadUI("UIMain", "Main"));
	}

	/// <summary>
	/// Sets the game path to the mission path and clears the race mode before loading the
	/// cooperation mission screen.
	/// </summary>
	public void OnCooperationMissionClicked()
	{
		if (clickEnable == false)
			return;
		
		clickEnable = false;
		GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MISSION;
		GameManager.raceMode = GameManager.RaceMode.RACE_NONE;
		
		StartCoroutine(LoadUI("UICorpMission", "CorpMission"));
	}

	public void OnSpecialMissionClicked()
	{
		if (clickEnable == false)
			return;
		
		clickEnable = false;
		
		StartCoroutine( SpecialMissionButtonEffect() );	
	}
	
	/// <summary>
	/// Shows the pressed image for 0.2 s, then loads the special mission screen.
	/// </summary>
	private IEnumerator SpecialMissionButtonEffect() {
		m_spSpecialMissionButtonPressed.gameObject.SetActive ( true );
		yield return new WaitForSeconds( 0.2f );
		m_spSpecialMissionButtonPressed.gameObject.SetActive ( false );
		StartCoroutine ( LoadUI ( "UIMission", "UISpecialMissionMain" ) );
	}
	
	/// <summary>
	/// Every screen change goes through here: popup and back-key handlers are removed first so this
	/// object stops reacting, and map particles are turned off before the menu manager swaps
	/// screens.
	/// </summary>
	private IEnumerator LoadUI(string bundleName, string assetName) {
		RemovePopupDelegate();
		disableAllParticle();
		yield return StartCoroutine (LoadMenuManager.instance.LoadUI (bundleName, assetName, this.gameObject, atlasMission));
	}

	public void OnClick(GameObject goButton)
	{	
		string objectName = goButton.name;
	}
	
	// 혹시 모르니 missionMap에 있는 모든 particle disable
	private void disableAllParticle () {
		ParticleSystem[] particleSystem1 = goStageArea1.GetComponentsInChildren <ParticleSystem>();
		ParticleSystem[] particleSystem2 = goStageArea2.GetComponentsInChildren <ParticleSystem>();
		ParticleSystem[] particleSystem3 = goStageArea3.GetComponentsInChildren <ParticleSystem>();
		ParticleSystem[] particleSystem4 = goStageArea4.GetComponentsInChildren <ParticleSystem>();
		
		foreach ( ParticleSystem system in particleSystem1 )
		{
			system.gameObject.SetActive (false);
		}
		foreach ( ParticleSystem system in particleSystem2 )
		{
			system.gameObject.SetActive (false);
		}
		foreach ( ParticleSystem system in particleSystem3 )
		{
			system.gameObject.SetActive (false);
		}
		foreach ( ParticleSystem system in particleSystem4 )
		{
			system.gameObject.SetActive (false);
		}
		
	}
}
