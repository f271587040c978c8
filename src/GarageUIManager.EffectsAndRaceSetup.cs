/*
 * Drives the garage screen's car reveal effects, the tuning-card selection with its cost and
 * experience gauge, the per-mode track setup before a race, and the race item shop. The reveal
 * starts with ReverseWhiteEffect and continues with EndWhiteEffect, which for a build effect hands
 * off to StartShineEffect. ShineCarAnimationFinish ends the shine, either from the handler's
 * stopAnimation event or from SkipAnimation, and CloseEffectView tears the reveal down. AddCard
 * and RemoveCard keep mSelectCardCountDic, mCost and mTuningExp in step, then call
 * UpdateTuningGage to redraw the labels and sliders. InitRaceData picks an Init*Stage method by
 * GameManager.raceMode; each loads a race info object and calls SetTrackInfo to fill
 * mTrackTypeList. Several handlers check mIsEnableKey, and mCost is shared by the tuning and
 * item-shop flows.
 */
using tellalix.protocol;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WrtSoundEffect;

public partial class GarageUIManager : MonoBehaviour
{
    /// <summary>
    /// First step of the reveal: blocks input, hides the first build effect, the first UI effect
    /// and the car info, then fades in the second build effect. Which unique icon is prepared
    /// depends on mIsBuildEffect, and EndWhiteEffect later branches on the same flag.
    /// </summary>
    public void ReverseWhiteEffect()
    {
        // Input stays off until StartShineEffect, WaitDisable or CloseEffectView turns
        // mIsEnableKey back on.
        mIsEnableKey = false;
        NGUITools.SetActive(buildEffect[0].gameObject, false);
        NGUITools.SetActive(uiEffectObj[0], false);
        ShowEffectCarInfo(false);

        // In the non-build path, icon 1 is reset to full alpha and its tweens are rewound here, so
        // that EndWhiteEffect's Play/PlayForward start from the beginning rather than from where a
        // previous reveal left them.
        if (mIsBuildEffect == false)
        {
            NGUITools.SetActive(uniqueIconEffect[0].gameObject, false);
            NGUITools.SetActive(uniqueIconEffect[1].gameObject, false);
            uniqueIconEffect[1].alpha = 1f;
            uniqueIconEffect[1].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            uniqueIconEffect[1].gameObject.GetComponent<TweenScale>().ResetToBeginning();
        }
        else
        {
            // In the build path, icon 0 is shown right away and icon 1 stays hidden; the shine
            // animation follows in EndWhiteEffect.
            NGUITools.SetActive(uniqueIconEffect[0].gameObject, true);
            NGUITools.SetActive(uniqueIconEffect[1].gameObject, false);
        }

        NGUITools.SetActive(buildEffect[1].gameObject, true);
        // Play(true) runs the alpha tween forward on the white overlay that EndWhiteEffect hides
        // again.
        buildEffect[1].gameObject.GetComponent<TweenAlpha>().Play(true);
    }

    /// <summary>
    /// Second step of the reveal: removes the white overlay and then either starts the shine
    /// sequence (build effect) or shows unique icon 1 with its fade and scale tweens.
    /// </summary>
    public void EndWhiteEffect()
    {
        NGUITools.SetActive(buildEffect[1].gameObject, false);

        if (mIsBuildEffect)
        {
            StartShineEffect();
        }
        else
        {
            NGUITools.SetActive(uniqueIconEffect[1].gameObject, true);
            uniqueIconEffect[1].gameObject.GetComponent<TweenAlpha>().Play(true);
            uniqueIconEffect[1].gameObject.GetComponent<TweenScale>().PlayForward();
        }
    }

    /// <summary>
    /// Starts the shine animation and hooks ShineCarAnimationFinish to the handler's stopAnimation
    /// event. The handler is looked up lazily because ShineCarAnimationFinish sets shineAniHandler
    /// back to null, so each run fetches it again and subscribes once.
    /// </summary>
    public void StartShineEffect()
    {
        if (shineAniHandler == null)
        {
            shineAniHandler = shineAnimation.GetComponent<GachaAnimationHandler>();
        }
        shineAniHandler.stopAnimation += ShineCarAnimationFinish;

        // The effect camera is raised to depth 1 while the shine plays; ShineCarAnimationFinish
        // and CloseEffectView put it back to -1.
        effectCarmera.depth = 1;
        NGUITools.SetActive(uiEffectObj[2], true);
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.CAR_BUY_LAYSPR);

        // Re-enables input and marks the animation as running; SkipAnimation only acts while
        // isRunAnimation is true.
        mIsEnableKey = true;
        isRunAnimation = true;
    }

    /// <summary>
    /// Lets the user cut the shine short. It calls the same finish routine as the stopAnimation
    /// event, so both paths clean up the same way.
    /// </summary>
    public void SkipAnimation()
    {
        if (isRunAnimation == true)
        {
            // Input is blocked again until WaitDisable finishes the hand-back at the end of the
            // frame.
            mIsEnableKey = false;
            ShineCarAnimationFinish();
        }
    }

    /// <summary>
    /// Finish routine, reached either from the stopAnimation event or from SkipAnimation. The
    /// isRunAnimation check makes a second call a no-op, so when the user skips and the event also
    /// fires, the camera reset and WaitDisable run only once.
    /// </summary>
    void ShineCarAnimationFinish()
    {
        if (isRunAnimation == false)
        {
            return;
        }
        isRunAnimation = false;

        if (shineAniHandler != null)
        {
            // Unsubscribing here, before shineAniHandler is nulled, is what stops the next
            // StartShineEffect from adding a second subscription on the same component.
            shineAniHandler.stopAnimation -= ShineCarAnimationFinish;
        }
        effectCarmera.depth = -1;
        shineAniHandler = null;
        StartCoroutine(WaitDisable());
    }
    /// <summary>
    /// Waits until the end of the current frame, after rendering, before showing the car info
    /// again, hiding the shine UI object and re-enabling input.
    /// </summary>
    IEnumerator WaitDisable()
    {
        yield return new WaitForEndOfFrame();
        ShowEffectCarInfo(true);
        NGUITools.SetActive(uiEffectObj[2], false);
        mIsEnableKey = true;
    }

    /// <summary>
    /// Tears down the whole reveal: clears the target card, lowers the effect camera, hides every
    /// UI effect object, the effect panel and the particle system. It then returns to the card list
    /// (build effect) or to the selected car's info (otherwise).
    /// </summary>
    public void CloseEffectView()
    {
        targetEffectCardNo = 0;
        effectCarmera.depth = -1;

        foreach (GameObject effectObj in uiEffectObj)
        {
            NGUITools.SetActive(effectObj, false);
        }

        NGUITools.SetActive(panelEffect.gameObject, false);

        // effect
        particleObj.Stop();
        NGUITools.SetActive(particleObj.gameObject, false);

        // After a build, the tuning selection is discarded: the card counts are cleared, mCost is
        // set to 0 and the coin label shows the player's current coins before the card list
        // reopens.
        if (mIsBuildEffect)
        {
            mSelectCardCountDic.Clear();
            labelCardListPlayerCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());
            mCost = 0;
            OpenCardList(false);
        }
        else
        {
            // Outside the build path, the over-limit flag is refreshed from the scroll list for
            // the selected car before its info is redrawn, and input is re-enabled here rather
            // than in WaitDisable.
            mIsEnableOverLimit = garageScrollList.ChangeOverLimitCount(mSelectCarNo);
            ShowCarInfo(mSelectCarNo);
            ShowPlayerCoin();
            mIsEnableKey = true;
        }
    }

    /// <summary>
    /// Sums the selected copies across all card numbers, e.g. {5:2, 9:1} gives 3. It returns 0 for
    /// an empty selection.
    /// </summary>
    public int GetSelectCardCount()
    {
        int totalCount = 0;

        foreach (KeyValuePair<int, int> item in mSelectCardCountDic)
        {
            totalCount += item.Value;
        }

        return totalCount;
    }

    /// <summary>
    /// Adds one copy of a tuning card to the selection if the total is under
    /// MAX_SELECT_TUNING_CARD_COUNT and the player still has an unselected copy. It then updates
    /// the remaining count in the list, adds the card's cost and experience to mCost and
    /// mTuningExp, and redraws the gauge.
    /// </summary>
    public void AddCard(int cardNo)
    {
        int remainCount = 0;

        // The cap counts copies, not distinct cards, because GetSelectCardCount sums the
        // dictionary values.
        if (GetSelectCardCount() >= MAX_SELECT_TUNING_CARD_COUNT)
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_TUNING_TITLE")
            , Localization.Localize("DESC_SELECT_CARD_ERROR"), Localization.Localize("OK"), 1);
            return;
        }

        // The add sound plays before the ownership check, so it also plays when the card turns out
        // to have no copies left.
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.ADD_PARTS);

        if (mSelectCardCountDic.ContainsKey(cardNo))
        {
            // remainCount is owned copies minus those already selected, taken before this copy is
            // added. Example: owning 3 with 1 selected gives 2; the entry becomes 2 and the list
            // shows 2 - 1 = 1 left.
            remainCount = garageDataManager.GetCarCardCount((short)cardNo) - mSelectCardCountDic[cardNo];
            if (remainCount <= 0)
            {
                return;
            }
            mSelectCardCountDic[cardNo]++;
        }
        else
        {
            // For a card not yet selected, remainCount is the owned count; with 0 owned, nothing
            // is added and no cost changes.
            remainCount = garageDataManager.GetCarCardCount((short)cardNo);
            if (remainCount <= 0)
            {
                return;
            }
            mSelectCardCountDic.Add(cardNo, 1);
        }

        // Shows the count left after this copy was taken.
        playerCardScrollList.ChangeItemCount(cardNo, remainCount - 1);

        // With engineer state present, its property values read under keys 702 and 701 are passed
        // into the cost and experience calculators; otherwise 0 is passed. RemoveCard subtracts
        // with the same arguments, so the totals go back to where they were.
        if (mEngineerStateInfo != null)
        {
            mCost += garageDataManager.CalculateTuningCost(mSelectCarNo, (short)cardNo, mEngineerStateInfo.GetPropTable((short)702));
            mTuningExp += garageDataManager.CalculateTuningExp((short)cardNo, mEngineerStateInfo.GetPropTable((short)701));
        }
        else
        {
            mCost += garageDataManager.CalculateTuningCost(mSelectCarNo, (short)cardNo, 0);
            mTuningExp += garageDataManager.CalculateTuningExp((short)cardNo, 0);
        }

        // 튜닝기 보유하기가 아닐때
        if (mGarageState != GarageUIManager.GarageState.STATE_GARAGE_TUNING)
        {
            // Outside STATE_GARAGE_TUNING, each added copy is appended to the selected-card
            // display. In that state UpdateTuningGage refreshes the list through
            // ShowTuningCardList instead.
            ShowSelectTuningCardList(cardNo);
        }

        UpdateTuningGage();
    }

    /// <summary>
    /// Removes one copy of a card from the selection, undoing AddCard's cost and experience. It
    /// then rebuilds the selected-card display and redraws the gauge. A card that is not selected
    /// only plays the sound.
    /// </summary>
    public void RemoveCard(int cardNo)
    {
        if (mIsEnableKey == false)
        {
            return;
        }
        mIsEnableKey = false;

        int remainCount = 0;

        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.DEL_PARTS);
        if (mSelectCardCountDic.ContainsKey(cardNo))
        {
            // When the count reaches 0, the key is removed, so the dictionary never holds zero
            // entries and GetSelectCardCount and the rebuild loop below only see real selections.
            mSelectCardCountDic[cardNo]--;

            if (mSelectCardCountDic[cardNo] == 0)
            {
                mSelectCardCountDic.Remove(cardNo);
                remainCount = garageDataManager.GetCarCardCount((short)cardNo);
            }
            else
            {
                // Example: owning 3 with 2 selected, removing one leaves 1 selected and shows 3 -
                // 1 = 2 remaining.
                remainCount = garageDataManager.GetCarCardCount((short)cardNo) - mSelectCardCountDic[cardNo];
            }

            playerCardScrollList.ChangeItemCount(cardNo, remainCount);

            if (mEngineerStateInfo != null)
            {
                mCost -= garageDataManager.CalculateTuningCost(mSelectCarNo, (short)cardNo, mEngineerStateInfo.GetPropTable((short)702));
                mTuningExp -= garageDataManager.CalculateTuningExp((short)cardNo, mEngineerStateInfo.GetPropTable((short)701));
            }
            else
            {
                mCost -= garageDataManager.CalculateTuningCost(mSelectCarNo, (short)cardNo, 0);
                mTuningExp -= garageDataManager.CalculateTuningExp((short)cardNo, 0);
            }

            // 튜닝기 보유하기가 아닐때
            if (mGarageState != GarageUIManager.GarageState.STATE_GARAGE_TUNING)
            {
                // 초기화
                for (int i = 0; i < 8; ++i)
                {
                    // The eight detail slots are hidden first, then ShowSelectTuningCardList runs
                    // once per selected copy. For {5:2, 9:1} that is three calls, refilling the
                    // display from the dictionary.
                    NGUITools.SetActive(selectDetailCardList[i], false);
                }
                foreach (KeyValuePair<int, int> item in mSelectCardCountDic)
                {
                    for (int i = 0; i < item.Value; ++i)
                    {
                        ShowSelectTuningCardList(item.Key);
                    }
                }
            }

            UpdateTuningGage();
        }
        // Re-enables input whether or not the card was found.
        mIsEnableKey = true;
    }

    /// <summary>
    /// Loads a car icon texture from the "CarIcon" bundle and applies it to the given UITexture
    /// with a new Unlit/Transparent Colored material, then activates it.
    /// </summary>
    private IEnumerator LoadCarIcon(UITexture carTexture, string fileName)
    {
        yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CarIcon", fileName,
            (texture) =>
            {
                // The texture arrives in a callback after the load, by which time the UITexture
                // may have been destroyed. Unity's overloaded null check also catches destroyed
                // objects, so such targets are skipped.
                if (carTexture != null)
                {
                    carTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    carTexture.mainTexture = texture;
                    NGUITools.SetActive(carTexture.gameObject, true);
                }
            }));
    }

    /// <summary>
    /// Writes the tuning cost to both cost labels, then works out the level the selected car would
    /// reach with mTuningExp added. It fills the experience labels and the current/new sliders on
    /// the summary and detail views. Levels come from the player's car info; each level's starting
    /// experience comes from GetMinExpect.
    /// </summary>
    public void UpdateTuningGage()
    {
        if (mCost == 0)
        {
            labelTuningDetailCost.text = labelTuningCost.text = string.Format("{0:n0}", mCost);
        }
        else
        {
            labelTuningDetailCost.text = labelTuningCost.text = string.Format("{0:n0}", mCost);
        }

        player_car_info carInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
        int curLevel = carInfo.GetPropTable((int)CarProp.CAR_LEVEL);
        int curExp = carInfo.GetPropTable((int)CarProp.CAR_EXP);
        int maxLevel = carInfo.GetPropTable((int)CarProp.CAR_MAX_LEVEL);

        // 현재 레벨의 시작 경험치.
        int minCurLevelExp = garageDataManager.GetMinExpect(curLevel);

        // 다음 레벨의 시작 경험치.
        int minNextLevelExp = 0;
        // At max level there is no next level, so minNextLevelExp stays 0; the tuningExp == 0
        // branch then sets the current slider to 0 instead of dividing by this value.
        if (curLevel != maxLevel)
        {
            minNextLevelExp = garageDataManager.GetMinExpect(curLevel + 1);
        }

        int tuningExp = mTuningExp;
        int expectExp = tuningExp + curExp;
        // Example for the later branches: with GetMinExpect giving 100 for level 3, 200 for level
        // 4 and 300 for level 5, a car at level 3 with 150 exp and mTuningExp 30 has expectExp
        // 180.
        mExpectLevel = garageDataManager.GetExpectLevel(expectExp);

        // 강화후 예상 레벨이 현재 레벨 보다 커지더라도 최대 레벨.
        if (mExpectLevel > maxLevel)
        {
            // Caps the gain at what reaching max level needs. Example: max level start 1000,
            // curExp 950 and mTuningExp 300 give tuningExp 50 and expectExp 1000. mTuningExp
            // itself is left unchanged.
            mExpectLevel = maxLevel;
            tuningExp = garageDataManager.GetMinExpect(mExpectLevel) - curExp;
            expectExp = tuningExp + curExp;
        }

        // 강화후 예상되는 레벨의 시작 경험치.
        int minExpectLevelExp = garageDataManager.GetMinExpect(mExpectLevel);

        // 강화후 예상 되는 레벨의 최대 경험치.
        int maxExpectLevelExp = 0;
        // No gain to show: the current slider shows progress within the current level, the new
        // slider is 0 and the level label is blank. Example: 150 exp between starts 100 and 200
        // gives 0.5 and "50 / 100". tuningExp can also be 0 here after the cap, when curExp
        // already equals the max level's start.
        if (tuningExp == 0)
        {
            if (curLevel != maxLevel)
            {
                sliderDetailCurExp.value = sliderCurExp.value = (float)(curExp - minCurLevelExp) / (float)(minNextLevelExp - minCurLevelExp);
            }
            else
            {
                sliderDetailCurExp.value = sliderCurExp.value = 0;
            }
            sliderDetailNewExp.value = sliderNewExp.value = 0;
            mAfterTuningSlideValue = 0;
            labelExpLvl.text = labelDetailExpLvl.text = string.Empty;

            // 예상 경험치
            labelExp.text = string.Format("{0} / {1}", curExp - minCurLevelExp, minNextLevelExp - minCurLevelExp);
            labelDetailExp.text = "0";
        }
        else if (maxLevel <= mExpectLevel)
        {
            // 강화후 예상 되는 레벨의 최대 경험치.
            maxExpectLevelExp = garageDataManager.GetMinExpect(maxLevel);

            minExpectLevelExp = garageDataManager.GetMinExpect(maxLevel - 1);

            // 경험치
            labelExpLvl.text = labelDetailExpLvl.text = string.Format("{0}", maxLevel);
            // The [0099FF] ... [-] pieces are NGUI color tags that color the "(+gain)" part of the
            // label.
            labelExp.text = string.Format("{0}/{1}{2}{3}{4}", 0
            , maxExpectLevelExp - minExpectLevelExp, "[0099FF](+", tuningExp, ")[-]");
            labelDetailExp.text = string.Format("+{0:n0}", tuningExp);

            sliderDetailCurExp.value = sliderCurExp.value = 0;
            sliderDetailNewExp.value = sliderNewExp.value = 0;
            mAfterTuningSlideValue = 0;
        }
        else
        {
            // 강화후 예상 되는 레벨의 최대 경험치.
            maxExpectLevelExp = garageDataManager.GetMinExpect(mExpectLevel + 1);

            // 경험치
            labelExpLvl.text = labelDetailExpLvl.text = string.Format("{0}", mExpectLevel);
            labelExp.text = string.Format("{0}/{1}{2}{3}{4}", expectExp - minExpectLevelExp
            , maxExpectLevelExp - minExpectLevelExp, "[0099FF](+", tuningExp, ")[-]");
            labelDetailExp.text = string.Format("+{0:n0}", tuningExp);

            //강화후 레벨업?
            if (mExpectLevel == curLevel)
            {
                // Same level: both sliders share the current level's span. Example: current
                // (150-100)/(200-100) = 0.5 and new (180-100)/100 = 0.8, so the gain shows as the
                // part between them.
                mAfterTuningSlideValue = (float)(expectExp - minCurLevelExp) / (float)(maxExpectLevelExp - minCurLevelExp);
                sliderDetailCurExp.value = sliderCurExp.value = (float)(curExp - minCurLevelExp) / (float)(maxExpectLevelExp - minCurLevelExp);
                sliderDetailNewExp.value = sliderNewExp.value = mAfterTuningSlideValue;
            }
            else
            {
                // Level-up: the current slider drops to 0 and the new slider shows progress in the
                // expected level. Example: expectExp 230 at level 4 (start 200, next 300) gives
                // 30/100 = 0.3.
                mAfterTuningSlideValue = (float)(expectExp - minExpectLevelExp) / (float)(maxExpectLevelExp - minExpectLevelExp);
                sliderDetailCurExp.value = sliderCurExp.value = 0;
                sliderDetailNewExp.value = sliderNewExp.value = mAfterTuningSlideValue;
            }
        }

        // In the tuning state the card list is redrawn from here, so AddCard and RemoveCard only
        // need to call this method.
        if (mGarageState == GarageUIManager.GarageState.STATE_GARAGE_TUNING)
        {
            ShowTuningCardList();
        }
    }

    // 경기 시작 전 상점 관련 체크
    void InitRaceData()
    {
        // Each race mode has its own loader. Any mode not listed, including practice and
        // Bluetooth, goes to InitClanMatchStage; SetTrackInfo still chooses its data source by
        // raceMode.
        if (GameManager.raceMode == GameManager.RaceMode.RACE_MISSION)
        {
            InitMissionStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION)
        {
            InitSpecialMissionStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION)
        {
            InitClanMissionStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE)
        {
            InitChallengeStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_EXPERT_CHALLENGE)
        {
            InitExpertChallengeStage();
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_LEAGUE)
        {
            InitLeagueStage();
        }
        else
        {
            InitClanMatchStage();
        }
    }

    // 트랙 정보
    void SetTrackInfo()
    {
        // Rebuilds the list of selectable track variants from the current mode's race info.
        // EREKT_EITHER adds both forward and reverse variants, ERECT only forward and EREVERCE
        // only reverse. Night weather picks the Night variants and any other weather the Sunny
        // ones.
        mTrackTypeList.Clear();

        if (GameManager.raceMode == GameManager.RaceMode.RACE_MISSION)
        {
            // A road kind other than the three handled values leaves mTrackTypeList empty, since
            // it was cleared above.
            if (mRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (mRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (mRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.ERECT)
            {
                if (mRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (mRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREVERCE)
            {
                if (mRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_SPECIAL_MISSION)
        {
            if (mSpecialMissionRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (mSpecialMissionRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (mSpecialMissionRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.ERECT)
            {
                if (mSpecialMissionRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (mSpecialMissionRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREVERCE)
            {
                if (mSpecialMissionRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CLAN_MISSION)
        {
            if (mClanMissionRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (mClanMissionRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (mClanMissionRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.ERECT)
            {
                if (mClanMissionRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (mClanMissionRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREVERCE)
            {
                if (mClanMissionRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE)
        {
            // Challenge mode also records the cup's car class limit before reading the track
            // settings.
            mChallengeLimitCarGrade = mCupInfo.GetPropTable((int)TrackProp.CUP_CAR_CLASS);

            if (mCupInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (mCupInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (mCupInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.ERECT)
            {
                if (mCupInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (mCupInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREVERCE)
            {
                if (mCupInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_EXPERT_CHALLENGE)
        {
            if (mExpertCupInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (mExpertCupInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (mExpertCupInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.ERECT)
            {
                if (mExpertCupInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (mExpertCupInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREVERCE)
            {
                if (mExpertCupInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_LEAGUE)
        {
            if (mLeagueRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (mLeagueRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (mLeagueRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.ERECT)
            {
                if (mLeagueRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (mLeagueRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREVERCE)
            {
                if (mLeagueRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
        else if (GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE || GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH)
        {
            // Practice and Bluetooth races read road and weather from PracticeManager instead of a
            // race info table.
            if (PracticeManager.instance.road == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (PracticeManager.instance.weather == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (PracticeManager.instance.road == (int)ESelectableRoadKind.ERECT)
            {
                if (PracticeManager.instance.weather == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (PracticeManager.instance.road == (int)ESelectableRoadKind.EREVERCE)
            {
                if (PracticeManager.instance.weather == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
        else
        {
            // Any mode not matched above uses the clan match race info set by InitClanMatchStage.
            if (mClanMatchRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREKT_EITHER)
            {
                if (mClanMatchRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
            else if (mClanMatchRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.ERECT)
            {
                if (mClanMatchRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Sunny);
                }
            }
            else if (mClanMatchRaceInfo.GetPropTable((int)TrackProp.ROAD_KIND) == (int)ESelectableRoadKind.EREVERCE)
            {
                if (mClanMatchRaceInfo.GetPropTable((int)TrackProp.WEATHER) == (int)RaceSky.Night)
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Night);
                }
                else
                {
                    mTrackTypeList.Add((int)RaceMode.Reverse_Sunny);
                }
            }
        }
    }

    void InitClanMatchStage()
    {
        mClanMatchRaceInfo = ClanManager.instance.mMatchRaceInfo;
        SetTrackInfo();
    }

    void InitMissionStage()
    {
        // The stage race table is copied and indexed by the manager's raceNo. A raceNo that is not
        // in the table makes the Dictionary indexer throw KeyNotFoundException before SetTrackInfo
        // runs.
        Dictionary<short, game_stage_race_info> tempStageRaceTable = new Dictionary<short, game_stage_race_info>(stageMgrInstance.raceTable.GetStageRaceTable());
        mRaceInfo = tempStageRaceTable[(short)stageMgrInstance.raceNo];
        SetTrackInfo();
    }

    void InitSpecialMissionStage()
    {
        short selectedSpecialMissionNo = (short)(StageManager.instance.selectedSpecialMissionNo);
        // Finds the selected special mission's race table, copies it and picks the race by raceNo;
        // a missing mission or race number throws KeyNotFoundException.
        Dictionary<short, game_mission_race_info> tempMissionRaceTable = new Dictionary<short, game_mission_race_info>(stageMgrInstance.specialMissionTable.GetMissionTable()[selectedSpecialMissionNo].GetRaceTableInfo().GetMissionRaceTable());
        mSpecialMissionRaceInfo = tempMissionRaceTable[(short)stageMgrInstance.raceNo];
        SetTrackInfo();
    }

    void InitClanMissionStage()
    {
        ClanMissionManager mgr = ClanMissionManager.instance;
        mClanMissionRaceInfo = mgr.mRaceInfo;
        SetTrackInfo();
    }

    void InitChallengeStage()
    {
        game_cup_class_info cupClassInfo = null;
        // If the selected class is not found, the method returns without calling SetTrackInfo, so
        // mCupInfo and mTrackTypeList keep whatever they held before.
        if(cupMgrInstance.CupClassInfo.GetClassTable((short)cupMgrInstance.SelectClassNo, out cupClassInfo) == false)
        {
            return;
        }
        
        Dictionary<short, game_cup_info> tempCupTable = new Dictionary<short, game_cup_info>(cupClassInfo.GetCupTable());
        // Takes only the first entry the dictionary enumeration yields as the cup, then stops.
        foreach (KeyValuePair<short, game_cup_info> item in tempCupTable)
        {
            mCupInfo = item.Value;
            break;
        }
        SetTrackInfo();
    }

    void InitExpertChallengeStage()
    {
        game_expert_cup_class_info expertCupClassInfo = null;
        // Same pattern as InitChallengeStage for the expert cup tables: on lookup failure nothing
        // is changed, otherwise the first enumerated cup is used.
        if (expertCupMgrInstance.CupClassInfo.GetExpertClassTable((short)expertCupMgrInstance.SelectClassNo, out expertCupClassInfo) == false)
        {
            return;
        }

        Dictionary<short, game_expert_cup_info> tempCupTable = new Dictionary<short, game_expert_cup_info>(expertCupClassInfo.GetExpertCupTable());
        foreach (KeyValuePair<short, game_expert_cup_info> item in tempCupTable)
        {
            mExpertCupInfo = item.Value;
            break;
        }
        SetTrackInfo();
    }

    void InitLeagueStage()
    {
        Dictionary<short, game_league_race_info> tempRaceTable = new Dictionary<short, game_league_race_info>(leagueMgrInstance.leagueRaceInfo);
        // Looks up the selected track in a copy of the league race table and uses its track info;
        // a missing selectTrackNo throws KeyNotFoundException.
        mLeagueRaceInfo = tempRaceTable[(short)leagueMgrInstance.selectTrackNo].GetTrackInfo();
        SetTrackInfo();
    }

    // 상점 초기화
    void InitShopInfo()
    {
        // Resets the shop state before a new item request. mCost is the same field the tuning flow
        // uses, so any pending tuning cost is cleared too. All slots are locked again until
        // ShowBuySlotResultSuccess unlocks them.
        mCost = 0;
        mSlotCount = 0;
        mRaceItemList.Clear();
        focusIcon.transform.localPosition = new Vector3(-400, -10, 0);
        labelPlayerItemCoin.text = string.Format("{0:n0}", mCost);
        mItemTableList = new List<GameObject>();
        mItemSelectTableList = new List<GameObject>();
        labelItemShopCurCoin.text = string.Format("{0:n0}", playerMgrInstance.GetPlayerCoin());

        foreach (GameObject locked in lockedObj)
        {
            NGUITools.SetActive(locked, true);
        }

        // Destroys the existing item rows and then empties the table's children list, so the table
        // holds no references to destroyed rows when the new items arrive.
        foreach (Transform child in tableItemList.children)
        {
            if (child != null)
            {
                NGUITools.Destroy(child.gameObject);
            }
        }
        tableItemList.children.Clear();
    }


    public void EffectLock1()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.LOCK);
    }

    public void EffectLock2()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.LOCK);
    }

    /// <summary>
    /// Plays the lock sound and offers to buy a slot, showing the player's star count and the slot
    /// cost, but only while input is enabled. EffectLock1 and EffectLock2 play the sound without
    /// that check or popup.
    /// </summary>
    public void EffectLock3()
    {
        if (mIsEnableKey == false)
        {
            return;
        }
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.LOCK);
        popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_BUY_SLOT_TITLE")
        , string.Format(Localization.Localize("POPUP_BUY_SLOT_DESC"), playerMgrInstance.GetPlayerStar()), string.Format("{0:n0}", DataManager.instance.slotCost), (int)GlobalConst.POOPUP_RESULT.BUY_SLOT_3_COIN);
    }

    public void EffectLock4()
    {
        if (mIsEnableKey == false)
        {
            return;
        }
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.LOCK);
        popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_BUY_SLOT_TITLE")
        , string.Format(Localization.Localize("POPUP_BUY_SLOT_DESC"), playerMgrInstance.GetPlayerStar()), string.Format("{0:n0}", DataManager.instance.slotCost), (int)GlobalConst.POOPUP_RESULT.BUY_SLOT_3_COIN);
    }

    void RequestBuySlot()
    {
        // Sends the current slot count with the buy request; the reply's count is applied in
        // ShowBuySlotResultSuccess.
        shopDataManager.RequestBuySlot((int)mSlotCount);
    }

    /// <summary>
    /// Stores the new slot count and unlocks that many slots from the start of lockedObj. Example:
    /// a count of 2 hides lockedObj[0] and lockedObj[1]. A count larger than the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    void ShowBuySlotResultSuccess(int slotCount)
    {
        mSlotCount = slotCount;

        for (int i = 0; i < mSlotCount; ++i)
        {
            NGUITools.SetActive(lockedObj[i], false);
        }
    }

    /// <summary>
    /// Opens the race item shop after checking that a car, or in rent mode a rented car's owner, is
    /// selected, and that an owned car has enough fuel. It then resets the shop, shows the loading
    /// screen and requests the car's shop items.
    /// </summary>
    public void OpenItemShop()
    {
        if (mIsEnableKey == false)
        {
            return;
        }
        mIsEnableKey = false;

        if (mSelectCarNo <= 0 || (mIsRentMode == true && mSelectRentUserNo == 0))
        {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_SELECT_CAR_ERROR_TITLE"),
            Localization.Localize("POPUP_SELECT_CAR_ERROR_NO_CHOISE_DESC"), Localization.Localize("OK"),
            1);
            return;
        }

        // 대여카라면 연료 체크하지 않고 넘어감
        if (mIsRentMode == false)
        {
            player_car_info carInfo = garageDataManager.GetPlayerCarInfo(mSelectCarNo);
            mCurRemainGas = carInfo.GetPropTable((int)CarProp.CAR_GASOLINE);
            int useGas = garageDataManager.GetExpectConsumeGas(mSelectCarNo);

            // 사용연료가 보유량보다 높으면 연료 없다고 판단하고 넘어감.
            if (useGas > mCurRemainGas)
            {
                mIsEnableKey = true;
                isForceOpenGas = true;
                ChargeGasoline();
                return;
            }
        }

        InitShopInfo();
        //로딩 스크린
        RequestErrorHandler.instance.SetDisableScreen(true);

        shopDataManager.SelectCarShopItemRequest();
    }

    // 레이스 아이템 선택.
    public void SelectItem(int itemNo)
    {
        if (mIsEnableKey == false)
        {
            return;
        }
        mIsEnableKey = false;

        game_shop_item_info shopItemInfo = shopDataManager.GetSelectCarShopItemInfo((short)itemNo);
        if (shopItemInfo == null)
        {
            mIsEnableKey = true;
            return;
        }

        int price = shopItemInfo.GetPropTable((int)ShopItemProp.PURCHASE_PRICE);

        // 이미 추가 된 아이템
        foreach (short item in mRaceItemList)
        {
            if (item == itemNo)
            {
                RefreshSelectRaceItem(itemNo, true);
                return;
            }
        }

        // 남은 슬롯 체크만
        if (mRaceItemList.Count >= mSlotCount)
        {
            RefreshSelectRaceItem(itemNo, false);
            return;
        }

        int itemCount = playerMgrInstance.GetPlayerItemCount((short)itemNo);

        // In Bluetooth and practice races owned items are ignored, so every chosen item is priced
        // as a purchase.
        if (GameManager.raceMode == GameManager.RaceMode.RACE_BLUETOOTH || GameManager.raceMode == GameManager.RaceMode.RACE_PRACTICE)
        {
            itemCount = 0;
        }

        // 이미 구매한 아이템이 아니라면
        if (itemCount == 0)
        {
            // 재화 체크
            if (mManagerStateInfo != null)
            {
                // The manager rate is in units of 1/10000. Example: price 1000 with rate 1500
                // becomes 1000 - 150 = 850; the cast to int drops any fraction.
                price = (int)(price - (price * (mManagerStateInfo.GetPropTable((int)PropKind.MANAGER_BUY_COIN_RATE) / 10000f)));
            }
            mCost += price;

            // 구매에 필요한 비용이 보유 코인보다 높을때.
            if ((playerMgrInstance.GetPlayerCoin() - mCost) < 0)
            {
                mCost -= price;

                // 토글 풀어줌
                foreach (Transform child in tableItemList.children)
                {
                    // Finds the row for this item and switches its toggle off, so the UI no longer
                    // shows the rejected item as chosen.
                    ItemTrigger item = child.gameObject.GetComponent<ItemTrigger>();
                    if (item.selectedItemNo == itemNo)
                    {
                        UIToggle toggle = child.transform.Find("Toggle").GetComponent<UIToggle>();
                        toggle.value = false;
                        break;
                    }
                }

                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE")
                    , Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"), 1);
                return;
            }

            labelPlayerItemCoin.text = string.Format("{0:n0}", mCost);
        }

        WrtSoundEffect.UISoundEffectPlayer.PlayClip(EffectName.ITEM_BUY);

        // Owned items reach here without changing mCost; only the slot is used.
        mRaceItemList.Add((short)itemNo);

        RefreshSelectRaceItem(itemNo, true);
    }
}
