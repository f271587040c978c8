/*
 * Shows the result of a practice run. SetResult fills the time labels, compares the run with the
 * last time to decide success or failure, and then enables input. The OK button, the Retry button
 * and the back key all share the clickEnable gate, so only the first of them acts. Each path ends
 * in CloseResultUI, which moves back to the main scene and removes the back-key handler that Start
 * subscribed.
 */
using System.Collections;
using UnityEngine;

public class PracticeResultHandler : MonoBehaviour {

    public UILabel m_lbGainCoinValue;
    public UILabel m_lbLastRaceTime;
    public UILabel m_lbCurrentRaceTime;
    public UILabel m_lbDiffRaceTime;
    public UISprite m_spRetryButton;
    public GameObject m_goHeaderSuccess; 
    public GameObject m_goHeaderFail;
    
    /// <summary>
    /// Stays false until SetResult runs, so input that arrives before a result is shown is ignored.
    /// </summary>
    private bool clickEnable = false;
    
    int m_coinValue = 0;
    bool mIsSuccess = false;
    int m_coinAniValue = 0;

    void Start () {
        
        BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}
	
	// Update is called once per frame
	void Update () {}

    /// <summary>
    /// The back key takes the OK path without the 0.3 second delay.
    /// </summary>
    void OnBackKey(){

        if (!clickEnable){
            return;
        }

        clickEnable = false;
        OkButtonAction();
    }

    public void SetResult(float currentRaceTime, float lastRaceTime){

        // Both times are truncated to int before the subtraction; for example, 65.7 and 62.3 give
        // a diff of 3.
        int diff = (int)currentRaceTime - (int)lastRaceTime;

        m_lbLastRaceTime.text = Common.Util.RaceTimeToString((int)lastRaceTime);
        m_lbCurrentRaceTime.text = Common.Util.RaceTimeToString((int)currentRaceTime);

        // A last time of 0 means there is no earlier run. The result is a success and the retry
        // button and diff label are hidden. The else branch below also runs in this case and keeps
        // the result a success.
        if (lastRaceTime == 0){
            mIsSuccess = true;
            m_spRetryButton.gameObject.SetActive(false);
            m_lbDiffRaceTime.gameObject.SetActive(false);
        }       
        
        // An equal or slower time is a failure and shows "+diff". A faster time is a success and
        // shows "-" followed by the absolute diff; for example, 60.9 against 62.3 gives a diff of
        // -2.
        if (lastRaceTime != 0 && diff >= 0){
            mIsSuccess = false;
            m_spRetryButton.gameObject.SetActive(true);
            m_lbDiffRaceTime.text = ("+" + Common.Util.RaceTimeToString(diff));
            m_lbDiffRaceTime.color = ColorManager.color_5;
        } else {
            mIsSuccess = true;
            m_spRetryButton.gameObject.SetActive(false);
            m_lbDiffRaceTime.text = ("-" + Common.Util.RaceTimeToString(Mathf.Abs(diff)));
            m_lbDiffRaceTime.color = ColorManager.color_7;
        }
        
        if (mIsSuccess){
            m_goHeaderFail.SetActive(false);
            m_goHeaderSuccess.SetActive(true);
        } else {
            m_goHeaderFail.SetActive(true);
            m_goHeaderSuccess.SetActive(false);
        }

        clickEnable = true;
    }

    void StartShakeAnimation(){
        
        if (mIsSuccess){
            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
        } else {
            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
        }
    }

    public void EndSpriteResultAnimation(){}
    
    public void SkipCoinAnimation(){
        
        // A value of 0 means the count has not started, so there is nothing to skip. Otherwise,
        // jumping to m_coinValue makes the loop in StartCoinAnimation show the final number on its
        // next step and then stop.
        if (m_coinAniValue == 0){
            return;
        }

        m_coinAniValue = m_coinValue;
    }

    IEnumerator StartCoinAnimation(){

        WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1f, this.gameObject);

        // Counts up in steps of 5 with a short wait between steps. Because a step can pass the
        // target, the exact value is written once the loop ends.
        while (m_coinAniValue <= m_coinValue)
        {
            yield return new WaitForSeconds(0.001f);
            m_lbGainCoinValue.text = m_coinAniValue.ToString();
            m_coinAniValue = m_coinAniValue + 5;
        }

        m_lbGainCoinValue.text = m_coinValue.ToString();
        WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(this.gameObject);
    }


    public void OnOkButtonClicked(){

        if (!clickEnable){
            return;
        }

        clickEnable = false;
        // clickEnable is already false during the 0.3 second wait in OkButtonEffect, so further
        // clicks are ignored.
        StartCoroutine(OkButtonEffect());
    }

    IEnumerator OkButtonEffect(){
        
        yield return new WaitForSeconds(0.3f);
        OkButtonAction();
    }

    void OkButtonAction(){
        CloseResultUI();
    }

    public void OnRetryButtonClicked()
    {

        if (!clickEnable){
            return;
        }
        
        clickEnable = false;
        StartCoroutine(RetryButtonEffect());
    }

    IEnumerator RetryButtonEffect(){

        yield return new WaitForSeconds(0.3f);
        // Setting GameManager.isRaceRetry is the only thing that differs from the OK path.
        GameManager.isRaceRetry = true;
        CloseResultUI();         
    }

    void CloseResultUI()
    {
        TransitionManager.instance.TransitionRaceToMain();

        // 델리게이트 삭제
        BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
    }

}
