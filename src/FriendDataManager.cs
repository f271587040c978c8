/*
 * Keeps the player's invite and contact data in one lazily created shared instance and talks to
 * the server through NetSender requests. Platform callbacks feed invite entries into a
 * player-number-to-channel map and contacts into five-entry phone chunks; RequestInviteList then
 * sends the collected player numbers and stores the returned invite table. Results reach UI code
 * only through the public events, so listeners should subscribe before the matching request or
 * callback runs. RequestInviteRewardInfo fills the per-invite reward, the gift table and the
 * enabled channel list.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using tellalix.protocol;
using tellalix.core;


public class FriendDataManager
{
	public delegate void LoadInvitePlayerCylarixHub(bool isNew);
	public event LoadInvitePlayerCylarixHub loadInvitePlayerCylarixHub;

	public delegate void FailLoadInvitePlayer(int statusCode);
	public event FailLoadInvitePlayer failLoadInvitePlayer;

	public delegate void LoadFriendListSuccess(int inviteCount, int enableGiftCount);
	public event LoadFriendListSuccess loadFriendListSuccess;

	public delegate void LoadContactListSuccess();
	public event LoadContactListSuccess loadContactListSuccess;

	public delegate void GetStoreURLSuccess(string url, string recommendCode);
	public event GetStoreURLSuccess getStoreURLSuccess;
	
	public delegate void InviteSMSSuccess();
	public event InviteSMSSuccess inviteSMSSuccess;

	public delegate void ErrorResult(int errorCode, string desc);
	public event ErrorResult errorResult;
	
	public const int SMALL_CONTACT_MAX = 5;

	public Dictionary<short, tellalix.protocol.game_invite_gift_reward_info> inviteGiftDictionary = null;

	private static FriendDataManager m_instance = null;
	/// <summary>
	/// Created on first access; the constructor resets the friend maps, so mInviteDic and
	/// mGameFriendDic are non-null from then on.
	/// </summary>
	public static FriendDataManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new FriendDataManager();
			
			return m_instance;
		}
	}
	
	/// <summary>
	/// Maps a player number to the channel string it was invited through; filled by
	/// LoadInviteListComplete and read by RequestInviteList and GetCurPlayerChannel.
	/// </summary>
	private Dictionary<long, string> mInviteDic = null;
	/// <summary>
	/// Each entry holds at most SMALL_CONTACT_MAX phone-number-to-name pairs, built by
	/// LoadContactListComplete.
	/// </summary>
	public List<Dictionary<string, string>> phoneNumberList = null;	
	public List<Dictionary<string, string>> iMessageList = null;
	private Dictionary<string, string> mGameFriendDic = null; //게임친구리스트
	
	public Dictionary<short, tellalix.protocol.player_invite_info> inviteDictionary = null;
	public List<short> inviteChannelList = null;
	
	public int rewardPerInviteFriend = 0;
	public int curCountryGroup = 0;
	
	public FriendDataManager()
	{
		InitFriendsDictionary();
	}

	// 초대 보상 표정보
	public void RequestInviteRewardInfo(Action<int> OnComplete)
	{
		NetSender<gc_ls_game_invite_gift_reward_table_req, gc_ls_game_invite_gift_reward_table_ans> sender = 
			new NetSender<gc_ls_game_invite_gift_reward_table_req, gc_ls_game_invite_gift_reward_table_ans>();
		sender.GetReq().GetRequestInfo().SetPropTable(5, (int)OperationCode.OC_GAME_INVITE_GIFT_REWARD_TABLE);
		// OnComplete receives the status code on every answer, success or not; the fields below
		// change only on success.
		sender.Send
		(
			(answer) =>
			{
				int statusCode = answer.GetResult();
				if(statusCode == Common.ErrorCode.SUCCESS)
				{
					rewardPerInviteFriend = answer.GetAnswerInfo().GetPropTable(390);
					// A zero reward switches invite-friend off in GameManager; any other value
					// switches it on.
					GameManager.isEnableInviteFriend = (rewardPerInviteFriend == 0) ? false : true;
					
					inviteGiftDictionary = new Dictionary<short, game_invite_gift_reward_info>(answer.GetGiftRewardTable().GetRewardTable());
					foreach(KeyValuePair<short, game_invite_gift_reward_info> pair in inviteGiftDictionary)
					{
						foreach(KeyValuePair<short, int> p in pair.Value.GetItemTable())
						{
						}
					}
					
					//초대이벤트 관련 보상 체크
					if(inviteChannelList != null)
					{
						inviteChannelList.Clear();
						inviteChannelList = null;
					}
					// Rebuilt from scratch on each success: each of properties 891 to 895 is added
					// when its value is exactly 1, so a reply with 891 and 894 set gives [891,
					// 894].
					inviteChannelList = new List<short>();
					if(answer.GetAnswerInfo().GetPropTable(891) == 1) inviteChannelList.Add(891);
					if(answer.GetAnswerInfo().GetPropTable(892) == 1) inviteChannelList.Add(892);
					if(answer.GetAnswerInfo().GetPropTable(893) == 1) inviteChannelList.Add(893);
					if(answer.GetAnswerInfo().GetPropTable(894) == 1) inviteChannelList.Add(894);
					if(answer.GetAnswerInfo().GetPropTable(895) == 1) inviteChannelList.Add(895);
					
					foreach(short channel in inviteChannelList)
					{
					}
				}
				
				OnComplete(statusCode);
			}
		);
	}
	
	// 친구 정보
	public void InitFriendsDictionary()
	{
		if(mInviteDic != null)
		{
			mInviteDic.Clear();
			mInviteDic = null;
		}
		if(mGameFriendDic != null)
		{
			mGameFriendDic.Clear();
			mGameFriendDic = null;
		}
		
		mInviteDic = new Dictionary<long, string>();
		mGameFriendDic = new Dictionary<string, string>();
	}
	
	// 친구 연락처
	public void InitContentsDictionary()
	{
		if(phoneNumberList != null)
		{
			phoneNumberList.Clear();
			phoneNumberList = null;
		}
		phoneNumberList = new List<Dictionary<string, string>>();
		
		if(iMessageList != null)
		{
			iMessageList.Clear();
			iMessageList = null;
		}
		iMessageList = new List<Dictionary<string, string>>();
	}
	
	public void LoadFriendListFail(long statusCode)
	{
		failLoadInvitePlayer((int)statusCode);
	}

	// 친구 리스트
	public void LoadInviteListComplete(List<object> friendList)
	{
		bool isNew = false;
		
		if(friendList != null)
		{
			for(int i=0; i<friendList.Count; i++)
			{
				Dictionary<string, object> item = (Dictionary<string, object>)friendList[i];
				
				string user_id = (string)item["user_id"];
				string channel = (string)item["channel"];
				string nick_name = (string)item["nick_name"];
		
				// Skips entries already in the map and entries whose user_id equals nick_name;
				// Convert.ToInt64 throws a FormatException on a non-numeric user_id, and a missing
				// key throws from the dictionary indexer.
				if(mInviteDic.ContainsKey(Convert.ToInt64(user_id)) == false && user_id != nick_name)
				{
					isNew = true;
					mInviteDic.Add(Convert.ToInt64(user_id), channel);
				}
			}
		}

		// Raised even for a null list, then with isNew false; entries from earlier calls stay
		// until InitFriendsDictionary runs.
		if(loadInvitePlayerCylarixHub != null)
			loadInvitePlayerCylarixHub(isNew);
	}
	
	// 연락처
	public void LoadContactListComplete(List<object> contactList)
	{
		if(contactList != null)
		{
			// Previous chunks are discarded only when a new list arrives; a null list keeps them
			// but still raises loadContactListSuccess.
			InitContentsDictionary();
			
			Dictionary<string, string> smallDic = null;
			Dictionary<string, string> iMessageDic = null;
			
			for(int i=0; i<contactList.Count; i++)
			{
				Dictionary<string, object> item = (Dictionary<string, object>)contactList[i];
				
				string name = (string)item["name"];
				string phoneNumber = (string)item["phone_number"];
				string email = (string)item["email"];
	
				if(smallDic == null)
					smallDic = new Dictionary<string, string>();
				
				if(iMessageDic == null)
					iMessageDic = new Dictionary<string, string>();
				
				// Empty phone numbers are dropped, and duplicate numbers or names are checked only
				// against the chunk being filled, so a duplicate in an earlier chunk still gets
				// in.
				if(phoneNumber != string.Empty && smallDic.ContainsKey(phoneNumber) == false && smallDic.ContainsValue(name) == false)
				{
					smallDic.Add(phoneNumber, name);
					
					// With 12 valid contacts the chunks are 5, 5 and 2, the last one flushed here
					// on the final index.
					if(smallDic.Count == SMALL_CONTACT_MAX || i == contactList.Count-1)
					{
						phoneNumberList.Add(smallDic);
						smallDic = null;
					}
				}
			}
			
			// Catches a partial chunk left when the last contact itself was skipped.
			if(smallDic != null && smallDic.Count > 0)
				phoneNumberList.Add(smallDic);
		}

		if(loadContactListSuccess != null)
			loadContactListSuccess();
	}

	// 초대 리스트
	public void RequestInviteList()
	{
		player_request_info requestInfo = new player_request_info();
		
		NetSender<gc_ls_player_invite_list_req, gc_ls_player_invite_list_ans> sender = 
			new NetSender<gc_ls_player_invite_list_req, gc_ls_player_invite_list_ans>();

		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		List<long> playerNoList = new List<long>();
		// Every invited player number collected so far is sent, in the map's enumeration order.
		foreach(KeyValuePair<long, string> node in mInviteDic)
		{
			playerNoList.Add(node.Key);
		}
		sender.GetReq().SetPlayerNoList(playerNoList.ToArray());

		sender.GetReq().SetRequestInfo(requestInfo);
		sender.GetReq().GetRequestInfo().SetPropTable(5, (int)OperationCode.OC_INVITE_LIST);
		
		sender.Send
		(
			(ans) =>
			{
				int statusCode = ans.GetResult();
				
				if(statusCode == Common.ErrorCode.SUCCESS)
				{
					int inviteCount = ans.GetAnswerInfo().GetPropTable(852);
					int enableGiftCount = 0;
					curCountryGroup = ans.GetAnswerInfo().GetPropTable(353);
					
					DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
					
					if(inviteDictionary != null)
					{
						inviteDictionary.Clear();
						inviteDictionary = null;
					}
					// Copies the server table into a new dictionary, replacing the previous one
					// that FriendScrollList enumerates.
					inviteDictionary = new Dictionary<short, player_invite_info>(ans.GetInviteTableInfo().GetInviteTable());
					foreach(KeyValuePair<short, player_invite_info> pair in inviteDictionary)
					{
						foreach(KeyValuePair<short, int> p in pair.Value.GetPropTable())
						{
						}
					}
					
					loadFriendListSuccess(inviteCount, enableGiftCount);
				}
				else
				{
					// Failures go to errorResult with a null description.
					errorResult(statusCode, null);
				}
			}
		);
	}
	
	/// <summary>
	/// Returns 1 to 6 for the known channel strings and 0 when the player is not in mInviteDic or
	/// the string is unrecognized.
	/// </summary>
	public int GetCurPlayerChannel(long playerNo)
	{
		int channel = 0;
		if(mInviteDic.ContainsKey(playerNo))
		{
			switch(mInviteDic[playerNo])
			{
			case "sh_sms":
				channel = 1;
				break;
			case "sh_kakao":
				channel = 2;
				break;
			case "sh_line":
				channel = 3;
				break;
			case "sh_imessage":
				channel = 4;
				break;
			case "sh_email":
				channel = 5;
				break;
			case "sh_facebook":
				channel = 6;
				break;
			}
		}
		
		return channel;
	}
	
	// 선물 보내기
	public void RequestSendGift(Action<int, int> OnComplete, long userID)
	{
	}
	
	// 스토어 링크
	public void GetStoreLink(string url, string recommendCode)
	{
		if(getStoreURLSuccess != null)
			getStoreURLSuccess(url, recommendCode);
	}
	
	public void SendSmsSuccess()
	{
		if(inviteSMSSuccess != null)
			inviteSMSSuccess();
	}
	
	/// <summary>
	/// Narrows the long status to int before raising errorResult.
	/// </summary>
	public void FailFriendError(long statusCode)
	{
		if(errorResult != null)
			errorResult((int)statusCode, null);
	}
}
