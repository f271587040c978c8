/*
 * Shows clan match details for one season, switching between the player's clan and the opposing
 * clan. After the atlas loads, Start2 takes the season and result from ClanManager according to
 * the screen it came from, then opens the own-clan tab. Each tab press clears the grid and sends
 * the match request again. A successful answer fills both clans' info and odds lists, and
 * SetMemberInfo draws the half chosen by viewMyClan. enableClick stays false from a tab press
 * until the rows are built or an error popup leads elsewhere.
 */
using UnityEngine;
using System;
using System.Collections;

using tellalix.protocol;	


public class UIClanDetail : MonoBehaviour {
	
	ClanManager clanMgr;
	Transform trGrid;
	
	public GameObject goScroll;
	public GameObject prefMemberItem;
	public Transform trClanInfo;
	
	public Transform trTab;
	public Transform trPanel;
	public Transform trPanelTop;
	public Transform trPanelBack;
	
	public Transform trPanelDummy;
	
	bool viewMyClan;
	bool enableClick;

	/// <summary>
	/// These are sent with the request; clanMatchResult is then overwritten from a successful
	/// answer.
	/// </summary>
	public int clanMatchSeason;
	/// <summary>
	/// Names the panel that OnBack returns to, and also decides which ClanManager fields set the
	/// season in Start2.
	/// </summary>
	public string backAssetName;
	public int clanMatchResult;
	
	private PopupUIManager 	popupUIManager;
	
	public UIAtlas atlasClan;
	
	/// <summary>
	/// These are filled only by a successful answer. SetMemberInfo reads the own or enemy pair
	/// according to viewMyClan.
	/// </summary>
	public clan_simple_info mMyDetailClanInfo = null;
	public clan_simple_info mEnemyDetailClanInfo = null;
	public clan_match_odds_list_info mMyOddsList = null;
	public clan_match_odds_list_info mEnemyOddsList = null;
	
	/// <summary>
	/// Ensures the clip-region rescale in SetMemberInfo runs only once per screen instance, so the
	/// scale isn't applied again on each tab switch.
	/// </summary>
	bool initScrollRegion;
	
	/// <summary>
	/// Sends the player's money info, the current season, the match result and a fixed sort value
	/// of 1. On success it keeps the returned match result and copies both clans' info and odds
	/// lists. OnComplete receives the result code either way, so failures still reach OnClanDetail.
	/// </summary>
	public void RequestPlayerClanMatchReq(Action<int> OnComplete)
	{					
		NetSender<gc_ls_player_clan_match_req, gc_ls_player_clan_match_ans> sender = new NetSender<gc_ls_player_clan_match_req, gc_ls_player_clan_match_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)enum_prop.CLAN_SEASON_NO, clanMatchSeason);
		sender.GetReq().GetRequestInfo().SetPropTable((short)enum_prop.CLAN_MATCH_RESULT, clanMatchResult);
		sender.GetReq().GetRequestInfo().SetPropTable((short)enum_prop.USER_LIST_SORT, 1);
			
		sender.Send((ans)=>{
			int result = ans.GetResult();
			
			if(result == Common.ErrorCode.SUCCESS)
			{	
				clanMatchResult = ans.GetAnswerInfo().GetPropTable((short)enum_prop.CLAN_MATCH_RESULT);
				mMyDetailClanInfo = new tellalix.protocol.clan_simple_info(ans.GetClan1Info());
				mEnemyDetailClanInfo = new tellalix.protocol.clan_simple_info(ans.GetClan2Info());
				mMyOddsList = new tellalix.protocol.clan_match_odds_list_info(ans.GetOdds1List());
				mEnemyOddsList = new tellalix.protocol.clan_match_odds_list_info(ans.GetOdds2List());
			}
			else
			{				
			}
			
			OnComplete(result);
		});
	}
	
	void Start () {
		StartCoroutine(UIClanAtlasLoader.instance.LoadAtlas(Start2, atlasClan ));

	}
	
	void Start2 () {
		
		clanMgr 		= ClanManager.instance;
		
		backAssetName 	= clanMgr.mBackAssetName;
		// ClanLastResult uses the latest finished match's season and result, and ClanRace uses the
		// current ones. Any other name leaves the serialized values as they are.
		if( backAssetName.Equals("ClanLastResult") )
		{
			clanMatchSeason = clanMgr.mLastestMatchResultInfo.GetPropTable((short)enum_prop.CLAN_SEASON_NO);
			clanMatchResult = clanMgr.mClanLastestMatchResult;
		}
		else if( backAssetName.Equals("ClanRace") )
		{
			clanMatchSeason = clanMgr.mClanMatchSeason;
			clanMatchResult = clanMgr.mClanMatchResult;
		}
		
		UIPanel popupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		popupUIManager 	= popupPanel.GetComponent<PopupUIManager>();
		trGrid = goScroll.transform.Find("UIGrid");
		enableClick = true;
		
		// The screen opens on the own-clan tab; this works because enableClick was set true just
		// above.
		OnMyClanTab();
		
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}
	void BackEvent () {
		OnBack();
	}
	
	public void OnMyClanTab() {
		if( enableClick == false ) {
			return;
		}
		enableClick = false;
		
		trTab.Find("Sprite").GetComponent<UISprite>().spriteName = "cn_battle_blue";
		viewMyClan = true;
		
		StartCoroutine(RequestPlayerClanMatchReq());
	}
	
	/// <summary>
	/// Shows the loading indicator, empties the grid and hides the panel before sending, so rows
	/// from the other tab don't stay visible while the answer is pending.
	/// </summary>
	public IEnumerator RequestPlayerClanMatchReq() {
		LoadMenuManager.instance.ShowLoadingProgress();
		
		clanMgr.RemoveChildren(trGrid);
		trPanel.gameObject.SetActive(false);

		RequestPlayerClanMatchReq(OnClanDetail);
		
		yield break;
	}
	
	public void OnEnemyClanTab() {
		if( enableClick == false ) {
			return;
		}
		enableClick = false;
		
		trTab.Find("Sprite").GetComponent<UISprite>().spriteName = "cn_battle_red";
		viewMyClan = false;
		
		StartCoroutine(RequestPlayerClanMatchReq());
	}
	
	void Update () {
	}	
	
	/// <summary>
	/// Detaches the back key and popup handlers and re-enables touch right before LoadUI replaces
	/// this screen.
	/// </summary>
	IEnumerator LoadPanel(string bundleName, string assetName)
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		RemovePopupDelegate();
		
		MainMenuManager.EnableTouch(true);
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasClan
		,null,true, null));
	}
	
	IEnumerator ChangeBackButton()
	{
		// Touch stays off from the back press until LoadPanel turns it on again.
		MainMenuManager.EnableTouch(false);
		
		yield return StartCoroutine(LoadPanel( "UIClan", backAssetName ));
	}
	
	public void OnBack() {
		if( enableClick == false ) {
			return;
		}
		enableClick = false;
		
		StartCoroutine( ChangeBackButton() );
	
	}
	
	/// <summary>
	/// Builds the rows for the selected clan. It waits a frame, hides the scroll view and rescales
	/// the clip region once. Then it adds one row per odds entry, loading each car and flag texture
	/// in turn, and fills the clan header. Finally it shows the scroll view, repositions the grid
	/// over several frames and re-enables clicks.
	/// </summary>
	private IEnumerator SetMemberInfo()
	{				
		yield return new WaitForEndOfFrame();
		
		goScroll.SetActive(false);
		
		//스크롤뷰 버그 재조정 - 튜토리얼 화면 비율 변동 때문
		if( initScrollRegion == false ) {		
			Vector4 clipRegionPrev = goScroll.GetComponent<UIPanel>().baseClipRegion;		
			// Example: a 600x400 clip region with dummy scale 0.8, 0.9 becomes 480x360 centred at
			// the origin, and the grid takes the same x/y scale.
			goScroll.GetComponent<UIPanel>().baseClipRegion = new Vector4(0,0,clipRegionPrev.z * trPanelDummy.localScale.x,clipRegionPrev.w * trPanelDummy.localScale.y);
			trGrid.localScale = new Vector3(trPanelDummy.localScale.x,trPanelDummy.localScale.y,0);
			initScrollRegion = true;
		}
		
		clan_simple_info clanSimpleInfo;
		clan_match_odds_list_info oddsList; 
				
		if(viewMyClan)
		{
			clanSimpleInfo = mMyDetailClanInfo;
			oddsList = mMyOddsList;
		}
		else
		{
			clanSimpleInfo = mEnemyDetailClanInfo;
			oddsList = mEnemyOddsList;
		}
		
		// The label shows -1 as the limit when the answer has no total.
		int clanMemberLimit = -1;
		if(!clanSimpleInfo.GetPropTable((short)enum_prop.CLAN_TOTAL_MEMBER, out clanMemberLimit)){clanMemberLimit = -1;}
		
		// The member count is shown only when the viewed season is not older than ClanManager's
		// current season.
		if(clanMatchSeason < clanMgr.mClanMatchSeason) trPanel.Find("Member").gameObject.SetActive(false);
		else trPanel.Find("Member/Value").GetComponent<UILabel>().text = clanSimpleInfo.GetPropTable((short)enum_prop.CLAN_MEMBER_CNT) + "/" + clanMemberLimit;
		
		int totalClanPoint = 0;
		int regex = 0;
		
		clan_match_odds_info[] odds = oddsList.GetInfoList();
		for(int i = 0; i < odds.Length; i++){
			clan_match_odds_info oddInfo = odds[i];
			int car_no = oddInfo.GetPropTable((short)enum_prop.GUILD_OKDOL_DUEL_CAR);
			int car_lv = oddInfo.GetPropTable((short)enum_prop.USER_CAR_LEVEL);
			int win_count = oddInfo.GetPropTable((short)enum_prop.USER_WIN_TOTAL);
			int lose_count = oddInfo.GetPropTable((short)enum_prop.USER_RECORD_LOSE);
			int point_count = oddInfo.GetPropTable((short)enum_prop.POINT_TOTAL);
			int revenge_point_count = oddInfo.GetPropTable((short)enum_prop.POINT_REVENGE);
			int my_rank = oddInfo.GetPropTable((short)enum_prop.USER_RANK);
			int last_login_elapse = oddInfo.GetPropTable((short)enum_prop.USER_LOGIN_ELAPSE_TIME);
			long playerNo = oddInfo.GetPlayerNo();
			string userName = oddInfo.GetTextTable((short)enum_prop.USER_NICKNAME);
			string flagName = oddInfo.GetTextTable((short)enum_prop.CLAN_FLAG);

			// The header's clan point total adds every member's normal and revenge points.
			totalClanPoint += point_count;
			totalClanPoint += revenge_point_count;
			
			GameObject member = NGUITools.AddChild(trGrid.gameObject, prefMemberItem);
			// Rows are named 0, 1, 2, … in answer order.
			member.name = regex.ToString();
			regex++;
			
			Transform memberBase = member.transform;
			
			// Car numbers are grouped by thousands: car_no 3012 gives grade 3 and the sprite
			// cup_list_car_c2.
			int carGrade = car_no / 1000;
			memberBase.Find("Car/Grade").GetComponent<UISprite>().spriteName = "cup_list_car_c"+(carGrade-1).ToString();
			// The local player's row gets white name and rank text; every other row shows the Dim
			// overlay.
			if(playerNo == AuthConnector.playerID)
			{
				memberBase.Find("Left/Name").GetComponent<UILabel>().color = Color.white;
				memberBase.Find("Left/RankSprite/Rank").GetComponent<UILabel>().color = Color.white;
			}
			else
			{
				memberBase.Find("Dim").gameObject.SetActive(true);
			}
			memberBase.Find("Left/RankSprite/Rank").GetComponent<UILabel>().text = my_rank.ToString();
			memberBase.Find("Car/Lv").GetComponent<UILabel>().text = car_lv.ToString();
			
			memberBase.Find("Left/AuthSprite").GetComponent<UISprite>().spriteName = clanMgr.GetClanAuthoritySpriteName(last_login_elapse);		
			memberBase.Find("Left/AuthSprite/Authority").GetComponent<UILabel>().text = clanMgr.GetClanAuthorityString(last_login_elapse);
			memberBase.Find("Left/Name").GetComponent<UILabel>().text = userName;
			
			// NGUI colour markup puts the counts in [ffbc00] and the localized win and loss words
			// in white.
			memberBase.Find("Left/Record").GetComponent<UILabel>().text = "[ffbc00]"+win_count+"[-][ffffff]" + Localization.Localize("CLAN_WIN")+"[-] [ffbc00]"+lose_count+"[-][ffffff]" + Localization.Localize("CLAN_LOST")+"[-]";
			memberBase.Find("Result/Point").GetComponent<UILabel>().text = point_count.ToString();
			memberBase.Find("Result/RevengePoint").GetComponent<UILabel>().text = "+"+revenge_point_count.ToString();
			
			UITexture texClanFlag = memberBase.Find("Left/Flag").GetComponent<UITexture>();
			UITexture texCarIcon = memberBase.Find("Car/CarIcon").GetComponent<UITexture>();
			
			UserDetailInfoScrollItemTrigger userInfoItemTrigger = memberBase.GetComponent<UserDetailInfoScrollItemTrigger>();
			userInfoItemTrigger.playerNo = playerNo;
			
			//Car 이미지//////
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_"+car_no, delegate ( Texture2D texture )
			{	
				// Each row waits for both textures before the next row is built. Unity's null
				// check also fails for a destroyed component, so an icon removed during loading is
				// skipped.
				if(texCarIcon != null){
				texCarIcon.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carLv = (short)car_lv;
				texCarIcon.gameObject.GetComponent<CarDetailInfoScrollItemTrigger>().carNo = (short)car_no;
				// Each icon gets its own material, and the car trigger receives the car's level
				// and number as shorts.
				texCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));		
				texCarIcon.mainTexture = texture;
				texCarIcon.gameObject.SetActive(true);}
			}
			));
			//국기 이미지//////
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", flagName, delegate ( Texture2D texture )
			{				
				texClanFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));		
				texClanFlag.mainTexture = texture;
				texClanFlag.gameObject.SetActive(true);
			}
			));
		}
		
		string welcomeText = null;
		// A welcome text entry marks a clan whose details exist. Without one, the header is
		// blanked and UnknownClan shows the CLAN_PASTCLANBATTLE_UNEARNEDWIN1 text when
		// clanMatchResult is 1, or the CLAN_PASTCLANBATTLE_BREAKCLAN1 text otherwise.
		if( clanSimpleInfo.GetTextTable((short)enum_prop.CLAN_WELCOME, out welcomeText ))
		{
			trClanInfo.Find("Name").GetComponent<UILabel>().text = clanSimpleInfo.GetTextTable((short)enum_prop.CLAN_WELCOME);
			trClanInfo.Find("Point/Value").GetComponent<UILabel>().text = totalClanPoint.ToString();
			// The grade is displayed one-based: a stored grade of 0 shows as 1.
			trClanInfo.Find("Grade/Value").GetComponent<UILabel>().text = (1 + clanSimpleInfo.GetPropTable((short)enum_prop.CLAN_GRADE)).ToString();
			trClanInfo.Find("Grade").gameObject.SetActive(true);

			trPanel.Find("UnknownClan").gameObject.SetActive(false);
		}
		else {
			trClanInfo.Find("Name").GetComponent<UILabel>().text = string.Empty;
			trClanInfo.Find("Point/Value").GetComponent<UILabel>().text = "-";
			trClanInfo.Find("Grade").gameObject.SetActive(false);
			
			string emptyMessage = string.Empty;
			if(clanMatchResult == 1) {
				emptyMessage = Localization.Localize("CLAN_PASTCLANBATTLE_UNEARNEDWIN1");
			} else {
				emptyMessage = Localization.Localize("CLAN_PASTCLANBATTLE_BREAKCLAN1");
			}
			
			trPanel.Find("UnknownClan").GetComponent<UILabel>().text = emptyMessage;
			trPanel.Find("UnknownClan").gameObject.SetActive(true);
		}
		
		yield return new WaitForEndOfFrame();
		goScroll.SetActive(true);
		
		yield return new WaitForEndOfFrame();
		// This is set after the scroll view has been active for a frame, so the grid lays out
		// against the restored view.
		trGrid.GetComponent<UIClanRankingGrid>().repositionNow = true;		
		yield return new WaitForEndOfFrame();//네비게이션 레이아웃 조정 딜레이
		yield return new WaitForEndOfFrame();//네비게이션 레이아웃 조정 딜레이
		yield return new WaitForEndOfFrame();//네비게이션 레이아웃 조정 딜레이
		
		// Clicks and the panel come back only after layout is done, so tabs can't be pressed while
		// rows are still being built.
		enableClick = true;
		trPanel.gameObject.SetActive(true);
		
		LoadMenuManager.instance.DestroyBeforeMenu( atlasClan.name  );
	}

	void RemovePopupDelegate()
	{
		popupUIManager.pushSinglePopupBtn -= OnOkBtn;
		popupUIManager.pushPopupCloseBtn -= OnOkBtn;
	}
	
	public void OnClanDetail(int result)
	{
		// The top and back panels appear whatever the result, so the back button stays reachable
		// after a failure.
		trPanelTop.gameObject.SetActive(true);
		trPanelBack.gameObject.SetActive(true);
		
		if( result == Common.ErrorCode.SUCCESS ){
			StartCoroutine(SetMemberInfo());
		} else {
			ShowErrorResult(result);
			LoadMenuManager.instance.DestroyBeforeMenu( atlasClan.name  );
		}
	}

	/// <summary>
	/// SOLO_PLAYING_STATE and WRONG_CLAN_SEASON get their own text and a popup type that OnOkBtn
	/// turns into navigation to Main or Clanner. Other codes get the generic message with type 0,
	/// which makes OnOkBtn retry the request.
	/// </summary>
	public void ShowErrorResult(int resultCode) {
		string title = Localization.Localize("ERROR_POPUP_TITLE");
		string desc = string.Empty;
		int backMode = 0;
		//구체적인 에러코드
		if( resultCode == Common.ErrorCode.SOLO_PLAYING_STATE )
		{
			desc = Localization.Localize("CLAN_BAN_POPUP_DESC");
			backMode = (int)PopupMessage.PopupType.DIALOG_MAIN;

		}
		else if( resultCode == Common.ErrorCode.WRONG_CLAN_SEASON )
		{
			desc = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
			backMode = (int)PopupMessage.PopupType.DIALOG_CLANNER;
		}
		else
			desc = string.Format(Localization.Localize("ERROR_CODE"), resultCode);
		
		// Handlers are removed before they are added, so repeated errors never leave duplicate
		// subscriptions.
		RemovePopupDelegate();
		popupUIManager.pushSinglePopupBtn += OnOkBtn;
		popupUIManager.pushPopupCloseBtn += OnOkBtn;
		popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), backMode);
	}

	public void OnOkBtn (int popupType)
	{
		// The Main and Clanner types leave this screen through LoadPanel. Any other type resends
		// the match request, and enableClick stays false until the rows are rebuilt.
		if(popupType == (int)PopupMessage.PopupType.DIALOG_MAIN){
			StartCoroutine(LoadPanel( "UIMain","Main" ));
		} else if(popupType == (int)PopupMessage.PopupType.DIALOG_CLANNER){
			StartCoroutine(LoadPanel( "UIClan","Clanner" ));
		}else
		{
			StartCoroutine(RequestPlayerClanMatchReq());
		}
	}
}
