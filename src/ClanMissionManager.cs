/*
 * Holds clan mission data fetched from the server in one lazily created shared instance. Each
 * request method sends the player's money info, an environment flag of 1 and any mission number.
 * In the answer callback it copies answer data into the public fields only when the result is
 * success, and it invokes the caller's callback in every case. Screens read the fields after their
 * callback runs, so if a later request fails, lists, details and history stay as they were last
 * loaded.
 */
using UnityEngine;
using tellalix.protocol;

using Util = Common.Util;

public class ClanMissionManager
{
	private static ClanMissionManager m_instance = null;

	public game_clan_mission_summary_list_info		mClanMissionAvailableList;
	public game_clan_mission_summary_list_info		mClanMissionDisableList;
	public game_race_position_table_info			mClanMissionPositionTableInfo;
	public game_clan_mission_info					mMissionInfo;
	public player_clan_mission_history_list_info	mMissionHistoryList;
	public int										mSelectMissionNo;
	public game_clan_mission_race_info				mRaceInfo;
	public int			mClanMemberCount;
	public int			mClanLoseCount;

	public int			mOpenBonusPopup;

	/// <summary>
	/// Created on first access; later accesses return the same object, so the fields persist across
	/// screens.
	/// </summary>
	public static ClanMissionManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new ClanMissionManager();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// The callback gets the result code and the push setting read from answer property 6, which
	/// stays 0 when the request fails.
	/// </summary>
	public void RequestClanMissionTable(System.Action<int, int> OnComplete)
	{
		int clanMissionPush = 0;

		var sender = new NetSender<gc_ls_player_clan_mission_table_req, gc_ls_player_clan_mission_table_ans>();
		sender.GetReq().SetMoneyInfo( PlayerDataManager.instance.Get_player_money_info() );
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send(
			( gc_ls_player_clan_mission_table_ans ans ) =>
			{
				int result = ans.GetResult();
				if( result == Common.ErrorCode.SUCCESS )
				{
					mClanMissionAvailableList = new game_clan_mission_summary_list_info(ans.GetAvailableListInfo());
					mClanMissionDisableList = new game_clan_mission_summary_list_info(ans.GetDisableListInfo());
					clanMissionPush = ans.GetAnswerInfo().GetPropTable(6);
				}
				OnComplete.Invoke(result, clanMissionPush);
			}
			);
	}

	public void RequestClanMissionDetail(int missionNo, System.Action<int> OnComplete)
	{
		// Stored before sending, so it changes even if the request fails.
		this.mSelectMissionNo = missionNo;

		var sender = new NetSender<gc_ls_player_clan_mission_req, gc_ls_player_clan_mission_ans>();
		sender.GetReq().SetMoneyInfo( PlayerDataManager.instance.Get_player_money_info() );
		sender.GetReq().GetRequestInfo().SetPropTable(305, mSelectMissionNo);
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send(
			( gc_ls_player_clan_mission_ans ans ) =>
			{
				int result = ans.GetResult();
				if( result == Common.ErrorCode.SUCCESS )
				{
					mClanMemberCount = ans.GetAnswerInfo().GetPropTable(15130);
					mClanLoseCount = ans.GetAnswerInfo().GetPropTable(15152);
					// Race info and its condition table are wrapped in separate objects built from
					// the raw answer and attached to the mission info, so GetRaceInfo() on the
					// stored mission returns the wrapped objects.
					mMissionInfo = new game_clan_mission_info(ans.GetMissionInfo());
					mMissionInfo.SetRaceInfo(new game_clan_mission_race_info( ans.GetMissionInfo().GetRaceInfo() ) );
					mMissionInfo.GetRaceInfo().SetConditionTable( new game_race_condition_table_info(ans.GetMissionInfo().GetRaceInfo().GetConditionTable() ));
					mMissionHistoryList = new player_clan_mission_history_list_info (ans.GetHistoryListInfo());
				}
				OnComplete.Invoke(result);
			}
			);
	}

	/// <summary>
	/// On failure the callback gets the result code with badge and target values of 0; on success
	/// the player's money info is also refreshed from the answer.
	/// </summary>
	public void RequestClanMissionObtainReward(System.Action<int, int, int> OnComplete, int missionNo)
	{
		var sender = new NetSender<gc_ls_player_clan_mission_obtain_reward_req, gc_ls_player_clan_mission_obtain_reward_ans>();
		sender.GetReq().SetMoneyInfo( PlayerDataManager.instance.Get_player_money_info() );
		sender.GetReq().GetRequestInfo().SetPropTable( 305, missionNo );
		int rewardBadge = 0;
		int clanMissionRewardTarget = 0;
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send(
			( gc_ls_player_clan_mission_obtain_reward_ans ans ) =>
			{
				int result = ans.GetResult();
				if( result == Common.ErrorCode.SUCCESS )
				{
					rewardBadge = ans.GetAnswerInfo().GetPropTable( 374 );
					clanMissionRewardTarget = ans.GetAnswerInfo().GetPropTable( 15143 );
					DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				}
				OnComplete.Invoke(result, rewardBadge, clanMissionRewardTarget);
			}
			);
	}
	
	/// <summary>
	/// Sends the setting under property 6, the same key RequestClanMissionTable reads back; the
	/// callback receives the requested setting, not the result code.
	/// </summary>
	public void RequestClanMissionPush(System.Action<int> OnComplete, int pushEnabled)
	{
		var sender = new NetSender<gc_ls_player_push_config_req, gc_ls_player_push_config_ans>();
		sender.GetReq().SetMoneyInfo( PlayerDataManager.instance.Get_player_money_info() );
		sender.GetReq().GetRequestInfo().SetPropTable ( 6, pushEnabled);
		sender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.util.RequestInfoCode.ENVIRONMENT, 1);
		sender.Send(
			( gc_ls_player_push_config_ans ans ) =>
			{
				int result = ans.GetResult();

				OnComplete.Invoke(pushEnabled);
			}
			);
	}

}
