/*
 * Runs a single loading overlay that survives scene loads and is shown between game screens.
 * ShowLoadingScreen activates the object and, by transition type, either just notifies
 * TransitionManager or also starts coroutines. Race starts get a random tip, a random car card and
 * a progress bar; bulk track downloads get rotating tips and a two-slider download view.
 * ShowLoadingProgress follows AssetBundleManager.progress when it is above zero and otherwise
 * fills a simulated bar by progressDelta. HideLoadingScreen clears the rotating-tip flag, speeds
 * up that simulated bar, then after a short delay hides the panels and deactivates the object,
 * which also stops any of its coroutines still running.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class LoadingScreenController : MonoBehaviour
{
    /// <summary>
    /// Transition kinds passed to ShowLoadingScreen and ShowLoadingTips; kinds those switches do
    /// not list, such as LeagueData or EndCup, only activate the object in ShowLoadingScreen and
    /// get general tips in ShowLoadingTips.
    /// </summary>
    public enum LoadingScreenType
    {
        Initail,
        InitialToRace,
        InitialToMain,
        MainToInitial,
        MainToRace,
        RaceToMain,
        StartMission,
        EndMission,
        StartLeague,
        EndLeague,
        StartCup,
        EndCup,
        StartClanBattle,
		StartClanMission,
		LeagueData,
		AllTrackDownload,
        StartPractice
    }

    /// <summary>
    /// Set by the first Awake and read through the instance property; it stays null until some
    /// instance has woken.
    /// </summary>
    private static LoadingScreenController m_instance = null;

    public GameObject goBG = null;
    public GameObject m_goLoadingTip = null;
    public GameObject m_goLoadingProgress = null;

    public UISlider m_sldProgressBar = null;
    public UITexture m_txCarIcon = null;
    public UILabel m_lbTips = null;
    public UILabel m_lbNewTrackDown = null;
    public UISprite m_spCarAttribLeft = null;
    public UISprite m_spCarAttribRight = null;
    public UISprite m_spCarGrade = null;
    public UILabel m_lbCarName = null;
    public UILabel m_lbCarMaxLv = null;
    public UILabel m_lbCarAttribLeft = null;
    public UILabel m_lbCarAttribRight = null;
    public UILabel m_lbCarGrade = null;

    /// <summary>
    /// Polled by ShowAllTrackDownloadingTips before each tip; StopShowLoadingTips clears it so that
    /// loop ends at its next wake-up.
    /// </summary>
    private bool showAllTrackDownloadingTip = false;

    public GameObject goAllTrackProgress = null;

    //preload texture
    public Texture2D initial;
    public Texture2D initialToMain;
    public Texture2D mainToInitial;
    public Texture2D mainToRace;
    public Texture2D raceToMain;
    public Texture2D initailToRace;
    public Texture2D raceToInitial;

    //refresh slider delta value
    private float progressDelta;

    /// <summary>
    /// Pool for the random car card; the thousands digit is the grade shown on the card, e.g. 4011
    /// gives grade 4.
    /// </summary>
    private int[] m_carNoList = { 4011, 4021, 4031, 4051, 4071, 4081, 4091, 4111, 4131, 5011, 5031, 5071, 5091, 5131, 4141, 5141, 4211};

    /// <summary>
    /// The first instance keeps itself across scene loads; any later copy destroys its whole
    /// GameObject, so only one overlay exists.
    /// </summary>
    private void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static LoadingScreenController instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Cycles tips every 10 seconds: MISSION_1 to MISSION_5, then GENERAL_1 to GENERAL_17, then
    /// back to MISSION_1, until the flag is cleared.
    /// </summary>
    IEnumerator ShowAllTrackDownloadingTips()
    {
        showAllTrackDownloadingTip = true;

        int index = 1;

        string tipType = "MISSION_";

        m_goLoadingTip.SetActive(true);

        bool isShowMissionTip = true;

        while (true)
        {
            // Checked before each tip, so after HideLoadingScreen the loop can run up to 10 more
            // seconds before it exits.
            if (!showAllTrackDownloadingTip)
                yield break;

            if (isShowMissionTip == true)
            {
                tipType = "MISSION_";
            }
            else
            {
                tipType = "GENERAL_";
            }

            // show tips with 10 sec interval
            m_lbTips.text = Localization.Localize("TIPS_" + tipType + index);
            
            index++;

            // show next tips
            if (index > 5 && isShowMissionTip == true)
            {
                isShowMissionTip = false;
                index = 1;
            }
            else if (index > 17 && isShowMissionTip == false)
            {

                isShowMissionTip = true;
                index = 1;
            }

            yield return new WaitForSeconds(10);
        }
    }

    /// <summary>
    /// Picks one tip and one random car from m_carNoList; the tip text is set at once, while the
    /// car card and the tip panel appear only after the car icon has loaded.
    /// </summary>
    private void ShowLoadingTips(LoadingScreenType type)
    {

        System.Random rd = new System.Random();
        int tipRange = 0;

        int carIndex = rd.Next(0, m_carNoList.Length);
        int carNo = m_carNoList[carIndex];

        string tipType = "";

        // Next's upper bound is exclusive, so the ranges are mission 1-4, league 1-3, cup 1-4,
        // clan battle 1-7, clan mission 1-5 and general 1-16.
        switch (type)
        {
            case LoadingScreenType.StartMission:
            case LoadingScreenType.AllTrackDownload:

                tipType = "MISSION_";
                tipRange = rd.Next(1, 5);
                break;
            case LoadingScreenType.StartLeague:
              
                tipType = "LEAGUE_";
                tipRange = rd.Next(1, 4);
                break;
            case LoadingScreenType.StartCup:
		  
                tipType = "CUP_";
                tipRange = rd.Next(1, 5);
                break;
            case LoadingScreenType.StartClanBattle:
			
                tipType = "CLANBATTLE_";
                tipRange = rd.Next(1, 8);
                break;
            case LoadingScreenType.StartClanMission:
			
                tipType = "CLANMISSION_";
                tipRange = rd.Next(1, 6);
                break;
            default:

                tipType = "GENERAL_";
                tipRange = rd.Next(1, 17);
                break;
        }

        bool remainder = false;

        // Odd results (1, 3, 5, 7, 9) are half of 0-9, so about half of all calls replace the
        // chosen tip with a general one.
        if (rd.Next(0, 10) % 2 == 1)
        {
            remainder = true;
        }

        if (remainder == true)
        {
            tipType = "GENERAL_";
            tipRange = rd.Next(1, 17);
        }

        m_lbTips.text = Localization.Localize("TIPS_" + tipType + tipRange);
        
        // The callback runs only after the icon texture loads, so the card fields below are filled
        // at that point rather than during this call.
        StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", carNo.ToString(), delegate(Texture2D texture)
        {
            m_txCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            m_txCarIcon.mainTexture = texture;
            m_txCarIcon.gameObject.SetActive(true);

            game_car_info gameCarInfo = GarageDataManager.instance.GetGameCarInfo((short)carNo);

            Dictionary<short, game_car_level_limit_info> levelLimitTable;
            game_car_level_limit_info gameCarInfoLevelLimit = null;
            int maxLevel = 0;

            levelLimitTable = gameCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();

            // Each pass overwrites maxLevel, so the value from the last enumerated entry wins; an
            // empty table leaves it 0.
            foreach (KeyValuePair<short, game_car_level_limit_info> item in levelLimitTable)
            {
                gameCarInfoLevelLimit = item.Value;
                maxLevel = gameCarInfoLevelLimit.GetPropTable((short)371);
            }

            m_lbCarMaxLv.text = "Max Lv " + maxLevel;

            m_lbCarName.text = Localization.Localize(GarageDataManager.GetCarName((short)carNo));
            // Integer division: 5131 / 1000 = 5, giving sprite popup_c4 and label GRADE_5.
            int grade = carNo / 1000;
            m_spCarGrade.spriteName = "popup_c" + (grade - 1);
            m_lbCarGrade.text = Localization.Localize("GRADE_" + grade);

            // Props 472, 474, 473 and 475 equal to 1 add indices 0 to 3 in that order; the switch
            // below maps them to ONROAD, ONROAD_RAIN, OFFROAD and OFFROAD_RAIN.
            List<int> trackTypeAttribList = new List<int>();

            if (gameCarInfo.GetPropTable((short)472) == 1)
            {
                trackTypeAttribList.Add(0);
            }

            if (gameCarInfo.GetPropTable((short)474) == 1)
            {
                trackTypeAttribList.Add(1);
            }

            if (gameCarInfo.GetPropTable((short)473) == 1)
            {
                trackTypeAttribList.Add(2);
            }

            if (gameCarInfo.GetPropTable((short)475) == 1)
            {
                trackTypeAttribList.Add(3);
            }

            // The first entry puts its label on the left and blanks the right; each later entry
            // overwrites both sides with the rain pair for 1 or 3, else the dry pair. So [0, 2]
            // ends as ONROAD/OFFROAD. An empty list activates neither sprite here.
            for (int i = 0; i < trackTypeAttribList.Count; i++)
            {
                if (i == 0)
                {
                    m_spCarAttribRight.gameObject.SetActive(true);
                    m_spCarAttribLeft.gameObject.SetActive(true);
                    switch (trackTypeAttribList[i])
                    {
                        case 0:
                            m_spCarAttribLeft.spriteName = "comm_trac_m_info3";
                            m_lbCarAttribLeft.text = Localization.Localize("ONROAD");
                            break;
                        case 1:
                            m_spCarAttribLeft.spriteName = "comm_trac_m_info1";
                            m_lbCarAttribLeft.text = Localization.Localize("ONROAD_RAIN");
                            break;
                        case 2:
                            m_spCarAttribLeft.spriteName = "comm_trac_m_info2";
                            m_lbCarAttribLeft.text = Localization.Localize("OFFROAD");
                            break;
                        case 3:
                            m_spCarAttribLeft.spriteName = "comm_trac_m_info0";
                            m_lbCarAttribLeft.text = Localization.Localize("OFFROAD_RAIN");
                            break;
                    }
                    m_spCarAttribRight.spriteName = "comm_trac_m_info6";
                    m_lbCarAttribRight.text = string.Empty;
                }
                else
                {
                    m_spCarAttribRight.gameObject.SetActive(true);
                    m_spCarAttribLeft.gameObject.SetActive(true);
                    if (trackTypeAttribList[i] == 1 || trackTypeAttribList[i] == 3)
                    {
                        m_spCarAttribLeft.spriteName = "comm_trac_m_info1";
                        m_spCarAttribRight.spriteName = "comm_trac_m_info0";
                        m_lbCarAttribLeft.text = Localization.Localize("ONROAD_RAIN");
                        m_lbCarAttribRight.text = Localization.Localize("OFFROAD_RAIN");
                    }
                    else
                    {
                        m_spCarAttribLeft.spriteName = "comm_trac_m_info3";
                        m_spCarAttribRight.spriteName = "comm_trac_m_info2";
                        m_lbCarAttribLeft.text = Localization.Localize("ONROAD");
                        m_lbCarAttribRight.text = Localization.Localize("OFFROAD");
                    }
                }
            }

            m_goLoadingTip.SetActive(true);
        }));
    }
    
    /// <summary>
    /// Runs in order: the flag is cleared and progressDelta is raised first, so during the
    /// end-of-frame and 0.5 s waits ShowLoadingProgress can fill the bar in about five 0.1 s ticks
    /// before the panels and the object are turned off.
    /// </summary>
    IEnumerator StopShowLoadingTips()
    {
        // stop showing loading tips coroutine

        showAllTrackDownloadingTip = false;

        this.progressDelta = (float)0.2;

        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds((float)0.5);
        m_goLoadingProgress.SetActive(false);
        m_goLoadingTip.SetActive(false);
        goAllTrackProgress.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The object is activated first because Unity cannot start coroutines on an inactive
    /// GameObject. downloadCount is used only for AllTrackDownload.
    /// </summary>
    public void ShowLoadingScreen(LoadingScreenType type, int downloadCount = 0)
    {
        gameObject.SetActive(true);
        switch (type)
        {
            case LoadingScreenType.RaceToMain:
                {
                    TransitionManager.instance.OnRaceToMainLoadingScreenComplete();
                    break;
                }
            case LoadingScreenType.StartMission:
            case LoadingScreenType.StartLeague:
            case LoadingScreenType.StartCup:
            case LoadingScreenType.StartClanBattle:
            case LoadingScreenType.StartClanMission:
            case LoadingScreenType.StartPractice:
                {
                    // TransitionManager is notified right after the coroutine starts, without
                    // waiting for the bar to fill.
                    ShowLoadingTips(type);
                    StartCoroutine(ShowLoadingProgress(type));
                    TransitionManager.instance.OnMainToRaceLoadingScreenComplete();
                    break;
                }
            case LoadingScreenType.InitialToRace:
                {
                    TransitionManager.instance.OnInitialToRaceLoadingScreenComplete();
                    break;
                }
            case LoadingScreenType.InitialToMain:
                {
                    break;
                }
            case LoadingScreenType.AllTrackDownload:
                {
                    StartCoroutine(ShowAllTrackDownloadingTips());
                    StartCoroutine(ShowTrackDownloadingProgress(downloadCount));
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Ends as soon as the completed count reaches downloadCount, so with 0 it ends at once and the
    /// panel never appears.
    /// </summary>
    IEnumerator ShowTrackDownloadingProgress(int downloadCount)
    {
        m_goLoadingProgress.SetActive(false);
        m_lbNewTrackDown.gameObject.SetActive(false);

        UILabel labelCount = goAllTrackProgress.transform.Find("SliderAll/Label").GetComponent<UILabel>();
        UISlider sliderAll = goAllTrackProgress.transform.Find("SliderAll").GetComponent<UISlider>();
        UILabel labelPercentage = goAllTrackProgress.transform.Find("Slider/Label").GetComponent<UILabel>();
        UISlider slider = goAllTrackProgress.transform.Find("Slider").GetComponent<UISlider>();

        while (true)
        {
            if (AssetBundleManager.instance.trackDownloadCompleteCount >= downloadCount)
                yield break;

            yield return new WaitForSeconds((float)0.1);

            // Shows the item currently downloading: with 2 of 5 done the label reads "3 / 5"; the
            // clamp keeps it at "5 / 5" if the last item finishes during the wait.
            int downloadingCount = AssetBundleManager.instance.trackDownloadCompleteCount + 1;

            if (downloadingCount > downloadCount)
                downloadingCount = downloadCount;

            labelCount.text = downloadingCount + " / " + downloadCount;
            // Overall slider is the completed fraction, e.g. 2 / 5 = 0.4, while the second slider
            // shows the current item's progress.
            sliderAll.value = (float)AssetBundleManager.instance.trackDownloadCompleteCount / (float)downloadCount;
            slider.value = AssetBundleManager.instance.progress;

            goAllTrackProgress.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Real download progress above zero drives the bar and shows the download size label;
    /// otherwise a simulated value grows by progressDelta every 0.1 s and the coroutine ends once
    /// it reaches 1.
    /// </summary>
    IEnumerator ShowLoadingProgress(LoadingScreenType type)
    {
        m_goLoadingProgress.SetActive(false);

        m_sldProgressBar.value = (float)0;
        m_lbNewTrackDown.gameObject.SetActive(false);

        yield return new WaitForSeconds((float)0.2);
        float progressLoading = 0;

        //normal loading speed
        progressDelta = (float)0.005;
        while (true)
        {
            yield return new WaitForSeconds((float)0.1);
            
            float progressDownLoad = AssetBundleManager.instance.progress;
            
			// While downloads report progress the simulated value is not advanced, so it resumes
			// from where it stopped.
			if (progressDownLoad > (float)0)
            {
                m_lbNewTrackDown.text = string.Format(Localization.Localize("NEW_TRACK_DOWNLOADING_LENGTH"), Common.Util.ByteToMB(AssetBundleManager.instance.trackLength));
                m_lbNewTrackDown.gameObject.SetActive(true);
                m_sldProgressBar.value = progressDownLoad;
                m_goLoadingProgress.SetActive(true);

                if ((float)1 == progressDownLoad)
                {
                    progressDownLoad = (float)0;
                }
            }
            else
            {
                if (type == LoadingScreenType.InitialToMain)
                {
                    progressLoading += progressDelta;
                }
                else
                {
                    progressLoading += progressDelta;
                }

                if (progressLoading > (float)0)
                {
                    m_lbNewTrackDown.gameObject.SetActive(false);
                    m_sldProgressBar.value = progressLoading;
                    m_goLoadingProgress.SetActive(true);
                    if (progressLoading >= (float)1)
                    {
                        // The shared level-load progress is reset only here, when the simulated
                        // bar completes.
                        TransitionManager.loadLevelAsyncProgress = (float)0;
                        yield break;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Hiding runs as a coroutine, so the overlay stays visible for about half a second more after
    /// this call returns.
    /// </summary>
    public void HideLoadingScreen()
    {
        StartCoroutine(StopShowLoadingTips());
    }
}
