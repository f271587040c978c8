using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using tellalix.protocol;

/// <summary>
/// Singleton that caches cup class, season and rank data from the server and answers UI queries
/// from that cache; most getters assume RequestGameCup has already succeeded.
/// </summary>
public class CupManager : MonoBehaviour
{
    private int mSelectClassNo = -1;
    private int mSelectCupNo = -1;
    private game_cup_class_table_info m_CupClassInfo = null;
    private game_cup_season_info m_CupSeasonInfo = null;
    private player_cup_rank_summary_table_info mCupRankSummaryTable = null;
    private player_cup_history_rank_summary_table_info mCupHistoryRankSummaryTable = null;

    private static CupManager m_instance = null;
    private int mClassNo = 0;
    private Dictionary<int, int> dicRemainChance = new Dictionary<int, int>();
    private Dictionary<int, int> dicLimitLv = new Dictionary<int, int>();

    private int mSelectCupHistoryNo = 0;

    private int m_myPointLv = 0;
    private int m_myPoint = 0;

    public int t1CouponAcquireCnt = 0;

    /// <summary>
    /// The first instance survives scene loads; any later copy destroys its whole GameObject, so do
    /// not put other components on that object.
    /// </summary>
    private void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static CupManager instance
    {
        get
        {
            return m_instance;
        }
    }

    public int MyPointLv
    {
        get { return m_myPointLv; }
    }

    public int MyOldPointLv
    {
        get { return RankData.instance.CupOldPointLv(); }
    }

    public int MyCurrentPoint
    {
        get { return m_myPoint; }
    }

    public int MyOldPoint
    {
        get { return RankData.instance.CupOldPoint(); }
    }

    public Dictionary<int, int> RemainChance
    {
        get { return dicRemainChance; }
    }

    public Dictionary<int, int> LimitLv
    {
        get { return dicLimitLv; }
    }

    public int SelectCupHistoryNo
    {
        get { return mSelectCupHistoryNo; }
        set { mSelectCupHistoryNo = value; }
    }

    //요청한 클래스 No
    public int SelectClassNo
    {
        get { return mSelectClassNo; }
        set { mSelectClassNo = value; }
    }

    //요청한 컵 No
    public int SelectCupNo
    {
        get { return mSelectCupNo; }
        set { mSelectCupNo = value; }
    }

    //응답으로 받은 데이터의 등급
    public int ClassNo
    {
        get { return mClassNo; }
    }

    public game_cup_class_table_info CupClassInfo
    {
        get { return m_CupClassInfo; }
    }

    public game_cup_season_info CupSeasonInfo
    {
        get { return m_CupSeasonInfo; }
    }

    public player_cup_rank_summary_table_info CupRankSummaryTable
    {
        get { return mCupRankSummaryTable; }
    }

    public player_cup_history_rank_summary_table_info CupHistoryRankSummaryTable
    {
        get { return mCupHistoryRankSummaryTable; }
    }

    /// <summary>
    /// Remove then Add acts as an upsert; Remove on a missing key simply returns false, so this
    /// never throws for duplicates.
    /// </summary>
    public void UpdateRemainChance(int classNo, int remain)
    {
        dicRemainChance.Remove(classNo);
        dicRemainChance.Add(classNo, remain);
    }

    // 서버타임 기준 대회 종료 시간
    // true = 대회 종료.
    public bool IsCupClosed(int closeTime)
    {
        // Server time is local time plus the gap stored by SetTimeGap; the cup counts as closed
        // only once that time is strictly past closeTime, so equal means still open.
        int curTime = (int)Common.Util.GetCurTime() + (int)Common.Util.timeGap;

        if (curTime > closeTime)
        {
            return true;
        }

        return false;
    }

    public string GetTotalChance(int chance)
    {
        return Localization.Localize("TITLE_TOTAL_CHANCE") + " " + chance.ToString();
    }

    public string GetRemainChance(int chance)
    {
        return Localization.Localize("TITLE_REMAIN_CHANCE") + " " + chance.ToString();
    }

    // closeTime 기준 남은 시간.
    public string GetRemainTime(int closeTime)
    {
        // Only the largest non-zero unit is shown, e.g. 2 days 5 hours gives the day label with 2;
        // under one minute or already past falls through to the seconds label.
        int days = Common.Util.GetCurTimeGapDays(closeTime);
        int hours = Common.Util.GetCurTimeGapHours(closeTime);
        int minutes = Common.Util.GetCurTimeGapMinutes(closeTime);

        if (days > 0)
        {
            return string.Format(Localization.Localize("LABEL_REMAIN_DAY"), days);
        }
        else if (hours > 0)
        {
            return string.Format(Localization.Localize("LABEL_REMAIN_HOUR"), hours);
        }
        else if (minutes > 0)
        {
            return string.Format(Localization.Localize("LABEL_REMAIN_MIN"), minutes);
        }

        return Localization.Localize("LABEL_REMAIN_SEC");
    }

    public bool IsCarGradeLimitPassed(int carGradeLimit)
    {
        // Takes the first decimal digit of each car key as its grade, e.g. key 304 gives grade 3;
        // true as soon as any owned car matches exactly. Negative keys would yield "-" and make
        // int.Parse throw.
        foreach (KeyValuePair<short, player_car_info> item in DataManager.instance.playerCarDictionary)
        {
            string key = item.Key.ToString();
            string code = key.Remove(1);
            int codeNo = int.Parse(code);
            if (codeNo == carGradeLimit)
            {
                return true;
            }
        }
        return false;
    }

    public string GetCarGradeString(int carGrade)
    {
        if (carGrade == 1)
        {
            return carGrade.ToString() + Localization.Localize("LABEL_LIMIT_GRADE");
        }

        return "1~" + carGrade.ToString() + Localization.Localize("LABEL_LIMIT_GRADE");
    }

    public string GetClassString(int classNo)
    {
        if (classNo == 1)
        {
            return Localization.Localize("CUP_LEVEL_1");
        }
        else if (classNo == 2)
        {
            return Localization.Localize("CUP_LEVEL_2");
        }
        else if (classNo == 3)
        {
            return Localization.Localize("CUP_LEVEL_3");
        }
        else if (classNo == 4)
        {
            return Localization.Localize("CUP_LEVEL_4");
        }
        else if (classNo == 5)
        {
            return Localization.Localize("CUP_LEVEL_5");
        }
        else
        {
            return string.Empty;
        }
    }

    //현재 접속 가능한 Class 중 Cup Class 정보
    public string GetEnabledCupClassString(int playerLv)
    {
        // The last class with a cup the player's level reaches wins, so the result depends on the
        // table's iteration order. Returns empty if none qualifies and throws if cup data has not
        // been loaded.
        string levelString = string.Empty;

        foreach (KeyValuePair<short, game_cup_class_info> itemClass in CupClassInfo.GetClassTable())
        {
            foreach (KeyValuePair<short, game_cup_info> itemCup in itemClass.Value.GetCupTable())
            {
                int limitPlayerLevel = itemCup.Value.GetPropTable(game_cup_info.game_cup_info_field.PL);
                if (playerLv >= limitPlayerLevel)
                {
                    levelString = GetClassString(itemClass.Key);
                }
            }
        }

        return levelString;
    }

    /// <summary>
    /// Class numbers are one-based while sprite names are zero-based, so class 1 maps to popup_c0.
    /// </summary>
    public string GetClassShieldName(int classNo)
    {
        if (classNo == 1)
        {
            return "popup_c0";
        }
        else if (classNo == 2)
        {
            return "popup_c1";
        }
        else if (classNo == 3)
        {
            return "popup_c2";
        }
        else if (classNo == 4)
        {
            return "popup_c3";
        }
        else if (classNo == 5)
        {
            return "popup_c4";
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// The icon of a retry reward kind (tellalix.ITEM_TYPE); no reward has no icon.
    /// </summary>
    public string GetPrizeIconName(int itemType)
    {
        if (itemType == (int)tellalix.ITEM_TYPE.GEM) return "league_macha_ruby";
        if (itemType == (int)tellalix.ITEM_TYPE.COIN) return "league_macha_penny";
        return string.Empty;
    }

    public Color GetClassBgColor(int classNo)
    {
        // Expert cups ignore classNo and always use this colour.
        if (ExpertCupManager.instance.isExpertCup)
        {
            return new Color(1f, 0.84313726f, 0f);
        }

        if (classNo == 1)
        {
            return new Color(1f, 0.20784314f, 0.20784314f);//red
        }
        else if (classNo == 2)
        {
            return new Color(0.21960784f, 0.6117647f, 1f);//blue
        }
        else if (classNo == 3)
        {
            return new Color(0.27450982f, 0.78431374f, 0.078431375f);//green
        }
        else if (classNo == 4)
        {
            return new Color(0.99215686f, 0.18431373f, 0.8352941f);//pink
        }
        else if (classNo == 5)
        {
            return new Color(1f, 0.5568628f, 0.08235294f);//orange
        }

        // Unknown classes get default(Color), which is fully transparent black.
        return default(Color);
    }

    public string GetClassLocalizeKey(int classNo)
    {
        if (classNo == 1)
        {
            return "LEVEL_1";
        }
        else if (classNo == 2)
        {
            return "LEVEL_2";
        }
        else if (classNo == 3)
        {
            return "LEVEL_3";
        }
        else if (classNo == 4)
        {
            return "LEVEL_4";
        }
        else if (classNo == 5)
        {
            return "LEVEL_5";
        }
        else
        {
            return string.Empty;
        }
    }

    // 대회 정보요청
    public void RequestGameCup(System.Action<int> OnComplete)
    {
        NetSender<gc_ls_game_expert_cup_v2_req, gc_ls_game_expert_cup_v2_ans>
            request = new NetSender<gc_ls_game_expert_cup_v2_req, gc_ls_game_expert_cup_v2_ans>();

        // Every request in this class sets PT to 1 on its request info before sending.
        request.GetReq().GetRequestInfo().SetPropTable(tellalix.protocol.game_request_info.game_request_info_field.PT, 1);
        request.Send((gc_ls_game_expert_cup_v2_ans answer) =>
        {
            var _answer = answer;
            int result = _answer.GetResult();

            if (result == Common.ErrorCode.SUCCESS)
            {
                m_CupClassInfo = new game_cup_class_table_info(_answer.GetClassTableInfo());
                m_CupSeasonInfo = new game_cup_season_info(_answer.GetCupSeasonInfo());
                m_CupSeasonInfo.SetPointClassRankInfo(new game_cup_season_point_class_rank_info(_answer.GetCupSeasonInfo().GetPointClassRankInfo()));

                m_CupSeasonInfo.SetPointRewardTableInfo(new game_cup_season_point_reward_info(_answer.GetCupSeasonInfo().GetPointRewardTableInfo()));

                foreach (KeyValuePair<short, game_cup_class_info> item in m_CupClassInfo.GetClassTable())
                {
                    int classNo = item.Key;
                    foreach (KeyValuePair<short, game_cup_info> cupItem in item.Value.GetCupTable())
                    {
                        // Called for every cup, so whichever close time comes last in iteration
                        // order sets the gap that IsCupClosed later relies on.
                        Common.Util.SetTimeGap(cupItem.Value.GetPropTable(game_cup_info.game_cup_info_field.CT/*대회종료 시각*/));

                        // With several cups in one class, the last cup's level limit overwrites
                        // earlier ones.
                        int limitLv = cupItem.Value.GetPropTable(game_cup_info.game_cup_info_field.PL);
                        if (dicLimitLv.ContainsKey(classNo))
                        {
                            dicLimitLv.Remove(classNo);
                            dicLimitLv.Add(classNo, limitLv);
                        }
                        else
                        {
                            dicLimitLv.Add(classNo, limitLv);
                        }
                    }
                }

                // The same answer is passed on so the expert cup state stays in step with this
                // cache.
                ExpertCupManager.instance.UpdateExpertCupClassInfo(_answer);
            }

            // OnComplete runs on failure too; cached data is then left as it was.
            OnComplete(result);
        });
    }

    public void RequestCupRankSummary(System.Action<int> OnComplete)
    {
        NetSender<gc_ls_player_expert_cup_rank_summary_req, gc_ls_player_expert_cup_rank_summary_ans>
            request = new NetSender<gc_ls_player_expert_cup_rank_summary_req, gc_ls_player_expert_cup_rank_summary_ans>();

        request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        request.GetReq().GetRequestInfo().SetPropTable(tellalix.protocol.game_request_info.game_request_info_field.PT, 1);
        request.Send((gc_ls_player_expert_cup_rank_summary_ans answer) =>
        {
            var _answer = answer;
            int result = _answer.GetResult();

            if (result == Common.ErrorCode.SUCCESS)
            {
                // ClassNo reflects the class the server returned, which can differ from
                // SelectClassNo.
                mClassNo = _answer.GetAnswerInfo().GetPropTable(tellalix.protocol.player_cup_rank_summary_info.player_cup_rank_summary_info_field.CP);
                mCupRankSummaryTable = new player_cup_rank_summary_table_info(_answer.GetRankSummaryTable());

                m_myPoint = _answer.GetAnswerInfo().GetPropTable(player_cup_rank_summary_info.player_cup_rank_summary_info_field.PT);
                // The first summary seeds the "old" values used by IsPointChanged. At that point
                // m_myPointLv has not yet been recomputed for this answer, so it holds the level
                // from the previous call, or 0.
                if (MyOldPointLv == 0)
                {
                    RankData.instance.SetCupPointOldData(m_myPointLv, m_myPoint);
                }

                // The level becomes the index of the first reward step whose threshold exceeds the
                // player's points. E.g. thresholds 0, 100, 300 with 150 points give level 2. If no
                // step exceeds the points, the previous level is kept. Indices missing from the
                // table are skipped.
                for (int i = 0, count = m_CupSeasonInfo.GetPointRewardTableInfo().GetPointTable().Count; i < count; i++)
                {
                    game_cup_season_reward_info reward = null;
                    m_CupSeasonInfo.GetPointRewardTableInfo().GetPointTable().TryGetValue((short)i, out reward);
                    if (reward == null)
                        continue;
                    int MyPoint = reward.GetPropTable(game_cup_season_reward_info.game_cup_season_reward_info_field.PT);
                    if (MyPoint > m_myPoint)
                    {
                        m_myPointLv = i;
                        break;
                    }
                }

                foreach (KeyValuePair<short, player_cup_rank_table_info> item in mCupRankSummaryTable.GetRankSummaryTable())
                {
                    int cupClax = item.Key;

                    foreach (KeyValuePair<short, player_cup_rank_info> cupItem in item.Value.GetRankTable())
                    {
                        int cupNo = cupItem.Value.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.CN);
                        int grade = cupItem.Value.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.CG);
                        int rank = cupItem.Value.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.RN);

                        int reward = cupItem.Value.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.RC);
                        // The player ID travels as two 32-bit halves; casting to uint first stops
                        // sign extension of the low half from overwriting the high bits in the OR.
                        uint playerIDHIGH = (uint)cupItem.Value.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.H);
                        uint playerIDLOW = (uint)cupItem.Value.GetPropTable(player_cup_rank_info.player_cup_rank_info_field.L);
                        long playerID = ((long)playerIDHIGH << 32) | playerIDLOW;                      

                        // Only the local player's row in each class updates that class's remaining
                        // chances, from the RC field.
                        if (playerID == AuthConnector.playerID)
                        {
                            dicRemainChance.Remove(cupClax);
                            dicRemainChance.Add(cupClax, reward);
                        }
                    }
                }

                // Rank data is also passed on to ExpertCupManager.
                ExpertCupManager.instance.UpdateExpertRankSummary(_answer);
            }

            OnComplete(result);
        });
    }

    /// <summary>
    /// Needs a prior RequestGameCup. Returns 1 if the selected class is absent; otherwise the last
    /// cup's GL wins.
    /// </summary>
    public int GetCarGradeLimit()
    {
        int carGrade = 1;

        game_cup_class_info classData = null;
        if (m_CupClassInfo.GetClassTable((short)mSelectClassNo, out classData))
        {
            foreach (KeyValuePair<short, game_cup_info> itemCup in classData.GetCupTable())
            {
                carGrade = itemCup.Value.GetPropTable(game_cup_info.game_cup_info_field.GL);
            }
        }

        return carGrade;
    }

    /// <summary>
    /// Returns 0 if the selected class is absent; otherwise the last cup's RT wins.
    /// </summary>
    public int GetClassCost()
    {
        int cost = 0;

        game_cup_class_info classData = null;
        if (m_CupClassInfo.GetClassTable((short)mSelectClassNo, out classData))
        {
            foreach (KeyValuePair<short, game_cup_info> itemCup in classData.GetCupTable())
            {
                cost = itemCup.Value.GetPropTable(game_cup_info.game_cup_info_field.RT);
            }
        }

        return cost;
    }

    // 대회 참가 요청
    public void RequestCupJoin(System.Action<int> OnComplete)
    {
        // With no matching class, the join is still sent, with cup number, cost and grade all 0.
        int cupNo = 0;
        int cost = 0;
        int limitCarGrade = 0;
        game_cup_class_info classData = null;
        if (m_CupClassInfo.GetClassTable((short)mSelectClassNo, out classData))
        {
            foreach (KeyValuePair<short, game_cup_info> item in classData.GetCupTable())
            {
                cupNo = item.Key;
                cost = item.Value.GetPropTable(game_cup_info.game_cup_info_field.RT);
                limitCarGrade = item.Value.GetPropTable(game_cup_info.game_cup_info_field.GL);
            }
        }
        NetSender<gc_ls_player_cup_join_req, gc_ls_player_cup_join_ans>
            request = new NetSender<gc_ls_player_cup_join_req, gc_ls_player_cup_join_ans>();

        request.GetReq().GetRequestInfo().SetPropTable(player_cup_rank_info.player_cup_rank_info_field.CL, mSelectClassNo);
        request.GetReq().GetRequestInfo().SetPropTable(player_cup_rank_info.player_cup_rank_info_field.CN, cupNo);
        request.GetReq().GetRequestInfo().SetPropTable(game_cup_info.game_cup_info_field.RT, cost);
        request.GetReq().GetRequestInfo().SetPropTable(game_cup_info.game_cup_info_field.GL, limitCarGrade);
        request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        request.GetReq().GetRequestInfo().SetPropTable(tellalix.protocol.game_request_info.game_request_info_field.PT, 1);
        request.Send((gc_ls_player_cup_join_ans ans) =>
        {
            var _ans = ans;

            int result = _ans.GetResult();
            if (result == Common.ErrorCode.SUCCESS)
            {
                int achieveNo = _ans.GetAnswerInfo().GetPropTable(player_cup_join_info.player_cup_join_info_field.TI);

                if (achieveNo > 0)
                {
                    // Only a positive TI value triggers an achievement report.
                    GoogleAchieveManager.SendAchievement(achieveNo);
                }
                
                int remain = _ans.GetAnswerInfo().GetPropTable(player_cup_rank_info.player_cup_rank_info_field.RC);
                
                dicRemainChance.Remove(mSelectClassNo);
                dicRemainChance.Add(mSelectClassNo, remain);

                // Money is refreshed from the answer so the client matches the server after paying
                // the join cost.
                DataManager.instance.UpdatePlayerMoneyInfo(_ans.GetMoneyInfo().GetPropTable());
            }

            OnComplete(result);
        });
    }

    // 클래스별 순위
    public void RequestCupClassRank(System.Action<int, player_cup_class_rank_table_info> OnComplete)
    {
        int cupNo = 0;
        game_cup_class_info classData = null;

        // The last cup in the selected class is the one queried; 0 if the class is absent.
        if (m_CupClassInfo.GetClassTable((short)mSelectClassNo, out classData))
        {
            foreach (KeyValuePair<short, game_cup_info> item in classData.GetCupTable())
            {
                cupNo = item.Key;
            }
        }

        NetSender<gc_ls_player_cup_class_rank_req, gc_ls_player_cup_class_rank_ans>
            request = new NetSender<gc_ls_player_cup_class_rank_req, gc_ls_player_cup_class_rank_ans>();

        request.GetReq().GetRequestInfo().SetPropTable(player_cup_rank_info.player_cup_rank_info_field.CL, mSelectClassNo);
        request.GetReq().GetRequestInfo().SetPropTable(player_cup_rank_info.player_cup_rank_info_field.CN, cupNo);
        request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        request.GetReq().GetRequestInfo().SetPropTable(tellalix.protocol.game_request_info.game_request_info_field.PT, 1);
        request.Send((gc_ls_player_cup_class_rank_ans ans) =>
        {
            var _ans = ans;
            int result = _ans.GetResult();
            OnComplete(result, _ans.GetRankTable());
        });
    }

    // 히스토리 순위 요청
    public void RequestCupHistoryRank(System.Action<int, player_cup_history_rank_table_info> OnComplete)
    {
        int classNo = 0;
        int cupNo = 0;

        player_cup_history_rank_summary_info summaryInfo = null;
        // Requires RequestCupHistoryRankSummary to have run and SelectCupHistoryNo to be a valid
        // key; otherwise summaryInfo is null and the next line throws.
        mCupHistoryRankSummaryTable.GetRankTable((short)mSelectCupHistoryNo, out summaryInfo);

        classNo = summaryInfo.GetPropTable(player_cup_history_rank_summary_info.player_cup_history_rank_summary_info_field.CL);
        cupNo = summaryInfo.GetPropTable(player_cup_history_rank_summary_info.player_cup_history_rank_summary_info_field.CN);

        NetSender<gc_ls_player_cup_history_rank_req, gc_ls_player_cup_history_rank_ans>
            request = new NetSender<gc_ls_player_cup_history_rank_req, gc_ls_player_cup_history_rank_ans>();

        request.GetReq().GetRequestInfo().SetPropTable(player_cup_history_rank_info.player_cup_history_rank_info_field.CL, classNo);
        request.GetReq().GetRequestInfo().SetPropTable(player_cup_history_rank_info.player_cup_history_rank_info_field.CN, cupNo);
        request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        request.GetReq().GetRequestInfo().SetPropTable(tellalix.protocol.game_request_info.game_request_info_field.PT, 1);
        request.Send((gc_ls_player_cup_history_rank_ans ans) =>
        {
            var _ans = ans;
            int result = _ans.GetResult();

            OnComplete(result, _ans.GetHistoryTable());
        });
    }

    // 대회 전체리스트(내 순위 리스트) 요청
    public void RequestCupHistoryRankSummary(System.Action<int, player_cup_history_rank_summary_table_info> OnComplete)
    {
        NetSender<gc_ls_player_cup_history_rank_summary_req, gc_ls_player_cup_history_rank_summary_ans>
            request = new NetSender<gc_ls_player_cup_history_rank_summary_req, gc_ls_player_cup_history_rank_summary_ans>();

        request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        request.GetReq().GetRequestInfo().SetPropTable(tellalix.protocol.game_request_info.game_request_info_field.PT, 1);
        request.Send((gc_ls_player_cup_history_rank_summary_ans ans) =>
        {
            var _ans = ans;
            int result = _ans.GetResult();

            // The cache is replaced whatever the result code, unlike the other requests.
            mCupHistoryRankSummaryTable = new player_cup_history_rank_summary_table_info(_ans.GetHistorySummaryTable());

            OnComplete(result, _ans.GetHistorySummaryTable());
        });
    }

    /// <summary>
    /// Runs the two requests one after another because the rank summary reads m_CupSeasonInfo,
    /// which the first request fills; it stops at the first failure. Reports the last result code.
    /// </summary>
    public IEnumerator ReloadCupData(System.Action<int> OnComplete)
    {
        int numOfRequest = 2;
        bool pendingReq = false;

        int result = Common.ErrorCode.SUCCESS;

        System.Action<System.Action<int>>[] requestAction = new System.Action<System.Action<int>>[numOfRequest];
        requestAction[0] = RequestGameCup;
        requestAction[1] = RequestCupRankSummary;

        for (int i = 0; i < numOfRequest; i++)
        {
            pendingReq = true;
            // The callback may run after this frame; the flag and result are captured by the
            // closure.
            requestAction[i].Invoke((int ret) =>
            {
                result = ret;
                pendingReq = false;
            });

            //응답 받을때까지 기다린다.
            yield return new WaitForEndOfFrame();
            // Polls every 0.1 s with no timeout, so a request that never answers leaves this
            // coroutine waiting forever.
            while (pendingReq)
            {
                yield return new WaitForSeconds(0.1f);
            }

            if (result != Common.ErrorCode.SUCCESS)
            {
                break;
            }
        }

        OnComplete(result);
    }

    public void RequestRetry(int classNo, int cupNo, int retryItemType, int retryItemCnt, System.Action<int, int> OnComplete)
    {
        NetSender<gc_ls_player_expert_cup_retry_req, gc_ls_player_expert_cup_retry_ans>
            request = new NetSender<gc_ls_player_expert_cup_retry_req, gc_ls_player_expert_cup_retry_ans>();

        request.GetReq().GetRequestInfo().SetPropTable(player_cup_rank_info.player_cup_rank_info_field.CL, classNo);
        request.GetReq().GetRequestInfo().SetPropTable(player_cup_rank_info.player_cup_rank_info_field.CN, cupNo);
        request.GetReq().GetRequestInfo().SetPropTable(game_cup_info.game_cup_info_field.RI, retryItemType);
        request.GetReq().GetRequestInfo().SetPropTable(game_cup_info.game_cup_info_field.RF, retryItemCnt);
        request.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        request.GetReq().GetRequestInfo().SetPropTable(tellalix.protocol.game_request_info.game_request_info_field.PT, 1);
        request.Send((gc_ls_player_expert_cup_retry_ans ans) =>
        {
            var _ans = ans;

            int result = _ans.GetResult();
            int remainChance = 0;

            if (result == Common.ErrorCode.SUCCESS)
            {
                // remainChance stays 0 on failure, and no cached state changes in that case.
                remainChance = _ans.GetAnswerInfo().GetPropTable(player_cup_rank_info.player_cup_rank_info_field.RC);
                DataManager.instance.UpdatePlayerMoneyInfo(_ans.GetMoneyInfo().GetPropTable());
                UpdateRemainChance(classNo, remainChance);
            }

            OnComplete(result, remainChance);
        });
    }

    #region 포인트

    // PT_SEASON_REWARD_INFO_ALL의 PT(누적포인트)값
    // 0 = 0포인트.
    public int GetMyPoint(int lv)
    {
        game_cup_season_reward_info data = null;
        m_CupSeasonInfo.GetPointRewardTableInfo().GetPointTable().TryGetValue((short)lv, out data);

        if(data != null)
        {
            return data.GetPropTable(game_cup_season_reward_info.game_cup_season_reward_info_field.PT);
        }

        return 0;
    }

    public int GetPointRewardType(int lv)
    {
        game_cup_season_reward_info data = null;
        m_CupSeasonInfo.GetPointRewardTableInfo().GetPointTable().TryGetValue((short)lv, out data);

        if (data != null)
        {
            return data.GetPropTable(game_cup_season_reward_info.game_cup_season_reward_info_field.RT);
        }

        return 0;
    }

    public int GetCurrentClassRankPoint(int rank)
    {
        game_cup_season_point_rank_info data = null;
        // Uses the currently selected class, not the class number from the server answer; returns
        // 0 if the class has no row.
        m_CupSeasonInfo.GetPointClassRankInfo().GetClassTable().TryGetValue((short)mSelectClassNo, out data);

        if(data != null)
        {
            return data.GetRankTable((short)rank);
        }

        return 0;
    }

    public bool IsPointChanged()
    {
        // No change is reported before old data exists (old level 0) or when points are equal.
        if (MyOldPoint == MyCurrentPoint || MyOldPointLv == 0)
        {
            return false;
        }

        return true;
    }

    #endregion /포인트
}
