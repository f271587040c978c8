/*
 * Drives the clan mission screen: it loads the mission atlas, then shows either the list of
 * available missions or one mission's detail, and moves between them on back-key and selection
 * events. Server requests go through the clan mission manager, and each reply arrives in a
 * callback here that fills labels, icons and scroll lists. The mIsEnableKey flag is the shared
 * input lock: it is cleared when a request or popup starts and set again in the matching callback,
 * and user actions return early while it is false. Leaving the screen goes through LoadPanel,
 * which unsubscribes the back-key and popup handlers before the next UI loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tellalix.protocol;

public class UIClanMissionMain : MonoBehaviour
{
    /// <summary>
    /// Which view is active; STATE_NONE means the screen is not ready or is already leaving, and
    /// OnBack ignores input then.
    /// </summary>
    private enum ClanMissionState
    {
        STATE_NONE,
        STATE_CLAN_MISSION_MAIN,
        STATE_CLAN_MISSION_DETAIL
    }

    private ClanMissionState missionState = ClanMissionState.STATE_NONE;

    public UIAtlas atlasClanMissionAtlas;

    public UIPanel panelMain;
    public UIPanel panelClanMissionScrollView;
    public UIPanel panelDetail;
    public UIPanel panelClanMissionDetailScrollView;
    public UIPanel panelRewardPopup;

    public UILabel labelClanBadge;
    public GameObject[] detailResultObject; // 0: 수락 | 1: 유저 미션 없을 때 | 2: 보상 받기
    public GameObject objCategory; //CategoryLabel( 참여중인 미션 ) 

    /// <summary>
    /// Both lists are the same component type, one under the main scroll view's Grid and one under
    /// the detail scroll view's Grid; they are looked up once in InitClanMissionUIManager.
    /// </summary>
    private ClanMissionScrollList clanMissionScrollList;
    private ClanMissionScrollList clanMissionDetailScrollList;

    private ClanManager clanMgr;
    private ClanMissionManager clanMissionMgr;

    /// <summary>
    /// Input lock: false while a server request, scroll build or popup is pending; SelectMission,
    /// StartClanMissionRace, RequestReward, SetPushOption and OnBack do nothing while it is false.
    /// </summary>
    private bool mIsEnableKey = false;

    private int mIsCurPushOption = 0; // 0 : Off | 1 : On
    public GameObject pushOption;
    public UIToggle togglePush;

    /// <summary>
    /// Mission last opened by SelectMission, reused by RequestReward as the mission to claim from.
    /// </summary>
    private int mSelectMissionNo;

    /// <summary>
    /// Race settings of the mission on the detail view, set in OnMissionDetail and handed to the
    /// manager by StartClanMissionRace.
    /// </summary>
    private tellalix.protocol.game_clan_mission_race_info raceInfo;
    /// <summary>
    /// At least two entries are needed, since OnMissionDetail writes indices 0 and 1.
    /// </summary>
    public UISprite[] spriteCarTypeIcon;

    private int mClanMissionLevel;
    private int mRewardBadge;
    private int mRewardTarget; // 0: 성공하지 못한 유저, 1:1등, 2:2 ~ 4등, 3:5등 이후

    /// <summary>
    /// Car type ids for the detail icons, rebuilt from the race info on each detail response.
    /// </summary>
    private List<int> mTrackTypeList = new List<int>();
    
    /// <summary>
    /// Static, so the popup manager found by the first instance is reused by later instances of
    /// this screen.
    /// </summary>
    private static PopupUIManager popupUIManager = null;

    /// <summary>
    /// The atlas load runs as a coroutine, so the UI setup inside it happens on later frames, not
    /// within Start.
    /// </summary>
    void Start()
    {
        StartCoroutine(LoadAtlas());

        // The flag is consumed here: the dark loading progress is shown once and the flag reset so
        // a later entry does not show it again.
        if( GameManager.isPlayClanMission == true )
        {
            LoadMenuManager.instance.ShowDarkLoadingProgress();
            GameManager.isPlayClanMission = false;
        }
    }

    /// <summary>
    /// InitClanMissionUIManager runs only after the atlas texture has been assigned, so the panels
    /// it activates already have their sprites.
    /// </summary>
    IEnumerator LoadAtlas()
    {
        yield return StartCoroutine(LoadAtlasTexture(atlasClanMissionAtlas, "ClanMissionAtlas"));

        InitClanMissionUIManager();

        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CLAN_MISSION_ENTER);

        yield return null;
    }

    /// <summary>
    /// The callback writes the loaded texture into the atlas material, so every sprite using that
    /// atlas picks it up.
    /// </summary>
    IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
    {
        yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName, (texture) =>
        {
            atlas.spriteMaterial.mainTexture = texture;
        } ) );
    }

    /// <summary>
    /// Sets up lookups and event subscriptions, then picks the start view: with a stored mission
    /// number it opens that mission's detail directly, otherwise it requests the mission table.
    /// </summary>
    private void InitClanMissionUIManager()
    {
        // The push toggle stays off and disabled until ShowPushOption runs after the mission list
        // arrives.
        togglePush.value = false;
        togglePush.enabled = false;

        clanMissionMgr = ClanMissionManager.instance;

        BackKeyEventHandler.instance.onBackKeyEvent += OnBack;

        // The null checks keep the Grid lookups from repeating if this runs again on the same
        // instance.
        if( clanMissionScrollList == null )
        {
            UIGrid grid = panelClanMissionScrollView.transform.Find("Grid").GetComponent<UIGrid>();
            clanMissionScrollList = grid.GetComponent<ClanMissionScrollList>();
        }

        if( clanMissionDetailScrollList == null )
        {
            UIGrid grid = panelClanMissionDetailScrollView.transform.Find("Grid").GetComponent<UIGrid>();
            clanMissionDetailScrollList = grid.GetComponent<ClanMissionScrollList>();
        }

        UIPanel popup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        if( popupUIManager == null )
        {
            popupUIManager = popup.GetComponent<PopupUIManager>();
        }

        // These four subscriptions are removed in RemoveDelegate, which LoadPanel calls before
        // leaving the screen.
        popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
        popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;
        popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;

        NGUITools.SetActive(panelMain.gameObject, true);

        // The n0 format adds group separators and no decimals, e.g. 12345 becomes "12,345" under
        // an English culture.
        int count = DataManager.instance.playerClanBadge;
        labelClanBadge.text = string.Format("{0:n0}", count);

        // A nonzero mission number is left in StageManager by SelectMission, so returning to this
        // screen reopens the same mission.
        if( StageManager.instance.clanMissionNo != 0 )
        {
            missionState = ClanMissionState.STATE_CLAN_MISSION_DETAIL;

            // The lock must be open first, because SelectMission returns at once while
            // mIsEnableKey is false.
            mIsEnableKey = true;

            SelectMission(StageManager.instance.clanMissionNo);
        }
        else
        {
            missionState = ClanMissionState.STATE_CLAN_MISSION_MAIN;

            clanMissionMgr.RequestClanMissionTable(OnMissioinList);
        }

        #region Tooltip
        // The help screen is shown only the first time; the tip is then marked as shown so later
        // visits skip it.
        if( RankData.instance.IsToolTipShow(RankData.ToolTipShow.TIP.CLAN_MISSION_01) == false )
        {
            mIsEnableKey = true;

            GameObject Obj = GameObject.Find("UI Root");
            MainMenuManager mainMenuManager = Obj.GetComponent<MainMenuManager>();
            mainMenuManager.uiHelp.Show(UIHelp.HELP_TITLE.CLAN_MISSION);

            RankData.instance.SetToolTipShow(RankData.ToolTipShow.TIP.CLAN_MISSION_01);
        }
        #endregion
    }

    /// <summary>
    /// Counterpart of the subscriptions in InitClanMissionUIManager.
    /// </summary>
    void RemoveDelegate()
    {
        BackKeyEventHandler.instance.onBackKeyEvent -= OnBack;

        popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
        popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
        popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;
        popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
    }

    private void PushChoosePopupLeftBtn(int popupType) { }

    private void PushChoosePopupRightBtn(int popupType) { }

    /// <summary>
    /// Closing a popup, including the bonus popup opened by OpenBonusPopup, reopens input.
    /// </summary>
    private void PushPopupCloseBtn(int popupType)
    {
        mIsEnableKey = true;
    }

    private void PushSinglePopupBtn(int popupType)
    {
        mIsEnableKey = true;
    }

    /// <summary>
    /// When the platform push check fails the whole option is hidden and the toggle stays disabled;
    /// otherwise the toggle shows the stored 0/1 setting.
    /// </summary>
    public void ShowPushOption()
    {
        if( CylarixHubPlugin.IsAndroidPushEnabled() == false )
        {
            pushOption.SetActive(false);
            return;
        }

        pushOption.SetActive(true);
        togglePush.enabled = true;

        if( mIsCurPushOption == 1 )
        {
            togglePush.value = true;
        }
        else
        {
            togglePush.value = false;
        }
    }

    /// <summary>
    /// Handler for toggle changes; because setting togglePush.value elsewhere can also reach here,
    /// the enabled check and lock stop those changes from sending requests.
    /// </summary>
    public void SetPushOption()
    {
        if( togglePush.enabled == false )
            return;

        // While locked, the toggle is put back to the stored setting, so a tap during a pending
        // request is undone and nothing is sent.
        if( mIsEnableKey == false )
        {
            if( mIsCurPushOption == 1 )
            {
                togglePush.value = true;
            }
            else
            {
                togglePush.value = false;
            }

            return;
        }

        // The lock and the disabled toggle keep a second push request from starting until
        // OnCompletePushOption runs.
        mIsEnableKey = false;

        if( togglePush.value == true )
        {
            mIsCurPushOption = 1;
        }
        else
        {
            mIsCurPushOption = 0;
        }

        // The stored setting is sent, not the toggle, so the server request and mIsCurPushOption
        // always agree.
        togglePush.enabled = false;

        clanMissionMgr.RequestClanMissionPush(OnCompletePushOption, mIsCurPushOption);
    }

    /// <summary>
    /// The server's result replaces the local choice, so if the server returns 0 after the user
    /// turned push on, the toggle flips back off.
    /// </summary>
    public void OnCompletePushOption(int result)
    {
        mIsCurPushOption = result;

        if( mIsCurPushOption == 1 )
        {
            togglePush.value = true;
        }
        else
        {
            togglePush.value = false;
        }

        togglePush.enabled = true;

        mIsEnableKey = true;
    }

    /// <summary>
    /// Checks run in a set order: a missing state ignores the key, an open reward popup is closed
    /// even while input is locked, an open help tip blocks the key, and only then does the lock
    /// apply.
    /// </summary>
    public void OnBack()
    {
        if( missionState == ClanMissionState.STATE_NONE )
            return;

        if( panelRewardPopup.gameObject.activeSelf == true )
        {
            CloseRewardPopup();
            return;
        }

        if( GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp.isShowTip == true )
            return;

        if( mIsEnableKey == false )
            return;

        // From the list view the key leaves to the clan screen; from the detail view it returns to
        // the list.
        if( missionState == ClanMissionState.STATE_CLAN_MISSION_MAIN )
        {
            missionState = ClanMissionState.STATE_NONE;

            // Clearing the stored mission number makes the next entry open the list instead of
            // this mission's detail.
            StageManager.instance.clanMissionNo = 0;

            StartCoroutine(LoadPanel("UIClan", "Clanner"));
        }
        else
        {
            // The detail history list is cleared and the main list is requested again, so the lock
            // stays as it is until OnMissioinList and ScrollListComplete reopen it.
            missionState = ClanMissionState.STATE_CLAN_MISSION_MAIN;

            clanMissionDetailScrollList.RemoveScrollList();

            NGUITools.SetActive(panelDetail.gameObject, false);
            NGUITools.SetActive(objCategory, true);

            clanMissionMgr.RequestClanMissionTable(OnMissioinList);
        }
    }

    /// <summary>
    /// Event handlers are removed before the next UI loads, so this screen's handlers no longer
    /// receive back-key or popup events.
    /// </summary>
    private IEnumerator LoadPanel(string bundleName, string assetName)
    {
        RemoveDelegate();

        MainMenuManager.EnableTouch(true);
        yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, atlasClanMissionAtlas));
    }

    /// <summary>
    /// On success stores the push setting, records the highest target among available missions and
    /// builds the scroll list; on failure it only reopens input.
    /// </summary>
    public void OnMissioinList(int result, int pushEnabled)
    {
        if (result == Common.ErrorCode.SUCCESS)
        {
            int recentMissionNo = 0;
            mIsCurPushOption = pushEnabled;

            ShowPushOption();

            // Keeps the largest target value, starting from 0; for targets 3, 7 and 5 the recorded
            // number is 7, and an empty list records 0.
            foreach( tellalix.protocol.game_clan_mission_summary_info info in clanMissionMgr.mClanMissionAvailableList.GetListInfo() )
            {
                if( recentMissionNo < info.GetPropTable((short)game_clan_mission_summary_info.table.target) )
                {
                    recentMissionNo = info.GetPropTable((short)game_clan_mission_summary_info.table.target);
                }
            }

            // The scroll view sits at depth -1 while the list is built and is raised to 3 in
            // ScrollListComplete.
            panelClanMissionScrollView.depth = -1;
            RankData.instance.SetRecentClanMissionNo(recentMissionNo);

            // ScrollListComplete unsubscribes itself, so this handler fires once per list build.
            clanMissionScrollList.scrollListComplete += ScrollListComplete;
            clanMissionScrollList.ShowMissionScrollList();
        }
        else
        {
            mIsEnableKey = true;
        }
    }

    /// <summary>
    /// Input stays locked until the main list has finished building.
    /// </summary>
    private void ScrollListComplete()
    {
        mIsEnableKey = true;
        clanMissionScrollList.scrollListComplete -= ScrollListComplete;
        panelClanMissionScrollView.depth = 3;

        // The previous menu is destroyed only once this screen's content is ready.
        LoadMenuManager.instance.DestroyBeforeMenu(atlasClanMissionAtlas.name);
    }

    /// <summary>
    /// Locks input and requests the mission detail; OnMissionDetail reopens input whatever the
    /// result.
    /// </summary>
    public void SelectMission(int missionNo)
    {
        if( mIsEnableKey == false )
            return;

        mIsEnableKey = false;

        mSelectMissionNo = missionNo;

        // Stored so that returning from a race reopens this mission's detail.
        StageManager.instance.clanMissionNo = mSelectMissionNo;

        clanMissionMgr.RequestClanMissionDetail(mSelectMissionNo, OnMissionDetail);
    }

    /// <summary>
    /// Switches to the detail view and fills it from the manager's mission and race info; on
    /// failure input reopens and the current view stays.
    /// </summary>
    private void OnMissionDetail(int result)
    {
        mIsEnableKey = true;

        if (result == Common.ErrorCode.SUCCESS)
        {
            missionState = ClanMissionState.STATE_CLAN_MISSION_DETAIL;

            clanMissionScrollList.RemoveScrollList();

            NGUITools.SetActive(objCategory, false);
            NGUITools.SetActive(panelDetail.gameObject, true);

            // All result objects are hidden first, so a win/racer combination not matched below
            // leaves none visible.
            foreach( GameObject obj in detailResultObject )
            {
                NGUITools.SetActive(obj, false);
            }

            int target = clanMissionMgr.mMissionInfo.GetPropTable((short)game_clan_mission_summary_info.table.target);
            mClanMissionLevel = clanMissionMgr.mMissionInfo.GetPropTable((short)game_clan_mission_summary_info.table.level);
            int isWinner = clanMissionMgr.mMissionInfo.GetPropTable((short)game_clan_mission_summary_info.table.win);
            int isRacer = clanMissionMgr.mMissionInfo.GetPropTable((short)game_clan_mission_summary_info.table.racer);
            int badge = clanMissionMgr.mMissionInfo.GetPropTable((short)game_clan_mission_summary_info.table.prize_badge);
            int clanMemberCount = clanMissionMgr.mClanMemberCount;
            string creator = clanMissionMgr.mMissionInfo.GetTextTable((short)game_clan_mission_summary_info.table.creator);

            UILabel labelTrackName = panelDetail.gameObject.transform.Find("Label-TrackName").GetComponent<UILabel>();
            UILabel labelLapCount = panelDetail.gameObject.transform.Find("Label-LapCount").GetComponent<UILabel>();
            UILabel labelJoinUserCount = panelDetail.gameObject.transform.Find("Label-JoinUserCount").GetComponent<UILabel>();
            UILabel labelCreatorName = panelDetail.gameObject.transform.Find("Label-CreatorName").GetComponent<UILabel>();
            UILabel labelGoalTime = panelDetail.gameObject.transform.Find("Label-GoalTime").GetComponent<UILabel>();
            UILabel labelTrackLevel = panelDetail.gameObject.transform.Find("Label-TrackLevel").GetComponent<UILabel>();
            UISprite spriteBlock = panelDetail.gameObject.transform.Find("Icon-Block").GetComponent<UISprite>();
            UISprite spriteRain = panelDetail.gameObject.transform.Find("Icon-Rain").GetComponent<UISprite>();
            UITexture textureTrack = panelDetail.gameObject.transform.Find("Texture-Track").GetComponent<UITexture>();

            // Both icons start at type -1, so a slot not filled from mTrackTypeList keeps that
            // icon.
            spriteCarTypeIcon[0].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);
            spriteCarTypeIcon[1].spriteName = GarageDataManager.GetCarTypeIconSpriteName(-1);

            labelTrackLevel.text = string.Format( "Lv {0}", mClanMissionLevel );
            // Shows history entries over clan member count, e.g. 4 histories in a 20 member clan
            // gives "4/20".
            labelJoinUserCount.text = string.Format("{0}/{1}", ClanMissionManager.instance.mMissionHistoryList.GetListInfo().Length, clanMemberCount);

            raceInfo = clanMissionMgr.mMissionInfo.GetRaceInfo();

            int stage = raceInfo.GetPropTable((short)game_clan_mission_race_info.table.sl_stage);
            int isHyper = raceInfo.GetPropTable((short)game_clan_mission_race_info.table.hyper_speed);
            // A hyper_speed value of 2 shows the rain icon; any other value hides it.
            if( isHyper == 2 )
            {
                NGUITools.SetActive(spriteRain.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(spriteRain.gameObject, false);
            }

            // Only an mc_mode value of 1 shows the block icon.
            int isBlock = raceInfo.GetPropTable((short)game_clan_mission_race_info.table.mc_mode);
            if( isBlock == 1 )
            {
                NGUITools.SetActive(spriteBlock.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(spriteBlock.gameObject, false);
            }

            int stageLevel = raceInfo.GetPropTable((short)game_clan_mission_race_info.table.stage_lv);
            int limitLap = raceInfo.GetPropTable((short)game_clan_mission_race_info.table.limit_lap);
            int raceTime = raceInfo.GetPropTable((short)game_clan_mission_race_info.table.race_time);

            // The thumbnail name is built from the stage number, e.g. stage 5 gives
            // "league_stage_5_s".
            string trackName = string.Format("league_stage_{0}_s", stage);
            StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", trackName, (texture) =>
            {
                // The texture arrives later, so the target is checked in case it was destroyed
                // meanwhile.
                if (textureTrack != null)
                {
                    textureTrack.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    textureTrack.mainTexture = texture;
                }
            }));

            // time_attack 3 gives two car types and 1 or 2 give one, each shifted by one when
            // hyper_speed is 2: time_attack 3 with hyper_speed 2 gives [1, 3], time_attack 2
            // without it gives [2]; any other time_attack leaves the list empty.
            mTrackTypeList.Clear();
            if( raceInfo.GetPropTable((short)game_clan_mission_race_info.table.time_attack) == 3 )
            {
                if( raceInfo.GetPropTable((short)game_clan_mission_race_info.table.hyper_speed) == 2 )
                {
                    mTrackTypeList.Add( 1 );
                    mTrackTypeList.Add( 3 );
                }
                else
                {
                    mTrackTypeList.Add( 0 );
                    mTrackTypeList.Add( 2 );
                }
            }
            else if( raceInfo.GetPropTable((short)game_clan_mission_race_info.table.time_attack) == 1 )
            {
                if( raceInfo.GetPropTable((short)game_clan_mission_race_info.table.hyper_speed) == 2 )
                {
                    mTrackTypeList.Add(1);
                }
                else
                {
                    mTrackTypeList.Add(0);
                }
            }
            else if( raceInfo.GetPropTable((short)game_clan_mission_race_info.table.time_attack) == 2 )
            {
                if( raceInfo.GetPropTable((short)game_clan_mission_race_info.table.hyper_speed) == 2 )
                {
                    mTrackTypeList.Add(3);
                }
                else
                {
                    mTrackTypeList.Add(2);
                }
            }

            for( int nCount = 0; nCount < mTrackTypeList.Count; nCount++ )
            {
                spriteCarTypeIcon[nCount].spriteName = GarageDataManager.GetCarTypeIconSpriteName( mTrackTypeList[nCount] );
            }

            labelTrackName.text = GarageDataManager.GetTrackName(stage, stageLevel, isHyper, isBlock);
            labelLapCount.text = string.Format("{0} Lap", limitLap);

            // A win value of 1 shows the enabled reward button; 2 shows it disabled with the same
            // text CloseRewardPopup sets after a claim.
            if( isWinner == 1 )
            {
                NGUITools.SetActive(detailResultObject[2], true);
                UIButton button = detailResultObject[2].transform.Find("Button").GetComponent<UIButton>();
                button.isEnabled = true;

                UILabel labelBtnText = detailResultObject[2].transform.Find("Label-Btn").GetComponent<UILabel>();
                labelBtnText.text = Localization.Localize("BTN_COMISSIONREWARD_2");
            }
            else if( isWinner == 2 )
            {
                NGUITools.SetActive(detailResultObject[2], true);
                UIButton button = detailResultObject[2].transform.Find("Button").GetComponent<UIButton>();

                UILabel labelBtnText = detailResultObject[2].transform.Find("Label-Btn").GetComponent<UILabel>();
                labelBtnText.text = Localization.Localize("BTN_COMISSIONREWARD_4");

                button.isEnabled = false;
            }
            else if( isWinner == 0 && isRacer == 0 )
            {
                // Neither a winner nor a racer: the no-mission object is shown.
                NGUITools.SetActive(detailResultObject[1], true);
            }
            else if( isRacer > 0 && isWinner == 0 )
            {
                // A racer who has not won gets the accept object with the badge reward, e.g. 1500
                // shows "x1,500".
                NGUITools.SetActive(detailResultObject[0], true);

                UILabel labelReward = detailResultObject[0].transform.Find("Label-RewardCount").GetComponent<UILabel>();
                labelReward.text = string.Format("x{0:n0}", badge);
            }

            labelCreatorName.text = creator;
            labelGoalTime.text = Common.Util.RaceTimeToString(raceTime);

            // The flag is cleared before the popup opens, so the bonus popup appears only once per
            // flag set by the manager.
            if( clanMissionMgr.mOpenBonusPopup == 1 )
            {
                clanMissionMgr.mOpenBonusPopup = 0;

                OpenBonusPopup(labelGoalTime.text);
            }

            // The previous menu is destroyed only after the detail view is filled.
            clanMissionDetailScrollList.ShowMissionHistoryList();

            LoadMenuManager.instance.DestroyBeforeMenu(atlasClanMissionAtlas.name);
        }
    }

    /// <summary>
    /// Passes the race settings to the manager and sets the global race mode before loading the
    /// garage; raceInfo is only set after a successful detail response.
    /// </summary>
    public void StartClanMissionRace()
    {
        if( mIsEnableKey == false )
            return;

        mIsEnableKey = false;

        clanMissionMgr.mRaceInfo = raceInfo;
        GameManager.defaultPath = GameManager.DefaultPath.DEFAULT_PATH_MAIN;
        GameManager.raceMode = GameManager.RaceMode.RACE_CLAN_MISSION;
        GameManager.isGarageMode = false;
        StartCoroutine(LoadPanel("UIDualGarage", "DualGarage"));
    }

    /// <summary>
    /// Claims the reward for the mission stored by SelectMission; input stays locked until
    /// OnRewardComplete.
    /// </summary>
    public void RequestReward()
    {
        if( mIsEnableKey == false )
            return;

        mIsEnableKey = false;

        clanMissionMgr.RequestClanMissionObtainReward(OnRewardComplete, mSelectMissionNo);
    }

    /// <summary>
    /// Locks input until the popup's button or close handler reopens it.
    /// </summary>
    private void OpenBonusPopup(string time)
    {
        mIsEnableKey = false;

        string timeText = string.Format(Localization.Localize("COMISSION_FAILBONUS_DESC"), time);

        popupUIManager.OpenSinglePopup(Localization.Localize("COMISSION_FAILBONUS_TITLE"), timeText, Localization.Localize("OK"), (int)PopupUIManager.POPUP_ID.BONUS_CLAN_MISSION);
    }

    /// <summary>
    /// On success the reward popup shows text for the reward tier; input reopens whatever the
    /// result.
    /// </summary>
    public void OnRewardComplete(int result, int rewardBadge, int rewardTarget)
    {
        if (result == Common.ErrorCode.SUCCESS)
        {
            mRewardBadge = rewardBadge;
            mRewardTarget = rewardTarget;

            NGUITools.SetActive(panelRewardPopup.gameObject, true);

            UILabel labelText = panelRewardPopup.gameObject.transform.Find("Label-Desc").GetComponent<UILabel>();
            labelText.text = GetRewardTargetString(mRewardTarget);
        }

        mIsEnableKey = true;
    }

    /// <summary>
    /// Tier 1 uses CLEAR_2, tier 2 CLEAR_1 and tier 3 CLEAR_3, each formatted with mission level
    /// and reward badges; any other tier, such as 0, gives an empty string.
    /// </summary>
    public string GetRewardTargetString(int rewardTarget)
    {
        if( rewardTarget == 1 )
        {
            return string.Format(Localization.Localize("COMISSION_POPUP_CLEAR_2"), mClanMissionLevel, mRewardBadge.ToString());
        }
        else if( rewardTarget == 2 )
        {
            return string.Format(Localization.Localize("COMISSION_POPUP_CLEAR_1"), mClanMissionLevel, mRewardBadge.ToString());
        }
        else if( rewardTarget == 3 )
        {
            return string.Format(Localization.Localize("COMISSION_POPUP_CLEAR_3"), mClanMissionLevel, mRewardBadge.ToString());
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Refreshes the badge count, since the claim may have changed it, and disables the reward
    /// button so it cannot be claimed again from this view.
    /// </summary>
    public void CloseRewardPopup()
    {
        NGUITools.SetActive(panelRewardPopup.gameObject, false);

        int count = DataManager.instance.playerClanBadge;
        labelClanBadge.text = string.Format("{0:n0}", count);

        UIButton button = detailResultObject[2].transform.Find("Button").GetComponent<UIButton>();

        UILabel labelText = detailResultObject[2].transform.Find("Label-Btn").GetComponent<UILabel>();
        labelText.text = Localization.Localize("BTN_COMISSIONREWARD_4");

        button.isEnabled = false;
    }
}
