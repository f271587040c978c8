/*
 * Shows another player's profile popup. RequestUserDetailInfo asks the server for that player's
 * profile, copies the level, nickname, league, clan and crew data into fields, then starts
 * OpenDetailPopup. That coroutine fills the labels, waits while SetCrewInfo loads the driver and
 * mechanic icons one after the other, and then activates the popup. The clickEnable flag blocks a
 * new request or a back-key close while one is in progress. Closing by button, OK or back key
 * clears both icon textures and hides the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;
using Common;

public class UIUserInfoPopupManager : MonoBehaviour
{
    public GameObject m_goUserInfo;
    public GameObject m_goClanInfo;
    public GameObject m_goBaseInfo;
    public GameObject m_goLeagueInfo;
    public UITexture m_txDriverIcon;
    public UITexture m_txMechanicIcon;

    /// <summary>
    /// Profile values copied from the server answer; they are kept only so that the OpenDetailPopup
    /// coroutine can read them after the answer callback.
    /// </summary>
    int playerLv;
    string playerNick;
    int leagueClassNo;
    int leagueSeasonRank;
    string clanName;
    int clanRank;
    player_crew_table_info crewTable;
    /// <summary>
    /// Cleared when a request starts and set again once the popup opens or closes, or when the
    /// server answers with anything other than success.
    /// </summary>
    private bool clickEnable = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Uses activeInHierarchy, so it also returns false when the popup object is active but one of
    /// its parents is not.
    /// </summary>
    public bool IsActivated()
    {
        if (m_goUserInfo.activeInHierarchy == false)
            return false;
        return true;
    }

    /// <summary>
    /// Does nothing when the popup is hidden or clickEnable is false; it clears the flag before
    /// closing, and CloseButtonAction sets it back to true.
    /// </summary>
    public void OnBackKey()
    {
        if (m_goUserInfo.activeInHierarchy == false)
            return;

        if (clickEnable == false)
            return;

        clickEnable = false;
        CloseButtonAction();
    }

    /// <summary>
    /// Performs the same steps as CloseButtonAction.
    /// </summary>
    public void OnClickOKButton()
    {
        m_txDriverIcon.mainTexture = null;
        m_txMechanicIcon.mainTexture = null;

        m_goUserInfo.SetActive(false);
        clickEnable = true;
    }

    /// <summary>
    /// Unlike OnBackKey, this does not check clickEnable before closing.
    /// </summary>
    public void OnClickCloseButton()
    {
        CloseButtonAction();
    }
    private void CloseButtonAction()
    {
        // Drops the crew icon textures of the player just shown; SetCrewInfo assigns new ones the
        // next time the popup opens.
        m_txDriverIcon.mainTexture = null;
        m_txMechanicIcon.mainTexture = null;

        m_goUserInfo.SetActive(false);
        clickEnable = true;
    }



    /// <summary>
    /// Returns at once while clickEnable is false, so repeated taps before the popup opens or the
    /// request fails send no second request.
    /// </summary>
    public void RequestUserDetailInfo(long targetPlayerNo)
    {
        if (clickEnable == false)
            return;
        clickEnable = false;

        // The request carries the current money info, a GD table entry set to 1 and the target
        // player number.
        var sender = new NetSender<gc_ls_player_profile_req, gc_ls_player_profile_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        sender.GetReq().GetRequestInfo().SetPropTable((sbyte)PlayerTableType.GD, 1);
        sender.GetReq().SetPlayerNo(targetPlayerNo);
        sender.Send((ans) =>
        {
            // Only SUCCESS fills the fields and opens the popup. Any other result clears the loading
            // indicator and frees clicks again.
            short result = ans.GetResult();

            if (result == ErrorCode.SUCCESS)
            {
                playerLv = ans.GetInfo().GetPropTable((short)PlayerPropType.LEVEL__VALUE);
                playerNick = ans.GetInfo().GetTextTable((short)PlayerTextType.NICK_NAME);
                leagueClassNo = ans.GetInfo().GetPropTable((short)PlayerPropType.LAST_CLASS_NO);
                leagueSeasonRank = ans.GetInfo().GetPropTable((short)PlayerPropType.WEEKLY_RANK);
                clanName = ans.GetInfo().GetTextTable((short)PlayerTextType.CLAN_NAME);
                clanRank = ans.GetInfo().GetPropTable((short)PlayerPropType.CLAN_RANKING);
                crewTable = new player_crew_table_info(ans.GetInfo().GetCrewTableInfo());

                // Opening runs as a coroutine because the crew icons load asynchronously and the
                // popup waits for them.
                StartCoroutine(OpenDetailPopup());
            }
            else
            {
                LoadMenuManager.instance.DestroyBeforeMenu(string.Empty);
                clickEnable = true;
            }
        });
    }

    /// <summary>
    /// Fills the text labels at once, then yields on SetCrewInfo, which itself yields on both icon
    /// loads, so the popup becomes visible only after both icons have loaded.
    /// </summary>
    IEnumerator OpenDetailPopup()
    {
        SetBaseInfo();
        SetLeagueInfo();
        SetClanInfo();
        yield return StartCoroutine(SetCrewInfo());

        yield return new WaitForEndOfFrame();
        m_goUserInfo.SetActive(true);
        LoadMenuManager.instance.DestroyBeforeMenu(string.Empty);

        clickEnable = true;
    }

    void SetBaseInfo()
    {
        //닉네임, Lv
        UILabel label_nick = m_goBaseInfo.transform.Find("Label_nick").GetComponent<UILabel>();
        // Child paths must match the popup's hierarchy; if a child is missing, Find returns null
        // and the GetComponent call on it throws.
        UILabel label_lv = m_goBaseInfo.transform.Find("Sprite_lv/Label_value").GetComponent<UILabel>();
        label_nick.text = playerNick;
        label_lv.text = playerLv.ToString();
    }

    void SetLeagueInfo()
    {
        //클래스, 시즌랭크
        UILabel label_class_name = m_goLeagueInfo.transform.Find("Label_class_name").GetComponent<UILabel>();
        UILabel label_season_rank = m_goLeagueInfo.transform.Find("Label_season_rank").GetComponent<UILabel>();
        // A class number of 0 hides both league labels; the season rank appears only when the
        // class number and the rank are both nonzero.
        if (this.leagueClassNo == 0)
        {
            label_class_name.gameObject.SetActive(false);
            label_season_rank.gameObject.SetActive(false);
        }
        else
        {
            label_class_name.gameObject.SetActive(true);
            // The displayed class name is a localized string looked up by a key that LeagueManager
            // derives from the class number.
            label_class_name.text = Localization.Localize(LeagueManager.instance.GetClassNoKey(this.leagueClassNo));

            if (this.leagueSeasonRank == 0)
            {
                label_season_rank.gameObject.SetActive(false);
            }
            else
            {
                label_season_rank.gameObject.SetActive(true);
                // A weekly rank of 12 shows as #12.
                label_season_rank.text = "#" + this.leagueSeasonRank.ToString();
            }
        }
    }

    void SetClanInfo()
    {
        //클랜이름, 순위
        UILabel label_clan_name = m_goClanInfo.transform.Find("Label_clan_name").GetComponent<UILabel>();
        UILabel label_clan_rank = m_goClanInfo.transform.Find("Label_clan_rank").GetComponent<UILabel>();

        // An empty clan name hides both clan labels; the clan rank appears only with a name and a
        // nonzero rank, for example rank 3 shows as #3.
        if (this.clanName.Length == 0)
        {
            label_clan_name.gameObject.SetActive(false);
            label_clan_rank.gameObject.SetActive(false);
        }
        else
        {
            label_clan_name.gameObject.SetActive(true);
            label_clan_name.text = clanName;

            if (this.clanRank == 0)
            {
                label_clan_rank.gameObject.SetActive(false);
            }
            else
            {
                label_clan_rank.gameObject.SetActive(true);
                label_clan_rank.text = "#" + this.clanRank.ToString();
            }
        }
    }

    /// <summary>
    /// Picks the driver and the mechanic from the crew table by kind, ignores other kinds and
    /// expects both to be present; it loads the mechanic icon only after the driver icon has
    /// finished.
    /// </summary>
    IEnumerator SetCrewInfo()
    {
        UISprite driver_icon_back = m_txDriverIcon.transform.Find("Sprite_crew_frame").GetComponent<UISprite>();
        UISprite mechanic_icon_back = m_txMechanicIcon.transform.Find("Sprite_crew_frame").GetComponent<UISprite>();
        UILabel driver_lv = m_txDriverIcon.transform.Find("Label_lv").GetComponent<UILabel>();
        UILabel mechanic_lv = m_txMechanicIcon.transform.Find("Label_lv").GetComponent<UILabel>();
        UITexture driver_fameLv = driver_icon_back.transform.Find("Sprite_crew_fame_level").GetComponent<UITexture>();
        UITexture mechanic_fameLv = mechanic_icon_back.transform.Find("Sprite_crew_fame_level").GetComponent<UITexture>();
        UILabel driver_nick = driver_icon_back.transform.Find("Label_crew_nick").GetComponent<UILabel>();

        player_crew_info drvInfo = null, MchnInfo = null;

        foreach (var pair in crewTable.GetCrewTable())
        {
            player_crew_info crew = pair.Value;
            switch ((crew_kind)pair.Key)
            {
                case crew_kind.DRIVER:                   
                    drvInfo = crew;
                    break;
                case crew_kind.MECHANIC:
                    MchnInfo = crew;
                    break;
                default:
                    break;
            }
        }

        string driverSkind = CrewDataManager.instance.GetShortKindName(drvInfo.GetPropTable((int)crew_prop_table.SKIND));
        int driverLevel = drvInfo.GetPropTable((int)crew_prop_table.LEVEL);
        int driverIcon = drvInfo.GetPropTable((int)crew_prop_table.ICON);
        string driverNickName = drvInfo.GetTextTable((int)crew_text_table.NICKNAME);
        int driverFameLevel = drvInfo.GetPropTable((int)crew_prop_table.FAME);
        int driverState = drvInfo.GetPropTable((int)crew_prop_table.STATE);
        // A positive fame level picks a framed sprite named with the level, so fame 3 gives
        // icom_driver_m_3, and hides the fame texture; 0 or less uses icom_driver_n and shows it.
        if (driverFameLevel > 0)
        {
            driver_icon_back.spriteName = "icom_driver_m_" + driverFameLevel;
            driver_fameLv.gameObject.SetActive(false);
        }
        else
        {
            driver_icon_back.spriteName = "icom_driver_n";
            driver_fameLv.gameObject.SetActive(true);
        }
        // The callback skips the update if the icon component has been destroyed before the
        // texture arrived; the returned value is yielded below to wait for the load.
        var load0 = AssetBundleManager.instance.LoadTexture(driverSkind, driverIcon.ToString(),
            delegate(Texture2D texture)
            {
                if (m_txDriverIcon != null)
                {
                    // Each load assigns a newly created material using the Unlit/Transparent
                    // Colored shader before setting the texture.
                    m_txDriverIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    m_txDriverIcon.mainTexture = texture;

                    // The frame color of the fame texture comes from the crew state value.
                    CrewDataManager.instance.SetCrewFrameColor(driver_fameLv, driverState);
                }
            }
        );

        driver_nick.text = driverNickName;
        driver_lv.text = driverLevel.ToString();
        // Waits for the driver icon before reading the mechanic data, so the two loads do not
        // overlap.
        yield return load0;

        string mechanicSkind = CrewDataManager.instance.GetShortKindName(MchnInfo.GetPropTable((int)crew_prop_table.SKIND));
        int mechanicLevel = MchnInfo.GetPropTable((int)crew_prop_table.LEVEL);
        int mechanicIcon = MchnInfo.GetPropTable((int)crew_prop_table.ICON);
        string mechanicNickName = MchnInfo.GetTextTable((int)crew_text_table.NICKNAME);
        int mechanicFameLevel = MchnInfo.GetPropTable((int)crew_prop_table.FAME);
        int mechanicState = MchnInfo.GetPropTable((int)crew_prop_table.STATE);
        
        if (mechanicFameLevel > 0)
        {
            mechanic_icon_back.spriteName = "icom_driver_m_" + mechanicFameLevel;
            mechanic_fameLv.gameObject.SetActive(false);
        }
        else
        {
            mechanic_icon_back.spriteName = "icom_driver_n";
            mechanic_fameLv.gameObject.SetActive(true);
        }
        var load1 = AssetBundleManager.instance.LoadTexture(mechanicSkind, mechanicIcon.ToString(),
            delegate(Texture2D texture)
            {
                if (m_txMechanicIcon != null)
                {
                    m_txMechanicIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    m_txMechanicIcon.mainTexture = texture;

                    CrewDataManager.instance.SetCrewFrameColor(mechanic_fameLv, mechanicState);
                }
            }
        );

        mechanic_lv.text = mechanicLevel.ToString();
        yield return load1;
    }
}
