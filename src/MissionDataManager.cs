/*
 * Wraps the shared DataManager to refresh mission data from the server and to read mission table
 * values. A refresh runs as two chained requests: the game-mission request must succeed before the
 * mission-table request is sent. Success of the table request raises refreshMissionDataSuccess,
 * and a non-success code from either request goes to errorResult instead. The time stored under
 * REFRESH_TIME drives both the refresh check and the remaining-time label.
 */
using UnityEngine;
using tellalix.protocol;
using Common;

public class MissionDataManager {
    public delegate void RefreshMissionDataSuccess();
    public delegate void ErrorResult(int errorCode);

    public event RefreshMissionDataSuccess refreshMissionDataSuccess;
    public event ErrorResult errorResult;

    /// <summary>
    /// Created on the first read of instance and kept in a static field, so every caller shares one
    /// manager.
    /// </summary>
    private static MissionDataManager m_instance;
    
    public static MissionDataManager instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new MissionDataManager();

            return m_instance;
        }
    }

	private DataManager dataMan;
	
	public MissionDataManager() {
		// Holds a reference to the DataManager singleton, so each query reads its current state at
		// call time.
		dataMan = DataManager.instance;
	}
	
	public int missionNo {
		get { return dataMan.missionInfo.GetPropTable(load_missionbook.ID); }
	}
	
	public void RefreshMissionGameDataInfo() {
		// The table request is sent only after this one reports SUCCESS, so a game-data failure
		// ends the chain with a single errorResult.
		dataMan.RequestGameMissionData(
			delegate(int ret)
			{
				if(ret == ErrorCode.SUCCESS) {
					RefreshMissionTableDataInfo();
				}
				else {
					// The null check guards against raising the event when nothing has subscribed,
					// which would throw.
					if(errorResult != null)
						errorResult(ret);
					
				}
			});				
	}

	public void RefreshMissionTableDataInfo() {
		dataMan.RequestMissionTableData(delegate(int ret) {
		    if (ret == ErrorCode.SUCCESS)
		    {
                if (refreshMissionDataSuccess != null)
		            refreshMissionDataSuccess();
		    }
		    else
		    {
                if (errorResult != null)
                    errorResult(ret);
		    }
		});	
	}

	public int GetMissionRaceAp(short raceNo, short difficulty) {
		if(dataMan.missionRaceInfoDic.ContainsKey(raceNo)) {

		}

		return -1;
	}

	public game_mission_race_info GetMissionRaceInfo(short raceNo) {
		if(dataMan.missionRaceInfoDic.ContainsKey(raceNo)) {
			return dataMan.missionRaceInfoDic[raceNo];
		}
		
		return null;		
	}
	
	public int GetMissionCompleteCount(short raceNo, short difficulty) {
		return 0;
	}	
	
	public void SetMissionCompleteCount(short raceNo, short difficulty, int count) {
	}
	
	/// <summary>
	/// Returns true when the minute gap to the refresh time is 1 or less, which includes zero and
	/// negative gaps.
	/// </summary>
	public bool IsRefreshMissionData() {
        int reset_time = dataMan.missionInfo.GetPropTable(load_missionbook.REFRESH_TIME);	
		int CountSec = Util.GetCurTimeGapMinutes (reset_time);
		if(CountSec <= 1)
			return true;
		
		return false;
	}

	/// <summary>
	/// Falls through units from largest to smallest: days if that gap is positive, else hours, else
	/// minutes, else the "none" label. isMainUI selects the short key (DAY, HOUR, MIN) over the
	/// REMAIN_ variant, and the gap fills the format placeholder.
	/// </summary>
	public string GetMissionRemainTime(bool isMainUI) {
        int reset_time = dataMan.missionInfo.GetPropTable(load_missionbook.REFRESH_TIME);
		int CountSec = Util.GetCurTimeGapDays (reset_time);
		if(CountSec > 0 ){
            return isMainUI ? string.Format(Localization.Localize("DAY"), CountSec) : string.Format(Localization.Localize("REMAIN_DAY"), CountSec);
		}
		else{
			CountSec = Util.GetCurTimeGapHours (reset_time);
			if(CountSec > 0){
                return isMainUI ? string.Format(Localization.Localize("HOUR"), CountSec) : string.Format(Localization.Localize("REMAIN_HOUR"), CountSec);
			}
			else{
				CountSec = Util.GetCurTimeGapMinutes (reset_time);
				if(CountSec > 0){
                    return isMainUI ? string.Format(Localization.Localize("MIN"), CountSec) : string.Format(Localization.Localize("REMAIN_MIN"), CountSec);
				}
			}
			
		}
		
		return Localization.Localize("LABEL_SHORT_REMAIN_NONE");
	}
}
