/*
 * Shows the league history summary screen. Start loads the league atlas texture from an asset
 * bundle, then Start2 sizes the scroll grid to the background panel and asks LeagueManager for the
 * summary data, with OnSummary as the callback. On success the SetSummary coroutine runs. On a
 * season-end or other error, a popup is shown, DestroyBeforeMenu is called and the back key is
 * hooked. Clicks go through OnClick, which is gated by mIsEnableKey: Back loads the League panel,
 * and Detail stores the chosen league and class in LeagueManager before loading the
 * LeagueHistoryDetail panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

/// <summary>
/// Cars Leaue 기록 관련창 전체 관리자
/// </summary>
public partial class UILeagueHistory : MonoBehaviour
{
    /// <summary>
    /// Taken from the "Panel-Popup" object in Awake and used for every popup here; OnOkBtn is
    /// attached to and removed from its button delegates.
    /// </summary>
    private PopupUIManager popupUIManager;
    /// <summary>
    /// Starts false, so OnClick ignores input until something sets it; OnOkBtn sets it back to true
    /// after a plain error popup. It is cleared before each panel load so a second click cannot
    /// start another load.
    /// </summary>
    private bool mIsEnableKey;

    //Head
    public GameObject prefLeagueHistoryRank;

    //PanelHistoryList
    public GameObject prefHistoryDetailRank;
    public GameObject goPanelHistoryList;

    //PanelTop
    public GameObject goPanelTop;

    //Grid
    public GameObject goScroll;
    private Transform trGrid;

    /// <summary>
    /// UILeague 전용 Atals
    /// </summary>
    public UIAtlas atlasLeague;
    /// <summary>
    /// Static, so it is shared by every instance; Awake fills it from LeagueManager.instance only
    /// while it is still null.
    /// </summary>
    private static LeagueManager leagueManager = null;

    private void Awake()
    {
        if (leagueManager == null)
        {
            leagueManager = LeagueManager.instance;
        }
        // "Panel-Popup" must exist when this component awakes, because GameObject.Find returns
        // null if no object has that name.
        UIPanel popupUI = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        popupUIManager = popupUI.GetComponent<PopupUIManager>();
    }

    /// <summary>
    /// Start2 waits until the atlas texture has been assigned, so the panels it activates already
    /// have their sprites.
    /// </summary>
    private IEnumerator LoadAtlas()
    {
        yield return StartCoroutine(LoadAtlasTexture(atlasLeague, "UILeagueAtlas"));
        Start2();
    }

    private IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
    {
        yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName
                , (Texture2D texture) =>
                {
                    atlas.spriteMaterial.mainTexture = texture;
                }));
    }

    void Start()
    {
        StartCoroutine(LoadAtlas());
    }

    void Start2()
    {
        goPanelHistoryList.SetActive(true);
        goPanelTop.SetActive(true);
        
        trGrid = goScroll.transform.Find("UIGrid");
        // The grid takes the background's x and y scale, with z set to 0; for example, a
        // background scale of (0.8, 0.9) gives the grid (0.8, 0.9, 0).
        trGrid.localScale = new Vector3(transform.Find("PanelBackground").localScale.x, transform.Find("PanelBackground").localScale.y, 0);
        Vector4 prevC = goScroll.GetComponent<UIPanel>().baseClipRegion;
        // The clip region is moved to the origin and its size is multiplied by the background
        // scale; for example, a 600×400 region with scale (0.8, 0.9) becomes 480×360, and any old
        // x/y offset is dropped.
        goScroll.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, prevC.z * transform.Find("PanelBackground").localScale.x, prevC.w * transform.Find("PanelBackground").localScale.y);

        StartCoroutine(RequestHistory());
    }

    private IEnumerator RequestHistory()
    {
        LeagueManager.instance.RequestLeagueHistorySummaryData(OnSummary);
        yield return null;
    }

    private IEnumerator LoadPanel(string bundleName, string assetName)
    {
        // BackEvent is removed before another UI is loaded, so the back key no longer triggers
        // this screen's handler.
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName
           , assetName, gameObject, atlasLeague, null, true, null));
    }

    private void RemovePopupDelegate()
    {
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
        popupUIManager.pushPopupCloseBtn -= OnOkBtn;
    }

    /// <summary>
    /// Handles the popups opened by ShowErrorResult and OnSummary. It detaches itself first so
    /// repeated errors do not stack handlers. A backConfirm popup leaves clicks disabled, so the
    /// back key is the way out. A YES_NO popup (season end) returns to Main. Any other popup
    /// re-enables clicks.
    /// </summary>
    public void OnOkBtn(int popupType)
    {
        RemovePopupDelegate();
        if (popupType == PopupUIManager.PopupType.backConfirm_popup)
        {
            return;
        }

        if (popupType == PopupUIManager.PopupType.YES_NO_POPUP_TYPE)
        {
            StartCoroutine(LoadPanel("UIMain", "Main"));
        }
        else
        {
            mIsEnableKey = true;
        }
    }

    //에러 팝업 출력 함수
    //Parameter : resultCode - 에러 코드
    //            isBack - popupType 변경 ( isBack ? PopoupType.backConfirm_popup : PopupType.NO_BUTTON_POPUP_TYPE )
    public void ShowErrorResult(int resultCode, bool isBack)
    {
        string title = Localization.Localize("ERROR_POPUP_TITLE");
        string message = string.Format(Localization.Localize("ERROR_CODE"), resultCode);

        // Both the button and the close delegate route to OnOkBtn, and RemovePopupDelegate removes
        // both.
        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        popupUIManager.pushPopupCloseBtn += OnOkBtn;

        // With isBack, OnOkBtn returns early for the backConfirm type, so clicks stay disabled and
        // only the back key hooked in OnSummary leaves the screen.
        if (isBack)
        {
            popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), PopupUIManager.PopupType.backConfirm_popup);
        }
        else
        {
            popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), PopupUIManager.PopupType.NO_BUTTON_POPUP_TYPE);
        }
    }

    private void BackEvent()
    {
        // The back key does nothing unless the top panel has a "Texture/Back" child.
        Transform trBack = goPanelTop.transform.Find("Texture/Back");
        if (trBack != null)
        {
            mIsEnableKey = false;
            StartCoroutine(ChangeBackButton(trBack.gameObject));
        }
    }

    /// <summary>
    /// Called by LeagueManager with a result code. Only SUCCESS builds the list. Both failure
    /// branches subscribe BackEvent, so the back key is active only after a failed request.
    /// </summary>
    public void OnSummary(int result)
    {
        if (result == Common.ErrorCode.SUCCESS)
        {
            StartCoroutine(SetSummary());
        }
        else if (result == Common.ErrorCode.ERROR_LEAGUE_SEASON_END)
        {
            string alert = Localization.Localize("LUI_LEAGUE_END");
            string title = Localization.Localize("TITLE_LEAGUE");

            // Only the button delegate is attached here, not the close one.
            popupUIManager.pushSinglePopupBtn += OnOkBtn;
            popupUIManager.OpenSinglePopup(title, alert, Localization.Localize("OK"), PopupUIManager.PopupType.YES_NO_POPUP_TYPE);
            LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
            BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
        }
        else
        {
            ShowErrorResult(result, true);
            LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
            BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
        }
    }
    private IEnumerator ChangeBackButton(GameObject goButton)
    {
        yield return StartCoroutine(LoadPanel("UILeague", "League"));
    }

    public void OnClick(GameObject goButton)
    {
        string buttonName = goButton.name;
        int leagueNo = 0;

        // The check comes before any branch, so no button works while mIsEnableKey is false.
        if (!mIsEnableKey) return;

        if (buttonName == "Back")
        {
            mIsEnableKey = false;
            StartCoroutine(ChangeBackButton(goButton));
        }
        else if (buttonName == "Detail")
        {
            // The Detail button's parent must have a "ClassNo" label holding an integer, or
            // int.Parse throws. The parent's own name is used as the league number; for example,
            // parent "12" with ClassNo "3" selects league 12, class 3. If the name is not numeric,
            // nothing happens and clicks stay enabled.
            int classNo = int.Parse(goButton.transform.parent.Find("ClassNo").GetComponent<UILabel>().text);
            if (int.TryParse(goButton.transform.parent.name, out leagueNo))
            {
                mIsEnableKey = false;
                StartCoroutine(ChangeButtonBG(leagueNo, classNo, goButton));
            }
        }
    }

    /// <summary>
    /// Finishes in the same frame; it only forwards to SelectLeagueHistoryDetail.
    /// </summary>
    private IEnumerator ChangeButtonBG(int leagueNo, int classNo, GameObject goButton)
    {
        SelectLeagueHistoryDetail(leagueNo, classNo);
        yield break;
    }
    private IEnumerator LoadLeagueHistoryPanel(string bundleName, string assetName)
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName
            , assetName, gameObject, atlasLeague, null, true, null));
    }

    /// <summary>
    /// The selection goes into LeagueManager, where UILeagueHistoryDetail.Start2 reads it after the
    /// detail panel loads.
    /// </summary>
    public void SelectLeagueHistoryDetail(int leagueNo, int classNo)
    {
        LeagueManager.instance.selectedHistoryLeagueNo = leagueNo;
        LeagueManager.instance.selectedHistoryClassNo = classNo;
        StartCoroutine(LoadLeagueHistoryPanel("UILeague", "LeagueHistoryDetail"));
    }
}
