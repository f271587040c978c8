/*
 * Runs the garage's pre-race item shop and starts the race itself. ShowSelectCarShopInfo fills the
 * shop table with one prefab per offered item. RefreshSelectRaceItem and RemoveItem keep the
 * counts, the discounted price, the running cost and the table of picked items (held in
 * mRaceItemList) in step, and CloseItemShop tears both tables down. StartRace checks its guards,
 * then asks garageDataManager for a ping test whose callback, PingTestComplete, picks a start
 * method by GameManager.raceMode. Practice and Bluetooth races are set up locally, while cup,
 * expert cup, league and clan defence races send a start request with the chosen car and items and
 * build the race from the server's answer. The mIsEnableKey flag is shared by these entry points
 * as an input lock: most of them return while it is false, and it is restored directly or through
 * a delayed SetEnableKey.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tellalix.protocol;
using Party;

public partial class GarageUIManager : MonoBehaviour
{
    #region 아이템 상점
    /// <summary>
    /// Updates the shop after an item is picked (isAdd true) or removed (isAdd false). It refreshes
    /// the matching shop entry's toggle and count label, moves the focus icon onto that entry and
    /// shows the item's name, discounted price and description. It then rebuilds the picked-items
    /// table from mRaceItemList and unlocks input.
    /// </summary>
    void RefreshSelectRaceItem(int itemNo, bool isAdd)
    {
        NGUITools.SetActive(focusIcon.gameObject, true);

        // Owned stock of this item. It is forced to 0 in Bluetooth and practice modes, so those
        // modes treat every item as unowned and leave its count label alone.
        int count = playerMgrInstance.GetPlayerItemCount((short)itemNo);
        if (GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
            count = 0;

        // Only the first entry whose ItemTrigger carries itemNo is updated, because the loop
        // breaks after handling it.
        foreach (Transform item in tableItemList.children)
        {
            ItemTrigger item_trigger = item.gameObject.GetComponent<ItemTrigger>();
            if (item_trigger.selectedItemNo == itemNo)
            {
                // Each shop prefab is expected to have children named "Toggle" and "Label-Count";
                // Find returns null if either is missing.
                UIToggle toggle = item.transform.Find("Toggle").GetComponent<UIToggle>();
                UILabel label = item.transform.Find("Label-Count").GetComponent<UILabel>();
                if (isAdd)
                {
                    // When an owned item is picked, the label shows the stock minus the one being
                    // used. Owning 3 shows "x2", and owning 1 clears the label. The orange tint is
                    // applied in both cases. With no stock the label is untouched and only the
                    // toggle turns on.
                    if (count > 0)
                    {
                        count--;
                        if (count > 0)
                            label.text = string.Format("x{0}", count);
                        else
                            label.text = string.Empty;
                        label.color = new Color(0.8f, 0.32f, 0.05f);
                    }
                    toggle.value = true;
                }
                else
                {
                    // On removal the full stock is shown again in white; with no stock the label
                    // is left as it is.
                    if (count > 0)
                    {
                        label.text = string.Format("x{0}", count);
                        label.color = new Color(1f, 1f, 1f);
                    }
                    toggle.value = false;
                }

                // Places the focus icon 470 units left of the entry's local x, at a fixed local y
                // of -10.
                focusIcon.transform.localPosition = new Vector3(item.transform.localPosition.x - (470f), -10f, 0);

                game_shop_item_info item_info = shopDataManager.GetSelectCarShopItemInfo((short)itemNo);
                // With no shop info the method returns here. This also skips rebuilding the
                // picked-items table and leaves mIsEnableKey unchanged.
                if (item_info == null)
                    return;
                // Discounted price: property 707 of mManagerStateInfo is divided by 10000 and that
                // share is taken off the base. A base of 1000 with a value of 1500 gives 1000 -
                // 150 = 850, and the int cast drops any fraction. Without manager state info the
                // base price stands.
                int cost = item_info.GetPropTable((int)ShopItemProp.PURCHASE_PRICE);
                if (mManagerStateInfo != null)
                    cost = (int)(cost - cost * (mManagerStateInfo.GetPropTable(707) / 10000f));
                string item_title_key = string.Format("item_title_{0}", itemNo);
                string item_desc_key = string.Format("item_desc_{0}", itemNo);
                // Localization keys are built from the item number, as in "item_title_22603" and
                // "item_desc_22603".
                labelItemName.text = string.Format("{0} | Price : {1}", Localization.Localize(item_title_key), cost);
                labelItemDesc.text = Localization.Localize(item_desc_key);
                break;
            }
        }

        // The picked-items table is rebuilt from scratch on each call. Old instances are destroyed
        // and one prefab is created per entry in mRaceItemList, so the table mirrors that list,
        // duplicates included.
        foreach (GameObject items in mItemSelectTableList)
        {
            if (items != null)
                NGUITools.Destroy(items);
        }

        mItemSelectTableList.Clear();
        foreach (short items in mRaceItemList)
        {
            // The prefab index is the item number's remainder by 22600, minus one; item 22603 uses
            // selectRaceItemObj[2]. That remainder has to fall between 1 and the array length, or
            // the lookup goes out of range.
            int index = items % 22600;

            GameObject tmp = Instantiate(selectRaceItemObj[index - 1], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // Setting transform.parent keeps the world transform, so the local scale is reset to 1
            // afterwards to match the table's space.
            tmp.transform.parent = tableSelectItemList.transform;
            tmp.transform.localScale = new Vector3(1, 1, 1);

            mItemSelectTableList.Add(tmp);
        }
        
        // Reposition runs once after all children exist, so the table is laid out in a single
        // pass.
        tableSelectItemList.Reposition();

        // Input is unlocked immediately here, while CloseItemShop and ShowSelectCarShopInfo unlock
        // it only after half a second.
        mIsEnableKey = true;
    }

    /// <summary>
    /// Takes an item back out of the selection. It drops one occurrence from mRaceItemList, lowers
    /// the running total mCost by the discounted price when no stock is held, and redraws the shop
    /// through RefreshSelectRaceItem.
    /// </summary>
    public void RemoveItem(int itemNo)
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.ITEM_CANCEL);

        // List.Remove drops only the first matching entry, so an item picked twice keeps one copy
        // selected.
        mRaceItemList.Remove((short)itemNo);
        game_shop_item_info item_info = shopDataManager.GetSelectCarShopItemInfo((short)itemNo);

        // Without shop info the item is still removed from the list, but mCost and the shop
        // display are left as they were.
        if (item_info == null)
            return;

        int count = playerMgrInstance.GetPlayerItemCount((short)itemNo);
        if (GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
            count = 0;

        // The price is taken off mCost only when no stock is held, using the same discount formula
        // as RefreshSelectRaceItem. In Bluetooth and practice modes the count is forced to 0, so
        // the price is always taken off.
        if (count == 0)
        {
            int cost = item_info.GetPropTable((int)ShopItemProp.PURCHASE_PRICE);
            if (mManagerStateInfo != null)
                cost = (int)(cost - cost * (mManagerStateInfo.GetPropTable(707) / 10000f));
            mCost -= cost;
            // Shows the total with group separators; 12500 appears as "12,500" under a culture
            // that uses commas.
            labelPlayerItemCoin.text = string.Format("{0:n0}", mCost);
        }

        // RefreshSelectRaceItem runs after the removal, so its rebuilt table already lacks the
        // removed entry.
        RefreshSelectRaceItem(itemNo, false);        
    }

    /// <summary>
    /// Closes the item shop, but only while input is unlocked. It locks input, destroys every
    /// instance in the picked-items and shop tables, hides the buy panel and re-enables input 0.5
    /// seconds later.
    /// </summary>
    public void CloseItemShop()
    {
        if (mIsEnableKey == false)
            return;

        mIsEnableKey = false;

        foreach (GameObject items in mItemSelectTableList)
        {
            if (items != null)
                NGUITools.Destroy(items);
        }
        mItemSelectTableList.Clear();
        // Both lists are set to null after clearing, so any code that fills them again has to
        // assign new lists first.
        mItemSelectTableList = null;

        foreach (GameObject items in mItemTableList)
        {
            if (items != null)
                NGUITools.Destroy(items);
        }
        mItemTableList.Clear();
        mItemTableList = null;

        NGUITools.SetActive(panelBuyItem.gameObject, false);

        // Invoke finds SetEnableKey by its name string, so renaming that method stops the unlock
        // without a compile error.
        Invoke("SetEnableKey", 0.5f);
    }

    /// <summary>
    /// Runs only while input is unlocked. It locks input and opens the localized team-buff popup
    /// with a single OK button; this method does not restore mIsEnableKey itself.
    /// </summary>
    public void DisableBuffItem()
    {
        if (mIsEnableKey == false)
            return;

        mIsEnableKey = false;

        popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TITLE_TEAMBUFF"), Localization.Localize("CSUI_TEAMSKILL_GRADE_0"), Localization.Localize("OK"), 1);
    }

    /// <summary>
    /// Opens the item shop for the selected car, with slotCount unlocked slots and the offered
    /// itemList. The first item's details fill the info labels, and each item gets a shop entry
    /// showing its owned stock.
    /// </summary>
    void ShowSelectCarShopInfo(int slotCount, List<short> itemList)
    {
        // A null or empty list closes the shop instead. mIsEnableKey is set true first because
        // CloseItemShop returns at once while it is false.
        if (itemList == null || itemList.Count == 0)
        {
            mIsEnableKey = true;
            CloseItemShop();
            return;
        }

        /// 아이템을 보여주기 전에 체크
        if (DataManager.instance.tutorial == 3)
        {
            // In tutorial step 3 the shop opens only while mIsTutorialEnableKey is set. That key
            // is then cleared, a tracking event is sent, tutorialObject[1] is hidden and the
            // tutorial comment is shown.
            if (mIsTutorialEnableKey == false)
                return;

            PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_READY);

            mIsTutorialEnableKey = false;
            NGUITools.SetActive(tutorialObject[1], false);
            
            mIsTutorialEnableKey = false;
            mIsTutorialComplete = true;
            ShowTutorialComment();
        }
        
        // Step 1 takes the same path without the tracking event. Since the steps are distinct
        // values, at most one of the two blocks runs.
        if (DataManager.instance.tutorial == 1)
        {
            if (mIsTutorialEnableKey == false)
                return;
            mIsTutorialEnableKey = false;
            NGUITools.SetActive(tutorialObject[1], false);

            mIsTutorialEnableKey = false;
            mIsTutorialComplete = true;
            ShowTutorialComment();
        }
        

        NGUITools.SetActive(panelBuyItem.gameObject, true);

        mSlotCount = slotCount;
        // Deactivates the lock overlays of the first slotCount slots, so slotCount must not exceed
        // lockedObj.Length.
        for (int i = 0; i < slotCount; ++i)
            NGUITools.SetActive(lockedObj[i], false);

        // The first offered item is the one described when the shop opens.
        short shopItemNo = itemList[0];
        game_shop_item_info item_info = shopDataManager.GetSelectCarShopItemInfo(shopItemNo);

        // Missing info for that item closes the shop, using the same unlock-then-close order as
        // the empty-list case.
        if (item_info == null)
        {
            mIsEnableKey = true;
            CloseItemShop();
            return;
        }

        // Same discount as in RefreshSelectRaceItem: the base price minus a share taken from
        // property 707 divided by 10000.
        int cost = item_info.GetPropTable((int)ShopItemProp.PURCHASE_PRICE);
        if (mManagerStateInfo != null)
            cost = (int)(cost - cost * (mManagerStateInfo.GetPropTable(707) / 10000f));

        string item_title_key = string.Format("item_title_{0}", shopItemNo);
        string item_desc_key = string.Format("item_desc_{0}", shopItemNo);
        labelItemName.text = string.Format("{0} | Price : {1}", Localization.Localize(item_title_key), cost);
        labelItemDesc.text = Localization.Localize(item_desc_key);

        foreach (short items in itemList)
        {
            // Same remainder-by-22600 mapping as the picked-items table, here into raceItemObj.
            int ItemNo = items % 22600;
            GameObject tmp = Instantiate(raceItemObj[ItemNo - 1], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            tmp.transform.parent = tableItemList.transform;
            tmp.transform.localScale = new Vector3(1, 1, 1);

            UILabel label = tmp.transform.Find("Label-Count").GetComponent<UILabel>();
            // The count label shows owned stock. It is empty when nothing is owned, and always
            // empty in Bluetooth and practice modes.
            int count = playerMgrInstance.GetPlayerItemCount(items);
            if (GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
                count = 0;

            if (count > 0)
                label.text = string.Format("x{0}", count);
            else
                label.text = string.Empty;

            // Each entry is tracked in mItemTableList so that CloseItemShop can destroy it later.
            mItemTableList.Add(tmp);
        }

        // When item 22604 is not in the offered list, one disableTeamBuffItem instance is added as
        // an extra table entry and tracked for cleanup like the rest.
        if (itemList.Contains(22604) == false)
        {
            GameObject disable = Instantiate(disableTeamBuffItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            disable.transform.parent = tableItemList.transform;
            disable.transform.localScale = new Vector3(1, 1, 1);

            mItemTableList.Add(disable);
        }

        tableItemList.Reposition();

        // Input unlocks through SetEnableKey after 0.5 seconds; until then StartRace and
        // CloseItemShop ignore calls.
        Invoke("SetEnableKey", 0.5f);
    }

    /// <summary>
    /// Target of the delayed Invoke calls; its only job is to unlock input.
    /// </summary>
    void SetEnableKey()
    {
        mIsEnableKey = true;
    }

    /// <summary>
    /// Handler for starting the race. It is ignored while input is locked. A forced connection
    /// shows a system error popup, and tutorial steps 3 and 1 require mIsTutorialEnableKey. Rent
    /// mode with no rentals left shows an error. Otherwise it continues through a ping test.
    /// </summary>
    public void StartRace()
    {
        if (mIsEnableKey == false)
            return;


        //잘못된 접속일 경우
        if(isForceRace)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), Localization.Localize("ERROR_SYSTEM_ERROR"), Localization.Localize("OK"), 54);
            return;
        }

        // During tutorial steps 3 and 1 the tutorial panel is hidden and a step-specific start
        // event is sent. This happens only once, because mIsTutorialEnableKey is cleared.
        if (DataManager.instance.tutorial == 3 || DataManager.instance.tutorial == 1)
        {
            if (mIsTutorialEnableKey == false)
                return;

            mIsTutorialEnableKey = false;
            NGUITools.SetActive(panelTutorial.gameObject, false);

            if (DataManager.instance.tutorial == 3)
                PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_A_START_RACE);
            else
                PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_TUTORIAL_STAGE_B_START_RACE);
        }

        // This check follows the tutorial block, so during a tutorial the tutorial key is already
        // used up when this popup stops the start.
        if (mIsRentMode && mEnableRentCount == 0)
        {
            popupUIManager.OpenSinglePopup(string.Empty, Localization.Localize("POPUP_SELECT_CAR_RENTAL_ERROR"), Localization.Localize("OK"), 1);
            return;
        }

        // Input stays locked and the screen stays disabled from here on; nothing in this method
        // undoes either.
        mIsEnableKey = false;
        RequestErrorHandler.instance.SetDisableScreen(true);
        // PingTestComplete is passed as the callback, so the race-mode dispatch happens only once
        // the ping test reports back.
        garageDataManager.RequestPingTest(PingTestComplete);
    }
    
    /// <summary>
    /// Callback of the ping test. It plays the start sound and dispatches on GameManager.raceMode;
    /// a mode not listed gets the sound and nothing else.
    /// </summary>
    void PingTestComplete()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.RACE_START);

        if (GameManager.raceMode == GameManager.RaceMode.RACE_MISSION)
        {
            StartMissionRace();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION)
        {
            StartClanMissionRace();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION)
        {
            StartSpecialMissionRace();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE)
        {
            // The class grade is the car number divided by 1000, so car 3012 gives grade 3. The
            // car is accepted when mChallengeLimitCarGrade is at least that grade. Even then the
            // race starts only while the selected class has chances left.
            int classGrade = mSelectCarNo / 1000;
            if (mChallengeLimitCarGrade >= classGrade)
            {
                if (CupManager.instance.RemainChance[CupManager.instance.SelectClassNo] <= 0)
                {
                    popupUIManager.OpenSinglePopup(Localization.Localize("CUI_POPUP_TITLE"), Localization.Localize("CUI_POPUP_NO_MORE_CHANCE"), Localization.Localize("OK"), 24);
                    return;
                }
                StartCupRace();
            }
            else
            {
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_SELECT_CAR_ERROR_TITLE"), Localization.Localize("POPUP_SELECT_CAR_ERROR_CUP_LIMIT_DESC"), Localization.Localize("OK"), 1);
                return;
            }
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_EXPERT_CHALLENGE)
        {
            // Expert cups have no grade limit here; only the remaining chances of the selected
            // class are checked.
            if (ExpertCupManager.instance.RemainChance[ExpertCupManager.instance.SelectClassNo] <= 0)
            {
                popupUIManager.OpenSinglePopup(Localization.Localize("CUI_TYPE_EXPERT"), Localization.Localize("CUI_POPUP_NO_MORE_CHANCE"), Localization.Localize("OK"), 24);
                return;
            }
            
            StartExpertCupRace();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_LEAGUE)
        {
            StartLeagueRace();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MATCH_RECORD)
        {
            StartClanMatchRace();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MATCH_ATTACK)
        {
            StartClanMatchAttack();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MATCH_DEFENCE)
        {
            StartClanMatchDefence();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
        {
            StartPracticeRace();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH)
        {
            StartBlueToothRace();
        }
    }

    /// <summary>
    /// Starts a Bluetooth race. It rolls a team-skill bonus, looks up the car's level stats and
    /// announces the start to the other peers over RPC. It then starts InitBlueToothRace with a
    /// callback that calls NetworkGameManager.OnServerRaceLoaded.
    /// </summary>
    void StartBlueToothRace()
    {
        player_car_info selCarInfo = null;
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            selCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
        int skillLv = CrewDataManager.instance.GetCurrentTeamSkillLv();

        int nextSkillLv;
        int nextSkillEffect;

        System.Random ran = new System.Random();
        // Random.Next(1, 10) returns 1 to 9, so the bonus applies on 1 to 3, a one-in-three
        // chance. Skill levels 1 to 5 map to next level skillLv + 4 and effect 25 + 5 × skillLv;
        // level 3 gives 7 and 40. Any other level, or a missed roll, gives 0 and 0.
        int ranTch = ran.Next(1, 10);
        if (ranTch <= 3)
        {
            switch (skillLv)
            {
                case 1:
                    {
                        nextSkillLv = 5;
                        nextSkillEffect = 30;
                        break;
                    }
                case 2:
                    {
                        nextSkillLv = 6;
                        nextSkillEffect = 35;
                        break;
                    }
                case 3:
                    {
                        nextSkillLv = 7;
                        nextSkillEffect = 40;
                        break;
                    }
                case 4:
                    {
                        nextSkillLv = 8;
                        nextSkillEffect = 45;
                        break;
                    }
                case 5:
                    {
                        nextSkillLv = 9;
                        nextSkillEffect = 50;
                        break;
                    }
                default:
                    {
                        nextSkillLv = 0;
                        nextSkillEffect = 0;
                        break;
                    }
            }
        }
        else
        {
            nextSkillLv = 0;
            nextSkillEffect = 0;
        }


        // The car's static info supplies the level stat table, which is searched by the owned
        // car's current level.
        game_car_info gameCarInfo = GarageDataManager.instance.GetGameCarInfo(mSelectCarNo);

        int carLevel = selCarInfo.GetPropTable((short)car_table.LEVEL);

        game_car_level_stat_info statInfo = null;
        // statInfo is filled through the out parameter and passed to the race as the car's stats
        // for that level.
        gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable((short)carLevel, out statInfo);

        string playerNickName = DataManager.instance.playerNickName;
        int playerLevel = DataManager.instance.playerCrewSetInfo.GetPropTable((short)crew_set_table.CREW_LEVEL);

        int playerWin = DataManager.instance.playerCrewSetInfo.GetPropTable((short)crew_set_table.WIN_COUNT);
        NetworkViewID myviewID = NetworkGameManager.instance.myCarNVID;
        // Sends "OnStartRaceClicked" to every other peer (RPCMode.Others). The arguments are this
        // car's view ID, car number, crew level, car level, win count and nickname, and their
        // order must match the receiving method's parameters.
        NetworkGameManager.instance._networkView.RPC("OnStartRaceClicked", RPCMode.Others, myviewID, (int)mSelectCarNo, playerLevel, carLevel, playerWin, playerNickName);

        // mRaceItemList.ToArray hands the race a separate array, so later changes to the list do
        // not reach it.
        StartCoroutine(new WaitForCorutineList().SetDoFunc(InitBlueToothRace(skillLv, nextSkillLv, nextSkillEffect, mRaceItemList.ToArray(), statInfo),
        () =>
        {
            NetworkGameManager.instance.OnServerRaceLoaded();
        }
        ));
    }

    /// <summary>
    /// Starts a practice race without a server request. It uses the same skill roll, builds a ghost
    /// from the locally saved record for the current track, looks up the car's stats and runs
    /// InitPracticeRace.
    /// </summary>
    void StartPracticeRace()
    {
        player_car_info selCarInfo = null;
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            selCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
        int skillLv = CrewDataManager.instance.GetCurrentTeamSkillLv();

        int nextSkillLv;
        int nextSkillEffect;

        System.Random ran = new System.Random();
        // Same one-in-three roll and level-to-bonus table as in StartBlueToothRace.
        int ranTch = ran.Next(1, 10);
        if (ranTch <= 3)
        {
            switch (skillLv)
            {
                case 1:
                    {
                        nextSkillLv = 5;
                        nextSkillEffect = 30;
                        break;
                    }
                case 2:
                    {
                        nextSkillLv = 6;
                        nextSkillEffect = 35;
                        break;
                    }
                case 3:
                    {
                        nextSkillLv = 7;
                        nextSkillEffect = 40;
                        break;
                    }
                case 4:
                    {
                        nextSkillLv = 8;
                        nextSkillEffect = 45;
                        break;
                    }
                case 5:
                    {
                        nextSkillLv = 9;
                        nextSkillEffect = 50;
                        break;
                    }
                default:
                    {
                        nextSkillLv = 0;
                        nextSkillEffect = 0;
                        break;
                    }
            }
        }
        else
        {
            nextSkillLv = 0;
            nextSkillEffect = 0;
        }

        int TakeTime = 0;
        int TakeYear = 0;
        int TakeCrewLv = 0;

        int TakeRank = 0;
        string trackKeyString = PracticeManager.instance.GetTrackKeyString();
        // Loads the stored record for the track key through out parameters. The values go into a
        // new ghost table flagged PRAC = 1, with TakeYear written under CAR_NO as the code stands.
        RankData.instance.LoadRaceData(trackKeyString,out TakeRank, out TakeTime, out TakeYear, out TakeCrewLv);

        player_ghost_play_table_info last_Ghost = new player_ghost_play_table_info();

        last_Ghost.SetPropTable((short)player_ghost_play_table.PRAC, 1);
        last_Ghost.SetPropTable((short)player_ghost_play_table.CLEAR_TIME, TakeTime);
        last_Ghost.SetPropTable((short)player_ghost_play_table.CAR_NO, TakeYear);
        last_Ghost.SetPropTable((short)player_ghost_play_table.CREW_LEVEL, TakeCrewLv);
        // The saved ghost bytes are decompressed only when present and non-empty, so a track with
        // no saved data starts with no usable ghost bytes.
        last_Ghost.SetGhostInfo(RankData.instance.LoadGhostData(trackKeyString));

        if (last_Ghost.GetGhostInfo() != null && last_Ghost.GetGhostInfo().Length > 0)
        {
            byte[] decompressData = Decompress(last_Ghost.GetGhostInfo());
            last_Ghost.SetGhostInfo(decompressData);
        }

        game_car_info gameCarInfo = GarageDataManager.instance.GetGameCarInfo(mSelectCarNo);

        game_car_level_stat_info statInfo = null;
        // Looks up the level stats for the selected car's current level, as in the Bluetooth path.
        gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable((short)selCarInfo.GetPropTable((short)car_table.LEVEL), out statInfo);

        // The completion callback is empty, so nothing runs after InitPracticeRace beyond the
        // coroutine itself.
        StartCoroutine(new WaitForCorutineList().SetDoFunc(InitPracticeRace(last_Ghost, skillLv, nextSkillLv, nextSkillEffect, mRaceItemList.ToArray(), statInfo),
        () =>
        {
        }
        ));
    }

    /// <summary>
    /// Starts a cup race. It fills a start request with money info, cup class and group, the car,
    /// distance, remaining chances and the picked items. On success it stores the server data and
    /// launches InitCupRace with the returned tables, ghost, skill factors, items and car stats.
    /// </summary>
    void StartCupRace()
    {
        NetSender<gc_ls_player_cup_race_start_req, gc_ls_player_cup_race_start_ans> sender = new NetSender<gc_ls_player_cup_race_start_req, gc_ls_player_cup_race_start_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        player_request_info info = sender.GetReq().GetRequestInfo();
        int classNo = CupManager.instance.SelectClassNo;

        int groupId = 0;
        int distance = 0;
        game_cup_class_info selectClassInfo = null;
        // If the selected class is not found or has no cups, the method returns without sending
        // anything or showing a message.
        if (CupManager.instance.CupClassInfo.GetClassTable((short)classNo, out selectClassInfo))
        {
            if (selectClassInfo.GetCupTable().Count == 0)
                return;

            // groupId and distance are overwritten on each pass, so the request carries the last
            // entry the dictionary enumerates; property 543 of that entry supplies the distance.
            foreach (var item in selectClassInfo.GetCupTable())
            {
                groupId = item.Key;
                distance = item.Value.GetPropTable(543);
            }
        }
        else
            return;

        player_car_info selCarInfo = null;
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            selCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];

        int carlv = selCarInfo.GetPropTable((short)car_table.LEVEL);
        int carClassNo = selCarInfo.GetPropTable((short)car_table.CLASS);

        // CAR_NO carries the car's CLASS value and ENEMY_CAR_NO the selected car number.
        // USE_CAR_LEVEL, DISTANCE and the selected class's remaining chances complete the request.
        info.SetPropTable((short)request_info.CAR_NO, carClassNo);
        info.SetPropTable((short)request_info.CUP_CLASS, classNo);
        info.SetPropTable((short)request_info.CUP_GROUP, groupId);

        info.SetPropTable((int)request_info.ENEMY_CAR_NO, (int)mSelectCarNo);
        info.SetPropTable((short)request_info.USE_CAR_LEVEL, carlv);
        info.SetPropTable((short)request_info.DISTANCE, distance);
        info.SetPropTable((short)request_info.CHALLENGE_CHANCE, CupManager.instance.RemainChance[CupManager.instance.SelectClassNo]);

        sender.GetReq().SetRequestInfo(info);
        sender.GetReq().SetGameItems(mRaceItemList.ToArray());
        // RACE_MODE is written through GetRequestInfo after SetRequestInfo, so it lands on
        // whatever object the request holds at that point.
        sender.GetReq().GetRequestInfo().SetPropTable((short)request_info.RACE_MODE, 1);

        // Runs when the answer arrives. Only SUCCESS launches the race; any other result goes to
        // ShowErrorResult.
        sender.Send(Answer =>
        {
            int result = Answer.GetResult();
            if (result == Common.ErrorCode.SUCCESS)
            {
                #region Achievement

                // An achievement is reported only when the answer carries a positive code.
                int achievementCode = Answer.GetAnswerInfo().GetPropTable((short)answer_info.CLEAR_ACHIEVEMENT);
                if (achievementCode > 0)
                    GoogleAchieveManager.SendAchievement(achievementCode);

                #endregion

                // The server race key and the course difficulty go into RaceManager's static
                // fields, so both are set before InitCupRace starts.
                RaceManager.raceServerKey = Answer.GetAnswerInfo().GetPropTable((short)answer_info.RACE_SERVER_KEY);

                // 코스 난이도 픽업
                RaceManager.courseDifficulty = Answer.GetAnswerInfo().GetPropTable((short)answer_info.COURSE_DIFFICULTY);

                // The local money info is replaced by the server's copy before ShowPlayerCoin
                // runs, and the car dictionary is refreshed from the answer.
                DataManager.instance.UpdatePlayerMoneyInfo(Answer.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();

                DataManager.instance.UpdatePlayerCarInfoDic(Answer.GetCarTableInfo().GetCarTable());

                player_cup_class_rank_table_info rankTable = new player_cup_class_rank_table_info(Answer.GetRankTableInfo());
                // The Dictionary copy constructor gives the race its own map of the answer's
                // position table.
                Dictionary<short, player_cup_position_car_info> posCarTable = new Dictionary<short, player_cup_position_car_info>(Answer.GetPositionCarTableInfo().GetPositionTable());

                player_ghost_play_table_info lastGhostInfo = new player_ghost_play_table_info(Answer.GetGhostTableInfo());
                // Ghost bytes from the server are decompressed only when non-empty; an empty array
                // is passed through as it is.
                if (lastGhostInfo.GetGhostInfo().Length > 0)
                {
                    byte[] decompressData = Decompress(lastGhostInfo.GetGhostInfo());
                    lastGhostInfo.SetGhostInfo(decompressData);
                }

                // Team-skill level, effect and success come from the server here, instead of the
                // local roll used by practice and Bluetooth races.
                int factorCentryTeamSkillLevel = Answer.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_LEVEL);
                int factorCentryTeamSkillEffect = Answer.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_EFFECT);
                int factorCentryTeamSkillSuccess = Answer.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_SUCCESS);

                // Array.Copy puts the returned items in a new array of the same length.
                short[] items = new short[Answer.GetGameItems().Length];
                Array.Copy(Answer.GetGameItems(), items, Answer.GetGameItems().Length);

                game_car_level_stat_info carLevelStatInfo = new game_car_level_stat_info(Answer.GetCarLevelStatInfo());

                StartCoroutine(new WaitForCorutineList().SetDoFunc(InitCupRace(posCarTable, rankTable, lastGhostInfo,
                    factorCentryTeamSkillLevel, factorCentryTeamSkillEffect, factorCentryTeamSkillSuccess, items, carLevelStatInfo),
                    () =>
                    {
                    }
                ));
            }
            else
            {
                ShowErrorResult(result);
            }
        });
    }

    /// <summary>
    /// Same flow as StartCupRace, using ExpertCupManager's selected class, the expert cup tables
    /// and the expert request and answer types, and ending in InitExpertCupRace.
    /// </summary>
    void StartExpertCupRace()
    {
        NetSender<gc_ls_player_expert_cup_race_start_req, gc_ls_player_expert_cup_race_start_ans> sender = new NetSender<gc_ls_player_expert_cup_race_start_req, gc_ls_player_expert_cup_race_start_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        player_request_info info = sender.GetReq().GetRequestInfo();
        int classNo = ExpertCupManager.instance.SelectClassNo;

        int groupId = 0;
        int distance = 0;
        game_expert_cup_class_info selectClassInfo = null;
        if (ExpertCupManager.instance.CupClassInfo.GetExpertClassTable((short)classNo, out selectClassInfo))
        {
            if (selectClassInfo.GetExpertCupTable().Count == 0)
                return;

            foreach (var item in selectClassInfo.GetExpertCupTable())
            {

                groupId = item.Key;
                distance = item.Value.GetPropTable(543);
            }
        }
        else
            return;

        player_car_info selCarInfo = null;
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            selCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];

        int carlv = selCarInfo.GetPropTable((short)car_table.LEVEL);
        int carClassNo = selCarInfo.GetPropTable((short)car_table.CLASS);

        info.SetPropTable((short)request_info.CAR_NO, carClassNo);
        info.SetPropTable((short)request_info.CUP_CLASS, classNo);
        info.SetPropTable((short)request_info.CUP_GROUP, groupId);

        info.SetPropTable((int)request_info.ENEMY_CAR_NO, (int)mSelectCarNo);
        info.SetPropTable((short)request_info.USE_CAR_LEVEL, carlv);
        info.SetPropTable((short)request_info.DISTANCE, distance);
        // Sends the remaining expert chances for the selected class; PingTestComplete has already
        // required this to be above 0.
        info.SetPropTable((short)request_info.CHALLENGE_CHANCE, ExpertCupManager.instance.RemainChance[ExpertCupManager.instance.SelectClassNo]);

        sender.GetReq().SetRequestInfo(info);
        sender.GetReq().SetGameItems(mRaceItemList.ToArray());
        sender.GetReq().GetRequestInfo().SetPropTable((short)request_info.RACE_MODE, 1);

        sender.Send(Answer =>
        {
            int result = Answer.GetResult();
            if (result == Common.ErrorCode.SUCCESS)
            {
                #region Achievement

                int achievementCode = Answer.GetAnswerInfo().GetPropTable((short)answer_info.CLEAR_ACHIEVEMENT);
                if (achievementCode > 0)
                    GoogleAchieveManager.SendAchievement(achievementCode);

                #endregion

                RaceManager.raceServerKey = Answer.GetAnswerInfo().GetPropTable((short)answer_info.RACE_SERVER_KEY);

                // 코스 난이도 픽업
                RaceManager.courseDifficulty = Answer.GetAnswerInfo().GetPropTable((short)answer_info.COURSE_DIFFICULTY);

                DataManager.instance.UpdatePlayerMoneyInfo(Answer.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();

                DataManager.instance.UpdatePlayerCarInfoDic(Answer.GetCarTableInfo().GetCarTable());

                // Rank and position tables are copied into expert-specific types before being
                // handed to InitExpertCupRace.
                player_expert_cup_class_rank_table_info rankTable = new player_expert_cup_class_rank_table_info(Answer.GetRankTableInfo());
                Dictionary<short, player_expert_cup_position_car_info> posCarTable = new Dictionary<short, player_expert_cup_position_car_info>(Answer.GetPositionCarTableInfo().GetPositionTable());

                player_ghost_play_table_info lastGhostInfo = new player_ghost_play_table_info(Answer.GetGhostTableInfo());
                if (lastGhostInfo.GetGhostInfo().Length > 0)
                {
                    byte[] decompressData = Decompress(lastGhostInfo.GetGhostInfo());
                    lastGhostInfo.SetGhostInfo(decompressData);
                }

                int factorCentryTeamSkillLevel = Answer.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_LEVEL);
                int factorCentryTeamSkillEffect = Answer.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_EFFECT);
                int factorCentryTeamSkillSuccess = Answer.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_SUCCESS);

                short[] items = new short[Answer.GetGameItems().Length];
                Array.Copy(Answer.GetGameItems(), items, Answer.GetGameItems().Length);

                game_car_level_stat_info carLevelStatInfo = new game_car_level_stat_info(Answer.GetCarLevelStatInfo());

                StartCoroutine(new WaitForCorutineList().SetDoFunc(InitExpertCupRace(posCarTable, rankTable, lastGhostInfo,
                    factorCentryTeamSkillLevel, factorCentryTeamSkillEffect, factorCentryTeamSkillSuccess, items, carLevelStatInfo),
                    () =>
                    {
                    }
                ));
            }
            else
            {
                ShowErrorResult(result);
            }
        });
    }

    /// <summary>
    /// Starts a league race. The request carries the track, the car, its USE_SLOT_LV and the picked
    /// items, plus LEAGUE_MODE_CC during the contest phase. On success it launches InitLeagueRace;
    /// result 23203 shows a league popup and updates the league progress.
    /// </summary>
    void StartLeagueRace()
    {
        NetSender<gc_ls_player_league_race_start_req, gc_ls_player_league_race_start_ans> sender = new NetSender<gc_ls_player_league_race_start_req, gc_ls_player_league_race_start_ans>();
        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
        player_request_info info = sender.GetReq().GetRequestInfo();

        // LEAGUE_MODE_CC is copied from the player's league info only while LeagueProgress equals
        // CONTEST; in other phases the field is not set.
        if(LeagueManager.instance.LeagueProgress == (int)League_Contest_Progress.CONTEST)
        {
            int leagueChancePossible = LeagueManager.instance.leagueInfo.GetPropTable((short)player_league_table.LEAGUE_MODE_CC);
            info.SetPropTable((short)request_info.LEAGUE_MODE_CC, leagueChancePossible);
        }

        info.SetPropTable((int)request_info.TRACK_CODE, LeagueManager.instance.selectTrackNo);
        // Unlike the cup paths, CAR_NO here is the selected car number itself.
        info.SetPropTable((int)request_info.CAR_NO, (int)mSelectCarNo);

        player_car_info selCarInfo = null;
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            selCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];
        int useSlot = selCarInfo.GetPropTable((short)car_table.USE_SLOT_LV);
        info.SetPropTable((short)request_info.USE_SLOT_LV, useSlot);

        sender.GetReq().SetRequestInfo(info);
        sender.GetReq().SetGameItems(mRaceItemList.ToArray());
        sender.GetReq().GetRequestInfo().SetPropTable((short)request_info.RACE_MODE, 1);

        sender.Send(ans =>
        {
            int result = ans.GetResult();
            if (result == Common.ErrorCode.SUCCESS)
            {
                #region Achievement
                int achievementCode = ans.GetAnswerInfo().GetPropTable((short)request_info.CLEAR_ACHIEVEMENT);
                if (achievementCode > 0)
                    GoogleAchieveManager.SendAchievement(achievementCode);

                #endregion

                // Only the race key is stored here; no course difficulty is read in league or clan
                // defence races.
                RaceManager.raceServerKey = ans.GetAnswerInfo().GetPropTable((short)answer_info.RACE_SERVER_KEY);

                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();
                DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());

                Dictionary<short, player_league_position_car_info> posCarTable = new Dictionary<short, player_league_position_car_info>(ans.GetPositionTableInfo().GetPositionTable());

                player_league_race_rank_table_info rankTable = new player_league_race_rank_table_info(ans.GetRaceRankTableInfo());

                player_ghost_play_table_info lastGhostInfo = new player_ghost_play_table_info(ans.GetGhostTableInfo());
                if (lastGhostInfo.GetGhostInfo().Length > 0)
                {
                    byte[] decompressData = Decompress(lastGhostInfo.GetGhostInfo());
                    lastGhostInfo.SetGhostInfo(decompressData);
                }

                int factorCentryTeamSkillLevel = ans.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_LEVEL);
                int factorCentryTeamSkillEffect = ans.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_EFFECT);
                int factorCentryTeamSkillSuccess = ans.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_SUCCESS);

                short[] items = new short[ans.GetGameItems().Length];
                Array.Copy(ans.GetGameItems(), items, ans.GetGameItems().Length);

                game_car_level_stat_info carLevelStatInfo = new game_car_level_stat_info(ans.GetCarLevelStatInfo());

                // InitLeagueRace is started directly rather than through WaitForCorutineList.
                StartCoroutine(InitLeagueRace(posCarTable, rankTable, lastGhostInfo,
                    factorCentryTeamSkillLevel, factorCentryTeamSkillEffect, factorCentryTeamSkillSuccess, items, carLevelStatInfo));
            }
            else if (result == 23203)
            {
                // For result 23203 the localized TITLE_LEAGUE text is passed first and
                // LUI_LEAGUE_END second. The league progress is then updated from the answer's
                // CONTEST_PROGRESS.
                string title = Localization.Localize("LUI_LEAGUE_END");
                string desc = Localization.Localize("TITLE_LEAGUE");

                popupUIManager.OpenSinglePopup(desc, title, Localization.Localize("OK"), 23);
                LeagueManager.instance.UpdateLeagueProgress(ans.GetAnswerInfo().GetPropTable((int)answer_info.CONTEST_PROGRESS));
            }
            else
            {
                ShowErrorResult(result);
            }
        });
    }

    /// <summary>
    /// Starts a clan match defence race. The request carries the car's slot level, the clan match
    /// season, the car number, the selected unique number as SELECT_TRACKCODE and the picked items.
    /// On success it launches InitClanMatchDefenceRace; results 23513 and 23510 get their own
    /// popups.
    /// </summary>
    void StartClanMatchDefence()
    {
        ClanManager clanMgr = ClanManager.instance;
        NetSender<gc_ls_player_clan_match_defence_race_start_req, gc_ls_player_clan_match_defence_race_start_ans> sender = new NetSender<gc_ls_player_clan_match_defence_race_start_req, gc_ls_player_clan_match_defence_race_start_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

        player_request_info info = sender.GetReq().GetRequestInfo();

        player_car_info selCarInfo = null;
        if (DataManager.instance.playerCarDictionary.ContainsKey(mSelectCarNo))
            selCarInfo = DataManager.instance.playerCarDictionary[mSelectCarNo];

        int useslot = selCarInfo.GetPropTable((short)car_table.USE_SLOT_LV);
        info.SetPropTable((short)request_info.USE_SLOT_LV, useslot);

        info.SetPropTable((short)request_info.CLAN_MATCH_SEASON, clanMgr.mClanMatchSeason);

        info.SetPropTable((int)request_info.CAR_NO, (int)mSelectCarNo);
        // ClanManager's mSelectUniqueNo is sent in the SELECT_TRACKCODE field.
        info.SetPropTable((short)request_info.SELECT_TRACKCODE, clanMgr.mSelectUniqueNo);

        sender.GetReq().SetRequestInfo(info);
        sender.GetReq().SetGameItems(mRaceItemList.ToArray());
        sender.GetReq().GetRequestInfo().SetPropTable((short)request_info.RACE_MODE, 1);

        sender.Send(ans =>
        {
            int result = ans.GetResult();
            if (result == Common.ErrorCode.SUCCESS)
            {
                #region Achievement
                int achievementCode = ans.GetAnswerInfo().GetPropTable((short)request_info.CLEAR_ACHIEVEMENT);
                if (achievementCode > 0)
                    GoogleAchieveManager.SendAchievement(achievementCode);

                #endregion

                RaceManager.raceServerKey = ans.GetAnswerInfo().GetPropTable((short)answer_info.RACE_SERVER_KEY);

                DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                ShowPlayerCoin();
                DataManager.instance.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());

                // As in the other server-started races, the team-skill factors come from the
                // answer.
                int factorCentryTeamSkillLevel = ans.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_LEVEL);
                int factorCentryTeamSkillEffect = ans.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_EFFECT);
                int factorCentryTeamSkillSuccess = ans.GetAnswerInfo().GetPropTable((short)answer_info.FACTOR_CENTRY_TEAM_SKILL_SUCCESS);

                player_ghost_play_table_info lastGhostInfo = new player_ghost_play_table_info(ans.GetGhostTableInfo());
                if (lastGhostInfo.GetGhostInfo().Length > 0)
                {
                    byte[] decompressData = Decompress(lastGhostInfo.GetGhostInfo());
                    lastGhostInfo.SetGhostInfo(decompressData);
                }

                short[] items = new short[ans.GetGameItems().Length];
                Array.Copy(ans.GetGameItems(), items, ans.GetGameItems().Length);
                
                game_car_level_stat_info carLevelStatInfo = new game_car_level_stat_info(ans.GetCarLevelStatInfo());

                // This race receives no position or rank tables, only the ghost, the skill
                // factors, the items and the car stats.
                StartCoroutine(InitClanMatchDefenceRace(lastGhostInfo,
                    factorCentryTeamSkillLevel, factorCentryTeamSkillEffect, factorCentryTeamSkillSuccess, items, carLevelStatInfo));
            }
            else if (result == 23513)
            {
                // Result 23513 opens a clan battle popup with the phase-change text.
                string desc = Localization.Localize("CLAN_CLANBATTLE_PHASECHANGE2");
                string title = Localization.Localize("CLAN_CLANBATTLE_RACE");

                popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), 37);
            }
            else if (result == 23510)
            {
                // Result 23510 opens a clan battle popup with the ban text and a different popup
                // number. Any other failure goes to ShowErrorResult.
                string desc = Localization.Localize("CLAN_BAN_POPUP_DESC");
                string title = Localization.Localize("CLAN_CLANBATTLE_RACE");

                popupUIManager.OpenSinglePopup(title, desc, Localization.Localize("OK"), 44);
            }
            else
            {
                ShowErrorResult(result);
            }
        });
    }
    #endregion
}
