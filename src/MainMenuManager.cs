/*
 * Chooses and loads the first UI screen when the main menu starts, based on tutorial progress and
 * static GameManager flags. Start checks the tutorial states first, then the one-shot redirects
 * (parts purchase, garage, race retry), then the ongoing play modes, and otherwise falls back to
 * the main screen. One-shot flags are cleared as they are used. The finally block runs on every
 * path, including the early returns, so goCamera is set and the loading screen is hidden whichever
 * branch runs.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour {
	GameObject goCamera;
	public UIHelp uiHelp;

	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
		}
	}

	void Awake() {

		uiHelp = transform.Find("Camera/Panel-HelpPopup").GetComponent<UIHelp>();

		// Sets the frame rate used while the menu UI is showing.
		Application.targetFrameRate = Common.Def.InUIFrameRate;
	}

	void Start () {
		try {
			// With the final tutorial reached and tutorialIndex 0, the Mission screen loads only
			// after the server skip request reports success.
			if (DataManager.instance.tutorial == (int)Define.FirstTutorialPlay.Final && GameManager.tutorialIndex == 0) {
				DataManager.instance.RequestTutorialSkip(this.OnTutorialSkipComplete);
				return;
			} else if (DataManager.instance.tutorial == (int)Define.FirstTutorialPlay.Training && GameManager.tutorialIndex == 0) {

				StartCoroutine(LoadUI("UIMission", "Mission"));
				return;
			}

			// These redirects leave mission, league and challenge play and reset the default path
			// to the main menu before opening their screen.
			if(GameManager.isGoPurchaseParts || GameManager.isGoGarage || GameManager.isRaceRetry) {
				GameManager.isPlayMission = false;
				GameManager.isPlayLeague = false;
				GameManager.isPlayChallenge = false;
				GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;

				if(GameManager.isGoPurchaseParts) {
					GameManager.isGoPurchaseParts = false;
					StartCoroutine(LoadUI("UIGacha", "Gacha"));
				} else if(GameManager.isGoGarage) {
					GameManager.isGoGarage = false;
					StartCoroutine(LoadUI("Garage", "Garage"));
				} else if(GameManager.isRaceRetry) {
					GameManager.isRaceRetry = false;

					// A race retry opens the dual garage with garage mode turned off.
					GameManager.isGarageMode = false;
					StartCoroutine(LoadUI("UIDualGarage", "DualGarage"));				
				}
			} else if(GameManager.isPlayClanMission) {
				StartCoroutine(LoadUI("UIClanMission", "ClanMission"));
			} else if (GameManager.isPlayMission) {
				StartCoroutine(LoadUI("UIMission", "MissionStage"));
			} else if(GameManager.isPlaySpecialMission) {
				// A special mission returns to the same MissionStage prefab as a normal mission.
				StartCoroutine(LoadUI("UIMission", "MissionStage"));
			} else if (GameManager.isPlayLeague) {
				// Only Professional progress opens the full league screen; any other value opens
				// the amateur one.
				if(LeagueManager.instance.LeagueProgress == (int)Define.LeagueProgress.Professional) {
					StartCoroutine(LoadUI("UILeague", "League"));
				} else{
					StartCoroutine(LoadUI("UILeague", "LeagueAmateur"));
				}
			} else if (GameManager.isPlayChallenge) {
				StartCoroutine(LoadUI("UICup", "UIChallengeCup"));
			} else if(GameManager.goToSpecialMissionMain){
				GameManager.goToSpecialMissionMain = false;
				StartCoroutine(LoadUI("UIMission", "UISpecialMissionMain"));
			} else if(GameManager.isPlayClanMatchRecord){
				StartCoroutine(LoadUI("UIClan", "PracticeRace"));
			} else if(GameManager.isPlayClanMatchAttack || GameManager.isPlayClanMatchDefence){
				StartCoroutine(LoadUI("UIClan", "ClanRace"));
			} else if(GameManager.goClanner) {
				GameManager.goClanner = false;
				StartCoroutine(LoadUI("UIClan", "Clanner"));
			} else if(GameManager.isPlayPracticeRace) {
				StartCoroutine(LoadUI("UIPractice", "Practice"));
			}else if(GameManager.isPlayBlueToothRace) {

				StartCoroutine(LoadUI("UIBlueTooth", "BlueTooth"));
			} else {
				StartCoroutine(LoadUI("UIMain", "Main"));
			}
		} finally {
			goCamera = transform.Find("Camera").gameObject;

			TransitionManager.instance.HideLoadingScreen(0.2f);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void OnTutorialSkipComplete( int result ) {
		// Any other result loads nothing, so no screen is added.
		if ( result == Common.ErrorCode.SUCCESS ) {
			StartCoroutine(LoadUI("UIMission", "Mission"));			
		}
	}

	public void OnStageInfo( int result ) {
		if ( result == Common.ErrorCode.SUCCESS ) {
			// Sets up race 1 in mission mode before opening the dual garage.
			StageManager.instance.raceNo = 1;
			GameManager.raceMode = GameManager.RaceMode.RACE_MISSION;
			GameManager.isGarageMode = false;
			StartCoroutine(LoadUI("UIDualGarage", "DualGarage"));
		}
	}

	public void OnMissionClick() {		
		StartCoroutine(LoadUI("UIMission", "Mission"));
	}

	public void OnMainClick() {
		StartCoroutine(LoadUI("UIMain", "Main"));
	}

	public void OnGarageClick() {	
	}

	public static void EnableTouch(bool enable) {
		// Touch and the back key are switched together on the camera that is current at call time.
		UICamera.currentCamera.GetComponent<UICamera>().useTouch = enable;
		BackKeyEventHandler.isEnableBackKey = enable;
	}

	public void OnMainReloading() {
		StartCoroutine(LoadUI("UIMain", "Main"));
	}

	public IEnumerator LoadUI(string bundleName, string assetName) {
		GameObject pref = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(bundleName, assetName, ( GameObject result ) => {
			pref = result;
		}));

		// A failed load leaves a null prefab, and then nothing is added under the camera.
		if (pref != null) {
			NGUITools.AddChild(goCamera, pref);
		}
	}

}
