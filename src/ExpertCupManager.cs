/*
 * Keeps the client-side state for expert cup races and wraps the server requests that read or
 * change it. Server answers passed to UpdateExpertCupClassInfo and UpdateExpertRankSummary fill
 * the class table, the per-class level limits and the player's remaining chances. UI code then
 * sets SelectClassNo and calls the getters and Request methods, which look the selected class up
 * in that table. So UpdateExpertCupClassInfo must run before GetCarGradeLimit, GetClassCost,
 * GetEnabledCupClassString, RequestCupJoin or RequestCupClassRank, and
 * RequestCupHistoryRankSummary must run before RequestCupHistoryRank. Successful join and retry
 * answers write the new remaining count back into the same dictionary the rank summary fills, and
 * the remaining helpers turn class numbers and times into localized labels, sprite names and
 * colours.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ExpertCupManager : MonoBehaviour
{
	/// <summary>
	/// Both selections start at -1 and change only through their setters. The class number is cast
	/// to short for class table lookups, so it must hold an existing class key before the grade and
	/// cost getters or the Request methods run.
	/// </summary>
	private int mSelectClassNo = -1;
	private int mSelectCupNo = -1;
	private int mSelectCupHistoryNo;
	
	private tellalix.protocol.game_expert_cup_class_table_info         m_CupClassInfo;
	private tellalix.protocol.player_expert_cup_rank_summary_table_info     mCupRankSummaryTable;
	private tellalix.protocol.player_expert_cup_history_rank_summary_table_info mCupHistoryRankSummaryTable;
	
	/// <summary>
	/// Remaining chances per class number, filled from the player's own row of the rank summary and
	/// overwritten after a successful join or retry.
	/// </summary>
	private Dictionary<int, int> dicRemainChance = new Dictionary<int, int>();
	/// <summary>
	/// Level limit per class number; when a class holds several cups, the value from the last cup
	/// enumerated wins.
	/// </summary>
	private Dictionary<int, int> dicLimitLv 	 = new Dictionary<int, int>();
	
	private static ExpertCupManager m_instance;
	
	/// <summary>
	/// Set only by UpdateExpertRankSummary from its answer info, and stays 0 until that answer
	/// arrives.
	/// </summary>
	private int mClassNo = 0;
	
	[HideInInspector] public bool isExpertCup = false;
	[HideInInspector] public int  t1CouponAcquireCnt = 0;

	#region Unity CallBack
	void Awake()
	{
		// Keeps the first instance alive across scene loads and destroys any later copy, so
		// instance stays null until the first Awake has run.
		if(m_instance == null)
		{
			m_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	#endregion
	
	public static ExpertCupManager instance
	{
		get
		{
			return m_instance;
		}
	}
	
	public  Dictionary<int , int> RemainChance
	{
		get
		{
			return dicRemainChance;
		}
	}

	public  Dictionary<int, int> LimitLv
	{
		get
		{
			return dicLimitLv;
		}
	}

	
	public int SelectCupHistoryNo
	{
		get
		{
			return mSelectCupHistoryNo;
		}
		set
		{
			mSelectCupHistoryNo = value;
		}
	}
	
	public int SelectClassNo
	{
		get
		{
			return mSelectClassNo;
		}
		set
		{
			mSelectClassNo = value;
		}
	}
	
	public int SelectCupNo
	{
		get
		{
			return mSelectCupNo;
		}
		set
		{
			mSelectCupNo = value;
		}
	}
	
	public int ClassNo
	{
		get
		{
			return  mClassNo;
		}
	}

	public tellalix.protocol.game_expert_cup_class_table_info CupClassInfo
	{
		get 
		{
			return m_CupClassInfo;
		}
	}
	
	public tellalix.protocol.player_expert_cup_rank_summary_table_info CupRankSummaryTable
	{
		get
		{
			return mCupRankSummaryTable;
		}
	}

	public tellalix.protocol.player_expert_cup_history_rank_summary_table_info CupHistoryRankSummaryTable
	{
		get
		{
			return mCupHistoryRankSummaryTable;
		}
	}

	public void UpdateRemainChance( int classNo , int remain ) 
	{
		// Remove does nothing for a missing key, so Remove followed by Add acts as an overwrite
		// and never throws on a duplicate key.
		dicRemainChance.Remove( classNo );
		dicRemainChance.Add( classNo , remain );
	}
	
	public bool IsCupClosed( int closeTime )
	{
		// The local clock is shifted by Common.Util.timeGap before the comparison, and a close
		// time equal to the adjusted now still counts as open.
		int curTime = (int)( Common.Util.GetCurTime() + Common.Util.timeGap );

		if( curTime > closeTime )
			return true;

		return false;
	}
	
	public string GetTotalChance( int chance ) 
	{
		return Localization.Localize("TITLE_TOTAL_CHANCE") +" "+ chance.ToString();
	}
	
	public string GetRemainChance( int chance ) 
	{
		return Localization.Localize("TITLE_REMAIN_CHANCE") +" "+ chance.ToString();
	}
	
	public string GetRemainTime( int closeTime ) 
	{
		int remainDays  = Common.Util.GetCurTimeGapDays( closeTime );
		int remainHours = Common.Util.GetCurTimeGapHours( closeTime );
		int remainMins  = Common.Util.GetCurTimeGapMinutes( closeTime );

		// Only the largest positive unit is shown, checked in the order days, hours, minutes. When
		// all three are zero or negative, the seconds label is returned with no number in it.
		if( remainDays > 0)
		{
			return string.Format(Localization.Localize("LABEL_REMAIN_DAY"), remainDays);
		}
		else if( remainHours > 0)
		{
			return string.Format(Localization.Localize("LABEL_REMAIN_HOUR"), remainHours);
		}
		else if( remainMins > 0)
		{
			return string.Format(Localization.Localize("LABEL_REMAIN_MIN"), remainMins);
		}

		return Localization.Localize("LABEL_REMAIN_SEC");
	}
	
	public bool IsCarGradeLimitPassed( int carGradeLimit)
	{
		foreach(KeyValuePair<short, tellalix.protocol.player_car_info> kvp in DataManager.instance.playerCarDictionary)
		{
			short carNo = kvp.Key; 
			string strCarNo = carNo.ToString();
			// Remove(1) keeps just the first decimal digit of the car number, and that digit is
			// read as the car's grade, so car 3105 gives grade 3. The method returns true as soon
			// as one owned car matches exactly.
			string strGrade = strCarNo.Remove(1); 
			int grade = int.Parse( strGrade );
			
			if( grade == carGradeLimit )
			{
				return true;				
			}

		}
		
		return false;
	}
	
	// UI lable
	public string GetCarGradeString( int carGrade)
	{
		// Grade 1 is shown as 1 plus the label, while any other value is shown as a range, so 4
		// gives 1~4 plus the label.
		if( carGrade == 1)
			return carGrade.ToString() + Localization.Localize("LABEL_LIMIT_GRADE");
		else
			return "1~"+ carGrade.ToString() + Localization.Localize("LABEL_LIMIT_GRADE");
	}
	
	public string GetClassString(int classNo)
	{
		if( classNo == 1 )
			return Localization.Localize("CUP_LEVEL_1");
		
		if( classNo == 2 )
			return Localization.Localize("CUP_LEVEL_2");

		if( classNo == 3 )
			return Localization.Localize("CUP_LEVEL_3");
		
		if( classNo == 4 )
			return Localization.Localize("CUP_LEVEL_4");
		
		if( classNo == 5 )
			return Localization.Localize("CUP_LEVEL_5");
		
		// A class number outside 1 to 5 yields an empty string; the shield, colour and key helpers
		// below use the same 1 to 5 range.
		return string.Empty;
	}
	
	public string GetEnabledCupClassString( int playerLv)
	{
		string classString = string.Empty;
		// Every cup of every class is checked, and each class that has a cup with a level limit at
		// or below playerLv overwrites the result, so the last such class in enumeration order
		// wins. With limits 1, 10 and 30 for classes 1 to 3, enumerated in that order, player
		// level 20 gets the class 2 label. Below every limit the result is empty.
		foreach(KeyValuePair<short, tellalix.protocol.game_expert_cup_class_info> kvp in CupClassInfo.GetExpertClassTable())
		{
			int classNo = kvp.Key;
			
			foreach(KeyValuePair<short, tellalix.protocol.game_expert_cup_info> kv in kvp.Value.GetExpertCupTable())
			{
				int limitLv	= kv.Value.GetPropTable(545);  
				
				if( playerLv >= limitLv)
					classString = GetClassString( classNo );
			}
		}
		
		return classString;
	}
	
	public string GetClassShieldName( int classNo )
	{
		if( classNo == 1 )
			return "popup_c0";
		
		if( classNo == 2 )
			return "popup_c1";
		
		if( classNo == 3 )
			return "popup_c2";
		
		if( classNo == 4 )
			return "popup_c3";
		
		if( classNo == 5 )
			return "popup_c4";
		
		return string.Empty;
	}
	
	public Color GetClassBgColor(int classNo)
	{
		if( classNo == 1 )
			return new Color(1f, 0.20784314f, 0.20784314f);

		if( classNo == 2 )
			return new Color(0.21960784f, 0.6117647f, 1f);
		
		if( classNo == 3 )
			return new Color(0.27450982f, 0.78431374f, 0.078431375f);
		
		if( classNo == 4 )
			return new Color(0.99215686f, 0.18431373f, 0.8352941f);
		
		if( classNo == 5 )
			return new Color(1f, 0.5568628f, 0.08235294f);
		
		// Unknown classes get the default Color, with every channel and alpha at zero.
		return new Color();
	}
	
	public string GetClassLocalizeKey(int classNo)
	{
		if( classNo == 1 )
			return "LEVEL_1";

		if( classNo == 2 )
			return "LEVEL_2";
		
		if( classNo == 3 )
			return "LEVEL_3";
		
		if( classNo == 4 )
			return "LEVEL_4";
		
		if( classNo == 5 )
			return "LEVEL_5";
		
		return string.Empty;
	}
	
	public void UpdateExpertCupClassInfo( tellalix.protocol.gc_ls_game_expert_cup_v2_ans ans )
	{
		// The whole class table is replaced on each call, but dicLimitLv keeps its entries for
		// classes that are missing from the new answer.
		m_CupClassInfo = new tellalix.protocol.game_expert_cup_class_table_info( ans.GetExpertClassTableInfo());
		
		foreach(KeyValuePair<short , tellalix.protocol.game_expert_cup_class_info> kv in m_CupClassInfo.GetExpertClassTable())
		{
			int classNo = kv.Key;

			foreach(KeyValuePair<short, tellalix.protocol.game_expert_cup_info> kv2 in kv.Value.GetExpertCupTable())
			{
				int closeTime = kv2.Value.GetPropTable(622);
				// SetTimeGap is called once for each cup, in enumeration order, with that cup's
				// close time.
				Common.Util.SetTimeGap( closeTime );
				
				int limitLv	= kv2.Value.GetPropTable(545);
				// This gives the same result as a plain Remove and Add; the branch only skips the
				// Remove for a key that is not yet present.
				if( dicLimitLv.ContainsKey( classNo ) )
				{
					dicLimitLv.Remove(classNo);
					dicLimitLv.Add( classNo , limitLv );
				}
				else
				{
					dicLimitLv.Add(classNo , limitLv );
				}
			}
		}
	}
	
	public void UpdateExpertRankSummary ( tellalix.protocol.gc_ls_player_expert_cup_rank_summary_ans ans )
	{
		mClassNo = ans.GetAnswerInfo().GetPropTable(396);
		mCupRankSummaryTable = new tellalix.protocol.player_expert_cup_rank_summary_table_info( ans.GetExpertRankSummaryTable() );

		foreach(KeyValuePair<short , tellalix.protocol.player_expert_cup_rank_table_info> kvp in mCupRankSummaryTable.GetRankSummaryTable())
		{
			int classNo = kvp.Key;
			
			foreach(KeyValuePair<short, tellalix.protocol.player_expert_cup_rank_info> kv in kvp.Value.GetRankTable())
			{			
				int grade    = kv.Value.GetPropTable( 531);
				int score    = kv.Value.GetPropTable( 434);
				int rank     = kv.Value.GetPropTable( 361);
				int remain   = kv.Value.GetPropTable( 533);
				uint upper32 = (uint)kv.Value.GetPropTable(213);
				uint lower32 = (uint)kv.Value.GetPropTable(212);
				
				// Both halves are cast through uint first so that a negative lower half does not
				// sign-extend into the upper bits. An upper half of 1 and a lower half of -1 give
				// 0x1FFFFFFFF.
				long accountID = ((long)upper32 << 32) | (long)lower32;				
				
				// Only the row matching the signed-in player updates the remaining chances.
				if(accountID == AuthConnector.playerID)
				{
					dicRemainChance.Remove(classNo);
					dicRemainChance.Add(classNo, remain);
				}
			}
		}
	}
	
	public int GetCarGradeLimit()
	{
		// Falls back to 1 when the selected class is not in the table; otherwise the last cup
		// enumerated in the class decides the grade.
		int limit = 1;

		tellalix.protocol.game_expert_cup_class_info classInfo = null;

		if( !m_CupClassInfo.GetExpertClassTable((short)mSelectClassNo , out classInfo))
		{
			return limit;
		}

		foreach(KeyValuePair<short , tellalix.protocol.game_expert_cup_info> kvp in classInfo.GetExpertCupTable())
		{
			limit = kvp.Value.GetPropTable(GameProtocol.RACE_EXPERT_CUP_MIN_CAR_GRADE);
		}

		return limit;
	}
	
	public int GetClassCost()
	{
		// Returns 0 when the selected class is missing; otherwise it returns the key cost of the
		// last cup enumerated in the class.
		int cost = 0;

		tellalix.protocol.game_expert_cup_class_info classInfo = null;

		if( !m_CupClassInfo.GetExpertClassTable((short)mSelectClassNo , out classInfo))
		{
			return cost;
		}

		foreach(KeyValuePair<short , tellalix.protocol.game_expert_cup_info> kvp in classInfo.GetExpertCupTable())
		{
			cost = kvp.Value.GetPropTable(GameProtocol.RACE_EXPERT_CUP_NEED_CUP_KEY);
		}

		return cost;
	}

	#region RequestPacket
	public void RequestCupJoin( Action<int> OnComplete )
	{
		int cupNo				= 0;
		int cost				= 0;
		int carGradeLimit		= 0;
		
		tellalix.protocol.game_expert_cup_class_info       classInfo       = null;

		// When the selected class is missing, the method returns without sending and OnComplete is
		// never called, so callers must not wait on it in that case.
		if( !m_CupClassInfo.GetExpertClassTable((short)mSelectClassNo , out classInfo))
		{
			return;
		}

		// All three values come from the same cup, the last one enumerated in the class.
		foreach(KeyValuePair<short , tellalix.protocol.game_expert_cup_info> kvp in classInfo.GetExpertCupTable())
		{
			cupNo				= kvp.Value.GetPropTable(GameProtocol.RACE_EXPERT_CUP_NO);
			cost				= kvp.Value.GetPropTable(GameProtocol.RACE_EXPERT_CUP_NEED_CUP_KEY);
			carGradeLimit		= kvp.Value.GetPropTable(GameProtocol.RACE_EXPERT_CUP_MIN_CAR_GRADE);
		}
		
		NetSender<tellalix.protocol.gc_ls_player_expert_cup_join_req,
				  tellalix.protocol.gc_ls_player_expert_cup_join_ans> netSender = new NetSender<tellalix.protocol.gc_ls_player_expert_cup_join_req,
																				              tellalix.protocol.gc_ls_player_expert_cup_join_ans>();
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_CLASS_NO , mSelectClassNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_NO , cupNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_NEED_CUP_KEY , cost);
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_LIMIT_CAR_GRADE , carGradeLimit);
		
		// update money info
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		// add extra type
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXTRA_TYPE , 1);
		
		
		// The callback reads mSelectClassNo when the answer arrives, not when the request was
		// built, so a selection changed in between stores the remaining count under the newer
		// class.
		netSender.Send((tellalix.protocol.gc_ls_player_expert_cup_join_ans ans) => {
				
			int result = ans.GetResult();
			
			if( result == Common.ErrorCode.SUCCESS )
			{
				// A positive TOTAL_COUNT in the answer is passed on as an achievement id; zero or
				// less sends nothing.
				int gaIssueid = ans.GetAnswerInfo().GetPropTable(GameProtocol.TOTAL_COUNT);
				
				if( gaIssueid > 0 )
				{
					GoogleAchieveManager.SendAchievement( gaIssueid );
				}
				
				int remain = ans.GetAnswerInfo().GetPropTable(GameProtocol.EXPERT_CUP_REMAIN);
				
				dicRemainChance.Remove(mSelectClassNo);
				dicRemainChance.Add( mSelectClassNo , remain  );
				
				DataManager.instance.UpdatePlayerMoneyInfo( ans.GetMoneyInfo().GetPropTable() );
			}
				
			// OnComplete receives the result code for failures too, and on success it runs after
			// the local chances and money have been updated.
			OnComplete.Invoke( result);

		});	
	}
	
	public void RequestCupClassRank( Action<int , tellalix.protocol.player_expert_cup_class_rank_table_info> OnComplete )
	{
		int cupNo = 0;
		
		tellalix.protocol.game_expert_cup_class_info       classInfo       = null;

		// As in RequestCupJoin, a missing class returns silently without invoking OnComplete.
		if( !m_CupClassInfo.GetExpertClassTable((short)mSelectClassNo , out classInfo))
		{
			return;
		}

		foreach(KeyValuePair<short , tellalix.protocol.game_expert_cup_info> kvp in classInfo.GetExpertCupTable())
		{
			// The cup number sent here is the dictionary key of the last cup in the class, not the
			// RACE_EXPERT_CUP_NO property that RequestCupJoin sends.
			cupNo	= kvp.Key;
		}
		
		NetSender<tellalix.protocol.gc_ls_player_expert_cup_class_rank_req,
				  tellalix.protocol.gc_ls_player_expert_cup_class_rank_ans> netSender = new NetSender<tellalix.protocol.gc_ls_player_expert_cup_class_rank_req,
																				               	   tellalix.protocol.gc_ls_player_expert_cup_class_rank_ans>();
		
		// add info	
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_CLASS_NO, mSelectClassNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_NO, cupNo);
		
		// update money info
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		// add extra type
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXTRA_TYPE , 1);
		
		
		netSender.Send((tellalix.protocol.gc_ls_player_expert_cup_class_rank_ans ans) => {
			int result = ans.GetResult();
			// The rank table is passed straight to the caller and is not kept in this manager.
			OnComplete.Invoke( result , ans.GetRankTable() );
		});	
	}
	
	public void RequestCupHistoryRank( Action<int , tellalix.protocol.player_expert_cup_history_rank_table_info> OnComplete )
	{
		int classNo = 0;
		int cupNo = 0;
		tellalix.protocol.player_expert_cup_history_rank_summary_info table = null;
		// Looks up the row chosen by SelectCupHistoryNo in the table stored by
		// RequestCupHistoryRankSummary. The class and cup numbers sent come from that row, not
		// from SelectClassNo.
		mCupHistoryRankSummaryTable.GetRankTable(
			(short)mSelectCupHistoryNo, out table);
		classNo = table.GetPropTable(GameProtocol.EXPERT_CUP_CLASS_NO);
		cupNo = table.GetPropTable(GameProtocol.EXPERT_CUP_NO);

		NetSender<tellalix.protocol.gc_ls_player_expert_cup_history_rank_req,
				  tellalix.protocol.gc_ls_player_expert_cup_history_rank_ans> netSender = new NetSender<tellalix.protocol.gc_ls_player_expert_cup_history_rank_req,
																				                 	 tellalix.protocol.gc_ls_player_expert_cup_history_rank_ans>();
		
		// add info	
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_CLASS_NO, classNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXPERT_CUP_NO, cupNo);
		
		// update money info
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		// add extra type
		netSender.GetReq().GetRequestInfo().SetPropTable(GameProtocol.EXTRA_TYPE , 1);
		
		
		netSender.Send((tellalix.protocol.gc_ls_player_expert_cup_history_rank_ans ans) => {
				
			int result = ans.GetResult();				
			OnComplete.Invoke( result , ans.GetHistoryTable() );
		});	
	}
	
	public void RequestCupHistoryRankSummary( Action<int , tellalix.protocol.player_expert_cup_history_rank_summary_table_info> OnComplete )
	{
		NetSender<tellalix.protocol.gc_ls_player_expert_cup_history_rank_summary_req,
				  tellalix.protocol.gc_ls_player_expert_cup_history_rank_summary_ans> netSender = new NetSender<tellalix.protocol.gc_ls_player_expert_cup_history_rank_summary_req,
						  																						  tellalix.protocol.gc_ls_player_expert_cup_history_rank_summary_ans>();
		
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		netSender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		
		netSender.Send((tellalix.protocol.gc_ls_player_expert_cup_history_rank_summary_ans ans) => {
			
			int result = ans.GetResult();
			// The stored table is replaced whatever the result code, and RequestCupHistoryRank
			// reads its rows later.
			mCupHistoryRankSummaryTable = new tellalix.protocol.player_expert_cup_history_rank_summary_table_info( ans.GetHistorySummaryTable() );
			
			OnComplete.Invoke(result , ans.GetHistorySummaryTable() );
		});
	}
	
	/// <summary>
	/// Unlike the other requests, the class and cup numbers come from the parameters. The callback
	/// closes over them, so the remaining count is written under the classNo that was passed in.
	/// </summary>
	public void RequestRetry( int classNo, int cupNo, int retryItemType, int retryItemCnt, Action<int , int> OnComplete )
	{
		NetSender<tellalix.protocol.gc_ls_player_expert_cup_retry_req,
				  tellalix.protocol.gc_ls_player_expert_cup_retry_ans> netSender = new NetSender<tellalix.protocol.gc_ls_player_expert_cup_retry_req,
				  																			 tellalix.protocol.gc_ls_player_expert_cup_retry_ans>();
		
		// add info	
		netSender.GetReq().GetRequestInfo().SetPropTable(396 , classNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(531 , cupNo);
		netSender.GetReq().GetRequestInfo().SetPropTable(848 , retryItemType);
		netSender.GetReq().GetRequestInfo().SetPropTable(849, retryItemCnt);
		
		// update money info
		netSender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		// add extra type
		netSender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		
		
		netSender.Send((tellalix.protocol.gc_ls_player_expert_cup_retry_ans ans) => {
				
			int result = ans.GetResult();	
			// remain stays 0 unless the result is SUCCESS, so callers receive 0 together with any
			// failure code.
			int remain = 0;
				
			if( result == Common.ErrorCode.SUCCESS )
			{
				remain = ans.GetAnswerInfo().GetPropTable(533);			
				DataManager.instance.UpdatePlayerMoneyInfo( ans.GetMoneyInfo().GetPropTable() );				
				UpdateRemainChance( classNo , remain  );
			}
				
			OnComplete.Invoke( result , remain );

		});	
	}
	#endregion	
}
