/*
 * Drives the clan creation screen. Setup waits for the clan atlas texture, then Start2 sets up
 * input filters, coin labels and back-key handling. The create button checks the name and coin
 * balance locally, clamps the rank limit to 7–99 and sends the request through ClanManager.
 * OnClanMake then loads the Clanner panel or shows an error popup. The enableClick flag blocks
 * repeat presses while a request, popup or panel change is pending; OnOkBtn and OnClanMake clear
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIClanCreate : MonoBehaviour {
	
	public UILabel labelClanName ;
	public UILabel labelClanRank;
	public UILabel labelCoin;
	public UILabel labelClanMakeCostCoin;
	public UIToggle togglePublic;
	public UIToggle togglePrivate;
	public UIToggle toggleAttendance;
	public UIToggle toggleAbsence;
	public GameObject goPanel;
	public Transform trPanelBack;
	public UIInput  inputRank ;
	public UIInput  inputName;
	
	ClanManager 		clanMgr;
	PopupUIManager 		popupUIManager;
	
	public UIAtlas atlasClan;
	bool enableClick;
	
	string initClanName;
	/// <summary>
	/// Input filter for the name field: letters, digits and whitespace pass through, and any other
	/// character is rejected by returning '\0'.
	/// </summary>
	public char NameValidate(string text, int charIndex, char ch)
	{
		if( char.IsLetterOrDigit(ch) || char.IsWhiteSpace(ch) ){
			return ch;
		}
		return '\0';
	}
	
	/// <summary>
	/// When the field is empty and the first character typed is '0', it becomes '7', so the limit
	/// can't start with zero. After that, only the digits 0–9 are accepted.
	/// </summary>
	public char RankValidate(string text, int charIndex, char ch)
	{
		if(text == string.Empty){
			if(charIndex == 0 && ch == '0'){
				return '7';
			}
			
		}
		
		if( ch >= '0' && ch <= '9')
			return ch;
		
		return '\0';
	}
	
	void Start () {
		
		// Start2 runs as the completion callback, so none of the setup below happens before the
		// atlas texture is in place.
		StartCoroutine(UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan ));
		
	}
	
	void Start2() {
		initClanName = Localization.Localize( "LABEL_CLANNAME_GUIDE");
		
		inputRank.onValidate = RankValidate;
		inputName.onValidate = NameValidate;
		
		// Two digits are enough for the 7–99 range that is enforced on submit.
		inputRank.characterLimit = 2;
		inputRank.defaultText = "7";
		
		inputName.defaultText = initClanName;
		// The name's 9-character maximum is checked in OnClanCreateBtn rather than by the input
		// field.
		inputName.characterLimit = 0;

		goPanel.SetActive(true);
		trPanelBack.gameObject.SetActive(true);
		
		clanMgr 		= ClanManager.instance;

		UIPanel popupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager 	= popupPanel.GetComponent<PopupUIManager>();
		
		labelCoin.text = string.Format("{0:n0}",DataManager.instance.playerCoin);
		labelClanMakeCostCoin.text = string.Format("{0:n0}",DataManager.instance.clanMakeCostcoin);
	
		enableClick = true;
		LoadMenuManager.instance.DestroyBeforeMenu( atlasClan.name  );
		
		// This subscription is removed in LoadPanel before this screen is replaced.
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}
	
	void BackEvent () {
		OnBack();
	}
	
	void Update () {
	}	
	
	IEnumerator ChangeBackButton()
	{
		yield return StartCoroutine(LoadPanel( "UIClan","NonClanner" ));
	}
	
	public void OnBack() {
		if( enableClick == false )
		{
			return;
		}
		enableClick = false;
		StartCoroutine( ChangeBackButton() );
	
	}
	
	/// <summary>
	/// Popup and back-key handlers are detached before LoadUI swaps panels, so the outgoing screen
	/// no longer reacts to those events.
	/// </summary>
	IEnumerator LoadPanel(string bundleName, string assetName)
	{
		RemovePopupDelegate();
		
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasClan
		,null,true, null));
	}
	
	public void OnClanNameSubmit () {
	}
	
	/// <summary>
	/// Clamps the typed rank to 7..99, and unparsable text becomes "7". Example: "5" becomes "7",
	/// "42" stays as it is, and "150" becomes "99".
	/// </summary>
	public void OnClanLimitLevelSubmit () {
	    short limitLevel = 0;
		if( short.TryParse(labelClanRank.text, out limitLevel)  == false )
		{
			 labelClanRank.text =  "7";
		}
		else
		{
			if(limitLevel < 7) labelClanRank.text = "7";
			else if(limitLevel > 99)labelClanRank.text = "99";
		}
		
		
	}
	
	
	
	IEnumerator ChangeCreateButton()
	{
		// The name is sent upper-cased, and the welcome text is always empty when a clan is
		// created.
		string clanName = labelClanName.text.ToUpper();
		string clanWelcome = string.Empty;
		int costCoin = DataManager.instance.clanMakeCostcoin;
		short clanPublic = (short)(togglePublic.value ? 1 : 0);
		short clanAgresive = (short)(toggleAttendance.value? 1:0);

	    // This is the same clamp as in OnClanLimitLevelSubmit, but it also corrects the value that
	    // is sent, so the request always carries 7..99.
	    short limitLevel = 0;
		if( short.TryParse(labelClanRank.text, out limitLevel)  == false )
		{
			labelClanRank.text =  "7";
			limitLevel = 7;
		}
		else
		{
			if(limitLevel < 7) 
			{
				labelClanRank.text = "7";
				limitLevel = 7;
			}
			else if(limitLevel > 99)
			{
				labelClanRank.text = "99";
				limitLevel = 99;
			}
		}

		// enableClick stays false until OnClanMake receives the server's result code.
		clanMgr.RequestPlayerMakeClan(OnClanMake , clanName, clanWelcome, costCoin, clanPublic, clanAgresive, limitLevel);
		
		yield break;
	}
		
	/// <summary>
	/// Checks run in order: placeholder, empty or whitespace name; then a name longer than 9
	/// characters; then too few coins. Each failure opens a popup whose OK re-enables clicks.
	/// </summary>
	public void OnClanCreateBtn() {
		if(enableClick == false)
			return;
		enableClick = false;
		
		char[] name = labelClanName.text.ToCharArray();
		bool spaceCheck = false;
		foreach(char checkWhiteSpace in name)
		{
			if(char.IsWhiteSpace(checkWhiteSpace))
			{
				 spaceCheck = true;
			}
		}
		
		// Comparing against initClanName catches a field still showing the localized guide text.
		// Any whitespace anywhere in the name also fails this check.
		if(labelClanName.text == initClanName || labelClanName.text == string.Empty ||  spaceCheck)
		{
			ShowErrorResult(0, false, Localization.Localize("CLAN_CLANMAKING_FAIL_DESC2"));
			return;
		}
		
		if(labelClanName.text.Length > 9)
		{
			ShowErrorResult(0, false, Localization.Localize("CLAN_CLANMAKING_FAIL_DESC4"));
			return;
		}
		
 		// Example: with a cost of 500 and 300 coins, the popup shows the cost 500 through the
 		// localized format string.
 		if(DataManager.instance.clanMakeCostcoin > DataManager.instance.playerCoin)
		{ 
			ShowErrorResult(0, false, string.Format(Localization.Localize("CLAN_CLANMAKING_FAIL_DESC3"), DataManager.instance.clanMakeCostcoin));
			return;
		}
		
		StartCoroutine(ChangeCreateButton());

	}
	
	void RemovePopupDelegate()
	{
		// Removing a handler that was never added does nothing for a C# event, so LoadPanel can
		// call this even when no popup was opened.
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
		popupUIManager.pushPopupCloseBtn -= OnOkBtn;
	}
	
	/// <summary>
	/// The given message is used when present; otherwise resultCode is formatted into the generic
	/// error text. Both the OK and close buttons are routed to OnOkBtn, and isBack picks the popup
	/// type.
	/// </summary>
	public void ShowErrorResult(int resultCode, bool isBack, string message = null)
	{
		string title = Localization.Localize("ERROR_POPUP_TITLE");
		string desc;
		if (message != null)
			desc = message;
		else
			desc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);

		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		popupUIManager.pushPopupCloseBtn += OnOkBtn;
		if(isBack)		
			popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), (int)PopupMessage.PopupType.POPUP_BACK);
		else
			popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), (int)PopupMessage.PopupType.DEFAULT);
	}
	
	public void OnOkBtn (int popupType)
	{
		// The handlers unhook themselves, so later popups don't stack duplicate subscriptions.
		RemovePopupDelegate();
		enableClick = true;
	}

	
	public void OnClanMake ( int result)
	{
		// On success the clan rank data is reset and the Clanner panel is loaded. Codes without
		// their own text, such as COIN_SHORT, leave msg null and fall back to the generic
		// error-code message.
		if (result == Common.ErrorCode.SUCCESS) {
			
			RankData.instance.ResetClanData();
			
			StartCoroutine(LoadPanel( "UIClan","Clanner" ));
			
		} else {
			string msg = null;
			switch (result){
				case Common.ErrorCode.NICKNAME_ALREADY_USED:
					msg = Localization.Localize("CLAN_CLANMAKING_FAIL_DESC1");
				break;
				
				case Common.ErrorCode.COIN_SHORT:
					break;
				
				case Common.ErrorCode.NICKNAME_FILTER_ERROR:
					msg = Localization.Localize("CLAN_INVITEMESSAGE_JOINFAIL_DESC5");
					break;
			}
			ShowErrorResult(result, false, msg);
		}
		
		// Clicks are re-enabled in both branches, before the popup is dismissed.
		enableClick = true;
	}
}
