/*
 * Runs the league main screen. It first loads the league atlas texture, then asks LeagueManager
 * for the player's race rank summary. The OnSummary callback picks an opening overlay (final
 * reward, daily reward, first class placement or class change), builds the rank reward rows and
 * turns on clicks and back-key handling. Overlay coroutines wait while isShowLoadingScreen is
 * true, and their is-showing flags make BackEvent ignore the back key while they are up. OnClick
 * is the shared button handler: it slides the league-rank, track-rank and season-rank panels in
 * and out, and enableClick gates input while tweens, loads and server requests run.
 */
using UnityEngine;
using tellalix.protocol;
using System.Collections;
using System.Collections.Generic;
using Common;
using WrtSoundEffect;

public partial class UILeague : MonoBehaviour 
{
    /// <summary>
    /// Prefab cloned by InitTrack once per league race under goTrackList; each clone is named
    /// "Track" plus the race number, which is how OnClick, ChangeTrackBG and ActivateTrackInfo find
    /// it again.
    /// </summary>
    public GameObject prefTrackInfo;
    /// <summary>
    /// Prefab cloned by InitLeagueRewardInfo for each rank in the active reward table, named by the
    /// rank key and placed using leagueRankPos.
    /// </summary>
    public GameObject prefLeagueRank;
    public GameObject prefTrackRank;
    /// <summary>
    /// Carries the UISprite that ActiveLeagueRankBG switches between its highlighted and plain
    /// sprite names.
    /// </summary>
    public GameObject goLeagueRank;
    /// <summary>
    /// Parent of the track entries; ActivateTrackInfo walks every child, so each child must have
    /// Lap/LapCount and TrackName under it or the lookup throws.
    /// </summary>
    public GameObject goTrackList;
    public GameObject goLeagueRankList;
    public GameObject goPanelLeagueRank;
    public GameObject goPanelTop;
    public GameObject goPanelLeft;
    public GameObject goTrackRankList;
    /// <summary>
    /// Shown by InitTrack when there are two races or fewer, hidden otherwise.
    /// </summary>
    public GameObject goLockTrackRankList;
    /// <summary>
    /// Parked at x = screenWidth (off to the right) in OnSummary; TweenPanelTrackRank slides it
    /// between there and x = 0.
    /// </summary>
    public GameObject goPanelTrackRank;
    /// <summary>
    /// Holds Label_worldRank_cnt, Label_suffix and Label_unRanked, which ShowWorldRank switches
    /// between a "#rank" display and the unranked label.
    /// </summary>
    public GameObject m_goWorldRankButton;
    /// <summary>
    /// Season rank badge; ShowSeasonRank fills its labels and TweenSeasonRank slides it on and off
    /// screen along x.
    /// </summary>
    public GameObject goSeasonRank;

	/// <summary>
	/// Its x scale times 800 gives screenWidth, the distance the side panels slide.
	/// </summary>
	public Transform trPanelBackground;
    public Transform trGO;
    /// <summary>
    /// Class grade overlay: children Class/1 to Class/6, Arrow, OK, Desc, Particle and one
    /// animation prefab per outcome; it is destroyed when closed.
    /// </summary>
    public Transform trPanelGrade;
    /// <summary>
    /// Final result overlay; it is destroyed after its OK button, so it can be shown only once per
    /// screen instance.
    /// </summary>
    public Transform trPanelFinalReward;
    public Transform trPanelDailyReward;
    /// <summary>
    /// Detailed daily reward popup; unlike trPanelDailyReward it is only hidden on close and can be
    /// reopened.
    /// </summary>
    public Transform trPanelDailyRewardPopup;
    /// <summary>
    /// Class reward popup; SetRewardData builds its contents once and later calls only show it
    /// again.
    /// </summary>
    public Transform trPanelClassReward;
    public GameObject m_goSeasonRewardPopup;       // 시즌보상

    /// <summary>
    /// Entry i shows the season rank table row with key i + 1; the array's length sets how many
    /// rows OnClickSeasonRewardButton fills.
    /// </summary>
    public GameObject[] m_goSeasonRewardListRank;  // 시즌보상 - 랭크 리스트
    /// <summary>
    /// Read in step with m_goSeasonRewardListRank by the same index, so it must be at least as
    /// long.
    /// </summary>
    public GameObject[] m_goSeasonRewardListReward;// 시즌보상 - 보상 리스트

    /// <summary>
    /// Its texture is loaded at startup, and its name is passed to DestroyBeforeMenu to close
    /// loading screens; LoadUI calls also receive it.
    /// </summary>
    public UIAtlas atlasLeague;
    
    /// <summary>
    /// Set in OnSummary to 800 times the background x scale; for a scale of 1.2 that is 960. It
    /// stays 0 until then, so the slide tweens have no travel before the summary arrives.
    /// </summary>
    float screenWidth;
    /// <summary>
    /// Input gate: false until OnSummary succeeds, cleared by each action that starts a tween, load
    /// or request, and set back by that action's finish callback, popup button or server answer.
    /// </summary>
    bool enableClick = false;
    PlayerDataManager playerMgrInstance;
    PopupUIManager popupUIManager;

    /// <summary>
    /// Starts true; ShowFinalReward, ShowFirstLeagueClass and ShowLeagueClass poll it every 0.2 s
    /// and fill their panels only after it turns false. The error and season-end paths clear it.
    /// </summary>
    bool isShowLoadingScreen = true;
    /// <summary>
    /// True while the daily reward overlay is open; BackEvent then closes that overlay rather than
    /// leaving the screen.
    /// </summary>
    bool isShowDailyReward = false;
    /// <summary>
    /// These three flags make BackEvent swallow the back key while the final reward, class grade or
    /// world/season rank view is up.
    /// </summary>
    bool isShowFinalReward = false;
    bool isShowLeagueClass = false;
    bool isShowWroldRank = false;

    /// <summary>
    /// Set at the end of SetRewardData so the class reward popup is built only once.
    /// </summary>
    bool isClassRewardInitialized = false;

    /// <summary>
    /// Components are written as 0–255 values divided by 255 to get Unity's 0–1 range.
    /// </summary>
    Color colorActiveYellow = new Color(225f/255f, 174f/255f, 46f/255f);
    Color colorDeactiveYellow = new Color(130f/255f, 95f/255f, 27f/255f);
    Color colorLightGray = new Color(193f/255f, 193f/255f, 193f/255f);
    Color colorLeagueDayActive = new Color(64f/255f, 215f/255f, 1.0f);

    /// <summary>
    /// Race number to local position of its track entry; InitTrack indexes it directly, so a race
    /// number outside 1–4 throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, Vector3> racePos = new Dictionary<int, Vector3>()
    {
        {1, new Vector3(-323, 70, -1)},
        {2, new Vector3(-323, -50, -1)},
        {3, new Vector3(-323, -170, -1)},
        {4, new Vector3(-323, -290, -1)},
    };

    /// <summary>
    /// Rank to position of its reward row, 100 units apart from y = 200 down to y = -300; rank keys
    /// outside 1–6 throw in InitLeagueRewardInfo.
    /// </summary>
    public Dictionary<int, Vector3> leagueRankPos = new Dictionary<int, Vector3>()
    {
        {1, new Vector3(270, 200, -1)},
        {2, new Vector3(270, 100, -1)},
        {3, new Vector3(270, 0, -1)},
        {4, new Vector3(270, -100, -1)},
        {5, new Vector3(270, -200, -1)},
        {6, new Vector3(270, -300, -1)},
    };

    public Dictionary<int, Vector3> trackRankPos = new Dictionary<int, Vector3>()
    {
        {1, new Vector3(170, 220, -1)},
        {2, new Vector3(170, 130, -1)},
        {3, new Vector3(170, 40, -1)},
        {4, new Vector3(170, -50, -1)},
        {5, new Vector3(170, -140, -1)},
        {6, new Vector3(170, -230, -1)},
    };

    /// <summary>
    /// Class number to the truncated y of its Class/&lt;n&gt; row, filled in Start. The grade arrow
    /// moves to these heights, and a class whose row is missing has no key, so a lookup for it
    /// throws.
    /// </summary>
    public Dictionary<int, int> arrowPos = new Dictionary<int, int>();

    /// <summary>
    /// Runs before Start. GameObject.Find only sees active objects, so Panel-Popup must exist and
    /// be active here. Resetting selectTrackNo makes the screen open on the league rank view with
    /// no track selected.
    /// </summary>
    private void Awake()
    {
        UIPanel panel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        popupUIManager = panel.GetComponent<PopupUIManager>();

        LeagueManager.instance.selectTrackNo = 0;
    }

    /// <summary>
    /// Waits for the atlas texture before Start2 so that everything built afterwards draws with it,
    /// then sends the analytics event.
    /// </summary>
    System.Collections.IEnumerator LoadAtlas()
    {
        yield return StartCoroutine(LoadAtlasTexture(atlasLeague, "UILeagueAtlas"));
        Start2();
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_LEAGUE_MAIN_ENTER);
    }

    IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName) 
    {
        // The callback puts the loaded texture on the atlas material, which retextures every
        // sprite that uses atlasLeague.
        yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (Texture2D texture) => {
            atlas.spriteMaterial.mainTexture = texture;
        }));
    }

    /// <summary>
    /// Arrow heights are recorded before anything else because every class overlay reads arrowPos.
    /// The rest of setup runs later, inside the LoadAtlas coroutine.
    /// </summary>
    void Start()
    {
        for (int i = 1; i <= 6; i++)
        {
            Transform tr = trPanelGrade.Find("Class/" + i);
            if(tr == null)
            {
                continue;
            }
            
            // The cast drops the fraction of the y coordinate; a row at y = 87.6 is stored as 87.
            arrowPos.Add(i, (int)tr.localPosition.y);
        }

        // StartCoroutine runs LoadAtlas only up to its first yield, so the code below runs in this
        // same frame, before the atlas is ready.
        StartCoroutine(LoadAtlas());

        //로딩 표시를 리그 시작시에만 함
        if(GameManager.isPlayLeague)
        {
            // The dark loading screen is shown only when the screen is entered with the
            // league-play flag set; clearing the flag keeps later entries from showing it.
            LoadMenuManager.instance.ShowDarkLoadingProgress();
            GameManager.isPlayLeague = false;
        }
    }

    /// <summary>
    /// Wires the History button to OnClick through UIButtonMessage. AddMissingComponent reuses an
    /// existing component, so running this twice does not stack handlers.
    /// </summary>
    void Start2()
    {
        Transform trBtnHistory = goPanelTop.transform.Find("Texture/History");
        UIButtonMessage messageHistory = NGUITools.AddMissingComponent<UIButtonMessage>(trBtnHistory.gameObject);
        messageHistory.target = gameObject;
        messageHistory.functionName = "OnClick";

        // The player manager is looked up only the first time.
        if (playerMgrInstance == null)
        {
            playerMgrInstance = DataManager.instance.playerManager;
        }

        StartCoroutine(RequestSummary());     
    }

    /// <summary>
    /// The server answer comes back through OnSummary. OnOkBtn also restarts this request to retry
    /// after a NORMAL error popup.
    /// </summary>
    System.Collections.IEnumerator RequestSummary()
    {
        LeagueManager.instance.RequestPlayerLeagueRaceRankSummaryInLeague(OnSummary);
        yield return null;
    }

    /// <summary>
    /// Entry point once the rank summary is known. Season end reloads the league data and stops,
    /// errors go back to the main menu, and success picks an overlay, stores the league number and
    /// entry stamp, builds the reward rows and enables input.
    /// </summary>
    public void OnSummary(int result)
    {
        // OnReloadLeagueData handles the reload result and shows a league-end popup; nothing below
        // runs for this answer.
        if(result == ErrorCode.ERROR_LEAGUE_SEASON_END)
        {
            StartCoroutine(LeagueManager.instance.ReloadLeagueDataInLeague(OnReloadLeagueData));
            return;
        }

        if (result != ErrorCode.SUCCESS)
        {
            // isBack = true opens a FIRST_NORMAL popup, whose OK sends the player back to the main
            // menu through OnOkBtn.
            ShowErrorResult(result, true);
            LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
            isShowLoadingScreen = false;
            return;
        }

        int leagueNo = LeagueManager.instance.leagueInfo.GetPropTable((short)tellalix.protocol.GamePropType.LEAGUE_NO);
        // Priority chain, only one branch runs: the final result when both final tables exist and
        // the class view for this league has not been shown, otherwise the daily reward, otherwise
        // the first placement when lastClassNo is 0, otherwise the class change when no final
        // tables exist. Closing the final result starts ShowLeagueClass itself.
        if(LeagueManager.instance.final_reward_table != null && LeagueManager.instance.league_final_rank_table != null && !RankData.instance.IsShowLeagueClass(leagueNo))
        {
            StartCoroutine(ShowFinalReward());
        }
        else if(LeagueManager.instance.daily_reward_table != null)
        {
            ShowDailyReward();
        }
        else if(LeagueManager.instance.lastClassNo == 0 && !RankData.instance.IsShowLeagueClass(leagueNo))
        {
            StartCoroutine(ShowFirstLeagueClass());
        }
        else if(LeagueManager.instance.final_reward_table == null && LeagueManager.instance.league_final_rank_table == null && !RankData.instance.IsShowLeagueClass(leagueNo))  //최종보상, 데일리보상이 없을 때만 해당 이벤트가 뜨게 함.
        {
            StartCoroutine(ShowLeagueClass());
        }

        // Stored after the overlay choice, which has already read IsShowLeagueClass for this
        // league number.
        RankData.instance.SetRecentLeagueNo(leagueNo);
        // enterStamp counts whole days left: 50.5 hours gives 2, 23 hours gives 0, and a
        // non-positive remainder stays 0.
        float remainHour = LeagueManager.instance.RemainHourFloat;
        int enterStamp = 0;
        if(remainHour > 0.0f)
        {
            enterStamp = (int)(remainHour / 24.0f);
        }
        RankData.instance.SetEnterStamp(enterStamp);

        // Needs RemainHourInt and the reward tables from the summary, so it must run after a
        // successful answer.
        InitLeagueRewardInfo();
        screenWidth = 800 * trPanelBackground.localScale.x;

        // Parks the track rank panel off screen to the right before any tween reads its position.
        goPanelTrackRank.transform.localPosition = new Vector3(screenWidth, 0, 0);
        StartCoroutine(OnSetLeagueSummary());
        enableClick = true;

        // Unsubscribing first keeps a repeated OnSummary, such as after a retry, from adding
        // BackEvent twice; LoadPanel removes it when the screen is left.
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
    }

    /// <summary>
    /// Handles the hardware back key: closes the daily reward overlay, ignores the key while
    /// another overlay or the rank view is up, and otherwise leaves for the main menu.
    /// </summary>
    void BackEvent()
    {
        if(isShowDailyReward)
        {
            OnDailyRewardClose();
            return;
        }

        if(isShowFinalReward || isShowLeagueClass || isShowWroldRank)
        {
            return;
        }

        Transform btnBack = goPanelTop.transform.Find("Texture/Back");
        if(btnBack != null)
        {
            // Blocks OnClick while the main menu loads.
            enableClick = false;
            StartCoroutine(ChangeBackButton(btnBack.gameObject));
        }
    }

    /// <summary>
    /// The flag is set before the wait so the back key is already ignored during loading. Each rank
    /// row is filled with its flag, name and points, the player's own row is highlighted, and the
    /// reward for the player's rank is shown.
    /// </summary>
    IEnumerator ShowFinalReward()
    {
        isShowFinalReward = true;
        while(isShowLoadingScreen)
        { 
            yield return new WaitForSeconds(0.2f);
        }

        trPanelFinalReward.Find("Title/Class").GetComponent<UILabel>().text = Localization.Localize(LeagueManager.instance.GetClassNoKey(LeagueManager.instance.lastClassNo));
        int leagueNo = LeagueManager.instance.leagueInfo.GetPropTable((short)GamePropType.LEAGUE_NO);
        // Shows the previous league's number: if the current league is 12, the title reads 11.
        trPanelFinalReward.Find("Title/Label").GetComponent<UILabel>().text = string.Format(Localization.Localize("LUI_FINALRESULT_TITLE"), leagueNo - 1);

        int playerRank = 0;

        // Each key is a rank and must match a child RankList/<rank>.
        foreach(KeyValuePair<short, player_league_rank_info> rankInfo in LeagueManager.instance.league_final_rank_table.GetLeagueRankTable())
        {
            int rank = rankInfo.Key;
            uint high = (uint)rankInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO_HIGH);
            uint low = (uint)rankInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO);
            // Builds the 64-bit player number from two 32-bit halves. The uint casts keep the low
            // half from being sign-extended; high = 1 and low = 5 give 4294967301.
            long playerNo = ((long)high << 32) | (long)low;
            int point = rankInfo.Value.GetPropTable((short)GamePropType.POINT);
            string nickname = rankInfo.Value.GetTextTable((short)GameTextType.NICKNAME);
            string countryCode = rankInfo.Value.GetTextTable((short)GameTextType.COUNTRY);

            trPanelFinalReward.Find("RankList/" + rank).GetComponent<UserDetailInfoScrollItemTrigger>().playerNo = playerNo;

            UITexture texFlag = trPanelFinalReward.Find("RankList/" + rank + "/Flag").GetComponent<UITexture>();
            // Flags load one row at a time, because the loop waits on each texture; each flag gets
            // its own new material.
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("NationalFlag", countryCode, (Texture2D texture) =>
            {
                texFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                texFlag.mainTexture = texture;
                texFlag.gameObject.SetActive(true);
            }));

            trPanelFinalReward.Find("RankList/" + rank + "/Name").GetComponent<UILabel>().text = nickname;
            trPanelFinalReward.Find("RankList/" + rank + "/Point").GetComponent<UILabel>().text = point.ToString();
            
            // Only the player's own row gets the select highlight and sets playerRank; every other
            // row is dimmed.
            if(playerNo == AuthConnector.playerID)
            {
                playerRank = rank;
                trPanelFinalReward.Find("RankList/" + rank + "/prefab_lgue_main_list/92_select").gameObject.SetActive(true);
            }
            else
            {
                trPanelFinalReward.Find("RankList/" + rank + "/prefab_lgue_main_list/92_dim").gameObject.SetActive(true);
            }
        }

        Transform trReward = trPanelFinalReward.Find("Reward");
        // If the player is missing from the table, playerRank stays 0, so the 0 rank sprite is
        // used and the reward is looked up under rank 0.
        trReward.Find("RankLine/Rank").GetComponent<UISprite>().spriteName = "lgue_letset_" + playerRank;
        game_item_info itemInfo;
        // Only the four listed item types turn on a reward widget; other item types are skipped
        // and their widgets keep the prefab state.
        if(LeagueManager.instance.final_reward_table.GetRewardItemTable((short)playerRank, out itemInfo))
        {
            foreach(KeyValuePair<short, int> item in itemInfo.GetItemTable())
            {
                if(item.Key == (short)GamePropType.CLOVER)
                {
                    trReward.Find("Clover/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trReward.Find("Clover").gameObject.SetActive(true);
                }
                else if(item.Key == (short)GamePropType.TROPHY)
                {
                    trReward.Find("Trophy/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trReward.Find("Trophy").gameObject.SetActive(true);
                }
                else if(item.Key == (short)GamePropType.COUPON)
                {
                    trReward.Find("Coupon/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trReward.Find("Coupon").gameObject.SetActive(true);
                }
                else if(item.Key == (short)GamePropType.COIN)
                {
                    trReward.Find("Coin/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trReward.Find("Coin").gameObject.SetActive(true);
                }
            }
        }

        // The panel is activated only after it is fully filled.
        trPanelFinalReward.gameObject.SetActive(true);
    }

    /// <summary>
    /// Passes the clicked icon to its own CarDetailInfoScrollItemTrigger; the icon must carry that
    /// component.
    /// </summary>
    public void OnCarIconClick(GameObject go)
    {
        CarDetailInfoScrollItemTrigger carDetailInfoTrigger = go.GetComponent<CarDetailInfoScrollItemTrigger>();
        carDetailInfoTrigger.OnCarIconClicked();
    }

    /// <summary>
    /// Touch stays off until ChangeFinalRewardOkButton finishes destroying the panel.
    /// </summary>
    public void OnFinalRewardClose()
    {
        MainMenuManager.EnableTouch(false);
        StartCoroutine(ChangeFinalRewardOkButton());
    }

    /// <summary>
    /// Disabling the OK collider stops a second tap during the 0.1 s delay.
    /// </summary>
    IEnumerator ChangeFinalRewardOkButton()
    {
        trPanelFinalReward.Find("OK").GetComponent<BoxCollider>().enabled = false;
        UISoundEffectPlayer.PlayClip(EffectName.REWARD);
        yield return new WaitForSeconds(0.1f);

        // ShowLeagueClass sets isShowLeagueClass before its first yield. When isShowFinalReward is
        // cleared below, the back key therefore stays blocked without a gap.
        StartCoroutine(ShowLeagueClass());

        yield return new WaitForEndOfFrame();

        // The panel is destroyed, not hidden, so ShowFinalReward cannot run again on this
        // instance.
        NGUITools.Destroy(trPanelFinalReward.gameObject);
        MainMenuManager.EnableTouch(true);
        isShowFinalReward = false;
    }

    /// <summary>
    /// Formats the description with the class name, the days counted and the daily rank, then shows
    /// the reward items stored for that rank.
    /// </summary>
    public void ShowDailyReward()
    {
        isShowDailyReward = true;

        trPanelDailyReward.Find("Desc1").GetComponent<UILabel>().text = string.Format(Localization.Localize("LUI_DAILYREWARD_DESC1"), LeagueManager.instance.classNoStringLocal, LeagueManager.instance.LeagueDailyDays, LeagueManager.instance.LeagueDailyRank);
        game_item_info itemInfo;
        // If the table has no entry for the daily rank, no item widget is turned on and the panel
        // opens with just the description.
        if(LeagueManager.instance.daily_reward_table.GetRewardItemTable((short)LeagueManager.instance.LeagueDailyRank, out itemInfo))
        {
            foreach(KeyValuePair<short, int> item in itemInfo.GetItemTable())
            {
                if(item.Key == (short)GamePropType.COIN)
                {
                    trPanelDailyReward.Find("Coin/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trPanelDailyReward.Find("Coin").gameObject.SetActive(true);
                }
                else if(item.Key == (short)GamePropType.COUPON)
                {
                    trPanelDailyReward.Find("Coupon/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trPanelDailyReward.Find("Coupon").gameObject.SetActive(true);
                }
                else if(item.Key == (short)GamePropType.CLOVER)
                {
                    trPanelDailyReward.Find("Clover/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trPanelDailyReward.Find("Clover").gameObject.SetActive(true);
                }
                else if(item.Key == (short)GamePropType.TROPHY)
                {
                    trPanelDailyReward.Find("Trophy/Label").GetComponent<UILabel>().text = "x" + item.Value.ToString();
                    trPanelDailyReward.Find("Trophy").gameObject.SetActive(true);
                }
            }
        }

        trPanelDailyReward.gameObject.SetActive(true);
    }

    public void OnDailyRewardClose()
    {
        StartCoroutine(ChangeDailyRewardCloseButton());
    }

    /// <summary>
    /// Plays the reward sound and waits 0.1 s before destroying the overlay, then clears the flag
    /// so the back key works normally again.
    /// </summary>
    IEnumerator ChangeDailyRewardCloseButton()
    {
        UISoundEffectPlayer.PlayClip(EffectName.REWARD);
        yield return new WaitForSeconds(0.1f);
        NGUITools.Destroy(trPanelDailyReward.gameObject);
        isShowDailyReward = false;
    }

    public void OnDailyRewardOk()
    {
        StartCoroutine(ChangeDailyRewardOkButton());
    }

    /// <summary>
    /// Same steps as the close path: sound, 0.1 s delay, destroy, clear the flag.
    /// </summary>
    IEnumerator ChangeDailyRewardOkButton()
    {
        UISoundEffectPlayer.PlayClip(EffectName.REWARD);
        yield return new WaitForSeconds(0.1f);
        NGUITools.Destroy(trPanelDailyReward.gameObject);
        isShowDailyReward = false;
    }

    /// <summary>
    /// For each race's rank table, finds the player's entry and shows that rank's sprite on
    /// Track&lt;key&gt;; an empty record time shows the 0 rank sprite.
    /// </summary>
    void ShowLeagueRaceRank()
    {
        //리그 레이스 순위
        foreach (KeyValuePair<short, player_league_race_rank_table_info> rankTable in LeagueManager.instance.all_race_rank_table.GetAllRaceRankTable())
        {
            // rank and bestRecordTime are reset for every race table; only the player's own entry
            // writes them.
            int rank = 0;
            long playerNo = 0;
            int bestRecordTime = 0;
            foreach (KeyValuePair<short, player_league_race_rank_info> rank_info in rankTable.Value.GetLeagueRaceRankTable())
            {
                uint high = (uint)rank_info.Value.GetPropTable((short)GamePropType.PLAYER_NO_HIGH);
                uint low = (uint)rank_info.Value.GetPropTable((short)GamePropType.PLAYER_NO);
                playerNo = ((long)high << 32) | (long)low;

                int recordTime = rank_info.Value.GetPropTable((short)GamePropType.RECORD_TIME);

                if (playerNo == AuthConnector.playerID)
                {
                    rank = rank_info.Key;
                    bestRecordTime = recordTime;
                    Transform trTrack = goTrackList.transform.Find("Track" + rankTable.Key.ToString());
                    if (trTrack == null)
                    {
                        // Skips to the next entry of the same table when there is no matching
                        // track entry.
                        continue;
                    }

                    // IsEmptyRaceTime marks a race the player has no time on, so the rank number
                    // is not shown as earned.
                    if (Common.Util.IsEmptyRaceTime(bestRecordTime))
                    {
                        trTrack.Find("Rank/RankNum").GetComponent<UISprite>().spriteName = "lgue_letset_0";
                    }
                    else
                    {
                        trTrack.Find("Rank/RankNum").GetComponent<UISprite>().spriteName = "lgue_letset_" + rank.ToString();
                    }
                    trTrack.Find("Rank").gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Chooses the reward table by time left: 30 hours left uses the daily rank table, 23 hours
    /// uses the remaining-time table. Each rank becomes a prefLeagueRank row at leagueRankPos[rank]
    /// with every reward type it grants.
    /// </summary>
    void InitLeagueRewardInfo()
    {
        if (LeagueManager.instance.RemainHourInt >= 24) // 하루 이상 남았을 때, 하루 보상을 준다.
        {
            foreach (KeyValuePair<short, game_item_info> rankReward in LeagueManager.instance.daily_rank_reward_table.GetRewardItemTable())
            {
                GameObject goLeagueReward = NGUITools.AddChild(goLeagueRankList, prefLeagueRank);
                goLeagueReward.name = rankReward.Key.ToString();
                goLeagueReward.transform.localPosition = leagueRankPos[rankReward.Key];

                foreach (KeyValuePair<short, int> itemInfo in rankReward.Value.GetItemTable())
                {
                    // Each item type is checked on its own, so an item turns on exactly the widget
                    // for its type and unknown types are skipped.
                    if (itemInfo.Key == (int)GamePropType.COIN)
                    {
                        goLeagueReward.transform.Find("RewardCoin/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardCoin").gameObject.SetActive(true);
                    }

                    if(itemInfo.Key == (int)GamePropType.TROPHY)
                    {
                        goLeagueReward.transform.Find("RewardTrophy/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardTrophy").gameObject.SetActive(true);
                    }

                    if(itemInfo.Key == (int)GamePropType.CLOVER)
                    {
                        goLeagueReward.transform.Find("RewardClover/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardClover").gameObject.SetActive(true);
                    }

                    if (itemInfo.Key == (int)GamePropType.COUPON)
                    {
                        goLeagueReward.transform.Find("RewardCoupon/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardCoupon").gameObject.SetActive(true);
                    }
                }
            }
        }
        else    // 하루 미만 남았을 때, 남은 시간 보상을 준다.
        {
            // Same layout as the daily branch but with the remaining-time reward table.
            foreach (KeyValuePair<short, game_item_info> rankReward in LeagueManager.instance.reward_table_info.GetRewardItemTable())
            {
                GameObject goLeagueReward = NGUITools.AddChild(goLeagueRankList, prefLeagueRank);
                goLeagueReward.name = rankReward.Key.ToString();
                goLeagueReward.transform.localPosition = leagueRankPos[rankReward.Key];

                foreach (KeyValuePair<short, int> itemInfo in rankReward.Value.GetItemTable())
                {
                    if (itemInfo.Key == (int)GamePropType.COIN)
                    {
                        goLeagueReward.transform.Find("RewardCoin/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardCoin").gameObject.SetActive(true);
                    }

                    if (itemInfo.Key == (int)GamePropType.TROPHY)
                    {
                        goLeagueReward.transform.Find("RewardTrophy/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardTrophy").gameObject.SetActive(true);
                    }

                    if (itemInfo.Key == (int)GamePropType.CLOVER)
                    {
                        goLeagueReward.transform.Find("RewardClover/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardClover").gameObject.SetActive(true);
                    }

                    if (itemInfo.Key == (int)GamePropType.COUPON)
                    {
                        goLeagueReward.transform.Find("RewardCoupon/Label").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                        goLeagueReward.transform.Find("RewardCoupon").gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Colors the labels of Track&lt;trackNo&gt; white and every other entry light gray; passing 0
    /// grays all of them.
    /// </summary>
    void ActivateTrackInfo(int trackNo)
    {
        foreach (Transform track in goTrackList.transform)
        {
            UILabel labelLapCount = track.Find("Lap/LapCount").GetComponent<UILabel>();
            UILabel labelTrack = track.Find("TrackName").GetComponent<UILabel>();
            if (track.name == "Track" + trackNo.ToString())
            {
                labelLapCount.color = Color.white;
                labelTrack.color = Color.white;
            }
            else
            {
                labelLapCount.color = colorLightGray;
                labelTrack.color = colorLightGray;
            }
        }
    }

    /// <summary>
    /// Highlights the league rank title, then builds one entry per race with its name, lap count,
    /// hurdle and rain marks, road and weather sprites and thumbnail. Every entry sends its clicks
    /// to OnClick.
    /// </summary>
    IEnumerator InitTrack()
    {
        ActiveLeagueRankBG(true);

        // With two races or fewer the track rank list is covered by its lock overlay.
        if (LeagueManager.instance.leagueRaceInfo.Count <= 2)
        {
            goLockTrackRankList.SetActive(true);
        }
        else
        {
            goLockTrackRankList.SetActive(false);
        }

        foreach(KeyValuePair<short, tellalix.protocol.game_league_race_info> raceInfo in LeagueManager.instance.leagueRaceInfo)
        {
            int raceNo = raceInfo.Key;
            int trackNo = raceInfo.Value.GetTrackInfo().GetPropTable((short)GamePropType.TRACK_TABLE_NO);
            int weather = raceInfo.Value.GetTrackInfo().GetPropTable((short)GamePropType.TRACK_WEATHER);
            int direction = raceInfo.Value.GetTrackInfo().GetPropTable((short)GamePropType.TRACK_DIRECTION);
            int road = raceInfo.Value.GetTrackInfo().GetPropTable((short)GamePropType.TRACK_STATE);
            int lap = raceInfo.Value.GetTrackInfo().GetPropTable((short)GamePropType.LAP);
            int hurdle = raceInfo.Value.GetTrackInfo().GetPropTable((short)GamePropType.HURDLE);

            GameObject goTrack = NGUITools.AddChild(goTrackList, prefTrackInfo);
            goTrack.transform.localPosition = racePos[raceNo];
            goTrack.name = "Track" + raceNo.ToString();

            // AddComponent is enough here because the clone is new; target and function name send
            // its clicks to OnClick, which reads the entry's "Track<n>" name.
            UIButtonMessage message = goTrack.AddComponent<UIButtonMessage>();
            message.target = gameObject;
            message.functionName = "OnClick";

            UILabel labelLap = goTrack.transform.Find("Lap/Label").GetComponent<UILabel>();
            UILabel labelLapCount = goTrack.transform.Find("Lap/LapCount").GetComponent<UILabel>();
            UILabel labelTrack = goTrack.transform.Find("TrackName").GetComponent<UILabel>();
            UISprite spriteRoad1 = goTrack.transform.Find("Road1").GetComponent<UISprite>();
            UISprite spriteRoad2 = goTrack.transform.Find("Road2").GetComponent<UISprite>();
            UITexture texTrack = goTrack.transform.Find("Thumbnail").GetComponent<UITexture>();

            labelTrack.text = GarageDataManager.GetTrackName(trackNo, direction, weather, hurdle);
            labelTrack.gameObject.SetActive(true);

            labelLapCount.text = lap.ToString();
            labelLap.text = "Lap";
            goTrack.transform.Find("Lap").gameObject.SetActive(true);

            if(hurdle > 0)
            {
                goTrack.transform.Find("Hurdle").gameObject.SetActive(true);
            }
            else
            {
                goTrack.transform.Find("Hurdle").gameObject.SetActive(false);
            }

            if(weather == (int)WeatherType.RAIN)
            {
                goTrack.transform.Find("Rain").gameObject.SetActive(true);
            }
            else
            {
                goTrack.transform.Find("Rain").gameObject.SetActive(false);
            }

            // Road states 1 and 2 choose Road1's sprite by weather and put a fixed sprite on
            // Road2. State 3 sets both sprites by weather. A weather other than DAY or RAIN blanks
            // the sprite names, and any other road value leaves both sprites as the prefab had
            // them.
            if (road == 1)
            {
                if(weather == (int)WeatherType.DAY)
                {
                    spriteRoad1.spriteName = "comm_trac_m_info3";
                }
                else if(weather == (int)WeatherType.RAIN)
                {
                    spriteRoad1.spriteName = "comm_trac_m_info1";
                }
                else
                {
                    spriteRoad1.spriteName = string.Empty;
                }
                spriteRoad1.gameObject.SetActive(true);

                spriteRoad2.spriteName = "comm_trac_m_info6";
                spriteRoad2.gameObject.SetActive(true);
            }
            else if (road == 2)
            {
                if (weather == (int)WeatherType.DAY)
                {
                    spriteRoad1.spriteName = "comm_trac_m_info2";
                }
                else if (weather == (int)WeatherType.RAIN)
                {
                    spriteRoad1.spriteName = "comm_trac_m_info0";
                }
                else
                {
                    spriteRoad1.spriteName = string.Empty;
                }
                spriteRoad1.gameObject.SetActive(true);

                spriteRoad2.spriteName = "comm_trac_m_info6";
                spriteRoad2.gameObject.SetActive(true);
            }
            else if (road == 3)
            {
                if (weather == (int)WeatherType.DAY)
                {
                    spriteRoad1.spriteName = "comm_trac_m_info3";
                    spriteRoad2.spriteName = "comm_trac_m_info2";
                }
                else if (weather == (int)WeatherType.RAIN)
                {
                    spriteRoad1.spriteName = "comm_trac_m_info1";
                    spriteRoad2.spriteName = "comm_trac_m_info0";
                }
                else
                {
                    spriteRoad1.spriteName = string.Empty;
                    spriteRoad2.spriteName = string.Empty;
                }
                spriteRoad2.gameObject.SetActive(true);
                spriteRoad1.gameObject.SetActive(true);
            }

            // The thumbnail asset name is built from the track table number. The loop waits for
            // each thumbnail, so entries finish one after another.
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_" + trackNo.ToString() + "_s", (Texture2D texture) => {
                texTrack.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                texTrack.mainTexture = texture;
                texTrack.MakePixelPerfect();
                texTrack.gameObject.SetActive(true);
            }));
        }
    }

    /// <summary>
    /// First placement view: highlights the bronze row, puts the arrow on it and plays Clip_first
    /// with the new class name. OK is enabled only when the clip finishes, through
    /// OnLeagueFirstShowFinish.
    /// </summary>
    IEnumerator ShowFirstLeagueClass()
    {
        isShowLeagueClass = true;
        while (isShowLoadingScreen)
        {
            yield return new WaitForSeconds(0.2f);
        }

        Transform trClassRoot = trPanelGrade.Find("Class");
        for (int classNo = 1; classNo <= 6; classNo++)
        {
            Transform trClass = trClassRoot.Find(classNo.ToString());
            if (trClass == null)
            {
                continue;
            }
            trClass.Find("Label").GetComponent<UILabel>().text = Localization.Localize(LeagueManager.instance.GetClassNoKey(classNo));

            if (classNo == (int)LeagueManager.LeagueClassNo.LEAGUE_CLASSNO_BRONZE)
            {
                trClass.Find("Label").GetComponent<UILabel>().color = Color.white;
                trClass.Find("prefab_lgue_grade_cell").gameObject.SetActive(false);
                trClass.Find("prefab_lgue_grade_cell_on").gameObject.SetActive(true);

                // Keeps the arrow's x and moves only its y to the stored height of the bronze row.
                trPanelGrade.Find("Arrow").localPosition = new Vector3(trPanelGrade.Find("Arrow").localPosition.x, arrowPos[classNo], 0);
            }
            else
            {
                trClass.Find("Label").GetComponent<UILabel>().color = ColorManager.color_3;
            }
        }

        // Waits a frame after the row changes before the animation object is set up.
        yield return new WaitForEndOfFrame();

        Transform trAnim = trPanelGrade.Find("prefab_league_first");
        string clipName = "Clip_first";

        UILabel labelGradeText = trAnim.Find("grade_new_Label").GetComponent<UILabel>();
        labelGradeText.text = LeagueManager.instance.classNoStringLocal;

        trPanelGrade.gameObject.SetActive(true);
        trAnim.gameObject.SetActive(true);
        Animator animator = trAnim.GetComponent<Animator>();
        yield return new WaitForEndOfFrame();

        ActiveAnimation aa = ActiveAnimation.Play(animator, clipName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        // The final true makes the finish callback one-shot, so it is removed after it runs once.
        EventDelegate.Add(aa.onFinished, OnLeagueFirstShowFinish, true);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Lets the player close the first placement view once the animation has played.
    /// </summary>
    public void OnLeagueFirstShowFinish()
    {
        trPanelGrade.Find("OK").GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Marks the previous class, then picks the up, down or stay clip by comparing classNo with
    /// lastClassNo. A larger classNo counts as a promotion. When the clip ends, OnAniFinish moves
    /// the arrow to the new class.
    /// </summary>
    IEnumerator ShowLeagueClass()
    {
        isShowLeagueClass = true;
        while (isShowLoadingScreen)
        {
            yield return new WaitForSeconds(0.2f);
        }

        Transform trClassRoot = trPanelGrade.Find("Class");
        for (int classNo = 1; classNo <= 6; classNo++)
        {
            Transform trClass = trClassRoot.Find(classNo.ToString());
            if(trClass == null)
            {
                continue;
            }
            trClass.Find("Label").GetComponent<UILabel>().text = Localization.Localize(LeagueManager.instance.GetClassNoKey(classNo));
            if (LeagueManager.instance.lastClassNo == classNo)
            {
                trClass.Find("Label").GetComponent<UILabel>().color = Color.white;
                trClass.Find("prefab_lgue_grade_cell").gameObject.SetActive(false);
                trClass.Find("prefab_lgue_grade_cell_on").gameObject.SetActive(true);

                trPanelGrade.Find("Arrow").localPosition = new Vector3(trPanelGrade.Find("Arrow").localPosition.x, arrowPos[classNo], 0);
            }
            else
            {
                trClass.Find("Label").GetComponent<UILabel>().color = ColorManager.color_3;
            }
        }

        yield return new WaitForEndOfFrame();

        UILabel labelDesc = trPanelGrade.Find("Desc").GetComponent<UILabel>();
        Transform trAnim = null;
        string clipName = string.Empty;

        // The step count is the absolute difference: lastClassNo 2 and classNo 4 give "2" followed
        // by the stair text and the grade-up text.
        if (LeagueManager.instance.classNo > LeagueManager.instance.lastClassNo)
        {
            labelDesc.text = Mathf.Abs(LeagueManager.instance.classNo - LeagueManager.instance.lastClassNo) + Localization.Localize("LUI_LEAGUEGRADE_STAIR") + " " + Localization.Localize("LABEL_GRADE_UP");

            trAnim = trPanelGrade.Find("prefab_league_up");
            clipName = "Clip_up";
            trAnim.Find("emblem_cover/Label").GetComponent<UILabel>().text = Localization.Localize("LABEL_GRADE_UP");
            trAnim.Find("grade_old_Label").GetComponent<UILabel>().text = Localization.Localize(LeagueManager.instance.GetClassNoKey(LeagueManager.instance.lastClassNo));
            trAnim.Find("grade_new_Label").GetComponent<UILabel>().text = LeagueManager.instance.classNoStringLocal;
        }
        else if (LeagueManager.instance.classNo < LeagueManager.instance.lastClassNo)
        {
            // The down clip keeps its new-grade label under shield_new, unlike the up clip.
            labelDesc.text = Mathf.Abs(LeagueManager.instance.classNo - LeagueManager.instance.lastClassNo) + Localization.Localize("LUI_LEAGUEGRADE_STAIR") + " " + Localization.Localize("LABEL_GRADE_DOWN");

            trAnim = trPanelGrade.Find("prefab_league_down");
            clipName = "Clip_down";
            trAnim.Find("emblem_cover/Label").GetComponent<UILabel>().text = Localization.Localize("LABEL_GRADE_DOWN");
            trAnim.Find("grade_old_Label").GetComponent<UILabel>().text = Localization.Localize(LeagueManager.instance.GetClassNoKey(LeagueManager.instance.lastClassNo));
            trAnim.Find("shield_new/grade_new_Label").GetComponent<UILabel>().text = LeagueManager.instance.classNoStringLocal;

        }
        else if(LeagueManager.instance.classNo == LeagueManager.instance.lastClassNo)
        {
            // NewNormalLeagueEnter is read once and cleared here, so only the first stay view
            // after entering a new normal league uses the grade-up label.
            trAnim = trPanelGrade.Find("prefab_league_stay");
            clipName = "Clip_stay";

            if(LeagueManager.instance.NewNormalLeagueEnter)
            {
                trAnim.Find("emblem_cover/Label").GetComponent<UILabel>().text = Localization.Localize("LABEL_GRADE_UP");
                LeagueManager.instance.NewNormalLeagueEnter = false;
            }
            else
            {
                trAnim.Find("emblem_cover/Label").GetComponent<UILabel>().text = Localization.Localize("LABEL_GRADE_SAME");
            }

            trAnim.Find("Grade_Label").GetComponent<UILabel>().text = LeagueManager.instance.classNoStringLocal;
        }

        // The three comparisons cover every case, so trAnim holds one of the three animation
        // objects.
        trPanelGrade.gameObject.SetActive(true);
        trAnim.gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();

        Animator animator = trAnim.GetComponent<Animator>();
        ActiveAnimation aa = ActiveAnimation.Play(animator, clipName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        // One-shot callback: OnAniFinish runs once per play.
        EventDelegate.Add(aa.onFinished, OnAniFinish, true);
    }

    public void OnAniFinish()
    {
        StartCoroutine(TweenClass());
    }

    /// <summary>
    /// Waits 1 s after the clip. If the class is unchanged, it only enables OK. Otherwise it tweens
    /// the arrow for 0.5 s to the new class's stored height, and OnClassTweenFinish completes the
    /// change.
    /// </summary>
    IEnumerator TweenClass()
    {
        yield return new WaitForSeconds(1.0f);
        if(LeagueManager.instance.classNo == LeagueManager.instance.lastClassNo)
        {
            trPanelGrade.Find("OK").GetComponent<BoxCollider>().enabled = true;
            yield break;
        }

        Transform trArrow = trPanelGrade.Find("Arrow");
        Vector3 dstPos = new Vector3(trArrow.localPosition.x, arrowPos[LeagueManager.instance.classNo], 0);
        TweenPosition twPos = TweenPosition.Begin(trArrow.gameObject, 0.5f, dstPos);
        EventDelegate.Add(twPos.onFinished, OnClassTweenFinish);
    }

    /// <summary>
    /// Moves the highlight from the previous class row to the new one. OK is enabled, and a
    /// promotion also shows the particles and plays the star sound.
    /// </summary>
    public void OnClassTweenFinish()
    {
        Transform trClassRoot = trPanelGrade.Find("Class");
        for (int classNo = 1; classNo <= 6; classNo++)
        {
            Transform trClass = trClassRoot.Find(classNo.ToString());
            if (trClass == null)
            {
                continue;
            }
            if (LeagueManager.instance.lastClassNo == classNo)
            {
                trClass.Find("Label").GetComponent<UILabel>().color = ColorManager.color_3;
                trClass.Find("prefab_lgue_grade_cell").gameObject.SetActive(true);
                trClass.Find("prefab_lgue_grade_cell_on").gameObject.SetActive(false);
            }

            if (LeagueManager.instance.classNo == classNo)
            {
                trClass.Find("Label").GetComponent<UILabel>().color = Color.white;
                trClass.Find("prefab_lgue_grade_cell_on").gameObject.SetActive(true);
                trClass.Find("prefab_lgue_grade_cell").gameObject.SetActive(false);
            }
        }

        trPanelGrade.Find("OK").GetComponent<BoxCollider>().enabled = true;

        if (LeagueManager.instance.classNo > LeagueManager.instance.lastClassNo)
        {
            trPanelGrade.Find("Particle").gameObject.SetActive(true);
            UISoundEffectPlayer.PlayClip(EffectName.STAR_DUST);
        }
    }

    public void OnCloseClass()
    {
        StartCoroutine(ChangeClassCloseButton());
    }

    /// <summary>
    /// The collider is turned off first so a second tap cannot start another close. The panel is
    /// destroyed, so no class view can open again on this instance.
    /// </summary>
    IEnumerator ChangeClassCloseButton()
    {
        trPanelGrade.Find("OK").GetComponent<BoxCollider>().enabled = false;
        UISoundEffectPlayer.PlayClip(EffectName.BASIC);
        yield return new WaitForSeconds(0.1f);

        NGUITools.Destroy(trPanelGrade.gameObject);
        isShowLeagueClass = false;
    }

    /// <summary>
    /// Removes all four popup handlers so the next popup does not call this screen's handlers left
    /// over from an earlier one; removing a handler that was never added does nothing.
    /// </summary>
    void RemovePopupDelegate()
    {
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
        popupUIManager.pushPopupCloseBtn -= OnOkBtn;
        popupUIManager.pushChoosePopupLeftBtn -= OnLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= OnRightBtn; 
    }

    /// <summary>
    /// FIRST_NORMAL popups (fatal errors and league end) return to the main menu, NONE does
    /// nothing, and any other type, such as NORMAL from a class reward error, reruns the summary
    /// request, whose success sets enableClick again.
    /// </summary>
    public void OnOkBtn(int popupType)
    {
        RemovePopupDelegate();

        if(popupType == (int)PopupUIManager.PopupType.FIRST_NORMAL)
        {
            StartCoroutine(LoadPanel("UIMain", "Main"));
            return;
        }
        else if(popupType == (int)PopupUIManager.PopupType.NONE)
        {
            return;
        }

        StartCoroutine(RequestSummary());
    }

    /// <summary>
    /// Both choice buttons only restore input and drop the popup handlers.
    /// </summary>
    public void OnLeftBtn(int popupType)
    {
        enableClick = true;
        RemovePopupDelegate();
    }

    public void OnRightBtn(int popupType)
    {
        enableClick = true;
        RemovePopupDelegate();
    }

    /// <summary>
    /// Shows the error code in a single-button popup and subscribes OnOkBtn to its button. isBack
    /// chooses FIRST_NORMAL, which leaves the screen on OK, or NORMAL, which retries the summary.
    /// </summary>
    public void ShowErrorResult(int resultCode, bool isBack)
    {
        string title = Localization.Localize("ERROR_POPUP_TITLE");
        string mgs = string.Format(Localization.Localize("ERROR_CODE"), resultCode);

        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        if(isBack)
        {
            popupUIManager.OpenSinglePopup(title, mgs, Localization.Localize("OK"), (int)PopupUIManager.PopupType.FIRST_NORMAL); // 첫번째 버튼은 데이터 실패시 리플레쉬 요청떔에 에러나서 메인으로 보냄.
        }
        else
        {
            popupUIManager.OpenSinglePopup(title, mgs, Localization.Localize("OK"), (int)PopupUIManager.PopupType.NORMAL);
        }
    }

    /// <summary>
    /// Even a successful reload ends at the main menu: the league-end popup uses FIRST_NORMAL, and
    /// both its OK and close buttons go to OnOkBtn.
    /// </summary>
    public void OnReloadLeagueData(int result)
    {
        if(result != ErrorCode.SUCCESS)
        {
            ShowErrorResult(result, true);
            LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
            isShowLoadingScreen = false;
            return;
        }

        string message = Localization.Localize("LUI_LEAGUE_END");
        string title = Localization.Localize("TITLE_LEAGUE");

        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        popupUIManager.pushPopupCloseBtn += OnOkBtn;
        popupUIManager.OpenSinglePopup(title, message, Localization.Localize("OK"), (int)PopupUIManager.PopupType.FIRST_NORMAL);
        LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);
        isShowLoadingScreen = false;
    }


    void Update()
    {

    }

    /// <summary>
    /// Ignored while input is gated. Sets isShowWroldRank so the back key is ignored until
    /// OnWorldRankClose, and turns touch off until the load coroutine runs.
    /// </summary>
    public void OnClickWorldRankDetailButton()
    {
        if (!enableClick)
        {
            return;
        }

        enableClick = false;

        isShowWroldRank = true;
        MainMenuManager.EnableTouch(false);
        StartCoroutine(ShowWorldRankDetailButtonEffect());
    }

    /// <summary>
    /// Same gating as the world rank button, but loads the season rank view.
    /// </summary>
    public void OnClickSeasonRankDetailButton()
    {
        if (!enableClick)
        {
            return;
        }

        enableClick = false;

        isShowWroldRank = true;
        MainMenuManager.EnableTouch(false);
        StartCoroutine(ShowSeasonRankDetailButtonEffect());
    }

    /// <summary>
    /// Waits 0.1 s, then loads the world rank view. Unlike LoadPanel this keeps BackEvent
    /// subscribed and hands the new view a reference to this screen.
    /// </summary>
    IEnumerator ShowWorldRankDetailButtonEffect()
    {
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(LoadWorldRank("UIWorldRank", "LeagueWorldRank"));
    }

    IEnumerator ShowSeasonRankDetailButtonEffect()
    {
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(LoadSeasonRank("UIWorldRank", "LeagueSeasonRank"));
    }

    /// <summary>
    /// Restores input and lets the back key work normally again.
    /// </summary>
    public void OnWorldRankClose()
    {
        enableClick = true;

        isShowWroldRank = false;
    }

    /// <summary>
    /// Shows "#rank" from the player's season rank when it is nonzero and the player's own entry is
    /// in the table; a missing table or rank 0 shows the unranked label.
    /// </summary>
    void ShowSeasonRank()
    {
        player_world_rank_table_info mySeasonWorldRankInfo = LeagueManager.instance.seasonLocal;

        int myURanking = mySeasonWorldRankInfo == null ? 0 : mySeasonWorldRankInfo.GetPlayerRank();

        if (myURanking != 0)
        {
            foreach (KeyValuePair<int, player_world_rank_info> userInfo in mySeasonWorldRankInfo.GetRankTable())
            {
                uint lowUno = (uint)userInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO);
                uint highUno = (uint)userInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO_HIGH);
                long playerNo = ((long)highUno << 32) | (long)lowUno;

                // The labels change only when the player's own entry is found; a nonzero rank
                // without that entry leaves them untouched.
                if (playerNo == AuthConnector.playerID)
                {
                    UILabel labelWorldRank = goSeasonRank.transform.Find("Label_worldRank_cnt").GetComponent<UILabel>();
                    GameObject go_unRankedLabel = goSeasonRank.transform.Find("Label_unRanked").gameObject;
                    labelWorldRank.text = "#" + myURanking.ToString();
                    labelWorldRank.gameObject.SetActive(true);
                    go_unRankedLabel.SetActive(false);
                }
            }
        }
        else
        {
            GameObject go_worldRank_cnt = goSeasonRank.transform.Find("Label_worldRank_cnt").gameObject;
            GameObject go_unRankedLabel = goSeasonRank.transform.Find("Label_unRanked").gameObject;
            go_worldRank_cnt.SetActive(false);
            go_unRankedLabel.SetActive(true);
        }
    }

    /// <summary>
    /// Looks up the player's world rank for one track key. TryGetValue sets the out value to null
    /// when the key is absent, so myURanking becomes 0 and the unranked label with no suffix is
    /// shown.
    /// </summary>
    void ShowWorldRank(int trackUniqNo)
    {
        player_world_rank_table_info mybestWorldRankInfo = new player_world_rank_table_info();

        LeagueManager.instance.leagueWorldRankTopDic.TryGetValue(trackUniqNo, out mybestWorldRankInfo);

        player_world_rank_table_info mybestWorldRank = new player_world_rank_table_info();

        LeagueManager.instance.leagueWorldRankLocalDic.TryGetValue(trackUniqNo, out mybestWorldRank);

        int myURanking = mybestWorldRank == null ? 0 : mybestWorldRank.GetPlayerRank();

        if (myURanking != 0)
        {
            foreach (KeyValuePair<int, player_world_rank_info> userInfo in mybestWorldRank.GetRankTable())
            {
                uint lowUno = (uint)userInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO);
                uint highUno = (uint)userInfo.Value.GetPropTable((short)GamePropType.PLAYER_NO_HIGH);
                long playerNo = ((long)highUno << 32) | (long)lowUno;

                if (playerNo == AuthConnector.playerID)
                {
                    UILabel labelWorldRank = m_goWorldRankButton.transform.Find("Label_worldRank_cnt").GetComponent<UILabel>();
                    GameObject go_suffixLabel = m_goWorldRankButton.transform.Find("Label_suffix").gameObject;
                    GameObject go_unRankedLabel = m_goWorldRankButton.transform.Find("Label_unRanked").gameObject;
                    labelWorldRank.text = "#" + myURanking.ToString();
                    labelWorldRank.gameObject.SetActive(true);
                    go_suffixLabel.SetActive(true);
                    go_unRankedLabel.SetActive(false);
                }
            }
        }
        else
        {
            GameObject go_worldRank_cnt = m_goWorldRankButton.transform.Find("Label_worldRank_cnt").gameObject;
            GameObject go_suffixLabel = m_goWorldRankButton.transform.Find("Label_suffix").gameObject;
            GameObject go_unRankedLabel = m_goWorldRankButton.transform.Find("Label_unRanked").gameObject;
            go_worldRank_cnt.SetActive(false);
            go_suffixLabel.SetActive(false);
            go_unRankedLabel.SetActive(true);
        }
    }

    /// <summary>
    /// true shows the highlighted title sprite, used while the league rank view is active; false
    /// shows the plain one.
    /// </summary>
    void ActiveLeagueRankBG(bool active)
    {
        UISprite spriteLeagueRank = goLeagueRank.GetComponent<UISprite>();

        if (active)
        {
            spriteLeagueRank.spriteName = "lgue_main_title_on";
        }
        else
        {
            spriteLeagueRank.spriteName = "lgue_main_title";
        }
    }

    /// <summary>
    /// 0 means no track, so that side is skipped: (2, 3) resets Track2 and highlights Track3, and
    /// (0, 1) only highlights Track1. A nonzero number with no matching entry throws.
    /// </summary>
    void ChangeTrackBG(int currentActiveNo, int newActiveNo)
    {
        if (currentActiveNo > 0)
        {
            Transform trTrack = goTrackList.transform.Find("Track" + currentActiveNo.ToString());
            UISprite spriteBG = trTrack.Find("Background").GetComponent<UISprite>();

            spriteBG.spriteName = "lgue_main_tab";
        }

        if (newActiveNo > 0)
        {
            Transform trTrack = goTrackList.transform.Find("Track" + newActiveNo.ToString());
            UISprite spriteBG = trTrack.Find("Background").GetComponent<UISprite>();

            spriteBG.spriteName = "lgue_main_tab_on";
        }
    }

    /// <summary>
    /// Race mode and garage mode are set before the garage screen loads, because that screen is
    /// entered for a league race.
    /// </summary>
    IEnumerator StartButtonEffect()
    {
        MainMenuManager.EnableTouch(false);

        GameManager.raceMode = GameManager.RaceMode.RACE_LEAGUE;
        GameManager.isGarageMode = false;

        yield return StartCoroutine(LoadPanel("UIDualGarage", "DualGarage"));
    }

    /// <summary>
    /// Touch is turned off here; LoadPanel turns it back on when it starts loading the main menu.
    /// </summary>
    IEnumerator ChangeBackButton(GameObject goButton)
    {
        MainMenuManager.EnableTouch(false);

        yield return StartCoroutine(LoadPanel("UIMain", "Main"));
    }

    IEnumerator ChangeHistoryButton(GameObject goButton)
    {
        MainMenuManager.EnableTouch(false);

        yield return StartCoroutine(LoadPanel("UILeague", "LeagueHistory"));
    }

    /// <summary>
    /// Forward slides the league rank panel from x = 0 off to screenWidth and grays its tab label.
    /// Reverse slides it back, whitens the label and restores input when the one-shot finish
    /// callback runs. The tween is disabled while from, to and duration are set so it does not play
    /// mid-setup.
    /// </summary>
    void TweenPanelLeagueRank(bool forward)
    {
        TweenPosition tweenPosition = NGUITools.AddMissingComponent<TweenPosition>(goPanelLeagueRank);
        tweenPosition.enabled = false;
        tweenPosition.from = new Vector3(0, 0, 0);
        tweenPosition.to = new Vector3(screenWidth, 0, 0);
        tweenPosition.duration = 0.1f;

        tweenPosition.enabled = true;
        if (forward)
        {
            tweenPosition.PlayForward();
            goPanelLeft.transform.Find("LeagueRank/Label").GetComponent<UILabel>().color = colorLightGray;
        }
        else
        {
            EventDelegate.Add(tweenPosition.onFinished, OnTweenPalenLeagueRankFinish, true);
            tweenPosition.PlayReverse();
            goPanelLeft.transform.Find("LeagueRank/Label").GetComponent<UILabel>().color = Color.white;
        }
    }

    void OnTweenPalenLeagueRankFinish()
    {
        enableClick = true;
    }

    /// <summary>
    /// Forward slides the season rank badge in from x = -900 to -360 over 0.1 s; reverse slides it
    /// back out.
    /// </summary>
    void TweenSeasonRank(bool forward)
    {
        TweenPosition tweenPosition = NGUITools.AddMissingComponent<TweenPosition>(goSeasonRank);
        tweenPosition.enabled = false;
        tweenPosition.from = new Vector3(-900, -280, 0);
        tweenPosition.to = new Vector3(-360, -280, 0);
        tweenPosition.duration = 0.1f;

        tweenPosition.enabled = true;
        if (forward)
        {
            tweenPosition.PlayForward();
        }
        else
        {
            tweenPosition.PlayReverse();
        }
    }

    /// <summary>
    /// Forward slides the track rank panel in from screenWidth to 0 and restores input when it
    /// finishes; reverse slides it out. If the panel is inactive, nothing plays and no finish
    /// callback is added.
    /// </summary>
    void TweenPanelTrackRank(bool forward)
    {
        if (!goPanelTrackRank.activeSelf)
        {
            return;
        }

        TweenPosition tweenPosition = NGUITools.AddMissingComponent<TweenPosition>(goPanelTrackRank);
        
        tweenPosition.enabled = false;
        tweenPosition.from = new Vector3(screenWidth, 0, 0);
        tweenPosition.to = new Vector3(0, 0, 0);
        tweenPosition.duration = 0.1f;

        tweenPosition.enabled = true;
        if (forward)
        {
            EventDelegate.Add(tweenPosition.onFinished, OnTweenPanelTrackRankFinish, true);
            tweenPosition.PlayForward();
        }
        else
        {
            tweenPosition.PlayReverse();
        }
    }

    void OnTweenPanelTrackRankFinish()
    {
        enableClick = true;
    }

    /// <summary>
    /// Fills the remaining-time labels and starts the sand clock with the close time cast to int.
    /// hasRecord is true when the player has a non-empty time on any track. Each reward rank is
    /// then written into its Rank&lt;n&gt; row.
    /// </summary>
    public void OnShowDailyReward()
    {
        UILabel labelHour = trPanelDailyRewardPopup.Find("Remain/RemainTime/Sprite/Hour").GetComponent<UILabel>();
        UILabel labelMinute = trPanelDailyRewardPopup.Find("Remain/RemainTime/Sprite/Min").GetComponent<UILabel>();

        labelHour.text = LeagueManager.instance.DailyRemainHour;
        labelMinute.text = LeagueManager.instance.DailyRemainMinute;

        int remainTime = (int)LeagueManager.instance.DailyRemainCloseTime;
        StartCoroutine(trPanelDailyRewardPopup.Find("Remain/RemainTime/SandGlass").GetComponent<SendClockManager>().StartSendClockAnimation(remainTime));

        bool hasRecord = false;
        foreach (KeyValuePair<short, player_league_race_rank_table_info> rankTable in LeagueManager.instance.all_race_rank_table.GetAllRaceRankTable())
        {
            long playerNo = 0;
            foreach (KeyValuePair<short, player_league_race_rank_info> rank_info in rankTable.Value.GetLeagueRaceRankTable())
            {
                uint high = (uint)rank_info.Value.GetPropTable((short)GamePropType.PLAYER_NO_HIGH);
                uint low = (uint)rank_info.Value.GetPropTable((short)GamePropType.PLAYER_NO);
                playerNo = ((long)high << 32) | (long)low;

                if (playerNo == AuthConnector.playerID)
                {
                    int bestRecordTime = rank_info.Value.GetPropTable((short)GamePropType.RECORD_TIME);
                    if (!Common.Util.IsEmptyRaceTime(bestRecordTime))
                    {
                        hasRecord = true;
                    }
                }
            }
        }

        foreach (KeyValuePair<short, game_item_info> rankReward in LeagueManager.instance.daily_rank_reward_table.GetRewardItemTable())
        {
            // Ranks without a Rank<n> child are skipped, so the popup shows only as many rows as
            // it has slots.
            Transform trRank = trPanelDailyRewardPopup.Find("Rank" + rankReward.Key);
            if (trRank == null)
            {
                continue;
            }
            trRank.Find("LabelRank").GetComponent<UILabel>().text = "#" + rankReward.Key;

            // A row is highlighted only when it matches the player's league rank and the player
            // has at least one recorded time; otherwise it keeps the default colors.
            if (rankReward.Key == LeagueManager.instance.leagueRank && hasRecord)
            {
                trRank.Find("LabelClover").GetComponent<UILabel>().color = ColorManager.color_5;
                trRank.Find("LabelCoin").GetComponent<UILabel>().color = ColorManager.color_5;
                trRank.Find("LabelRank").GetComponent<UILabel>().color = ColorManager.color_5;
            }
            else
            {
                // Clover labels get a fixed green, written as 0–255 components divided by 255.
                trRank.Find("LabelClover").GetComponent<UILabel>().color = new Color(88f/255f, 180f/255f, 55f/255f);
                trRank.Find("LabelCoin").GetComponent<UILabel>().color = Color.white;
                trRank.Find("LabelRank").GetComponent<UILabel>().color = Color.white;
            }

            foreach (KeyValuePair<short, int> itemInfo in rankReward.Value.GetItemTable())
            {
                if (itemInfo.Key == (int)GamePropType.CLOVER)
                {
                    trRank.Find("LabelClover").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                }

                if (itemInfo.Key == (int)GamePropType.COIN)
                {
                    trRank.Find("LabelCoin").GetComponent<UILabel>().text = itemInfo.Value.ToString();
                }
            }
        }

        trPanelDailyRewardPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the loading indicator; OnShowClassReward closes it on both success and failure.
    /// </summary>
    void RequestClassReward()
    {
        LoadMenuManager.instance.ShowLoadingProgress();
        LeagueManager.instance.RequestLeagueClassReward(OnShowClassReward);
    }

    /// <summary>
    /// On failure a NORMAL error popup opens; its OK reruns the summary request, which sets
    /// enableClick again. On success input is restored and the panel is filled.
    /// </summary>
    public void OnShowClassReward(int result)
    {
        LoadMenuManager.instance.DestroyBeforeMenu(atlasLeague.name);

        if (result != ErrorCode.SUCCESS)
        {
            ShowErrorResult(result, false);
            return;
        }

        enableClick = true;
        StartCoroutine(SetRewardData());
    }

    /// <summary>
    /// The first call fills every class's toggle label and reward rows, shows the current class's
    /// table, checks its toggle and wires each toggle to swap tables. Later calls only reactivate
    /// the panel.
    /// </summary>
    IEnumerator SetRewardData()
    {
        if (isClassRewardInitialized)
        {
            trPanelClassReward.gameObject.SetActive(true);
            yield break;
        }

        // 게임설정 테이블 정보로 초기화
        foreach(KeyValuePair<short, game_league_reward_table_info> rankClassInfo in LeagueManager.instance.classRewardTable.GetRewardTableInfo())
        {
            // Key -1 is skipped; only class numbers with a matching Toggle<n>/Label child are
            // filled.
            if(rankClassInfo.Key == -1)
            {
                continue;
            }

            Transform trToggle = trPanelClassReward.Find("Toggle" + rankClassInfo.Key + "/Label");
            if(trToggle == null)
            {
                continue;
            }
            trToggle.GetComponent<UILabel>().text = Localization.Localize(LeagueManager.instance.GetClassNoKey(rankClassInfo.Key));
            foreach(KeyValuePair<short, game_item_info> classReward in rankClassInfo.Value.GetRewardItemTable())
            {
                trPanelClassReward.Find("RewardTable" + rankClassInfo.Key + "/" + classReward.Key + "/Rank").GetComponent<UISprite>().spriteName = "lgue_letset_" + classReward.Key;
                foreach(KeyValuePair<short, int> item in classReward.Value.GetItemTable())
                {
                    if(item.Key == (int)GamePropType.TROPHY)
                    {
                        trPanelClassReward.Find("RewardTable" + rankClassInfo.Key + "/" + classReward.Key + "/Reward/Trophy/Count").GetComponent<UILabel>().text = item.Value.ToString();
                    }

                    if(item.Key == (int)GamePropType.COUPON)
                    {
                        trPanelClassReward.Find("RewardTable" + rankClassInfo.Key + "/" + classReward.Key + "/Reward/Coupon/Count").GetComponent<UILabel>().text = item.Value.ToString();
                    }
                }
            }
        }

        // The current class must have a RewardTable<n> child or this lookup throws.
        trPanelClassReward.Find("RewardTable" + LeagueManager.instance.classNo).gameObject.SetActive(true);
        trPanelClassReward.gameObject.SetActive(true);
        // Waits one physics step after activating the panel before setting the toggle state.
        yield return new WaitForFixedUpdate();

        // 게임리그등급 테이블 정보로 Toggle 정보 세팅
        Transform trClassToggle = trPanelClassReward.Find("Toggle" + LeagueManager.instance.classNo);
        // Checks the current class's toggle and shows its checkmark so the open table matches the
        // selected toggle.
        if (trClassToggle != null)
        {
            trClassToggle.GetComponent<UIToggle>().value = true;
            trClassToggle.Find("Checkmark").gameObject.SetActive(true);
        }

        // 델리게이트 세팅
        foreach(KeyValuePair<short, game_league_reward_table_info> rankClassInfo in LeagueManager.instance.classRewardTable.GetRewardTableInfo())
        {
            if(rankClassInfo.Key == -1)
            {
                continue;
            }

            trClassToggle = trPanelClassReward.Find("Toggle" + rankClassInfo.Key);
            if(trClassToggle == null)
            {
                continue;
            }

            // Each toggle shows its own RewardTable and hides the other tables among RewardTable1
            // to RewardTable6. All six tables must exist or collecting the hide list throws.
            UIToggledObjects toggleObject = NGUITools.AddMissingComponent<UIToggledObjects>(trClassToggle.gameObject);
            toggleObject.activate = new List<GameObject>();
            toggleObject.activate.Add(trPanelClassReward.Find("RewardTable" + rankClassInfo.Key).gameObject);
            List<GameObject> goDeactivateList = new List<GameObject>();
            for(int i = 1; i <= 6; i++)
            {
                goDeactivateList.Add(trPanelClassReward.Find("RewardTable" + i).gameObject);
            }
            goDeactivateList.Remove(trPanelClassReward.Find("RewardTable" + rankClassInfo.Key).gameObject);
            toggleObject.deactivate = new List<GameObject>();
            toggleObject.deactivate.AddRange(goDeactivateList);
        }

        // Set only after the whole build succeeds, so a failure partway leaves the next call to
        // build again.
        isClassRewardInitialized = true;
    }

    /// <summary>
    /// Hidden, not destroyed, so SetRewardData can show it again without rebuilding.
    /// </summary>
    public void OnClassRewardClose()
    {
        trPanelClassReward.gameObject.SetActive(false);
    }

    public void OnCloseDailyReward()
    {
        trPanelDailyRewardPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shared click handler, dispatching on the button name. Every branch is ignored while
    /// enableClick is false. Names matching no branch fall through to the LoadPanel call at the
    /// end.
    /// </summary>
    IEnumerator OnClick(GameObject goButton)
    {
        string btnName = goButton.name;

        if (!enableClick)
        {
            yield break;
        }

        string bundleName = string.Empty;
        string assetName = string.Empty;

        if (btnName == "GO")
        {
            StartCoroutine(StartButtonEffect());
            yield break;
        }
        else if (btnName.StartsWith("LeagueRank"))
        {
            // Returns to the league rank view only when a track is selected: the track panel
            // slides out, then after 0.3 s the season badge and league panel slide back in. Input
            // returns when the league panel's tween finishes.
            if (LeagueManager.instance.selectTrackNo == 0)
            {
                yield break;
            }

            enableClick = false;
            ActiveLeagueRankBG(true);
            ActivateTrackInfo(0);
            ChangeTrackBG(LeagueManager.instance.selectTrackNo, 0);
            LeagueManager.instance.selectTrackNo = 0;
            TweenPanelTrackRank(false);

            yield return new WaitForSeconds(0.3f);
            TweenSeasonRank(true);
            TweenPanelLeagueRank(false);
            yield break;
        }
        else if (btnName.StartsWith("Track"))
        {
            // Names Track1 to Track4 map to 1–4, and any other Track name falls back to 1.
            // Clicking the track already selected just restores input.
            enableClick = false;

            int selectTrackNo = 1;

            switch (btnName)
            {
                case "Track1":
                    {
                        selectTrackNo = 1;
                        break;
                    }
                case "Track2":
                    {
                        selectTrackNo = 2;
                        break;
                    }
                case "Track3":
                    {
                        selectTrackNo = 3;
                        break;
                    }
                case "Track4":
                    {
                        selectTrackNo = 4;
                        break;
                    }
            }

            if (LeagueManager.instance.selectTrackNo == selectTrackNo)
            {
                enableClick = true;
                yield break;
            }

            GameManager.raceMode = GameManager.RaceMode.RACE_LEAGUE;

            ActiveLeagueRankBG(false);
            ChangeTrackBG(LeagueManager.instance.selectTrackNo, selectTrackNo);
            TweenSeasonRank(false);
            // From the league view (selectTrackNo 0) the league panel slides away. From another
            // track the track panel slides out. In both cases ShowTrackRank fills the new track,
            // and after 0.1 s the track panel slides in and its finish callback restores input.
            if(LeagueManager.instance.selectTrackNo == 0 && selectTrackNo > 0)
            {
                TweenPanelLeagueRank(true);
                yield return StartCoroutine(ShowTrackRank(selectTrackNo));
                yield return new WaitForSeconds(0.1f);
                TweenPanelTrackRank(true);
            }
            else if(LeagueManager.instance.selectTrackNo > 0 && selectTrackNo > 0)
            {
                TweenPanelTrackRank(false);
                yield return StartCoroutine(ShowTrackRank(selectTrackNo));
                yield return new WaitForSeconds(0.1f);
                TweenPanelTrackRank(true);
            }

            // Updated last, so the tweens and ChangeTrackBG above still see the previous
            // selection.
            LeagueManager.instance.selectTrackNo = selectTrackNo;

            yield break;
        }
        else if (btnName == "Back")
        {
            // Input stays off because the screen is being replaced.
            StartCoroutine(ChangeBackButton(goButton));

            enableClick = false;
            yield break;
        }
        else if (btnName == "History")
        {
            StartCoroutine(ChangeHistoryButton(goButton.transform.Find("Sprite").gameObject));

            enableClick = false;
            yield break;
        }
        else if (btnName == "ClsReward")
        {
            // Input is restored by OnShowClassReward on success or through the error popup's
            // summary retry.
            enableClick = false;
            RequestClassReward();
            yield break;
        }

        yield return StartCoroutine(LoadPanel(bundleName, assetName));
    }

    /// <summary>
    /// Drops the back-key handler before the screen is replaced and re-enables the touch that
    /// callers turned off, then hands off to LoadMenuManager.LoadUI.
    /// </summary>
    IEnumerator LoadPanel(string bundleName, string assetName)
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
        MainMenuManager.EnableTouch(true);
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, 
            gameObject, atlasLeague, null, true, null));
    }

    /// <summary>
    /// The callback stores this screen on the new view's UILeagueWorldRank component, so the view
    /// must carry one.
    /// </summary>
    IEnumerator LoadWorldRank(string bundleName, string assetName)
    {
        MainMenuManager.EnableTouch(true);
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName,
            gameObject, atlasLeague, null, false, delegate (GameObject newGo)
            {
                newGo.GetComponent<UILeagueWorldRank>().uiLeague = this;
            }));
    }

    /// <summary>
    /// Same as LoadWorldRank, with UILeagueSeasonRank receiving the reference.
    /// </summary>
    IEnumerator LoadSeasonRank(string bundleName, string assetName)
    {
        MainMenuManager.EnableTouch(true);
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName,
            gameObject, atlasLeague, null, false, delegate (GameObject newGo)
            {
                newGo.GetComponent<UILeagueSeasonRank>().uiLeague = this;
            }));
    }

    #region 시즌보상

    // 시즌보상 버튼 클릭
    public void OnClickSeasonRewardButton()
    {
        // Ignored while input is gated; input is restored in both the success and failure branches
        // of the server answer.
        if(enableClick == false)
        {
            return;
        }
        enableClick = false;

        // Requests the season rank reward table. The answer fills one rank row and one reward row
        // per array index and marks the range that holds the player's season rank.
        NetSender<tellalix.protocol.gc_ls_game_league_season_rank_table_req, tellalix.protocol.gc_ls_game_league_season_rank_table_ans> netSender
            = new NetSender<tellalix.protocol.gc_ls_game_league_season_rank_table_req, tellalix.protocol.gc_ls_game_league_season_rank_table_ans>();
        netSender.GetReq().GetRequestInfo().SetPropTable((short)tellalix.protocol.GamePropType.PLATFORM, 1);    // 1 ( 1, 2 ) 안드로이드, iOS 이다.
        netSender.Send((tellalix.protocol.gc_ls_game_league_season_rank_table_ans ans) =>
        {
            int result = ans.GetResult();
            if(result == ErrorCode.SUCCESS)
            {
                tellalix.protocol.game_league_season_rank_reward_table_info rankInfoTable = ans.GetSeasonRankRewardTable();    // 시즌보상 테이블

                // The season rank table must contain keys 1 through the array length, or the
                // indexer throws.
                for(int i = 0; i < m_goSeasonRewardListRank.Length; i++)
                {
                    // 셋팅 - 랭크
                    int startRank = rankInfoTable.GetSeasonRankTable()[(short)(i + 1)].GetPropTable((short)tellalix.protocol.GamePropType.LEAGUE_SEASON_RANK_MIN);   // 첫 랭크
                    int endRank = rankInfoTable.GetSeasonRankTable()[(short)(i + 1)].GetPropTable((short)tellalix.protocol.GamePropType.LEAGUE_SEASON_RANK_MAX);    // 끝 랭크
                    m_goSeasonRewardListRank[i].transform.Find("Label_begin").GetComponent<UILabel>().text = startRank.ToString();                                       // 첫 랭크
                    m_goSeasonRewardListRank[i].transform.Find("Label_end").GetComponent<UILabel>().text = endRank.ToString();                                           // 끝 랭크
                    // Without season data the rank is 0. A row with range 1–10 is then not
                    // checked, while a season rank of 5 would check it.
                    int myState = LeagueManager.instance.seasonLocal == null ? 0 : LeagueManager.instance.seasonLocal.GetPlayerRank();                                  // 나의 랭크
                    if (startRank <= myState && myState <= endRank)
                    {
                        m_goSeasonRewardListRank[i].transform.Find("Sprite_check").gameObject.SetActive(true);
                    }
                    else
                    {
                        m_goSeasonRewardListRank[i].transform.Find("Sprite_check").gameObject.SetActive(false);
                    }

                    // 셋팅 - 보상
                    UISprite spriteItem = m_goSeasonRewardListReward[i].transform.Find("Sprite").GetComponent<UISprite>(); // 보상 - 표시되는 그림
                    UILabel labelCount = m_goSeasonRewardListReward[i].transform.Find("Label").GetComponent<UILabel>();    // 보상 - 표시되는 숫자
                    tellalix.protocol.game_item_info gameItemInfo = rankInfoTable.GetSeasonRankTable()[(short)(i + 1)].GetItemInfo();    // 보상
                    // Each item overwrites the count and the sprite, so when a reward has several
                    // items the last one iterated is what shows.
                    foreach(var item in gameItemInfo.GetItemTable())
                    {
                        // 보상갯수, 그림 보이기
                        labelCount.text = item.Value.ToString();    // 보상갯수
                        // Item types not listed keep the sprite left from before.
                        switch(item.Key)                            // 그림
                        {
                            case (int)tellalix.protocol.GamePropType.COIN:
                            {
                                spriteItem.spriteName = "comm_class_coin";
                            }
                            break;

                            case (int)tellalix.protocol.GamePropType.CLOVER:
                            {
                                spriteItem.spriteName = "comm_class_clover";
                            }
                            break;

                            case (int)tellalix.protocol.GamePropType.TROPHY:
                            {
                                spriteItem.spriteName = "comm_class_cup";
                            }
                            break;

                            case (int)tellalix.protocol.GamePropType.GAS:
                            {
                                spriteItem.spriteName = "comm_class_gas";
                            }
                            break;

                            case (int)tellalix.protocol.GamePropType.COUPON:
                            {
                                spriteItem.spriteName = "comm_class_coupon";
                            }
                            break;
                        }
                    }
                }

                enableClick = true;
                m_goSeasonRewardPopup.SetActive(true);
            }
            else
            {
                enableClick = true;
            }
        });
    }

    // 시즌보상 - 닫기 버튼 클릭
    public void OnCloseSeasonRewardPopup()
    {
        // Only hides the popup; the next open request fills it again.
        m_goSeasonRewardPopup.SetActive(false);
    }

    #endregion
}
