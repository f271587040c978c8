/*
 * Shows the result of a special mission and animates the experience bar. SetResult fills the
 * labels from the race outcome, stores where the bar starts and ends, hides the buttons and
 * enables a screen tap. The first tap starts RunExpTimer, which moves the bar one step per frame
 * by starting itself again, runs through any level-ups, and finally shows the OK button (plus
 * Retry after a failure) and re-enables input. Each exit button is gated by clickEnable, removes
 * the popup delegate that Start added, and moves to the main scene, some of them after setting a
 * GameManager flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialMissionResultHandler : MonoBehaviour {

    const short PROP_PLAYER_LEVEL_NEED_LIMIT_EXP = 312;
    const int POPUP_SERVER_ERROR = 1;

    public UILabel labelExpDetail;
    public UILabel labelGainCoinValue;
    public UILabel labelGoalResultValue;
    public UILabel labelGoalValue;
    public UILabel labelLVAfter;
    public UILabel labelLVBefore;
    public UILabel labelResult;
    public UILabel labelButtonOk;
    public UILabel labelTouchMe;
    public UISprite spriteLVAni;
    public UISlider sliderExpAfter;
    public UISlider sliderExpBefore;
    private PopupUIManager popupUIManager;
    
    public GameObject spriteButtonBuyParts;
    public GameObject spriteButtonRetry;
    public GameObject spriteButtonOK;
    public BoxCollider screenCollider;
    
    int mBeforeLvl = 0;
    int mAfterLvl = 0;
    /// <summary>
    /// Bar fractions from 0 to 1 that RunExpTimer animates between. The before fraction is also
    /// used as the running position.
    /// </summary>
    float mBeforeTuningSlideValue = 0f;
    float mAfterTuningSlideValue = 0f;
    /// <summary>
    /// Gates the screen tap and every button, so only one action is taken per phase.
    /// </summary>
    bool m_clickEnable = false;
    bool mIsMissionSuccess = false;

    public bool clickEnable {
        set {
            m_clickEnable = value;
        }
        
        get {
            return m_clickEnable;
        }
    }

    void Start () {
        // Throws if no object named "Panel-Popup" with a UIPanel is in the scene.
        UIPanel tempPopupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
        popupUIManager = tempPopupPanel.GetComponent<PopupUIManager>();
        AddPopupDelegate();
    }
    
    void Update () {}

    public void SetResult(RaceMode mode, bool success, 
                          int rank, int lap, 
                          int oldLv, int newLv, 
                          int oldExp, int newExp,
                          int oldLimitExp, int curLimitExp, int newLimitExp,
                          int coin, int raceRewardCoin,
                          int specialEvent, int conditionLap, int conditionRank){
        
        // The mission outcome and both levels are kept for RunExpTimer, which runs after a later
        // tap.
        mIsMissionSuccess = success;
        mBeforeLvl = oldLv;
        mAfterLvl = newLv;

        if (success){
            labelResult.text = Localization.Localize("RUI_MISSION_SUCCESS");
            labelResult.color = Color.red;
            labelButtonOk.text = Localization.Localize("RUI_BUTTON_OK");    
        } else {
            // A failed mission clears the GameManager special-mission animation flag.
            GameManager.needSpecialMissionAnimation = false;
            labelResult.text = Localization.Localize("RUI_MISSION_FAIL");
            labelResult.color = Color.blue;
            labelButtonOk.text = Localization.Localize("RUI_BUTTON_COMPLETE");
        }

        // The buttons stay hidden until the experience animation ends; until then only the screen
        // tap responds.
        spriteButtonRetry.SetActive(false);
        spriteButtonBuyParts.SetActive(false);
        spriteButtonOK.SetActive(false);
        labelTouchMe.gameObject.SetActive(true);
        screenCollider.enabled = true;
        
        // Boss and Normal show a rank goal and the rank reached. Elimination, TimeExtend and
        // Reverse show a lap goal and the lap reached. Any other mode clears the goal and leaves
        // the result label as it was.
        switch (mode) {
            case RaceMode.Boss:
                labelGoalValue.text = string.Format(Localization.Localize("CONDITION_1"), 
                                                    conditionRank.ToString(), 
                                                    conditionLap.ToString());
                labelGoalResultValue.text = string.Format(Localization.Localize("RANKING"), rank.ToString());
            break;
                
            case RaceMode.Normal:
                labelGoalValue.text = string.Format(Localization.Localize("CONDITION_2"),
                                                    conditionRank.ToString(), 
                                                    conditionLap.ToString());
                labelGoalResultValue.text = string.Format(Localization.Localize("RANKING"), rank.ToString());
                break;
                
            case RaceMode.Elimination:
            case RaceMode.TimeExtend:           
            case RaceMode.Reverse:
                labelGoalValue.text = string.Format(Localization.Localize("CONDITION_3"), conditionLap.ToString());
                labelGoalResultValue.text = string.Format(Localization.Localize("LAP"), lap.ToString());
                break;

            default:
                labelGoalValue.text = string.Empty;
                break;
        }
        
        labelLVBefore.text = oldLv.ToString();
        
        // At level 1, the experience text shows newExp without subtracting. For example, with
        // oldLimitExp 0, newLimitExp 100, oldExp 20 and newExp 50, it reads "50/100 (+30)" and the
        // bar goes from 0.2 to 0.5.
        if (newLv == 1){
            labelLVAfter.gameObject.SetActive(false);
            spriteLVAni.gameObject.SetActive(false);
            labelExpDetail.text = string.Format("{0}/{1} (+{2})", newExp, (newLimitExp - oldLimitExp), (newExp - oldExp));
            sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (newLimitExp - oldLimitExp);
            sliderExpAfter.value = (float)(newExp - oldLimitExp) / (newLimitExp - oldLimitExp);
            mAfterTuningSlideValue = sliderExpAfter.value;
            mBeforeTuningSlideValue = sliderExpBefore.value;
        } else if (oldLv == newLv) {
            labelLVAfter.gameObject.SetActive(false);
            spriteLVAni.gameObject.SetActive(false);
            labelExpDetail.text = string.Format("{0}/{1} (+{2})", (newExp - oldLimitExp), (newLimitExp - oldLimitExp),(newExp - oldExp));
            sliderExpBefore.value = (float)(oldExp - oldLimitExp) / (newLimitExp - oldLimitExp);
            sliderExpAfter.value = (float)(newExp - oldLimitExp) / (newLimitExp - oldLimitExp);

            mAfterTuningSlideValue = sliderExpAfter.value;
            mBeforeTuningSlideValue = sliderExpBefore.value;
        } else {
            labelLVAfter.gameObject.SetActive(true);
            spriteLVAni.gameObject.SetActive(true);
            labelLVAfter.text = (newLv).ToString();
            labelExpDetail.text = string.Format("{0}/{1} (+{2})", (newExp - curLimitExp), (newLimitExp - curLimitExp),(newExp - oldExp));
            sliderExpBefore.value = 0.0f;
            sliderExpAfter.value = (float)(newExp - curLimitExp) / (newLimitExp - curLimitExp);
            
            mAfterTuningSlideValue = sliderExpAfter.value;
            // The animation starts from the old level's fraction. For example, with oldLimitExp
            // 100, curLimitExp 300, newLimitExp 600, oldExp 250 and newExp 360, it starts at 0.75
            // and ends at 0.2 after one level-up.
            mBeforeTuningSlideValue = (float)(oldExp - oldLimitExp) / (curLimitExp - oldLimitExp);
        }

        labelGainCoinValue.text = raceRewardCoin.ToString();    
        // Enables the screen tap that starts the experience animation.
        clickEnable = true;
    }

    void StartExpSlideEffect()
    {
        StartCoroutine("RunExpTimer");
    }   

    /// <summary>
    /// Runs one animation step and then starts a fresh copy of itself through StartExpSlideEffect,
    /// so the loop is a chain of coroutines rather than a while loop. The level table must have
    /// entries for mBeforeLvl and mBeforeLvl + 1, or the lookups throw.
    /// </summary>
    IEnumerator RunExpTimer()
    {
        Dictionary<short, tellalix.protocol.game_player_level_info> levelTable = DataManager.instance.gamePlayerLevelInfo;

        float expectMaxExp = 0;
        float expectMinExp = 0;
        
        expectMinExp = levelTable[(short)mBeforeLvl].GetPropTable(PROP_PLAYER_LEVEL_NEED_LIMIT_EXP);
        expectMaxExp = levelTable[(short)(mBeforeLvl + 1)].GetPropTable(PROP_PLAYER_LEVEL_NEED_LIMIT_EXP);
        PlayerDataManager.instance.GetPlayerExp();
        // Shows the experience reached inside the level now being animated, derived from the
        // running fraction and that level's span in the table.
        labelExpDetail.text = string.Format("{0}/{1}",(int)((expectMaxExp - expectMinExp) * mBeforeTuningSlideValue), 
                                            (expectMaxExp - expectMinExp));

        // While levels are still to be gained, the after slider is held full and the before slider
        // rises 0.01 per frame. At 1 it wraps to 0 and mBeforeLvl moves up; for example, going
        // from 0.75 takes about 25 frames before the wrap.
        if (mBeforeLvl < mAfterLvl){
            sliderExpAfter.value = 1.0f;
            if (mBeforeTuningSlideValue >= 1.0f){
                mBeforeTuningSlideValue = 0f;
                sliderExpBefore.value = mBeforeTuningSlideValue;
                yield return null;
                mBeforeLvl++;
                StartExpSlideEffect();
            } else {
                sliderExpBefore.value = mBeforeTuningSlideValue;
                mBeforeTuningSlideValue += 0.01f; 
                yield return null;
                StartExpSlideEffect();
            }

        } else {
            sliderExpAfter.value = mAfterTuningSlideValue;
                        
            // On the final level, the before slider climbs until it reaches the stored end
            // fraction, and is then set to that value exactly.
            if (mBeforeTuningSlideValue >= mAfterTuningSlideValue){
                mBeforeTuningSlideValue = mAfterTuningSlideValue;
                sliderExpBefore.value = mBeforeTuningSlideValue;
                
                // After a 0.5 second pause, the labels are reset to the final level and the
                // buttons appear.
                yield return new WaitForSeconds(0.5f);
                
                labelExpDetail.text = string.Empty;
                labelLVBefore.text = mAfterLvl.ToString();
                labelLVAfter.gameObject.SetActive(false);
                spriteLVAni.gameObject.SetActive(false);
                
                // Both branches re-enable input. A failure also shows the Retry button.
                if (mIsMissionSuccess){
                    clickEnable = true;
                    spriteButtonOK.SetActive(true);
                } else {
                    clickEnable = true;
                    spriteButtonOK.SetActive(true);
                    spriteButtonRetry.SetActive(true);
                }
            } else {
                sliderExpBefore.value = mBeforeTuningSlideValue;
                mBeforeTuningSlideValue += 0.01f; 
                yield return null;
                StartExpSlideEffect();
            }       
        }
    }

    void RemovePopupDelegate() {
        popupUIManager.pushSinglePopupBtn -= OnOkBtn;
    }

    void AddPopupDelegate() {
        popupUIManager.pushSinglePopupBtn += OnOkBtn;
    }

    /// <summary>
    /// Only subscribed and then removed; pressing the popup button runs nothing here.
    /// </summary>
    public void OnOkBtn(int popupType) {
    }
    
    public void ShowRaceErrorResult(int result) {
        string header = Localization.Localize("ERROR_POPUP_TITLE");
        string contents = string.Format(Localization.Localize("ERROR_CODE"), result);
        
        // The popup's OK press goes to OnOkBtn through the delegate added in Start.
        popupUIManager.OpenSinglePopup(header, contents, Localization.Localize("OK"), POPUP_SERVER_ERROR);
    }
    
    public void OnOKButtonClicked(){

        if(!clickEnable){
            return;
        }
        
        // Clearing the gate first blocks repeated clicks during the transition.
        clickEnable = false;
        RemovePopupDelegate();
        TransitionManager.instance.TransitionRaceToMain();
    }

    public void OnBuyPartsButtonClicked(){
        
        if(!clickEnable){
            return;
        }

        clickEnable = false;
        // The flag is set before the transition starts.
        GameManager.isGoPurchaseParts = true;
        RemovePopupDelegate();
        TransitionManager.instance.TransitionRaceToMain();
    }

    public void OnGarageButtonClicked(){
        
        if(!clickEnable){
            return;
        }
        
        clickEnable = false;
        // Sets the same isRaceRetry flag that the practice retry path uses.
        GameManager.isRaceRetry = true;
        RemovePopupDelegate();
        TransitionManager.instance.TransitionRaceToMain();
    }

    public void OnScreenClicked(){

        if(!clickEnable){
            return;
        }
        
        // clickEnable stays false until RunExpTimer finishes, so taps and buttons do nothing
        // during the animation.
        labelTouchMe.gameObject.SetActive(false);
        clickEnable = false;
        StartExpSlideEffect();
    }
}
