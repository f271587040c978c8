/*
 * Drives the garage car panel and the car actions that start from it: showing a car's stats,
 * breaking a car, going over its limit, charging gasoline and opening tuning. Each action checks
 * the selected car number and the shared mIsEnableKey lock, clears the lock, then opens a popup or
 * asks garageDataManager to send a request. The matching Show...Result method then fills the
 * result panel, and some close steps (CloseBreakResult, the end of RunGasolineTimer) hand the lock
 * back. Fields such as mSelectCarNo, mCost, mCurGas and mMaxGas carry values from the popup step
 * to the confirm step, so the later step depends on what the earlier one stored.
 */
using UnityEngine;
using WrtSoundEffect;

public partial class GarageUIManager : MonoBehaviour {

    #region CarInfo Displaly Function
    //Handling = 유닛 - 100 / 120 (0 ~ 100 퍼센트) 
    //Accel   = 유닛 - 100 / 150 (0 ~ 100 퍼센트) 

    private void ShowCarInfo(short itemCarNo) 
    {
        // Car numbers are grouped by tens. This keeps the tens part and adds 2 or 1. For example,
        // itemCarNo 1235 gives 1230, so markOn is 1232 and markOff is 1231. Both numbers look up
        // ownership and card counts for the same group.
        int markOn          = (int)((itemCarNo / 10) * 10) + 2;
        int markOff         = (int)((itemCarNo / 10) * 10) + 1;

        //Mark 유무
        if( this.mGarageState == GarageState.STATE_GARAGE_CARD_LIST) {
            //카드 목록에서는 조각 사용하기 버튼 on/off
            UIButton btnCompound     = this.uiHaveCard.transform.Find ("Button-CompoundCard").GetComponent<UIButton>();   //조각 사용하기
            // These children are found by name on every call. If a prefab child is renamed, Find
            // returns null and the GetComponent call throws.
            UIButton btnMakeCar     = this.uiHaveCard.transform.Find ("Button-MakeCar").GetComponent<UIButton>();       //차만들기
            UILabel  labelCompound   = btnCompound.gameObject.transform.Find ("Label").GetComponent<UILabel>();
            UILabel  labelMakeCar    = btnMakeCar.gameObject.transform.Find ("Label").GetComponent<UILabel>();
            // For these fixed car numbers, and for 0, both buttons are greyed and disabled
            // whatever the grade or ownership.
            if( (itemCarNo == 4998) ||
                (itemCarNo == 3998) ||
                (itemCarNo == 2998) ||
                (itemCarNo == 1998) ||
                (itemCarNo == 5998) ||
                (itemCarNo == 0)
                )  {
                btnCompound.isEnabled = false;
                btnMakeCar.isEnabled = false;        
                labelCompound.color = new Color(0.5f, 0.5f, 0.5f);
                labelMakeCar.color = new Color(0.5f, 0.5f, 0.5f);
            }else{
                // Compounding is offered only while the car's grade is below
                // Common.Def.MAX_CAR_GRADE.
                if( GarageDataManager.GetCarGrade(itemCarNo) >= Common.Def.MAX_CAR_GRADE ) {
                    btnCompound.isEnabled = false;
                    labelCompound.color = new Color(0.5f, 0.5f, 0.5f);
                }else{
                    btnCompound.isEnabled = true;
                    labelCompound.color = new Color(1, 1, 1);
                }
                
                
                // Making a car is blocked as soon as either number of the group, +1 or +2, is
                // already owned.
                if( (garageDataManager.IsExistCar((short)markOff) == true) || (garageDataManager.IsExistCar((short)markOn) == true)) { // 차 있다. 
                    btnMakeCar.isEnabled = false;
                    labelMakeCar.color = new Color(0.5f, 0.5f, 0.5f);
                }else{
                    btnMakeCar.isEnabled = true;
                    labelMakeCar.color = new Color(1, 1, 1);
                }   
            }
        }else{
            // Outside the card list only the card info object is shown, and the button states are
            // left as they were.
            NGUITools.SetActive (this.objCardInfo, true);
        }   
        
        // Both matching indices reset to -1 each time the panel is drawn.
        mMatchingIndex[0] = -1;
        mMatchingIndex[1] = -1;

        // With no table entry for the car, InitCarValue resets the panel and the method stops. The
        // button states set above stay as they are.
        tellalix.protocol.game_car_info gameCarInfo = garageDataManager.GetGameCarInfo(itemCarNo);
        if( gameCarInfo == null ) {
            this.InitCarValue();
            return;
        }
        // Default values for a car the player doesn't own. The loop breaks after one item, so
        // curGrade becomes the first key in the level-limit dictionary's enumeration. With an
        // empty table it stays 20.
        int curLevel = 1;
        int curGrade = 20;
        System.Collections.Generic.Dictionary<short, tellalix.protocol.game_car_level_limit_info> dicGrade = gameCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
        foreach(System.Collections.Generic.KeyValuePair<short, tellalix.protocol.game_car_level_limit_info> item in dicGrade) {
            curGrade = (int)item.Key;
            break;
        }

        tellalix.protocol.player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(itemCarNo);
        // Player values replace the defaults only when the car is owned and the tuning tutorial
        // isn't running. During the tutorial the panel shows the table's level-1 stats.
        if(playerCarInfo != null && (GarageDataManager.isStartTuningTutorial == false)) {
            //현재 레벨, 그레이드
            curLevel    = playerCarInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.GAME_CAR_LEVEL);          //레벨
            curGrade    = playerCarInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_LIMIT_LEVEL);   //그레이드(레벨 제한/한계)

            if( mGarageState == GarageState.STATE_GARAGE_MAIN) 
            {
                int maxGas  = playerCarInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_MAX_POWERGAGE);
                int curGas  = playerCarInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_POWERGAGE);
                // For example, 80 of 100 gives 0.8 and the gasoline button stays enabled, while a
                // full gauge (ratio 1) disables it. This is float division, so a max of 0 gives
                // infinity or NaN instead of throwing.
                float gasRatio = (float)curGas / (float)maxGas;

                UIButton btnGas  = panelGarage.gameObject.transform.Find("UI-BaseMenu/Button-Gasoline").GetComponent<UIButton>();
                UILabel  labelGas   = btnGas.gameObject.transform.Find("Label").GetComponent<UILabel>();

                if( gasRatio >= 1.0f ) {
                    btnGas.isEnabled = false;
                    labelGas.color = new Color(0.5f, 0.5f, 0.5f);
                }else{
                    btnGas.isEnabled = true;
                    labelGas.color = new Color(1, 1, 1);
                }

                // 차고 튜닝, 경기 튜닝 툴팁 노출값 설정
                enableTuningIcon[1].gameObject.SetActive(this.mIsEnableOverLimit);

                // The tuning hint shows only when the level is below the grade cap and the player
                // holds at least one card, for example level 15 with grade 20.
                if(curLevel < curGrade && DataManager.instance.playerCardDictionary.Count > 0) {
                    NGUITools.SetActive(enableTuningIcon[0].gameObject, true);
                }else{                
                    NGUITools.SetActive(enableTuningIcon[0].gameObject, false);
                }

            }else if(mGarageState == GarageState.STATE_GARAGE_RACE) {
                // In rent mode the race tuning icons aren't touched at all.
                if(!this.mIsRentMode) {
                    enableTuningIcon[3].gameObject.SetActive(this.mIsEnableOverLimit);

                    if(curLevel < curGrade && DataManager.instance.playerCardDictionary.Count > 0) {
                        NGUITools.SetActive(enableTuningIcon[2].gameObject, true);
                    }else{                
                        NGUITools.SetActive(enableTuningIcon[2].gameObject, false);
                    }   

                    // Icon 4 sums up icons 2 and 3, so it has to come after their SetActive calls,
                    // which it reads through activeSelf. It shows only when the tutorial value is
                    // 0.
                    if( DataManager.instance.tutorial == 0 ) {
                        if( enableTuningIcon[2].gameObject.activeSelf || enableTuningIcon[3].gameObject.activeSelf) {
                            NGUITools.SetActive(enableTuningIcon[4].gameObject, true);
                        }else {
                            NGUITools.SetActive(enableTuningIcon[4].gameObject, false);
                        }
                    }
                    else {
                        NGUITools.SetActive(enableTuningIcon[4].gameObject, false);
                    }
                }
            }
        }
    
        //차 이름
        labelCarInfo[0].text = Localization.Localize( GarageDataManager.GetCarName( itemCarNo) );
        System.Collections.Generic.Dictionary<short, tellalix.protocol.game_car_level_stat_info> dicGameCarStat = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
        // Stats are indexed by level. A level missing from the table makes the dictionary indexer
        // throw KeyNotFoundException.
        tellalix.protocol.game_car_level_stat_info gameCarStat = dicGameCarStat[ (short)curLevel ];

        //카드 정보
        int fullMaxLevel        = garageDataManager.GetFullMaxLevel(itemCarNo);
        // The grade bar is curGrade over the full max level, for example 40 / 80 = 0.5.
        sliderCarInfo[0].value             = (float)curGrade / (float)fullMaxLevel; 
        // The preview speed gauge in the tuning branch uses the same two divisors, so both need to
        // change together.
        sliderCarInfo[1].value             = gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_MAX_MOVE_SPEED) / 12.0f / 291.66666f; // Unity unit
        sliderCarInfo[2].value             = gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_FULL_POWERGAGE) / 100.0f;
        labelCarInfo[2].text         = string.Format("{0:n0}", (int)curGrade);
        // The displayed speed applies kpm_to_mph and /12, then truncates to int. The tuning gain
        // below uses the same formula, so its +N matches this label.
        labelCarInfo[3].text         = string.Format("{0:n0}", (int)((int)gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_MAX_MOVE_SPEED) * kpm_to_mph / 12.0f));
        labelCarInfo[4].text         = string.Format("{0:n0}", (int)gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_FULL_POWERGAGE));

        // Each style value averages its three sub-values and truncates, for example 130, 140 and
        // 151 give 140. The labels and sliders at the end subtract 100 from this.
        int sum_cornering = (int)((gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING) + gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING_B) + gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING_C) )/3);
        int sum_accel      = (int)((gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION) + gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION_B) + gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION_C) )/3);

        //차량 특성
        if( this.mGarageState == GarageState.STATE_GARAGE_TUNING ) {
            // mExpectLevel 0 means no preview level. Any other value compares the stats at that
            // level with the current level.
            if(this.mExpectLevel != 0) {
                tellalix.protocol.game_car_level_stat_info expectStat = dicGameCarStat[(short)this.mExpectLevel];
                NGUITools.SetActive(this.tuningUpIcon[1].gameObject, true);

                // Each gain is expected minus current after the same conversion as the shown
                // value. Only a positive gain shows its up icon, gain text and preview gauge. A
                // zero or negative gain hides the icon and empties the gauge.
                int up_max_speed  = (int)(expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_MAX_MOVE_SPEED) * kpm_to_mph / 12.0f) - (int)(gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_MAX_MOVE_SPEED) * kpm_to_mph / 12.0f);
                int up_full_gas   = (int)(expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_FULL_POWERGAGE) - gameCarStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_FULL_POWERGAGE));
                if(up_max_speed > 0) {
                    NGUITools.SetActive(this.tuningUpIcon[0].gameObject, true);
                    this.tuningUpGage[0].text = string.Format("{0:n0}", up_max_speed);
                    this.expectTuningGage[0].value = expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_MAX_MOVE_SPEED) / 12.0f / 291.66666f; // Unity unit;
                }else{
                    NGUITools.SetActive(this.tuningUpIcon[0].gameObject, false);
                    this.expectTuningGage[0].value = 0;
                }

                if(up_full_gas > 0) {
                    NGUITools.SetActive(this.tuningUpIcon[1].gameObject, true);
                    this.tuningUpGage[1].text = string.Format("{0:n0}", up_full_gas);
                    this.expectTuningGage[1].value = expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_FULL_POWERGAGE) / 100.0f; // Unity unit
                }else{
                    NGUITools.SetActive(this.tuningUpIcon[1].gameObject, false);
                    this.expectTuningGage[1].value = 0;
                }

                int up_cornering  = (int)((expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING_B) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING_C) ) /3) - sum_cornering;
                if(up_cornering > 0) {
                    NGUITools.SetActive(this.tuningUpIcon[2].gameObject, true);
                    this.tuningUpGage[2].text = string.Format("{0:n0}", up_cornering);
                    // This uses the same (average - 100) / 120 scaling as sliderCarCornering, for
                    // example an average of 160 gives 60 / 120 = 0.5.
                    this.expectTuningGage[2].value = ((int)((expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING_B) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_CORNERING_C))/3) - 100) / 120.0f;
                }else{
                    NGUITools.SetActive(this.tuningUpIcon[2].gameObject, false);
                    this.expectTuningGage[2].value = 0;
                }

                int up_accel = (int)((expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION_B) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION_C))/3) - sum_accel;
                if(up_accel > 0) {
                    NGUITools.SetActive(this.tuningUpIcon[3].gameObject, true);
                    this.tuningUpGage[3].text = string.Format("{0:n0}", up_accel);
                    // This uses the accel scaling (average - 100) / 150, for example an average of
                    // 175 gives 75 / 150 = 0.5.
                    this.expectTuningGage[3].value = ((int)((expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION_B) + expectStat.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_STYLE_ACCELERATION_C))/3) - 100) / 150.0f;
                }else{
                    NGUITools.SetActive(this.tuningUpIcon[3].gameObject, false);
                    this.expectTuningGage[3].value = 0;
                }
            }else{
                // With no preview level, all four up icons are hidden and every preview gauge is
                // zeroed.
                NGUITools.SetActive(this.tuningUpIcon[0].gameObject, false);
                NGUITools.SetActive(this.tuningUpIcon[1].gameObject, false);
                NGUITools.SetActive(this.tuningUpIcon[2].gameObject, false);
                NGUITools.SetActive(this.tuningUpIcon[3].gameObject, false);
                foreach(var gage in this.expectTuningGage) {
                    gage.value = 0;
                }
            }
        }

        //Mark 수
        int markCnt = garageDataManager.GetCarCardCount((short)markOn);
        // markCnt counts cards for the +2 number of the group and partCnt counts cards for the +1
        // number.
        int partCnt = garageDataManager.GetCarCardCount((short)markOff);

        UITexture tex_carTexture = this.objCardInfo.transform.Find("Texture-Icon").GetComponent<UITexture>();	
        // The parts icon is always named by the +1 number, for example parts_car_1231. It loads in
        // a coroutine, so the texture can change after this method returns.
        string lv_carParts = string.Format("parts_car_{0}", markOff);
        StartCoroutine(LoadPartsIcon(tex_carTexture, lv_carParts)); 

        // The count label prefers markCnt. partCnt shows only when there is no +2 card, and x0
        // shows when neither exists.
        if(markCnt > 0 || partCnt > 0) {
            if(markCnt > 0) 
                labelCarInfo[5].text     = string.Format("x{0:n0}", (int)markCnt);
            else 
                labelCarInfo[5].text     = string.Format("x{0:n0}", (int)partCnt);
        }else{
            labelCarInfo[5].text         = string.Format("x{0:n0}", (int)0);
        }

        // The labels show average minus 100, and the sliders divide that by 120 or 150. For
        // example, sum_accel 190 shows 90 and sets the slider to 0.6.
        labelCarInfo[6].text = string.Format("{0:n0}", (int)(sum_cornering - 100));  //cornering;
        sliderCarCornering.value               = (sum_cornering - 100) / 120.0f; 
        labelCarInfo[7].text = string.Format("{0:n0}", (int)(sum_accel - 100));       //accel;
        sliderCarAccel.value                   = (sum_accel - 100) / 150.0f;
        this.SetAccelType( labelCarInfo[8], gameCarStat);
        this.ShowCarTypeIcon(gameCarInfo);
    }
    #endregion

    /// <summary>
    /// Turns a server result code into UI. An empty rental car reopens the race car panel with an
    /// empty-car message. Ended or unreadable side-roll sessions show the end-mission popup. Any
    /// other code shows a generic error popup with the code formatted into its localized text.
    /// </summary>
    public void ShowErrorResult(int resultCode)
    {
        string strTitle = string.Empty;
        string strDesc = string.Empty;

        if( resultCode == Common.ErrorCode.CODE_EMPTY_RENT_CAR) {
            NGUITools.SetActive(this.panelRaceCar.gameObject, true);
            NGUITools.SetActive(this.btnTitleCar.gameObject, false);

            NGUITools.SetActive(this.objRentInfo, true);
            NGUITools.SetActive(this.objRentOwnerInfo, false);

            this.labelEmptyCar.text = Localization.Localize("CLANGARAGE_EMPTYCLANCAR");
            // Only this branch releases the input lock. The popup branches leave it as it is.
            this.mIsEnableKey = true;
        }else if(resultCode == Common.ErrorCode.FAIL_SIDEROLL_SESSION_END || 
            resultCode == Common.ErrorCode.FAIL_SIDEROLL_SESSION_GET_INFO) {
            strTitle = Localization.Localize("ERROR_POPUP_TITLE");
            strDesc = Localization.Localize("COMISSION_POPUP_ENDMISSION");
            popupUIManager.OpenSinglePopup(strTitle, strDesc, Localization.Localize("OK"), PopupUIManager.PopupID.EndMission);
        }else {
            strTitle = Localization.Localize("ERROR_POPUP_TITLE");
            strDesc  = string.Format(Localization.Localize("ERROR_CODE"), resultCode);    

            popupUIManager.OpenSinglePopup(strTitle, strDesc, Localization.Localize("OK"), PopupUIManager.PopupID.CommandError);
        }
    }

    #region Break Car Function
    /// <summary>
    /// First step of breaking a car. After the selection and lock checks, the title car is refused
    /// with a popup. Any other car gets a confirm popup tagged PopupID.Break that shows the
    /// expected experience.
    /// </summary>
    public void BreakCar() {
        if(this.mSelectCarNo == 0) {
            return;
        }

        if(this.mIsEnableKey == false) {
            return;
        }
        // The lock is cleared before either popup opens and is not set back in this method.
        this.mIsEnableKey = false;

        if(this.mSelectCarNo == DataManager.instance.titleCarNo) {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_BREAK_TITLE"), Localization.Localize("POPUP_BREAK_TITLECAR_DISABLE_DESC"), Localization.Localize("OK"), PopupUIManager.PopupID.CommandError);
        }else {
            int expectExp = 0;
            // The expected experience uses the engineer's split-exp property, or 0 when there is
            // no engineer info.
            if( this.mEngineerStateInfo != null ) {
                expectExp = garageDataManager.GetExpectBreakExp(this.mSelectCarNo, this.mEngineerStateInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.GAME_CAR_SPLIT_EXP));
            }else{
                expectExp = garageDataManager.GetExpectBreakExp(this.mSelectCarNo, 0);
            }
            popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_BREAK_TITLE"), string.Format(Localization.Localize("POPUP_BREAK_DESC"), expectExp), Localization.Localize("CANCEL"), Localization.Localize("OK"), PopupUIManager.PopupID.Break);
        }
    }

    /// <summary>
    /// Confirm step of breaking. It sends a request only while mIsEnableKey is true, and clears the
    /// lock so a second tap can't repeat it.
    /// </summary>
    private void StartBreak() {
        if(this.mIsEnableKey == false) {
            return;
        }
        this.mIsEnableKey = false;

        // In race state the race menu closes before the request is sent.
        if( this.mGarageState == GarageState.STATE_GARAGE_RACE ) {
            this.CloseGarageMenuInRace();
        }        

        garageDataManager.StartBreakCar(this.mSelectCarNo);
    }

    /// <summary>
    /// Shows the cards a break returned. The dictionary maps a card number to its count, and one
    /// resultItem copy is built under tableBreakResult for each entry.
    /// </summary>
    void ShowBreakResult(System.Collections.Generic.Dictionary<short, int> cardDic) {
        //Partytrack
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_SPLIT);

        UISoundEffectPlayer.PlayClip(EffectName.SPLIT_FINISH);

        // Items from an earlier result are destroyed and a new list is made, so repeated breaks
        // don't stack items.
        if(this.mTableList != null) {
            foreach( GameObject obj in this.mTableList) {
                if( obj != null) NGUITools.Destroy(obj);
            }
            this.mTableList.Clear();
        }
        this.mTableList = null;
        this.mTableList = new System.Collections.Generic.List<GameObject>();

        NGUITools.SetActive(this.panelBreakResult.gameObject, true);

        float x = 0;
        float y = 0;
        int itemCnt = (int)cardDic.Count;
        // The table's start position depends on the item count. One item gives (-150, 88), two
        // give (-300, 88), three give (-450, 88), and four or five give (-450, 196). Any other
        // count leaves (0, 0).
        switch(itemCnt) {
        case 1:
            x = -150;
            y = 88;
            break;
        case 2:
            x = (-75 * 2) - (75*2) ;
            y = 88;
            break;
        case 3:
            x = (-75 * 4) - (75*2) ;
            y = 88;
            break;
        case 4:
        case 5:
            x = (-75 * 4) - (75*2);
            y = (88 + 88 + 20);
            break;
        }

        this.tableBreakResult.transform.localPosition = new Vector3(x, y, 0);

        foreach( System.Collections.Generic.KeyValuePair<short, int> item in cardDic ) {
            GameObject newObject = (GameObject)GameObject.Instantiate(this.resultItem, new Vector3(0, 0, 0), Quaternion.identity);
            newObject.transform.parent = this.tableBreakResult.transform; 
            // Each item is parented with local z -20 and unit scale. Reposition lays them out
            // after all have been added.
            newObject.transform.localPosition = new Vector3(0, 0, -20);
            newObject.transform.localScale = new Vector3(1, 1, 1);

            UISprite bg = newObject.transform.Find("BG1").GetComponent<UISprite>();
            UILabel  labelResultCash = bg.gameObject.transform.Find("Label").GetComponent<UILabel>();
            UILabel  labelResultCount = newObject.transform.Find("Label-Count").GetComponent<UILabel>();

            // Only the five keys written as N*1000-2, for N from 2 to 6, get a fixed amount in the
            // BG label. Any other key keeps the prefab's text.
            if( item.Key == ((6 * 1000) -2) ) {
                labelResultCash.text = string.Format("{0}",(int)100);
            }else if( item.Key == ((2 * 1000) -2) ) {    
                labelResultCash.text = string.Format("{0}",(int)500);
            }else if( item.Key == ((3 * 1000) -2) ) {    
                labelResultCash.text = string.Format("{0}",(int)1000 );
            }else if( item.Key == ((4 * 1000) -2) ) {    
                labelResultCash.text = string.Format("{0}",(int)5000 );
            }else if( item.Key == ((5 * 1000) -2) ) {    
                labelResultCash.text = string.Format("{0}",(int)10000);
            }

            labelResultCount.text = string.Format("{0}", (int)item.Value);

            this.mTableList.Add(newObject);
        }
        // After layout the selection is cleared and ResetList refreshes the list. The lock stays
        // cleared until CloseBreakResult.
        this.tableBreakResult.Reposition();
        this.mSelectCarNo = 0;
        ResetList();
    }

    /// <summary>
    /// Destroys the result items, hides the panel and releases the input lock. mTableList is left
    /// null, which ShowBreakResult handles.
    /// </summary>
    public void CloseBreakResult() {
        if(this.mTableList != null) {
            foreach( GameObject obj in this.mTableList) {
                if( obj != null) NGUITools.Destroy(obj);
            }
            this.mTableList.Clear();
        }
        this.mTableList = null;

        NGUITools.SetActive(this.panelBreakResult.gameObject, false);
        this.mIsEnableKey = true;
    }
    #endregion

    #region Limit Car Function
    /// <summary>
    /// Checks whether the selected car can go over its limit and which cards would pay for it. It
    /// then opens a confirm popup, or a refusal, and stores the coin cost in mCost for
    /// StartOverLimit.
    /// </summary>
    public void OverLimitCar() 
    {
        if(this.mSelectCarNo == 0) {
            return;
        }

        if(this.mIsEnableKey == false) {
            return;
        }
        this.mIsEnableKey = false;

        // Here markOn is the +1 number and markOff the +2 number. For example, 1231 gives markOn
        // 1231 and markOff 1232. So markCnt counts +2 cards and partCnt counts +1 cards.
        int markOn      = (int)((this.mSelectCarNo / 10) * 10) +1;
        int markOff     = (int)((this.mSelectCarNo / 10) * 10) +2;

        int markCnt     = garageDataManager.GetCarCardCount((short)markOff);
        int partCnt     = garageDataManager.GetCarCardCount((short)markOn);
        int jokerCnt    = garageDataManager.GetJokerCardCount(this.mSelectCarNo);
        int curGrade    = GarageDataManager.GetCarGrade(this.mSelectCarNo);
        int enableOverLimit = garageDataManager.GetCarEnableOverLimit(this.mSelectCarNo);

        // Grade 1 is refused at once.
        if( curGrade == 1 ) {
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_GRADE_DISABLE_DESC"), Localization.Localize("OK"), PopupUIManager.PopupID.CommandError);
            return;
        } else if(enableOverLimit == 0) {
            if( this.mSelectCarNo == markOn && markCnt > 0 ) {
                if(this.mEngineerStateInfo != null) {
                    // The cost lookup takes the engineer's reduce-ratio property, or 0 when there
                    // is no engineer info.
                    this.mCost = garageDataManager.GetOverLimiteCost((short)markOff, this.mEngineerStateInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.CREW_SEC_TLDS_REDUCE_RATIO));
                }else{
                    this.mCost = garageDataManager.GetOverLimiteCost((short)markOff, 0);
                }
                string strDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_MAX_DESC"), this.mCost);
                popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), strDesc, Localization.Localize("CANCEL"), Localization.Localize("OK"), PopupUIManager.PopupID.OverLimit);
            }else{
                popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_MAX_DISABLE_DESC"), Localization.Localize("OK"), PopupUIManager.PopupID.CommandError);
            }
            return;
        } else if( partCnt > 0 || jokerCnt > 0 || markCnt > 0) {
            string strDesc = string.Empty;
            if( markCnt > 0 ) {
                if(this.mEngineerStateInfo != null) {
                    this.mCost = garageDataManager.GetOverLimiteCost((short)markOff, this.mEngineerStateInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.CREW_SEC_TLDS_REDUCE_RATIO));
                }else{
                    this.mCost = garageDataManager.GetOverLimiteCost((short)markOff, 0);
                }

                if(this.mSelectCarNo == markOn) {
                    strDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_UNIQUE_DESC"), this.mCost);
                }else{
                    strDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), this.mCost);            
                }
            }else if(partCnt > 0) {
                if(this.mEngineerStateInfo != null) {
                    this.mCost = garageDataManager.GetOverLimiteCost((short)markOn, this.mEngineerStateInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.CREW_SEC_TLDS_REDUCE_RATIO));
                }else{
                    this.mCost = garageDataManager.GetOverLimiteCost((short)markOn, 0);
                }
                strDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), this.mCost);            
            }else{
                if(this.mEngineerStateInfo != null) {
                    this.mCost = garageDataManager.GetOverLimiteCost(this.mSelectCarNo, this.mEngineerStateInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.CREW_SEC_TLDS_REDUCE_RATIO));
                }else{
                    this.mCost = garageDataManager.GetOverLimiteCost(this.mSelectCarNo, 0);
                }
                strDesc = string.Format(Localization.Localize("POPUP_OVERLIMIT_DESC"), this.mCost);            
            }

            popupUIManager.OpenChoosePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), strDesc, Localization.Localize("CANCEL"), Localization.Localize("OK"), PopupUIManager.PopupID.OverLimit);
        }else {
            // No usable card or joker, so only a refusal popup opens.
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_OVERLIMIT_TITLE"), Localization.Localize("POPUP_OVERLIMIT_DISABLE_DESC"), Localization.Localize("OK"), PopupUIManager.PopupID.CommandError);
        }
    }

    /// <summary>
    /// Confirm step of going over the limit. It refuses when mCost is more than the player's coins,
    /// and otherwise sends the request.
    /// </summary>
    private void StartOverLimit() {
        if(this.mCost > playerMgrInstance.GetPlayerCoin()) {
            this.mIsEnableKey = false;
            popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE"), Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC"), Localization.Localize("OK"), PopupUIManager.PopupID.CommandError);
        }else{
            if( this.mGarageState == GarageState.STATE_GARAGE_RACE) {
                this.CloseGarageMenuInRace();
            }   

            if(this.mIsEnableKey == false) {
                return;
            }
            this.mIsEnableKey = false;

            int markOff     = (int)((this.mSelectCarNo / 10) * 10) +2;
            int markOn      = (int)((this.mSelectCarNo / 10) * 10) +1;

            int markCnt = garageDataManager.GetCarCardCount((short)markOff);
            int partCnt = garageDataManager.GetCarCardCount((short)markOn);
            // The last two arguments follow the same priority as OverLimitCar: a +2 card sends
            // (false, true), a +1 card sends (false, false), and a joker sends (true, false).
            if( markCnt > 0 ) {
                garageDataManager.StartOverLimiteCar(this.mSelectCarNo, this.mCost, false, true);
            }else if(partCnt > 0) {
                garageDataManager.StartOverLimiteCar(this.mSelectCarNo, this.mCost, false, false);
            }
            else {
                garageDataManager.StartOverLimiteCar(this.mSelectCarNo, this.mCost, true, false);
            }
        }
    }

    /// <summary>
    /// Runs when going over the limit has finished. It stops the particles, records whether the +2
    /// card was used and starts the result effect.
    /// </summary>
    void ShowOverLimitResult(bool isUseUniqueCard) {
        particleObj.Stop();

        this.mIsUniqueCard = isUseUniqueCard;

        //Partytrack
        PartytrackPlugIn.SendEvent(Party.PartytrackData.Activity.FIRST_CAR_LIMIT_BREAK);

        // The charge is done, so the stored cost and the build-effect flag are cleared.
        this.mCost = 0;
        this.mIsBuildEffect = false;

        if( this.mIsUniqueCard ) {
            // When the +2 card was used, the selection moves to the +2 number of its group, for
            // example 1231 becomes 1232. That number then names the icon loaded into
            // effectCarTexture.
            this.mSelectCarNo = (short)(((int)(this.mSelectCarNo / 10) * 10) +2);
        }
        this.targetEffectCardNo = this.mSelectCarNo;
        StartCoroutine (LoadCarIcon(this.effectCarTexture, this.targetEffectCardNo.ToString())); 

        NGUITools.SetActive(this.panelEffect.gameObject, true);
        // Every uiEffectObj is hidden before ReverseWhiteEffect starts the sequence.
        foreach(var obj in uiEffectObj) {
            NGUITools.SetActive(obj, false);
        }

        this.ReverseWhiteEffect();
    }
    #endregion

    #region Gasoline Charge Function
    /// <summary>
    /// Opens the gasoline panel. It reads the car's max and current gauge into mMaxGas and mCurGas,
    /// shows the player's tank digits, and works out the coin cost for any shortfall the tank can't
    /// cover.
    /// </summary>
    public void ChargeGasoline() 
    {
        if(this.mSelectCarNo == 0) {
            return;
        }

        if(this.mIsEnableKey == false) {
            return;
        }

        // The help page opens only the first time. SetToolTipShow records that it has been shown.
        if(RankData.instance.IsToolTipShow(RankData.ToolTipShow.TIP.GASOLINE_CHARGE) == false) {
            GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp.Show(UIHelp.HELP_TITLE.GASOLINE_CHARGE);

            RankData.instance.SetToolTipShow(RankData.ToolTipShow.TIP.GASOLINE_CHARGE);
        }


        tellalix.protocol.player_car_info playerCarInfo = garageDataManager.GetPlayerCarInfo(this.mSelectCarNo);
        this.mMaxGas        = playerCarInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_MAX_POWERGAGE);
        this.mCurGas        = playerCarInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.PLAYER_CAR_POWERGAGE);

        // A full gauge disables the start button.
        if( this.mMaxGas == this.mCurGas ) {
            this.btnStartCharge.isEnabled = false;
        }else {
            this.btnStartCharge.isEnabled = true;
        }

        this.mCost          = 0;

        NGUITools.SetActive(this.panelGasoline.gameObject, true);

        int playerGasolineTank = playerMgrInstance.GetPlayerGasolineTank();
        int sumSpendGasoline = this.mMaxGas - this.mCurGas;

        this.sliderGasolineBar.value = (float)this.mCurGas / (float)this.mMaxGas;
        this.labelCurGasolineValue.text = string.Format("{0}/{1}", (int)this.mCurGas, (int)this.mMaxGas);

        string szGasNum = playerGasolineTank.ToString();
        // Every digit slot is reset to "0", then the tank amount is written from the right, with
        // slot 0 holding the ones digit. For example, 305 gives slots 5, 0, 3. The amount can't
        // have more digits than spriteTangGage has slots.
        for(int gageIdx = 0; gageIdx < this.spriteTangGage.Length ; gageIdx++) {
            UILabel lebelGage   = this.spriteTangGage[gageIdx].gameObject.transform.Find("Label").GetComponent<UILabel>();
            lebelGage.text   = "0";
        }
        for(int gageIdx = 0; gageIdx < szGasNum.Length ; gageIdx++) {
            NGUITools.SetActive(this.spriteTangGage[gageIdx].gameObject, true);
            UILabel labelGage   = this.spriteTangGage[gageIdx].gameObject.transform.Find("Label").GetComponent<UILabel>();
            labelGage.text    = string.Format("{0}", szGasNum.Substring(szGasNum.Length - (gageIdx+1), 1));
        }

        if(sumSpendGasoline == 0) {
            this.labelSpendValue.text = string.Format("{0:n0}", (int)sumSpendGasoline);
        }else{
            this.labelSpendValue.text = string.Format("{0:n0}", (int)sumSpendGasoline);
        }

        // When the tank holds less than the missing gas, the shortfall is paid in coins, minus a
        // manager discount read in ten-thousandths. For example, missing 60 with a tank of 20
        // gives 40, and a ratio of 2500 takes 25% off, leaving 30.
        if(playerGasolineTank < sumSpendGasoline) {
            this.toggleGasolineTankStatus.value = false;
            this.labelGasolineTankStatus.text = Localization.Localize("GASOLINE_POPUP_DESC2");
            this.mCost = sumSpendGasoline - playerGasolineTank;
            if( this.mManagerStateInfo != null ) {
                this.mCost = (int)(this.mCost - (this.mCost * (this.mManagerStateInfo.GetPropTable((short)tellalix.protocol.prop_kind_type.CREW_SEC_POWER_EXCHANGE_REDUCE_RATIO) / 10000.0f)));
            }
        }else{
            // The tank covers everything, so mCost stays 0.
            this.toggleGasolineTankStatus.value = true;
            this.labelGasolineTankStatus.text = Localization.Localize("GASOLINE_POPUP_DESC1");
        }

        if(this.mCost == 0) {
            this.labelSpendCoin.text = string.Format("{0:n0}", (int)this.mCost);
        }else{
            this.labelSpendCoin.text = string.Format("{0:n0}", (int)this.mCost);
        }
    }

    /// <summary>
    /// Sends the charge request for the values ChargeGasoline stored in mCost, mCurGas and mMaxGas.
    /// </summary>
    public void StartChargeGasoline() {
        if( mIsEnableKey == false ) {
            return;
        }

        mIsEnableKey = false;

        // The gauge is already full, so the lock is released and nothing is sent.
        if(mCurGas == mMaxGas) {
            mIsEnableKey = true;
            return;
        }

        // Not enough coins, so the button is disabled and a popup opens. The lock stays cleared.
        if( mCost > playerMgrInstance.GetPlayerCoin() ) {
            btnStartCharge.isEnabled = false;
            popupUIManager.OpenSinglePopup( 
                    Localization.Localize("POPUP_INSUFFICIENT_COIN_TITLE")
                    ,Localization.Localize("POPUP_INSUFFICIENT_COIN_DESC")
                    ,Localization.Localize("OK")
                    ,PopupUIManager.PopupID.CommandError);
            return;
        }

        // Sends the car, the coin cost and the current tank amount. The button stays disabled
        // until a result comes back.
        garageDataManager.RequestChargeGasoline(this.mSelectCarNo, this.mCost, playerMgrInstance.GetPlayerGasolineTank());
        btnStartCharge.isEnabled = false;
    }

    /// <summary>
    /// Runs after a successful charge. It clears the cost and refreshes the coin and tank digits,
    /// then animates the gauge.
    /// </summary>
    private void ShowChargeGasolineResult() {
        this.mCost = 0;
        ShowPlayerCoin();
        this.labelSpendCoin.text = string.Format("{0:n0}", (int)mCost);
        string szGasNum = playerMgrInstance.GetPlayerGasolineTank().ToString();

        for(int gageIdx = 0; gageIdx < this.spriteTangGage.Length ; gageIdx++) {
            UILabel lebelGage   = this.spriteTangGage[gageIdx].gameObject.transform.Find("Label").GetComponent<UILabel>();
            lebelGage.text   = "0";
        }
        for(int gageIdx = 0; gageIdx < szGasNum.Length ; gageIdx++) {
            NGUITools.SetActive(this.spriteTangGage[gageIdx].gameObject, true);
            UILabel labelGage   = this.spriteTangGage[gageIdx].gameObject.transform.Find("Label").GetComponent<UILabel>();
            labelGage.text   = string.Format("{0}", szGasNum.Substring(szGasNum.Length - (gageIdx+1), 1));
        }
        ResetList();

        // The lock stays held while the gauge animates. RunGasolineTimer releases it when the
        // gauge is full.
        mIsEnableKey = false;
        
        UISoundEffectPlayer.PlayClip(EffectName.GAS_CHARGE_START);
		// The fill starts after 0.166 s, and the loop sound repeats every 1.426 s until the fill
		// finishes.
		Invoke("RunGasolineTimer", 0.166f);
		InvokeRepeating("PlayGasChargeSound", 0.166f, 1.426f);
    }

    private void PlayGasChargeSound()
    {
        UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.GAS_CHARGE_LOOP);
    }

	/// <summary>
	/// Redraws the gauge, then adds 5 and reschedules itself every 0.01 s. For example, 80 of 100
	/// goes 85, 90, 95, 100 and finishes on the next call. A step can pass the max for one frame,
	/// so the last branch clamps mCurGas to mMaxGas and redraws.
	/// </summary>
	private void RunGasolineTimer()
    {
        labelCurGasolineValue.text = string.Format("{0}/{1}", (int)mCurGas, (int)mMaxGas);
        sliderGasolineBar.value = (float)mCurGas / (float)mMaxGas;

        if(mCurGas < mMaxGas) {
            mCurGas += 5;
            Invoke("RunGasolineTimer", 0.01f);
        } else {
            // Stops the fill timer and the loop sound, then plays the end sound.
            CancelInvoke("RunGasolineTimer");
            UISoundEffectPlayer.StopClip(EffectName.GAS_CHARGE_LOOP);
            CancelInvoke("PlayGasChargeSound");
            UISoundEffectPlayer.PlayClip(EffectName.GAS_CHARGE_END);
            // Must come before CloseChargeGasoline, which does nothing while the lock is false.
            mIsEnableKey = true;

            mCurGas = mMaxGas;
            labelCurGasolineValue.text = string.Format("{0}/{1}", (int)mCurGas, (int)mMaxGas);
            CloseChargeGasoline();
            // In race state the race menu reopens, unless the gasoline panel was force-opened.
            if(mGarageState == GarageState.STATE_GARAGE_RACE && !this.isForceOpenGas) {
                this.OpenGarageMenuInRace();
            }
        }
    }

    /// <summary>
    /// Ignored while the lock is held. It hides the panel and redraws the car info, so the gasoline
    /// button reflects the new gauge.
    /// </summary>
    public void CloseChargeGasoline() {
        if( mIsEnableKey == false ) {
            return;
        }

        mCost = 0;
        NGUITools.SetActive(this.panelGasoline.gameObject, false);

        ShowCarInfo(this.mSelectCarNo);
    }
    #endregion

    #region Tuning Function
    /// <summary>
    /// Starts tuning for the selected car. It hides the no-match panel and asks for tuning info
    /// without clearing the lock.
    /// </summary>
    public void TuningCar() {
        if(this.mSelectCarNo == 0) {
            return;
        }

        if(this.mIsEnableKey == false) {
            return;
        }

        panelNoMatchCar.SetActive(false);

        RequestTuningCarInfo();
    }
    #endregion
}
