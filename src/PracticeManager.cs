/*
 * Keeps the practice race settings (track, laps, weather, road, obstacle, direction) in a
 * singleton that survives scene loads. Awake fills in default values and Start registers the first
 * instance. NetworkGameManager writes received map settings into it when no Bluetooth screen
 * object is found.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tellalix.protocol;


/// <summary>
/// @brief 연습 경기에서의 정보를 보관하는 싱글톤 클래스
/// </summary>
public class PracticeManager : MonoBehaviour {
	private static PracticeManager m_instance;

	[HideInInspector]
	public bool isBlueToothGame;

	[HideInInspector] public int trackNo;
	[HideInInspector] public int lapCnt;
	[HideInInspector] public int weather;
	[HideInInspector] public int road;
	[HideInInspector] public int obstacle;
	[HideInInspector] public int direction;

	// Use this for initialization
	void Start () {
		// instance stays null until the first Start runs. A later copy returns without
		// registering, and the first one keeps serving.
		if (m_instance == null) {
			m_instance = this;
			DontDestroyOnLoad(m_instance);
		}
		else {
			return ;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	#region Singletone Access By Function
	public static PracticeManager instance {
		get { return m_instance; }
	}
	#endregion
	
	public String GetTrackKeyString () {
		// Joins the digits with no separator: track 901, weather 1 and direction 1 give "90111".
		return trackNo.ToString () + weather.ToString () + direction.ToString ();
	}

	void Awake () {
		trackNo = 901;
		lapCnt = 3;
		weather = 1;
		road = 1;
        obstacle = 0;
		direction = 1;
	}

	public List<Int32> GetTrackNoListByRoadType(int roadType) {
		Dictionary<short, game_track_info> trackTableDic = DataManager.instance.trackTableDic;
		List<Int32> list = new List<int> ();
		foreach(var item in trackTableDic) { 
			// Keeps the track keys whose e_road_type equals roadType; the result is an empty list
			// when none match.
			if(item.Value.GetPropTable((short)game_track_info_value_table.e_road_type) == roadType) {
				list.Add (item.Key);
			}
		}
		return list;
	}
}
