/*
 * Runs the message box screen. Start loads the message atlas texture, then InitMessageManager
 * subscribes to data-manager and popup events and requests the box. ShowMessageBox answers by
 * filling in the count, the receive-all button and the scroll list, or by opening an empty-box
 * popup. A row click either opens a clan-invite choose popup or asks the server to read the
 * message, and the results come back as popups whose button handlers, keyed by popup id, remove
 * the message and redraw. mIsEnableKey blocks input while a request or popup is pending, and
 * mSelectMessageNo carries the chosen message through these callbacks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MessageUIManager : MonoBehaviour
{
    /// <summary>
    /// The back key closes the screen only in STATE_MSG_MAIN, which is set once a non-empty list is
    /// shown.
    /// </summary>
    private enum MessageState
    {
        STATE_NONE,
        STATE_MSG_MAIN,
    }

    /// <summary>
    /// These are static, so they are found once and kept for every later instance of this screen.
    /// </summary>
    private static PopupUIManager popupUIManager;
    private static MessageDataManager messageDataManager = null;

	public UIAtlas atlasMessage;
    public UIPanel panelMessage;
    public UIPanel panelMessageScrollView;
    public UILabel labelMsgCount;
    public UIButton btnReceiveAll;

    private MessageScrollList msgScrollList;
	
    private MessageState mMsgState;	
    /// <summary>
    /// Key into messageInfoDic for the selected message; it stays -1 until a row is selected.
    /// </summary>
    private int mSelectMessageNo = -1;
    private int mMessageType;
	/// <summary>
	/// False while a request or popup is pending. SelectMessage, MessageReadAll and BackEvent
	/// return at once while it is false, and the popup handlers set it back to true.
	/// </summary>
	public bool mIsEnableKey = true;
	
    void Awake()
    {
    }

    void Start()
    {
        StartCoroutine(LoadAtlas());
    }
	
	IEnumerator LoadAtlas()
	{
		// The atlas texture is put in place before InitMessageManager runs, so the screen shown
		// after the box request already has its texture.
		yield return StartCoroutine(LoadAtlasTexture(atlasMessage, "MessageAtlas"));
		
		InitMessageManager();
		
		yield return null;
	}
	
	IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture(
			"UIAtlasTexture", fileName, (Texture2D texture) =>
		                                                                     {
			atlas.spriteMaterial.mainTexture = texture;
		}));
	}

    /// <summary>
    /// C# events keep duplicates, so each call subscribes every handler once more, and
    /// RemoveDelegate takes off one copy of each. The popup manager is looked up on the Panel-Popup
    /// object.
    /// </summary>
    void InitInstance()
    {

		if(messageDataManager == null)
        	messageDataManager = MessageDataManager.instance;

        if (msgScrollList == null)
        {
			UIGrid mGrid = panelMessageScrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
            msgScrollList = mGrid.GetComponent<MessageScrollList>();
        }

        UIPanel panelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        if (popupUIManager == null) popupUIManager = panelPopup.GetComponent<PopupUIManager>();

        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
        messageDataManager.messageBoxInfoResultSuccess += ShowMessageBox;
        messageDataManager.messageBoxReadAllResultSuccess += ShowReadAllMessageResult;
        messageDataManager.messageBoxReadResultSuccess += ShowMessageResult;
        messageDataManager.errorResult += ShowErrorResult;
        popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
        popupUIManager.pushPopupCloseBtn += PushClosePopupBtn;
        popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;

    }

    /// <summary>
    /// RemoveDelegate may already have run in CloseMessageManager or Destroy; removing a handler
    /// that is no longer subscribed leaves a C# event unchanged.
    /// </summary>
    void OnDestroy()
    {
        RemoveDelegate();
    }

    #region about event

    void RemoveDelegate()
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        messageDataManager.messageBoxInfoResultSuccess -= ShowMessageBox;
        messageDataManager.messageBoxReadAllResultSuccess -= ShowReadAllMessageResult;
        messageDataManager.messageBoxReadResultSuccess -= ShowMessageResult;
        messageDataManager.errorResult -= ShowErrorResult;
        popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
        popupUIManager.pushPopupCloseBtn -= PushClosePopupBtn;
        popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
    }

    /// <summary>
    /// In STATE_NONE the back key does nothing here; an open popup is handled by the popup
    /// manager's own back handler.
    /// </summary>
    void BackEvent()
    {
		if(!mIsEnableKey)
			return;

        switch (mMsgState)
        {
            case MessageState.STATE_NONE:
				break;
            case MessageState.STATE_MSG_MAIN:
                CloseMessageManager();
                break;
        }
    }
    #endregion

    /// <summary>
    /// 메시지 화면 초기화 합니다.
    /// 메시지 도착 정보 서버 요청
    /// </summary>
    public void InitMessageManager()
    {
        // Subscriptions come first so that the box result, whenever it is raised, reaches
        // ShowMessageBox.
        InitInstance();

        messageDataManager.RequestMessageBox();
    }

    /// <summary>
    /// 메시지 리스트 UI 보여주기
    /// </summary>
    public void ShowMessageBox()
    {
		LoadMenuManager.instance.DestroyBeforeMenu(atlasMessage.name);

        //Init UI
        NGUITools.SetActive(panelMessage.gameObject, true);

        //Label-Meg-Count
        int msgCnt = messageDataManager.messageInfoDic.Count;
        // The n0 format groups digits by the current culture and drops decimals, so 1234 shows as
        // 1,234 under en-US.
        labelMsgCount.text = string.Format("{0:n0}", msgCnt);
		
		//모두 받기 버튼 상태
        int rewardMsgCnt = messageDataManager.GetRewardMessageCount();
        if (rewardMsgCnt > 0)
        {
            btnReceiveAll.isEnabled = true;
        }
        else
        {
            btnReceiveAll.isEnabled = false;
        }

		
		//receive메시지가 없는 경우 팝업 아님, 첨 들어왔을 때
		if(msgCnt == 0)
		{
			// An empty box skips the list and leaves the state as it was. OpenEmptyPopup locks
			// input until that popup's OK or close button ends the screen.
			OpenEmptyPopup();
			return;
		}

		// ShowMessageBox is also the redraw after a popup, so input is unlocked here for the
		// non-empty case.
		mIsEnableKey = true;
        mMsgState = MessageState.STATE_MSG_MAIN;
        // The list is rebuilt from scratch, so a message removed from messageInfoDic disappears
        // from the rows.
        msgScrollList.ShowMessageScrollList(messageDataManager.messageInfoDic);

    }

	void OpenEmptyPopup()
	{
		mIsEnableKey = false;
		popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_MESSAGE_TITLE"),
             Localization.Localize("POPUP_MESSAGE_NONE_ERROR_DESC"),
             Localization.Localize("OK"),
             ApplicationConfig.POPUP_MSG_EMPTY);
	}

    /// <summary>
    /// The rows and their clocks are removed and the subscriptions dropped before CloseUI starts
    /// loading the next menu, so data and popup events no longer reach this screen while it leaves.
    /// </summary>
    public void CloseMessageManager()
    {
        mMsgState = MessageState.STATE_NONE;
        msgScrollList.RemoveScrollList();

        RemoveDelegate();

        StartCoroutine(CloseUI()); 
    }

	public void Destroy()
	{
        // Unlike CloseMessageManager, this loads no other menu; it hides the panel and destroys
        // this object right away.
        msgScrollList.RemoveScrollList();
        
        RemoveDelegate();
		
		NGUITools.SetActive(panelMessage.gameObject, false);
		NGUITools.Destroy(gameObject);
	}
	
	IEnumerator CloseUI()
	{
		string bundleName;
		string assetName;
		// The screen returned to depends on GameManager.defaultPath: the mission UI bundle for
		// DEFAULT_PATH_MISSION, and the main UI bundle otherwise.
		if(GameManager.defaultPath == GameManager.DefaultPath.DEFAULT_PATH_MISSION)
		{
			bundleName = ApplicationConfig.UI_MISSION_BUNDLE;
			assetName = ApplicationConfig.UI_MISSION_ASSETNAME;
		}
		else
		{
			bundleName = ApplicationConfig.UI_MAIN_BUNDLE;
			assetName = ApplicationConfig.UI_MAIN_ASSETNAME;
		}
		
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasMessage, null, true));
	}

    /// <summary>
    /// 메시지 선택
    /// </summary>
    /// <param name="msgNo">메시지 번호.</param>
    public void SelectMessage(int msgNo)
    {
		// Input stays locked from here until a popup handler or ShowMessageBox unlocks it, so a
		// second row click cannot change mSelectMessageNo mid-request. The indexer below throws
		// KeyNotFoundException if msgNo is no longer in messageInfoDic.
		if(!mIsEnableKey) return;
		mIsEnableKey = false;

        mSelectMessageNo = msgNo;
        tellalix.protocol.player_message_box_info info = messageDataManager.messageInfoDic[mSelectMessageNo];

        // MSG_TYPE
        mMessageType = info.GetPropTable((short) PropertyCodeEx.CDN_MAILBOX_MSG_TYPE);
		
        // Clan invites get no read request. The choose popup's left button sends a reject reply
        // and its right button requests the invite details, both through ClanManager.
        if (mMessageType == (int)PlayerMessageBoxManager.MSG_TYPE.INVITE_CLAN)
        {
            popupUIManager.OpenChoosePopup(Localization.Localize("CLAN_INVITEMESSAGE_DESC"),
                 info.GetTextTable((short) PropertyCodeEx.CDN_MAILBOX_TITLE) + Localization.Localize("CLAN_INVITEMESSAGE_POPUP_DESC"),
                 Localization.Localize("CLAN_INVITEMESSAGE_REJECT"),
                 Localization.Localize("OK"),
                 ApplicationConfig.POPUP_CLAN_INVITEMESSAGE);
        }
        else
        {
            messageDataManager.RequestMessageRead(mSelectMessageNo);
        }
    }

    #region about popup
    private void ShowMessageResult(tellalix.protocol.game_item_info itemInfo)
    {
        // The result carries no message number, so the message is looked up again through the
        // mSelectMessageNo set in SelectMessage.
        tellalix.protocol.player_message_box_info info = messageDataManager.messageInfoDic[mSelectMessageNo];
            
        // MSG_TYPE
        mMessageType = info.GetPropTable((short) PropertyCodeEx.CDN_MAILBOX_MSG_TYPE);

        // Plain-text messages show the title and body on separate lines, and the item info is not
        // read for them.
        if (mMessageType == (int)PlayerMessageBoxManager.MSG_TYPE.REWARD_NO_REPLY)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_MESSAGE_TITLE"),
                           info.GetTextTable((short) PropertyCodeEx.CDN_MAILBOX_TITLE) + "\n" +
                           info.GetTextTable((short) PropertyCodeEx.CDN_MAILBOX_BODY),
                           Localization.Localize("OK"),
                           ApplicationConfig.POPUP_SINGLE);
        }
		else if (mMessageType == (int)PlayerMessageBoxManager.MSG_TYPE.BATTLE_RESULT)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_MESSAGE_TITLE"),
			                               info.GetTextTable((short) PropertyCodeEx.CDN_MAILBOX_TITLE)  + "\n" + info.GetTextTable((short) PropertyCodeEx.CDN_MAILBOX_BODY),
			                               Localization.Localize("OK"),
			                               ApplicationConfig.POPUP_SINGLE);
		}
		else if (mMessageType == (int)PlayerMessageBoxManager.MSG_TYPE.REWARD ||
		         mMessageType == (int)PlayerMessageBoxManager.MSG_TYPE.REWARD_NEED_REPLY)
		{
			string desc = string.Empty;
			// Each item entry appends one line to desc. For example, an item table holding only
			// key 315 with value 100 gives a newline followed by the MSG_DESC_COIN text formatted
			// with 100.
			Dictionary<short, int> itemTable = new Dictionary<short, int>(itemInfo.GetItemTable());
			
			foreach(KeyValuePair<short, int> pair in itemTable) 
			{
				switch(pair.Key)
				{
				case 315:	//코인
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_COIN"), pair.Value);
					break;
				case 314:	//TROPHY
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_TROPHY"), pair.Value);
					break;
				case 730:	//CLOVER
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_CLOVER"), pair.Value);
					break;
				case 320:	//COUPON
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_COUPON"), pair.Value);
					break;
                case 321:	//CLANKEY
                    desc += "\n" + string.Format(Localization.Localize("MSG_DESC_CLANKEY"), pair.Value);
                    break;
				case 5998:	//Type A 5star piece로 환산
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_5"), pair.Value);
					break;
				case 1998:	//Type B 4star piece로 환산
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_4"), pair.Value);
					break;
				case 2998:	//Type C 3star piece로 환산
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_3"), pair.Value);
					break;
				case 3998:	//Type D 2star piece로 환산
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_2"), pair.Value);
					break;
				case 4998:	//Type E 1star piece로 환산
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_EXP_1"), pair.Value);
					break;
				case 1999:	//Type A 5star piece
					// The joker lines share one localized format that takes a tier number from 1
					// to 6 as its first argument and the count as its second.
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), 1, pair.Value);
					break;
				case 2999:	//Type B 4star piece
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), 2, pair.Value);
					break;
				case 3999:	//Type C 3star piece
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), 3, pair.Value);
					break;
				case 4999:	//Type D 2star piece
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), 4, pair.Value);
					break;
				case 5999:	//Type E 1star piece
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), 5, pair.Value);
					break;
				case 6999:	//Type F 0star piece
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_JOKER"), 6, pair.Value);
					break;
				case 725:	//GAS
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_GASTANK"), pair.Value);
					break;
                case 22601:	//ITEM01 : 속도아이템 SPEEDUP  ITEMBOX_SPEEDUP
                    desc += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM01"), pair.Value);
                    break;
                case 22602:	//ITEM02 : 충돌아이템 COLLISION  ITEMBOX_COLLISION
                    desc += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM02"), pair.Value);
                    break;
                case 22603:	//ITEM03 : 보호아이템 PROTECT  ITEMBOX_PROTECT
                    desc += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM03"), pair.Value);
                    break;
                case 22604:	//ITEM04 : 잭팟 JACKPOT  ITEMBOX_JACKPOT
                    desc += "\n" + string.Format(Localization.Localize("MSG_DESC_ITEM04"), pair.Value);
                    break;
				// Any key not listed above is treated as a car id, and its localized name from
				// GarageDataManager.GetCarName fills the card line.
				default:	//GARAGE CAR
					desc += "\n" + string.Format(Localization.Localize("MSG_DESC_CARD"),
                                                  Localization.Localize(GarageDataManager.GetCarName(pair.Key)),
                                                  pair.Value);
					break;
				}
			}
			
			// No separator is added after the title because every desc line already starts with a
			// newline; an empty item table shows the title alone.
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_MESSAGE_TITLE"),
                           info.GetTextTable((short) PropertyCodeEx.CDN_MAILBOX_TITLE) + desc,
                           Localization.Localize("OK"),
                           ApplicationConfig.POPUP_SINGLE);
		}
    }

    /// <summary>
    /// 모두 읽기 결과 보여주기
    /// </summary>
    /// <param name="itemInfo">아이템 정보.</param>
    private void ShowReadAllMessageResult(tellalix.protocol.game_item_info itemInfo)
    {
        // The granted items in itemInfo are not listed. The POPUP_READALL_MESSAGE id makes either
        // button on this popup clear messageInfoDic and request the box again.
        popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_MESSAGE_TITLE"),
                       Localization.Localize("MSG_ALL_RECEIVE"),
                       Localization.Localize("OK"),
                       ApplicationConfig.POPUP_READALL_MESSAGE);
    }

    /// <summary>
    /// Routes the single popup's OK button by popup id. POPUP_MSG_EMPTY ends the screen.
    /// POPUP_READALL_MESSAGE empties the local dictionary and refetches, so ShowMessageBox redraws
    /// from the server's list. POPUP_SINGLE drops the read message locally and redraws. Any other
    /// id only unlocks input.
    /// </summary>
    private void PushSinglePopupBtn(int popupType)
    {
        if (popupType == ApplicationConfig.POPUP_MSG_EMPTY)
        {
			mIsEnableKey = true;
            CloseMessageManager();
        }
        else if (popupType == ApplicationConfig.POPUP_READALL_MESSAGE)
        {
            messageDataManager.messageInfoDic.Clear();
           	messageDataManager.RequestMessageBox();
        }
        else if (popupType == ApplicationConfig.POPUP_SINGLE)
        {
            //remove message
            messageDataManager.RemoveMessage(mSelectMessageNo);
            ShowMessageBox();
        }
        else
        {
			mIsEnableKey = true;
		}
    }

    /// <summary>
    /// This uses the same routing for the close button and the back key, except that input is
    /// unlocked after every id, including after the empty-box close.
    /// </summary>
    private void PushClosePopupBtn(int popupType)
    {
        if (popupType == ApplicationConfig.POPUP_MSG_EMPTY)
        {
            //메시지 닫기
			CloseMessageManager();
        }
        else if (popupType == ApplicationConfig.POPUP_SINGLE)
        {
            //remove message
            messageDataManager.RemoveMessage(mSelectMessageNo);
            ShowMessageBox();
        }
        else if (popupType == ApplicationConfig.POPUP_READALL_MESSAGE)
        {
            messageDataManager.messageInfoDic.Clear();
            messageDataManager.RequestMessageBox();
        }
		
		mIsEnableKey = true;
    }

    #region about Clan
    IEnumerator LoadClanInfo(tellalix.protocol.clan_info clanInfo)
    {
    	GameObject pref = null;
		// The callback stores the loaded prefab; if loading yields null, no clan popup opens.
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(ApplicationConfig.UI_CLAN_BUNDLE, ApplicationConfig.UI_CLAN_INFO,	(GameObject result) => {pref = result;}));
		if(pref != null)
		{
			// The clan info popup becomes a sibling of this screen and is given this manager, the
			// clan data and the selected message number.
			GameObject goInstant = NGUITools.AddChild(transform.parent.gameObject, pref);
			goInstant.GetComponent<UIClanInfoPopup>().uiMessageManager = this;
			goInstant.GetComponent<UIClanInfoPopup>().clanInfo = clanInfo;
			goInstant.GetComponent<UIClanInfoPopup>().messageNo = mSelectMessageNo;
		}
    }

    public void OnClanInfoClose()
    {
        //remove message
        messageDataManager.RemoveMessage(mSelectMessageNo);
        ShowMessageBox();
		mIsEnableKey = true;
    }


    /// <summary>
    /// The reply's result and clanJoinRemainTime are not read; the message is removed and the list
    /// redrawn whatever the outcome.
    /// </summary>
    public void OnClanInviteReplyDenyComplete(int result, int clanJoinRemainTime)
    {
		//메시지를 제거한다.
		messageDataManager.RemoveMessage(mSelectMessageNo);
		ShowMessageBox();
		
		mIsEnableKey = true;
    }

    /// <summary>
    /// Raises the clan invite message event.
    /// </summary>
    /// <param name="result">Result.</param>
    /// <param name="clanInfo">Clan info. result가 0이 아닌 경우 null</param>
    public void OnClanInviteMessage(int result, tellalix.protocol.clan_info clanInfo)
    {
        // clanInfo is only used on success. A CCN_JOIN_FAIL popup uses the POPUP_SINGLE id, so its
        // OK button later removes the invite through PushSinglePopupBtn; other codes go to the
        // error popup.
        if (result == Common.ErrorCode.SUCCESS)
        {
            StartCoroutine(LoadClanInfo(clanInfo));
        }
		else if(result == Common.ErrorCode.CCN_JOIN_FAIL)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("CLAN_JOIN_FAIL_POPUP_TITLE"), 
							Localization.Localize("CLAN_INVITEMESSAGE_JOINFAIL_DESC4"),
							Localization.Localize("OK"),
							ApplicationConfig.POPUP_SINGLE);
		}
        else
        {
            ShowErrorResult(result);
        }
    }

    /// <summary>
    /// Left is the reject button set up in SelectMessage; other popup ids are ignored.
    /// </summary>
    public void PushChoosePopupLeftBtn(int popupType)
    {
        if (popupType == ApplicationConfig.POPUP_CLAN_INVITEMESSAGE)
        {
            // clan reject
            ClanManager.instance.RequestPlayerClanInviteReply(OnClanInviteReplyDenyComplete, mSelectMessageNo, 1);
        }

    }

    public void PushChoosePopupRightBtn(int popupType)
    {
        if (popupType == ApplicationConfig.POPUP_CLAN_INVITEMESSAGE)
        {
            ClanManager.instance.RequestPlayerClanInviteMessage(OnClanInviteMessage, mSelectMessageNo);
        }
    }
    #endregion
    #endregion
	
	#region about request
	public void MessageReadAll()
	{
		if(!mIsEnableKey)
			return;
		// Input stays locked until a handler for the read-all popup, or for an error popup,
		// unlocks it.
		mIsEnableKey = false;
		
        messageDataManager.RequestMessageReadAll();
	}
	
	#endregion

	#region common message
    public void ShowErrorResult(int resultCode) { ShowErrorResult(resultCode, null, null); }	// the data manager's ErrorResult handler

    /// <summary>
    /// A null title or message falls back to a localized default; with code 7, the message is the
    /// ERROR_CODE text formatted with 7. The POPUP_ERROR id also makes OpenSinglePopup play the
    /// error sound.
    /// </summary>
    public void ShowErrorResult(int resultCode, string popUpTitle = null, string popUpMessage = null)
    {
		
        string strPopUpTitle = string.Empty;
        string strPopUpMessage = string.Empty;

        if (popUpTitle != null)
        {
            strPopUpTitle = popUpTitle;
        }
        else
        {
            strPopUpTitle = Localization.Localize("ERROR_POPUP_TITLE");
        }
	
        if (popUpMessage != null)
        {
            strPopUpMessage = popUpMessage;
        }
        else
        {
            strPopUpMessage = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
        }
        popupUIManager.OpenSinglePopup(strPopUpTitle,
                   strPopUpMessage,
                   Localization.Localize("OK"),
                   ApplicationConfig.POPUP_ERROR);
    }
	#endregion
}
