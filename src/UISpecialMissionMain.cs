/*
 * Runs the special mission menu. Start loads the mission atlas texture, then InitInstance looks up
 * the popup, player and shop managers and shows the trophy count. It attaches the button messages,
 * subscribes to back key, popup and shop events, starts the reset countdown and asks the scroll
 * list to build. OnListReady then frees the previous menu and enables input. Click handlers take
 * enableClick, play a short pressed effect, and open the shop or load another menu. Popup and shop
 * callbacks give the flag back, and LoadUI removes every subscription made by AddPopupDelegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
using tellalix.protocol;

public class UISpecialMissionMain : MonoBehaviour {

	
	/// <summary>
	/// Static, so once found it is reused by later instances of this menu; popupUIManager is looked
	/// up per instance.
	/// </summary>
	private static PlayerDataManager playerMgrInstance = null;
	private PopupUIManager popupUIManager;

	private static ShopUIManager shopUIManager;
	
	public GameObject m_goHelp;

	// 상단 : 트로피, 돌아가기 버튼
	public GameObject m_goTrophyButton;
	public UISprite m_spTrophyButton_Pressed;
	public UILabel m_lbTrophyCnt;

	public GameObject m_goTopBackButtonMain;
	public UISprite m_spTopBackButtonMain_Pressed;


	// 스페셜미션 생성될 스크롤 뷰
	public GameObject m_goMissionScrollView;
	public SendClockManager m_scmSandClock;
	public UILabel m_lbTrophyRemainHour;
	public UILabel m_lbTrophyRemainMin;

	public UIAtlas missionAtlas;

	/// <summary>
	/// Stays false from InitInstance until OnListReady, so clicks during list building are ignored.
	/// </summary>
	private bool enableClick;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(LoadAtlas());
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnBackKey()
    {
        if (!enableClick)
            return;

        enableClick = false;

        StartCoroutine(LoadUI("UIMission","Mission"));
    }

	private void InitInstance()
	{
		enableClick = false;

		StageManager.instance.isSpecialMission = true;

		if(popupUIManager == null)
        {
            UIPanel panelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
            
            popupUIManager = panelPopup.GetComponent<PopupUIManager>();
        }

        if(playerMgrInstance == null)
		{
			playerMgrInstance = DataManager.instance.playerManager;
		}

		UIPanel panelShop = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();
        if(shopUIManager == null) {
            shopUIManager = panelShop.GetComponent<ShopUIManager>();
        }

		// playerMgrInstance must already be set here, because InitPlayerValue reads the star count
		// from it.
		InitPlayerValue();
		InitButtons();

		AddPopupDelegate();

		SetTrophyResetClock();

		transform.Find("Panel_top").gameObject.SetActive(true);

		UISpecialMissionScrollList missionList = m_goMissionScrollView.transform.Find("Grid").GetComponent<UISpecialMissionScrollList>();
		// StartCoroutine runs the list coroutine up to its first yield at once, so with an empty
		// mission table onListReady fires during this call. That is why the subscription must come
		// first.
		missionList.onListReady += new UISpecialMissionScrollList.OnListReady(OnListReady);
		missionList.ShowSpecialMissionList();
	}

	void OnListReady()
	{
		LoadMenuManager.instance.DestroyBeforeMenu(missionAtlas.name);
	
		PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_SPECIAL_MISSION_ENTER);

		enableClick = true;
	}

	void SetTrophyResetClock()
	{
		long curTime = Common.Util.GetCurTime();
		int remainHour = 0;
		int remainMin = 0;
		// Returns the seconds left until the next day and outputs hours and minutes, e.g. 2 h 5
		// min gives "2h" and "5m". The labels are set only here.
		int remainSec = Common.Util.RemainTimeToNextDay(curTime, out remainHour, out remainMin);
		
		m_lbTrophyRemainHour.text = remainHour.ToString() + "h";
		m_lbTrophyRemainMin.text = remainMin.ToString() + "m";

		StartCoroutine(m_scmSandClock.StartSendClockAnimation(remainSec));
	}

	void InitButtons()
	{
		// UIButtonMessage calls these methods by name string, so renaming them breaks the buttons.
		// A new component is added on each InitInstance.
		UIButtonMessage b = m_goTopBackButtonMain.AddComponent<UIButtonMessage>();
		b.target = gameObject;
		b.functionName = "OnMainBackButtonClicked";

		UIButtonMessage t = m_goTrophyButton.AddComponent<UIButtonMessage>();
		t.target = gameObject;
		t.functionName = "OnTrophyButtonClicked";
	}

	IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtlasTexture(missionAtlas,"MissionAtlas"));

		InitInstance();
		
		yield return null;
	}

	IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture",fileName,
		                                                                     (Texture2D texture) =>
		                                                                     {
			atlas.spriteMaterial.mainTexture = texture;
		}));

		yield return null;
	}

	void InitPlayerValue()
    {
		// "{0:n0}" adds group separators, e.g. 12345 shows as 12,345 with a comma-grouping
		// culture.
		m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
    }

	void RefreshPlayerInfo()
	{
		m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
	}

    void AddPopupDelegate() {
        BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;

        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        popupUIManager.pushChoosePopupLeftBtn += OnLeftBtn;
        popupUIManager.pushChoosePopupRightBtn += OnRightBtn;
        popupUIManager.pushPopupCloseBtn += OnCloseBtn;

        shopUIManager.shopBuyItemResult += OnShopResult;
        shopUIManager.shopCloseButtnClicked += ShopCloseButtonClicked;
    }

    void RemovePopupDelegate()
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
        
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
        popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= OnRightBtn;
        popupUIManager.pushPopupCloseBtn -= OnCloseBtn;
        
        shopUIManager.shopBuyItemResult -= OnShopResult;
        shopUIManager.shopCloseButtnClicked -= ShopCloseButtonClicked;
    }

    /// <summary>
    /// Every popup button only returns input; the popup type is ignored.
    /// </summary>
    public void OnOkBtn(int popupType)
    {
		enableClick = true;
    }

    public void OnLeftBtn(int popupType)
	{
		enableClick = true;
	}

	public void OnRightBtn(int popupType)
	{
		enableClick = true;
	}

	public void OnCloseBtn(int popupType)
	{
		enableClick = true;
	}

	void OnShopResult()
	{
		enableClick = true;
		m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
	}

	void ShopCloseButtonClicked()
	{
		m_lbTrophyCnt.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerStar());
		enableClick = true;
	}
	
	void OnMainBackButtonClicked()
	{
		if(enableClick)
		{
			enableClick = false;
			StartCoroutine(MainBackButtonEffect());
		}
	}
	
	IEnumerator MainBackButtonEffect()
	{
		// Touch is disabled for the effect; LoadUI turns it back on.
		MainMenuManager.EnableTouch(false);
		m_spTopBackButtonMain_Pressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spTopBackButtonMain_Pressed.gameObject.SetActive(false);

		StartCoroutine(LoadUI("UIMission","Mission"));
	}
	
	void OnTrophyButtonClicked()
	{
		if(enableClick)
		{
			enableClick = false;
			StartCoroutine(TrophyButtonEffect());
		}
	}
	
	IEnumerator TrophyButtonEffect()
	{
		m_spTrophyButton_Pressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spTrophyButton_Pressed.gameObject.SetActive(false);
		
		// The flag stays false until the shop reports a purchase result or its close button.
		shopUIManager.OpenTrophyShop();
	}
	
	public void OnMissionSelected(GameObject target)
	{
		if(!enableClick) return;
		enableClick = false;

		StartCoroutine(MissionSelectedEffect(target));
	}

	IEnumerator MissionSelectedEffect(GameObject target)
	{
		// The clicked object is a child of the mission item, which holds
		// SpecialMissionItemManager.
		SpecialMissionItemManager smim = target.transform.parent.GetComponent<SpecialMissionItemManager>();
		yield return StartCoroutine(smim.ClickedEffect());

		// Stored before the load so the next screen and the list's clear animation can find this
		// mission.
		StageManager.instance.selectedSpecialMissionNo = smim.m_missionNo;
		
		StartCoroutine(LoadUI("UIMission","MissionStage"));
	}

	IEnumerator LoadUI(string bundleName, string assetName)
	{
		// Subscriptions are dropped and touch is restored before the next menu is built.
		RemovePopupDelegate();
		MainMenuManager.EnableTouch(true);
		
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName,assetName,gameObject,missionAtlas));
	}
}
