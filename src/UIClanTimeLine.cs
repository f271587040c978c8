/*
 * Drives the clan timeline chat panel and receives the ITimeline callbacks relayed by
 * WRTCylarixHubListener. Start registers this panel and either opens a timeline session or
 * requests the list; each list reply is parsed in OnGetTimelineList and appended to
 * clanMgr.msgList, which lives in ClanManager and outlives this panel, with the oldest entries
 * dropped above MAX_CLAN_MSG_COUNT. Rows are children of trGrid named by createTime, the name
 * UIClanTimeLineTable sorts on and the trimming code looks up. OnChatOpen builds rows from the
 * whole list, new entries are added one at a time while the chat is open, and OnChatClose destroys
 * the rows. Sending wraps the input as JSON and blocks further sends until a success or failure
 * callback arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIClanTimeLine : MonoBehaviour, ITimeline {
	
	public GameObject			prefOtherMsg;
	public GameObject			prefMyMsg;
	
	public Transform			trGrid;
	
	public GameObject			goScroll;
	
	public GameObject			goChatBase;
	
	public Transform			trInput;
	
	/// <summary>
	/// Set only after SetTimelineMsg has built all rows, and cleared on close; it decides whether
	/// incoming messages create rows.
	/// </summary>
	bool						isChatOpen = false;
	
	Transform					trSendingMsg = null;
	
	/// <summary>
	/// Blocks a second send and gates OnSendTimelineMessage until the plugin answers.
	/// </summary>
	bool							isSending = false;
	ClanManager.TimeLineMsg			sendingMsg;
	
	/// <summary>
	/// Ensures the scroll clip region is scaled only once, since scaling it again would compound
	/// the factor.
	/// </summary>
	bool							clipInit = false;
	
	public GameObject		goPanelSending;
	public GameObject		goPanelInitializing;
	
	public	UIClanner		ownerClanner = null;
	
	ClanManager				clanMgr;
	
	PopupUIManager			popupUIManager;
	
	void Start () {
		clanMgr = ClanManager.instance;
		
		// The popup manager is found by scene object name; if that object is absent,
		// popupUIManager stays null and RemovePopupDelegate does nothing.
		GameObject objs = GameObject.Find("Panel-Popup");
		if (objs != null) 
		{
			UIPanel		panel = objs.GetComponent<UIPanel>();
			popupUIManager =panel.GetComponent<PopupUIManager>();
		}	
		
		WRTCylarixHubListener.instance.RegisterTimeline( this );
		
		// There are three states: with no session and none pending, it opens one and marks it
		// pending; with a ready session, it fetches the list; while a session is pending, it waits
		// for OnInitTimeline.
		if( false == clanMgr.timeLineInitialized && false == ClanManager.instance.timeLineInitializing )
		{
			CylarixHubPlugin.InitTimelineSession( clanMgr.mClanNo.ToString() );
			ClanManager.instance.timeLineInitializing = true;
		}
		else if( true == clanMgr.timeLineInitialized && false == ClanManager.instance.timeLineInitializing )
		{
			CylarixHubPlugin.GetTimelineList();
		}
	}
	
	/// <summary>
	/// Once the session is ready, the first list is requested.
	/// </summary>
	public void OnInitTimeline( string msg )
	{
		CylarixHubPlugin.GetTimelineList();
	}
	
	/// <summary>
	/// Must be called before this panel goes away, because Start registered it with the listener
	/// and the refresh may still be running.
	/// </summary>
	public void DestroyTimeLine()
	{
		CylarixHubPlugin.CloseRefreshTimeline();
		WRTCylarixHubListener.instance.UnregisterTimeline();
		RemovePopupDelegate();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void RemovePopupDelegate()
	{
		if (popupUIManager)
		{
			popupUIManager.pushSinglePopupBtn -= OnOkBtn;
			popupUIManager.pushPopupCloseBtn -= OnOkBtn;
		}
	}
	
	/// <summary>
	/// OnOkBtn is attached to both the OK and close buttons, so either one detaches both handlers
	/// again.
	/// </summary>
	public void ShowSendingError()
	{
		string popUptitle = Localization.Localize("CLAN_TIMELINE_FAIL");
		string popupMsg = Localization.Localize("CLAN_TIMELINE_POPUP_FAIL");
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		popupUIManager.pushPopupCloseBtn += OnOkBtn;
		popupUIManager.OpenSinglePopup(popUptitle, popupMsg, Localization.Localize("OK"), 0);
	}
	
	public void OnOkBtn(int popupType)
	{
		RemovePopupDelegate();
	}
	
	/// <summary>
	/// Empty input or a send already in flight is ignored; the text is wrapped as a type 0 object,
	/// so "hi" becomes {"type":0,"msg":"hi"}.
	/// </summary>
	public void OnInput()
	{
		if( true == isSending )
		{
			return;
		}
		
		string	strMessage = trInput.GetComponent<UIInput>().value;
		
		if( 0 == strMessage.Length )
		{
			return;
		}
		
		Dictionary<string, object>	array = new Dictionary<string,object>();
		array.Add( "type", 0 );
		array.Add( "msg", strMessage );
		
		strMessage = MiniJSON.Json.Serialize( array );
		
		CreateSendingMsg( strMessage );
		
		isSending = true;
		
		CylarixHubPlugin.SendTimelineMessage( strMessage );
	}
	
	public void CreateSendingMsg( string message )
	{
		// Starts from a fixed fallback when the list is empty; otherwise it uses the last
		// message's createTime plus 1000, so a last value of 5000 gives 6000.
		long	createTime = 1413423656000;
		
		if( 0 < clanMgr.msgList.Count )
		{
			createTime = clanMgr.msgList[(clanMgr.msgList.Count-1)].createTime + 1000;
		}
		
		string	nickName = DataManager.instance.playerNickName;
		string	userID = AuthConnector.playerID.ToString();
		
		sendingMsg = new ClanManager.TimeLineMsg( createTime, 0, message, nickName, userID, 0 );
		
		goPanelInitializing.SetActive( false );
		goPanelSending.SetActive( true );
	}
	
	/// <summary>
	/// Callbacks that arrive when no send is pending are ignored; on success the list is refetched
	/// so the sent message arrives as a normal entry, and only then is the input cleared.
	/// </summary>
	public void OnSendTimelineMessage( string msg )
	{
		if( true == isSending )
		{
            CylarixHubPlugin.GetTimelineList();
			
			trInput.GetComponent<UIInput>().value = string.Empty;
			
			isSending = false;
			
			goPanelSending.SetActive( false );
		}
	}
	
	/// <summary>
	/// On failure the input text is kept so the user can retry after closing the error popup.
	/// </summary>
	public void OnFailedToSendTimelineMessage( string msg )
	{
		isSending = false;
		
		goPanelSending.SetActive( false );
		
		ShowSendingError();
	}
	
	/// <summary>
	/// Does nothing unless a sending row is held; otherwise it restarts that row's spinner and
	/// resends its label text.
	/// </summary>
	public void OnResend()
	{
		if( null == trSendingMsg )
		{
			return;
		}
		
		trSendingMsg.Find("resend/Sprite").GetComponent<TweenRotation360>().enabled = true;
		
		string	strMsg = trSendingMsg.Find("msg").GetComponent<UILabel>().text;
		
		CylarixHubPlugin.SendTimelineMessage( strMsg );	
	}
	
	/// <summary>
	/// A null parse result leaves the current rows and list untouched.
	/// </summary>
	public void OnGetTimelineList( string msg )
	{
		goPanelInitializing.SetActive( false );
		
		List<object>	list = ClanManager.ParseTimeline( msg );
		
		if( null == list )
		{
			return;
		}
		
		StartCoroutine( AddNewMsgList( list ) );
	}
	
	/// <summary>
	/// msgCount is taken before any changes: when the grid was empty and the chat is open, rows are
	/// built in one pass by SetTimelineMsg at the end instead of one at a time. An entry is skipped
	/// when its message is not a string, is not a JSON object, lacks "type", cannot be turned into
	/// text, or has an empty user_id.
	/// </summary>
	IEnumerator AddNewMsgList( List<object> timelineList )
	{
		int	msgCount = trGrid.childCount;
		
		UIScrollView	scrollview = goScroll.GetComponent<UIScrollView>();
		
		foreach(Dictionary<string, object> lineObj in timelineList )
		{
			string		strMsg = lineObj["message"] as string;
			if( null == strMsg )
			{
				continue;
			}
			
			Dictionary<string, object>			msgObj = null;
			
			try
			{
				msgObj = MiniJSON.Json.Deserialize( strMsg ) as Dictionary<string, object>;
			}
			catch( Exception e )
			{
				continue;
			}
			
			if( null == msgObj )
			{
				continue;
			}
			
			if( false == msgObj.ContainsKey( "type" ) )
			{
				continue;
			}
			
			string		msg = string.Empty;
			if( false == ClanManager.CreateMsgFromObject( msgObj, out msg ) )
			{
				continue;
			}
			
			if( string.IsNullOrEmpty( lineObj["user_id"] as string ) )
			{
				continue;
			}
			
			// MiniJSON returns integer values as long, which is why this unboxing cast works; type
			// 0 takes the sender's nickname, type 1 a localized clan label, and any other type
			// leaves the nickname empty.
			long		type = (long)msgObj["type"];
			string		nickname = string.Empty;
			
			if( 0 == type )
			{
				nickname = lineObj["nick_name"] as string;
			}
			else if( 1 == type )
			{
				nickname = Localization.Localize("CLAN_TIMELINE_CLANMSG");
			}
			
			ClanManager.TimeLineMsg	timelineMsg = new ClanManager.TimeLineMsg( (long)lineObj["create_time"], (long)lineObj["id"], msg, nickname, lineObj["user_id"] as string, type );
			
			clanMgr.msgList.Add( timelineMsg );
			
			// Past the cap, the oldest entry at index 0 is removed and its row is found by its
			// createTime name and destroyed, followed by a relayout and one frame of waiting.
			if( ClanManager.MAX_CLAN_MSG_COUNT < clanMgr.msgList.Count )
			{
				ClanManager.TimeLineMsg		removeMsg = clanMgr.msgList[0];
				string	removeName = removeMsg.createTime.ToString();
				
				clanMgr.msgList.RemoveAt(0);
				
				Transform	trRemove = trGrid.Find( removeName );
				
				if( trRemove )
				{
					NGUITools.Destroy( trRemove.gameObject );
				}
				
				trGrid.GetComponent<UIClanTimeLineTable>().repositionNow = true;
				
				yield return new WaitForEndOfFrame();
			}
			
			// The frame waits give the table time to reposition and the scroll view time to update
			// its bounds; the scroll bar is moved only for the player's own messages, and only
			// when the content is taller than the view.
			if( 0 < msgCount && true == isChatOpen )
			{
				AddMessaegObj(timelineMsg);
				
				trGrid.GetComponent<UIClanTimeLineTable>().repositionNow = true;
				yield return new WaitForEndOfFrame();
				
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				
				if( System.Convert.ToInt64( timelineMsg.userId ) == AuthConnector.playerID && true == scrollview.shouldMoveVertically )
				{
					trGrid.GetComponent<UIClanTimeLineTable>().repositionNow = true;
					yield return new WaitForEndOfFrame();
					yield return new WaitForEndOfFrame();
					yield return new WaitForEndOfFrame();
					
					scrollview.verticalScrollBar.value = 0f;
				}
			}
		}
		
		if( 0 == msgCount && true == isChatOpen )
		{
			StartCoroutine(SetTimelineMsg());
		}
	}
	
	void SetMiniChatMsg()
	{
		
	}
	
	public void ChangeMiniChatSprite( bool newMsg )
	{
		if( true == newMsg && null != ownerClanner)
		{
			ownerClanner.OnNewTimeLineMessage();
		}
	}
	
	/// <summary>
	/// While the chat is closed, the owner is only flagged about the new message; the list is
	/// refetched either way.
	/// </summary>
	public void OnNewTimeline( string msg )
	{
		if( false == isChatOpen )
		{
			ChangeMiniChatSprite( true );
		}
		
		CylarixHubPlugin.GetTimelineList();
	}
	
	public void OnRefreshTimeline( string msg )
	{
		goPanelInitializing.SetActive( false );
		
		CylarixHubPlugin.GetTimelineList();
	}
	
	/// <summary>
	/// Rows are named by createTime so that the table can sort them and the trimming code can find
	/// them. userId must be a numeric string, because Convert.ToInt64 throws on anything else.
	/// </summary>
	float AddMessaegObj( ClanManager.TimeLineMsg msg )
	{
		GameObject goMsg;
		
		if( System.Convert.ToInt64( msg.userId ) == AuthConnector.playerID )
		{
			goMsg = NGUITools.AddChild( trGrid.gameObject, prefMyMsg );
		}
		else
		{
			goMsg = NGUITools.AddChild( trGrid.gameObject, prefOtherMsg );
		}
		
		goMsg.name = msg.createTime.ToString();
		
		UILabel	lbMsg =  goMsg.transform.Find("Bg/msg").GetComponent<UILabel>();
		lbMsg.text = msg.msg;
		
		UILabel		lbNickName =  goMsg.transform.Find("Bg/nickname").GetComponent<UILabel>();
		UILabel		lbTime = goMsg.transform.Find("ago").GetComponent<UILabel>();
		
		if( System.Convert.ToInt64( msg.userId ) == AuthConnector.playerID )
		{
			lbNickName.text = msg.nickname;
		}
		else if( 1 == msg.type )
		{
			lbNickName.text = msg.nickname;
		}
		else
		{
			lbNickName.text = msg.nickname;
		}
		
		lbTime.text = ClanManager.CreateTimeToString( msg.createTime );
		
		if( 1 == msg.type )
		{
			goMsg.transform.Find("Bg/Icon").GetComponent<UISprite>().spriteName = "cht_mark_1_clan";
		}
		
		
		// 박스 사이즈 변경
		float boxHeight  = lbMsg.drawingDimensions.w - lbMsg.drawingDimensions.y;
		
		// Grows the bubble by the label's drawn height beyond one line plus an arrow allowance;
		// for example, a drawn height of 60 with fontSize 20 gives 40 + 10 = 50 extra pixels.
		int addedHeight = (int)boxHeight - lbMsg.fontSize;
		int arrowHeight = 10;
		
		UISprite sprBox = goMsg.transform.Find("Bg").GetComponent<UISprite>();
		sprBox.height +=  addedHeight + arrowHeight;
		
		goMsg.SetActive( true );
		
		// The collider matches the row's widgets, and UIDragScrollView lets dragging a row scroll
		// the list; the returned height is the collider's.
		BoxCollider	box = NGUITools.AddWidgetCollider( goMsg );
		
		UIDragScrollView drag = NGUITools.AddMissingComponent<UIDragScrollView>( goMsg );
		
		return box.size.y;
	}
	
	/// <summary>
	/// Builds every row from the shared list, marks the chat open only afterward, shows the
	/// initializing panel while no session is ready, waits for layout before moving the scroll bar,
	/// and finally starts the periodic refresh.
	/// </summary>
	IEnumerator SetTimelineMsg()
	{
		Transform trPanel = transform.parent.Find( "Panel" );
		if( trPanel )
		{
			// The grid copies the sibling Panel's x and y scale so rows line up with the scaled
			// clip region.
			trGrid.localScale = new Vector3( trPanel.localScale.x, trPanel.localScale.y, 0  );
		}
		
		UIScrollView	scrollview = goScroll.GetComponent<UIScrollView>();
		
		foreach( ClanManager.TimeLineMsg msg  in clanMgr.msgList )
		{
			AddMessaegObj( msg );
		}
		
		isChatOpen = true;
		
		goChatBase.SetActive( true );
		
		if( false == clanMgr.timeLineInitialized )
		{
			goPanelInitializing.SetActive( true );
		}
		
		trGrid.gameObject.SetActive( true );
		
		// 강제 리포지션
		trGrid.GetComponent<UIClanTimeLineTable>().repositionNow = true;
		yield return new WaitForEndOfFrame();
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if( true == scrollview.shouldMoveVertically )
		{
			trGrid.GetComponent<UIClanTimeLineTable>().repositionNow = true;
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			
			scrollview.verticalScrollBar.value = 0f;
		}
		
		CylarixHubPlugin.OpenRefreshTimeline();
	}
	
	/// <summary>
	/// Needs ownerClanner to be set; the clip rectangle is scaled by its Panel's scale, so
	/// (0,0,400,600) at scale 0.5 becomes (0,0,200,300).
	/// </summary>
	public void OnChatOpen()
	{
		if( false == clipInit )
		{
			Transform	trPanel = ownerClanner.transform.Find( "Panel" );
			
			if( trPanel )
			{
				Vector4	original = goScroll.GetComponent<UIPanel>().baseClipRegion;
				
				goScroll.GetComponent<UIPanel>().baseClipRegion = new Vector4( original.x*trPanel.localScale.x, original.y*trPanel.localScale.y, original.z*trPanel.localScale.x, original.w*trPanel.localScale.y );
			}
			clipInit = true;
		}
		
		StartCoroutine(SetTimelineMsg());
	}
	
	/// <summary>
	/// isSending is left unchanged here, so a reply still pending completes normally; msgList is
	/// kept, which lets the next open rebuild the rows.
	/// </summary>
	public void OnChatClose()
	{
		if( true == isSending )
		{
			goPanelSending.SetActive( false );
		}
		
		goPanelInitializing.SetActive( false );
		
		isChatOpen = false;
				
		foreach( Transform child in trGrid )
		{
			Destroy( child.gameObject );
		}
		
		trGrid.gameObject.SetActive( false );
		
		goChatBase.SetActive( false );
		
		if( null != ownerClanner )
		{
			ownerClanner.OnTimeLineClose();
		}
		
		CylarixHubPlugin.CloseRefreshTimeline();
	}
	
}
