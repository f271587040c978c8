/*
 * Keeps one lazily created, shared object holding the player's stage progress, race tables, stage
 * rewards, world rankings, special-mission tables and clan-mission values. Most Request methods
 * fill a NetSender request with numbered property keys plus ENVIRONMENT 1, send it, and in the
 * answer callback replace the cached tables with new objects built from the answer only when the
 * result is ErrorCode.SUCCESS. OnComplete then receives the raw result whether or not it
 * succeeded. UpdatePlayerStageCurrentTable derives curLastRankedRaceNo, which RequestRaceReset
 * later sends. The selected-special-mission properties only work after
 * RequestSpecialMissionTableInfo has succeeded and selectedSpecialMissionNo names a mission in
 * that table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tellalix.protocol;
using Common;

public class StageManager
{
	/// <summary>
	/// MissionEnlargeStage and NewAreaOpen hold these values and start at None; this class never
	/// changes them itself, only through their setters.
	/// </summary>
	public enum MissionEnlargeState
	{
		None = 0,
		Area1,
		Area2,
		Area3,
		Area4,
	}
	/// <summary>
	/// Created on first read of instance, so every caller shares the same stage state.
	/// </summary>
	private static StageManager m_instance ;

	private player_car_table_info m_stageRewardCarTableInfo;
	public List<short> trackList = new List<short>();
	
	private player_card_table_info m_stageRewardCardTableInfo;

	/// <summary>
	/// The three race tables are replaced together by RequestStageInfo, so after a success they
	/// always describe the same stage.
	/// </summary>
	private game_stage_race_table_info m_raceTable;
	private game_each_race_position_table_info m_racePosTable;
	private game_each_race_condition_table_info m_raceConTable;
	private game_stage_table_info m_stage_table;
	private game_stage_reward_table_info m_stage_reward_table;
	/// <summary>
	/// Replaced whole by RequestPlayerStageOpen but merged into by UpdatePlayerStageTable, which
	/// needs this to be non-null first.
	/// </summary>
	private player_stage_table_info m_player_stage_table;
	private player_stage_current_table_info m_player_stage_current_table;

	/// <summary>
	/// The top and surround ranking tables are filled by both the stage and the special-mission
	/// ranking requests, so they hold whichever answer arrived last.
	/// </summary>
	private player_world_rank_table_info m_playerStageRaceWorldRankInfo;
	private player_world_rank_table_info m_playerStageRaceSurroundWorldRankInfo;
	
	/// <summary>
	/// clanMissionKey is sent by RequestMakeClanMission and reset to 0 on success; clanMissionNo
	/// and clanMissoinRemainSec come from that answer.
	/// </summary>
	public int clanMissionNo;
    public int clanMissionKey;
    public int clanMissoinRemainSec;

    public short StageRewardCarNo;
    public bool isStageRewardCar;
    public int curStageRank;
    public int oldStageRank;
    public bool isSpecialMission;
    public bool needSPMClearAnimation;
    public bool needSPMTrophyAnimation;
    private game_mission_table_info m_specialMissionTable;
    private player_mission_progress_table_info m_specialMissionProgressTable;
    
    /// <summary>
    /// Cast to short and used as the key into the special mission table by every selected-mission
    /// property.
    /// </summary>
    private int m_selectedSpecialMissionNo;
    private int m_spMissionBonusItemCount;
    private int m_spMissionBonusItemType;

    public bool isTrackDownloadableCheck;
    
    private int m_stageNo;
	private int m_raceNo = 0;
	/// <summary>
	/// Highest 1-based race number whose rank is positive, or 0 when no race or every race is
	/// ranked; RequestRaceReset sends it as the race to reset.
	/// </summary>
	private int m_curLastRankedRaceNo = 0;
	private int m_stageClearRewardCouponDiff = 0;

	private MissionEnlargeState mMissionEnlargeStage = MissionEnlargeState.None;
	private MissionEnlargeState mNewAreaOpen = MissionEnlargeState.None;

	public string backMission;

	public player_car_table_info stageCarReward
	{
		get
		{
			return m_stageRewardCarTableInfo;
		}
		set
		{
			m_stageRewardCarTableInfo = value;
		}
	}

	public player_card_table_info stageCardReward
	{
		get
		{
			return m_stageRewardCardTableInfo;
		}
		set
		{
			m_stageRewardCardTableInfo = value;
		}
	}

	public int spMissionBonusItemCount
	{
		get { return m_spMissionBonusItemCount; }
		set { m_spMissionBonusItemCount = value; }
	}
	
	public int spMissionBonusItemType
	{
		get { return m_spMissionBonusItemType; }
		set { m_spMissionBonusItemType = value; }
	}

	public game_mission_table_info specialMissionTable
    {
        get { return m_specialMissionTable; }
    }
    
    public player_mission_progress_table_info specialMissionProgressTable
    {
        get { return m_specialMissionProgressTable; }
    }
    
    /// <summary>
    /// Reads property 201 of the selected mission; fails if the mission table is not loaded yet or
    /// selectedSpecialMissionNo is not one of its keys.
    /// </summary>
    public int selectedSpecialMissionDifficultyNo
    {
        get
        {
            return m_specialMissionTable.GetMissionTable()[(short)m_selectedSpecialMissionNo].GetPropTable((short)201);
        }
    }

    public int selectedSpecialMissionNo
    {
        get { return m_selectedSpecialMissionNo; }
        set { m_selectedSpecialMissionNo = value; }
    }
    
    /// <summary>
    /// Same precondition as selectedSpecialMissionDifficultyNo, but returns that mission's own race
    /// position table rather than racePosTable.
    /// </summary>
    public game_each_race_position_table_info specialMissionRacePosTable
    {
        get
        {
            return m_specialMissionTable.GetMissionTable()[(short)m_selectedSpecialMissionNo].GetRacePositionTable();
        }
    }

    public game_each_race_condition_table_info specialMissionRaceConTable
    {
        get
        {
            return m_specialMissionTable.GetMissionTable()[(short)m_selectedSpecialMissionNo].GetRaceConditionTable();
        }
    }

    /// <summary>
    /// Looks the mission up again on each read rather than caching it, so it follows later changes
    /// to selectedSpecialMissionNo.
    /// </summary>
    public game_mission_info selectedSpecialMissionInfo
    {
        get
        {
            return m_specialMissionTable.GetMissionTable()[(short)m_selectedSpecialMissionNo];
        }
    }
	
	public MissionEnlargeState NewAreaOpen
	{
		get { return mNewAreaOpen; }
		set { mNewAreaOpen = value; }
	}

	public MissionEnlargeState MissionEnlargeStage
	{
		get { return mMissionEnlargeStage; }
		set { mMissionEnlargeStage = value; }
	}
	
	public int m_NewStageNo = 0;
	public int newStageNo
	{
		get { return m_NewStageNo; }
		set { m_NewStageNo = value; }
	}
	
	public game_stage_reward_table_info stage_reward_table
	{
		get { return m_stage_reward_table; }
	}

	public game_stage_table_info stage_table
	{
		get { return m_stage_table; }
	}

	/// <summary>
	/// Lazy creation is the only construction shown, so the first read decides when the state is
	/// set up.
	/// </summary>
	public static StageManager instance 
	{
		get{
		    if( m_instance == null )
		    {
                m_instance = new StageManager();
		    }
		    return m_instance;
		}
	}
	
	public player_world_rank_table_info playerStageWorldRankInfo
	{
		get { return m_playerStageRaceWorldRankInfo; }
	}

	public player_world_rank_table_info playerStageRaceSurroundWorldRankInfo
    {
        get { return m_playerStageRaceSurroundWorldRankInfo; }
    }

	public int raceNo
	{
		get { return m_raceNo; }
		set { m_raceNo = value; }
	}
	
	public int curLastRankedRaceNo
	{
		get { return m_curLastRankedRaceNo; }
		set { m_curLastRankedRaceNo = value; }
	}

    /// <summary>
    /// Stage numbers 501 to 504 display as "Bonus"; any other number is shown as digits, for
    /// example 12 becomes "12".
    /// </summary>
    public string stageNoString
    {
        get
        {
            if( m_stageNo == 501 || m_stageNo == 502 || m_stageNo == 503 || m_stageNo == 504 )
            {
                return "Bonus";
            }

            return m_stageNo.ToString();
        }
    }

	public int playerMissionStageClearRewardCouponDiff
	{
		get { return m_stageClearRewardCouponDiff; }
		set { m_stageClearRewardCouponDiff = value; }
	}

	public int stageNo
	{
		get { return m_stageNo;}
		set { m_stageNo = value; }
	}
	
	public player_stage_table_info player_stage_table
	{
		get { return m_player_stage_table; }
		set { m_player_stage_table = value; }
	}

	public player_stage_current_table_info player_stage_current_table
	{
		get { return m_player_stage_current_table; }
	}

	public game_stage_race_table_info raceTable
	{
		get { return m_raceTable; }
	}
	
	public game_each_race_position_table_info racePosTable
	{
		get { return m_racePosTable; }
	}

	public game_each_race_condition_table_info raceConTable
	{
		get { return m_raceConTable; }
	}
	
	/// <summary>
	/// Mode 4 formats the rank into the boss text, modes 2, 3 and 5 format the lap count instead,
	/// and every other mode formats the rank into the normal text; for example mode 3 with lap 2
	/// inserts "2".
	/// </summary>
	public static string GetMissionModeSubject(int raceModeNo, int rank, int lap)
	{
	    switch( raceModeNo )
	    {
		    case 4:
	            return string.Format(Localization.Localize("MODE_BOSS"), rank.ToString());
		    case 2:
		    case 3:
		    case 5:
	            return string.Format(Localization.Localize("MODE_ELIMINATION_OR_TIME_ATTACK"), lap.ToString());
	        default:
	            return string.Format(Localization.Localize("MODE_NORMAL"), rank.ToString());
	    }
	}
	
	/// <summary>
	/// Merges entry by entry: keys present in the input replace the stored entry with a copy, and
	/// keys missing from the input keep their old entries.
	/// </summary>
	public void UpdatePlayerStageTable( player_stage_table_info stageTable )
	{
        foreach(KeyValuePair<short, player_stage_info> progress in stageTable.GetStageTable())
        {
            if (m_player_stage_table.GetStageTable().ContainsKey(progress.Key))
            {
                // Removing first keeps the following Add from failing on a key that is already
                // present.
                m_player_stage_table.GetStageTable().Remove(progress.Key);
            }
            m_player_stage_table.GetStageTable().Add(progress.Key, new player_stage_info(progress.Value));
        }
	}

	/// <summary>
	/// Copies the table, then scans races keyed 1..Count, so the keys must run from 1 without gaps.
	/// Property 606 is treated as the race's rank. With ranks 5,0,0 the result is 1; with 0,3,0 it
	/// is 2; with 5,2,1 it reaches 3, equals Count and drops back to 0.
	/// </summary>
	public void UpdatePlayerStageCurrentTable( player_stage_current_table_info currentTable )
	{
		m_curLastRankedRaceNo = 0;
		
		m_player_stage_current_table = null;
        m_player_stage_current_table = new player_stage_current_table_info(currentTable);

		for (short i = 0; i < m_player_stage_current_table.GetStageCurrentTable().Count ; i++ )
		{
			int rank = m_player_stage_current_table.GetStageCurrentTable()[(short)(i+1)].GetPropTable((short)606);
			if (rank > 0)
				m_curLastRankedRaceNo = i + 1;

			if (m_curLastRankedRaceNo == currentTable.GetStageCurrentTable().Count)
				m_curLastRankedRaceNo = 0;
		}
	}

	/// <summary>
	/// Synchronous: reads the stage table from the constant data and calls OnComplete(1) at once,
	/// with no network round trip.
	/// </summary>
	public void RequestStage(Action<int> OnComplete)
	{
		m_stage_table = DataManager.instance.gameConstTable.GetStageTableInfo();

		OnComplete(1);
	}
	
	/// <summary>
	/// On failure the previously loaded reward table is kept, and the callback still gets the error
	/// code.
	/// </summary>
	public void RequestStageReward(Action<int> OnComplete)
	{
		NetSender<gc_ls_game_stage_reward_table_req, gc_ls_game_stage_reward_table_ans> sender = new NetSender<gc_ls_game_stage_reward_table_req, gc_ls_game_stage_reward_table_ans>();
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send( delegate( gc_ls_game_stage_reward_table_ans ans ) {		
			int result = ans.GetResult();
			if( result == ErrorCode.SUCCESS )
			{
 			    m_stage_reward_table = new game_stage_reward_table_info(ans.GetStageRewardInfo());
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Sends the stage number under 601, the stage type under 603 and the money info. On success it
	/// replaces the whole stage table, rebuilds the current table, which also recomputes
	/// curLastRankedRaceNo, and only then switches stageNo.
	/// </summary>
	public void RequestPlayerStageOpen(int stage_no, int stage_type, Action<int> OnComplete)
	{
		NetSender<gc_ls_player_stage_new_open_req, gc_ls_player_stage_new_open_ans> sender = new NetSender<gc_ls_player_stage_new_open_req, gc_ls_player_stage_new_open_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)601, stage_no);
		sender.GetReq().GetRequestInfo().SetPropTable((short)603, stage_type);
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send( delegate( gc_ls_player_stage_new_open_ans ans ) {		
			int result = ans.GetResult();
			if( result == ErrorCode.SUCCESS )
			{
				m_player_stage_table = null;
				m_player_stage_current_table = null;
				m_player_stage_table = new player_stage_table_info(ans.GetStageTableInfo());
				UpdatePlayerStageCurrentTable(ans.GetStageCurTableInfo());
				m_stageNo = stage_no;
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// Replaces all three race tables only on success; a failed request leaves the previous stage's
	/// tables in place.
	/// </summary>
	public void RequestStageInfo(int stage_no, Action<int> OnComplete)
	{
		NetSender<gc_ls_game_stage_race_table_req, gc_ls_game_stage_race_table_ans> sender = new NetSender<gc_ls_game_stage_race_table_req, gc_ls_game_stage_race_table_ans>();
		sender.GetReq().GetRequestInfo().SetPropTable((short)601, stage_no);
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send( delegate( gc_ls_game_stage_race_table_ans ans ) {		
			int result = ans.GetResult();
			if( result == ErrorCode.SUCCESS )
			{
				m_raceTable = null;
				m_racePosTable = null;
				m_raceConTable = null;
 			    m_raceTable = new game_stage_race_table_info(ans.GetRaceTableInfo());
			    m_racePosTable = new game_each_race_position_table_info(ans.GetRacePositionTable());
			    m_raceConTable = new game_each_race_condition_table_info(ans.GetRaceConditionTable());
			}
			OnComplete(result);
		});
	}

	/// <summary>
	/// A null world table clears the top rankings and returns at once, leaving the surround table
	/// as it was; a null surround table clears only the surround rankings. Non-null inputs are
	/// stored as copies.
	/// </summary>
	public void UpdatePlayerStageRaceWorldRankTable(player_world_rank_table_info worldRankTable, player_world_rank_table_info surroundWorldRankTable)
	{
		m_playerStageRaceWorldRankInfo = null;
		if (worldRankTable == null)
			return;
		
	    m_playerStageRaceWorldRankInfo = new player_world_rank_table_info(worldRankTable);
		
		m_playerStageRaceSurroundWorldRankInfo = null;
		if (surroundWorldRankTable == null)
			return;

	    m_playerStageRaceSurroundWorldRankInfo = new player_world_rank_table_info(surroundWorldRankTable);
	}
	
	/// <summary>
	/// Keys the request by stage under 601 and race under 307.
	/// </summary>
	public void RequestStageRaceWorldRanking(int stage_no, int race_no, Action<int> OnComplete)
	{
		NetSender<gc_ls_player_stage_race_world_rank_req, gc_ls_player_stage_race_world_rank_ans> sender = new NetSender<gc_ls_player_stage_race_world_rank_req, gc_ls_player_stage_race_world_rank_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)601, stage_no);
		sender.GetReq().GetRequestInfo().SetPropTable((short)307, race_no);
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send( delegate( gc_ls_player_stage_race_world_rank_ans ans ) {
			int result = ans.GetResult();
			if( result == ErrorCode.SUCCESS )
			{
				m_playerStageRaceWorldRankInfo = null;
				m_playerStageRaceSurroundWorldRankInfo = null;
				
				m_playerStageRaceWorldRankInfo = new player_world_rank_table_info( ans.GetTopRankTableInfo() );
			    m_playerStageRaceSurroundWorldRankInfo = new player_world_rank_table_info( ans.GetSurroundRankTableInfo() );
			}
			OnComplete(result);
		});
	}
	
	    /// <summary>
	    /// Unlike the stage ranking request, the number goes under key 305 and no race number is
	    /// sent, yet the same two ranking fields are overwritten.
	    /// </summary>
	    public void RequestSPMissionRaceWorldRanking(int stage_no, Action<int> OnComplete)
    {
        NetSender<gc_ls_player_mission_race_world_rank_req, gc_ls_player_mission_race_world_rank_ans> sender = new NetSender<gc_ls_player_mission_race_world_rank_req, gc_ls_player_mission_race_world_rank_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        sender.GetReq().GetRequestInfo().SetPropTable((short)305, stage_no);
        sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
        sender.Send( delegate( gc_ls_player_mission_race_world_rank_ans ans ) {
            int result = ans.GetResult();
            if( result == ErrorCode.SUCCESS )
            {
                m_playerStageRaceWorldRankInfo = null;
                m_playerStageRaceSurroundWorldRankInfo = null;
                
                m_playerStageRaceWorldRankInfo = new player_world_rank_table_info(ans.GetTopRankTableInfo());
                m_playerStageRaceSurroundWorldRankInfo = new player_world_rank_table_info(ans.GetSurroundRankTableInfo());
            }
            OnComplete(result);
        });
    }
	
	/// <summary>
	/// Must succeed before any selected-special-mission property or
	/// UpdateSpecialMissionProgressTable is used, since they all read these two tables.
	/// </summary>
	public void RequestSpecialMissionTableInfo(Action<int> OnComplete)
	{
		NetSender<gc_ls_player_mission_table_req, gc_ls_player_mission_table_ans> sender = new NetSender<gc_ls_player_mission_table_req, gc_ls_player_mission_table_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send( delegate( gc_ls_player_mission_table_ans ans ) {
			int result = ans.GetResult();
			if( result == ErrorCode.SUCCESS )
			{
				m_specialMissionTable = null;
				m_specialMissionProgressTable = null;
				m_specialMissionTable = new game_mission_table_info(ans.GetMissionTableInfo());
				m_specialMissionProgressTable = new player_mission_progress_table_info(ans.GetProgressTableInfo());
			}
			OnComplete(result);
		});
	}

    /// <summary>
    /// Stores a copy under the mission number cast to short, so later changes to progressInfo do
    /// not reach the cached table.
    /// </summary>
    public void UpdateSpecialMissionProgressTable(int missionNo, player_mission_progress_info progressInfo)
    {
        m_specialMissionProgressTable.SetProgressTable((short)missionNo, new player_mission_progress_info(progressInfo));
    }
	
	/// <summary>
	/// Values 1 to 6 map to localized difficulty titles; 0, negative or larger values return an
	/// empty string.
	/// </summary>
	public string GetDifficultString(int diff)
	{
		switch(diff)
		{
		case 1:
			return Localization.Localize("SUI_TITLE_D1");
		case 2:
			return Localization.Localize("SUI_TITLE_D2");
		case 3:
			return Localization.Localize("SUI_TITLE_D3");
		case 4:
			return Localization.Localize("SUI_TITLE_D4");
		case 5:
			return Localization.Localize("SUI_TITLE_D5");
		case 6:
			return Localization.Localize("SUI_TITLE_D6");
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Picks the largest unit that is above zero: with 0 days and 3 hours it shows the hour label
	/// with 3 whatever the minutes are. When days, hours and minutes are all zero or less, it
	/// returns the seconds label with no number formatted in.
	/// </summary>
	public string GetRemainTimeString(int closeTime)
	{
		int day = Common.Util.GetCurTimeGapDays((long)closeTime);
		int hour = Common.Util.GetCurTimeGapHours((long)closeTime);
		int min = Common.Util.GetCurTimeGapMinutes((long)closeTime);
		
		if(day > 0)
			return string.Format(Localization.Localize("LABEL_REMAIN_DAY"), day);
		if(hour > 0)
			return string.Format(Localization.Localize("LABEL_REMAIN_HOUR"), hour);
		if(min > 0)
			return string.Format(Localization.Localize("LABEL_REMAIN_MIN"), min);
		
		return Localization.Localize("LABEL_REMAIN_SEC");
	}

	/// <summary>
	/// Requires clanMissionKey to be set beforehand; a success clears it, so repeating the call
	/// sends 0 unless the key is set again.
	/// </summary>
	public void RequestMakeClanMission(Action<int> OnComplete)
	{
		NetSender<gc_ls_player_make_clan_mission_req, gc_ls_player_make_clan_mission_ans> sender = new NetSender<gc_ls_player_make_clan_mission_req, gc_ls_player_make_clan_mission_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)618, clanMissionKey);
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send( delegate( gc_ls_player_make_clan_mission_ans ans ) {
			int result = ans.GetResult();
			if (result == ErrorCode.SUCCESS)
			{
				clanMissionNo = ans.GetAnswerInfo().GetPropTable((short)619);
				clanMissoinRemainSec = ans.GetAnswerInfo().GetPropTable((short)15141);
				clanMissionKey = 0;
			}
			OnComplete(result);
		});
	}
	
	/// <summary>
	/// Resets the race curLastRankedRaceNo points to within the current stageNo, so both must
	/// reflect the loaded stage. The current table is rebuilt before the stage table is merged.
	/// </summary>
	public void RequestRaceReset(Action<int> OnComplete)
	{
		NetSender<gc_ls_player_stage_race_rest_req, gc_ls_player_stage_race_rest_ans> sender = new NetSender<gc_ls_player_stage_race_rest_req, gc_ls_player_stage_race_rest_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)601, m_stageNo);
		sender.GetReq().GetRequestInfo().SetPropTable((short)307, m_curLastRankedRaceNo);
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send( delegate( gc_ls_player_stage_race_rest_ans ans ) {
			int result = ans.GetResult();
			if( result == ErrorCode.SUCCESS )
			{
				UpdatePlayerStageCurrentTable(ans.GetStageCurTableInfo());
				UpdatePlayerStageTable(ans.GetStageTableInfo());
			}
			
			OnComplete(result);
		});
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
