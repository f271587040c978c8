/*
 * Keeps the client's copy of league state received from the game server and turns it into values
 * and strings for display. Request methods build a NetSender request, and their answer callbacks
 * copy the answer's tables into fields, refresh the player's own rank, points and rating through
 * UpdateLeageuRankTable, and pass the result code to OnComplete. m_leagueProgress chooses which
 * request fields are sent and which league info an answer is read from, and both summary answers
 * overwrite it with the answer's service type. mRemainDateTime, taken from the loaded league's
 * close date, drives most of the countdown properties. RequestPlayerLeagueAllRace and
 * RequestLeagueHistorySummaryData read m_leagueInfo, so a summary or game-league answer, or the
 * leagueInfo setter, must have filled it first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
using System;
using tellalix.protocol;
using DataDic;

/// <summary>
/// Reached through the lazily created instance property; the class has no base type, so the Reload
/// coroutines below must be run through StartCoroutine on some MonoBehaviour.
/// </summary>
public class LeagueManager
{
    /// <summary>
    /// The bronze class, the first of the league classes 1-7.
    /// </summary>
    public enum LeagueClassNo { LEAGUE_CLASSNO_BRONZE = 1 }

    /// <summary>
    /// Season table built from the answer's top rank info, replaced on each successful summary
    /// answer and null before the first one.
    /// </summary>
    private tellalix.protocol.player_world_rank_table_info m_seasonTopTable;
    /// <summary>
    /// Season table built from the answer's surround rank info, replaced together with the top
    /// table.
    /// </summary>
    private tellalix.protocol.player_world_rank_table_info m_seasonLocalTable;

    /// <summary>
    /// Top world ranking per track, keyed by track unique number. Entries are replaced one key at a
    /// time, so a track missing from a later answer keeps its older table.
    /// </summary>
    private Dictionary<int, tellalix.protocol.player_world_rank_table_info> m_leagueWorldRankTopDic = new Dictionary<int, tellalix.protocol.player_world_rank_table_info>();
    /// <summary>
    /// Local counterpart of the previous dictionary, filled from the answer's surround rank table
    /// with the same replace-per-key rule.
    /// </summary>
    private Dictionary<int, tellalix.protocol.player_world_rank_table_info> m_leagueWorldRankLocalDic = new Dictionary<int, tellalix.protocol.player_world_rank_table_info>();

    /// <summary>
    /// Stays null until the instance getter first runs.
    /// </summary>
    private static LeagueManager m_instance = null;
    /// <summary>
    /// Current league ranking; UpdateLeageuRankTable sets it and reads the player's own row from
    /// it, and LeagueFightingString looks up neighbouring ranks in it.
    /// </summary>
    private tellalix.protocol.player_league_rank_table_info m_league_rank_table = null;
    /// <summary>
    /// Final ranking and final rewards, filled only when a summary answer has reward type 2 and
    /// cleared for reward type 1.
    /// </summary>
    private tellalix.protocol.player_league_rank_table_info m_league_final_rank_table = null;
    private tellalix.protocol.player_league_all_race_rank_table_info m_all_race_rank_table = null;
    private tellalix.protocol.game_league_reward_table_info m_reward_table_info = null;
    private tellalix.protocol.game_league_reward_table_info m_final_reward_table = null;
    /// <summary>
    /// Daily reward table, filled only for reward type 1 and cleared for reward type 2.
    /// </summary>
    private tellalix.protocol.game_league_reward_table_info m_daily_reward_table = null;
    /// <summary>
    /// Filled only from main league info, by the in-league summary and by RequestGameLeagueData.
    /// </summary>
    private tellalix.protocol.game_league_daily_reward_table_info m_daily_rank_reward_table = null;
    /// <summary>
    /// Null until an answer or the setter fills it; request methods that read the league number
    /// from it throw if called before that.
    /// </summary>
    private tellalix.protocol.game_league_info m_leagueInfo = null;
    private tellalix.protocol.game_amateur_league_info m_amateurLeagueInfo = null;
    /// <summary>
    /// Cached class rewards; RequestLeagueClassReward skips its request while this is non-null, and
    /// the in-league summary resets it to force a reload.
    /// </summary>
    private tellalix.protocol.game_league_class_reward m_ClassRewardTable = null;

    /// <summary>
    /// Both history dictionaries stay null until their requests succeed; each success replaces the
    /// whole dictionary.
    /// </summary>
    private Dictionary<short, tellalix.protocol.player_league_history_summary_info> m_HistorySummaryDic = null;
    private Dictionary<short, tellalix.protocol.player_league_history_rank_info> m_HistoryRankInfoDic = null;

    /// <summary>
    /// Race info of whichever league, main or amateur, was loaded last, held in a dictionary built
    /// from that league's race table.
    /// </summary>
    private Dictionary<Int16, tellalix.protocol.game_league_race_info> m_leagueRaceInfo = null;

    /// <summary>
    /// Class number from the last successful summary answer; classNoStringLocal maps 1 to 7 onto
    /// labels.
    /// </summary>
    private int m_classNo = 0;
    /// <summary>
    /// Filled through TryGetValue's out parameter, so every successful summary answer overwrites
    /// it, even when the key is absent.
    /// </summary>
    private int m_lastClassNo = 0;
    public int selectedHistoryLeagueNo = 0;
    public int selectedHistoryClassNo = 0;

    /// <summary>
    /// Decides which reward tables a summary answer keeps: 1 keeps the daily table with daily days
    /// and rank, 2 keeps the final rank and final reward tables.
    /// </summary>
    private int m_RewardType = 0; // 0 : none, 1 : normal, 2 : last

    /// <summary>
    /// 1, 0 or -1, shown as up, same or down by classRatingString; copied from the player's own
    /// rank row.
    /// </summary>
    private int m_classRating = 0;

    private int m_selectTrackNo = 0;
    private int m_selectTrackUniqNo = 0;

    /// <summary>
    /// Rank, race time and points are copied from the player's own row in UpdateLeageuRankTable; if
    /// the player has no row, the previous values stay.
    /// </summary>
    private int m_leagueRank = 0;
    private int m_leagueRaceTime = 0;
    private int m_leaguePoint = 0;
    public static int MAX_LEAGUE_POINT = 24;

    /// <summary>
    /// Set only when a summary answer has reward type 1; other reward types leave the last values.
    /// </summary>
    private int m_leagueDailyDays = 0;
    private int m_leagueDailyRank = 0;
    /// <summary>
    /// Beyond the values listed, the code also tests for 3, and summary answers overwrite this with
    /// the answer's service type, which is compared against eLeagueType constants.
    /// </summary>
    private int m_leagueProgress = 0; // 0 ==> not season league, 1 ==> main league season, 2 ==> amateur league
    /// <summary>
    /// Set only by RequestPlayerLeagueRaceRankSummary.
    /// </summary>
    private int m_leagueGroupNo = 0;

    /// <summary>
    /// Set true when a summary answer reports the main league while progress was 2 or 3; only the
    /// NewNormalLeagueEnter setter sets it back to false.
    /// </summary>
    private bool m_normalLeagueEnter = false;

    /// <summary>
    /// Taken from the loaded league's close date through Util.TimestampToDateTime; RemainHour,
    /// RemainHourInt, RemainHourFloat, RemainMinute and RemainDailySecond measure against it.
    /// Before any league is loaded it holds default(DateTime), so the hour countdowns come out
    /// negative.
    /// </summary>
    private DateTime mRemainDateTime;    // 리그 종료 시각

    private string mRoomName;

    public static LeagueManager instance
    {
        get
        {
            // The first access creates the instance; every later access returns that same object.
            if (m_instance == null)
            {
                m_instance = new LeagueManager();
            }

            return m_instance;
        }
    }

    public tellalix.protocol.player_world_rank_table_info seasonTop
    {
        get
        {
            return m_seasonTopTable;
        }
    }

    public tellalix.protocol.player_world_rank_table_info seasonLocal
    {
        get
        {

            return m_seasonLocalTable;
        }
    }

	// 글로벌랭킹
    public Dictionary<int, tellalix.protocol.player_world_rank_table_info> leagueWorldRankTopDic
    {
        get
        {
            return m_leagueWorldRankTopDic;
        }
    }

	// 로컬랭킹
    public Dictionary<int, tellalix.protocol.player_world_rank_table_info> leagueWorldRankLocalDic
    {
        get
        {
            return m_leagueWorldRankLocalDic;
        }
    }

    public Dictionary<short, tellalix.protocol.player_league_history_summary_info> historySummaryDic
    {
        get
        {
            return m_HistorySummaryDic;
        }
    }

    public Dictionary<short, tellalix.protocol.player_league_history_rank_info> historyRankInfoDic
    {
        get
        {
            return m_HistoryRankInfoDic;
        }
    }

    /// <summary>
    /// Overwrites the progress with no check; the summary request uses this for result code 23203.
    /// </summary>
    public void UpdateLeagueProgress(int progress)
    {
        m_leagueProgress = progress;
    }
    
    //방이름
    public string RoomName
    {
        get
        {
            return mRoomName;
        }
        set
        {
            mRoomName = value;
        }
    }

    public bool NewNormalLeagueEnter
    {
        get
        {
            return m_normalLeagueEnter;
        }
        set
        {
            m_normalLeagueEnter = value;
        }
    }

    public int LeagueProgress
    {
        get
        {
            return m_leagueProgress;
        }
    }

    public int LeagueGroupNo
    {
        get
        {
            return m_leagueGroupNo;
        }
    }

    public int LeagueDailyDays
    {
        get
        {
            return m_leagueDailyDays;
        }
    }

    public int LeagueDailyRank
    {
        get
        {
            return m_leagueDailyRank;
        }
    }

    public int RewardType
    {
        get
        {
            return m_RewardType;
        }
    }

	// 데일리리그 종료일
    public long DailyRemainCloseTime
    {
        get
        {
            // Reads real UTC time, not the compensated clock the other countdowns use. At 13:30
            // UTC the result is the epoch seconds of the following 00:00 UTC.
            DateTime loginUTCTime = System.DateTime.UtcNow;
            DateTime tomorrowdate = loginUTCTime.Date.AddDays(1);

            // Unix epoch in UTC. The result is the next UTC midnight, in epoch
            // seconds.
            DateTime unixBaseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan timeSpan = tomorrowdate.Subtract(unixBaseTime);

            return (long)timeSpan.TotalSeconds;                
        }
    }

	// 남은 시간 표시, 데일리 시간 체크
    public string DailyRemainHour
    {
        get
        {
            // Counts down to the next midnight of the compensated clock. At 21:40 the span is
            // 2h20m and TotalHours 2.33 is cast to 2, giving "2h"; with under an hour left the
            // cast truncates to 0 and gives "0h".
            DateTime nowDate = Common.Util.GetCompensationTime();
            DateTime tomorrowdate = nowDate.AddDays(1);
            tomorrowdate = new DateTime(tomorrowdate.Year, tomorrowdate.Month, tomorrowdate.Day);
            TimeSpan timeSpan = tomorrowdate.Subtract(nowDate);

            if (timeSpan.TotalHours > 0)
            {
                return (int)timeSpan.TotalHours + "h";
            }

            return "00h";;
        }
    }

    public string DailyRemainMinute
    {
        get
        {
            // Returns only the minutes part of the same span, 0 to 59. With 2h20m left it gives
            // "20m"; on a whole hour it gives "00m".
            DateTime nowDate = Common.Util.GetCompensationTime();
            DateTime tomorrowdate = nowDate.AddDays(1);
            tomorrowdate = new DateTime(tomorrowdate.Year, tomorrowdate.Month, tomorrowdate.Day);

            TimeSpan timeSpan = tomorrowdate.Subtract(nowDate);

            if (timeSpan.Minutes > 0)
            {
                return timeSpan.Minutes + "m";
            }

            return "00m";
        }
    }

	// 감소된 시간계산
    public int RemainHourInt
    {
        get
        {
            // Whole hours to the league close, truncated toward zero; after the close it is zero
            // or negative.
            DateTime nowDate = Common.Util.GetCompensationTime();
            TimeSpan timeSpan = mRemainDateTime.Subtract(nowDate);

            return (int)timeSpan.TotalHours;
        }
    }

	// 시간 체크
    public int RemainDailySecond
    {
        get
        {
            // Returns an epoch timestamp in seconds, not a count of remaining seconds. When the
            // close is a full day or more away, whole days are taken off first: with 2 days 3
            // hours left, diff.Days is 2 and the result is the epoch time of the close minus 2
            // days, which lies 3 hours from now.
            DateTime nowDate = Common.Util.GetCompensationTime();
            System.TimeSpan diff = mRemainDateTime.Subtract(nowDate);

            //go to anothor Day
            if (diff.Days > 0)
            {
                DateTime anotherDay = mRemainDateTime.Subtract(new System.TimeSpan(diff.Days, 0, 0, 0));  //중간리그 일정은 종료가 다음날 아침인 경우 초과근무를 막기위해 넘어가는 날(Day)이 포함되어 있다
                TimeSpan anotherTimeSpan = anotherDay.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));

                return (int)anotherTimeSpan.TotalSeconds;
            }

            // With the close less than a day away or already past, its own epoch time is returned
            // unchanged.
            TimeSpan timeSpan = mRemainDateTime.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));

            return (int)timeSpan.TotalSeconds;
        }
    }

    public string RemainHour
    {
        get
        {
            // In the main league (progress 1) only the hours part, 0 to 23, is shown, so 1 day 5
            // hours left shows "5h"; for any other progress total hours are shown, "29h" for the
            // same span. Once the close has passed both show "00h".
            DateTime nowDate = Common.Util.GetCompensationTime();
            TimeSpan timeSpan = mRemainDateTime.Subtract(nowDate);

            if (m_leagueProgress == 1)
            {
                if (timeSpan.TotalHours > 0)
                {
                    return timeSpan.Hours + "h";
                }
                else
                {
                    return "00h";
                }
            }
            else
            {
                if (timeSpan.TotalHours > 0)
                {
                    return (int)timeSpan.TotalHours + "h";
                }
                else
                {
                    return "00h";
                }
            }
        }
    }
    
    public float RemainHourFloat
    {
        get
        {
            // Signed fractional hours to the close, negative once it has passed.
            DateTime nowDate = Common.Util.GetCompensationTime();
            TimeSpan timeSpan = mRemainDateTime.Subtract(nowDate);

            return (float)timeSpan.TotalHours;
        }
    }

    public string RemainMinute
    {
        get
        {
            // Minutes part only, 0 to 59; gives "00m" on whole hours and after the close.
            DateTime nowDate = Common.Util.GetCompensationTime();
            TimeSpan timeSpan = mRemainDateTime.Subtract(nowDate);

            if (timeSpan.Minutes > 0)
            {
                return timeSpan.Minutes + "m";
            }

            return "00m";
        }
    }

    public string LeagueRemainString
    {
        get
        {
            // Reads the close date from main league info when progress is 1 and from amateur info
            // for any other progress value.
            int closeDate = 0;
            if (m_leagueProgress == 1)
            {
                closeDate = m_leagueInfo.GetPropTable(type_table_define.game_league_info_close_date);
            }
            else
            {
                closeDate = m_amateurLeagueInfo.GetPropTable(type_table_define.game_league_info_close_date);
            }

            int day = Util.GetCurTimeGapDays(closeDate);
            int hour = Util.GetCurTimeGapHours(closeDate);
            int min = Util.GetCurTimeGapMinutes(closeDate);

            // Uses the largest unit that is still positive: with 2 days left the day string, under
            // a day the hour string, under an hour the minute string.
            if(day > 0)
                return string.Format(Localization.Localize("REMAIN_DAY_IN_MAIN"), day);
            else if(hour > 0)
                return string.Format(Localization.Localize("REMAIN_HOUR_IN_MAIN"), hour);
            else if (min > 0)
                return string.Format(Localization.Localize("REMAIN_MIN_IN_MAIN"), min);

            // Reached once no whole minute remains; min, then zero or negative, is passed to the
            // format as it is.
            return string.Format(Localization.Localize("REMAIN_ONE_MINUTE_IN_MAIN"), min);
        }
    }

    public string LeagueFightingString
    {
        get
        {
            // Reads neighbours from league_rank_table, which stays null until
            // UpdateLeageuRankTable has run. Rank 1 shows its lead over rank 2: with 20 points
            // against 17 it passes 3.
            if (m_leagueRank == 1)
            {
                tellalix.protocol.player_league_rank_info rank_infoSecond;
                if (league_rank_table.GetLeagueRankTable(2, out rank_infoSecond))
                {
                    int tmp = leaguePoint - rank_infoSecond.GetPropTable(type_table_define.player_league_rank_info_point);
                    return string.Format(Localization.Localize("MATCH_POINT_FIRST"), tmp);
                }
                else
                    return string.Empty;
            }
            else if (m_leagueRank == 6)
            {
                // At rank 6 the message gives the points needed to pass rank 5: with 15 there and
                // 12 here, 15 - 12 + 1 = 4.
                tellalix.protocol.player_league_rank_info rank_infoRank5;
                if (league_rank_table.GetLeagueRankTable(5, out rank_infoRank5))
                {
                    int tmp = rank_infoRank5.GetPropTable(type_table_define.player_league_rank_info_point) - leaguePoint + 1;
                    return string.Format(Localization.Localize("MATCH_POINT_LAST"), tmp);
                }
                else
                    return string.Empty;
            }
            else
            {
                // Any other rank, including the default 0, gets the points needed to pass the rank
                // above plus that rank's number; rank 0 looks up rank -1, and a missing row gives
                // an empty string.
                tellalix.protocol.player_league_rank_info rank_info;
                if (league_rank_table.GetLeagueRankTable((Int16)(m_leagueRank - 1), out rank_info))
                {
                    int tmp = rank_info.GetPropTable(type_table_define.player_league_rank_info_point) - leaguePoint + 1;
                    return string.Format(Localization.Localize("MATCH_POINT"), (m_leagueRank - 1).ToString(), tmp);
                }
                else
                    return string.Empty;
            }
        }
    }

	// leagueClass 
    public string classNoStringLocal
    {
        get
        {
            // Class numbers 1 to 7 map to the LEVEL_1 to LEVEL_7 labels; any other value,
            // including the default 0, gives an empty string.
            if (m_classNo == 1)
            {
                return Localization.Localize("LEVEL_1");
            }
            else if (m_classNo == 2)
            {
                return Localization.Localize("LEVEL_2");
            }
            else if (m_classNo == 3)
            {
                return Localization.Localize("LEVEL_3");
            }
            else if (m_classNo == 4)
            {
                return Localization.Localize("LEVEL_4");
            }
            else if (m_classNo == 5)
            {
                return Localization.Localize("LEVEL_5");
            }
            else if (m_classNo == 6)
            {
                return Localization.Localize("LEVEL_6");
            }
            else if (m_classNo == 7)
            {
                return Localization.Localize("LEVEL_7");
            }

            return string.Empty;
        }
    }
    /// <summary>
    /// Returns the same keys as classNoStringLocal without localizing them, for any class number
    /// passed in; other numbers give an empty string.
    /// </summary>
    public string GetClassNoKey(int classNo)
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
        else if (classNo == 6)
        {
            return "LEVEL_6";
        }
        else if (classNo == 7)
        {
            return "LEVEL_7";
        }

        return string.Empty;
    }

    public int leaguePoint
    {
        get
        {
            return m_leaguePoint;
        }
    }

    public int leagueRaceTime
    {
        get
        {
            return m_leagueRaceTime;
        }
    }

    public int leagueRank
    {
        get
        {
            return m_leagueRank;
        }
    }

    public int classRating
    {
        get
        {
            return m_classRating;
        }
    }

    public string classRatingString
    {
        get
        {
            // Any rating other than 1, 0 or -1 gives an empty string.
            if (m_classRating == 1)
            {
                return Localization.Localize("LABEL_GRADE_UP");
            }
            else if (m_classRating == 0)
            {
                return Localization.Localize("LABEL_GRADE_SAME");
            }
            else if (m_classRating == -1)
            {
                return Localization.Localize("LABEL_GRADE_DOWN");
            }

            return string.Empty;
        }
    }

    public int selectTrackNo
    {
        get
        {
            return m_selectTrackNo;
        }

        set
        {
            m_selectTrackNo = value;
        }
    }

    public int selectTrackUniqNo
    {
        get
        {
            return m_selectTrackUniqNo;
        }

        set
        {
            m_selectTrackUniqNo = value;
        }
    }

    public tellalix.protocol.player_league_all_race_rank_table_info all_race_rank_table
    {
        get
        {
            return m_all_race_rank_table;
        }
    }

    public tellalix.protocol.player_league_rank_table_info league_rank_table
    {
        get
        {
            return m_league_rank_table;
        }
    }

    public tellalix.protocol.player_league_rank_table_info league_final_rank_table
    {
        get
        {
            return m_league_final_rank_table;
        }
    }

    public tellalix.protocol.game_league_reward_table_info reward_table_info
    {
        get
        {
            return m_reward_table_info;
        }
    }

    public tellalix.protocol.game_league_reward_table_info final_reward_table
    {
        get
        {
            return m_final_reward_table;
        }
    }

    public tellalix.protocol.game_league_reward_table_info daily_reward_table
    {
        get
        {
            return m_daily_reward_table;
        }
    }

    public tellalix.protocol.game_league_daily_reward_table_info daily_rank_reward_table
    {
        get
        {
            return m_daily_rank_reward_table;
        }
    }

    public tellalix.protocol.game_league_class_reward classRewardTable
    {
        get
        {
            return m_ClassRewardTable;
        }
    }

    public tellalix.protocol.game_league_info leagueInfo
    {
        get
        {
            return m_leagueInfo;
        }
        set
        {
            m_leagueInfo = value;
        }
    }

    public tellalix.protocol.game_amateur_league_info amateurLeagueInfo
    {
        get
        {
            return m_amateurLeagueInfo;
        }
    }

    public Dictionary<Int16, tellalix.protocol.game_league_race_info> leagueRaceInfo
    {
        get
        {
            return m_leagueRaceInfo;
        }
    }
    public int classNo
    {
        get
        {
            return m_classNo;
        }
    }
    public int lastClassNo
    {
        get
        {
            return m_lastClassNo;
        }
    }

    //N일 남음은 올림표시
    public string LeagueRemainTime
    {
        get
        {
            // Always reads the main league's close date, whatever the progress. TimeSpan.Days
            // drops the partial day, so 2 days 23 hours left gives "2".
            int closeDate = leagueInfo.GetPropTable(type_table_define.game_league_info_close_date);
            DateTime date1 = Util.TimestampToDateTime(closeDate);           
            return (date1 - Common.Util.GetCompensationTime()).Days.ToString();
        }
    }

    public void UpdateLeageuRankTable(tellalix.protocol.player_league_rank_table_info table)
    {
        m_league_rank_table = new tellalix.protocol.player_league_rank_table_info(table);

        foreach (var rank_info in m_league_rank_table.GetLeagueRankTable())
        {
            Int16 league_rank = rank_info.Key;
            // Rebuilds the 64-bit account number from two 32-bit halves. Casting each half to uint
            // first stops the low half from sign-extending: a low value of -1 becomes 0xFFFFFFFF
            // and leaves the high 32 bits untouched by the OR.
            uint accountNoHigh = (uint)rank_info.Value.GetPropTable(type_table_define.player_league_rank_info_account_no_high);
            uint accountNoLow = (uint)rank_info.Value.GetPropTable(type_table_define.player_league_rank_info_account_no_low);

            Int64 accountNo = ((Int64)accountNoHigh << 32) | (Int64)accountNoLow;
            int record = rank_info.Value.GetPropTable(type_table_define.player_league_rank_info_race_time);

            int point = rank_info.Value.GetPropTable(type_table_define.player_league_rank_info_point);

            int classRating = rank_info.Value.GetPropTable(type_table_define.player_league_rank_info_class_rating);
            string nickName = rank_info.Value.GetTextTable(type_table_define.player_league_rank_info_nickname);
			string recordDate = rank_info.Value.GetTextTable(type_table_define.player_league_rank_info_race_date);

            // Only the player's own row, matched against AuthConnector.playerID, updates rating,
            // rank, points and race time; with no match they keep their earlier values.
            if (accountNo == AuthConnector.playerID)
            {
                m_classRating = classRating;
                m_leagueRank = league_rank;
                m_leaguePoint = point;
                m_leagueRaceTime = record;
            }
        }
    }

    public void RequestPlayerLeagueAllRace(Action<int> OnComplete)
    {
        //리그 진행중이 아닐 경우에는 리포트 하지 않는다
        if (PlayerDataManager.instance.game_league_progress == 0)
        {
            // Reports 1 at once, inside this call, without contacting the server; callers compare
            // it with ErrorCode.SUCCESS like any other result.
            OnComplete(1);
            return;
        }

        NetSender<tellalix.protocol.gc_ls_player_league_all_race_rank_req, tellalix.protocol.gc_ls_player_league_all_race_rank_ans> req = new NetSender<tellalix.protocol.gc_ls_player_league_all_race_rank_req, tellalix.protocol.gc_ls_player_league_all_race_rank_ans>();

        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        // Throws if m_leagueInfo is still null, so a summary or game-league answer must have
        // loaded it first.
        req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_league_no, m_leagueInfo.GetPropTable(type_table_define.game_league_info_league_no));
        req.GetReq().GetRequestInfo().SetPropTable((int)type_table_define.request_info_num_of_data, 1);

        req.Send( (gc_ls_player_league_all_race_rank_ans ans) =>
            {
                int result = ans.GetResult();
                if (result == ErrorCode.SUCCESS)
                {

                    // On success the stored state that changes is the all-race table; on failure
                    // nothing changes and the result still reaches OnComplete.
                    m_all_race_rank_table = new player_league_all_race_rank_table_info(ans.GetAllRaceRankTableInfo());

                    foreach (var rank_info in m_all_race_rank_table.GetAllRaceRankTable())
                    {
                        int track_uniqNo = rank_info.Key;

                        foreach (var rank_race in rank_info.Value.GetLeagueRaceRankTable())
                        {
                            int league_race = rank_race.Key;

                            uint accountNoHigh = (uint)rank_race.Value.GetPropTable(type_table_define.player_league_race_rank_info_account_no_high);
                            uint accountNoLow = (uint)rank_race.Value.GetPropTable(type_table_define.player_league_race_rank_info_account_no_low);

                            Int64 accountNo = ((Int64)accountNoHigh << 32) | (Int64)accountNoLow;

                            int money = rank_race.Value.GetPropTable(type_table_define.player_league_race_rank_info_money);
                            
                            int record = rank_race.Value.GetPropTable(type_table_define.player_league_race_rank_info_race_time);

                            int numOfRank = rank_race.Value.GetPropTable(type_table_define.player_league_race_rank_info_num_of_rank);

                            int raceStatus = rank_race.Value.GetPropTable(type_table_define.player_league_race_rank_info_race_status);

                            string nickName = rank_race.Value.GetTextTable(type_table_define.player_league_race_rank_info_nickname);

                            string recordDate = rank_race.Value.GetTextTable(type_table_define.player_league_race_rank_info_race_date);
                            
                        }
                    }                   
                }
                else
                {
                }

                OnComplete(result);
            }
            );               
    }

    public void RequestPlayerLeagueRaceRankSummaryInLeague(Action<int> OnComplete)
    {
        if (PlayerDataManager.instance.game_league_progress == 0)
        {
            OnComplete(1);
            return;
        }

        NetSender<tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_req, tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_ans> req = new NetSender<tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_req, tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_ans>();

        // Clearing the cached class rewards here makes the next RequestLeagueClassReward fetch
        // them again.
        m_ClassRewardTable = null;

        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        // Asks for class reward data to come with the answer.
        req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_need_class_reward, (int)1);

        // In the main league the request names the current league number; for progress 0, 2 or 3
        // it asks for amateur league info instead.
        if (m_leagueProgress == 1)
        {
            req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_league_no, m_leagueInfo.GetPropTable(type_table_define.game_league_info_league_no));
        }
        else if (m_leagueProgress == 2 || m_leagueProgress == 0 || m_leagueProgress == 3)
        {
            req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_need_amateur_league_info, (int)1);
        }

        req.GetReq().GetRequestInfo().SetPropTable((int)type_table_define.request_info_num_of_data, 1);

        req.Send( (gc_ls_player_league_race_rank_summary_v2_ans ans) =>
            {
                int result = ans.GetResult();
                if (result == ErrorCode.SUCCESS)
                {
                    int serviceType = ans.GetAnswerInfo().GetPropTable(type_table_define.answer_info_service_type);
                    if (serviceType == eLeagueType.ELEAGUE_SERVICE_TYPE_LEAGUE)
                    {
                        // Flags entry into the normal league when the answer reports the main
                        // league while this client was in amateur progress 2 or 3.
                        if ( (m_leagueProgress == 2 || m_leagueProgress == 3 ) == true )
                        {
                            m_normalLeagueEnter = true;
                        }
                    }
                    //메인 리그
                    if (serviceType == eLeagueType.ELEAGUE_SERVICE_TYPE_LEAGUE
                        &&
                        m_leagueProgress != 1) // 이전 리그 결과는 SeasonResult 화면에서 다운로드 한다
                    {

                        // Main league info is loaded here only when progress was not already 1.
                        m_leagueInfo = new game_league_info(ans.GetLeagueInfo());
                        
                        mRemainDateTime = Util.TimestampToDateTime(m_leagueInfo.GetPropTable(type_table_define.game_league_info_close_date));

                        m_leagueRaceInfo = new Dictionary<Int16, game_league_race_info>(m_leagueInfo.GetRaceTableInfo().GetRaceTable());

                        Common.Util.SetTimeGap(m_leagueInfo.GetPropTable(type_table_define.game_league_info_current_time));
                        m_reward_table_info = new tellalix.protocol.game_league_reward_table_info(m_leagueInfo.GetRewardTableInfo());

                        m_daily_rank_reward_table = new tellalix.protocol.game_league_daily_reward_table_info(m_leagueInfo.GetDailyRewardTableInfo());
                        

                    }
                    else if (
                        (serviceType == eLeagueType.ELEAGUE_SERVICE_TYPE_AMATEUR && m_leagueProgress != 2)
                        || 
                        (serviceType == eLeagueType.ELEAGUE_SERVICE_TYPE_AMATEUR  && m_leagueProgress == 2 )
                        )
                    {
                        // The two halves of the condition cover both progress cases, so this runs
                        // whenever the answer's service type is amateur.
                        m_amateurLeagueInfo = new game_amateur_league_info(ans.GetAmateurLeagueInfo());

                        mRemainDateTime = Util.TimestampToDateTime(m_amateurLeagueInfo.GetPropTable(type_table_define.game_league_info_close_date));
                        Common.Util.SetTimeGap(m_amateurLeagueInfo.GetPropTable(type_table_define.game_league_info_current_time));

                        m_leagueRaceInfo = new Dictionary<Int16, game_league_race_info>(m_amateurLeagueInfo.GetRaceTableInfo().GetRaceTable());
                        m_reward_table_info = new tellalix.protocol.game_league_reward_table_info(m_amateurLeagueInfo.GetRewardTableInfo());
                        
                    }

                    // Progress is overwritten only after the branches above, which compare against
                    // the old value.
                    m_leagueProgress = serviceType; 

                    m_classNo = ans.GetAnswerInfo().GetPropTable((int)type_table_define.answer_info_class_no);

                    ans.GetAnswerInfo().GetPropTable().TryGetValue(type_table_define.answer_info_last_class_no, out m_lastClassNo);
                    
                    m_RewardType = ans.GetAnswerInfo().GetPropTable(type_table_define.answer_info_daily_duty_type);

                    DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                    DataManager.instance.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());

                    // Reward type 0 clears all three result tables; values other than 0, 1 and 2
                    // leave them as they were.
                    if (m_RewardType == 0) // 결과 보상 없음
                    {
                        m_daily_reward_table = null;
                        m_league_final_rank_table = null;
                        m_final_reward_table = null;
                    }
                    else if (m_RewardType == 2) // 종료 보상
                    {
                        m_league_final_rank_table = new player_league_rank_table_info(ans.GetFinalLeagueRankTable());
                        m_final_reward_table = new tellalix.protocol.game_league_reward_table_info(ans.GetLeagueFinalRewardTable());

                        foreach (var rank_info in ans.GetFinalLeagueRankTable().GetLeagueRankTable())
                        {
                            foreach (var racecar_info in rank_info.Value.GetRaceCarTableInfo())
                            {
                            }
                        }

                        foreach (var reward_item in ans.GetLeagueFinalRewardTable().GetRewardItemTable())
                        {
                            foreach (var item in reward_item.Value.GetItemTable())
                            {
                                
                            }
                        }

                        m_daily_reward_table = null;
                    }
                    else if (m_RewardType == 1) // 중간 결과 보상
                    {
                        m_daily_reward_table = new tellalix.protocol.game_league_reward_table_info(ans.GetLeagueDailyRewardTable());

                        foreach (var reward_item in ans.GetLeagueDailyRewardTable().GetRewardItemTable())
                        {
                            foreach (var item in reward_item.Value.GetItemTable())
                            {
                                
                            }
                        }

                        // Daily days and daily rank change only here, for reward type 1.
                        m_leagueDailyDays = ans.GetAnswerInfo().GetPropTable((int)type_table_define.answer_info_daily_duty_days);
                        m_leagueDailyRank = ans.GetAnswerInfo().GetPropTable((int)type_table_define.answer_info_daily_duty_rank);
                        m_league_final_rank_table = null;
                        m_final_reward_table = null;
                    }

                    // The remaining tables are replaced on every successful answer, whatever the
                    // reward type.
                    m_all_race_rank_table = new player_league_all_race_rank_table_info(ans.GetAllRaceRankTableInfo());

                    player_league_world_rank_table_info topRankTableInfo = new player_league_world_rank_table_info(ans.GetTopRankTableInfo());
                    player_league_world_rank_table_info localRankTableInfo = new player_league_world_rank_table_info(ans.GetSurroundRankTableInfo());

                    // Each track's table goes through the replace-per-key helpers, so tracks
                    // absent from this answer keep their older tables.
                    foreach (var all_race in topRankTableInfo.GetLeagueWorldRankTable())
                    {
                        UpdateLeagueRaceWorldRankTop(all_race.Key, all_race.Value);
                    }

                    foreach (var all_race in localRankTableInfo.GetLeagueWorldRankTable())
                    {
                        UpdateLeagueRaceWorldRankLocal(all_race.Key, all_race.Value);                        
                    }

                    // Runs after m_leagueProgress is updated and refreshes the player's own rank,
                    // points, race time and rating.
                    UpdateLeageuRankTable (ans.GetLeagueRankTable());

                    m_seasonTopTable = new tellalix.protocol.player_world_rank_table_info(ans.GetTopRankInfo());

                    foreach (var rank_info in ans.GetSurroundRankInfo().GetRankTable())
                    {
                    }

                    m_seasonLocalTable = new tellalix.protocol.player_world_rank_table_info(ans.GetSurroundRankInfo());
                }
                else
                {
                }

                // A failed answer leaves every field untouched; the result code still reaches
                // OnComplete.
                OnComplete(result);
            }
            );               
    }

    // 이전에는 hub화면 로딩시에 사용하였으나 지금은
    // 저장 데이터 파괴가 있고 난 이후에 ans.GetAnswerInfo().GetPropTable(type_table_define.answer_info_service_type) == eLeagueType.ELEAGUE_SERVICE_TYPE_NONE 일 경우에
    // 수행됨
    public void RequestPlayerLeagueRaceRankSummary(Action<int> OnComplete)
    {
        // Unlike the in-league version, also skips when local progress is 0 or 3, reporting 1
        // inside this call.
        if (PlayerDataManager.instance.game_league_progress == 0 || m_leagueProgress == 0 || m_leagueProgress == 3)
        {
            OnComplete(1);
            return;
        }
        
        NetSender<tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_req, tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_ans> req = new NetSender<tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_req, tellalix.protocol.gc_ls_player_league_race_rank_summary_v2_ans>();
        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        // Class reward data is not requested here, and m_ClassRewardTable is not reset.
        if (m_leagueProgress == 1)
        {
            req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_league_no, m_leagueInfo.GetPropTable(type_table_define.game_league_info_league_no));
        }
        else if (m_leagueProgress == 2 || m_leagueProgress == 0)
        {
            req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_need_amateur_league_info, (int)1);
        }

        req.GetReq().GetRequestInfo().SetPropTable((int)type_table_define.request_info_num_of_data, 1);
        

        req.Send((gc_ls_player_league_race_rank_summary_v2_ans ans) =>
        {
            int result = ans.GetResult();
            if (result == ErrorCode.SUCCESS)
            {

                int serviceType = ans.GetAnswerInfo().GetPropTable(type_table_define.answer_info_service_type);

                //메인 리그
                if (serviceType == eLeagueType.ELEAGUE_SERVICE_TYPE_LEAGUE
                    &&
                    m_leagueProgress != 1) // 진행중인 상태가 아닐때 갱신을 해 준다.
                {
                    // Unlike the in-league summary, the daily rank reward table is not refreshed
                    // here.
                    m_leagueInfo = new game_league_info(ans.GetLeagueInfo());

                    mRemainDateTime = Util.TimestampToDateTime(m_leagueInfo.GetPropTable(type_table_define.game_league_info_close_date));

                    m_leagueRaceInfo = new Dictionary<Int16, game_league_race_info>(m_leagueInfo.GetRaceTableInfo().GetRaceTable());
                    Common.Util.SetTimeGap(m_leagueInfo.GetPropTable(type_table_define.game_league_info_current_time));
                    m_reward_table_info = new tellalix.protocol.game_league_reward_table_info(m_leagueInfo.GetRewardTableInfo());

                }
                else if (
                    (serviceType == eLeagueType.ELEAGUE_SERVICE_TYPE_AMATEUR && m_leagueProgress != 2)
                    ||
                    (serviceType == eLeagueType.ELEAGUE_SERVICE_TYPE_AMATEUR && m_leagueProgress == 2)
                    )
                {
                    m_amateurLeagueInfo = new game_amateur_league_info(ans.GetAmateurLeagueInfo());

                    mRemainDateTime = Util.TimestampToDateTime(m_amateurLeagueInfo.GetPropTable(type_table_define.game_league_info_close_date));
                    Common.Util.SetTimeGap(m_amateurLeagueInfo.GetPropTable(type_table_define.game_league_info_current_time));

                    m_leagueRaceInfo = new Dictionary<Int16, game_league_race_info>(m_amateurLeagueInfo.GetRaceTableInfo().GetRaceTable());

                    m_reward_table_info = new tellalix.protocol.game_league_reward_table_info(m_amateurLeagueInfo.GetRewardTableInfo());

                }

                m_leagueProgress = serviceType;

                // 어느 리그인지
                m_leagueGroupNo = ans.GetAnswerInfo().GetPropTable(type_table_define.answer_info_league_group_no);

                m_classNo = ans.GetAnswerInfo().GetPropTable((int)type_table_define.answer_info_class_no);
                ans.GetAnswerInfo().GetPropTable().TryGetValue(type_table_define.answer_info_last_class_no, out m_lastClassNo);

                m_RewardType = ans.GetAnswerInfo().GetPropTable(type_table_define.answer_info_daily_duty_type);

                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                DataManager.instance.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());

                // There is no branch for reward type 0 here, so with type 0 the result tables from
                // an earlier answer stay.
                if (m_RewardType == 2) // 종료 보상
                {
                    m_league_final_rank_table = new player_league_rank_table_info(ans.GetFinalLeagueRankTable());
                    m_final_reward_table = new tellalix.protocol.game_league_reward_table_info(ans.GetLeagueFinalRewardTable());
                    m_daily_reward_table = null;
                }
                else if (m_RewardType == 1) // 중간 결과 보상
                {
                    m_daily_reward_table = new tellalix.protocol.game_league_reward_table_info(ans.GetLeagueDailyRewardTable());

                    m_leagueDailyDays = ans.GetAnswerInfo().GetPropTable((int)type_table_define.answer_info_daily_duty_days);
                    m_leagueDailyRank = ans.GetAnswerInfo().GetPropTable((int)type_table_define.answer_info_daily_duty_rank);
                    m_league_final_rank_table = null;
                    m_final_reward_table = null;
                }

                m_all_race_rank_table = new player_league_all_race_rank_table_info(ans.GetAllRaceRankTableInfo());

                player_league_world_rank_table_info topRankTableInfo = new player_league_world_rank_table_info(ans.GetTopRankTableInfo());
                player_league_world_rank_table_info localRankTableInfo = new player_league_world_rank_table_info(ans.GetSurroundRankTableInfo());
                
                foreach (var all_race in topRankTableInfo.GetLeagueWorldRankTable())
                {
                    UpdateLeagueRaceWorldRankTop(all_race.Key, all_race.Value);
                }

                foreach (var all_race in localRankTableInfo.GetLeagueWorldRankTable())
                {
                    UpdateLeagueRaceWorldRankLocal(all_race.Key, all_race.Value);
                }



                UpdateLeageuRankTable(ans.GetLeagueRankTable());

				// 프라이머리 글로벌랭킹 (self 랭킹)
                m_seasonTopTable = new tellalix.protocol.player_world_rank_table_info(ans.GetTopRankInfo());

                foreach (var rank_info in ans.GetSurroundRankInfo().GetRankTable())
                {
                }

                m_seasonLocalTable = new tellalix.protocol.player_world_rank_table_info(ans.GetSurroundRankInfo());
                
            }
            else if (result == 23203)
            {
                // On result code 23203 only the progress is updated, from the answer's service
                // type; no other field changes.
                instance.UpdateLeagueProgress(ans.GetAnswerInfo().GetPropTable((int)type_table_define.answer_info_service_type));

            }
            else
            {
            }

            OnComplete(result);
        }
        );
    }

    public void RequestGameLeagueData(Action<int> OnComplete)
    {

        // Same skip rule as RequestPlayerLeagueRaceRankSummary, reporting 1 inside this call.
        if (PlayerDataManager.instance.game_league_progress == 0 || m_leagueProgress == 0 || m_leagueProgress == 3)
        {
            OnComplete(1);
            return;
        }
        
        NetSender<tellalix.protocol.gc_ls_game_league_req, tellalix.protocol.gc_ls_game_league_ans> req = new NetSender<tellalix.protocol.gc_ls_game_league_req, tellalix.protocol.gc_ls_game_league_ans>();

        // The request carries only the data count; no league number or money info is set.
        req.GetReq().GetRequestInfo().SetPropTable((int)type_table_define.request_info_num_of_data, 1);

        req.Send((gc_ls_game_league_ans ans) =>
        {
            int result = ans.GetResult();
            if (result == ErrorCode.SUCCESS)
            {
                //메인 리그
                if (m_leagueProgress == 1)
                {
                    m_leagueInfo = new game_league_info(ans.GetLeagueInfo());

                    mRemainDateTime = Util.TimestampToDateTime(m_leagueInfo.GetPropTable(type_table_define.game_league_info_close_date));

                    m_leagueRaceInfo = new Dictionary<Int16, game_league_race_info>(m_leagueInfo.GetRaceTableInfo().GetRaceTable());

                    Common.Util.SetTimeGap(m_leagueInfo.GetPropTable(type_table_define.game_league_info_current_time));
                    m_reward_table_info = new tellalix.protocol.game_league_reward_table_info(m_leagueInfo.GetRewardTableInfo());

                    m_daily_rank_reward_table = new tellalix.protocol.game_league_daily_reward_table_info(m_leagueInfo.GetDailyRewardTableInfo());
                }
                else if (m_leagueProgress == 2)
                {
                    m_amateurLeagueInfo = new game_amateur_league_info(ans.GetAmateurLeagueInfo());

                    mRemainDateTime = Util.TimestampToDateTime(m_amateurLeagueInfo.GetPropTable(type_table_define.game_league_info_close_date));
                    
                    Common.Util.SetTimeGap(m_amateurLeagueInfo.GetPropTable(type_table_define.game_league_info_current_time));

                    m_leagueRaceInfo = new Dictionary<Int16, game_league_race_info>(m_amateurLeagueInfo.GetRaceTableInfo().GetRaceTable());

                    m_reward_table_info = new tellalix.protocol.game_league_reward_table_info(m_amateurLeagueInfo.GetRewardTableInfo());
                }

            }
            // Called for success and failure alike.
            OnComplete(result);
        }
        );
    }

    public void RequestLeagueHistorySummaryData(Action<int> OnComplete)
    {
        NetSender<tellalix.protocol.gc_ls_player_league_history_summary_req, tellalix.protocol.gc_ls_player_league_history_summary_ans> req = new NetSender<tellalix.protocol.gc_ls_player_league_history_summary_req, tellalix.protocol.gc_ls_player_league_history_summary_ans>();

        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        // No progress check is made; m_leagueInfo must already be loaded or this throws.
        req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_league_no, m_leagueInfo.GetPropTable(type_table_define.game_league_info_league_no));
        req.GetReq().GetRequestInfo().SetPropTable((int)type_table_define.request_info_num_of_data, 1);

        req.Send((gc_ls_player_league_history_summary_ans ans) =>
        {
            int result = ans.GetResult();
            if (result == ErrorCode.SUCCESS)
            {
                // Replaces the whole dictionary on success; on failure the previous history stays.
                m_HistorySummaryDic = new Dictionary<short, player_league_history_summary_info>(ans.GetHistorySummaryTable().GetHistorySummaryTable());
            }

            OnComplete(result);
        }
        );
    }

    public void RequestLeagueClassReward(Action<int> OnComplete )
    {
        // Reports 1 without a request when the rewards are already cached; the in-league summary
        // clears the cache.
        if (m_ClassRewardTable != null)
        {
            OnComplete(1);
            return;
        }

        NetSender<tellalix.protocol.gc_ls_game_league_reward_table_req, tellalix.protocol.gc_ls_game_league_reward_table_ans> req = new NetSender<gc_ls_game_league_reward_table_req, gc_ls_game_league_reward_table_ans>();

        req.GetReq().GetRequestInfo().SetPropTable((int)type_table_define.request_info_num_of_data, 1);
        
        req.Send( (gc_ls_game_league_reward_table_ans answer) =>
        {
            int result = answer.GetResult();
            if (result == ErrorCode.SUCCESS)
            {
                
                // Only the class reward table is stored; a failure leaves the cache null, so the
                // next call sends the request again.
                m_ClassRewardTable = new tellalix.protocol.game_league_class_reward(answer.GetLeagueClassReward());

                foreach (var reward_table in m_ClassRewardTable.GetRewardTableInfo())
                { 
                    foreach (var reward_item in reward_table.Value.GetRewardItemTable())
                    {
                        foreach (var item in reward_item.Value.GetItemTable())
                        {

                        }
                    } 
                }
            }
            OnComplete(result);
        }
        );
    }

    /// <summary>
    /// Takes the league and class numbers as arguments, so unlike the history summary it does not
    /// depend on m_leagueInfo.
    /// </summary>
    public void RequestLeagueHistoryDetailData(int leagueNo, int classNo, Action<int> OnComplete )
    {
        NetSender<tellalix.protocol.gc_ls_player_league_history_rank_req, tellalix.protocol.gc_ls_player_league_history_rank_ans> req = new NetSender<tellalix.protocol.gc_ls_player_league_history_rank_req, tellalix.protocol.gc_ls_player_league_history_rank_ans>();

        req.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_league_no, leagueNo);
        req.GetReq().GetRequestInfo().SetPropTable(type_table_define.request_info_class_no, classNo);
        req.GetReq().GetRequestInfo().SetPropTable((int)type_table_define.request_info_num_of_data, 1);

        req.Send((gc_ls_player_league_history_rank_ans ans) =>
        {
            int result = ans.GetResult();
            if (result == ErrorCode.SUCCESS)
            {
                // Replaces the whole dictionary on success; a failure keeps the previous one.
                m_HistoryRankInfoDic = new Dictionary<short, player_league_history_rank_info>(ans.GetHistoryRankTable().GetHistoryRankTable());
            }

            OnComplete(result);
        }
        );
    }

	/// <summary>
	/// Runs RequestGameLeagueData and then RequestPlayerLeagueRaceRankSummary one after another and
	/// passes the first non-success result, or else the last result, to OnComplete.
	/// </summary>
	public IEnumerator ReloadLeagueData(Action<int> OnComplete)
	{
		int numOfRequest = 2;
		bool pendingReq = false;
		int result = ErrorCode.SUCCESS;

		System.Action<System.Action<int> >[] requestAction = new System.Action<System.Action<int> >[numOfRequest];
		requestAction[0] = RequestGameLeagueData;
		requestAction[1] = RequestPlayerLeagueRaceRankSummary;

		for( int i = 0; i < numOfRequest; ++i )
		{
			// pendingReq is set before the call because a skipped request invokes its callback
			// inside the call; set afterwards, it would stay true and the wait loop below would
			// not end.
			pendingReq = true;

			requestAction[i]( ( int ret ) => 
                {
                    result = ret;
                    pendingReq = false;
                }
            );

            // Waits at least one frame, then polls every 0.1 seconds until the callback clears
            // pendingReq.
            yield return new WaitForEndOfFrame();

			while (pendingReq)
            {
				yield return new WaitForSeconds( 0.1f );
			}

			// Stops at the first result that is not ErrorCode.SUCCESS, so the summary is not
			// requested after a failed first request; a skip that reports 1 counts as a failure
			// unless 1 equals ErrorCode.SUCCESS.
			if( result != ErrorCode.SUCCESS )
			{
				break;
			}
		}
		OnComplete( result );
	}

    /// <summary>
    /// Same wait loop as ReloadLeagueData with RequestGameLeagueData alone, so summary fields such
    /// as rank, class and reward tables are not refreshed.
    /// </summary>
    public IEnumerator ReloadLeagueDataInLeague(Action<int> OnComplete)
    {
        int numOfRequest = 1;
        bool pendingReq = false;
        int result = ErrorCode.SUCCESS;

        System.Action<System.Action<int>>[] requestAction = new System.Action<System.Action<int>>[numOfRequest];
        requestAction[0] = RequestGameLeagueData;
        

        for (int i = 0; i < numOfRequest; ++i)
        {
            pendingReq = true;

            requestAction[i]((int ret) =>
            {
                result = ret;
                pendingReq = false;
            }
            );

            yield return new WaitForEndOfFrame();

            while (pendingReq)
            {
                yield return new WaitForSeconds(0.1f);
            }

            if (result != ErrorCode.SUCCESS)
            {
                break;
            }
        }
        OnComplete(result);
    }


    public void UpdateLeagueRaceWorldRank(int trackUniqNo, tellalix.protocol.player_world_rank_table_info top, tellalix.protocol.player_world_rank_table_info local)
    {
        // Dictionary.Add throws on an existing key, so the old entry for the track is removed from
        // each dictionary first and newly constructed tables are added.
        if (m_leagueWorldRankTopDic.ContainsKey(trackUniqNo))
        {
            m_leagueWorldRankTopDic.Remove(trackUniqNo);
        }

        if (m_leagueWorldRankLocalDic.ContainsKey(trackUniqNo))
        {
            m_leagueWorldRankLocalDic.Remove(trackUniqNo);
        }

        m_leagueWorldRankTopDic.Add(trackUniqNo, new tellalix.protocol.player_world_rank_table_info(top));
        m_leagueWorldRankLocalDic.Add(trackUniqNo, new tellalix.protocol.player_world_rank_table_info(local));
    }

    /// <summary>
    /// Same remove-then-add rule for the top dictionary alone; the summary answers call this once
    /// per track.
    /// </summary>
    public void UpdateLeagueRaceWorldRankTop(int trackUniqNo, tellalix.protocol.player_world_rank_table_info top)
    {
        if (m_leagueWorldRankTopDic.ContainsKey(trackUniqNo))
        {
            m_leagueWorldRankTopDic.Remove(trackUniqNo);
        }

        m_leagueWorldRankTopDic.Add(trackUniqNo, new tellalix.protocol.player_world_rank_table_info(top));
    }

    /// <summary>
    /// Local dictionary counterpart, also called once per track by the summary answers.
    /// </summary>
    public void UpdateLeagueRaceWorldRankLocal(int trackUniqNo, tellalix.protocol.player_world_rank_table_info local)
    {
        if (m_leagueWorldRankLocalDic.ContainsKey(trackUniqNo))
        {
            m_leagueWorldRankLocalDic.Remove(trackUniqNo);
        }

        m_leagueWorldRankLocalDic.Add(trackUniqNo, new tellalix.protocol.player_world_rank_table_info(local));
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
