using UnityEngine;
using MTCryptDataType;
using tellalix.protocol;

public class RaceData {

	#region For Game Start
	public int raceNo;
	public int difficultyNo;
	public int carNo;
	public int carLv;
	public int carSlotNo;
	public int classNo;
	public int cupNo;
	public RaceMode raceMode;
	public int raceModeNo;
	public int numOfPlayer;
	
	#endregion
	
	#region For Map
	public int trackNo;
	public int trackUniqNo;
	public int wrongWay;
	public bool isReverseTrack;
	#endregion
	
	/// <summary>
	/// The constructor sets this to Rainy, whatever the comment says.
	/// </summary>
	public int weather;			// 0 Sunny 1 Rainy
	/// <summary>
	/// Kept encrypted in memory; a failed check calls MemoryCorruptionDetected.
	/// </summary>
	public MTInt numOfLap; // lap number., be initialized & loaded in BaseGameLogic. final lap number (0 ~ 9)

	public RaceCarData[] raceCarData;	// be created in BaseGameLogic
	public GameObject ghostCarGo; // be initialized & loaded in BaseGameLogic
	public int[] startPosition; // starting position (how did you start race? 7 place? get)
	public int[] finishedPosition; // final position, 0 for initialization.
	public MTFloat[] raceTime; // 0 for initialization, goal time (ex: 140.57222f)
	public float myRaceStartTime;
	public float[] bestLapTime; // be initialized in BaseGameLogic only when loaded from PlayerPref
	public int[] pickupProbability;
	public int solverIterationCountMax;
	public int solverIterationCountMin;
	public int[] missionParams;

	public bool missionClear; // missionClearManager does it on game success, result can be shown in BaseGameLogic by this value (MissionClearManager)
	public bool isNetRaceWin = false;
	public int raceRank; // bluetooth race rank (used only in network, it works in ResultUIHandler)

	public int resultLevel; // result : lv
	public int resultExp; // result : exp
	public int resultMoney; // result : money
	public int resultCard; // result : card;
	public MTInt racedLap; // how many lap did i go around? (0~3)

	public int ghostPosition;
	public int ghostCarNo;

	public int obstacles;

	public int teamSkillLv;
	public int teamSkillDur;
	public int teamSkillVol;
	
	public bool nitroCharger;
	public bool nitroTank;

	public bool cheer;

	public Transform[] lapMarkerTransforms;
	
	public player_ghost_play_table_info ghostPlayTable;

	public player_league_race_rank_table_info leagueRaceRankTable;
	public player_cup_class_rank_table_info cupRaceRankTable;
	public player_expert_cup_class_rank_table_info expertCupRaceRankTable;

	public bool allowAINitro = true;

	// Constructor
	public RaceData(int p_numOfPlayer) {
		solverIterationCountMax = 0;
		solverIterationCountMin = 0;

		numOfPlayer = p_numOfPlayer;
		startPosition = new int[numOfPlayer];
		finishedPosition = new int[numOfPlayer];

		raceTime = new MTFloat[numOfPlayer];

		for(int i = 0; i < numOfPlayer; i++) {
			raceTime[i] = new MTFloat(0f);
			raceTime[i].SetCryptErrorHandler(MemoryCorruptionDetected);
			// Each value gets its own random key so equal times are not stored as equal bits.
			raceTime[i].SetCryptKey((uint)Random.Range(int.MinValue, int.MaxValue));
		}

		bestLapTime = new float[numOfPlayer];

		int maxPickupLine = 8;
		pickupProbability = new int[maxPickupLine];

			// odds alternate between 0 and 1
		int i2 = 0;
		while (i2 < maxPickupLine) {
			// The eight slots alternate 0,1,0,1,0,1,0,1.
			pickupProbability[i2] = i2 % 2;
			i2++;
		}

		racedLap = new MTInt(0);
		racedLap.SetCryptErrorHandler(MemoryCorruptionDetected);
		racedLap.SetCryptKey((uint)Random.Range(int.MinValue, int.MaxValue));

		numOfLap = new MTInt(0);
		numOfLap.SetCryptErrorHandler(MemoryCorruptionDetected);
		numOfLap.SetCryptKey((uint)Random.Range(int.MinValue, int.MaxValue));

		weather = (int) WeatherMode.Rainy;
	}

	/// <summary>
	/// Ends the session and quits the app on any tampering report; the return value is always true.
	/// </summary>
	bool MemoryCorruptionDetected(string errorMessage)
	{
		CylarixHubPlugin.GooglePlayOnDestroy ();
		CylarixHubPlugin.CylarixStopSession ();
		Application.Quit ();
		return true;
	}
}
