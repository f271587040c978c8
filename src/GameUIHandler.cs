/*
 * Runs the in-race HUD, the pause and option menus, the screen-recording buttons and the post-race
 * result flow. Awake reads the shared race data and works out the steering wheel's starting angle.
 * InitialiseUI caches the input, countdown and minimap helper scripts, and most HUD forwarding
 * methods depend on them. RaceFinished starts two chained coroutines that wait, tear the HUD down
 * and then show either the mission ranking panel or the result scene. RequestRaceResult sends the
 * race record for the current mode and fills the matching result panel from the answer. Failed
 * answers go through ShowRaceErrorResult, whose popup callbacks either leave the race or retry the
 * request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using WrtSoundEffect;
using Party;

/// <summary>
/// Sits on the HUD root object. It reads and writes the GameSettings singleton for view, control,
/// sensitivity and sound options, and it reads the shared RaceData for every request it builds
/// after the race.
/// </summary>
public class GameUIHandler : MonoBehaviour
{
	/*************************/
	/***** Pulic members *****/
	/*************************/
	[SerializeField]
	public GameObject ui_display_Flags;
	/// <summary>
	/// Holds the steering, nitro and brake widgets. InitialiseUI takes its UIUserInputs script, and
	/// HUDKill destroys the object once the race is over.
	/// </summary>
	[SerializeField]
	public GameObject ui_object_Inputs;
	[SerializeField]
	public GameObject goSliderPanel;
	[SerializeField]
	public GameObject ui_object_RaceCountdown;
	[SerializeField]
	public GameObject ui_object_MiniMap;
	
	/**************************/
	/***** Private members ****/
	/**************************/
	
	private float							controlWheelAngle = 0.0f;
	/// <summary>
	/// Set to this transform in Awake. Its x and y scale are forced to zoomFactor, which Awake sets
	/// to 1, so the HUD keeps its authored size unless that value changes.
	/// </summary>
	private Transform						ui_Root = null;
	
	// UI Scripts
	private UIRaceCountdownHandler		script_uiRaceCountdownHandler = null;
	/// <summary>
	/// Stays null until InitialiseUI runs. UpdateControlsUI, SetFlip, SetControlScheme and the
	/// nitro helpers all forward to it.
	/// </summary>
	private UIUserInputs				script_uiInputHandler = null;
	/// <summary>
	/// Taken from this same GameObject in Awake. While the game is paused, Update calls
	/// InitSteerIndex on it every frame if it is enabled. HUDKill disables it when the race ends.
	/// </summary>
	private CarControllerUserInput		carControllerUserInput = null;
	/// <summary>
	/// True between OnOptionOpen and OnOptionClose. Update reads it so that Escape pressed while
	/// paused closes the option screen first instead of resuming the race.
	/// </summary>
	public bool							isOptionOpen = false;
	private UIMiniMapHandler			script_uiMiniMapHandler = null;	
	
	// Cosmetic
	public GameObject					ui_object_LapCounter = null;
	private float						zoomFactor = 1.0f;
	private BaseGameLogic				baseGameLogic = null;
	
	// Pause
	public GameObject					goPause = null;
	public GameObject					goOption = null;
	
	// Crew
	public GameObject					goMessageWindow = null;
	public Transform					trTeamSkill = null;
	
	// Hud
	public Camera						hudCamera = null;
	
	// Race standing
	private int 						playersFinishedLastUpdate = 0;
	/// <summary>
	/// One-based finishing place, stored by UpdateRacePosition from the zero-based index it
	/// receives. The server requests send it as the result position, and the cup, league and
	/// mission panels display it.
	/// </summary>
	private int 						racePosition = 0;
	
	// Race info
	public UILabel						labelRaceTime = null;
	public UILabel						TotalPos = null;
	public UILabel						CurrentPos = null;

	public GameObject					CurrentSpeed = null;
	public UISlider						sliderNitro = null;
	public UILabel						remainTimeText = null;
	public UILabel 						labelNitroVol = null;
	public UILabel						labelSpeed3 = null;

	private UILabel						messageText = null;
	public GameObject					Message = null;

	public UISlider						sliderSensitivity = null;
	private GameObject					resultGO = null;
	
	// Popup
	private PopupUIManager 				popupUIManager = null;
	
	// Results
	private int							totalLap = 0;
	/// <summary>
	/// Set by HUDRaceFinish and cleared by InitialiseUI. While it is true, Update stops the race
	/// timer and polls finish counts, OnPause and OnApplicationPause do nothing, and ShowMessage
	/// drops new messages.
	/// </summary>
	private bool						raceIsFinished = false;
	
	// GameMode
	private RaceMode raceMode = RaceMode.Normal;
	
	/// <summary>
	/// The shared race record from RaceManager, read in Awake. Index 0 of raceTime holds the
	/// player's race time in seconds, and every result request reads its time from there.
	/// </summary>
	private RaceData					raceData = null;
	
	// Limited Item Info
	private tellalix.protocol.game_limited_item_info	limitedItemInfo = null;
	/// <summary>
	/// Together with limitedItemInfo, set by the cup, expert cup, mission and special mission
	/// answers when the answer table holds the selected-item key, and set to null when it does not.
	/// The cup, league and mission result panels receive both values.
	/// </summary>
	private tellalix.protocol.game_item_info			limitedItemDetailInfo = null;

	public UIPanel						panelTutorial = null;
	public GameObject[]					tutorialStep = null;
	
	/***********************(Start) Mission Rank ***********************/
	[SerializeField]
	public GameObject goMissionRank = null;
	[SerializeField]
	public GameObject goMissionRankList = null;
	/***********************(End) Mission Rank ***********************/
	
	/***********************(Start) Option ***********************/
	public UISlider						bgmSlider = null;
	public UISlider						soundSlider = null;
	
	public UIToggle						toggleTop = null;
	public UIToggle						toggleBehind = null;
	public UIToggle						toggleFlip = null;
	public UIToggle						toggleMPH = null;
	public UIToggle						toggleSound = null;

	public Transform					trControlNext = null;
	public Transform					trControlPre = null;
	public Transform					trToggleBgmMute = null;
	public Transform					trToggleSoundMute = null;
	public Transform					trControls = null;
	public Transform					trSound = null;
	public Transform					trQuality = null;
	
	public UIToggle						toggleControl = null;

	public UIToggle						toggleQuality = null;
	public UIToggle						toggleEngineSound = null;
	public UIToggle						toggleParticle = null;
	public UIToggle						toggleShadow = null;

	public Transform					trTopWheelControl = null;
	public Transform					trTopArrowControl = null;
	public Transform					trTopSliderControl = null;
	public Transform					trControlMode = null;
		
	/***********************(End) Option ***********************/
		
	/***********************(Start) Tuning ***********************/
	public UITexture					m_txViewTopSample = null;
	public UITexture					m_txViewBackSample = null;
	
	public GameObject					m_goTestValue = null;
	
	public UIInput						maxTorque = null;
	public UIInput						carBalance = null;
	public UIInput						behindWheelSensitivityMax = null;
	public UIInput						behindWheelSensitivityMin = null;
	public UIInput						WheelIndex = null;
	public UIInput						angDrag = null;
	public UIInput						fieldOfView = null;
	/***********************(End) Tuning ***********************/
	
	/********************************** Rec (Start) *************************/
	public UILabel labelRecTime = null;
	public Transform trStartRecording = null;
	public Transform trStopRecording = null;
	/// <summary>
	/// RealTime stamp taken when recording starts. Zero means no recording is running, and Update
	/// uses that to skip refreshing the recording timer label.
	/// </summary>
	private float recordingStartTime = 0f;
	/// <summary>
	/// Filled in Awake with the car name, the car level and the player nickname. It is attached as
	/// metadata every time a recording starts.
	/// </summary>
	private Dictionary<string, object> evpMeta = new Dictionary<string, object>();
	/********************************** Rec (End) *************************/	

	private int[] currentCarToRank = null;

	/// <summary>
	/// Unity calls this with true when the app goes to the background. The race is paused then, but
	/// only once BaseGameLogic allows pausing and while the race has not finished. A call with
	/// false does nothing here.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if(!raceIsFinished && BaseGameLogic.pauseReady && paused)
		{
			GlobalEventController.PauseGame(true);
		}
	}
	
	void Awake()
	{
		// The pause and option screens and the quality tab start hidden. PauseUI, OnOptionOpen and
		// OnOptionClose switch the first two later on.
		goPause.SetActive(false);
		goOption.SetActive(false);
		toggleQuality.gameObject.SetActive(false);

		// Finds the game logic by object name. The pause, tutorial, finish and result paths all
		// call into it, so the scene must contain an object named GameLogic.
		baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
		
		carControllerUserInput = GetComponent<CarControllerUserInput>();
		
		zoomFactor = 1.0f;
		
		ui_Root = transform;
			
		Vector3 scale = ui_Root.localScale;
		scale.x = zoomFactor;
		scale.y = zoomFactor;
		
		ui_Root.localScale = scale;

		raceData = RaceManager.instance.raceData;
		// Works out how far the first spawn point's heading is turned from the main camera's
		// original yaw, including the spawn's parent and grandparent rotations and a 90 degree
		// offset. The result is then negated. Example: camera yaw 0, spawn 180 and parents 0 give
		// 0 - 270 = -270, which is negated to 270.
		if(raceData.isReverseTrack)
		{
			Transform trSpawn = GameObject.Find("RaceSpawn_Reverse1").transform;
			controlWheelAngle = baseGameLogic.orgMainCameraLocalEulerAngle.y - (trSpawn.localEulerAngles.y + 90) - 
				trSpawn.parent.localEulerAngles.y - trSpawn.parent.parent.localEulerAngles.y;
		}
		else
		{ 
			Transform trSpawn = GameObject.Find("RaceSpawn1").transform;
			controlWheelAngle = baseGameLogic.orgMainCameraLocalEulerAngle.y - (trSpawn.localEulerAngles.y + 90) -
				trSpawn.parent.localEulerAngles.y - trSpawn.parent.parent.localEulerAngles.y;
		}
		controlWheelAngle *= -1;

		// The message label is hidden until ShowMessage first turns it on, and HideMessage turns
		// it off again.
		messageText = Message.GetComponent<UILabel>();
		messageText.gameObject.SetActive(false);
		
		// Wraps the angle into the range -180 to 180, so the 270 from the example becomes -90.
		// Start passes angle / -180 to the steering display, so -90 gives a steering position of
		// 0.5.
		if(controlWheelAngle>180)
		{
			controlWheelAngle -= 360;
		}
		else if(controlWheelAngle<-180)
		{
			controlWheelAngle += 360;
		}
		
		// In the behind view the wheel always starts straight, whatever the spawn heading.
		if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
		{
			controlWheelAngle = 0;
		}
	
		//#############  Nitro  ############## 
		sliderNitro.transform.localScale = new Vector3(sliderNitro.transform.parent.parent.localScale.x, 1, 1);
		
		trStopRecording.gameObject.SetActive(false);

		string trackname = GarageDataManager.GetTrackName((short)raceData.trackNo, raceData.isReverseTrack ? (short)2 : (short)1, raceData.weather, raceData.obstacles);
		string carName = Localization.Localize(GarageDataManager.GetCarName((short)raceData.carNo));
		
		// Metadata keys are added once here, so Awake must run only once per instance;
		// Dictionary.Add throws on a duplicate key.
		evpMeta.Add("carname", carName);
		evpMeta.Add("carlevel", raceData.carLv);
		evpMeta.Add("username", DataManager.instance.playerNickName);

		// The start button is hidden when the platform cannot record or when recording is switched
		// off in the bundle data. ReadyForRecording checks the same flag before it shows the
		// button again.
		if(!Everyplay.IsRecordingSupported())
			trStartRecording.gameObject.SetActive(false);

		if(!BundleData.recordEnable)
			trStartRecording.gameObject.SetActive(false);
		
		// These three static recording events are removed in OnDestroy with the same handlers, so
		// the recording library does not call back into a destroyed HUD.
		Everyplay.RecordingStarted += RecordingStarted;
		Everyplay.RecordingStopped += RecordingStopped;
		Everyplay.ReadyForRecording += ReadyForRecording;
	}

	void OnDestroy()
	{
		Everyplay.RecordingStarted -= RecordingStarted;
		Everyplay.RecordingStopped -= RecordingStopped;
		Everyplay.ReadyForRecording -= ReadyForRecording;
	}

	/// <summary>
	/// StartRecording and StopRecording only make the request. The button swap and the timer happen
	/// in the RecordingStarted and RecordingStopped callbacks.
	/// </summary>
	public void StartRecording()
	{
		Everyplay.StartRecording();	
	}

	public void StopRecording()
	{
		Everyplay.StopRecording();
	}

	/// <summary>
	/// Stamps the start time for the Update timer label, shows Stop instead of Start, and attaches
	/// the car and player metadata to the recording.
	/// </summary>
	private void RecordingStarted ()
	{
		recordingStartTime = RealTime.time;
		trStopRecording.gameObject.SetActive(true);
		trStartRecording.gameObject.SetActive(false);
		Everyplay.SetMetadata(evpMeta);
	}

	/// <summary>
	/// Resetting the stamp to 0 stops Update from refreshing the timer label, and the buttons swap
	/// back.
	/// </summary>
	private void RecordingStopped ()
	{
		recordingStartTime = 0f;
		trStartRecording.gameObject.SetActive(true);
		trStopRecording.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Called when the recording library reports whether it can record. The Start button follows
	/// that report unless recording is switched off in the bundle data.
	/// </summary>
	private void ReadyForRecording( bool enabled )
	{
		if(!BundleData.recordEnable)
			return;
		
		trStartRecording.gameObject.SetActive( enabled );
	}
	
	/// <summary>
	/// Adds the tutorial layer to the HUD camera's event mask so the tutorial widgets receive
	/// touches. It then shows the tutorial panel with only the first of its three steps.
	/// </summary>
	public void OpenTutorial1()
	{
		UICamera cam = hudCamera.GetComponent<UICamera>();
		cam.eventReceiverMask += 1 << ( LayerMask.NameToLayer("TUTORIAL") & 31);
		
		NGUITools.SetActive(panelTutorial.gameObject, true);
		NGUITools.SetActive(tutorialStep[0], true);
		NGUITools.SetActive(tutorialStep[1], false);
		NGUITools.SetActive(tutorialStep[2], false);
	}

	/// <summary>
	/// The three tutorial steps are shown one at a time. TutorialNext1 moves to the second step and
	/// TutorialNext2 to the third, and each first sends its own tracking event.
	/// </summary>
	public void TutorialNext1()
	{
		PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_PUSH_TOUCH);
		
		NGUITools.SetActive(tutorialStep[0], false);
		NGUITools.SetActive(tutorialStep[1], true);
		NGUITools.SetActive(tutorialStep[2], false);
	}

	public void TutorialNext2()
	{
		PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_PUSH_HANDLE);

		NGUITools.SetActive(tutorialStep[0], false);
		NGUITools.SetActive(tutorialStep[1], false);
		NGUITools.SetActive(tutorialStep[2], true);
	}

	/// <summary>
	/// Closing the tutorial is what starts the race countdown on this path, so the countdown waits
	/// until the player finishes the last step.
	/// </summary>
	public void TutorialComplete()
	{
		PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_PUSH_COMMENT);

		NGUITools.SetActive(panelTutorial.gameObject, false);
		baseGameLogic.StartRaceCountDown();
	}

	public void ActiveMessaeWindow(bool active)
	{
		goMessageWindow.SetActive(active);
	}

	/// <summary>
	/// Sets the steering display to the starting wheel angle worked out in Awake, scaled so that
	/// -180..180 degrees maps to 1..-1.
	/// </summary>
	void Start()
	{
		UpdateControlsUI(controlWheelAngle/-180, false, false);
	}
	
	/// <summary>
	/// 노바 설정 값 변경 후 게임 음악과 효과음 소리가 한꺼번에 나타나는 문제로 콜백 등록 코드를 별도의 장소로 빼서 음악과 효과음 볼륨 변경 시 이벤트가 숨겨진 UI 이벤트까지 발생시키는 버그 검출 위치를 변경 함.
	/// </summary>
	bool needAddCallBack = false;
	/// <summary>
	/// Counts Update frames down after OnSoundTab sets needAddCallBack. The volume slider listeners
	/// are attached only when the count reaches zero.
	/// </summary>
	int waitFrame = 10;
	Color orange = new Color(1.0f, 0.7372549f, 0f);
	
	// Update is called once per frame
	void Update ()
	{
		// Slider listeners are attached late so that the values OnSoundTab writes into bgmSlider
		// and soundSlider do not fire OnBGMVolumeChange or OnSoundVolumeChange. The flag is
		// cleared once the listeners are attached.
		if( needAddCallBack )
		{
			waitFrame--;
			if( waitFrame <= 0 )
			{
				EventDelegate.Add(bgmSlider.onChange, OnBGMVolumeChange);		
				EventDelegate.Add(soundSlider.onChange, OnSoundVolumeChange);
				needAddCallBack = false;	
			}
		}
		
		// Escape pauses a running race once pausing is allowed. The return stops the paused branch
		// below from reading the same key press and resuming at once.
		if (Input.GetKeyDown(KeyCode.Escape) && !GlobalEventController.isGamePaused && BaseGameLogic.pauseReady)
		{
			GlobalEventController.PauseGame(true);
			baseGameLogic.pauseStartSound();
			return;
		}

		// A non-zero start stamp means a recording began. The label shows the elapsed real time
		// only while the library still reports that it is recording.
		if(recordingStartTime > 0f)
		{
			if(Everyplay.IsRecording())
			{
				labelRecTime.text = Utils.ReturnRecTimeFloatAsFormattedString(RealTime.time - recordingStartTime);
			}
		}
		
		// While paused, Escape first closes the option screen if it is open; otherwise it restores
		// the start sound volume and resumes the race.
		if(GlobalEventController.isGamePaused)
		{
			if (Input.GetKeyDown(KeyCode.Escape) && BaseGameLogic.pauseReady)
			{
				if(isOptionOpen)
				{
					OnOptionClose();				
				} else {
					baseGameLogic.ChangeStartSoundVolume();
					GlobalEventController.PauseGame(false);
				}
				return;
			}
			
			// Steering input is reset every paused frame, so the car does not keep the last
			// steering index when play resumes.
			if(carControllerUserInput != null && carControllerUserInput.enabled)
				carControllerUserInput.InitSteerIndex();			
			
		} else {
		
			// After the finish, Update only counts finishers. Before the finish, the race clock is
			// shown once the race has a start time.
			if(raceIsFinished)
			{
				UpdateResultsList();
				
			} else {
								
				// A start time of 0 means the countdown has not finished. The label shows
				// Time.time minus that start, so a start of 12.0 at Time.time 95.5 shows 83.5
				// seconds, formatted by the helper.
				if(baseGameLogic.raceStartTime._PlainValue > 0)
				{
					labelRaceTime.text = Utils.ReturnTimeFloatAsFormattedString(Time.time-baseGameLogic.raceStartTime._PlainValue);
				}
			}
		}
	}

	/// <summary>
	/// Counts the cars whose finishedPosition is above -1, scanning the first numOfPlayer entries,
	/// and stores the count only when it differs from the previous frame's count.
	/// </summary>
	void UpdateResultsList()
	{
		int playersFinished = 0;
		
		for(int i=0; i<raceData.numOfPlayer; i++)
		{
			if(raceData.finishedPosition[i] > -1)
			{
				playersFinished++; 
			}
		}
		
		if(playersFinished == playersFinishedLastUpdate)
			return;
		
		playersFinishedLastUpdate = playersFinished;
	}
	
	/// <summary>
	/// Must run before the forwarding methods that use the cached helper scripts. It also clears
	/// raceIsFinished and copies the race mode that RequestRaceResult, SetRank and
	/// ShowMissionRaceResult branch on.
	/// </summary>
	public void InitialiseUI()
	{ 
		ui_display_Flags.SetActive(false);
		
		script_uiRaceCountdownHandler = ui_object_RaceCountdown.GetComponent<UIRaceCountdownHandler>();
		script_uiInputHandler = ui_object_Inputs.GetComponent<UIUserInputs>();
		script_uiMiniMapHandler = ui_object_MiniMap.GetComponent<UIMiniMapHandler>();
		
		raceIsFinished = false;
		
		script_uiInputHandler.Initialise();
		
		raceMode = raceData.raceMode;
		
		ApplyGameMode();
	}
	
	/// <summary>
	/// The Normal, Boss and Elimination modes switch the remaining-time label to the default font.
	/// Other modes keep the font set on the label.
	/// </summary>
	void ApplyGameMode()
	{
		if(raceMode == RaceMode.Normal || raceMode == RaceMode.Boss || raceMode == RaceMode.Elimination)	
		{
			remainTimeText.trueTypeFont = GameSettings.instance.defaultFont;
			return;
		}
	}
	
	/// <summary>
	/// Before showing the pause screen, the sensitivity slider is loaded from the setting for the
	/// current view and control mode. Control modes other than WHEEL and ARROW leave the slider
	/// unchanged.
	/// </summary>
	public void PauseUI()
	{
		if(GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity; 	
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity;				
			}
		}
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity; 
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity; 
			}
		}
		
		// In a two-device race the other players are told this player paused. UnpauseUI sends the
		// matching false.
		if(GameManager.isPlayBlueToothRace)
		{
			NetworkGameManager.instance._networkView.RPC("OnPause", RPCMode.Others, true);
		}

		goPause.SetActive(true);
		// Sound players that are active at this moment get the current effect volume again.
		UISoundEffectPlayer[] soundEffects = NGUITools.FindActive<UISoundEffectPlayer>();
		foreach( UISoundEffectPlayer sound in soundEffects )
			sound.ChangeVolume( GameSettings.instance.GetSoundPlayVol() );

		// During the tutorial both Retry and Race End are greyed out and their colliders turned
		// off. In a two-device race and in clan attack only Retry is blocked. These checks are
		// exclusive, so the first match wins.
		if(DataManager.instance.tutorial != 0)
		{
			UIButton btnRetry = goPause.transform.Find("Retry/Sprite").GetComponent<UIButton>();
			UIButton btnRaceEnd = goPause.transform.Find("RaceEnd/Sprite").GetComponent<UIButton>();
			UILabel lblRetry = goPause.transform.Find("Retry/Sprite/Label").GetComponent<UILabel>();
			UILabel lblRaceEnd = goPause.transform.Find("RaceEnd/Sprite/Label").GetComponent<UILabel>();
			
			btnRetry.collider.enabled = false;
			btnRaceEnd.collider.enabled = false;
			lblRetry.color = Color.gray;
			lblRaceEnd.color = Color.gray;
		}
		else if(GameManager.isPlayBlueToothRace)
		{
			UIButton btnRetry = goPause.transform.Find("Retry/Sprite").GetComponent<UIButton>();
			UILabel lblRetry = goPause.transform.Find("Retry/Sprite/Label").GetComponent<UILabel>();
			
			btnRetry.collider.enabled = false;
			lblRetry.color = Color.gray;
		}
		else if(raceData.raceMode == RaceMode.ClanAttack)
		{
			goPause.transform.Find("Retry/Sprite/Label").GetComponent<UILabel>().color = Color.gray;
			goPause.transform.Find("Retry/Sprite").GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public void UnpauseUI()
	{
		goPause.SetActive(false);
		
		if(GameManager.isPlayBlueToothRace)
		{
			NetworkGameManager.instance._networkView.RPC("OnPause", RPCMode.Others, false);
		}
	}
	
	public void SetControlScheme()
	{
		script_uiInputHandler.SetControlScheme();
	}
	
	public void UpdateControlsUI(float steeringPosition, bool nitroDown, bool breakDown)
	{
		script_uiInputHandler.UpdateControls(steeringPosition, nitroDown, breakDown); 
	}
	
	public void SetFlip(bool flip)
	{
		script_uiInputHandler.SetFlip(flip);
	}
	
	/// <summary>
	/// Receives a zero-based place: 0 is stored and shown as 1st. SetRank ignores places outside 1
	/// to 8.
	/// </summary>
	public void UpdateRacePosition(int racePos)
	{
		racePosition = racePos + 1;
		SetRank (racePos + 1);
	}
	
	/// <summary>
	/// The lap label starts at the first lap, for example "1/3" for a three-lap race. LapComplete
	/// later rewrites it with the same total.
	/// </summary>
	public void InitialiseLapCounter(int totalLaps)
	{
		totalLap = totalLaps;
		ui_object_LapCounter.GetComponent<UILabel>().text = "1/" + totalLap;
	}
	
	public bool LapComplete(int updateLap)
	{
		ui_object_LapCounter.GetComponent<UILabel>().text = updateLap + "/" + totalLap;
		
		bool raceComplete = false;
		
		return raceComplete;
	}
	
	/// <summary>
	/// Turns off the ambience sound if it exists, keeps the car-to-rank mapping for the mission
	/// ranking panel, switches the HUD to its finished state and starts the timed finish sequence.
	/// </summary>
	public void RaceFinished(int[] currentCarToRank)
	{
		GameObject goAmbience = GameObject.Find("Audio_Ambience");
		if(goAmbience != null)
			goAmbience.SetActive(false);

		this.currentCarToRank = currentCarToRank;

		HUDRaceFinish();

		StartCoroutine(RaceFinishHandler());
	}

	/// <summary>
	/// Sends this player's time in milliseconds to the other devices. It then polls every 0.1 s
	/// until the number of received finish records equals the number of received start times.
	/// Example: two rivals started and one record arrived, so it keeps waiting.
	/// </summary>
	IEnumerator WaitOtherPlayer()
	{
		NetworkViewID myNvid = NetworkGameManager.instance.myCarNVID;
		float myRaceRecord = raceData.raceTime[0]._PlainValue * 1000;
		NetworkGameManager.instance._networkView.RPC("OnRaceFinished", RPCMode.Others, myNvid, myRaceRecord);
		
		int numOfOtherPlayer = NetworkGameManager.instance.otherRaceStartTimes.Count;
		int numOfFinishedOtherPlayer = NetworkGameManager.instance.otherRaceRecords.Count;
		
		
		while(numOfOtherPlayer != numOfFinishedOtherPlayer)
		{
			yield return new WaitForSeconds(0.1f);
			numOfOtherPlayer = NetworkGameManager.instance.otherRaceStartTimes.Count;
			numOfFinishedOtherPlayer = NetworkGameManager.instance.otherRaceRecords.Count;
		}
	}
	
	/// <summary>
	/// In a two-device race the sequence waits for every other player first. After one more second
	/// the finish flags are hidden and the game logic is told the post-race countdown is over.
	/// </summary>
	IEnumerator RaceFinishHandler()
	{
		if(GameManager.isPlayBlueToothRace)
		{
			yield return StartCoroutine(WaitOtherPlayer());
		}
		
		yield return new WaitForSeconds(1f);

		if(ui_display_Flags != null)
			ui_display_Flags.SetActive(false);
		
		baseGameLogic.postRaceCountdownFinished = true;
		
		StartCoroutine(RaceFinishHandler2());
	}
	
	/// <summary>
	/// After one more second the HUD is torn down and the back key is re-enabled. Mission and
	/// special mission races then show the ranking panel, whose Next button requests the result;
	/// other modes request the result at once.
	/// </summary>
	IEnumerator RaceFinishHandler2()
	{
		yield return new WaitForSeconds(1f);
		HUDKill();

		BackKeyEventHandler.isEnableBackKey = true;
		
		if(GameManager.isPlayMission || GameManager.isPlaySpecialMission)
		{
			ShowMissionRankInfo();
		}
		else
		{
			RequestRaceResult();
		}
	}
	
	/// <summary>
	/// The back key does the same as pressing Next on the mission ranking panel.
	/// ShowMissionRankNextButton registers this handler, and the Next handler removes it.
	/// </summary>
	private void OnBackKey()
	{
		OnMissionRankNextButtonClicked();
	}
	
	/// <summary>
	/// Fills up to six ranking slots, which are children named "1" to "6". Each car in raceCarData
	/// goes into the slot for its finishing rank. Slots past the number of cars are blanked and
	/// left visible.
	/// </summary>
	private void ShowMissionRankInfo()
	{
		RaceCarData[] rcd = RaceManager.instance.raceData.raceCarData;
		
		for(int i = 0; i < 6; i++)
		{
			if (i < rcd.Length)
			{
				// currentCarToRank maps a car index to its zero-based rank, so car 2 finishing
				// first fills slot "1".
				GameObject goMissionRankItem = goMissionRankList.transform.Find((currentCarToRank[i] + 1).ToString()).gameObject;
				GameObject goCarInfo = goMissionRankItem.transform.Find("CarInfo").gameObject;
				
				UILabel rankLabel = goMissionRankItem.transform.Find("Label_rank").gameObject.GetComponent<UILabel>();
				UILabel rankLabelTH = rankLabel.transform.Find("Label_th").gameObject.GetComponent<UILabel>();
				UILabel playerName = goMissionRankItem.transform.Find("Label_name").gameObject.GetComponent<UILabel>();
				UISprite spriteNameOff = goMissionRankItem.transform.Find("Sprite_name").gameObject.GetComponent<UISprite>();
				UISprite spriteNameOn = goMissionRankItem.transform.Find("Sprite_name_on").gameObject.GetComponent<UISprite>();
				UILabel carLevel = goCarInfo.transform.Find("Label_car_lv").gameObject.GetComponent<UILabel>();
				UISprite grade = goCarInfo.transform.Find("Sprite_grade").gameObject.GetComponent<UISprite>();
				UITexture txCarIcon = goCarInfo.transform.Find("Texture_carIcon").gameObject.GetComponent<UITexture>();
								
				playerName.text = rcd[i].userName;
				carLevel.text = rcd[i].carLv.ToString();
								
				// Entry 0, the index whose time is sent as the player's record elsewhere, gets the
				// highlighted name sprite. Every other entry gets the plain one.
				if(i == 0)
				{
					spriteNameOff.gameObject.SetActive(false);
					spriteNameOn.gameObject.SetActive(true);
				}
				else
				{
					spriteNameOff.gameObject.SetActive(true);
					spriteNameOn.gameObject.SetActive(false);
				}
				
				// The icon loads asynchronously. carData, goMissionRankItem and txCarIcon are
				// declared inside the loop, so each callback writes to its own slot and not to the
				// one from the last iteration.
				RaceCarData carData = rcd[i];
				StartCoroutine
				(
					AssetBundleManager.instance.LoadTexture
					("PartsCar", "parts_car_"+rcd[i].carNo.ToString(), (texture)=>
					{
						goMissionRankItem.GetComponent<CarDetailInfoScrollItemTrigger>().carLv = (short)carData.carLv;
						goMissionRankItem.GetComponent<CarDetailInfoScrollItemTrigger>().carNo = (short)carData.carNo;
						txCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
						txCarIcon.mainTexture = texture;
						txCarIcon.gameObject.SetActive(true);
					})
				);
				
				// The car class is carNo / 1000 with integer division, and the grade sprite uses
				// one less than that. Example: car 3012 gives class 3 and sprite
				// "cup_list_car_c2".
				int carClass = (rcd[i].carNo/1000);
				grade.spriteName = "cup_list_car_c" + (carClass-1);
				
				goMissionRankItem.SetActive(true);
			}
			else
			{
				// Slots with no car are found by position, with their text cleared, the icon and
				// grade hidden, and the plain name sprite shown.
				GameObject goMissionRankItem = goMissionRankList.transform.Find((i + 1).ToString()).gameObject;
				GameObject goCarInfo = goMissionRankItem.transform.Find("CarInfo").gameObject;
				
				UILabel rankLabel = goMissionRankItem.transform.Find("Label_rank").gameObject.GetComponent<UILabel>();
				UILabel rankLabelTH = rankLabel.transform.Find("Label_th").gameObject.GetComponent<UILabel>();
				UILabel playerName = goMissionRankItem.transform.Find("Label_name").gameObject.GetComponent<UILabel>();
				UISprite spriteNameOff = goMissionRankItem.transform.Find("Sprite_name").gameObject.GetComponent<UISprite>();
				UISprite spriteNameOn = goMissionRankItem.transform.Find("Sprite_name_on").gameObject.GetComponent<UISprite>();
				UILabel carLevel = goCarInfo.transform.Find("Label_car_lv").gameObject.GetComponent<UILabel>();
				UISprite grade = goCarInfo.transform.Find("Sprite_grade").gameObject.GetComponent<UISprite>();
				UITexture txCarIcon = goCarInfo.transform.Find("Texture_carIcon").gameObject.GetComponent<UITexture>();
								
				rankLabel.text = string.Empty;
				rankLabelTH.text = string.Empty;
				playerName.text = string.Empty;
				carLevel.text = string.Empty;

				spriteNameOff.gameObject.SetActive(true);
				spriteNameOn.gameObject.SetActive(false);
				
				txCarIcon.gameObject.SetActive(false);
				grade.gameObject.SetActive(false);
				
				goMissionRankItem.SetActive(true);
			}
		}
		
		goMissionRank.SetActive(true);
	}
	
	/// <summary>
	/// Shows Next on the ranking panel and routes the back key to it. The Next handler removes the
	/// back-key handler again.
	/// </summary>
	public void ShowMissionRankNextButton()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;		
		goMissionRank.transform.Find("NextButton").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Removes the back-key handler, stops the game logic's fixed update, requests the result and
	/// hides the ranking panel.
	/// </summary>
	public void OnMissionRankNextButtonClicked()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
		baseGameLogic.StopFixedUpdate();
		RequestRaceResult();
		goMissionRank.SetActive(false);
	}
	
	/// <summary>
	/// Sets the named layer on a transform and on all of its descendants, depth first.
	/// </summary>
	private void ChangeLayersRecursively(Transform trans, string name)
	{
		trans.gameObject.layer = LayerMask.NameToLayer(name);
		foreach (Transform child in trans)
		{
			ChangeLayersRecursively(child, name);
		}
	}
	
	/// <summary>
	/// In test-bed launches the result step is skipped entirely. Otherwise the screen is disabled
	/// while the request is in flight, and each answer callback enables it again.
	/// </summary>
	public void RequestRaceResult()
	{
		if(GameSettings.instance.testBedLaunched)
		{
			TransitionManager.instance.TransitionRaceToInitial();
			return;
		}
		RequestErrorHandler.instance.SetDisableScreen(true);

		// The result scene is built only on the first call. It is placed at x = -500, and the
		// popup panel is added under its camera. Retries reuse it along with the popupUIManager
		// taken from that panel.
		if(resultGO == null)
		{
			resultGO = Instantiate(Resources.Load("Race/RaceResult"), new Vector3(-500,0,0), Quaternion.identity) as GameObject;
			
			GameObject go = Resources.Load("Popup/Panel-Popup", typeof(GameObject)) as GameObject;
			GameObject child = NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera").gameObject, go);
			child.name = "Panel-Popup";
			// The popup panel is moved to the RaceResult layer, presumably so the result scene's
			// camera is the one that draws it and delivers its touches.
			ChangeLayersRecursively(child.transform, "RaceResult");
			
			popupUIManager = child.GetComponent<PopupUIManager>();
			
		}
		
		GameObject content = null;
		// NGUITools.AddChild instantiates a copy of the object it is given, and Unity names such a
		// copy with a "(Clone)" suffix. That is why each Show method looks up names such as
		// "Cup(Clone)" under the panel.
		switch(raceMode) 
		{
		case RaceMode.League:

			content = Instantiate(Resources.Load("Race/League"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "League";
			
			GameObject goLeagueRaceRankChange = Instantiate(Resources.Load("Race/LeagueRaceRankChange"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			goLeagueRaceRankChange.name = "LeagueRaceRankChange";

			GameObject goLeagueRankChange = Instantiate(Resources.Load("Race/LeagueRankChange"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			goLeagueRankChange.name = "LeagueRankChange";
			
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, goLeagueRankChange);
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, goLeagueRaceRankChange);
			
			RequestLeagueRaceResult();

			break;
			
		// These five modes share the Mission result panel. The server request depends on whether a
		// mission or a special mission is being played.
		case RaceMode.Normal:
		case RaceMode.Elimination:
		case RaceMode.TimeExtend:
		case RaceMode.Boss:
		case RaceMode.Reverse:

			content = Instantiate(Resources.Load("Race/Mission"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "Mission";
			
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
						
			if(GameManager.isPlayMission)
			{
				RequestMissionRaceResult();
			}
			else if(GameManager.isPlaySpecialMission)
			{
				RequestSpecialMissionRaceResult();
			}
			
			break;
		
		case RaceMode.Cup:

			content = Instantiate(Resources.Load("Race/Cup"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "Cup";
			
			GameObject goCupRankChange = Instantiate(Resources.Load("Race/CupRankChange"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			goCupRankChange.name = "CupRankChange";
			
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, goCupRankChange);
			
			// The Cup panel serves both cup kinds. ExpertCupManager decides which finish request
			// is sent.
			if( ExpertCupManager.instance.isExpertCup )
				RequestExpertCupRaceResult();
			else
				RequestCupRaceResult();				
			
			break;
			
		case RaceMode.ClanMission:
			content = Instantiate(Resources.Load("Race/ClanMission"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "ClanMission";
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);

			RequestClanMissionRaceResult();
			break;
			
		case RaceMode.ClanRecord:
			content = Instantiate(Resources.Load("Race/ClanRecord"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "ClanRecord";
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
			
			RequestClanRecordResult();
			break;
			
		case RaceMode.ClanAttack:
			content = Instantiate(Resources.Load("Race/ClanAttack"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "ClanAttack";
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
			
			RequestClanAttackResult();
			break;
			
		case RaceMode.ClanDefence:
			content = Instantiate(Resources.Load("Race/ClanDefence"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "ClanDefence";
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
			
			RequestClanDefenceResult();
			break;
			
		case RaceMode.Practice:
			content = Instantiate(Resources.Load("Race/PracticeResult"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "PracticeResult";
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
			
			RequestPracticeResult();
			break;
			
		case RaceMode.BlueTooth:
			content = Instantiate(Resources.Load("Race/BlueToothResult"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			content.name = "BlueToothResult";
			NGUITools.AddChild(resultGO.transform.Find("UI Root/Camera/Panel").gameObject, content);
			RequestBlueToothResult();
			break;
			
		// Modes with no result panel here go straight back to the main screen.
		default:
			TransitionManager.instance.TransitionRaceToMain();
			break;
		}		
	}
	/// <summary>
	/// Removes both possible handlers from both popup events, so the next popup opened on this
	/// manager does not also fire a handler from an earlier one.
	/// </summary>
	private void RemovePopupDelegate()
	{
		popupUIManager.pushSinglePopupBtn -= new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
		popupUIManager.pushSinglePopupBtn -= new PopupUIManager.PushSinglePopupBtn(OnRetryRaceFinish);
		popupUIManager.pushPopupCloseBtn -= new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
		popupUIManager.pushPopupCloseBtn -= new PopupUIManager.PushPopupCloseBtn(OnRetryRaceFinish);
	}
	/// <summary>
	/// Popup button or close handler: clears all popup handlers and leaves the race for the main
	/// screen.
	/// </summary>
	public void OnReturnToMain(int popupType)
	{
		RemovePopupDelegate();

		TransitionManager.instance.TransitionRaceToMain();
	}
		
	/// <summary>
	/// Popup handler for generic errors: clears all popup handlers and sends the result request
	/// again.
	/// </summary>
	public void OnRetryRaceFinish(int popupType)
	{
		RemovePopupDelegate();

		RequestRaceResult();
	}

	/// <summary>
	/// Shown when the cup start time is rejected. Both the OK button and the close button lead back
	/// to the main screen.
	/// </summary>
	public void OpenCupEnd()
	{
		string title = Localization.Localize("CUI_POPUP_TITLE");
		string content = string.Format(Localization.Localize("CUI_POPUP_INVALID_CUP_NO"));
		
		popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
		popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
		popupUIManager.OpenSinglePopup
		(
			title,
			content,
			Localization.Localize("OK"), 
			1
		);
	}
		
	public void OpenLeagueEnd()
	{
		string title = Localization.Localize("TITLE_LEAGUE");
		string content = string.Format(Localization.Localize("LUI_LEAGUE_END"));
		
		popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
		popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
		popupUIManager.OpenSinglePopup
		(
			title,
			content,
			Localization.Localize("OK"),
			1
		);
	}
	
	/// <summary>
	/// Clears the special mission play and animation flags and sets the flag for going to the
	/// special mission main screen, before showing the popup that leads back to main.
	/// </summary>
	public void OpenSpecialMissionEnd()
	{
		GameManager.needSpecialMissionAnimation = false;
		GameManager.isPlaySpecialMission = false;
		GameManager.goToSpecialMissionMain = true;
		
		string title = Localization.Localize("SUI_TITLE");
		string content = string.Format(Localization.Localize("SUI_POPUP_INVALID_MISSION_NO"));
		
		popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
		popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
		popupUIManager.OpenSinglePopup
		(
			title,
			content,
			Localization.Localize("OK"),
			1
		);
	}
	
	/// <summary>
	/// Four specific result codes and one further code lead back to the main screen, and the
	/// clan-battle ones also clear the clan match play flags. Any other code shows a generic error
	/// with the number and retries the request when the popup is confirmed or closed.
	/// </summary>
	public void ShowRaceErrorResult(int result)
	{
		string title = string.Empty;
		string content = string.Empty;
			
		if( result == 23601 )		// 클랜 미션 종료
		{
			title = Localization.Localize("COMISSION_TITLE");;
			content = Localization.Localize("COMISSION_POPUP_ENDMISSION");
			ClanMissionManager.instance.mOpenBonusPopup = 0;
			
			popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
			popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
		}
		else if( result == 23602 )	// 클랜 미션 실패
		{
			title = Localization.Localize("COMISSION_TITLE");;
			content = Localization.Localize("COMISSION_POPUP_ENDMISSION");	
			ClanMissionManager.instance.mOpenBonusPopup = 0;
			
			popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
			popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
		}
		else if( result == 23513 )	// 시즌 종료
		{
			title = Localization.Localize("CLAN_CLANBATTLE_RACE");
			content = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
			
			popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
			popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
			
			GameManager.isPlayClanMatchAttack = false;
			GameManager.isPlayClanMatchDefence = false;
			GameManager.isPlayClanMatchRecord = false;
			
			GameManager.goClanner = true;
		}
		else if( result == 23521 )	// 페이즈 체인지
		{
			title = Localization.Localize("CLAN_CLANBATTLE_RACE");
			content = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE1");
			
			popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
			popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
			
			GameManager.isPlayClanMatchAttack = false;
			GameManager.isPlayClanMatchDefence = false;
			GameManager.isPlayClanMatchRecord = false;
			
			GameManager.goClanner = true;
		}
		else if( result == 23510 )	// 장기 미접속 추방
		{
			content = Localization.Localize("CLAN_BAN_POPUP_DESC");
			title = Localization.Localize("CLAN_CLANBATTLE_RACE");
			
			popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnReturnToMain);
			popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnReturnToMain);
			
			GameManager.isPlayClanMatchAttack = false;
			GameManager.isPlayClanMatchDefence = false;
			GameManager.isPlayClanMatchRecord = false;
			GameManager.isPlayClanMission = false;
			
		}
		else
		{
			title = Localization.Localize("ERROR_POPUP_TITLE");
			content = string.Format(Localization.Localize("ERROR_CODE"), result);
		
			popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(OnRetryRaceFinish);
			popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(OnRetryRaceFinish);
		}
				
		popupUIManager.OpenSinglePopup
		(
			title,
			content,
			Localization.Localize("OK"), 
			1
		);
	}
	
	/// <summary>
	/// Fills the cup result panel. The experience figures come from the level table, and the coin
	/// prize is the new coin count minus the one held before the race.
	/// </summary>
	private void ShowCupRaceResult(
									int oldMoney, 
									int newMoney, 
									float lastRaceTime,
									int result,
									int oldLv,
									int newLv,
									int oldExp,
									int newExp,
									int change_rank_condition,
									tellalix.protocol.player_cup_class_rank_table_info rank_table
								  )
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/Cup(Clone)").gameObject;
		content.SetActive(true);
		
		int racePosition = this.racePosition;
		
		// Reads the end experience of the old level. When newExp is non-zero, it also reads the
		// end experience of newLv and newLv + 1, so the level table must hold an entry for newLv +
		// 1.
		int oldNeedExp	 = DataManager.instance.gamePlayerLevelInfo[(Int16)oldLv].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
		int newNeedExp		 = 0;
		int oldNextNeedExp	 = 0;
		if( newExp == 0 ) // 만렙
		{
			newNeedExp		 = oldNeedExp;
			oldNextNeedExp	 = oldNeedExp;
		}
		else
		{
			newNeedExp		 = DataManager.instance.gamePlayerLevelInfo[(Int16)newLv].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
			oldNextNeedExp	 = DataManager.instance.gamePlayerLevelInfo[(Int16)(newLv + 1)].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
		}
			
		CupResultHandler cupResult = content.GetComponent<CupResultHandler>();
		cupResult.SetResult(
								racePosition,														// 현재 날짜에서 금일 순위
								raceData.raceTime[0]._PlainValue, 									// 금일 최고 기록
								lastRaceTime,														// 어제 최고 기록
								oldLv,																// 현재 레벨
								newLv,																// 변동 레벨
								oldExp,																// 현재 경험치
								newExp,																// 변동 경험치
								oldNeedExp,															// 현재 레벨 필요 경험치
								newNeedExp,															// 변동 레벨 필요 경험치
								oldNextNeedExp,														// 변동 레벨에서 다음 레벨 필요 경험치
								newMoney - oldMoney,												// 경품(코인)
								rank_table,
								change_rank_condition,
								limitedItemInfo,
								limitedItemDetailInfo
							);
	}
	
	/// <summary>
	/// Same as ShowCupRaceResult but for the expert cup rank table, passed to the panel's
	/// expert-cup setter.
	/// </summary>
	private void ShowExpertCupRaceResult(
									int oldMoney, 
									int newMoney, 
									float lastRaceTime,
									int result,
									int oldLv,
									int newLv,
									int oldExp,
									int newExp,
									int change_rank_condition,
									tellalix.protocol.player_expert_cup_class_rank_table_info rank_table
								  )
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/Cup(Clone)").gameObject;
		content.SetActive(true);
		
		int racePosition = this.racePosition;
		
		int oldNeedExp	 = DataManager.instance.gamePlayerLevelInfo[(Int16)oldLv].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
		int newNeedExp		 = 0;
		int oldNextNeedExp	 = 0;
		if( newExp == 0 ) // 만렙
		{
			newNeedExp		 = oldNeedExp;
			oldNextNeedExp	 = oldNeedExp;
		}
		else
		{
			newNeedExp		 = DataManager.instance.gamePlayerLevelInfo[(Int16)newLv].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
			oldNextNeedExp	 = DataManager.instance.gamePlayerLevelInfo[(Int16)(newLv + 1)].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
		}
			
		CupResultHandler cupResult = content.GetComponent<CupResultHandler>();
		cupResult.SetExpertResult(
								racePosition,														// 현재 날짜에서 금일 순위
								raceData.raceTime[0]._PlainValue, 									// 금일 최고 기록
								lastRaceTime,														// 어제 최고 기록
								oldLv,																// 현재 레벨
								newLv,																// 변동 레벨
								oldExp,																// 현재 경험치
								newExp,																// 변동 경험치
								oldNeedExp,															// 현재 레벨 필요 경험치
								newNeedExp,															// 변동 레벨 필요 경험치
								oldNextNeedExp,														// 변동 레벨에서 다음 레벨 필요 경험치
								newMoney - oldMoney,												// 경품(코인)
								rank_table,
								change_rank_condition,
								limitedItemInfo,
								limitedItemDetailInfo
							);
	}

	/// <summary>
	/// Builds the cup finish request from the race data: camera view, money, class, cup, car and
	/// car kind, lap count, time in milliseconds, place, server key, ghost data and start position.
	/// The answer updates player data and shows the cup panel, or handles the cup-ended and error
	/// cases.
	/// </summary>
	public void RequestCupRaceResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_cup_race_finish_v2_req, tellalix.protocol.gc_ls_player_cup_race_finish_v2_ans> request = new NetSender<tellalix.protocol.gc_ls_player_cup_race_finish_v2_req, tellalix.protocol.gc_ls_player_cup_race_finish_v2_ans>();
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int class_no = this.raceData.classNo;
		int cup_no = this.raceData.cupNo;
		int car_no = this.raceData.carNo;
		int race_lap = this.raceData.numOfLap._PlainValue;
		// Seconds are turned into whole milliseconds by truncation, so 83.4567 s is sent as 83456.
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		
		tellalix.protocol.player_car_info carInfo = null;
		if( DataManager.instance.playerCarDictionary.ContainsKey((Int16)car_no) )
		{
			carInfo = DataManager.instance.playerCarDictionary[(Int16)car_no];
		}
		// The car kind comes from the owned-car dictionary entry for the raced car.
		int car_kind = carInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CAR_PROP.PLAYER_CAR_PROP_KIND);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLASS_NO, class_no);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CUP_NO, cup_no);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, car_no);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_KIND, car_kind);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION, racePosition);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY,RaceManager.raceServerKey);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);
		
		// The ghost replay bytes come from the game logic. The start position is sent one-based,
		// so grid slot 0 is sent as 1.
		request.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
		request.GetReq().GetGhostTableInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_GHOST_TABLE_PROP.POLAYER_GHOST_TABLE_PROP_STARTPOS,raceData.startPosition[0]+1);
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);
		// Runs when the answer arrives. It always re-enables the screen first, because
		// RequestRaceResult disabled it before the request.
		request.Send((answer) => 
		{
			tellalix.protocol.gc_ls_player_cup_race_finish_v2_ans ans = answer;
			int result = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			if(result == ErrorCode.SUCCESS)
			{
				// The answer table is copied into a dictionary only so that the presence of the
				// selected-item key can be tested.
				Dictionary<Int16,Int32> answerDic = new Dictionary<Int16,Int32>(ans.GetAnswerInfo().GetPropTable());
				int bonus = ans.GetAnswerInfo().GetPropTable( (Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BONUS_COIN_PERCENTAGE );
				PlayerDataManager.instance.bonusCoinPercentage = bonus;
				if(answerDic.ContainsKey((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_SELECT_ITEM_REF_NO))
				{
					limitedItemInfo = new tellalix.protocol.game_limited_item_info( ans.GetLimitedItemInfo());
					limitedItemDetailInfo = new tellalix.protocol.game_item_info( ans.GetLimitedItemInfo().GetItemInfo());
				}
				else
				{
					limitedItemInfo = null;
					limitedItemDetailInfo = null;
				}
				
				// The old coins, level and experience are read before the DataManager updates
				// below overwrite them, so the panel can show what changed.
				int oldMoney 			= DataManager.instance.playerCoin;
				int newMoney 			= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				int last_raced_time 	= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BEST_RACED_TIME);
				int change_rank_condition = ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CHANGE_RANK_CONDITION);
				tellalix.protocol.player_cup_class_rank_table_info rank_table = ans.GetRankTable();
				
				int oldLv = DataManager.instance.playerLv;
				int newLv = ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_NO);
				
				int oldExp = DataManager.instance.playerExp;
				int newExp = ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP);
				
				DataManager.instance.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
				DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				
				// A best time the helper reports as empty is shown as 0.
				if(Common.Util.IsEmptyRaceTime(last_raced_time))
				{
					last_raced_time = 0;
				}
				
				// A level of 0 or less in the answer means no level is reported, so the old level
				// is kept. A higher level also logs a level-up event.
				if(newLv <= 0)
				{
					newLv = oldLv;
				}
				else if(newLv > oldLv)
				{
					CylarixHubPlugin.CreateEvent(string.Empty, "level_up", "user_level", newLv);
				}
				
				// The best time arrives in milliseconds and is shown in seconds, so 91230 becomes
				// 91.23.
				ShowCupRaceResult(oldMoney, newMoney, last_raced_time/1000f, result, oldLv, newLv, oldExp, newExp, change_rank_condition, rank_table);
			}
			else if(result == ErrorCode.RESULT_INVALID_CUP_STARTED_TIME)
			{
				// The cup start time was rejected: challenge play is cleared and the class
				// selection reset to -1 before the popup leads back to main.
				GameManager.isPlayChallenge = false;
				CupManager.instance.SelectClassNo = -1;
				OpenCupEnd();
			}
			else
			{
				ShowRaceErrorResult(result);
			}
		});
	}
	
	/// <summary>
	/// Same as RequestCupRaceResult but with the expert cup request and answer types, and with
	/// ExpertCupManager's class selection reset when the cup time is rejected.
	/// </summary>
	public void RequestExpertCupRaceResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_expert_cup_race_finish_req, tellalix.protocol.gc_ls_player_expert_cup_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_expert_cup_race_finish_req, tellalix.protocol.gc_ls_player_expert_cup_race_finish_ans>();
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int class_no = this.raceData.classNo;
		int cup_no = this.raceData.cupNo;
		int car_no = this.raceData.carNo;
		int race_lap = this.raceData.numOfLap._PlainValue;
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		
		tellalix.protocol.player_car_info carInfo = null;
		if( DataManager.instance.playerCarDictionary.ContainsKey((Int16)car_no) )
		{
			carInfo = DataManager.instance.playerCarDictionary[(Int16)car_no];
		}
		int car_kind = carInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CAR_PROP.PLAYER_CAR_PROP_KIND);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLASS_NO, class_no);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CUP_NO, cup_no);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, car_no);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_KIND, car_kind);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION, racePosition);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY,RaceManager.raceServerKey);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);
		
		request.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
		request.GetReq().GetGhostTableInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_GHOST_TABLE_PROP.POLAYER_GHOST_TABLE_PROP_STARTPOS,raceData.startPosition[0]+1);
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);
		request.Send((answer) => 
		{
			tellalix.protocol.gc_ls_player_expert_cup_race_finish_ans ans = answer;
			int result = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			if(result == ErrorCode.SUCCESS)
			{
				Dictionary<Int16,Int32> answerDic = new Dictionary<Int16,Int32>(ans.GetAnswerInfo().GetPropTable());
				int bonus = ans.GetAnswerInfo().GetPropTable( (Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BONUS_COIN_PERCENTAGE );
				PlayerDataManager.instance.bonusCoinPercentage = bonus;
				if(answerDic.ContainsKey((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_SELECT_ITEM_REF_NO))
				{
					limitedItemInfo = new tellalix.protocol.game_limited_item_info( ans.GetLimitedItemInfo());
					limitedItemDetailInfo = new tellalix.protocol.game_item_info( ans.GetLimitedItemInfo().GetItemInfo());
				}
				else
				{
					limitedItemInfo = null;
					limitedItemDetailInfo = null;
				}
				int oldMoney 			= DataManager.instance.playerCoin;
				int newMoney 			= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				int last_raced_time 	= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BEST_RACED_TIME);
				int change_rank_condition = ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CHANGE_RANK_CONDITION);
				tellalix.protocol.player_expert_cup_class_rank_table_info rank_table = ans.GetRankTable();
				
				int oldLv = DataManager.instance.playerLv;
				int newLv = ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_NO);
				
				int oldExp = DataManager.instance.playerExp;
				int newExp = ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP);
				
				DataManager.instance.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
				DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				
				if(Common.Util.IsEmptyRaceTime(last_raced_time))
				{
					last_raced_time = 0;
				}
				
				if(newLv <= 0)
				{
					newLv = oldLv;
				}
				else if(newLv > oldLv)
				{
					CylarixHubPlugin.CreateEvent(string.Empty, "level_up", "user_level", newLv);
				}
				
				ShowExpertCupRaceResult(oldMoney, newMoney, last_raced_time/1000f, result, oldLv, newLv, oldExp, newExp, change_rank_condition, rank_table);
			}
			else if(result == ErrorCode.RESULT_INVALID_CUP_STARTED_TIME)
			{
				GameManager.isPlayChallenge = false;
				ExpertCupManager.instance.SelectClassNo = -1;
				OpenCupEnd();
			}
			else
			{
				ShowRaceErrorResult(result);
			}
		});
	}
	
	/// <summary>
	/// Builds the clan defence finish request from the season, course, scenario, car, laps, time in
	/// milliseconds, defence match number and server key, with no ghost data. On success the panel
	/// gets the match result and the coin gain.
	/// </summary>
	public void RequestClanDefenceResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_clan_match_defence_race_finish_req, tellalix.protocol.gc_ls_player_clan_match_defence_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_clan_match_defence_race_finish_req, tellalix.protocol.gc_ls_player_clan_match_defence_race_finish_ans>();
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int nSeason = ClanManager.instance.mClanMatchSeason;
		int nCarNo = this.raceData.carNo;
		int race_lap = this.raceData.numOfLap._PlainValue;
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		
		tellalix.protocol.player_car_info carInfo = null;
		if( DataManager.instance.playerCarDictionary.ContainsKey((Int16)nCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[(Int16)nCarNo];
		}
		int car_kind = carInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CAR_PROP.PLAYER_CAR_PROP_KIND);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SEASON, nSeason);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_COURSE, ClanManager.instance.mSelectTrackUniqueNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SCENARIO, ClanManager.instance.mSelectUniqueNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, nCarNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_KIND, car_kind);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLAN_MATCHNO, ClanManager.instance.mSelectDefenceRaceNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY,RaceManager.raceServerKey);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);


		request.Send((answer) => 
		{
			tellalix.protocol.gc_ls_player_clan_match_defence_race_finish_ans ans = answer;
			int ansResult = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);

			if(ansResult == ErrorCode.SUCCESS)
			{
				int matchResult 	= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_CLAN_MATCH_FINALRESULT);
				int oldMoney 		= DataManager.instance.playerCoin;
				int newMoney 		= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
					
				ShowClanDefenceResult(oldMoney, newMoney, matchResult);
			}
			else
			{
				ShowRaceErrorResult(ansResult);
			}
		});
	}
	
	/// <summary>
	/// The defence panel receives the race time in milliseconds and the coins gained.
	/// </summary>
	private void ShowClanDefenceResult(int oldMoney, int newMoney, int result)
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/ClanDefence(Clone)").gameObject;
		content.SetActive(true);
		
		ClanDefenceResultHandler defenceResult = content.GetComponent<ClanDefenceResultHandler>();
		defenceResult.SetResult(result, raceData.raceTime[0]._PlainValue * 1000, 
				newMoney - oldMoney);
	}
	
	/// <summary>
	/// Like the defence request, but with the attack match number and the ghost data with its
	/// one-based start position. On success the answer also gives the record's rank.
	/// </summary>
	public void RequestClanAttackResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_clan_match_attack_race_finish_req, tellalix.protocol.gc_ls_player_clan_match_attack_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_clan_match_attack_race_finish_req, tellalix.protocol.gc_ls_player_clan_match_attack_race_finish_ans>();
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int nSeason = ClanManager.instance.mClanMatchSeason;
		int nCarNo = this.raceData.carNo;
		int race_lap = this.raceData.numOfLap._PlainValue;
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		
		tellalix.protocol.player_car_info carInfo = null;
		if( DataManager.instance.playerCarDictionary.ContainsKey((Int16)nCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[(Int16)nCarNo];
		}
		int car_kind = carInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CAR_PROP.PLAYER_CAR_PROP_KIND);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SEASON, nSeason);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_COURSE, ClanManager.instance.mSelectTrackUniqueNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SCENARIO, ClanManager.instance.mSelectUniqueNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, nCarNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_KIND, car_kind);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLAN_MATCHNO, ClanManager.instance.mSelectAttackRaceNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY,RaceManager.raceServerKey);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);
		
		request.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
		request.GetReq().GetGhostTableInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_GHOST_TABLE_PROP.POLAYER_GHOST_TABLE_PROP_STARTPOS,raceData.startPosition[0]+1);
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);


		request.Send((answer) => 
		{
			tellalix.protocol.gc_ls_player_clan_match_attack_race_finish_ans ans = answer;
			int ansResult = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);

			if(ansResult == ErrorCode.SUCCESS)
			{
				int matchResult 	= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_CLAN_MATCH_FINALRESULT);
				int oldMoney 		= DataManager.instance.playerCoin;
				int newMoney 		= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				int rankOfRecord 	= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_RANK);
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
					
				ShowClanAttackResult(oldMoney, newMoney, matchResult, rankOfRecord);
			}
			else
			{
				ShowRaceErrorResult(ansResult);
			}
		});
	}
	
	/// <summary>
	/// The attack panel receives the match result, the time in milliseconds, the coins gained and
	/// the record's rank.
	/// </summary>
	private void ShowClanAttackResult(int oldMoney, int newMoney, int result, int rank)
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/ClanAttack(Clone)").gameObject;
		content.SetActive(true);
		
		ClanAttackResultHandler attackResult = content.GetComponent<ClanAttackResultHandler>();
		attackResult.SetResult(result, raceData.raceTime[0]._PlainValue * 1000, 
				newMoney - oldMoney, rank);
	}
	
	/// <summary>
	/// The clan record request takes its course from the race data's track number and sends ghost
	/// data without a start position. No place is sent.
	/// </summary>
	public void RequestClanRecordResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_clan_match_record_race_finish_req, tellalix.protocol.gc_ls_player_clan_match_record_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_clan_match_record_race_finish_req, tellalix.protocol.gc_ls_player_clan_match_record_race_finish_ans>();
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int nSeason = ClanManager.instance.mClanMatchSeason;
		int nTrackUniqueNo = RaceManager.instance.raceData.trackUniqNo;
		int nCarNo = this.raceData.carNo;
		int race_lap = this.raceData.numOfLap._PlainValue;
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		
		tellalix.protocol.player_car_info carInfo = null;
		if( DataManager.instance.playerCarDictionary.ContainsKey((Int16)nCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[(Int16)nCarNo];
		}
		int car_kind = carInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CAR_PROP.PLAYER_CAR_PROP_KIND);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_SEASON, nSeason);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLANMATCH_COURSE, nTrackUniqueNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, nCarNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_KIND, car_kind);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY,RaceManager.raceServerKey);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);
		
		request.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);
		
		request.Send((answer) => 
		{
			tellalix.protocol.gc_ls_player_clan_match_record_race_finish_ans ans = answer;
			int ansResult = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			if(ansResult == ErrorCode.SUCCESS)
			{
				int oldMoney = DataManager.instance.playerCoin;
				int newMoney 		= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				int last_raced_time 	= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BEST_RACED_TIME);
				
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				
				if(Common.Util.IsEmptyRaceTime(last_raced_time))
				{
					last_raced_time = 0;
				}
				
				// The best time is passed on in milliseconds here, unlike the cup and league
				// paths, which turn it into seconds first.
				ShowClanRecordResult(oldMoney, newMoney, last_raced_time);
			}
			else
			{
				ShowRaceErrorResult(ansResult);
			}
		});
	}
	
	/// <summary>
	/// The record panel receives the coins gained, this race's time in milliseconds and the best
	/// time as given.
	/// </summary>
	private void ShowClanRecordResult(int oldMoney, int newMoney, float lastRaceTime)
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/ClanRecord(Clone)").gameObject;
		content.SetActive(true);
		
		ClanRecordResultHandler cupResult = content.GetComponent<ClanRecordResultHandler>();
		cupResult.SetResult(
								newMoney - oldMoney,												// 경품(코인)
								raceData.raceTime[0]._PlainValue * 1000, 									// 금일 최고 기록
								lastRaceTime														// 어제 최고 기록
							);
	}
	
	/// <summary>
	/// No server request: the rival is raceCarData[1]. Its time comes from the records gathered by
	/// WaitOtherPlayer. If no record exists, TryGetValue leaves the rival time at 0.
	/// </summary>
	public void RequestBlueToothResult()
	{
		float myRaceTime = raceData.raceTime[0]._PlainValue * 1000;
		
		NetworkViewID rivalNvid = raceData.raceCarData[1].nvid;
		float rivalRaceTime;
		NetworkGameManager.instance.otherRaceRecords.TryGetValue(rivalNvid,out rivalRaceTime);
		
		ShowBlueToothResult(myRaceTime, rivalRaceTime);
	}

	/// <summary>
	/// Builds the two-device result panel from both times and re-enables the screen itself, because
	/// no answer callback runs on this path.
	/// </summary>
	private void ShowBlueToothResult(float myRaceTime, float rivalRaceTime)
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/BlueToothResult(Clone)").gameObject;
		content.SetActive(true);
		
		RequestErrorHandler.instance.SetDisableScreen(false);
		
		BlueToothResultHandler blueToothResult = content.GetComponent<BlueToothResultHandler>();
		blueToothResult.SetResult(myRaceTime, rivalRaceTime);
	}

	/// <summary>
	/// Practice results stay on the device. The stored best for this track key is loaded, and the
	/// new run is saved with its ghost data when it is faster.
	/// </summary>
	public void RequestPracticeResult()
	{
		int carNum 				= raceData.carNo;
		int carLevel 			= raceData.carLv;
		int managerLv			= (Int32) DataManager.instance.playerCrewSetInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CREW_SET_PROP.PLAYER_CREW_SET_PROP_CREW_MASTER_NO);
		int raceTime 			= (int)(raceData.raceTime[0]._PlainValue * 1000);
		
		var valiKey 				= PracticeManager.instance.GetTrackKeyString();
			
		int lastRaceTime;
		int default_int;
		default_int = 0;
		int default_int_2;
		default_int_2 = 0;
		RankData.instance.LoadRaceData(valiKey, out lastRaceTime, out default_int, out default_int_2, out default_int_2);
		
		// A stored best of 0 means no earlier run. Otherwise a smaller time wins: a stored 90000
		// ms with a new 85000 ms is saved, and the panel still shows the earlier 90000.
		if (lastRaceTime == 0 || lastRaceTime > raceTime)
			RankData.instance.SavePracticeData(valiKey, baseGameLogic.convertByteArray(), raceTime, carNum, carLevel, managerLv);
		
		ShowPracticeResult(lastRaceTime);
	}
	
	/// <summary>
	/// The practice panel compares this race's time in milliseconds with the earlier best, and the
	/// screen is re-enabled here because no request was sent.
	/// </summary>
	private void ShowPracticeResult(float lastRaceTime)
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/PracticeResult(Clone)").gameObject;
		content.SetActive(true);
		
		RequestErrorHandler.instance.SetDisableScreen(false);
		
		PracticeResultHandler practiceResult = content.GetComponent<PracticeResultHandler>();
		practiceResult.SetResult(raceData.raceTime[0]._PlainValue * 1000, lastRaceTime);
	}
	
	/// <summary>
	/// Builds the league finish request from the race key, track, car, laps, time, place, server
	/// key and ghost data. It adds the league key only while the league is in its racing phase.
	/// </summary>
	public void RequestLeagueRaceResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_league_race_finish_req, tellalix.protocol.gc_ls_player_league_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_league_race_finish_req, tellalix.protocol.gc_ls_player_league_race_finish_ans>();
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		if( LeagueManager.instance.LeagueProgress == (int)tellalix.protocol.LEAGUE_PROGRESS.LEAGUE_PROGRESS_RACING )
		{
			int leagueKey = LeagueManager.instance.leagueInfo.GetPropTable( (int)tellalix.protocol.PLAYER_LEAGUE_PROP.PLAYER_LEAGUE_PROP_CLAN_NO );
			playerRequestInfo.SetPropTable( (int)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_LEAGUE_KEY, leagueKey);
		}

		int raceKey = this.raceData.raceNo;
		int trackUniqueNo = this.raceData.trackUniqNo;
		int nCarNo = this.raceData.carNo;
		int race_lap = this.raceData.numOfLap._PlainValue;
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		int racePosition = this.racePosition;
			
		tellalix.protocol.player_car_info carInfo = null;
		if( DataManager.instance.playerCarDictionary.ContainsKey((Int16)nCarNo) )
		{
			carInfo = DataManager.instance.playerCarDictionary[(Int16)nCarNo];
		}
		int car_kind = carInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CAR_PROP.PLAYER_CAR_PROP_KIND);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_KEY, raceKey);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_TRACK_UNIQ_NO, trackUniqueNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, nCarNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_KIND, car_kind);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION, racePosition);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY,RaceManager.raceServerKey);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);
		
		request.GetReq().GetGhostTableInfo().SetGhostInfo(baseGameLogic.convertByteArray());
		request.GetReq().GetGhostTableInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_GHOST_TABLE_PROP.POLAYER_GHOST_TABLE_PROP_STARTPOS,raceData.startPosition[0]+1);
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);
		request.Send((answer) => 
		{
			tellalix.protocol.gc_ls_player_league_race_finish_ans ans = answer;
			int result = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			if(result == ErrorCode.SUCCESS)
			{
				// A positive achievement number in the answer is passed on to the achievement
				// manager; 0 means none.
				int achieveKey 			= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_ACHIEVE_REF_NO);
				if(achieveKey > 0)
				{
					GoogleAchieveManager.SendAchievement(achieveKey);
				}
				
				int oldMoney 			= DataManager.instance.playerCoin;
				int newMoney 			= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				int oldCoupon 			= DataManager.instance.playerCoupon;
				int newCoupon 			= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COUPON));
				int last_raced_time 	= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BEST_RACED_TIME);
				int change_rank_condition = ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CHANGE_RANK_CONDITION);
				
				trackUniqueNo 				= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_TRACK_UNIQ_NO);
				tellalix.protocol.player_league_race_rank_table_info race_rank_table = ans.GetRaceRankTableInfo();
				tellalix.protocol.player_league_rank_table_info rank_table = ans.GetRankTableInfo();
				
				DataManager.instance.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
				// The new league rank table is stored in LeagueManager before the panel shows it.
				LeagueManager.instance.UpdateLeageuRankTable(rank_table);
				
				if(Common.Util.IsEmptyRaceTime(last_raced_time))
				{
					last_raced_time = 0;
				}
				ShowLeagueRaceResult(oldMoney, newMoney, oldCoupon, newCoupon, last_raced_time/1000f, change_rank_condition, race_rank_table, rank_table);
			}
			else if(result == ErrorCode.RESULT_INVALID_LEAGUE_STARTED_TIME)
			{
				// The league start time was rejected: the progress from the answer is stored and
				// the league data reloaded, and OnReloadLeagueData opens the popup once that
				// succeeds.
				LeagueManager.instance.UpdateLeagueProgress(ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_LEAGUE_PROGRESS));
				StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
			}
			else
			{
				ShowRaceErrorResult(result);
			}
		});
	}
	
	/// <summary>
	/// Keeps retrying the league reload until it succeeds. It then clears league play and shows the
	/// league-ended popup, which leads back to main.
	/// </summary>
	public void OnReloadLeagueData(int result)
	{
		if(result == ErrorCode.SUCCESS)
		{
			RequestErrorHandler.instance.SetDisableScreen(false);
			GameManager.isPlayLeague = false;
			OpenLeagueEnd();
		}
		else
		{
			StartCoroutine(LeagueManager.instance.ReloadLeagueData(OnReloadLeagueData));
		}
	}
	
	/// <summary>
	/// Fills the league panel with the place, this race's time in seconds, the best time in
	/// seconds, the coin and coupon gains and both rank tables.
	/// </summary>
	private void ShowLeagueRaceResult(int oldMoney, 
									  int newMoney, 
									  int oldCoupon, 
									  int newCoupon, 
									  float lastRaceTime,
									  int change_rank_condition,
									  tellalix.protocol.player_league_race_rank_table_info race_rank_table,
									  tellalix.protocol.player_league_rank_table_info rank_table
									 )
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/League(Clone)").gameObject;
		content.SetActive(true);
		
		int racePosition = this.racePosition;
		
		LeagueResultHandler leagueResult = content.GetComponent<LeagueResultHandler>();
		leagueResult.SetResult(
								racePosition,														// 현재 날짜에서 금일 순위
								raceData.raceTime[0]._PlainValue, 									// 금일 최고 기록
								lastRaceTime,														// 어제 최고 기록
								newMoney - oldMoney,												// 경품(코인)
								newCoupon - oldCoupon,												// 경품(쿠폰)
								race_rank_table,
								rank_table,
								change_rank_condition,
								limitedItemInfo,
								limitedItemDetailInfo
							);
	}
	
	/// <summary>
	/// The clan mission request sends the laps actually raced rather than the lap count set for the
	/// race, along with the mission number, car level and lose count. No ghost data is sent.
	/// </summary>
	public void RequestClanMissionRaceResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_clan_mission_race_finish_req, tellalix.protocol.gc_ls_player_clan_mission_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_clan_mission_race_finish_req, tellalix.protocol.gc_ls_player_clan_mission_race_finish_ans>();
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int missionNo = ClanMissionManager.instance.mSelectMissionNo;
		int nCarNo = this.raceData.carNo;
		int carLv = this.raceData.carLv;
		int racedLap = this.raceData.racedLap._PlainValue;
		int racedTime = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
				
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLAN_MISSIONNO, missionNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, nCarNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_LEVEL, carLv);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, racedLap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, racedTime);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY, RaceManager.raceServerKey);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLAN_LOSECOUNT, ClanMissionManager.instance.mClanLoseCount);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);

		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);
		
		request.Send((ans) => 
		{
			int ansResult = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			if(ansResult == ErrorCode.SUCCESS)
			{
				int clearCode 				= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CLAN_SUCCESS_RESULT);
				int reward_coin 			= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_REWARD_COIN);
				ClanMissionManager.instance.mOpenBonusPopup = ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CLAN_OPEN_POPUP);
				int conditionRecord 	= ClanMissionManager.instance.mRaceInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_MISSION_RACE_PROP.PLAYER_MISSION_RACE_PROP_CONDITION_RESULT);
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				// The panel gets success only when the clear code equals the success value. It
				// compares the condition from the stored race info with this race's time in
				// milliseconds.
				ShowClanMissionRaceResult(clearCode == (int)tellalix.protocol.PLAYER_CLAN_MISSION_RACE_RESULT_PROP.PLAYER_CLAN_MISSION_RACE_RESULT_SUCCESS ? true : false, reward_coin, conditionRecord, racedTime);
			}
			else
			{
				ShowRaceErrorResult(ansResult);
			}
		});
	}
	
	/// <summary>
	/// Builds the stage mission finish request. On success the answer refreshes level, money, cars,
	/// cards, stage tables and world ranks, and works out whether the stage-clear animation should
	/// play.
	/// </summary>
	public void RequestMissionRaceResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_stage_race_finish_req, tellalix.protocol.gc_ls_player_stage_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_stage_race_finish_req, tellalix.protocol.gc_ls_player_stage_race_finish_ans>();
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int stageKey = StageManager.instance.player_stage_current_table.GetPropTable((Int16)tellalix.protocol.PLAYER_STAGE_CURRENT_PROP.PLAYER_STAGE_CURRENT_KEY);
		
		int raceKey = this.raceData.raceNo;
		
		int modeKey = this.raceData.raceModeNo;
		int nCarNo = this.raceData.carNo;
		int race_lap = this.raceData.racedLap._PlainValue;
		int carLv = this.raceData.carLv;
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		int racePosition = this.racePosition;
		
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_STAGE_KEY, stageKey);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_KEY, raceKey);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_MODE_KEY, modeKey);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, nCarNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_LEVEL, carLv);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION, racePosition);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY, RaceManager.raceServerKey);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_VERSION, 72); //client_type(72)는 나침반을 위한 특수 클라언트
				
		request.GetReq().SetRequestInfo(playerRequestInfo);
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);
		request.Send((ans) => 
		{
			int ansResult = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			if(ansResult == ErrorCode.SUCCESS)
			{
				int achieveKey 			= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_ACHIEVE_REF_NO);
				if(achieveKey > 0)
				{
					GoogleAchieveManager.SendAchievement(achieveKey);
				}
							
				// As in the cup paths, the answer table is copied only to test for the
				// selected-item key.
				Dictionary<Int16,Int32> answerDic = new Dictionary<Int16,Int32>(ans.GetAnswerInfo().GetPropTable());
				
				if(answerDic.ContainsKey((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_SELECT_ITEM_REF_NO))
				{
					limitedItemInfo = new tellalix.protocol.game_limited_item_info( ans.GetLimitedItemInfo());
					limitedItemDetailInfo = new tellalix.protocol.game_item_info( ans.GetLimitedItemInfo().GetItemInfo());
				}
				else
				{
					limitedItemInfo = null;
					limitedItemDetailInfo = null;
				}
				
				DataManager.instance.tutorial = ans.GetAnswerInfo().GetPropTable( (Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_TUTORIAL);
				StageManager.instance.curStageRank = ans.GetAnswerInfo().GetPropTable((Int16) tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_STAGE_RANK);
				StageManager.instance.clanMissionKey = ans.GetAnswerInfo().GetPropTable((Int16) tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CLAN_MISSION_REF_NO);
				tellalix.protocol.player_stage_table_info stageTable								= new tellalix.protocol.player_stage_table_info(ans.GetStageTableInfo());
		        tellalix.protocol.player_stage_current_table_info stageCurTable 					= ans.GetStageCurTableInfo();
		        tellalix.protocol.player_world_rank_table_info stageRankTop 						= ans.GetTopRankTableInfo();
		        tellalix.protocol.player_world_rank_table_info stageRankSurround 					= ans.GetSurroundRankTableInfo();
				
				// The current league, cup and clan progress are kept as the old values before the
				// answer overwrites them, so later screens can detect a change.
				PlayerDataManager.instance.old_gameLeagueProgress = PlayerDataManager.instance.game_league_progress;
				PlayerDataManager.instance.old_gameCupProgress = PlayerDataManager.instance.game_cup_progress;
				PlayerDataManager.instance.old_gameClanProgress = PlayerDataManager.instance.game_clan_progress;
				
				PlayerDataManager.instance.game_league_progress = ans.GetAnswerInfo().GetPropTable((int)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_LEAGUE_PROGRESS);
				PlayerDataManager.instance.game_cup_progress = ans.GetAnswerInfo().GetPropTable( (int)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_CUP_PROGRESS );
				PlayerDataManager.instance.game_clan_progress = ans.GetAnswerInfo().GetPropTable( (int)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_CLAN_PROGRESS );
				
				var expCardValue		= 0;
				
				// Reward cars are stored for the result screen. Cards are sorted into experience
				// cards, whose values are added up, and car cards, which cause the whole card
				// table to be stored as the card reward.
				StageManager.instance.stageCarReward = null;
				StageManager.instance.stageCarReward = new tellalix.protocol.player_car_table_info(ans.GetRewardCarTableInfo());
				StageManager.instance.stageCardReward = null;
				
				if( ans.GetCardTableInfo().GetCardTable().Count > 0 )
				{
					foreach( KeyValuePair<Int16, tellalix.protocol.player_card_info> playerCardEntry in ans.GetCardTableInfo().GetCardTable() )
					{
						if(GarageDataManager.IsExpCard(playerCardEntry.Key))
						{
							expCardValue += GarageDataManager.GetExpValue(playerCardEntry.Key);
						}
						else if(GarageDataManager.instance.IsValidCarCard(playerCardEntry.Key))
						{
							StageManager.instance.stageCardReward = new tellalix.protocol.player_card_table_info(ans.GetCardTableInfo());
						}
					}
				}
				
				bool needStageClearAnimation = false;
				
				tellalix.protocol.player_stage_current_info currentStageInfoOld = null;
				
				// Reads this race's clear count from the stage table held before the answer is
				// applied. When no entry exists for the race key, the callback returns before any
				// player data is updated or a panel is shown.
				if( !StageManager.instance.player_stage_current_table.GetStageCurrentTable((Int16)raceKey, out currentStageInfoOld) )
				{
					return;
				}
						
				int tryCountOld = currentStageInfoOld.GetPropTable((Int16)tellalix.protocol.PLAYER_STAGE_CURRENT_PROP.PLAYER_STAGE_CURRENT_CLEAR_COUNT );
				
				int tryCount = 0;
									
				// The same race key is looked up in the new table from the answer. A higher clear
				// count than before turns on the stage-clear animation: for example, 2 before and
				// 3 now plays it.
				stageCurTable.GetStageCurrentTable((Int16)raceKey, out currentStageInfoOld);
				if(currentStageInfoOld != null)
				{
					tryCount = currentStageInfoOld.GetPropTable((Int16)tellalix.protocol.PLAYER_STAGE_CURRENT_PROP.PLAYER_STAGE_CURRENT_CLEAR_COUNT );
				}
				
				if(tryCount > tryCountOld)
				{
					needStageClearAnimation = true;
				}
				
				// As in the cup path, the old values are captured before the DataManager and
				// StageManager updates that follow.
				int oldLv 				= DataManager.instance.playerLv;
				int newLv 				= ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_NO);
				int oldExp 				= DataManager.instance.playerExp;
				int newExp 				= ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP);
				int oldCoin 			= DataManager.instance.playerCoin;
				int newCoin 			= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				
				int oldCoupon 			= DataManager.instance.playerCoupon;
				int newCoupon 			= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COUPON));
				
				int bonusPercent		= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BONUS_COIN_PERCENTAGE);
				// The coupon reward for clearing the stage is kept as the difference between the
				// new and old coupon counts.
				StageManager.instance.playerMissionStageClearRewardCouponDiff = newCoupon - oldCoupon;
				
				DataManager.instance.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
				DataManager.instance.UpdatePlayerCarInfoDic(ans.GetRewardCarTableInfo().GetCarTable());
				DataManager.instance.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
				StageManager.instance.UpdatePlayerStageCurrentTable(stageCurTable);
				StageManager.instance.UpdatePlayerStageTable(stageTable);
				
				StageManager.instance.UpdatePlayerStageRaceWorldRankTable(stageRankTop, stageRankSurround);
				
				if(newLv <= 0)
				{
					newLv = oldLv;
				}
				else if(newLv > oldLv)
				{
					CylarixHubPlugin.CreateEvent(string.Empty, "level_up", "user_level", newLv);
				}
				
				int playerMissionStageClearReward = ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_STAGE_CLEAR_REWARD);
				PlayerDataManager.instance.bonusCoinPercentage = bonusPercent;
				ShowMissionRaceResult(needStageClearAnimation, oldLv, newLv, oldExp, newExp, oldCoin, newCoin, playerMissionStageClearReward, expCardValue);
			}
			else
			{
				ShowRaceErrorResult(ansResult);
			}
		});
	}
	
	/// <summary>
	/// The special mission request sends the mission number and difficulty instead of a stage key.
	/// Its answer also carries the mission progress that decides the trophy animation.
	/// </summary>
	public void RequestSpecialMissionRaceResult()
	{
		NetSender<tellalix.protocol.gc_ls_player_mission_race_finish_req, tellalix.protocol.gc_ls_player_mission_race_finish_ans> request = new NetSender<tellalix.protocol.gc_ls_player_mission_race_finish_req, tellalix.protocol.gc_ls_player_mission_race_finish_ans>();
		
		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAMERA, (int)GameSettings.instance.viewMode);
		request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		tellalix.protocol.player_request_info playerRequestInfo = request.GetReq().GetRequestInfo();
		
		int raceKey = this.raceData.raceNo;
		int nCarNo = this.raceData.carNo;
		int race_lap = this.raceData.racedLap._PlainValue;
		int carLv = this.raceData.carLv;
		int raced_time = (int)(this.raceData.raceTime[0]._PlainValue * 1000);
		int racePosition = this.racePosition;
		
		int missionNo = StageManager.instance.selectedSpecialMissionNo;
		int diff = StageManager.instance.selectedSpecialMissionDifficultyNo;
		
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_MISSIONNO, missionNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_KEY, raceKey);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_DIFFICLUTY, diff);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_NO, nCarNo);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_LAP, race_lap);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CAR_LEVEL, carLv);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACED_TIME, raced_time);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RESULT_POSITION, racePosition);
		playerRequestInfo.SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_RACE_SERVER_KEY, RaceManager.raceServerKey);
		
		request.GetReq().SetRequestInfo(playerRequestInfo);

		request.GetReq().GetRequestInfo().SetPropTable((Int16)tellalix.protocol.PLAYER_REQUEST_PROP.PLAYER_REQUEST_PROP_CLIENT_TYPE, 1);
		
		request.Send((ans) => 
		{
			int ansResult = ans.GetResult();
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			if(ansResult == ErrorCode.SUCCESS)
			{
				int achieveKey 			= ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_ACHIEVE_REF_NO);
				if(achieveKey > 0)
				{
					GoogleAchieveManager.SendAchievement(achieveKey);
				}
				
				Dictionary<Int16,Int32> answerDic = new Dictionary<Int16,Int32>(ans.GetAnswerInfo().GetPropTable());
				
				if(answerDic.ContainsKey((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_SELECT_ITEM_REF_NO))
				{
					limitedItemInfo = new tellalix.protocol.game_limited_item_info( ans.GetLimitedItemInfo());
					limitedItemDetailInfo = new tellalix.protocol.game_item_info( ans.GetLimitedItemInfo().GetItemInfo());
				}
				else
				{
					limitedItemInfo = null;
					limitedItemDetailInfo = null;
				}
				
				bool needStageClearAnimation = false;
				
				// Any positive condition value in the answer turns on the clear animation for this
				// mode.
				if( ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_CONDITION) > 0)
				{
					needStageClearAnimation = true;
				}
				
				int oldLv 				= DataManager.instance.playerLv;
				int newLv 				= ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_NO);
				int oldExp 				= DataManager.instance.playerExp;
				int newExp 				= ans.GetLevelInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP);
				int oldCoin 			= DataManager.instance.playerCoin;
				int newCoin 			= ans.GetMoneyInfo().GetPropTable((Int16)(tellalix.protocol.PLAYER_MONEY_PROP.PLAYER_MONEY_PROP_COIN));
				
				var expCardValue		= 0;
				int itemTypeSet			= 0;
				int itemCountSet		= 0;

				if( ans.GetCardTableInfo().GetCardTable().Count > 0 )
				{
					foreach( KeyValuePair<Int16, tellalix.protocol.player_card_info> playerCardEntry in ans.GetCardTableInfo().GetCardTable() )
					{
						if(GarageDataManager.IsExpCard(playerCardEntry.Key))
						{
							expCardValue += GarageDataManager.GetExpValue(playerCardEntry.Key);
						}
					}
				}
				DataManager.instance.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
				DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
				DataManager.instance.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
				
				/// 연속 업그레이드는 새로운 트로피일 때 전시한다.
				tellalix.protocol.player_mission_progress_info missionProgressOld = null;
				// The trophy animation plays only when an old progress entry exists and the step
				// rose without passing the mission's max step. Example: step 2 to 3 with a max of
				// 5 plays it, while a missing old entry does not. The comparison must run before
				// the progress table is updated.
				StageManager.instance.specialMissionProgressTable.GetProgressTable((Int16)missionNo, out missionProgressOld);
				int maxMissionStep = StageManager.instance.specialMissionTable.GetMissionTable()[(Int16)missionNo].GetPropTable((Int16)tellalix.protocol.PLAYER_MISSION_PROP.PLAYER_MISSION_PROP_MAX_STEP);
				if((missionProgressOld!= null) && missionProgressOld.GetPropTable ((Int16)tellalix.protocol.PLAYER_MISSION_PROGRESS_PROP.PLAYER_MISSION_PROGRESS_PROP_CUR_STEP) < ans.GetProgressInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_MISSION_PROGRESS_PROP.PLAYER_MISSION_PROGRESS_PROP_CUR_STEP) && ans.GetProgressInfo().GetPropTable ((Int16)tellalix.protocol.PLAYER_MISSION_PROGRESS_PROP.PLAYER_MISSION_PROGRESS_PROP_CUR_STEP) <= maxMissionStep)
				{
					StageManager.instance.needSPMTrophyAnimation = true;
				}
				else
				{
					StageManager.instance.needSPMTrophyAnimation = false;
				}
				StageManager.instance.UpdateSpecialMissionProgressTable(missionNo, ans.GetProgressInfo());
				
				if(newLv <= 0)
				{
					newLv = oldLv;
				}
				else if(newLv > oldLv)
				{
					CylarixHubPlugin.CreateEvent(string.Empty, "level_up", "user_level", newLv);
				}
				
				PlayerDataManager.instance.old_gameLeagueProgress = PlayerDataManager.instance.game_league_progress;
				PlayerDataManager.instance.old_gameCupProgress = PlayerDataManager.instance.game_cup_progress;
				PlayerDataManager.instance.old_gameClanProgress = PlayerDataManager.instance.game_clan_progress;
				
				PlayerDataManager.instance.game_league_progress = ans.GetAnswerInfo().GetPropTable((int)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_LEAGUE_PROGRESS);
				PlayerDataManager.instance.game_cup_progress = ans.GetAnswerInfo().GetPropTable( (int)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_CUP_PROGRESS );
				PlayerDataManager.instance.game_clan_progress = ans.GetAnswerInfo().GetPropTable( (int)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_GAME_CLAN_PROGRESS );

				int bonusPercent = ans.GetAnswerInfo().GetPropTable((Int16)tellalix.protocol.PLAYER_ANSWER_PROP.PLAYER_ANSWER_PROP_BONUS_COIN_PERCENTAGE);
				PlayerDataManager.instance.bonusCoinPercentage = bonusPercent;
				
				ShowMissionRaceResult(needStageClearAnimation, oldLv, newLv, oldExp, newExp, oldCoin, newCoin, itemTypeSet, expCardValue);
			}
			else if(ansResult == ErrorCode.RESULT_SPE_INVALID_MISSION_STATUS)
			{
				// The mission is no longer valid, so the popup clears the special mission flags
				// and returns to the main screen.
				OpenSpecialMissionEnd();
			}
			else
			{
				ShowRaceErrorResult(ansResult);
			}
		});
	}
	
	/// <summary>
	/// Fills the shared Mission panel. The level table lookups follow the cup path, and the
	/// needed-level entry newLv + 1 must exist when newExp is non-zero.
	/// </summary>
	private void ShowMissionRaceResult(bool success, int oldLv, int newLv, int oldExp, int newExp, int oldCoin, int newCoin, int lackTime, int expCardValue)
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/Mission(Clone)").gameObject;
		content.SetActive(true);
		
		int racePosition = this.racePosition;
		
		MissionResultHandler missionResult = content.GetComponent<MissionResultHandler>();
		
		int currentLevelNeedExp = DataManager.instance.gamePlayerLevelInfo[(Int16)oldLv].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
		int currentLevelOldExp = 0;
		int currentLevelOldNextNeedExp = 0;
		if( newExp == 0 ) // 만렙
		{
			currentLevelOldExp = currentLevelNeedExp;
			currentLevelOldNextNeedExp = currentLevelNeedExp;
		}
		else
		{
			currentLevelOldExp = DataManager.instance.gamePlayerLevelInfo[(Int16)newLv].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
			currentLevelOldNextNeedExp = DataManager.instance.gamePlayerLevelInfo[(Int16)(newLv + 1)].GetPropTable((Int16)(tellalix.protocol.PLAYER_LEVEL_PROP.PLAYER_LEVEL_PROP_ENDEXP));
		}
			
		int numOfLap = raceData.numOfLap._PlainValue;
					
		// Only Normal and Boss races pass their required place from missionParams[0]; other modes
		// pass 0.
		int stageRank = 0;
		switch(raceMode)
		{
			case RaceMode.Normal: 	stageRank = raceData.missionParams[0]; break;
			case RaceMode.Boss: 	stageRank = raceData.missionParams[0]; break;
		}
				
		missionResult.SetResult(	raceMode,
									success,														// 왼쪽 : 실패 / 오른쪽 성공
									racePosition,													// 현재 날짜에서 금일 순위
									raceData.racedLap._PlainValue,
									oldLv,															// 현재 레벨
									newLv,															// 변동 레벨
									oldExp,															// 현재 경험치
									newExp,															// 변동 경험치
									currentLevelNeedExp,											// 현재 레벨 필요 경험치
									currentLevelOldExp,												// 변동 레벨 필요 경험치
									currentLevelOldNextNeedExp,										// 변동 레벨에서 다음 레벨 필요 경험치
									newCoin - oldCoin,												// 경품(코인)
									numOfLap, 														// 총 랩수
									stageRank, 														// 미션 순위
									limitedItemInfo,
									limitedItemDetailInfo,
									lackTime,
									expCardValue
		);
	}
	
	/// <summary>
	/// Fills the clan mission panel with success, coins, the condition time and this race's time in
	/// milliseconds.
	/// </summary>
	private void ShowClanMissionRaceResult(bool success, 
										   int coin,
										   int conditionRaceTime,
									   	   int resultRaceTime)
	{
		GameObject content = resultGO.transform.Find("UI Root/Camera/Panel/ClanMission(Clone)").gameObject;
		content.SetActive(true);
		
		ClanMissionResultHandler missionResult = content.GetComponent<ClanMissionResultHandler>();
		
		missionResult.SetResult(success, coin, conditionRaceTime, resultRaceTime);
	}
	
	/// <summary>
	/// Marks the race finished, turns off steering input and the minimap, and moves the finish
	/// flags to local position (0, 4) before showing them.
	/// </summary>
	private void HUDRaceFinish()
	{
		raceIsFinished = true;
		
		script_uiInputHandler.Disable();
		ui_object_MiniMap.SetActive(false);
		
		Vector3 localPos = ui_display_Flags.transform.localPosition;
		localPos.x = 0f;
		localPos.y = 4f;
		ui_display_Flags.transform.localPosition = localPos;
		ui_display_Flags.SetActive(true);
	}
	
	/// <summary>
	/// Turns off steering input and destroys the in-race HUD objects. It then unloads unused assets
	/// and forces a garbage collection before the result screens load.
	/// </summary>
	private void HUDKill()
	{
		if(gameObject.GetComponent<CarControllerUserInput>() != null)
			gameObject.GetComponent<CarControllerUserInput>().enabled = false;
		
		Destroy(ui_object_Inputs);
		Destroy(ui_object_MiniMap);
		Destroy(ui_display_Flags);
		Destroy(ui_object_RaceCountdown);
		Destroy(goSliderPanel);
		
		Resources.UnloadUnusedAssets();
		
		System.GC.Collect();
	}
	
	/// <summary>
	/// Slides the team skill panel to x = -203 to show it or to x = -750 to hide it, over 0.5 s.
	/// Hiding also starts the nitro gauge blink. When showing, a one-shot finish handler starts the
	/// label blink.
	/// </summary>
	public void ActiveTeamSkill(bool active)
	{	
		Vector3 trPosition;
		if(active)
		{
			trPosition = new Vector3(-203, -230, 0);
			
		} else {
			trPosition = new Vector3(-750, -230, 0);
			AnimateNitro(true);
		}
		TweenPosition tween = TweenPosition.Begin(trTeamSkill.gameObject, 0.5f, trPosition);
		
		if(active)
		{
			EventDelegate.Add(tween.onFinished, OnTeamSkillTweenFinish, true);			
		}
	}
	
	/// <summary>
	/// Loads the crew master's icon from its asset bundle into the team skill texture. The null
	/// check covers the HUD being torn down before the load finishes.
	/// </summary>
	public IEnumerator PrepareManager()
	{	
		UITexture texManager = trTeamSkill.Find("Texture").GetComponent<UITexture>();
		
		int managerNo = DataManager.instance.playerCrewSetInfo.GetPropTable((Int16)tellalix.protocol.PLAYER_CREW_SET_PROP.PLAYER_CREW_SET_PROP_CREW_MASTER_NO);
		
		var textureName = CrewDataManager.instance.GetCrewTextureNameString(managerNo);
		
		yield return StartCoroutine
		(
			AssetBundleManager.instance.LoadTexture("CrewIcon", textureName, (texture)=>
			{
				if(texManager != null)
				{
					texManager.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					texManager.mainTexture = texture;
				}
			})
		);
	}
	
	public void OnTeamSkillTweenFinish()
	{
		StartCoroutine(ChangeTeamSkillSprite());
	}
	
	/// <summary>
	/// Blinks the team skill label three times, 0.2 s per frame and 1.2 s in all, and then slides
	/// the panel back out.
	/// </summary>
	private IEnumerator ChangeTeamSkillSprite()
	{
		float sec = 0.2f;
		
		trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event_on";
		yield return new WaitForSeconds(sec);
		
		trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event";
		yield return new WaitForSeconds(sec);

		trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event_on";
		yield return new WaitForSeconds(sec);
		
		trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event";
		yield return new WaitForSeconds(sec);
		
		trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event_on";
		yield return new WaitForSeconds(sec);
		
		trTeamSkill.Find("Label/Sprite").GetComponent<UISprite>().spriteName = "ig_event";
		yield return new WaitForSeconds(sec);
		
		ActiveTeamSkill(false);	
	}
	
	public void OnCrewSkip()
	{
		if(baseGameLogic != null)
			baseGameLogic.OnCrewSkip();
	}
	
	public void StartRaceCountdown()
	{
		script_uiRaceCountdownHandler.StartCountdown();
	}
	
	public void InitialiseMiniMap(int map)
	{
		script_uiMiniMapHandler.Initialise(map);
	}
	
	public void LinkCarToMiniMap(int car, Transform tf, bool local)
	{
		script_uiMiniMapHandler.LinkCarToMiniMap(car, tf, local);
	}
	
	// Cosemetic Public Functions
	public void FireNitro()
	{
		script_uiInputHandler.FireNitro();
	}
	
	public void AddNitro()
	{
		script_uiInputHandler.AddNitro();
	}
	
	public void SetAvailableNitros(int nitros)
	{
		script_uiInputHandler.SetAvailableNitros(nitros);
	}
	
	public void SetMaxNitros(int maxNitros)
	{
		script_uiInputHandler.SetMaxNitros(maxNitros);
	}
	
	/// <summary>
	/// Turns the raw speed into a display value by multiplying by 100, flooring and
	/// integer-dividing by 12. Example: 10 shows "83 km/h", and with miles it is 621.37 floored to
	/// 621, divided by 12, giving "51 MPH".
	/// </summary>
	public void SetSpeed(float s )
	{
		if( CurrentSpeed == null )
			return;

		if (!GameSettings.instance.MPH)
		{	
			int tempS = Mathf.FloorToInt(s * 100)/12;
			CurrentSpeed.GetComponent<UILabel>().text = tempS + " km/h";
		}
		else
		{
			int tempS = Mathf.FloorToInt(s * 100 * 0.62137f)/12;
			CurrentSpeed.GetComponent<UILabel>().text = tempS + " MPH";            	
		}
	}
	
	/// <summary>
	/// Writes "/" and the total onto the position label. The Elimination branch of SetRank compares
	/// against this exact text.
	/// </summary>
	public void SetPlayerCount(int current, int total)
	{
		if(TotalPos == null)
			return;

		TotalPos.GetComponent<UILabel>().text =  "/" + total;
	}
	
	/// <summary>
	/// Places outside 1 to 8 are ignored. Otherwise the place is shown, and in Normal and Boss
	/// races it turns red with a warning when it is worse than the required place: with a required
	/// place of 3, a place of 4 warns and 3 clears it.
	/// </summary>
	public void SetRank(int racePos)
	{
		if(racePos <= 0 || racePos > 8)
			return;

		CurrentPos.text = racePos.ToString();
		
		if(raceMode == RaceMode.Normal || raceMode == RaceMode.Boss)
		{
			int stageRank = raceData.missionParams[0];
			
			if(stageRank < racePos)
			{
				remainTimeText.color = Color.red;
				remainTimeText.text = Localization.Localize("MIG_ELIMINATION_WARNING");
				
				CurrentPos.color = Color.red;
			}
			else
			{
				remainTimeText.text = string.Empty;
				CurrentPos.color = Color.white;
			}
		}
		else if(raceMode == RaceMode.Elimination)
		{
			// TotalPos is set to "/" plus the total, so the place gets the same "/" in front
			// before it is compared with that label text as a string.
			if(TotalPos.GetComponent<UILabel>().text == "/" + racePos.ToString())
			{
				remainTimeText.color = Color.red;
				remainTimeText.text = Localization.Localize("MIG_ELIMINATION_WARNING");
				
				CurrentPos.color = Color.red;
			}
			else
			{
				remainTimeText.text = string.Empty;
				CurrentPos.color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// The coroutine is started by name so that it can be stopped by the same name. Stopping it
	/// restores the normal gauge background.
	/// </summary>
	public void AnimateNitro(bool active)
	{
		if(active) 
		{
			StartCoroutine("SpriteChange");
		} else
		{
			StopCoroutine("SpriteChange");
			sliderNitro.transform.Find("Background").GetComponent<UISprite>().spriteName = "hud_nitro_gauge_bg";
		}
	}
	
	/// <summary>
	/// Swaps the gauge background between the team skill sprite and the normal one every 0.3 s
	/// until AnimateNitro(false) stops it.
	/// </summary>
	private IEnumerator SpriteChange()
	{
		bool skillSprite = true;
		
		while(true) 
		{	
			if(skillSprite)
			{
				sliderNitro.transform.Find("Background").GetComponent<UISprite>().spriteName = "hud_nitro_gauge_team_skill";
				skillSprite = false;
			}
			else
			{
				sliderNitro.transform.Find("Background").GetComponent<UISprite>().spriteName = "hud_nitro_gauge_bg";
				skillSprite = true;
			}
			yield return new WaitForSeconds(0.3f);
		} 
	}
	
	public void InitNitro( float nitroVol )
	{
		sliderNitro.value = nitroVol;
	}
	
	public void SetNitro( float nitroVol )
	{
		sliderNitro.value = nitroVol;
	}
	
	public void SetSpeed3( float speed3 )
	{
		if(GameSettings.instance.testBedLaunched)
            labelSpeed3.text = "speed3 : " + speed3;
	}
	
	/// <summary>
	/// Splits seconds into minutes, seconds and hundredths. Example: 75.25 gives 1, 15 and 25,
	/// shown as " 01:15:25".
	/// </summary>
	public void SetRemainTime(float time)
	{
		int mm = Mathf.FloorToInt(time/60);
		int ss = Mathf.FloorToInt(time%60);
		int MS = Mathf.FloorToInt(time * 100 % 100);

		if(remainTimeText)
			remainTimeText.text = " " + string.Format("{0}:{1}:{2}", mm.ToString("00"), ss.ToString("00"), MS.ToString("00"));
	}
	
	public void HideRemainTime()
	{
		if(remainTimeText)
			remainTimeText.gameObject.SetActive(false);
	}

	/// <summary>
	/// The short form drops messages after the finish and shows them as not skippable in the
	/// default white.
	/// </summary>
	public void ShowMessage(string message, float time)
	{
		if(raceIsFinished)
			return;
		
		ShowMessage(message, time, false);
	}
	
	/// <summary>
	/// Shows the message.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	/// <param name='time'>
	/// Time.
	/// </param>
	/// <param name='skippable'>
	/// Skippable.
	/// </param>
	public void ShowMessage(string message, float time, bool skippable, Color? color = null)
	{
		// If no message is showing, this one appears at once and is hidden after time seconds. If
		// one is showing, a skippable message is dropped and any other waits for the label to free
		// up.
		if(messageText == null || raceIsFinished)
			return;

		if(messageText.gameObject.activeSelf == false)
		{
			messageText.gameObject.SetActive(true);
			messageText.text = message;
			messageText.color = color != null ? color.Value : Color.white;
			StartCoroutine( HideMessage( time ) );
		}
		else if(skippable == false)
		{
			StartCoroutine(WaitForMessage(message, time));
		}
	}
	
	/// <summary>
	/// Polls every 0.1 s until the current message hides, then shows the waiting one through the
	/// short overload. A queued message therefore appears in white.
	/// </summary>
	private IEnumerator WaitForMessage(string message, float time)
	{
		if(messageText == null)
			yield return null;
		
		while(messageText && messageText.gameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.1f);
		}

		ShowMessage(message, time);
	}

	/// <summary>
	/// Waits for the display time, then clears the label and hides it, which lets any waiting
	/// message show next.
	/// </summary>
	public IEnumerator HideMessage( float time )
	{
		if(messageText == null || raceIsFinished)
			yield return null;

		yield return new WaitForSeconds(time);
		
		messageText.text = string.Empty;
		messageText.gameObject.SetActive(false);
	}
	
	private void EndRaceResultsList()
	{
		
	}
	
	/// <summary>
	/// Pause requests are ignored while a Loading object is active, after the finish and before
	/// BaseGameLogic allows pausing.
	/// </summary>
	public void OnPause()
	{
		if(GameObject.Find("Loading") != null && GameObject.Find("Loading").activeSelf)
		{
			return;
		}
		
		if(raceIsFinished == false && BaseGameLogic.pauseReady)
		{
			GlobalEventController.PauseGame( true );
			baseGameLogic.pauseStartSound();
		}
	}
	
	public void OnPauseClose()
	{
		baseGameLogic.ChangeStartSoundVolume();
		GlobalEventController.PauseGame( false );
	}
	
	/// <summary>
	/// Leaving during the tutorial is blocked. Otherwise the game resumes and the mission animation
	/// flags are cleared, any recording stops, two-device rivals are told, and StatTest races
	/// return to the initial scene instead of main.
	/// </summary>
	public void OnRaceEnd()
	{
		if(DataManager.instance.tutorial != 0)
			return;
		GlobalEventController.PauseGame( false );
		if(GameManager.needMissionAnimation == true)
		{
			GameManager.needMissionAnimation = false;
		}
		
		if(GameManager.needSpecialMissionAnimation == true)
		{
			GameManager.needSpecialMissionAnimation = false;
		}
		
		if(Everyplay.IsRecording())
			Everyplay.StopRecording();

		if(GameManager.isPlayBlueToothRace)
		{
			NetworkGameManager.instance._networkView.RPC("OnForceStopInGame", RPCMode.Others);
		}

		if(raceMode == RaceMode.StatTest)
		{
			TransitionManager.instance.TransitionRaceToInitial();
		}
		else
		{
			TransitionManager.instance.TransitionRaceToMain();
		}
	}
	
	/// <summary>
	/// Retry is blocked during the tutorial and in two-device races. It clears the same flags as
	/// OnRaceEnd, then marks the race as a retry and returns to main.
	/// </summary>
	public void OnRaceRetry(GameObject goButton)
	{
		if(DataManager.instance.tutorial != 0)
			return;
		if(GameManager.isPlayBlueToothRace)
			return;
		GlobalEventController.PauseGame( false );
		
		if(GameManager.needMissionAnimation == true)
		{
			GameManager.needMissionAnimation = false;
		}
		
		if(GameManager.needSpecialMissionAnimation == true)
		{
			GameManager.needSpecialMissionAnimation = false;
		}
		
		if(Everyplay.IsRecording())
			Everyplay.StopRecording();

		GameManager.isRaceRetry = true;
		TransitionManager.instance.TransitionRaceToMain();
	}
	
	/// <summary>
	/// Swaps the pause screen for the option screen. OnOptionClose swaps them back.
	/// </summary>
	public void OnOptionOpen(GameObject goButton)
	{
		goPause.SetActive(false);
		goOption.SetActive(true);
		
		isOptionOpen = true;
	}
	
	/// <summary>
	/// Stores the slider value in the setting for the active camera toggle and control mode: top or
	/// behind, wheel or arrow.
	/// </summary>
	public void OnSensitivityChange()
	{
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.TopWheelSensitivity = sliderSensitivity.value;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.TopArrowSensitivity = sliderSensitivity.value;	
			}
		}
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.BehindArrowSensitivity = sliderSensitivity.value;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.BehindWheelSensitivity = sliderSensitivity.value;
			}
		}
	}
	
	/// <summary>
	/// Only switches from wheel to arrow, so pressing Next in arrow mode does nothing. The Previous
	/// arrow turns orange and Next grey to show which way can still be pressed, and the slider
	/// loads the arrow sensitivity for the active view.
	/// </summary>
	public void OnControlNext()
	{
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
				
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity; 
			}
		}
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
				
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity; 
			}
		}
	}
	
	/// <summary>
	/// The mirror of OnControlNext: it only switches from arrow to wheel, greys Previous,
	/// highlights Next and loads the wheel sensitivity for the active view.
	/// </summary>
	public void OnControlPre()
	{
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				return;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
				
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}

			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity;
			}
		}
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				return;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
				
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
			}
			else
			{
				return;
			}

			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity;
			}
		}
	}
	
	/// <summary>
	/// Toggle callbacks also fire when a toggle turns off, so the guard acts only on the top toggle
	/// turning on. It then sets the top view and shows the control panel and sensitivity for the
	/// current mode.
	/// </summary>
	public void OnCamearaTop()
	{
		if(!toggleTop.value)
			return;
		
		m_txViewTopSample.gameObject.SetActive(true);
		m_txViewBackSample.gameObject.SetActive(false);
		
		GameSettings.instance.viewMode = GameSettings.ViewMode.TOP_VIEW;
		
		if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
		{
			trTopWheelControl.gameObject.SetActive(true);
			trTopArrowControl.gameObject.SetActive(false);
			trTopSliderControl.gameObject.SetActive(false);
			sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity; 
			trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
			trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
		}
		else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
		{
			trTopWheelControl.gameObject.SetActive(false);
			trTopArrowControl.gameObject.SetActive(true);
			trTopSliderControl.gameObject.SetActive(false);
			sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity; 
			trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
			trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
		}
		
		trControlMode.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Same as OnCamearaTop for the behind view. The shared wheel and arrow panels and the behind
	/// sensitivity values are used.
	/// </summary>
	public void OnCamearaBehind()
	{
		if(!toggleBehind.value)
			return;

        m_txViewTopSample.gameObject.SetActive( false );
        m_txViewBackSample.gameObject.SetActive( true );

		GameSettings.instance.viewMode = GameSettings.ViewMode.BEHIND_VIEW;
		
		if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
		{
			trTopWheelControl.gameObject.SetActive(true);
			trTopArrowControl.gameObject.SetActive(false);
			trTopSliderControl.gameObject.SetActive(false);
			sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity; 
			trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
			trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
		}
		else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
		{
			trTopWheelControl.gameObject.SetActive(false);
			trTopArrowControl.gameObject.SetActive(true);
			trTopSliderControl.gameObject.SetActive(false);
			sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity; 
			trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
			trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
		}
		
		trControlMode.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Stores the mute toggle, saves the settings and re-applies the music volume on the main
	/// camera's audio handler, if both exist.
	/// </summary>
	public void OnBGMMute()
	{
		if(trToggleBgmMute.GetComponent<UIToggle>().value)
		{
			GameSettings.instance.bgmMute = true;
		} else if(!trToggleBgmMute.GetComponent<UIToggle>().value)
		{
			GameSettings.instance.bgmMute = false;
		}
		
		GameSettings.instance.SavePrefs();
		
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		
		if(mainCamera != null)
		{
			AudioHandler audioHandler = mainCamera.GetComponent<AudioHandler>();
			
			if(audioHandler != null)
			{
				audioHandler.changeMusicVolume(GameSettings.instance.GetMusicPlayVol());
			}
		}
	}
	
	/// <summary>
	/// Stores the mute toggle and re-applies the effect volume to every active sound player and
	/// audio handler. Unlike OnBGMMute, it does not save the settings here.
	/// </summary>
	public void OnSoundMute()
	{
		if(trToggleSoundMute.GetComponent<UIToggle>().value)
		{
			GameSettings.instance.soundMute = true;
		} else if(!trToggleSoundMute.GetComponent<UIToggle>().value)
		{
			GameSettings.instance.soundMute = false;
		}
		
		UISoundEffectPlayer[] soundEffects = NGUITools.FindActive<UISoundEffectPlayer>();
		foreach( UISoundEffectPlayer sound in soundEffects )
			sound.ChangeVolume( GameSettings.instance.GetSoundPlayVol() );
		
		AudioHandler[] audioEffects = NGUITools.FindActive<AudioHandler>();
		foreach( AudioHandler sound in audioEffects )
			sound.changeSoundVolume( GameSettings.instance.GetSoundPlayVol() );
	}
	
	/// <summary>
	/// Saves the slider into the setting for the active view and control mode, applies flip and
	/// MPH, and sets the player car's steering speed. It then saves the settings and returns to the
	/// pause screen.
	/// </summary>
	public void OnOptionClose()
	{
		float max = 0f;
		float min = 0f;

		if(toggleBehind.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.BehindWheelSensitivity = sliderSensitivity.value;
				max = GameSettings.instance.behindWheelSensitivityMax;
				min = GameSettings.instance.behindWheelSensitivityMin;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.BehindArrowSensitivity = sliderSensitivity.value;
				max = GameSettings.instance.behindArrowsensitivityMax;
				min = GameSettings.instance.behindArrowsensitivityMin;
			}
		}
		else if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.TopWheelSensitivity = sliderSensitivity.value;
				max = GameSettings.instance.topWheelSensitivityMax;
				min = GameSettings.instance.topWheelSensitivityMin;
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.TopArrowSensitivity = sliderSensitivity.value;
				max = GameSettings.instance.topArrowSensitivityMax;
				min = GameSettings.instance.topArrowSensitivityMin;
			}
		}
			GameSettings.instance.flip = toggleFlip.value;
			GameSettings.instance.MPH = toggleMPH.value;
		
		SetFlip(GameSettings.instance.flip);
		
		// The steering speed maps the 0 to 1 slider onto the chosen setting's min to max range.
		// Example: 0.5 with min 2 and max 6 gives 4. A mode with no match leaves both at 0, giving
		// 0.
		GameObject car0 = GameObject.Find("Car0");
		if(car0 != null)
			car0.GetComponent<CarBaseLogic>().CarSteerSpeed = sliderSensitivity.value * (max - min) + min;
		
		GameSettings.instance.SavePrefs();
		
		goPause.SetActive(true);
		goOption.SetActive(false);
		
		isOptionOpen = false;

		UISoundEffectPlayer[] soundEffects = NGUITools.FindActive<UISoundEffectPlayer>();
		foreach( UISoundEffectPlayer sound in soundEffects )
			sound.ChangeVolume( GameSettings.instance.GetSoundPlayVol() );
	}

	/// <summary>
	/// Copies the chosen quality name into the popup list's Current label.
	/// </summary>
	public void OnQualityItem()
	{
		UIPopupList popupList = goOption.transform.Find("Quality/QualityLevel") .GetComponent<UIPopupList>();
		goOption.transform.Find("Quality/QualityLevel/Current") .GetComponent<UILabel>().text = popupList.value;		
	}
	
	/// <summary>
	/// Shows the quality tab with the current frame-rate target, and refills the quality list from
	/// Unity's quality level names with the active level selected. It then loads the engine sound,
	/// particle and shadow toggles.
	/// </summary>
	public void OnQualityTab()
	{
		if(!toggleQuality.value)
			return;
		
		trControls.gameObject.SetActive(false);
		trSound.gameObject.SetActive(false);
		trQuality.gameObject.SetActive(true);
		
		goOption.transform.Find("Quality/Input/Value").GetComponent<UILabel>().text = Application.targetFrameRate.ToString();
		
		UIPopupList popupList = goOption.transform.Find("Quality/QualityLevel") .GetComponent<UIPopupList>(); 
		popupList.items.Clear();
		string[] names = QualitySettings.names;
		for (int i = 0; i < names.Length; i++) 	{
			popupList.items.Add (names [i]);
		}
		popupList.value = names [QualitySettings.GetQualityLevel ()];

		toggleEngineSound.value = GameSettings.instance.enableEngineSound;
		toggleParticle.value = GameSettings.instance.enableParticle;
		toggleShadow.value = GameSettings.instance.enableShadow;
	}
	
	/// <summary>
	/// Stores and applies the music volume, then keeps the mute toggle in step: a slider at 0 turns
	/// mute on, and any value above 0 turns it off. It then saves the settings.
	/// </summary>
	public void OnBGMVolumeChange()
	{
		GameSettings.instance.user_settings_MusicVolume = bgmSlider.value;
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		
		if(mainCamera != null)
		{
			AudioHandler audioHandler = mainCamera.GetComponent<AudioHandler>();
			
			if(audioHandler != null)
			{
				audioHandler.changeMusicVolume( bgmSlider.value );
			}
		}
		if(bgmSlider.value == 0 && !trToggleBgmMute.GetComponent<UIToggle>().value)
		{
			trToggleBgmMute.GetComponent<UIToggle>().value = true;
		}
		else if(bgmSlider.value > 0 && trToggleBgmMute.GetComponent<UIToggle>().value)
		{
			trToggleBgmMute.GetComponent<UIToggle>().value = false;
		}
		GameSettings.instance.SavePrefs();
	}
	
	/// <summary>
	/// Shows the controls tab and sets the camera toggle, sensitivity slider, arrow colours and
	/// control panel from the saved view and control mode, followed by the flip and MPH toggles.
	/// </summary>
	public void OnControlTab()
	{
		if(!toggleControl.value)
			return;
		
		trControls.gameObject.SetActive(true);
		trSound.gameObject.SetActive(false);
		trQuality.gameObject.SetActive(false);
		
		if(GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
		{			
			toggleTop.value = true;
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.TopWheelSensitivity; 
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				trTopWheelControl.gameObject.SetActive(true);
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.TopArrowSensitivity;
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trTopArrowControl.gameObject.SetActive(true);
			}
		}
		else if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
		{
			toggleBehind.value = true;

			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sliderSensitivity.value = GameSettings.instance.BehindWheelSensitivity; 
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = orange;
				trTopWheelControl.gameObject.SetActive(true);
			}
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sliderSensitivity.value = GameSettings.instance.BehindArrowSensitivity; 
				trControlPre.Find("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find("Arrow").GetComponent<UISprite>().color = Color.gray;
				trTopArrowControl.gameObject.SetActive(true);
			}
		}
		
		if(GameSettings.instance.flip)
		{
			toggleFlip.value = true;
		}
		else
		{
			toggleFlip.value = false;
		}
		
		if(GameSettings.instance.MPH)
		{
			toggleMPH.value = true;
		}
		else
		{
			toggleMPH.value = false;
		}
	} 
	
	/// <summary>
	/// Shows the sound tab and loads both sliders and the mute toggles from the settings. If the
	/// music slider has no listeners yet, Update is asked to attach them a few frames later.
	/// </summary>
	public void OnSoundTab()
	{
		if(!toggleSound.value)
			return;
		
		trControls.gameObject.SetActive(false);
		trSound.gameObject.SetActive(true);
		trQuality.gameObject.SetActive(false);
		
		bgmSlider.value = GameSettings.instance.user_settings_MusicVolume;
		soundSlider.value = GameSettings.instance.user_settings_SoundVolume;
		
		if(GameSettings.instance.bgmMute)
		{
			trToggleBgmMute.GetComponent<UIToggle>().value = true;
		}
		
		if(GameSettings.instance.soundMute)
		{
			trToggleSoundMute.GetComponent<UIToggle>().value = true;
		}
		
		if(bgmSlider.onChange.Count == 0)
		{
			needAddCallBack = true;
		}
	}
	
	/// <summary>
	/// Keeps the effect mute toggle in step with the slider, just as OnBGMVolumeChange does for
	/// music, then stores the volume and applies it to every active sound player and audio handler.
	/// </summary>
	public void OnSoundVolumeChange()
	{
		if(soundSlider.value == 0 && !trToggleSoundMute.GetComponent<UIToggle>().value)
		{
			trToggleSoundMute.GetComponent<UIToggle>().value = true;
		}
		else if(soundSlider.value > 0 && trToggleSoundMute.GetComponent<UIToggle>().value)
		{
			trToggleSoundMute.GetComponent<UIToggle>().value = false;
		}
		GameSettings.instance.user_settings_SoundVolume = soundSlider.value;
		
		UISoundEffectPlayer[] soundEffects = NGUITools.FindActive<UISoundEffectPlayer>();
		foreach( UISoundEffectPlayer sound in soundEffects )
			sound.ChangeVolume( GameSettings.instance.GetSoundPlayVol() );
		
		AudioHandler[] audioEffects = NGUITools.FindActive<AudioHandler>();
		foreach( AudioHandler sound in audioEffects )
			sound.changeSoundVolume( GameSettings.instance.GetSoundPlayVol() );
	}
}
