/*
 * Fills the world-rank popup for a stage race. OpenWorldRankPopup clears the slots and asks
 * StageManager for rankings, with OnWorldRank as the callback. On success, that callback writes
 * the top three entries and the three entries around the player into named child slots and then
 * shows the popup. On failure, it opens an error popup whose OK press unsubscribes its own
 * handler. The detail view loads full scroll lists from the same StageManager tables, and
 * CloseWorldRank empties them.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldRank : MonoBehaviour {

    /// <summary>
    /// Slots are numbered 1 to 3, so loops run while i &lt; 4.
    /// </summary>
    const int RANKER_SLOT_COUNT = 4;
    const int RESULT_SUCCESS = 1;
    const int POPUP_SERVER_ERROR = 1;

    const short PROP_PLAYER_ID = 212;
    const short PROP_PLAYER_ID2 = 213;
    const short PROP_RANK = 435;
    const short PROP_PLAYER_EXP = 303;
    const short PROP_RACE_RESULT_RANK = 324;
    const short PROP_RACE_RESULT_TIME = 361;
    const short PROP_PLAYER_NICKNAME = 403;
    const short PROP_PLAYER_COUNTRY_CODE = 356;

    public GameObject goWorldRankDetail;
    public UIPanel panelWorldRankScrollView;
    public UIPanel panelPlayerRankScrollView;
    private WorldRankingScrollList worldRankingScrollList;
    private WorldRankingScrollList playerRankingScrollList;
    
    GameObject worldRankPopup;
    PopupUIManager popupUIManager;
    
    int m_stageNo = 0;
    int m_raceNo = 0;
    
    void Start () {
        // Throws if no object named "Panel-Popup" with a UIPanel is in the scene. The error popup
        // relies on this lookup.
        UIPanel tempPopupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        popupUIManager = tempPopupPanel.GetComponent<PopupUIManager>();
    }
    
    void Update () {}

    /// <summary>
    /// Clears the text in slots 1 to 3 of both the "topRanker" and "localRanker" groups. Each slot
    /// needs children named "Label_name", "Label_rank" and "Label_time", or Find returns null and
    /// the access throws.
    /// </summary>
    void Init(){
        worldRankPopup = this.gameObject;

        for (int i = 1; i < RANKER_SLOT_COUNT; ++i){
           
            GameObject topRanker = worldRankPopup.transform.Find("topRanker").gameObject;
            GameObject topRankDetail = topRanker.transform.Find((i).ToString()).gameObject;
            UILabel topPlayerName = topRankDetail.transform.Find("Label_name").GetComponent<UILabel>();
            UILabel topPlayerScore = topRankDetail.transform.Find("Label_rank").GetComponent<UILabel>();
            UILabel topRank = topRankDetail.transform.Find("Label_time").GetComponent<UILabel>();
            
            topPlayerName.text = string.Empty;
            topPlayerScore.text = string.Empty;
            topRank.text = string.Empty;

            GameObject localRanker = worldRankPopup.transform.Find("localRanker").gameObject;
            topRankDetail = localRanker.transform.Find((i).ToString()).gameObject;
            topPlayerName = topRankDetail.transform.Find("Label_name").GetComponent<UILabel>();
            topPlayerScore = topRankDetail.transform.Find("Label_rank").GetComponent<UILabel>();
            topRank = topRankDetail.transform.Find("Label_time").GetComponent<UILabel>();
            
            topPlayerName.text = string.Empty;
            topPlayerScore.text = string.Empty;
            topRank.text = string.Empty;
        }
    }

    public void OpenWorldRankPopup(int stage_no, int race_no){
        Init();
        m_stageNo = stage_no;
        m_raceNo = race_no;
        // The request's result code comes back through OnWorldRank.
        StageManager.instance.RequestStageRaceWorldRanking(stage_no, race_no, OnWorldRank);
    }
    
    public void OnWorldRank(int result){
        
        if (result == RESULT_SUCCESS) {
            // A player rank of 0 means the player has no entry, so the surrounding block is
            // skipped.
            int playerRank = StageManager.instance.playerStageWorldRankInfo.GetPlayerRank();
            Dictionary<int, tellalix.protocol.player_world_rank_info> rankTable;
            rankTable = StageManager.instance.playerStageWorldRankInfo.GetRankTable();
            Dictionary<int, tellalix.protocol.player_world_rank_info> rankTable2;
            rankTable2 = StageManager.instance.playerStageRaceSurroundWorldRankInfo.GetRankTable();
            // The top table is keyed by rank, so slot i shows rank i when that key exists; slots
            // with a missing key keep the empty text set by Init.
            for (int i = 1; i < RANKER_SLOT_COUNT; ++i) {
                if (rankTable.ContainsKey(i) == true){
                    uint temppid = (uint)rankTable[i].GetPropTable(PROP_PLAYER_ID2);
                    uint pid = (uint)rankTable[i].GetPropTable(PROP_PLAYER_ID);
                    // The two properties are joined as the high and low 32 bits of the player id.
                    // The uint casts keep a negative int from sign-extending into the high half.
                    long playerID = (((long)temppid) << 32 | (long)pid);
                    
                    int rank = rankTable[i].GetPropTable(PROP_RANK);
                    int expValue = rankTable[i].GetPropTable(PROP_PLAYER_EXP);
                    int raceRank = rankTable[i].GetPropTable(PROP_RACE_RESULT_RANK);
                    int raceTime = rankTable[i].GetPropTable(PROP_RACE_RESULT_TIME);
                    string nickname = rankTable[i].GetTextTable(PROP_PLAYER_NICKNAME);
                    string country = rankTable[i].GetTextTable(PROP_PLAYER_COUNTRY_CODE);

                    GameObject topRanker = worldRankPopup.transform.Find("topRanker").gameObject;
                    GameObject topRankDetail = topRanker.transform.Find((i).ToString()).gameObject;
                    UILabel topPlayerName = topRankDetail.transform.Find("Label_name").GetComponent<UILabel>();
                    UILabel topPlayerScore = topRankDetail.transform.Find("Label_rank").GetComponent<UILabel>();
                    UILabel topRank = topRankDetail.transform.Find("Label_time").GetComponent<UILabel>();

                    // The current player's entry is highlighted: rank and time in red, name in
                    // orange.
                    if (playerID == AuthConnector.playerID) {
                        topPlayerScore.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                        topRank.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                        topPlayerName.color = new Color(1.0f, 0.6352941f, 0.007843138f, 1.0f);
                    }

                    topPlayerName.text = nickname;
                    // "Label_rank" gets the rank and "Label_time" gets the formatted race time,
                    // whatever the local variable names suggest.
                    topPlayerScore.text = rank.ToString();
                    topRank.text = Common.Util.RaceTimeToString(raceTime);
                }
            }

            if (playerRank != 0) {
                for (int i = 1; i < RANKER_SLOT_COUNT; ++i) {
                    int surroundRank = 0;

                    if (playerRank == 1){
                        surroundRank = i;
                    } else {
                        // The window is centred on the player. Rank 5 fills slots with ranks 4, 5
                        // and 6; rank 1 has no rank above it, so it shows 1, 2 and 3.
                        surroundRank = playerRank - 2 + i;
                    }

                    if (rankTable2.ContainsKey(surroundRank) == true) {
                        uint temppid = (uint)rankTable2[surroundRank].GetPropTable(PROP_PLAYER_ID2);
                        uint pid = (uint)rankTable2[surroundRank].GetPropTable(PROP_PLAYER_ID);
                        long playerID = (((long)temppid) << 32 | (long)pid);

                        int rank = rankTable2[surroundRank].GetPropTable(PROP_RANK);
                        int expValue = rankTable2[surroundRank].GetPropTable(PROP_PLAYER_EXP);
                        int raceRank = rankTable2[surroundRank].GetPropTable(PROP_RACE_RESULT_RANK);
                        int raceTime = rankTable2[surroundRank].GetPropTable(PROP_RACE_RESULT_TIME);
                        string nickname = rankTable2[surroundRank].GetTextTable(PROP_PLAYER_NICKNAME);
                        string country = rankTable2[surroundRank].GetTextTable(PROP_PLAYER_COUNTRY_CODE);

                        GameObject localRanker = worldRankPopup.transform.Find("localRanker").gameObject;
                        GameObject localRankDetail = localRanker.transform.Find((i).ToString()).gameObject;
                        UILabel localPlayerName = localRankDetail.transform.Find("Label_name").GetComponent<UILabel>();
                        UILabel localPlayerScore = localRankDetail.transform.Find("Label_rank").GetComponent<UILabel>();
                        UILabel localRank = localRankDetail.transform.Find("Label_time").GetComponent<UILabel>();

                        if (playerID == AuthConnector.playerID) {
                            localPlayerScore.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                            localRank.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                            localPlayerName.color = new Color(1.0f, 0.6352941f, 0.007843138f, 1.0f);
                        }

                        localPlayerName.text = nickname;
                        localPlayerScore.text = rank.ToString();
                        localRank.text = Common.Util.RaceTimeToString(raceTime);
                    }
                }
            }
            // The popup is only shown after the data has been written, and only on success.
            worldRankPopup.SetActive(true);

        } else {
            // Any code other than RESULT_SUCCESS goes to the error popup.
            ShowRaceErrorResult(result);
        }
    }

    public void OnWorldRankDetailButtonClicked()
    {
        goWorldRankDetail.SetActive(true);
        // The scroll list components are looked up once, on the first open, and reused after that.
        if (worldRankingScrollList == null)
        {
            UIGrid uigrid = panelWorldRankScrollView.transform.Find("Grid").GetComponent<UIGrid>();
            worldRankingScrollList = uigrid.GetComponent<WorldRankingScrollList>();
        }

        if (playerRankingScrollList == null)
        {
            UIGrid uigrid = panelPlayerRankScrollView.transform.Find("Grid").GetComponent<UIGrid>();
            playerRankingScrollList = uigrid.GetComponent<WorldRankingScrollList>();
        }

        Dictionary<int, tellalix.protocol.player_world_rank_info> rankTable;
        rankTable = StageManager.instance.playerStageWorldRankInfo.GetRankTable();
        worldRankingScrollList.ShowWorldRankingScrollList(rankTable);

        Dictionary<int, tellalix.protocol.player_world_rank_info> rankTable2;
        rankTable2 = StageManager.instance.playerStageRaceSurroundWorldRankInfo.GetRankTable();
        playerRankingScrollList.ShowPlayerRankingScrollList(rankTable2);
    }

    /// <summary>
    /// Must follow OnWorldRankDetailButtonClicked, since that is where both scroll lists are first
    /// looked up.
    /// </summary>
    public void CloseWorldRank()
    {
        worldRankingScrollList.RemoveScrollList();
        playerRankingScrollList.RemoveScrollList();
        goWorldRankDetail.SetActive(false);
    }


    void RemovePopupDelegate() {
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
    }

    public void OnOkBtn(int popupType) {
        // Each error subscribes once and removes itself here, so repeated errors don't stack
        // handlers.
        RemovePopupDelegate();
    }

    public void ShowRaceErrorResult(int result) {
        string header = Localization.Localize("ERROR_POPUP_TITLE");
        string contents = string.Format(Localization.Localize("ERROR_CODE"), result);

        // The handler is subscribed before the popup opens so that the first OK press reaches it.
        popupUIManager.pushSinglePopupBtn += OnOkBtn;
        popupUIManager.OpenSinglePopup(header, contents, Localization.Localize("OK"), POPUP_SERVER_ERROR);
    }
}
