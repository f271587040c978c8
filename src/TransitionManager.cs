/*
 * Keeps one persistent scene switcher that tracks the previous and current scene names and loads
 * scenes either by name or from a track asset bundle. Transition methods either show a typed
 * loading screen or call the matching Complete method at once, and the Complete methods choose the
 * target and call LoadLevel. After each load, OnLevelWasLoaded sets a flag that the next Update
 * consumes to release bundles the new scene no longer needs. Leaving a race may first wait for a
 * recording to stop and its sharing modal to close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransitionManager : MonoBehaviour {
	#region SINGLETON
	static TransitionManager m_instance = null;

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads; later copies destroy
	/// their GameObject, so OnAwake runs only once.
	/// </summary>
	void Awake()
	{
		if (m_instance == null)
		{
			m_instance = this;
			DontDestroyOnLoad(gameObject);
			OnAwake();
		}
		else
		{
			Destroy(gameObject);
		}

	}

	void Start()
	{
		if (m_instance == this)
		{
			OnStart();
		}
	}

	public static TransitionManager instance
	{
		get {
			return m_instance;
		}
	}
	#endregion

	#region Transition Logic

	private static AsyncOperation m_async;
	private static float m_asyncProgress;

	/// <summary>
	/// Reading refreshes the cache from the pending async load and returns it, or returns 0 when no
	/// load is held. Writing 0 drops the held operation, so reads return 0 until the next bundle
	/// load starts.
	/// </summary>
	public static float loadLevelAsyncProgress
	{
		get {
			if (m_async != null)
			{
				m_asyncProgress = m_async.progress;
				return m_asyncProgress;
			}

			return 0.0f;
		}
		set {
			if ( value == 0.0f )
			{
				m_async = null;
			}
			m_asyncProgress = value;
		}
	}

	private string m_prevSceneName = null;
	private string m_currentSceneName = null;

	AssetBundle mainMenu = null;
	AssetBundle trackScene = null;

	public string prevSceneName {
		get {
			return m_prevSceneName;
		}
	}

	public string currentSceneName {
		get {
			return m_currentSceneName;
		}
	}


	private void OnAwake()
	{
		m_prevSceneName		= "Splash";
		m_currentSceneName	= "Initial";
	}

	private void OnStart()
	{
	}
	#endregion
	bool levelLoaded;
	/// <summary>
	/// Only sets a flag here; the next Update clears it before unloading, so each load is handled
	/// once.
	/// </summary>
	void OnLevelWasLoaded()
	{
		levelLoaded = true;
	}

	void Update () {
		if (levelLoaded) {
			levelLoaded = false;
			LevelWasLoaded();
		}
		OnUpdate();
	}

	private void OnUpdate()
	{
	}

	/// <summary>
	/// Any scene other than Initial, Splash or MainMenu counts as a track. The track bundle is
	/// released with Unload(false), which keeps objects already loaded from it, and the field is
	/// cleared so the next race fetches the bundle again. Loading MainMenu releases the main-menu
	/// bundle the same way, and Initial or Splash release nothing.
	/// </summary>
	private void LevelWasLoaded()
	{
		if (Application.loadedLevelName != "Initial" && Application.loadedLevelName != "Splash" && Application.loadedLevelName != "MainMenu")
		{
			if (trackScene != null)
			{
				trackScene.Unload(false);
				trackScene = null;
			}
		}
		else if (Application.loadedLevelName == "MainMenu")
		{
			if (mainMenu != null)
			{
				mainMenu.Unload(false);
				mainMenu = null;
			}
		}
	}


	#region LoadingScreen Members

	public void HideLoadingScreen()
	{
		LoadingScreenController.instance.HideLoadingScreen();
	}

	#endregion

	public void HideLoadingScreen(float delay)
	{
		StartCoroutine(HideLoadingScreenWaitFor(delay));

	}

	/// <summary>
	/// The end of the frame passes before the delay is counted, so even a delay of 0 hides the
	/// screen only after the current frame renders.
	/// </summary>
	IEnumerator HideLoadingScreenWaitFor(float delay)
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(delay);
		LoadingScreenController.instance.HideLoadingScreen();
	}
	#region Scene Loader
	/// <summary>
	/// Names shift before the load, so prevSceneName holds the scene that was current when the load
	/// was asked for.
	/// </summary>
	private void LoadLevel(string levelName) {
		m_prevSceneName = m_currentSceneName;
		m_currentSceneName = levelName;

		Application.LoadLevel(m_currentSceneName);
	}
	
	private void LoadLevel(string levelName, string bundleName) {
		m_prevSceneName = m_currentSceneName;
		m_currentSceneName = levelName;

		StartCoroutine(LoadLevelFromAssetBundle(levelName, bundleName));
	}

	/// <summary>
	/// Reuses a bundle already held in trackScene, or else waits for the loader's callback to
	/// supply one. If none arrives, the coroutine stops without loading, though LoadLevel has
	/// already changed the scene names.
	/// </summary>
	IEnumerator LoadLevelFromAssetBundle(string levelName, string bundleName)
	{

		if (trackScene == null)
		{
			yield return StartCoroutine(
				AssetBundleManager.instance.LoadTrack(
					bundleName, 
					(AssetBundle bundle) => {
						trackScene = bundle;
					})
				);
		}


		// Load Scene
		if (trackScene == null)
		{
			yield break;
		}
		
		trackScene.Load(m_currentSceneName);

		m_async = Application.LoadLevelAsync (levelName);

		yield return m_async;
	}
	#endregion

	#region LoadlingScreen Delegate Methods

	public void TransitionInitialToRace()
	{
		LoadingScreenController.instance.ShowLoadingScreen(LoadingScreenController.LoadingScreenType.InitialToRace);
	}

	public void OnInitialToRaceLoadingScreenComplete()
	{
		// Trackname
		string trackname = RaceManager.instance.raceData.trackNo.ToString();
		
		// The track number's text serves as both scene and bundle name, so track 7 loads scene "7"
		// from bundle "7".
		LoadLevel(trackname, trackname);
	}

	public void TransitionRaceToInitial()
	{
		OnRaceToInitialLoadingScreenComplete();
	}

	public void OnRaceToInitialLoadingScreenComplete()
	{
		LoadLevel ("Initial");
	}

	public void TransitionInitialToMain()
	{
		OnInitialToMainLoadingScreenComplete();
	}

	public void OnInitialToMainLoadingScreenComplete()
	{
		BackKeyEventHandler.isEnableBackKey = true;
		LoadLevel ("MainMenu");
	}

	public void TransitionMainToInitial()
	{
		OnMainToInitialLoadingScreenComplete();
	}

	public void OnMainToInitialLoadingScreenComplete()
	{
		LoadLevel ("Initial");
	}

	private void RecordingStopped()
	{
		Everyplay.RecordingStopped -= RecordingStopped;
		Everyplay.WasClosed +=  OnEveryModalClosed;
		Everyplay.ShowSharingModal ();
	}

	private void OnEveryModalClosed()
	{        
		Everyplay.WasClosed -= OnEveryModalClosed;
		LoadingScreenController.instance.ShowLoadingScreen(LoadingScreenController.LoadingScreenType.RaceToMain);
	}
	
	/// <summary>
	/// With recording on and active, the loading screen waits: RecordingStopped opens the sharing
	/// modal, and OnEveryModalClosed then shows the RaceToMain screen. Each handler unsubscribes
	/// itself, so repeated exits do not stack handlers. Otherwise the screen shows at once.
	/// </summary>
	public void TransitionRaceToMain()
	{
		RaceManager.instance.ResetGhostCar();
		if(BundleData.recordEnable)
		{
			if ( Everyplay.IsRecordingSupported () && Everyplay.IsRecording() ) 
			{
				Everyplay.RecordingStopped += RecordingStopped;
				Everyplay.StopRecording();
			}
			else
			{
				LoadingScreenController.instance.ShowLoadingScreen(LoadingScreenController.LoadingScreenType.RaceToMain);
			}
		}
		else
		{
			LoadingScreenController.instance.ShowLoadingScreen(LoadingScreenController.LoadingScreenType.RaceToMain);
		}
	}


	
	public void OnRaceToMainLoadingScreenComplete()
	{
		BackKeyEventHandler.isEnableBackKey = true;
		LoadLevel("MainMenu");
	}

	public void TransitionMainToRace(LoadingScreenController.LoadingScreenType type)
	{
		LoadingScreenController.instance.ShowLoadingScreen(type);
	}

	public void OnMainToRaceLoadingScreenComplete()
	{
		RankData.instance.SetMissionIsNewTrackTable(RaceManager.instance.raceData.trackNo);
		string trackname = RaceManager.instance.raceData.trackNo.ToString();
		
		
		string inGamename = RaceManager.instance.raceData.trackNo.ToString();
		
		// unload MainMenu bundle
		if (mainMenu != null) {
			// Unload(true) also destroys objects loaded from the main-menu bundle, which releases
			// it before the track scene loads.
			mainMenu.Unload(true);
			mainMenu = null;
		}

		LoadLevel(trackname, inGamename);
	}

	#endregion
}
