/*
 * Runs the two-player Bluetooth lobby screen: a player either hosts or joins, then both see the
 * chosen track, and the host moves both players on to the garage. Hosting and joining are chains
 * of events from the AndroidBluetoothMultiplayer plugin. The Bluetooth link comes up first, then
 * Unity's legacy Network API starts on kPort, and its callbacks switch the UI. Every button
 * handler shares the enableClick flag, which blocks repeated taps until an event or a state change
 * sets it back. Track settings live in PracticeManager and go from host to guest through
 * NetworkGameManager RPCs.
 */
using UnityEngine;
using System.Collections;

using LostPolygon.AndroidBluetoothMultiplayer;

public class UIBlueToothMain : MonoBehaviour {

	/// <summary>
	/// Once the Bluetooth link is up, the client's Unity Network connection targets this loopback
	/// address on kPort rather than the remote device's address.
	/// </summary>
	const string kLocalIp = "127.0.0.1";
	/// <summary>
	/// One port is used for the Bluetooth server, the Bluetooth connect and the Unity Network
	/// server and client, so all of these must agree.
	/// </summary>
	const int kPort = 28000;

	public GameObject m_goTop;
	public GameObject m_goMid;

	public GameObject m_goButtons;
	public GameObject m_goNames;
	public UILabel m_lbHostName;
	public UILabel m_lbGuestName;
	public GameObject m_goNextButton;
	public GameObject m_goTrackSettingButton;
	public UILabel m_lbDesc;

	public UILabel m_lbTrackName;
	public UILabel m_lbLapCnt;
	public UISprite m_spTrackAttrib_Left;
	public UISprite m_spTrackAttrib_Right;
	public GameObject m_goTrackInfo;
	public UITexture m_txThumnail;
	public GameObject m_goRibbonVs;

	public UIAtlas m_atPractice;

	/// <summary>
	/// Holds the result of AndroidBluetoothMultiplayer.Initialize; nothing in this class reads it
	/// afterwards.
	/// </summary>
	private bool _initResult;

	/// <summary>
	/// True once this side is in a connected lobby, either as host after SetHostState or on
	/// re-entry when already linked. OnBluetoothListeningStarted checks it so that a repeated
	/// listen does not call Network.InitializeServer again, and ClicentOutState checks it before
	/// showing the wait-for-guest text.
	/// </summary>
	private bool isServerReady;

	/// <summary>
	/// Remembers whether the player asked to host or to join while Bluetooth was off, so
	/// OnBluetoothAdapterEnabled can resume that action. It is reset to None after each use.
	/// </summary>
	private BluetoothMultiplayerMode _desiredMode;

	/// <summary>
	/// Debounce flag: each click handler returns early while it is false and clears it before
	/// acting. Plugin callbacks and the state methods set it true again.
	/// </summary>
	private bool enableClick;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(LoadAtlas());
	}

	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator LoadAtlas()
	{
		// The atlas texture must be assigned before Init runs, because Init builds UI that uses
		// m_atPractice and then asks LoadMenuManager to destroy the previous menu.
		yield return StartCoroutine(LoadAtlasTexture(m_atPractice, "PracticeAtlas"));
		Init();
		yield return null;
	}

	IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		// Waits for the asset-bundle load and swaps the loaded texture into the atlas material, so
		// every sprite that shares this atlas updates at once.
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (texture) =>
		{
			atlas.spriteMaterial.mainTexture = texture;
		}));
	}
	
	void Init()
	{
		// The flag is set here on entry and cleared in LoadUI when leaving through a non-practice
		// screen.
		PracticeManager.instance.isBlueToothGame = true;
		
		BluetoothMultiplayerMode currMode = BluetoothMultiplayerMode.None;
		// The current mode is only queried when Bluetooth is present or on; otherwise it stays
		// None and the fresh-lobby branch is taken.
		if(AndroidBluetoothMultiplayer.GetIsBluetoothAvailable() || AndroidBluetoothMultiplayer.GetIsBluetoothEnabled())
		{
			currMode = AndroidBluetoothMultiplayer.GetCurrentMode();
		}
		// The fresh-lobby branch runs unless the previous screen flagged a Bluetooth race and a
		// plugin session is still active. With isPlayBlueToothRace true and mode Client, for
		// example, the else branch rebuilds the connected view instead.
		if(GameManager.isPlayBlueToothRace == false || currMode == BluetoothMultiplayerMode.None)
		{
			m_goTop.SetActive(true);
			m_goMid.SetActive(true);

			m_goNextButton.SetActive(false);
			m_goButtons.SetActive(true);
			isServerReady = false;
		
			m_lbDesc.text = Localization.Localize("BLUE_ONLY_ANDROID");
			m_lbDesc.transform.parent.localPosition = new Vector3(0,-300f,0);
			m_goRibbonVs.transform.localPosition = new Vector3(0f,72.95f,0f);
		
			m_lbGuestName.text = string.Empty;
			m_lbHostName.text = string.Empty;
			
			m_goTrackInfo.SetActive(false);

			if(AndroidBluetoothMultiplayer.GetIsBluetoothAvailable() 
				&& AndroidBluetoothMultiplayer.GetIsBluetoothEnabled())
			{
				// Any leftover local network binding from an earlier session is cleared before the
				// plugin is initialised again.
				NetworkGameManager.instance.RemoveLocalNetwork();
			}
		
			_initResult = AndroidBluetoothMultiplayer.Initialize("65ddfbf2-ca64-4f52-b9e0-c419d4a6aab9");
		}
		else
		{
			// The flag is consumed here, so the next entry to this screen starts fresh unless
			// another screen sets it again.
			GameManager.isPlayBlueToothRace = false;

			// A client the host has already sent on skips the lobby and goes straight to the
			// garage. enableClick is set first so the guard in OnNextButtonClicked lets the call
			// through. This early return also skips the event subscriptions below; OnDestroy still
			// removes them, which is harmless for handlers that were never added.
			if(NetworkGameManager.instance.clientGoToCarSelect == true)
			{
				NetworkGameManager.instance.clientGoToCarSelect = false;
				enableClick = true;
				
				OnNextButtonClicked();
				return;
			}
			
			// 이미 연결이 되어있는 상태.
			m_lbGuestName.text = NetworkGameManager.instance.guestName;
			m_lbHostName.text = NetworkGameManager.instance.hostName;
			
			m_goTop.SetActive(true);
			m_goMid.SetActive(true);
			
			isServerReady = true;
			
			m_goButtons.SetActive(false);
			m_goNames.SetActive(true);
			m_goRibbonVs.transform.localPosition = new Vector3(0f, 127.44f, 0f);
			
			m_goTrackInfo.SetActive(true);
			
			// Only the host can advance or change the track; the guest sees a waiting message
			// instead.
			if(Network.isServer == true)
			{
				m_goNextButton.SetActive(true);
				m_lbDesc.transform.parent.gameObject.SetActive(false);
				m_goTrackSettingButton.SetActive(true);
			}
			else
			{
				m_goNextButton.SetActive(false);
				m_lbDesc.text = Localization.Localize("BLUE_WAIT_NEXT");
				m_lbDesc.transform.parent.localPosition = new Vector3(0, -175f, 0f);
				m_goTrackSettingButton.SetActive(false);
			}
			
			// Rebuilds the track panel from the settings already agreed in PracticeManager, in the
			// same way as SetHostState and SetGuestMapData.
			int trackNo = PracticeManager.instance.trackNo;
			int lapCnt = PracticeManager.instance.lapCnt;
			int weather = PracticeManager.instance.weather;
			int road = PracticeManager.instance.road;
			int dir = PracticeManager.instance.direction;
			int obstacle = PracticeManager.instance.obstacle;
			
			m_lbTrackName.text = GarageDataManager.GetTrackName(trackNo, dir, weather, 0);
			m_lbLapCnt.text = string.Format(Localization.Localize("LAP"), lapCnt);
			
			SetCarAttrib(road, weather);
			
			StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_"+trackNo.ToString()+"_s", (texture) =>
			{
				// Each load creates a new material with this shader for the thumbnail before the
				// texture is assigned.
				m_txThumnail.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				m_txThumnail.mainTexture = texture;
			}));
		}

		AndroidBluetoothMultiplayer.SetVerboseLog(false);
		
		// Each subscription here has a matching removal in OnDestroy; add or remove handlers in
		// both places together.
		AndroidBluetoothMultiplayer.ListeningStarted += OnBluetoothListeningStarted;
		AndroidBluetoothMultiplayer.ListeningStopped += OnBluetoothListeningStopped;
		
		AndroidBluetoothMultiplayer.AdapterEnabled += OnBluetoothAdapterEnabled;
		AndroidBluetoothMultiplayer.AdapterEnableFailed += OnBluetoothAdapterEnableFailed;
		AndroidBluetoothMultiplayer.AdapterDisabled += OnBluetoothAdapterDisabled;
		
		AndroidBluetoothMultiplayer.DiscoverabilityEnabled += OnBluetoothDiscoverabilityEnabled;
		AndroidBluetoothMultiplayer.DiscoverabilityEnableFailed += OnBluetoothDiscoverabilityEnableFailed;
		
		AndroidBluetoothMultiplayer.ConnectedToServer += OnBluetoothConnectedToServer;
		AndroidBluetoothMultiplayer.ConnectionToServerFailed += OnBluetoothConnectionToServerFailed;
		AndroidBluetoothMultiplayer.DisconnectedFromServer += OnBluetoothDisconnectedFromServer;
		
		AndroidBluetoothMultiplayer.ClientConnected += OnBluetoothClientConnected;
		AndroidBluetoothMultiplayer.ClientDisconnected += OnBluetoothClientDisconnected;
		
		AndroidBluetoothMultiplayer.DevicePicked += OnBluetoothDevicePicked;
		
		// The hardware back key is routed through OnBackButton, so it obeys the same enableClick
		// debounce as the on-screen buttons.
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackButton;
		enableClick = true;
		LoadMenuManager.instance.DestroyBeforeMenu(m_atPractice.name);
	}
	
	void OnDestroy()
	{
		AndroidBluetoothMultiplayer.ListeningStarted -= OnBluetoothListeningStarted;
		AndroidBluetoothMultiplayer.ListeningStopped -= OnBluetoothListeningStopped;
		
		AndroidBluetoothMultiplayer.AdapterEnabled -= OnBluetoothAdapterEnabled;
		AndroidBluetoothMultiplayer.AdapterEnableFailed -= OnBluetoothAdapterEnableFailed;
		AndroidBluetoothMultiplayer.AdapterDisabled -= OnBluetoothAdapterDisabled;
		
		AndroidBluetoothMultiplayer.DiscoverabilityEnabled -= OnBluetoothDiscoverabilityEnabled;
		AndroidBluetoothMultiplayer.DiscoverabilityEnableFailed -= OnBluetoothDiscoverabilityEnableFailed;
		
		AndroidBluetoothMultiplayer.ConnectedToServer -= OnBluetoothConnectedToServer;
		AndroidBluetoothMultiplayer.ConnectionToServerFailed -= OnBluetoothConnectionToServerFailed;
		AndroidBluetoothMultiplayer.DisconnectedFromServer -= OnBluetoothDisconnectedFromServer;
		
		AndroidBluetoothMultiplayer.ClientConnected -= OnBluetoothClientConnected;
		AndroidBluetoothMultiplayer.ClientDisconnected -= OnBluetoothClientDisconnected;
		AndroidBluetoothMultiplayer.DevicePicked -= OnBluetoothDevicePicked;
		
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackButton;
	}
	
	/// <summary>
	/// Sets the two track attribute icons from the road type (1, 2 or 3) and the weather. For road
	/// 3 in Rainy weather, for example, the left icon gets comm_trac_m_info1 and the right gets
	/// comm_trac_m_info0. For any other road value, neither sprite nor their active state is
	/// touched. The skill ids are only stored in locals.
	/// </summary>
	void SetCarAttrib(int road, int weather)
	{
		short iSkillID1 = -1;
		short iSkillID2 = -1;
	
		if (road == 1)
		{
			if (weather == (int)WeatherMode.Sunny)
			{
				iSkillID1 = 472;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info3";
			}
			else if (weather == (int)WeatherMode.Rainy)
			{
				iSkillID1 = 474;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info1";
			}
			else
			{
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info6";
			}

			// On roads 1 and 2 the right icon is the same regardless of weather; only the left
			// icon varies.
			m_spTrackAttrib_Right.spriteName = "comm_trac_m_info6";

			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
		else if (road == 2)
		{
			if (weather == (int)WeatherMode.Sunny)
			{
				iSkillID1 = 473;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info2";
			}
			else if (weather == (int)WeatherMode.Rainy)
			{
				iSkillID1 = 475;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info0";
			}
			else
			{
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info6";
			}

			m_spTrackAttrib_Right.spriteName = "comm_trac_m_info6";

			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
		else if (road == 3)
		{
			if (weather == (int)WeatherMode.Sunny)
			{
				iSkillID1 = 472;
				iSkillID2 = 473;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info3";
				m_spTrackAttrib_Right.spriteName = "comm_trac_m_info2";
			}
			else if (weather == (int)WeatherMode.Rainy)
			{
				iSkillID1 = 474;
				iSkillID2 = 475;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info1";
				m_spTrackAttrib_Right.spriteName = "comm_trac_m_info0";
			}
			else
			{
				// Road 3 in any weather other than Sunny or Rainy clears both sprite names but
				// still leaves both icons active.
				m_spTrackAttrib_Left.spriteName = string.Empty;
				m_spTrackAttrib_Right.spriteName = string.Empty;
			}

			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
	}
	
	public void OnCreateButtonClicked()
	{
		if(enableClick == false)
			return;
		
		enableClick = false;

		// Hosting only starts from an idle plugin; in any other mode nothing happens and
		// enableClick is not set back here.
		BluetoothMultiplayerMode mode = AndroidBluetoothMultiplayer.GetCurrentMode();
		if (mode == BluetoothMultiplayerMode.None)
		{
			if (AndroidBluetoothMultiplayer.GetIsBluetoothEnabled())
			{
				// Asks Android to make the device discoverable for 120 seconds so that a guest can
				// find it in its device list.
				AndroidBluetoothMultiplayer.RequestEnableDiscoverability(120);
				
				// Any existing Unity Network session is dropped before the Bluetooth server
				// starts. The chain then continues in OnBluetoothListeningStarted.
				Network.Disconnect();
				AndroidBluetoothMultiplayer.StartServer(kPort);
			}
			else
			{
				// Remembers to host once the adapter reports enabled; OnBluetoothAdapterEnabled
				// then finishes the setup.
				_desiredMode = BluetoothMultiplayerMode.Server;
				AndroidBluetoothMultiplayer.RequestEnableDiscoverability(120);
			}
			enableClick = true;
		}
	}
	
	public void OnJoinButtonClicked()
	{
		if(enableClick == false)
			return;
		
		enableClick = false;

		BluetoothMultiplayerMode mode = AndroidBluetoothMultiplayer.GetCurrentMode();
		if (mode == BluetoothMultiplayerMode.None)
		{
			if (AndroidBluetoothMultiplayer.GetIsBluetoothEnabled())
			{
				Network.Disconnect();
				// Opens the plugin's device picker; the chosen device arrives in
				// OnBluetoothDevicePicked.
				AndroidBluetoothMultiplayer.ShowDeviceList(false);
			}
			else
			{
				_desiredMode = BluetoothMultiplayerMode.Client;
				AndroidBluetoothMultiplayer.RequestEnableBluetooth();
			}
			
			enableClick = true;
			
			m_goTrackInfo.SetActive(false);
			m_goTrackSettingButton.SetActive(false);
		}
	}
	
	public void OnBackButton()
	{
		if(enableClick == false)
			return;
		
		enableClick = false;

		BluetoothMultiplayerMode mode = AndroidBluetoothMultiplayer.GetCurrentMode();
		// With no active session, the back action leaves to the main menu; otherwise it only tears
		// the session down and stays on this screen.
		if (mode == BluetoothMultiplayerMode.None)
		{
			StartCoroutine(LoadUI("UIMain", "Main"));
		}
		else
		{
			SetDisConnectedState();
		}
	}
	
	public void OnNextButtonClicked()
	{
		if(enableClick == false)
			return;
		
		enableClick = false;
		
		// Only the host tells the other peer to advance; a client reaches here itself, either on
		// re-entry or, presumably, through that RPC.
		if(Network.isServer == true)
		{
			NetworkGameManager.instance._networkView.RPC("OnBlueToothNextButton", RPCMode.Others);	
		}
		
		GameManager.raceMode = GameManager.RaceMode.RACE_BLUETOOTH;
		GameManager.isGarageMode = false;
		
		StartCoroutine(LoadUI("UIDualGarage","DualGarage"));
	}
	
	public void OnTrackSetttingButtonClicked()
	{
		if(enableClick == false)
			return;
		
		enableClick = false;
		
		StartCoroutine(LoadPracticeUI());
	}
	
	/// <summary>
	/// Host side: called when a guest has joined. It shows the Next button, then sends the current
	/// track settings to the guest.
	/// </summary>
	public void OnGuestEnter(string name)
	{
		m_goNextButton.SetActive(true);
		m_lbDesc.transform.parent.gameObject.SetActive(false);
		m_lbGuestName.text = name;
		
		int trackNo = PracticeManager.instance.trackNo;
		int lapCnt = PracticeManager.instance.lapCnt;
		int weather = PracticeManager.instance.weather;
		int road = PracticeManager.instance.road;
		int dir = PracticeManager.instance.direction;
		int obstacle = PracticeManager.instance.obstacle;
		
		// The arguments go in the order trackNo, lapCnt, weather, road, obstacle, dir, which
		// matches SetGuestMapData's parameters; keep both orders in step.
		NetworkGameManager.instance._networkView.RPC("OnBlueToothMapSetting", RPCMode.Others, trackNo, lapCnt, weather, road, obstacle, dir);
	}
	
	public void SetHostName(string name)
	{
		m_lbHostName.text = name;
	}
	
	public void OnVersionMisMatch()
	{
		SetDisConnectedState();
		m_lbDesc.text = Localization.Localize("BLUE_DESC_VERSION_MISSMATCH");
		m_lbDesc.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Guest side: stores the host's track settings in PracticeManager, so that later screens read
	/// the same values, and then refreshes the track panel.
	/// </summary>
	public void SetGuestMapData(int trackNo, int lapCnt, int weather, int road, int obstacle, int direction)
	{
		PracticeManager.instance.trackNo = trackNo;
		PracticeManager.instance.lapCnt = lapCnt;
		PracticeManager.instance.weather = weather;
		PracticeManager.instance.road = road;
		PracticeManager.instance.obstacle = obstacle;
		PracticeManager.instance.direction = direction;
		
		m_lbTrackName.text = GarageDataManager.GetTrackName(trackNo, direction, weather, 0);
		m_lbLapCnt.text = string.Format(Localization.Localize("LAP"), lapCnt);
	
		SetCarAttrib(road, weather);
		
		StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_"+trackNo.ToString()+"_s", (texture) =>
		{
			m_txThumnail.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txThumnail.mainTexture = texture;
		}));
	
		m_goTrackInfo.SetActive(true);
	}
	
	
	/// <summary>
	/// Moves the screen into the hosting lobby and sends the current track settings to any peer
	/// already connected.
	/// </summary>
	public void SetHostState()
	{
		enableClick = true;
		isServerReady = true;
		
		// Listening starts again so a guest can connect. Because isServerReady is already true,
		// OnBluetoothListeningStarted will not initialise the Unity server a second time.
		AndroidBluetoothMultiplayer.StartListening();

		m_goTrackInfo.SetActive(true);
		m_goTrackSettingButton.SetActive(true);
		
		m_lbHostName.text = DataManager.instance.playerNickName;

		m_goNames.SetActive(true);
		m_goButtons.SetActive(false);
		
		// The wait-for-guest text is shown only when no other player is counted yet.
		if(NetworkGameManager.instance.otherPlayerCounter <= 0)
		{
			m_lbDesc.text = Localization.Localize("BLUE_WAIT_GUEST");
			m_lbDesc.transform.parent.gameObject.SetActive(true);
			m_lbDesc.transform.parent.localPosition = new Vector3(0, -175f, 0f);
		}
		m_goTrackInfo.SetActive(true);
		
		m_goRibbonVs.transform.localPosition = new Vector3(0f, 127.44f, 0f);
		
		int trackNo = PracticeManager.instance.trackNo;
		int lapCnt = PracticeManager.instance.lapCnt;
		int weather = PracticeManager.instance.weather;
		int road = PracticeManager.instance.road;
		int dir = PracticeManager.instance.direction;
		int obstacle = PracticeManager.instance.obstacle;
		
		m_lbTrackName.text = GarageDataManager.GetTrackName(trackNo, dir, weather, 0);
		m_lbLapCnt.text = string.Format(Localization.Localize("LAP"), lapCnt);
		
		SetCarAttrib(road, weather);
		
		StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_"+trackNo.ToString()+"_s", (texture) =>
		{
			m_txThumnail.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txThumnail.mainTexture = texture;
		}));
		
		NetworkGameManager.instance._networkView.RPC("OnBlueToothMapSetting", RPCMode.Others, trackNo, lapCnt, weather, road, obstacle, dir);
	}
	
	/// <summary>
	/// Returns the screen to its idle pre-connection layout and shuts down every layer of the
	/// connection.
	/// </summary>
	private void SetDisConnectedState()
	{
		enableClick = true;
		isServerReady = false;
		
		m_goButtons.SetActive(true);
		m_goNames.SetActive(false);
		m_goNextButton.SetActive(false);
		
		m_lbGuestName.text = string.Empty;
		m_lbHostName.text = string.Empty;

		m_goRibbonVs.transform.localPosition = new Vector3(0f,72.95f,0f);
		
		m_lbDesc.text = Localization.Localize("BLUE_ONLY_ANDROID");
		m_lbDesc.transform.parent.gameObject.SetActive(true);
		m_lbDesc.transform.parent.localPosition = new Vector3(0,-300f,0);
		
		m_goTrackInfo.SetActive(false);
		m_goTrackSettingButton.SetActive(false);
		
		// Exceptions from stopping the plugin are swallowed so that the network cleanup below
		// always runs.
		try
		{
			AndroidBluetoothMultiplayer.StopDiscovery();
			AndroidBluetoothMultiplayer.Stop();
		}
		catch
		{
		}
		
		// Every NetworkGameManager in the scene, not just the singleton, has its local network
		// binding removed.
		NetworkGameManager[] network = FindObjectsOfType(typeof(NetworkGameManager)) as NetworkGameManager[];
		if( network != null )
		{
			foreach( NetworkGameManager obj in network )
			{
				obj.RemoveLocalNetwork();
			}
		}
		
		// Network.Disconnect is only called when a peer connection exists.
		if(Network.peerType != NetworkPeerType.Disconnected)
		{
			Network.Disconnect();
		}
	}
	
	/// <summary>
	/// Host side: a guest has dropped. The guest slot is cleared, otherPlayerCounter is decreased
	/// without going below zero, and listening starts again to accept a new guest.
	/// </summary>
	private void ClicentOutState()
	{
		enableClick = true;
		
		m_lbGuestName.text = string.Empty;
		m_goNextButton.SetActive(false);
		
		if(isServerReady == true)
		{
			m_lbDesc.text = Localization.Localize("BLUE_WAIT_GUEST");
			m_lbDesc.transform.parent.gameObject.SetActive(true);
			m_lbDesc.transform.parent.localPosition = new Vector3(0, -175f, 0f);
		}
		
		if(NetworkGameManager.instance.otherPlayerCounter >0)
		{
			NetworkGameManager.instance.otherPlayerCounter--;
		}
		AndroidBluetoothMultiplayer.StartListening();
	}
		
	private void OnBluetoothListeningStarted() 
	{
		if(isServerReady == false)
		{
			// Starts the Unity server for up to 2 connections on kPort without NAT punch-through;
			// success arrives in OnServerInitialized.
			Network.InitializeServer(2, kPort, false);
		}
	}
	
	private void OnBluetoothListeningStopped() 
	{
	}
	
	private void OnBluetoothDevicePicked(BluetoothDevice device) 
	{
		// Opens the Bluetooth link to the chosen device on the shared port; the result arrives in
		// OnBluetoothConnectedToServer or OnBluetoothConnectionToServerFailed.
		AndroidBluetoothMultiplayer.Connect(device.Address, kPort);
	}
	
	private void OnBluetoothClientDisconnected(BluetoothDevice device) 
	{
		ClicentOutState();
	}
	
	private void OnBluetoothClientConnected(BluetoothDevice device)
	{
	}
	
	private void OnBluetoothDisconnectedFromServer(BluetoothDevice device) 
	{
		SetDisConnectedState();
		m_lbDesc.text = Localization.Localize("BLUE_DESC_DISCONECTED");
		m_lbDesc.transform.parent.gameObject.SetActive(true);
		m_lbDesc.transform.parent.localPosition = new Vector3(0,-300f,0);
	}
	
	private void OnBluetoothConnectionToServerFailed(BluetoothDevice device) 
	{
		enableClick = true;
		m_lbDesc.text = Localization.Localize("BLUE_DESC_FAIL_TO_CONNECT");
		m_lbDesc.transform.parent.gameObject.SetActive(true);
		m_lbDesc.transform.parent.localPosition = new Vector3(0,-300f,0);
	}
	
	private void OnBluetoothConnectedToServer(BluetoothDevice device) 
	{
		// With the Bluetooth link up, the Unity Network client connects to the loopback address,
		// and its result arrives in OnConnectedToServer or OnFailedToConnect.
		Network.Connect(kLocalIp, kPort);
	}
	
	private void OnBluetoothAdapterDisabled()
	{
		enableClick = true;
	}
	
	private void OnBluetoothAdapterEnableFailed() 
	{
		enableClick = true;
	}
	
	private void OnBluetoothAdapterEnabled() 
	{
		// Only a pending Server or Client choice acts here; for any other value the adapter event
		// just clears _desiredMode.
		switch (_desiredMode)
		{
			case BluetoothMultiplayerMode.Server:
				Network.Disconnect();
				AndroidBluetoothMultiplayer.StartServer(kPort);
				break;
			case BluetoothMultiplayerMode.Client:
				Network.Disconnect();
				AndroidBluetoothMultiplayer.ShowDeviceList(false);
				break;
		}
		
		_desiredMode = BluetoothMultiplayerMode.None;
	}
	
	private void OnBluetoothDiscoverabilityEnableFailed() 
	{
		enableClick = true;
	}
	
	private void OnBluetoothDiscoverabilityEnabled(int discoverabilityDuration) 
	{
		enableClick = true;
	}
	
	void OnPlayerDisconnected(NetworkPlayer player)
	{
	}
	
	void OnFailedToConnect(NetworkConnectionError error)
	{
		// If the Unity Network connection fails, the Bluetooth session is stopped as well, so that
		// the plugin is not left half-connected.
		AndroidBluetoothMultiplayer.Stop();
	}
	
	void OnDisconnectedFromServer()
	{
	}
	
	void OnConnectedToServer()
	{
		// Registers this screen with NetworkGameManager under the BlueTooth key.
		NetworkGameManager.instance.SetLocalNetwork("BlueTooth", this);
		
		if(Network.isServer == true)
		{
			
		}
		else
		{
			m_lbGuestName.text = DataManager.instance.playerNickName;
			m_goButtons.SetActive(false);
			m_goNames.SetActive(true);
			m_goRibbonVs.transform.localPosition = new Vector3(0f, 127.44f, 0f);
			
			m_lbDesc.text = Localization.Localize("BLUE_WAIT_NEXT");
			m_lbDesc.transform.parent.gameObject.SetActive(true);
			m_lbDesc.transform.parent.localPosition = new Vector3(0, -175f, 0f);
			// The guest announces its nickname to the host; the host side then presumably calls
			// OnGuestEnter.
			NetworkGameManager.instance._networkView.RPC("OnBlueToothConnected", RPCMode.Server, DataManager.instance.playerNickName, 0);	
			
			enableClick = true;
		}
	}
	
	private void OnServerInitialized()
	{
		// The host step of the hosting chain: listening is stopped, this screen is registered with
		// NetworkGameManager, and the practice UI is loaded to choose the track.
		if(Network.isServer == true)
		{
			AndroidBluetoothMultiplayer.StopListening();
			NetworkGameManager.instance.SetLocalNetwork("BlueTooth", this);
			StartCoroutine(LoadPracticeUI());
		}
	}
	
	private string FormatDevice(BluetoothDevice device)
	{
		return string.Format(
			"{0} [{1}], class: {2}, connectable: {3}",
			device.Name,
			device.Address,
			device.DeviceClass,
			device.IsConnectable);
	}
	
	IEnumerator LoadUI(string bundleName, string assetName)
	{
		// Clears the Bluetooth-game flag before leaving, so that screens loaded afterwards do not
		// treat the session as a Bluetooth game.
		PracticeManager.instance.isBlueToothGame = false;
		
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, m_atPractice, null, true));
	}
	
	IEnumerator LoadPracticeUI()
	{
		// Clicks stay blocked while the practice UI loads; nothing in this coroutine sets
		// enableClick back to true.
		enableClick = false;
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI("UIPractice", "Practice", gameObject, m_atPractice, null, false));
	}
}
