/*
 * Builds the set-up data for the next race and then hands control to the race scene. It is a
 * singleton MonoBehaviour that survives scene loads. Each Initialize method replaces m_raceData
 * with a new RaceData, puts the player's car at index 0 of the car array, fills start positions,
 * team skill values, item flags, track, laps, weather and obstacles, and then calls
 * TransitionManager.TransitionMainToRace. Mission and clan mission races make computer cars from a
 * position table, with levels from GetAILevel. League and cup races fill opponents from server
 * position tables, and several modes add a ghost car last. The race scene reads the result through
 * the raceData property, and ResetGhostCar clears the ghost fields on it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// レース初期情報（メインからレースに渡す情報）
/// </summary>
public class RaceManager : MonoBehaviour {
	
	//--------------------------
	// フィールド
	//--------------------------
	
	/// <summary>
	/// インスタンス
	/// </summary>
	private static RaceManager m_instance;
	
	/// <summary>
	/// レース初期情報
	/// </summary>
	public static int raceServerKey;
	// the course difficulty the cup race start answers with
	public static int courseDifficulty;
	
	/// <summary>
	/// レースに登場するAIのユーザネーム
	/// </summary>
	private List<string> aiUserName = new List<string>();
	/// <summary>
	/// Names already handed out by GetAIName in the current race. CreateAINameList empties it
	/// together with aiUserName, so names can repeat across races but not within one.
	/// </summary>
	private List<string> aiUserNameUsed = new List<string>();
	
	/// <summary>
	/// レースデータ
	/// （AI含む）
	/// </summary>
    private RaceData m_raceData;
	
	
	//-----------------------------------------------------
	//
	// コールバック関数
	//
	//-----------------------------------------------------
	
	
	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// シングルトン
		if( m_instance == null )
		{
			// Only the first instance to wake becomes the shared one. The static instance property
			// returns it, so callers in later scenes reach this object and its raceData.
			m_instance = this;
			
			// シーンが変わっても消えないように
			DontDestroyOnLoad( gameObject );
			
			// OnAwake runs only for the kept instance. Its body is empty, so this call has no
			// effect at present.
			this.OnAwake();
		}
		else
		{
			// A second RaceManager, for example one placed in a scene that is loaded again,
			// removes its whole GameObject so that only one copy exists.
			Destroy( gameObject );
		}
	}
	
	
	/// <summary>
	/// 開始
	/// </summary>
	private void Start()
	{
		// This check keeps OnStart from running on a duplicate that Awake has already scheduled
		// for destruction.
		if( m_instance == this )
		{
			this.OnStart();
		}	
	}


	//-----------------------------------------------------
	//
	// プロパティ（アクセサ）
	//
	//-----------------------------------------------------
	
	/// <summary>
	/// インスタンスを取得
	/// </summary>
	public static RaceManager instance
	{	get{ return m_instance; } }
	
	
	/// <summary>
	/// レースの初期化データ取得・設定
	/// </summary>
	public RaceData raceData
	{
		// Returns whatever the most recent Initialize call built. It is null until one has run or
		// until a caller sets it.
		get { return m_raceData; }
		// Replaces the whole race set-up object. Nothing here copies or checks the value.
		set { m_raceData = value; }
	}	
	
	
	//-----------------------------------------------------
	//
	// メソッド
	//
	//-----------------------------------------------------
	
	
	/// <summary>
	/// OnAwake時に呼ばれる
	/// </summary>
	private void OnAwake()
	{
	}
	
	
	/// <summary>
	/// OnStart時に呼ばれる
	/// </summary>
	private void OnStart()
	{
	}
	
	/// <summary>
	/// Sets a RaceData flag to true for each recognised item id in items. It never sets a flag to
	/// false, so a flag with no matching item keeps the value it already had. An empty array
	/// changes nothing, and duplicate ids only set the same flag again. A null array makes the
	/// foreach throw a NullReferenceException.
	/// </summary>
	public void GetItemInfo(RaceData raceData, short[] items)
	{
		foreach(short item in items)
		{
			// The three checks are independent ifs rather than else-ifs, so each item id is
			// compared against all three constants.
			if(item == Item.NITRO_CHARGER)
				raceData.nitroCharger = true;
			
			if(item == Item.NITRO_TANK)
				raceData.nitroTank = true;
			
			if(item == Item.CHEER_TIRE)
				raceData.cheer = true;
		}
	}
	
	
	/// <summary>
	/// クレミッションモードでのレース初期化（プレイヤーも含む）
	/// </summary>
	public void InitializeClanMission(int carNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// レースに参加する車情報を集める
		tellalix.protocol.player_car_info car = null;
		// An owned car supplies its own level. A car number that is not in the player's dictionary
		// is treated as a rental and takes GarageDataManager.rentCarLevel. The car object itself
		// is not used any further here.
		int carLv = 0;
		if (DataManager.instance.playerCarDictionary.ContainsKey( (short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
			carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		}
		else
		{
			carLv = GarageDataManager.rentCarLevel;
		}
		
		// レース情報集める
		tellalix.protocol.game_clan_mission_race_info mRaceInfo = ClanMissionManager.instance.mRaceInfo;
		// コースポジション情報
		tellalix.protocol.game_race_position_table_info posTable = ClanMissionManager.instance.mClanMissionPositionTableInfo;
		// The position table is keyed by 1-based grid order. AI placement below depends on the
		// keys running from 1 up to the count without gaps.
		Dictionary<short, tellalix.protocol.game_race_position_info> posDic = posTable.GetPositionTable();

		// プレイヤー車ポジション
		int playerPos = -1;
		// An entry whose car number is 0 marks the player's slot, and the key minus one gives the
		// 0-based start position. If no entry has car number 0, playerPos stays -1. If several
		// entries do, the last one enumerated wins.
		foreach( KeyValuePair<short, tellalix.protocol.game_race_position_info> pos in posDic)
		{
			if(pos.Value.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX) == 0)
				playerPos = pos.Key - 1;
		}
		
		// AI車・プレイヤー車の総数
		int carNum = posDic.Count;
		
		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// プレイヤーポジション
		m_raceData.startPosition[0] = playerPos;
		// The team skill level, duration and volume are passed through unchanged for the race
		// scene to use.
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		// This must run after the new RaceData is created, because the item flags are written onto
		// that object.
		GetItemInfo(m_raceData, items);
		
		// プレイヤーのドライバ・メカニック情報
		int driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		// The driver and mechanic come from the player's current crew set, not from the race
		// tables.
		int mechanicNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX);
		
		// クレミッションモード条件
		int raceMode2 = mRaceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_LAP_ATTR_EQUAL_INDEX);
		// The condition table is copied into a new dictionary. The loop below assumes its keys are
		// exactly 1 to Count: keys {1,2,3} fill missionParams[0..2], but a gap such as {1,3}
		// throws a KeyNotFoundException on key 2. The value read just above through the lap index
		// is what later becomes numOfLap.
		Dictionary<short, int> conditions = new Dictionary<short, int>(mRaceInfo.GetConditionTable().GetConditionTable());
		m_raceData.missionParams = new int[conditions.Count];
		// Condition key i goes to missionParams[i-1], so the array is ordered by key and not by
		// enumeration order.
		for (int i = 1; i <= conditions.Count; i++)
		{
			m_raceData.missionParams[i-1] = conditions[(short)i];
		}
		
		// プレイヤー車・位置情報
		m_raceData.carNo = carNo;
		// carLv is the owned car's level or the rental level chosen above. The player's
		// RaceCarData below is still given level 1 in this mode.
		m_raceData.carLv = carLv;
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		// The player's car must exist in the master car table, or the indexer throws a
		// KeyNotFoundException.
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		// プレイヤー車
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, driverNo, mechanicNo, DataManager.instance.playerNickName, 1, 1, 100 );
		
		
		// pursuitStartPos is the next grid slot for a computer car and order is its 1-based table
		// key, kept equal to slot+1. If the player starts in slot 0, the computer cars begin at
		// slot 1 and key 2. Otherwise they begin at slot 0 and key 1.
		int pursuitStartPos = playerPos == 0 ? 1 : 0;
		short order = (short)(playerPos == 0 ? 2 : 1);
		
		// AI車
		// AIキャラは出現順が固定
		for(int i = 1; i < carNum; i++)
		{
			// Computer car i always takes the slot currently held in pursuitStartPos, which has
			// already skipped the player's slot.
			m_raceData.startPosition[i] = pursuitStartPos;
			
			// AI情報取得
			tellalix.protocol.game_race_position_info pursuitPos; 
			// If the key is missing, pursuitPos stays null and the GetPropTable call on the next
			// line throws a NullReferenceException. The table must therefore hold every key that
			// is reached.
			posDic.TryGetValue(order, out pursuitPos);
			
			// The car number, level rate, extra number and option all come from this car's own
			// table entry.
			int pursuitCarNo = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX);
			// Every computer car number must also exist in the master car table.
			tellalix.protocol.game_car_info pursuitCarInfo =  carTableDic[ (short)pursuitCarNo ];
			int pursuitLvRate = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_LV_RATE_ATTR_EQUAL_INDEX);
			int pursuitAddNO = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_ADD_NO_ATTR_EQUAL_INDEX);
			int pursuitOption = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_OPTION_ATTR_EQUAL_INDEX);
			
			//AIのレベル算出
			int pursuitMaxLv = 1;
			// The search for the highest unlock level starts at 1. With unlock levels 10, 20 and
			// 30 the maximum is 30, and an empty limit table leaves it at 1.
			Dictionary<short, tellalix.protocol.game_car_level_limit_info> pursuitLevelLimit = pursuitCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
			foreach( KeyValuePair<short, tellalix.protocol.game_car_level_limit_info> limit in pursuitLevelLimit)
			{
				int maxLv = limit.Value.GetPropTable(Car.GAME_CAR_LEVEL_LIMIT_INFO_UNLOCK_LV_ATTR_EQUAL_INDEX);
				if(pursuitMaxLv < maxLv)
				{
					pursuitMaxLv = maxLv;
				}
			}
			
			// The car's level is a percentage of that maximum. For example, a maximum of 25 and a
			// rate of 50 give level 12.
			int pursuitLv = GetAILevel(pursuitMaxLv, pursuitLvRate );
			
			// The level stat table must have an entry for the computed level, or the lookup below
			// throws.
			Dictionary<short, tellalix.protocol.game_car_level_stat_info> pursuitLevelStat = pursuitCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
			
			//AIが使用するパーツをセット
			tellalix.protocol.game_car_level_stat_info pursuitStatInfo = pursuitLevelStat[(short)pursuitLv];
			
			// In this mode the computer cars get an empty name and driver and mechanic 0.
			// CreateAINameList and GetAIName are not used here.
			raceCarData[i] = new RaceCarData( pursuitCarNo, pursuitCarInfo, pursuitStatInfo, 0, 0, string.Empty, pursuitLv, pursuitOption, pursuitAddNO );
			
			// Advance to the next slot and key. If that lands on the player's slot, both step once
			// more. Example: with playerPos 2 and 5 cars, the computer cars take slots 0, 1, 3 and
			// 4 with keys 1, 2, 4 and 5.
			pursuitStartPos++;
			order++;
			if(pursuitStartPos == playerPos)
			{
				pursuitStartPos++;
				order++;
			}
			
		}
		
		// The array is stored only after every entry has been filled. The player entry is at index
		// 0 and the computer cars follow in grid order.
		m_raceData.raceCarData = raceCarData;
		
		// In this mode the track, reverse flag, weather and obstacles come from
		// ClanMissionManager's current race info and not from StageManager.
		int trackNo = mRaceInfo.GetPropTable(ClanMission.GAME_CLAN_MISSION_RACE_INFO_TRACK_NO_EQUAL_INDEX);
		int isReverseTrack = mRaceInfo.GetPropTable(ClanMission.GAME_CLAN_MISSION_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX);
		
		RaceMode raceMode = RaceMode.ClanMission;
		m_raceData.raceMode = raceMode;
		m_raceData.trackNo = trackNo;
		// A flag value of 1 means normal direction. Any other value, including 0, sets
		// isReverseTrack to true.
		m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
		// The lap count is the value read earlier into raceMode2 through the lap index.
		m_raceData.numOfLap._Value = raceMode2;
		
		// レース情報
		m_raceData.weather = mRaceInfo.GetPropTable(ClanMission.GAME_CLAN_MISSION_RACE_INFO_WEATHER_EQUAL_INDEX);
		// Weather and obstacles are the last fields written before the scene change, so the race
		// scene sees a complete RaceData.
		m_raceData.obstacles = mRaceInfo.GetPropTable(ClanMission.GAME_CLAN_MISSION_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartClanMission );		
		return;
	}
	
	/// <summary>
	/// Rebuilds the name pool on every call and empties the list of names already used in this
	/// race.
	/// </summary>
	private void CreateAINameList()
	{
		aiUserNameUsed.Clear();
		aiUserName.Clear();
		
		// The loop runs i from 1 to 11 and adds 11 localized names with the keys "MUI_AINAME_1" to
		// "MUI_AINAME_11". If two keys localize to the same text, the used-name check treats them
		// as one name.
		for(int i = 1; i < 12; i++)
		{
			aiUserName.Add(Localization.Localize("MUI_AINAME_" + i)); 
		}
	}
	
	/// <summary>
	/// The random index is drawn from 0 to Count - 1, because the upper bound of Next is exclusive. Names
	/// already handed out this race are redrawn, so every computer car in one race gets a different
	/// name.
	/// </summary>
	private string GetAIName()
	{
		// Callers may ask for at most as many names per race as the pool holds. Once every name is
		// used, the redraw loop below has no other way to end.
		System.Random rand = new System.Random();
		int random = rand.Next(0, aiUserName.Count);
		while(aiUserNameUsed.Contains(aiUserName[random]))
		{
			random = rand.Next(0, aiUserName.Count);
		}
		
		// The name is recorded before it is returned, so the next call in the same race cannot
		// draw it again.
		aiUserNameUsed.Add(aiUserName[random]);
		return aiUserName[random];
	}
	
	
	/// <summary>ミッションモード・レース初期化</summary>	
    public void InitializeMission(int carNo, int raceNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
		// The name pool is reset first, so this race's computer cars draw from the full pool of 11
		// names.
		CreateAINameList();
		// レースに参加する車情報を集める
		tellalix.protocol.player_car_info car = null;
		int carLv = 0;
		// This is the same owned-or-rental level choice as in the clan mission set-up.
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
			carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		}
		else
		{
			carLv = GarageDataManager.rentCarLevel;
		}
		
		
		// ポジション情報テーブル
		tellalix.protocol.game_race_position_table_info posTable;
		// If the race number has no position table, the method returns before m_raceData is
		// replaced. The previous race data and the current scene stay as they were.
		if( !StageManager.instance.racePosTable.GetRacePositionTable((short)raceNo, out posTable) ) return;
		Dictionary<short, tellalix.protocol.game_race_position_info> posDic = posTable.GetPositionTable();

		// プレイヤー車ポジション
		int playerPos = -1;
		foreach( KeyValuePair<short, tellalix.protocol.game_race_position_info> pos in posDic)
		{
			if(pos.Value.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX) == 0)
				playerPos = pos.Key - 1;
		}
		
		// AI車・プレイヤー車の総数
		int carNum = posDic.Count;
		
		// レース情報作成
		m_raceData = new RaceData(carNum);

		// From here on m_raceData is already the new object. A failed lookup further down returns
		// with this half-filled data in place and no scene change.
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		// Item flags are set before the race tables are checked, so they are on the new data even
		// if a later return occurs.
		GetItemInfo(m_raceData, items);
		
		// レース情報
		tellalix.protocol.game_stage_race_info raceInfo;
		// The stage race table supplies the lap count, race mode, track, reverse flag, weather and
		// obstacles for this race number.
		if( !StageManager.instance.raceTable.GetStageRaceTable((short)raceNo, out raceInfo) ) return;
		// lapNum is read here but only written to numOfLap near the end.
		int lapNum = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_LAP_ATTR_EQUAL_INDEX);
		
		// レースコンディション
		tellalix.protocol.game_race_condition_table_info conditionTable;
		// If the race number has no condition table, the method returns with the new RaceData
		// already set but with no missionParams.
		if( !StageManager.instance.raceConTable.GetRaceConditionTable((short)raceNo, out conditionTable)) return;
		// Unlike the clan mission set-up, this dictionary is read directly without being copied.
		// It still needs keys 1 to Count.
		Dictionary<short, int> conditions = conditionTable.GetConditionTable();
		m_raceData.missionParams = new int[conditions.Count];
		for (int i = 1; i <= conditions.Count; i++)
		{
			// The parameters come out in key order, so missionParams[0] holds condition 1.
			m_raceData.missionParams[i-1] = conditions[(short)i];
		}
				
		
		// プレイヤー車・位置情報
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		// raceNo is stored only in the mission-style modes and in the league.
		m_raceData.raceNo = raceNo;
		// The player's slot is taken from the car-number-0 entry in the position table, so it is
		// -1 if the table has no such entry.
		m_raceData.startPosition[0] = playerPos;
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		
		
		// プレイヤー車
		// プレイヤーのレベルを読み込み
		int driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		int mechanicNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX);
		// Here the player's RaceCarData gets the real carLv, whereas the clan mission passes 1.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, driverNo, mechanicNo, DataManager.instance.playerNickName, carLv, 1, 100 );
		
		// These are the same slot and key rules as in InitializeClanMission. The computer cars
		// skip the player's slot and key order stays equal to slot+1.
		int pursuitStartPos = playerPos == 0 ? 1 : 0;
		short order = (short)(playerPos == 0 ? 2 : 1);
		
		// AI車
		// AIキャラは出現順が固定
		for(int i = 1; i < carNum; i++)
		{
			m_raceData.startPosition[i] = pursuitStartPos;
			
			// AI情報取得
			tellalix.protocol.game_race_position_info pursuitPos; 
			// A missing key leaves pursuitPos null, and the next GetPropTable call throws.
			posDic.TryGetValue(order, out pursuitPos);
			
			int pursuitCarNo = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX);
			tellalix.protocol.game_car_info pursuitCarInfo =  carTableDic[ (short)pursuitCarNo ];
			int pursuitLvRate = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_LV_RATE_ATTR_EQUAL_INDEX);
			int pursuitAddNO = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_ADD_NO_ATTR_EQUAL_INDEX);
			int pursuitOption = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_OPTION_ATTR_EQUAL_INDEX);
			
			//AIのレベル算出
			int pursuitMaxLv = 1;
			// The highest unlock level across the car's limit table, with a floor of 1, is the
			// base that the level rate scales.
			Dictionary<short, tellalix.protocol.game_car_level_limit_info> pursuitLevelLimit = pursuitCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
			foreach( KeyValuePair<short, tellalix.protocol.game_car_level_limit_info> limit in pursuitLevelLimit)
			{
				int maxLv = limit.Value.GetPropTable(Car.GAME_CAR_LEVEL_LIMIT_INFO_UNLOCK_LV_ATTR_EQUAL_INDEX);
				if(pursuitMaxLv < maxLv)
				{
					pursuitMaxLv = maxLv;
				}
			}
			
			int pursuitLv = GetAILevel(pursuitMaxLv, pursuitLvRate );
			
			Dictionary<short, tellalix.protocol.game_car_level_stat_info> pursuitLevelStat = pursuitCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
			
			tellalix.protocol.game_car_level_stat_info pursuitStatInfo = pursuitLevelStat[(short)pursuitLv];
			
			// Each computer car draws a different localized name from the pool. Its driver and
			// mechanic numbers are 0.
			raceCarData[i] = new RaceCarData( pursuitCarNo, pursuitCarInfo, pursuitStatInfo, 0, 0, GetAIName(), pursuitLv, pursuitOption, pursuitAddNO );
			
			
			// The car moves to the next slot and key and then hops over the player's slot if it
			// has landed on it.
			pursuitStartPos++;
			order++;
			if(pursuitStartPos == playerPos)
			{
				pursuitStartPos++;
				order++;
			}			
		}
		
		// All computer entries are filled before the array is stored.
		m_raceData.raceCarData = raceCarData;
		
	
		
		// The raw mode number is stored as raceModeNo, and GetRaceMode maps it to the enum.
		// Unknown numbers become RaceMode.Normal.
		int raceMode = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_RACE_MODE_EQUAL_INDEX);
		int trackNo = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_TRACK_NO_EQUAL_INDEX);
		int isReverseTrack = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX);
		
		RaceMode raceModeEnum = GetRaceMode(raceMode);
		m_raceData.raceModeNo = raceMode;
		m_raceData.raceMode = raceModeEnum;
		
		// Only the Reverse mode sets wrongWay to 1. Every other mode leaves wrongWay at the value
		// a new RaceData starts with.
		if(raceModeEnum == RaceMode.Reverse){
			m_raceData.wrongWay = 1;
		}
		
		
		m_raceData.trackNo = trackNo;
		// A flag of 1 is normal direction and any other value is reversed, the same rule as in the
		// other modes.
		m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
		m_raceData.numOfLap._Value = lapNum;
		
		// レース情報
		m_raceData.weather = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_WEATHER_EQUAL_INDEX);
		// After the obstacles are set the data is complete, and the transition below uses the
		// StartMission loading screen.
		m_raceData.obstacles = raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartMission );		
		// This return marks the end of the method. The earlier returns skip the transition.
		return;
    }
	
	/// <summary>
	/// Builds a special mission race the same way as InitializeMission. The position and condition
	/// tables come from StageManager's special mission tables, and the race info comes from the
	/// selected special mission's own race table. The loading screen is StartMission here as well.
	/// </summary>
	public void InitializeSpecialMission(int carNo, int raceNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
		// Resetting the name pool lets GetAIName give every computer car in this race a different
		// name.
		CreateAINameList();
		// レースに参加する車情報を集める
		tellalix.protocol.player_car_info car = null;
		int carLv = 0;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
			carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		}
		else
		{
			carLv = GarageDataManager.rentCarLevel;
		}
		
		
		// ポジション情報テーブル
		tellalix.protocol.game_race_position_table_info posTable;
		// If there is no special mission position table for raceNo, the method returns before
		// m_raceData is touched.
		if( !StageManager.instance.specialMissionRacePosTable.GetRacePositionTable((short)raceNo, out posTable) ) return;
		Dictionary<short, tellalix.protocol.game_race_position_info> posDic = posTable.GetPositionTable();

		// プレイヤー車ポジション
		int playerPos = -1;
		foreach( KeyValuePair<short, tellalix.protocol.game_race_position_info> pos in posDic)
		{
			if(pos.Value.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX) == 0)
				playerPos = pos.Key - 1;
		}
		
		// AI車・プレイヤー車の総数
		int carNum = posDic.Count;
		
		// レース情報作成
		m_raceData = new RaceData(carNum);

		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		// Item flags are applied to the new RaceData before the race and condition lookups that
		// can still return early.
		GetItemInfo(m_raceData, items);
		
		// レース情報
		tellalix.protocol.game_mission_race_info raceInfo;
		// Race info comes from the selected special mission's race table, so that mission must
		// already be chosen in StageManager.
		if( !StageManager.instance.selectedSpecialMissionInfo.GetRaceTableInfo().GetMissionRaceTable((short)raceNo, out raceInfo) ) return;
		int lapNum = raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_LAP_ATTR_EQUAL_INDEX);
		
		// レースコンディション
		tellalix.protocol.game_race_condition_table_info conditionTable;
		// A failed condition lookup returns after m_raceData has been replaced, leaving the data
		// without missionParams and with no scene change.
		if( !StageManager.instance.specialMissionRaceConTable.GetRaceConditionTable((short)raceNo, out conditionTable)) return;
		Dictionary<short, int> conditions = conditionTable.GetConditionTable();
		m_raceData.missionParams = new int[conditions.Count];
		for (int i = 1; i <= conditions.Count; i++)
		{
			m_raceData.missionParams[i-1] = conditions[(short)i];
		}
				
		
		// プレイヤー車・位置情報
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		m_raceData.raceNo = raceNo;
		// The player's slot is the 0-based position from the position table, or -1 if no entry has
		// car number 0.
		m_raceData.startPosition[0] = playerPos;
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		
		
		// プレイヤー車
		// プレイヤーのレベルを読み込み
		int driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		int mechanicNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX);
		// The player entry carries the nickname, the current crew's driver and mechanic, and the
		// owned or rental car level.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, driverNo, mechanicNo, DataManager.instance.playerNickName, carLv, 1, 100 );
		
		// The same skip logic as above assigns the computer cars every grid slot except the
		// player's, in key order.
		int pursuitStartPos = playerPos == 0 ? 1 : 0;
		short order = (short)(playerPos == 0 ? 2 : 1);
		
		// AI車
		// AIキャラは出現順が固定
		for(int i = 1; i < carNum; i++)
		{
			m_raceData.startPosition[i] = pursuitStartPos;
			
			// AI情報取得
			tellalix.protocol.game_race_position_info pursuitPos; 
			// Every key that order reaches must exist, or pursuitPos is null and the next line
			// throws.
			posDic.TryGetValue(order, out pursuitPos);
			
			int pursuitCarNo = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX);
			tellalix.protocol.game_car_info pursuitCarInfo =  carTableDic[ (short)pursuitCarNo ];
			int pursuitLvRate = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_CAR_LV_RATE_ATTR_EQUAL_INDEX);
			int pursuitAddNO = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_ADD_NO_ATTR_EQUAL_INDEX);
			int pursuitOption = pursuitPos.GetPropTable(Car.GAME_RACE_POSITION_INFO_OPTION_ATTR_EQUAL_INDEX);
			
			//AIのレベル算出
			int pursuitMaxLv = 1;
			Dictionary<short, tellalix.protocol.game_car_level_limit_info> pursuitLevelLimit = pursuitCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
			foreach( KeyValuePair<short, tellalix.protocol.game_car_level_limit_info> limit in pursuitLevelLimit)
			{
				int maxLv = limit.Value.GetPropTable(Car.GAME_CAR_LEVEL_LIMIT_INFO_UNLOCK_LV_ATTR_EQUAL_INDEX);
				if(pursuitMaxLv < maxLv)
				{
					pursuitMaxLv = maxLv;
				}
			}
			
			// The level is the rate percentage of the highest unlock level, with a minimum of 1.
			int pursuitLv = GetAILevel(pursuitMaxLv, pursuitLvRate );
			
			Dictionary<short, tellalix.protocol.game_car_level_stat_info> pursuitLevelStat = pursuitCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
			
			tellalix.protocol.game_car_level_stat_info pursuitStatInfo = pursuitLevelStat[(short)pursuitLv];
			
			// Each computer car gets a distinct name from the pool built at the start of this
			// method.
			raceCarData[i] = new RaceCarData( pursuitCarNo, pursuitCarInfo, pursuitStatInfo, 0, 0, GetAIName(), pursuitLv, pursuitOption, pursuitAddNO );
			
			
			// Move on a slot and a key, then step past the player's slot if needed.
			pursuitStartPos++;
			order++;
			if(pursuitStartPos == playerPos)
			{
				pursuitStartPos++;
				order++;
			}			
		}
		
		m_raceData.raceCarData = raceCarData;
		
	
		
		// The race mode, track and reverse flag use the mission race info indexes, which differ
		// from the stage race indexes used in InitializeMission.
		int raceMode = raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_RACE_MODE_EQUAL_INDEX);
		int trackNo = raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_TRACK_NO_EQUAL_INDEX);
		int isReverseTrack = raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX);
		
		RaceMode raceModeEnum = GetRaceMode(raceMode);
		m_raceData.raceModeNo = raceMode;
		m_raceData.raceMode = raceModeEnum;
		
		// The Reverse mode is the only one that turns on wrongWay.
		if(raceModeEnum == RaceMode.Reverse){
			m_raceData.wrongWay = 1;
		}
		
		
		m_raceData.trackNo = trackNo;
		m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
		// The lap count read from the special mission race info is applied last among the course
		// settings.
		m_raceData.numOfLap._Value = lapNum;
		
		// レース情報
		m_raceData.weather = raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_WEATHER_EQUAL_INDEX);
		// Weather and obstacles also come from the special mission race info.
		m_raceData.obstacles = raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartMission );		
		// The normal exit. The early returns above skip the scene change.
		return;
    }
    
    
    
    /// <summary>リーグ・レース初期化</summary>	
    public void InitializeLeague(int carNo, int raceNo, Dictionary<short, tellalix.protocol.player_league_position_car_info> positionTableDic, tellalix.protocol.player_league_race_rank_table_info rankTable, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
		// The position table lists every racer including the player, and one more slot is added
		// when the ghost table names a car. The array layout assumes the player appears exactly
		// once in the table. Then other racers fill indexes 1 to Count-1 and the ghost takes index
		// Count.
		int carNum = positionTableDic.Count;

		// A ghost car number above 0 means a ghost races. 0 or less means there is no ghost.
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			carNum++;
		}
		

		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// A new rank table object is built from rankTable and stored on the race data.
		m_raceData.leagueRaceRankTable = new tellalix.protocol.player_league_race_rank_table_info(rankTable);
		m_raceData.ghostPosition = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_POSITION_ATTR_EQUAL_INDEX);
		m_raceData.ghostCarNo = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX);
		// The ghost table is stored by reference. ResetGhostCar later clears the ghost info on
		// this same object.
		m_raceData.ghostPlayTable = ghostPlayTable;


		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		// The item flags go onto the newly created RaceData.
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		// There is no rental fallback here. The car must be one the player owns, or car stays null
		// and the level read below throws a NullReferenceException.
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		
		// The player's id as text is compared with each entry's combined id to find the player's
		// own entry.
		string userNo = AuthConnector.playerID.ToString();
		
		
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		m_raceData.raceNo = raceNo;
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		// The player entry starts with an empty name and crew. The loop below fills these in when
		// it meets the player's own table row.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		
		
		// index is the next array slot for another racer. pos counts table entries in the order
		// the dictionary enumerates them, and that count becomes the start slot, so the grid
		// follows enumeration order.
		int index = 1;
		int pos = 0;
		foreach( KeyValuePair<short, tellalix.protocol.player_league_position_car_info> carPos in positionTableDic)
		{
			// This stops the loop when every slot is used.
			if(index > carNum)
				break;
			
			// AI車ポジション週学習
			uint userIdH = (uint)carPos.Value.GetPropTable(Player.PLAYER_POSITION_CAR_INFO_USER_ID_H_EQUAL_INDEX);
			uint userIdL = (uint)carPos.Value.GetPropTable(Player.PLAYER_POSITION_CAR_INFO_USER_ID_L_EQUAL_INDEX);
			
			// The two 32-bit halves are combined into one 64-bit id: a high part of 1 and a low
			// part of 5 give 4294967301. The casts to uint keep a negative low half from being
			// sign-extended.
			long userId = ((long)userIdH << 32) + userIdL;
			
			string userName = carPos.Value.GetTextTable(Player.PLAYER_POSITION_CAR_INFO_USER_NAME_EQUAL_INDEX);
			// The crew numbers are read from the position entry using the crew set indexes.
			int driverNo = carPos.Value.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
			int mechanicNo = carPos.Value.GetPropTable(Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX);
			
			// The player's own row sets the player's start slot and crew and does not use an array
			// slot, so index does not advance.
			if(userNo == userId.ToString())
			{
				// 自分は対象から除く
				m_raceData.startPosition[0] = pos++;
				// In this mode the player's shown name comes from the server table and not from
				// the local nickname.
				raceCarData[0].userName = userName;
				raceCarData[0].driverNo = driverNo;
				raceCarData[0].mechanicNo = mechanicNo;
			}
			else
			{
				// AI車
				m_raceData.startPosition[index] = pos++;
				
				// Another racer's car number and level come from its position entry. The level
				// must have a row in that car's level stat table.
				int pursuitCarNo = carPos.Value.GetPropTable(Car.PLAYER_CAR_INFO_CAR_NO_ATTR_EQUAL_INDEX);
				int pursuitCarLv = carPos.Value.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
				
				tellalix.protocol.game_car_info pursuitCarInfo =  carTableDic[ (short)pursuitCarNo ];
				
				Dictionary<short, tellalix.protocol.game_car_level_stat_info> pursuitLevelStat = pursuitCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
				
				tellalix.protocol.game_car_level_stat_info pursuitStatInfo = pursuitLevelStat[(short)pursuitCarLv];
								
				// The other racer keeps its user name and crew but is passed level 1, option 1 and
				// extra number 100, the same constants used for the player.
				raceCarData[index] = new RaceCarData( pursuitCarNo, pursuitCarInfo, pursuitStatInfo, driverNo, mechanicNo, userName, 1, 1, 100 );
				
				// index moves only for other racers, so they stay packed after index 0.
				index++;
			}
		}
		
		/*レーシングゴースト作成*/
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			// The ghost goes into the first slot after the last racer. It has no car info and no
			// stat info, only its car number, driver, name and constant defaults.
			raceCarData[index] = new RaceCarData( 	ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX),//車ナンバー
													null,//乗っている車
													null,//車のステータス
													ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX),//ドライバーNO
													0,//メカニック
													ghostPlayTable.GetTextTable(Player.PLAYER_GHOST_PLAY_TABLE_USER_NAME_EQUAL_INDEX),//ユーザーネーム
													1,//レベル
													1,//追加装備NO
													100 );//追加装備オプション
		}	
		
		// The array is stored after the ghost slot is filled.
		m_raceData.raceCarData = raceCarData;
		
		// The league race info for raceNo provides the track settings through its track info.
		tellalix.protocol.game_league_race_info leagueNode = LeagueManager.instance.leagueRaceInfo[ (short)raceNo ];
		
		tellalix.protocol.game_league_race_track_info mRaceInfo = leagueNode.GetTrackInfo();
		// The unique race number is stored as trackUniqNo. The plain track number is stored
		// separately.
		int raceUniqNo = mRaceInfo.GetPropTable( League.GAME_LEAGUE_RACE_TRACK_INFO_RACE_NO_ATTR_GROW__EQUAL_INDEX );
		int trackNo = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_TRACK_NO_EQUAL_INDEX);
		int isReverseTrack = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_REVERSE_FLAG_EQUAL_INDEX);
		int lapNum = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_LAP_EQUAL_INDEX);
		
		RaceMode raceMode = RaceMode.League;
		m_raceData.raceMode = raceMode;
		m_raceData.trackUniqNo = raceUniqNo;
		m_raceData.trackNo = trackNo;
		// A reverse flag of 1 means normal direction and any other value means reversed.
		m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
		m_raceData.numOfLap._Value = lapNum;
		
		// レース情報
		m_raceData.weather = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_WEATHER_EQUAL_INDEX);
		// Weather and obstacles are read through the league track info indexes.
		m_raceData.obstacles = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartLeague );		
		return;
    }
	
    /// <summary>クランバトル防守側レース初期化</summary>	
	public void InitializeClanMatchDefence(int carNo, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// The race is the player alone, plus one ghost when the ghost table names a car.
		int carNum = 1;
		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			carNum++;
		}
		
		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// The ghost's position is fixed at 1 here rather than read from the table as the league
		// and cup modes do.
		m_raceData.ghostPosition = 1;
		m_raceData.ghostCarNo = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX);
		m_raceData.ghostPlayTable = ghostPlayTable;
		
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		// The item flags are applied to the new race data.
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		// The car must be owned. A car number that is not in the player's dictionary leaves car
		// null and this read throws.
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		
		string userNo = AuthConnector.playerID.ToString();
		
		
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		
		// The player starts with empty fields, which are then set from the local nickname and
		// crew. The mechanic is forced to 0.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		
		// The player always starts in slot 0. Nothing here sets a start slot for the ghost.
		m_raceData.startPosition[0] = 0;
		raceCarData[0].userName = DataManager.instance.playerNickName;
		raceCarData[0].driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		raceCarData[0].mechanicNo = 0;
		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			// The ghost car has no car or stat info and carries the ghost table's driver and user
			// name.
			raceCarData[1] = new RaceCarData( ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX), null, null, ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX), 0, ghostPlayTable.GetTextTable(Player.PLAYER_GHOST_PLAY_TABLE_USER_NAME_EQUAL_INDEX), 1, 1, 100 );
		}
		
		// The array of one or two cars is stored.
		m_raceData.raceCarData = raceCarData;
		
		ClanManager instance = ClanManager.instance;
		// ClanManager's match race info supplies the track settings, read with the league track
		// info indexes.
		tellalix.protocol.game_clan_match_race_info mRaceInfo = instance.mMatchRaceInfo;
		
		// The unique track number is the one chosen in ClanManager, not one read from the race
		// info.
		int raceUniqNo = instance.mSelectTrackUniqueNo;
		int trackNo = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_TRACK_NO_EQUAL_INDEX);
		int isReverseTrack = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_REVERSE_FLAG_EQUAL_INDEX);
		int lapNum = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_LAP_EQUAL_INDEX);
		
		// This is the only difference from the attack set-up besides the method name: the mode is
		// ClanDefence.
		RaceMode raceMode = RaceMode.ClanDefence;
		m_raceData.raceMode = raceMode;
		m_raceData.trackUniqNo = raceUniqNo;
		m_raceData.trackNo = trackNo;
		m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
		m_raceData.numOfLap._Value = lapNum;
		
		// レース情報
		m_raceData.weather = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_WEATHER_EQUAL_INDEX);
		// After weather and obstacles the data is complete, and the StartClanBattle loading screen
		// is used.
		m_raceData.obstacles = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartClanBattle );
	}
	
    /// <summary>クランバトル挑戦側レース初期化</summary>	
	public void InitializeClanMatchAttack(int carNo, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// This is the same layout as the defence set-up: the player alone, plus a ghost when the
		// ghost table names a car.
		int carNum = 1;
		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			carNum++;
		}
		
		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// The ghost position is again fixed at 1.
		m_raceData.ghostPosition = 1;
		m_raceData.ghostCarNo = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX);
		m_raceData.ghostPlayTable = ghostPlayTable;
		
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		// As in the other ghost modes, the car must be owned or this read throws.
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		
		string userNo = AuthConnector.playerID.ToString();
		
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		
		// The player entry is then given the local nickname and the current driver, with mechanic
		// 0.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		
		m_raceData.startPosition[0] = 0;
		raceCarData[0].userName = DataManager.instance.playerNickName;
		raceCarData[0].driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		raceCarData[0].mechanicNo = 0;
		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			// The ghost carries the ghost table's driver and user name but no car or stat info.
			raceCarData[1] = new RaceCarData( ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX), null, null, ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX), 0, ghostPlayTable.GetTextTable(Player.PLAYER_GHOST_PLAY_TABLE_USER_NAME_EQUAL_INDEX), 1, 1, 100 );
		}
		
		m_raceData.raceCarData = raceCarData;
		
		ClanManager instance = ClanManager.instance;
		tellalix.protocol.game_clan_match_race_info mRaceInfo = instance.mMatchRaceInfo;
		
		// As in the defence set-up, the unique track number comes from ClanManager's selection.
		int raceUniqNo = instance.mSelectTrackUniqueNo;
		int trackNo = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_TRACK_NO_EQUAL_INDEX);
		int isReverseTrack = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_REVERSE_FLAG_EQUAL_INDEX);
		int lapNum = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_LAP_EQUAL_INDEX);
		
		// The mode is ClanAttack. The rest of the set-up matches the defence side.
		RaceMode raceMode = RaceMode.ClanAttack;
		m_raceData.raceMode = raceMode;
		m_raceData.trackUniqNo = raceUniqNo;
		m_raceData.trackNo = trackNo;
		m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
		m_raceData.numOfLap._Value = lapNum;
		
		// レース情報
		m_raceData.weather = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_WEATHER_EQUAL_INDEX);
		m_raceData.obstacles = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartClanBattle );
	}

	
	/// <summary>クラン記録挑戦レース初期化</summary>	
	public void InitializeClanRecord(tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int carNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// This is the same one-car-plus-ghost layout as the clan battle set-ups.
		int carNum = 1;
		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			carNum++;
		}
		
		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// The ghost position is fixed at 1 here too.
		m_raceData.ghostPosition = 1;
		m_raceData.ghostCarNo = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX);
		m_raceData.ghostPlayTable = ghostPlayTable;
		
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		// Only an owned car works, because car stays null otherwise and this read throws.
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		
		string userNo = AuthConnector.playerID.ToString();
		
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		
		m_raceData.startPosition[0] = 0;
		raceCarData[0].userName = DataManager.instance.playerNickName;
		raceCarData[0].driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		raceCarData[0].mechanicNo = 0;

		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			// Unlike the clan battle modes, the ghost here gets an empty user name.
			raceCarData[1] = new RaceCarData( ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX), null, null, ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX), 0, string.Empty, 1, 1, 100 );
		}
		
		m_raceData.raceCarData = raceCarData;
		
		ClanManager instance = ClanManager.instance;
		tellalix.protocol.game_clan_match_race_info mRaceInfo = instance.mMatchRaceInfo;
		
		// Here the unique track number is read from the match race info itself, not from
		// ClanManager's selected track.
		int raceUniqNo = mRaceInfo.GetPropTable( League.GAME_LEAGUE_RACE_TRACK_INFO_RACE_NO_ATTR_GROW__EQUAL_INDEX );
		int trackNo = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_TRACK_NO_EQUAL_INDEX);
		int isReverseTrack = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_REVERSE_FLAG_EQUAL_INDEX);
		int lapNum = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_LAP_EQUAL_INDEX);
		
		// The mode is ClanRecord. It shares the StartClanBattle loading screen with the clan
		// battle modes.
		RaceMode raceMode = RaceMode.ClanRecord;
		m_raceData.raceMode = raceMode;
		m_raceData.trackUniqNo = raceUniqNo;
		m_raceData.trackNo = trackNo;
		m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
		m_raceData.numOfLap._Value = lapNum;
		
		// レース情報
		m_raceData.weather = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_WEATHER_EQUAL_INDEX);
		m_raceData.obstacles = mRaceInfo.GetPropTable(Car.GAME_LEAGUE_RACE_TRACK_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartClanBattle );		
	}
    
    /// <summary>ゴースト練習レース</summary>	
    public void InitializePractice(tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int carNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
		// A practice race is the player plus an optional ghost.
		int carNum = 1;
		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			carNum++;
		}
		
		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// The ghost position is fixed at 1.
		m_raceData.ghostPosition = 1;
		m_raceData.ghostCarNo = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX);
		m_raceData.ghostPlayTable = ghostPlayTable;

		
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		// An owned car is needed, or car stays null and this read throws.
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		
		string userNo = AuthConnector.playerID.ToString();
		
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		
		// The player gets the local nickname and current driver below. The mechanic is forced to
		// 0.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		
		m_raceData.startPosition[0] = 0;
		raceCarData[0].userName = DataManager.instance.playerNickName;
		raceCarData[0].driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		raceCarData[0].mechanicNo = 0;
		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			// The practice ghost has an empty name, like the clan record ghost.
			raceCarData[1] = new RaceCarData( ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX), null, null, ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX), 0, string.Empty, 1, 1, 100 );
		}
		
		m_raceData.raceCarData = raceCarData;
		// The track, direction, lap count, weather and obstacles all come from PracticeManager,
		// not from any server race table.
		int trackNo = PracticeManager.instance.trackNo;
		int direction = PracticeManager.instance.direction;
		int lapCnt = PracticeManager.instance.lapCnt;
		
		RaceMode raceMode = RaceMode.Practice;
		m_raceData.raceMode = raceMode;
		m_raceData.trackNo = trackNo;
		// A direction of 1 is normal. Any other value is reversed.
		m_raceData.isReverseTrack = ( direction == 1 ? false : true );
		m_raceData.numOfLap._Value = lapCnt;
		
		// レース情報
		m_raceData.weather = PracticeManager.instance.weather;
		// Once the obstacles are set, the race data is complete, and the StartPractice loading
		// screen is used.
		m_raceData.obstacles = PracticeManager.instance.obstacle;
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartPractice);		
    }
    
	/// <summary>対戦プレイ開始 </summary>
	public void InitializeBlueTooth(int carNo, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
	{
		// The race holds the local car plus one entry for each other connected player that
		// NetworkGameManager counts.
		int carNum = 1 + NetworkGameManager.instance.otherPlayerCounter;
		
		
		
		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// ghostPosition is set to 1 even though no ghost table is stored in this mode.
		m_raceData.ghostPosition = 1;
		
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		GetItemInfo(m_raceData, items);
		
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		// The car must be owned or this read throws.
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
		
		string userNo = AuthConnector.playerID.ToString();
		
		m_raceData.carNo = carNo;
		m_raceData.carLv = carLv;
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		// The host starts in slot 0 and the client in slot 1. Both indexes are written, so at
		// least one other player is required, otherwise startPosition[1] is out of range. Any
		// entries past index 1 keep the values a new RaceData starts with.
		if(Network.isServer)
		{
			m_raceData.startPosition[0] = 0;
			m_raceData.startPosition[1] = 1;
		}
		else
		{
			m_raceData.startPosition[0] = 1;
			m_raceData.startPosition[1] = 0;
		}
		
		
		raceCarData[0].userName = DataManager.instance.playerNickName;
		raceCarData[0].driverNo = DataManager.instance.playerCrewSetInfo.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
		raceCarData[0].mechanicNo = 0;
		// The local car's network view id is attached so that the race scene can link this entry
		// to the networked car.
		raceCarData[0].nvid = NetworkGameManager.instance.myCarNVID;
		
		for(int i = 1; i < carNum; i++)
		{
			// Other players' entries are taken in order from NetworkGameManager, which must hold
			// at least carNum-1 of them. The same objects are placed into the array.
			raceCarData[i] = NetworkGameManager.instance.otherCarDatas[i - 1];
		}
		
		m_raceData.raceCarData = raceCarData;
		// The track settings come from PracticeManager, the same as in practice mode.
		int trackNo = PracticeManager.instance.trackNo;
		int direction = PracticeManager.instance.direction;
		int lapCnt = PracticeManager.instance.lapCnt;
		
		// The mode is BlueTooth, but the loading screen is the practice one.
		RaceMode raceMode = RaceMode.BlueTooth;
		m_raceData.raceMode = raceMode;
		m_raceData.trackNo = trackNo;
		m_raceData.isReverseTrack = ( direction == 1 ? false : true );
		m_raceData.numOfLap._Value = lapCnt;
		
		// レース情報
		m_raceData.weather = PracticeManager.instance.weather;
		// Weather and obstacles also come from PracticeManager.
		m_raceData.obstacles = PracticeManager.instance.obstacle;
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartPractice);
	}
   
    
    /// <summary>カップレース初期化</summary>	
    public void InitializeCup(int carNo, int classNo, Dictionary<short, tellalix.protocol.player_cup_position_car_info> positionTableDic, tellalix.protocol.player_cup_class_rank_table_info rankTable, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
		// CupManager is read here and used only at the end for the class table.
		CupManager cupMan = CupManager.instance;
		// The cup position table lists every racer including the player, plus one slot when a
		// ghost car number is set.
		int carNum = positionTableDic.Count;

		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			carNum++;
		}
		

		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// Unlike the clan and practice modes, the cup ghost's position comes from the ghost table.
		m_raceData.ghostPosition = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_POSITION_ATTR_EQUAL_INDEX);
		m_raceData.ghostCarNo = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX);		
		// The ghost table is stored by reference, so ResetGhostCar acts on this same object.
		m_raceData.ghostPlayTable = ghostPlayTable;

		
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		// The item flags are applied before the rank table and car data are set.
		GetItemInfo(m_raceData, items);
		
		// A new cup rank table object is built from rankTable.
		m_raceData.cupRaceRankTable = new tellalix.protocol.player_cup_class_rank_table_info(rankTable);
	
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		string userNo = AuthConnector.playerID.ToString();
		
		// There is no rental fallback here, so the car must be owned or this read throws.
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);

		m_raceData.carNo = carNo;
		// classNo is stored and also selects the cup class used for the track settings below.
		m_raceData.classNo = classNo;
		m_raceData.carLv = carLv;
		
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		// The player's name and crew are filled in when the loop meets the player's own row.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		
		
		// index is the next array slot for another racer, and pos is the start slot taken from the
		// dictionary enumeration order.
		int index = 1;
		int pos = 0;
		foreach( KeyValuePair<short, tellalix.protocol.player_cup_position_car_info> carPos in positionTableDic)
		{
			// This stops the loop once every array slot has been used.
			if(index > carNum)
				break;
			
			// AI車ポジション週学習
			uint userIdH = (uint)carPos.Value.GetPropTable(Player.PLAYER_POSITION_CAR_INFO_USER_ID_H_EQUAL_INDEX);
			uint userIdL = (uint)carPos.Value.GetPropTable(Player.PLAYER_POSITION_CAR_INFO_USER_ID_L_EQUAL_INDEX);
			
			// The high and low id halves are combined into one 64-bit value and compared as text
			// with the player's id.
			long userId = ((long)userIdH << 32) + userIdL;
			
			string userName = carPos.Value.GetTextTable(Player.PLAYER_POSITION_CAR_INFO_USER_NAME_EQUAL_INDEX);
			// The car number and level are read for every row, including the player's own, where
			// they are not used.
			int pursuitCarNo = carPos.Value.GetPropTable(Car.PLAYER_CAR_INFO_CAR_NO_ATTR_EQUAL_INDEX);
			int pursuitCarLv = carPos.Value.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
			int driverNo = carPos.Value.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
			int mechanicNo = carPos.Value.GetPropTable(Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX);
			
			// The player's row sets the player's start slot and crew without using an array slot.
			if(userNo == userId.ToString())
			{
				// 自分は対象から除く
				m_raceData.startPosition[0] = pos++;
				raceCarData[0].userName = userName;
				raceCarData[0].driverNo = driverNo;
				raceCarData[0].mechanicNo = mechanicNo;
			}
			else
			{
				// AI車
				m_raceData.startPosition[index] = pos++;
				
				// The other racer's car must exist in the master car table, and its level must
				// exist in that car's level stat table.
				tellalix.protocol.game_car_info pursuitCarInfo =  carTableDic[ (short)pursuitCarNo ];
				
				Dictionary<short, tellalix.protocol.game_car_level_stat_info> pursuitLevelStat = pursuitCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
				
				tellalix.protocol.game_car_level_stat_info pursuitStatInfo = pursuitLevelStat[(short)pursuitCarLv];
				
				// Other racers keep their names and crews and get the same constant level 1,
				// option 1 and extra number 100.
				raceCarData[index] = new RaceCarData( pursuitCarNo, pursuitCarInfo, pursuitStatInfo, driverNo, mechanicNo, userName, 1, 1, 100 );
			
				// index advances only for other racers, so the ghost lands right after them.
				index++;
			}
		}
		
		/*カップレーシングゴースト作成*/
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			// The ghost has no car or stat info. It is built only from the ghost table's car
			// number, driver and name.
			raceCarData[index] = new RaceCarData( 	ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX),//車ナンバー
													null,//乗っている車
													null,//車のステータス
													ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX),//ドライバーNO
													0,//メカニック
													ghostPlayTable.GetTextTable(Player.PLAYER_GHOST_PLAY_TABLE_USER_NAME_EQUAL_INDEX),//ユーザーネーム
													1,//レベル
													1,//追加装備NO
													100 );//追加装備オプション
		}
		
		// The array is stored after all the racers and the ghost are placed.
		m_raceData.raceCarData = raceCarData;
		
		tellalix.protocol.game_cup_class_info classInfo = null;
		
		// If the class exists, each cup in it writes the track settings in turn, so the last cup
		// enumerated decides them. If the class is missing, cupNo and the track settings keep the
		// values a new RaceData starts with.
		if(cupMan.CupClassInfo.GetClassTable((short)classNo, out classInfo))
		{
			Dictionary<short, tellalix.protocol.game_cup_info> cupTable = classInfo.GetCupTable();
			
			foreach(KeyValuePair<short, tellalix.protocol.game_cup_info> cup in cupTable)
			{
				// As elsewhere, a reverse flag of 1 means normal direction and any other value
				// means reversed.
				int isReverseTrack = cup.Value.GetPropTable(Car.GAME_CUP_INFO_REVERSE_FLAG_ATTR_EQUAL_INDEX);
				
				// The cup's key is stored as cupNo along with the track, laps, weather and
				// obstacles.
				m_raceData.cupNo = cup.Key;
				m_raceData.trackNo = cup.Value.GetPropTable(Car.GAME_CUP_INFO_TRACK_NO_EQUAL_INDEX);
				m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
				m_raceData.numOfLap._Value = cup.Value.GetPropTable(Car.GAME_CUP_INFO_LAP_ATTR_EQUAL_INDEX);
				m_raceData.weather = cup.Value.GetPropTable(Car.GAME_CUP_INFO_WEATHER_EQUAL_INDEX);
				m_raceData.obstacles = cup.Value.GetPropTable(Car.GAME_CUP_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
			}
		}
		
		
		// The mode is set after the class lookup, so it is Cup whether or not the class was found.
		m_raceData.raceMode = RaceMode.Cup;
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartCup );
	}
    
    /// <summary>全日本カップレース初期化</summary>	
    public void InitializeExpertCup(int carNo, int classNo, Dictionary<short, tellalix.protocol.player_expert_cup_position_car_info> positionTableDic, tellalix.protocol.player_expert_cup_class_rank_table_info rankTable, tellalix.protocol.player_ghost_play_table_info ghostPlayTable, int teamSkillLv, int teamSkillDur, int teamSkillVol, short[] items, tellalix.protocol.game_car_level_stat_info levelStatInfo)
    {
		// This is the same layout as InitializeCup: every listed racer plus a ghost slot when a
		// ghost car number is set.
		int carNum = positionTableDic.Count;

		
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			carNum++;
		}
		

		// レース情報作成
		m_raceData = new RaceData(carNum);
		
		// The ghost position and car number come from the ghost table, as in the standard cup.
		m_raceData.ghostPosition = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_POSITION_ATTR_EQUAL_INDEX);
		m_raceData.ghostCarNo = ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX);		
		m_raceData.ghostPlayTable = ghostPlayTable;

		
		m_raceData.teamSkillLv = teamSkillLv;
		m_raceData.teamSkillDur = teamSkillDur;
		m_raceData.teamSkillVol = teamSkillVol;
		
		// The item flags are applied to the new data.
		GetItemInfo(m_raceData, items);
		
		// The expert cup rank table goes into its own field. cupRaceRankTable is not set in this
		// mode.
		m_raceData.expertCupRaceRankTable = new tellalix.protocol.player_expert_cup_class_rank_table_info(rankTable);
	
		// プレイヤー車・位置情報
		tellalix.protocol.player_car_info car = null;
		if (DataManager.instance.playerCarDictionary.ContainsKey((short)carNo ))
		{
			car = DataManager.instance.playerCarDictionary[(short)carNo];
		}
		
		string userNo = AuthConnector.playerID.ToString();
		
		// An owned car is required, or car is null and this read throws.
		int carLv = car.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);

		m_raceData.carNo = carNo;
		m_raceData.classNo = classNo;
		m_raceData.carLv = carLv;
		
		
		// レースに参加する車情報を作成
		RaceCarData[] raceCarData = new RaceCarData[carNum];
		Dictionary<short, tellalix.protocol.game_car_info> carTableDic = DataManager.instance.carTableDic;
		tellalix.protocol.game_car_info carInfo = carTableDic[ (short)carNo ];
		// The player entry gets its name and crew from its own row in the loop below.
		raceCarData[0] = new RaceCarData( carNo, carInfo, levelStatInfo, 0, 0, string.Empty, 1, 1, 100 );
		
		
		int index = 1;
		int pos = 0;
		// The position and player-matching rules are the same as in the standard cup.
		foreach( KeyValuePair<short, tellalix.protocol.player_expert_cup_position_car_info> carPos in positionTableDic)
		{
			// The loop stops once every slot is used.
			if(index > carNum)
				break;
			
			// AI車ポジション週学習
			uint userIdH = (uint)carPos.Value.GetPropTable(Player.PLAYER_POSITION_CAR_INFO_USER_ID_H_EQUAL_INDEX);
			uint userIdL = (uint)carPos.Value.GetPropTable(Player.PLAYER_POSITION_CAR_INFO_USER_ID_L_EQUAL_INDEX);
			
			// The high and low halves form the 64-bit id that is compared with the player's id
			// text.
			long userId = ((long)userIdH << 32) + userIdL;
			
			string userName = carPos.Value.GetTextTable(Player.PLAYER_POSITION_CAR_INFO_USER_NAME_EQUAL_INDEX);
			int pursuitCarNo = carPos.Value.GetPropTable(Car.PLAYER_CAR_INFO_CAR_NO_ATTR_EQUAL_INDEX);
			int pursuitCarLv = carPos.Value.GetPropTable(Car.PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX);
			int driverNo = carPos.Value.GetPropTable(Player.PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX);
			int mechanicNo = carPos.Value.GetPropTable(Player.PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX);
			
			// The player's row sets the player's start slot and crew without taking an array slot.
			if(userNo == userId.ToString())
			{
				// 自分は対象から除く
				m_raceData.startPosition[0] = pos++;
				raceCarData[0].userName = userName;
				raceCarData[0].driverNo = driverNo;
				raceCarData[0].mechanicNo = mechanicNo;
			}
			else
			{
				// AI車
				m_raceData.startPosition[index] = pos++;
				
				tellalix.protocol.game_car_info pursuitCarInfo =  carTableDic[ (short)pursuitCarNo ];
				
				Dictionary<short, tellalix.protocol.game_car_level_stat_info> pursuitLevelStat = pursuitCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
				
				// The stat row is chosen by the opponent's own level from the position table.
				tellalix.protocol.game_car_level_stat_info pursuitStatInfo = pursuitLevelStat[(short)pursuitCarLv];
				
				raceCarData[index] = new RaceCarData( pursuitCarNo, pursuitCarInfo, pursuitStatInfo, driverNo, mechanicNo, userName, 1, 1, 100 );
			
				// The slot index advances only for other racers.
				index++;
			}
		}
		
		/*カップレーシングゴースト作成*/
		if (ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX) > 0)
		{
			// The ghost goes right after the last racer and has no car or stat info.
			raceCarData[index] = new RaceCarData( 	ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX),//車ナンバー
													null,//乗っている車
													null,//車のステータス
													ghostPlayTable.GetPropTable(Player.PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX),//ドライバーNO
													0,//メカニック
													ghostPlayTable.GetTextTable(Player.PLAYER_GHOST_PLAY_TABLE_USER_NAME_EQUAL_INDEX),//ユーザーネーム
													1,//レベル
													1,//追加装備NO
													100 );//追加装備オプション
		}
		
		m_raceData.raceCarData = raceCarData;

		tellalix.protocol.game_expert_cup_class_info classInfo = null;
		
		// The class comes from ExpertCupManager. Its cups are read with the standard cup info
		// indexes, and as before the last cup enumerated sets the track.
		if(ExpertCupManager.instance.CupClassInfo.GetExpertClassTable((short)classNo, out classInfo))
		{
			Dictionary<short, tellalix.protocol.game_expert_cup_info> cupTable = classInfo.GetExpertCupTable();
			
			foreach(KeyValuePair<short, tellalix.protocol.game_expert_cup_info> cup in cupTable)
			{
				int isReverseTrack = cup.Value.GetPropTable(Car.GAME_CUP_INFO_REVERSE_FLAG_ATTR_EQUAL_INDEX);
				
				m_raceData.cupNo = cup.Key;
				m_raceData.trackNo = cup.Value.GetPropTable(Car.GAME_CUP_INFO_TRACK_NO_EQUAL_INDEX);
				m_raceData.isReverseTrack = ( isReverseTrack == 1 ? false : true );
				m_raceData.numOfLap._Value = cup.Value.GetPropTable(Car.GAME_CUP_INFO_LAP_ATTR_EQUAL_INDEX);
				m_raceData.weather = cup.Value.GetPropTable(Car.GAME_CUP_INFO_WEATHER_EQUAL_INDEX);
				m_raceData.obstacles = cup.Value.GetPropTable(Car.GAME_CUP_INFO_OBSTACLES_ATTR_EQUAL_INDEX);
			}
		}		
		
		// The expert cup uses the same Cup mode value and StartCup loading screen as the standard
		// cup.
		m_raceData.raceMode = RaceMode.Cup;
		
		// レースシーンへ遷移
		TransitionManager.instance.TransitionMainToRace( LoadingScreenController.LoadingScreenType.StartCup );
	}
	
    /// <summary>AIレベル取得</summary>
    /// <param name="max">当該クラスカーで最高レベル</param>
	/// <param name="percent">どのぐらいのレベル割合にするか、パーセンテージで与える</param>
	private int GetAILevel(int max, int percent)
	{
		// max*percent is multiplied as integers, then scaled by 0.01 and truncated toward zero. A
		// maximum of 25 at 50 percent gives 12.5, which becomes 12. A maximum of 30 at 3 percent
		// gives 0.9, which becomes 0 and is raised to 1 below.
		int ret = (int)(max * percent * 0.01f);
		// A result of zero or below becomes 1, so a low or zero rate still yields a level that
		// exists. Nothing here caps the result at max.
		if(ret <= 0)
		{
			ret = 1;
		}
		return ret;
	}
	
	/// <summary>
	/// レースモードを取得
	/// </summary>
	/// <param name='mode'></param>
	private RaceMode GetRaceMode(int mode)
	{
		// The mission clear condition decides the race mode. Any value not listed falls back to
		// Normal, the same as CLEAR_CONDITION_NORMAL.
		switch(mode)
		{
		case Mission.CLEAR_CONDITION_NORMAL:
			return RaceMode.Normal;
		case Mission.CLEAR_CONDITION_TIME_EXTEND:
			return RaceMode.TimeExtend;
		case Mission.CLEAR_CONDITION_DROPOUT:
			return RaceMode.Elimination;
		case Mission.CLEAR_CONDITION_BOSS:
			return RaceMode.Boss;
		// Only the wrong-way condition maps to Reverse, and that is what makes the mission set-up
		// set wrongWay.
		case Mission.CLEAR_CONDITION_WRONG_WAY:
			return RaceMode.Reverse;			
		default:
			return RaceMode.Normal;
		}
	}									
	
	
	

	/// <summary>
	/// Clears the ghost fields on the current race data. It goes through the raceData property, so
	/// it throws if no race data has been built yet.
	/// </summary>
	public void ResetGhostCar()
	{
		raceData.ghostCarNo = 0;
		raceData.ghostPosition = 0;
		raceData.ghostCarGo = null;	
		
		// The ghost info is cleared on the table object before the reference is dropped. This is
		// the same object an Initialize method received, so any other holder of it also sees the
		// ghost info cleared.
		if( raceData.ghostPlayTable != null )
			raceData.ghostPlayTable.SetGhostInfo(null);
		
		// After this, ghostPlayTable is null, so a second call skips the SetGhostInfo step.
		raceData.ghostPlayTable = null;
	}
}
