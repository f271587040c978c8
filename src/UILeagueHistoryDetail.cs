/*
 * Shows the final ranking of one past league class. After the league atlas texture loads, Start2
 * reads the league and class chosen in the history screen from LeagueManager and requests their
 * detail data, with OnRankSummary as the callback. On success, SetRankSummary adds a row for each
 * entry in historyRankInfoDic, fills in the labels and loads the car and flag textures. On
 * failure, an error popup is shown whose button sends the same request again. The back button and
 * back key both go through OnBack, which reloads the LeagueHistory panel once clicks are enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using tellalix.protocol;

public class UILeagueHistoryDetail : MonoBehaviour
{

    private PopupUIManager popupUIManager;
    /// <summary>
    /// Stays false until the first OnRankSummary callback, and OnBack clears it, so each load
    /// allows one back action.
    /// </summary>
    bool clickEnable;

    //PanelHistoryDetail
    public GameObject prefHistoryDetailRank;
    public GameObject goPanelHistoryList;

    //PanelTop
    public GameObject goPanelTop;

    //UILeagueAtlas
    public UIAtlas atlasLeague;

    /// <summary>
    /// Copied from LeagueManager in Start2 and reused by the retry in OnOkBtn.
    /// </summary>
    public int leagueNo = 0;
    public int classNo = 0;

    /// <summary>
    /// Maps rank to the row's local position, 90 to 95 units apart. A rank key outside 1 to 6 makes
    /// the indexer in SetRankSummary throw KeyNotFoundException.
    /// </summary>
    public Dictionary<int, Vector3> leagueRankDetailPos = new Dictionary<int, Vector3>()
    {
    {1, new Vector3(-10f, 145f, 0)},
    {2, new Vector3(-10f, 55f, 0)},
    {3, new Vector3(-10f, -40f, 0)},
    {4, new Vector3(-10f, -130f, 0)},
    {5, new Vector3(-10f, -220f, 0)},
    {6, new Vector3(-10f, -310f, 0)},
    };

    /// <summary>
    /// Static and shared by all instances; it is set only while still null.
    /// </summary>
    private static LeagueManager leagueManager = null;

    private void Awake()
    {
        if (leagueManager == null)
        {
            leagueManager = LeagueManager.instance;
        }
        UIPanel popupUI = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        popupUIManager = popupUI.GetComponent<PopupUIManager>();
    }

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

    private IEnumerator LoadPanel(string bundleName, string assetName)
    {
        // Touch is turned back on here after ChangeBackButton turned it off, just before the new
        // UI is loaded.
        MainMenuManager.EnableTouch(true);
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName
               , assetName, gameObject, atlasLeague, null, true, null));
    }

    private IEnumerator ChangeBackButton(GameObject goButton)
    {
        MainMenuManager.EnableTouch(false);
        // BackEvent is removed so the back key cannot fire again while the panel is being
        // replaced.
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;

        yield return StartCoroutine(LoadPanel("UILeague", "LeagueHistory"));
    }

    public void OnBack()
    {
        if (clickEnable == false)
        {
            return;
        }
        clickEnable = false;
        // "Texture/Back" must exist under the top panel, because .gameObject is read from the Find
        // result without a null check.
        StartCoroutine(ChangeBackButton(goPanelTop.transform.Find("Texture/Back").gameObject));
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadAtlas());
    }

    void Start2()
    {
        leagueNo = LeagueManager.instance.selectedHistoryLeagueNo;
        classNo = LeagueManager.instance.selectedHistoryClassNo;
        // OnRankSummary receives the result; the rows are built from
        // leagueManager.historyRankInfoDic.
        LeagueManager.instance.RequestLeagueHistoryDetailData(leagueNo, classNo, OnRankSummary);
    }

    public void OnRankSummary(int result)
    {
        if (result == Common.ErrorCode.SUCCESS)
        {
            StartCoroutine(SetRankSummary());
        }
        else
        {
            ShowErrorResult(result);
            LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
        }
        // Clicks are enabled on both paths, so back works even after an error.
        clickEnable = true;
        // Removing before adding keeps one subscription when a retry calls this callback again.
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
    }

    public void ShowErrorResult(int resultCode)
    {
        string title = Localization.Localize("ERROR_POPUP_TITLE");
        string message = string.Format(Localization.Localize("ERROR_CODE"), resultCode);

        // The button is wired to OnOkBtn, which sends the request again instead of just closing.
        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), PopupUIManager.PopupType.NO_BUTTON_POPUP_TYPE);
    }
    private void RemovePopupDelegate()
    {
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
    }
    public void OnOkBtn(int popupType)
    {
        // Any popup button re-sends the same request, so each error popup works as a retry; the
        // handler is detached first so each error popup adds it only once.
        RemovePopupDelegate();
        LeagueManager.instance.RequestLeagueHistoryDetailData(leagueNo, classNo, OnRankSummary);
    }

	/// <summary>
    /// 리그 리스트 출력
    /// </summary>
    /// <returns></returns>
	private IEnumerator SetRankSummary() 
    {
        string classString = Localization.Localize(leagueManager.GetClassNoKey(classNo)); ;
        UILabel labelSeason = goPanelTop.transform.Find("Texture/Season").GetComponent<UILabel>();
        // For example, leagueNo 7 gives the localized "LABEL_SEASON" text, then "7", a space and
        // the localized class name.
        labelSeason.text = Localization.Localize("LABEL_SEASON") + leagueNo.ToString() + " " + classString;

		goPanelHistoryList.SetActive(true);
		goPanelTop.SetActive(true);
        UITexture flagTexture;
        UITexture carIconTexture;

        // Each row's position and name come from its key, so the layout does not depend on the
        // dictionary's order.
        foreach ( var item in leagueManager.historyRankInfoDic ) 
        {
			GameObject obj = NGUITools.AddChild(goPanelHistoryList, prefHistoryDetailRank);
            obj.name = item.Key.ToString();
            // Naming each row with its rank lets UILeagueHistoryGrid sort rows by number.
            obj.transform.localPosition = leagueRankDetailPos[(int)item.Key];
            
            uint high = (uint)item.Value.GetPropTable((short)LeagueCommonProps.PLAYER_NO_TEXT_0);
            uint low = (uint)item.Value.GetPropTable((short)LeagueCommonProps.PLAYER_NO_TEXT_1);
            // The two 32-bit halves form the player number. Casting to uint first stops the low
            // half from being sign-extended; for example, high 1 and low 5 give 4294967301.
            long playerNo = (((long)high << 32) | (long)low);

            UILabel labelRank = obj.transform.Find("Left/Rank").GetComponent<UILabel>();
            UILabel labelNickname = obj.transform.Find("Left/Nickname").GetComponent<UILabel>();
            UILabel labelPoint = obj.transform.Find("Left/Point").GetComponent<UILabel>();
            UILabel carLevel = obj.transform.Find("Car/Level").GetComponent<UILabel>();
            UISprite carGrade = obj.transform.Find("Car/CarGrade").GetComponent<UISprite>();

            Transform trHighlight = obj.transform.Find("Left/prefab_lque_record_list/Highlight");
            CarDetailInfoScrollItemTrigger trigger = obj.GetComponent<CarDetailInfoScrollItemTrigger>();
            UserDetailInfoScrollItemTrigger userTrigger = obj.GetComponent<UserDetailInfoScrollItemTrigger>();
            userTrigger.playerNo = playerNo;

            // Highlights the row belonging to the signed-in player.
            if (playerNo == AuthConnector.playerID)
			{
                trHighlight.gameObject.SetActive(true);
            }

            labelRank.text = item.Key.ToString();
            labelRank.gameObject.SetActive(true);

            labelNickname.text = item.Value.GetTextTable((short)LeagueCommonProps.NICKNAME_0);
            labelNickname.gameObject.SetActive(true);

            labelPoint.text = string.Format("{0}", item.Value.GetPropTable((short)LeagueCommonProps.POINT_1));
            labelPoint.gameObject.SetActive(true);

            int carNo = item.Value.GetPropTable((short)LeagueCommonProps.CAR_NO_2);
            int carLvl = item.Value.GetPropTable((short)LeagueCommonProps.CATALOG_LEVEL_2);

            // The item trigger receives the car number and level as 16-bit values.
            trigger.carNo = (Int16)carNo;
            trigger.carLv = (Int16)carLvl;

            carLevel.text = carLvl.ToString();
            carLevel.gameObject.SetActive(true);

            // The car grade is the thousands digit of carNo, and the sprite index is one less; for
            // example, carNo 3012 gives grade 3 and the sprite "cup_list_car_c2".
            int grade = carNo / 1000;
            carGrade.spriteName = "cup_list_car_c" + (grade - 1).ToString();
            carGrade.gameObject.SetActive(true);

            // flag
            flagTexture = obj.transform.Find("Left/NationalFlag").GetComponent<UITexture>();

            // car image
            carIconTexture = obj.transform.Find("Car/CarIcon").GetComponent<UITexture>();
            // Each yield waits for the car texture and then the flag before the next row is built,
            // so rows fill in one at a time.
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo.ToString()
                , (Texture2D texture) =>
                {
                    // Guards against the row's texture being gone by the time the asset arrives.
                    if (carIconTexture != null)
                    {
                        carIconTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                        carIconTexture.mainTexture = texture;
                        carIconTexture.gameObject.SetActive(true);
                    }
                }));
            // The country code text is used as the flag's asset name in the "NationalFlag" bundle.
            string countryCode = item.Value.GetTextTable((short)LeagueCommonProps.COUNTRY_CODE_2);
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryCode
                        , (Texture2D texture) =>
                        {
                            flagTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                            flagTexture.mainTexture = texture;
                            flagTexture.MakePixelPerfect();
                            flagTexture.gameObject.SetActive(true);
                        }));            
        }

        // DestroyBeforeMenu is called only after every row's textures have loaded.
        LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
	}
    /// <summary>
    /// The back key goes through OnBack, so it follows the same clickEnable check as the button.
    /// </summary>
    private void BackEvent()
    {
        OnBack();
    }
	// Update is called once per frame
	void Update () {
		
	}

}
