/*
 * Shows the result of a clan record race by comparing the new time with the previous one.
 * SetResult truncates both times, formats them and the signed difference, and decides success. The
 * previous time must be zero or greater than the new one for the result to count as a success. The
 * coin count-up and the OK, retry and back-key exits follow the same pattern as the other clan
 * result screens. All three exits are gated by clickEnable and end in CloseResultUI.
 */
using UnityEngine;
using System.Collections;

public class ClanRecordResultHandler : MonoBehaviour {

	public UILabel m_lbGainCoinValue;
	public UILabel m_lbLastRaceTime;
	public UILabel m_lbCurrentRaceTime;
	public UILabel m_lbDiffRaceTime;
	public 	UISprite			m_spRetryButton;
	public 	UISprite			m_spRetryButtonPressed;
	public 	UISprite			m_spOkButtonPressed;
	public GameObject m_goHeaderSuccess;
	public GameObject m_goHeaderFail;
	//================================================================================
	// vals
	//================================================================================
	bool clickEnable = false;
	// ugui

	private int m_coinValue=0;

	/// <summary>
	/// Chosen by SetResult from the time comparison and read by StartShakeAnimation to choose the
	/// win or lose clip.
	/// </summary>
	private bool mIsSuccess;
	// animation
	private int m_coinAniValue=0;
	
	void Start () {
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}
	
	void Update () {
	}
	
	void OnBackKey() {
		if(!clickEnable)
			return;

		clickEnable = false;
		OkButtonAction();
	}

	public void SetResult(int gainCoinValue, float currentRaceTime,float lastRaceTime) {
		// Both times are truncated before subtracting, so 61500.7 and 60000.2 give a difference of
		// 1500.
		int diffTime = (int)currentRaceTime - (int)lastRaceTime;	
		m_lbLastRaceTime.text = Common.Util.RaceTimeToString((int)lastRaceTime);
		m_lbCurrentRaceTime.text = Common.Util.RaceTimeToString((int)currentRaceTime);
		// A previous time of zero means there is no record to beat, so the result counts as a
		// success. The else branch below also runs in this case and writes "-" and the new time
		// into the hidden difference label.
		if(lastRaceTime==0) {
			mIsSuccess = true;
			m_spRetryButton.gameObject.SetActive(false);
			m_lbDiffRaceTime.gameObject.SetActive(false);
		}
		// Equal or slower times fail. For example, 61500 against 60000 gives +1500 shown in
		// color_5 with retry offered. A time of 59000 gives -1000 shown in color_7 with no retry.
		if(lastRaceTime!=0 && diffTime >=0 ) {
			mIsSuccess = false;
			m_spRetryButton.gameObject.SetActive(true);
			m_lbDiffRaceTime.text = "+" + Common.Util.RaceTimeToString(diffTime);
			m_lbDiffRaceTime.color = ColorManager.color_5;
		} else {
			mIsSuccess = true;
			m_spRetryButton.gameObject.SetActive(false);
			m_lbDiffRaceTime.text = "-" + Common.Util.RaceTimeToString(Mathf.Abs(diffTime));
			m_lbDiffRaceTime.color = ColorManager.color_7;
		}

		if(mIsSuccess) {
			m_goHeaderFail.SetActive(false);
			m_goHeaderSuccess.SetActive(true);
		} else {
			m_goHeaderFail.SetActive(true);
			m_goHeaderSuccess.SetActive(false);
		}

		m_coinValue 	= gainCoinValue;
		// Input is unlocked only after every label and header has been set.
		clickEnable = true;
	}
	
	
	void StartShakeAnimation()
	{


		if( mIsSuccess)
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
		else
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
		
	}
	
	public void EndSpriteResultAnimation()
	{
		StartCoroutine( StartCoinAnimation() );
	}
	
	public void SkipCoinAnimation() {
		// Does nothing until the counter has moved past zero; after that it jumps the counter to
		// the total so the loop ends on its next step.
		if( m_coinAniValue == 0)
			return;
		
		m_coinAniValue = m_coinValue;
	}
	
	IEnumerator StartCoinAnimation() {
		
		WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1.0f, gameObject);
		// Counts up in steps of 5 with at least a frame per step; for 12 coins it shows 0, 5 and
		// 10, then the exact total below. A negative total skips the loop.
		while( m_coinAniValue <= m_coinValue ) {
			yield return new WaitForSeconds(0.001f);
			m_lbGainCoinValue.text = m_coinAniValue.ToString();
			m_coinAniValue = m_coinAniValue + 5;
		}
		
		m_lbGainCoinValue.text = m_coinValue.ToString();
		
		// The loop clip started above is tied to this gameObject and stopped here once the final
		// total is shown.
		WrtSoundEffect.UISoundEffectPlayer.StopLoopClip(gameObject);
	}
	
	//================================================================================
	// events
	//================================================================================
	
	public void OnOkButtonClicked() {
		if(!clickEnable)
			return;
		
		clickEnable = false;
		StartCoroutine(OkButtonEffect());
	}
	
	IEnumerator OkButtonEffect() {
		m_spOkButtonPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spOkButtonPressed.gameObject.SetActive(false);
		OkButtonAction();
	}

	void OkButtonAction() {
		CloseResultUI();
	}
			#region RetryButton
	
	public void OnRetryButtonClicked() {
		if(!clickEnable)
			return;
		
		clickEnable = false;
		StartCoroutine(RetryButtonEffect());
	}
	
	IEnumerator RetryButtonEffect() {
		m_spRetryButtonPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spRetryButtonPressed.gameObject.SetActive(false);

		// Retry sets this flag and then takes the same transition as OK.
		GameManager.isRaceRetry = true;
		CloseResultUI();
	}
	#endregion
	void CloseResultUI() {


		TransitionManager.instance.TransitionRaceToMain();
		// This removes the back-key handler added in Start, so a later back press no longer
		// reaches this screen.
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;

	}
}
