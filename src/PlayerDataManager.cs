/*
 * Exposes the player's level, experience, currencies and item counts held by the shared
 * DataManager, plus progress fields stored on this singleton itself. The getters read DataManager
 * on every call. AddPlayerStar and AddPlayerCoin write the new sum back to it, so every other
 * reader sees the change. Get_player_money_info packs the current balances into a
 * player_money_info, which the shop requests attach to outgoing messages.
 */
using UnityEngine;
using System.Collections.Generic;
using tellalix.protocol;

public class PlayerDataManager {
    private static PlayerDataManager m_instance;

    public static PlayerDataManager instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new PlayerDataManager();

            return m_instance;
        }
    }

    DataManager dataMan;

    public int maxClanMissionNo = -1;

    public int game_league_progress { get; set; }
    public int game_cup_progress { get; set; }
    public int game_clan_progress { get; set; }

    public int bonusCoinPercentage = 0;
    public int old_gameLeagueProgress = 0;
    public int old_gameCupProgress = 0;
    public int old_gameClanProgress = 0;

    public PlayerDataManager() {
        dataMan = DataManager.instance;
    }
    /// <summary>
    /// 캐릭터 레벨 값 반환 (DataMan playerLv)
    /// </summary>
    /// <returns> dataMan.playerLv</returns>
    public int GetPlayerLevel()
    {
        return dataMan.playerLv;
    }

    /// <summary>
    /// 캐릭터 exp 값 반환 (DataMan.playerExp)
    /// </summary>
    public int GetPlayerExp()
    {
        return dataMan.playerExp;
    }

    /// <summary>
    /// slider 값 반환
    /// </summary>
    public float GetPlayerExpSlider()
    {
        // Computes progress within the current level as (exp - current level threshold) / (next
        // level threshold - current level threshold). Example: thresholds of 100 at level 3 and
        // 250 at level 4, with exp 175, give 75 / 150 = 0.5.
        int tempExp = dataMan.playerExp;
        // The current level's row is looked up before the max-level check, so playerLv must
        // already be a key in gamePlayerLevelInfo.
        int tempLvExp = dataMan.gamePlayerLevelInfo[(short)dataMan.playerLv].GetPropTable(player_level.EXPERIENCE);
        int compareExp = 0;

        // The top level is taken to be the table's Count, which relies on levels being keyed
        // 1..Count. At that level the bar is returned as full and no next row is read.
        if ( dataMan.playerLv == dataMan.gamePlayerLevelInfo.Count ) 
        {
            return 1.0f;
        }
        else
        {
            compareExp = dataMan.gamePlayerLevelInfo[(short)(dataMan.playerLv + 1)].GetPropTable(player_level.EXPERIENCE);
        }
        // When both thresholds are equal, the float division gives infinity or NaN instead of
        // throwing.
        return (float)(tempExp - tempLvExp) / (float)(compareExp - tempLvExp);
    }
    
    /// <summary>
    /// 유저 기름통 상태 반환 (DataMan playerGasolineTank)
    /// </summary>
    public int GetPlayerGasolineTank()
    {
        return dataMan.playerGasolineTank;
    }

    /// <summary>
    /// 유저 스타 상태 반환 (DataMan playerStar)
    /// </summary>
    public int GetPlayerStar()
    {
        return dataMan.playerStar;
    }

    public void AddPlayerStar(int count) {
        // Adds without a bounds check. A negative count lowers the balance, and int addition wraps
        // on overflow in the default unchecked context.
        dataMan.playerStar = dataMan.playerStar + count;
    }

    /// <summary>
    /// 유저 코인 상태 반환 (DataMan playerCoin)
    /// </summary>
    public int GetPlayerCoin()
    {
        return dataMan.playerCoin;
    }

    public void AddPlayerCoin(int count) {
        // Same unchecked addition as AddPlayerStar, writing straight into DataManager.
        dataMan.playerCoin = dataMan.playerCoin + count;
    }

    public int GetPlayerBuddyPoint()
    {
        return dataMan.playerBuddy;
    }

    public int GetPlayerGachaPoint()
    {
        return dataMan.playerGachaPoint;
    }

    /// <summary>
    /// 유저 클로버 상태 반환 (DataMan playerClover)
    /// </summary>
    public int GetPlayerClover()
    {
        return dataMan.playerClover;
    }

    /// <summary>
    /// 유저 보유 쿠폰 개수 반환 (DataMan gachaTicketInfoDic)
    /// </summary>
    public int GetPlayerCouponCount()
    {
        int count = 0;

        // Returns the value of the first entry met during enumeration whose count is positive. It
        // returns 0 when the dictionary is empty or no entry is positive.
        foreach (KeyValuePair<short, int> info in dataMan.gachaTicketInfoDic)
        {
            if (info.Value > 0)
            {
                return info.Value;
            }
        }

        return count;
    }

    public int GetPlayerItemCount(short key)
    {
        return dataMan.moneyInfoDic[key];
    }

    public player_money_info Get_player_money_info()
    {
        // Builds a new object on each call. POINT carries the gasoline tank value, and CLAN_BADGE
        // is read directly from DataManager because there is no getter for it here.
        player_money_info money_info = new player_money_info();

        money_info.SetPropTable(player_money_info.STAR, GetPlayerStar());
        money_info.SetPropTable(player_money_info.COIN, GetPlayerCoin());    //적재돼 있는 코인
        money_info.SetPropTable(player_money_info.POINT, dataMan.playerGasolineTank);
        money_info.SetPropTable(player_money_info.CLAN_BADGE, dataMan.playerClanBadge);
        money_info.SetPropTable(player_money_info.GACHAPOINT, GetPlayerGachaPoint());
        money_info.SetPropTable(player_money_info.CLOVER, GetPlayerClover());

        return money_info;
    }
}
