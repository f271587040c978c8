/*
 * Maps numeric in-game achievement IDs to Google Play achievement key strings, and passes unlocks
 * and the achievement screen on to GooglePlayServiceHelper. The lookup table is static, so both
 * public methods work without an instance. The MonoBehaviour part only keeps its GameObject alive
 * across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoogleAchieveManager : MonoBehaviour {

	/// <summary>
	/// Read-only lookup from game achievement ID to the key string sent to GooglePlayServiceHelper;
	/// IDs missing from it are never sent.
	/// </summary>
	static Dictionary<int, string> googleAchieveDic = new Dictionary<int, string>(){
		{10011, "ACHIEVEMENT_ID_10011"},
		{10021, "ACHIEVEMENT_ID_10021"},
		{10022, "ACHIEVEMENT_ID_10022"},
		{10023, "ACHIEVEMENT_ID_10023"},
		{10024, "ACHIEVEMENT_ID_10024"},
		{10025, "ACHIEVEMENT_ID_10025"},
		{20001, "ACHIEVEMENT_ID_20001"},
		{20011, "ACHIEVEMENT_ID_20011"},
		{20051, "ACHIEVEMENT_ID_20051"},
		{20052, "ACHIEVEMENT_ID_20052"},
		{20053, "ACHIEVEMENT_ID_20053"},
		{30012, "ACHIEVEMENT_ID_30012"},
		{30013, "ACHIEVEMENT_ID_30013"},
		{30014, "ACHIEVEMENT_ID_30014"},
		{30015, "ACHIEVEMENT_ID_30015"},
		{30021, "ACHIEVEMENT_ID_30021"},
		{30022, "ACHIEVEMENT_ID_30022"},
		{30023, "ACHIEVEMENT_ID_30023"},
		{30024, "ACHIEVEMENT_ID_30024"},
		{30025, "ACHIEVEMENT_ID_30025"},
		{30031, "ACHIEVEMENT_ID_30031"},
		{30032, "ACHIEVEMENT_ID_30032"},
		{30033, "ACHIEVEMENT_ID_30033"},
		{30034, "ACHIEVEMENT_ID_30034"},
		{30035, "ACHIEVEMENT_ID_30035"},
		{30051, "ACHIEVEMENT_ID_30051"},
		{30061, "ACHIEVEMENT_ID_30061"},
		{40021, "ACHIEVEMENT_ID_40021"},
		{40022, "ACHIEVEMENT_ID_40022"},
		{40023, "ACHIEVEMENT_ID_40023"},
		{40024, "ACHIEVEMENT_ID_40024"},
		{40025, "ACHIEVEMENT_ID_40025"},
		{40031, "ACHIEVEMENT_ID_40031"},
		{40051, "ACHIEVEMENT_ID_40051"},
		{40052, "ACHIEVEMENT_ID_40052"},
		{40053, "ACHIEVEMENT_ID_40053"},
		{40054, "ACHIEVEMENT_ID_40054"},
		{40055, "ACHIEVEMENT_ID_40055"}
	};

	void Awake() {
		// Keeps this object alive when a new scene loads.
		DontDestroyOnLoad(this);
	}

	public static void SendAchievement(int achieveID){
        // Unknown IDs do nothing instead of throwing KeyNotFoundException: 10011 unlocks its
        // mapped key, while 10012 is skipped.
        if(googleAchieveDic.ContainsKey(achieveID)){
			GooglePlayServiceHelper.AchieveMentsUnlock(googleAchieveDic[achieveID]);
		}
	}

	public static void ShowAchievement(){
		GooglePlayServiceHelper.ShowAchieveMents();
	}

}
