using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LostPolygon.AndroidBluetoothMultiplayer;
using tellalix.protocol;

public class NetworkGameManager : MonoBehaviour {

	/// <summary>
	/// Must match on both phones; a mismatch ends the pairing in OnBlueToothConnected.
	/// </summary>
	public const int versionOfBlueToothGame = 0;

	public NetworkView _networkView;
	public NetworkViewID myCarNVID;

	private static NetworkGameManager m_instance;

	/// <summary>
	/// Counts peers that passed the version check; used as the target for loaded car data and
	/// countdown readiness.
	/// </summary>
	public int otherPlayerCounter; // HOST Loading
	public bool readyToCount;
	private int readyToCount_cnt;
	public bool readyToLoadTrack;

	public string hostName;
	public string guestName;

	// HOST receives this info.
	public List<RaceCarData> otherCarDatas;		// HOST Loading
	public Dictionary<NetworkViewID,float> otherRaceStartTimes;
	public Dictionary<NetworkViewID,float> otherRaceRecords;

	// CLIENT Race Setting
	public bool clientGoToCarSelect;

	void Start () {
		Init ();
	}

	void Update () {

	}

	#region Singletone Access By Function
	public static NetworkGameManager instance {
		get { return m_instance; }
	}
	#endregion

	/// <summary>
	/// The first instance survives scene loads; later copies destroy themselves so only one RPC
	/// receiver exists.
	/// </summary>
	void Init() {
		if (m_instance == null) {
			m_instance = this;
			DontDestroyOnLoad (m_instance);

			otherCarDatas = new List<RaceCarData> ();
			otherRaceStartTimes = new Dictionary<NetworkViewID, float> ();
			otherRaceRecords = new Dictionary<NetworkViewID, float> ();
		}
		else {
			Destroy(gameObject);
			return ;
		}
	}

	// called when clicking bluetooth button.
	public void SetLocalNetwork(string type, object target) {
		// The parameters are ignored; only a fresh view id for the local car is allocated.
		myCarNVID = Network.AllocateViewID ();
	}
	
	// called when clicking back of bluetooth connection screen (but it never happens in current version.)
	// called when guest exits bluetooth connection screen after going in. (if host exits, it never happens. instead, host will close the room.)
	public void RemoveLocalNetwork() {
		// LOCAL NETWORK SERVER STOPPING
		AndroidBluetoothMultiplayer.StopDiscovery();
		AndroidBluetoothMultiplayer.Stop();
		Network.Disconnect ();

		// Lists are recreated rather than left null so later RPCs can add to them straight away.
		otherCarDatas = null;
		otherRaceStartTimes = null;
		otherRaceRecords = null;
		
		otherCarDatas = new List<RaceCarData> ();
		otherRaceStartTimes = new Dictionary<NetworkViewID, float> ();
		otherRaceRecords = new Dictionary<NetworkViewID, float> ();
		
		otherPlayerCounter = 0;
		readyToCount = false;
		readyToCount_cnt = 0;
		readyToLoadTrack = false;
		clientGoToCarSelect = false;
	}

	// called when entering track after game (from car selection), before recovering track start.
	public void RemoveLastRaceDatas() {
		// Start times and records are keyed by view id, so leftovers from the last race would make
		// Add throw on the next one.
		otherCarDatas.Clear ();
		otherRaceStartTimes.Clear ();
		otherRaceRecords.Clear ();
		
		otherCarDatas = null;
		otherRaceStartTimes = null;
		otherRaceRecords = null;
		
		otherCarDatas = new List<RaceCarData> ();
		otherRaceStartTimes = new Dictionary<NetworkViewID, float> ();
		otherRaceRecords = new Dictionary<NetworkViewID, float> ();

		readyToCount = false;
		readyToCount_cnt = 0;
		readyToLoadTrack = false;
	}

	// called when this device has loaded the race from car selection: the last race's peer data is
	// dropped so the next race's start times and records can be added.
	public void OnServerRaceLoaded() {
		RemoveLastRaceDatas ();
	}

	// Host, Guest both
	[RPC]
	public void OnBlueToothConnected(string other_name, int other_version) {
		// Throws if the Bluetooth screen is not loaded, since Find returns null.
		UIBlueToothMain blueToothMain = GameObject.Find ("BlueTooth(Clone)").GetComponent<UIBlueToothMain> ();

		if (other_version != versionOfBlueToothGame) {
			// The host answers with its own version so the guest also detects the mismatch and
			// disconnects itself.
			if(Network.isServer)
			{
				blueToothMain.OnVersionMisMatch();
				_networkView.RPC ("OnBlueToothConnected", RPCMode.Others, DataManager.instance.playerNickName, versionOfBlueToothGame);
			}
			else
			{
				blueToothMain.OnVersionMisMatch();
				AndroidBluetoothMultiplayer.Stop();
				AndroidBluetoothMultiplayer.StopDiscovery();
				Network.Disconnect ();
			}
			return ;
		}

		// After the first peer the host stops listening, so a race has one guest at most.
		otherPlayerCounter++;
		if (instance.otherPlayerCounter == 1) {
			AndroidBluetoothMultiplayer.StopListening();
		}


		if (Network.isServer) {
			hostName = DataManager.instance.playerNickName;
			guestName = other_name;
			blueToothMain.OnGuestEnter (other_name);
			
			// Host replies only after a valid guest joins, which triggers the guest branch on the
			// other phone.
			_networkView.RPC ("OnBlueToothConnected", RPCMode.Others, DataManager.instance.playerNickName, versionOfBlueToothGame);
		}
		else {
			hostName = other_name;
			guestName = DataManager.instance.playerNickName;
			blueToothMain.SetHostName(other_name);
		}
	}

	// GUEST ONLY
	[RPC]
	public void OnBlueToothMapSetting(int trackNo, int lapCnt, int weather, int road, int obstacle, int direction) {
		// If the Bluetooth screen is gone, settings are stored in PracticeManager so they apply
		// when the track loads.
		GameObject networkObj = GameObject.Find ("BlueTooth(Clone)");
		if (networkObj != null) {
			UIBlueToothMain blueToothMain = networkObj.GetComponent<UIBlueToothMain> ();
			if (Network.isServer == true) {
				// do nothing.
			} else {
				blueToothMain.SetGuestMapData(trackNo, lapCnt, weather, road, obstacle, direction);
			}
		}
		else {
			PracticeManager.instance.trackNo = trackNo;
			PracticeManager.instance.lapCnt = lapCnt;
			PracticeManager.instance.weather = weather;
			PracticeManager.instance.road = road;
			PracticeManager.instance.obstacle = obstacle;
			PracticeManager.instance.direction = direction;
		}
	}

	// GUEST ONLY
	[RPC]
	public void OnBlueToothNextButton() {
		GameObject networkObj = GameObject.Find ("BlueTooth(Clone)");
		if (networkObj != null) {
			UIBlueToothMain blueToothMain = networkObj.GetComponent<UIBlueToothMain> ();
			if (Network.isServer == true) {
				// do nothing.
			} else {
				blueToothMain.OnNextButtonClicked();
			}
		}
		else {
			// Read later to move the guest to car selection when the Bluetooth screen was not
			// present.
			clientGoToCarSelect = true;
		}
	}

	// Host, Guest receives this info from themselves and other.
	[RPC]
	public void OnStartRaceClicked(NetworkViewID other_nvid, int other_carNo, int other_dirverNo, int other_carLv, int other_mechanicNo, string other_nickName) {
		Dictionary<short, game_car_info> carTableDic = DataManager.instance.carTableDic;
		// Throws KeyNotFoundException if the peer sends a car number or level missing from the
		// local tables.
		game_car_info carInfo = carTableDic[(short)other_carNo];
		Dictionary<short, game_car_level_stat_info> statTableDic = carInfo.GetLevelStatTableInfo ().GetLevelStatTable ();
		game_car_level_stat_info levelInfo = statTableDic [(short)other_carLv];

		RaceCarData datum = new RaceCarData(other_carNo, carInfo, levelInfo, other_dirverNo, other_mechanicNo);
		datum.nvid = other_nvid;
		datum.userName = other_nickName;
		otherCarDatas.Add (datum);
		
		// Both the own car and the peer's car arrive here, so with one peer the track can load
		// once either entry exists.
		if (otherCarDatas.Count >= otherPlayerCounter) {
			readyToLoadTrack = true;
		}
	}

	[RPC]
	public void OnCountDownStart() {
		readyToCount_cnt++;
		// Uses equality, so extra calls past the peer count never set the flag again.
		if (readyToCount_cnt == otherPlayerCounter) {
			readyToCount = true;
		}
	}


	// Host, Guest receives this info from other.
	[RPC]
	public void SetRaceStartTime(NetworkViewID other_nvid, float other_time) {
		// Add throws on a duplicate view id; RemoveLastRaceDatas must run between races.
		otherRaceStartTimes.Add (other_nvid, other_time);
	}


	// Host, Guest receives this info from themselves and other.
	[RPC]
	public void OnRaceFinished(NetworkViewID other_nvid, float other_raceTime) {
		otherRaceRecords.Add (other_nvid, other_raceTime);

		// Any finish, own or peer, stops the local car, ending the race for both phones.
		BaseGameLogic gameLogic = GameObject.Find ("GameLogic").GetComponent<BaseGameLogic> ();
		gameLogic.StopMyCar ();
	}

	[RPC]
	public void OnPause(bool turnOn) {
		GameUIHandler gameUI = FindObjectOfType<GameUIHandler>();
		if(gameUI == null)
			return ;

		if(turnOn)
			gameUI.OnPause();
		else {
			gameUI.OnPauseClose();
		}
	}

	[RPC]
	public void OnForceStopInGame() {
		GameUIHandler gameUI = FindObjectOfType<GameUIHandler>();
		if(gameUI != null)
			gameUI.OnRaceEnd();

		// Clears race data even when no game UI was found.
		instance.RemoveLastRaceDatas ();
	}

}
