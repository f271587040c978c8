/*
 * Fetches the player's mailbox from the server, reads one message or all of them, and keeps the
 * fetched messages in a local table keyed by message number. Each request builds a NetSender,
 * fills in the player's money info and a language code, and sends it. The answer callback checks
 * the result code and raises either the matching success event or errorResult with that code. The
 * read requests also push the answer's money, car and card tables into DataManager before their
 * event fires. RemoveMessage, GetRewardMessageCount and RemoveRewardMessage work only on the local
 * table that RequestMessageBox fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using tellalix.protocol;

/// <summary>
/// @brief 플레이어의 우편함 정보를 구성하는데 필요한 데이터를 서버로 부터 받아온다.
/// </summary>
public class MessageDataManager
{
	/// <summary>
	/// The shared instance, created on the first access to instance.
	/// </summary>
	private static MessageDataManager m_instance;
	/// <summary>
	/// Message number to message info. It is null until a successful RequestMessageBox or an
	/// assignment through messageInfoDic, and each successful fetch replaces it as a whole.
	/// </summary>
	private Dictionary<int, player_message_box_info> mMessageInfoDic;
	/// <summary>
	/// Captured once at construction, so later updates go to this reference and not to a fresh
	/// DataManager.instance lookup.
	/// </summary>
	private DataManager dataMan;

	public MessageDataManager ()
	{
		dataMan = DataManager.instance;
	}
	
	public Dictionary<int, player_message_box_info> messageInfoDic {
		get{
			return mMessageInfoDic;
		}
		set{
			mMessageInfoDic = value;
		}
	}
	
	public delegate void MessageBoxInfoResultSuccess ();
	
	public delegate void MessageBoxReadResultSuccess (game_item_info itemInfo);
	
	public delegate void MessageBoxReadAllResultSuccess (game_item_info itemInfo);
	
	public delegate void ErrorResult (int errorCode);
	
	/// <summary>
	/// The success events carry no result code, while errorResult receives the server's non-success
	/// code. Each event fires only from inside a send callback, and only when it has subscribers.
	/// </summary>
	public event MessageBoxInfoResultSuccess messageBoxInfoResultSuccess;
	
	public event MessageBoxReadResultSuccess messageBoxReadResultSuccess;
	
	public event MessageBoxReadAllResultSuccess messageBoxReadAllResultSuccess;
	
	public event ErrorResult errorResult;
	
	public static MessageDataManager instance {
		get {
			if (m_instance == null) {
				m_instance = new MessageDataManager ();
			}
			return m_instance;
		}
	}
	
	/// <summary>
	/// @brief 플레이어의 우편함을 요청
	/// </summary>
	public void RequestMessageBox ()
	{
		// The request carries the current money info and the Korean language code in its request
		// info; no message number is set.
		NetSender<gc_ls_player_message_box_req, gc_ls_player_message_box_ans> sender = new NetSender<gc_ls_player_message_box_req, gc_ls_player_message_box_ans>();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		player_request_info reqInfo = sender.GetReq ().GetRequestInfo ();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable ((short)player_request_info_value_table.e_cur_lang, (Int32)(mst_language.MST_LANG_KOR));
		
		sender.Send ((ans) => {
			Int32 result = ans.GetResult ();
			if (result == (Int32)Common.ErrorCode.SUCCESS) {
				// Copies the server's table into a new dictionary that replaces any earlier one,
				// so later local removals don't touch the answer's own table.
				mMessageInfoDic = new Dictionary<int, player_message_box_info> (ans.GetMessageBoxTable ().GetMsgTable ());
				if (messageBoxInfoResultSuccess != null) {
					messageBoxInfoResultSuccess ();
				}
			} else {
				if (errorResult != null) {
					errorResult (result);
				}
			}
		});
	}
	
	/// <summary>
	/// @brief 플레이어의 우편함의 메시지 읽는 요청
	/// </summary>
	/// <param name='messageNo'>읽을 메시지 넘버.</param>
	public void RequestMessageRead (Int32 messageNo)
	{
		NetSender<gc_ls_player_message_box_read_req, gc_ls_player_message_box_read_ans> sender = new NetSender<gc_ls_player_message_box_read_req, gc_ls_player_message_box_read_ans>();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		player_request_info reqInfo = sender.GetReq ().GetRequestInfo ();
		// The message number goes into the request info's property table under e_message_no. The
		// same info object is then set back and gets the language code added.
		reqInfo.SetPropTable ((short)player_request_info_value_table.e_message_no, messageNo);
		
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable ((short)player_request_info_value_table.e_cur_lang, (Int32)(mst_language.MST_LANG_KOR));
		
		sender.Send ((ans) => {
			Int32 result = ans.GetResult ();
			if (result == (Int32)Common.ErrorCode.SUCCESS) {
                // A positive action id in the answer reports an achievement; zero or a negative id
                // sends nothing.
                Int32 actionID = (Int32)ans.GetAnswerInfo().GetPropTable((short)player_answer_info_value_table.e_action_id);
                if (actionID > 0)
                {
                    GoogleAchieveManager.SendAchievement(actionID);
                }
				// DataManager is updated before the event fires, so subscribers already see the
				// new money, car and card data. The local message table is not changed here;
				// RemoveMessage drops an entry.
				dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
				dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
				dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
				
				if (messageBoxReadResultSuccess != null) {
					// Hands the answer's item table info to subscribers.
					messageBoxReadResultSuccess (ans.GetItemTableInfo ());
				}
			} else {
				if (errorResult != null) {
					errorResult (result);
				}
			}
		});
	}
	
	/// <summary>
	/// @brief 플레이어의 우편함의 메시지 목록 읽는 요청
	/// </summary>
	public void RequestMessageReadAll ()
	{
		// Follows the same flow as RequestMessageRead, but puts no message number in the request
		// info and raises messageBoxReadAllResultSuccess on success.
		NetSender<gc_ls_player_message_box_all_read_req, gc_ls_player_message_box_all_read_ans> sender = new NetSender<gc_ls_player_message_box_all_read_req, gc_ls_player_message_box_all_read_ans>();
		
		sender.GetReq ().SetMoneyInfo (PlayerDataManager.instance.Get_player_money_info ());
		player_request_info reqInfo = sender.GetReq ().GetRequestInfo ();
		
		sender.GetReq ().SetRequestInfo (reqInfo);
		sender.GetReq ().GetRequestInfo ().SetPropTable ((short)player_request_info_value_table.e_cur_lang, (Int32)(mst_language.MST_LANG_KOR));
		
		sender.Send ((ans) => {
			Int32 result = ans.GetResult ();
			if (result == (Int32)Common.ErrorCode.SUCCESS) {
                Int32 actionID = (Int32)ans.GetAnswerInfo().GetPropTable((short)player_answer_info_value_table.e_action_id);
                if (actionID > 0)
                {
                    GoogleAchieveManager.SendAchievement(actionID);
                }
                dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
				dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
				
				if (messageBoxReadAllResultSuccess != null) {
					messageBoxReadAllResultSuccess (ans.GetItemTableInfo ());
				}
			} else {
				if (errorResult != null) {
					errorResult (result);
				}
			}
		});
	}
	
	/// <summary>
	/// @brief 로컬의 메시지 삭제
	/// </summary>
	/// <param name='messageNo'>메시지 넘버</param>
	public void RemoveMessage (int messageNo)
	{
		// A number that isn't in the table is ignored. The table itself must already exist.
		if (mMessageInfoDic.ContainsKey (messageNo)) {
			mMessageInfoDic.Remove (messageNo);
		}
	}
	
	/// <summary>
	/// @brief 보상이 있는 메시지 카운팅
	/// </summary>
	/// <returns>보상이 있는 메시지</returns>
	public int GetRewardMessageCount ()
	{
		// Counts the entries whose e_reward_flag equals REWARD; flags REWARD, other, REWARD give
		// 2. The table must already exist.
		int count = 0;
		foreach (var message in mMessageInfoDic) {
			int rewardFlag = message.Value.GetPropTable ((short)player_message_box_info_value_table.e_reward_flag);
			if (rewardFlag == (int)player_message_box_info_value_table_reward_flag_enum.REWARD) {
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// @brief 로컬의 보상이 있는 메시지 삭제
	/// </summary>
	public void RemoveRewardMessage ()
	{
		// Keys are collected first and removed in a second loop, because removing from a
		// Dictionary while a foreach enumerates it throws InvalidOperationException.
		List<int> messageIdxList = new List<int>();
		foreach (var message in mMessageInfoDic) {
			int rewardFlag = message.Value.GetPropTable ((short)player_message_box_info_value_table.e_reward_flag);
			if (rewardFlag == (int)player_message_box_info_value_table_reward_flag_enum.REWARD) {
				messageIdxList.Add(message.Key);
			}
		}
		
		foreach (int messageNo in messageIdxList) {
			mMessageInfoDic.Remove (messageNo);
		}
	}
}
