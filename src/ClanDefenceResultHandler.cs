/*
 * Shows the result of a clan defence race and handles the exit from it. SetResult fills the time
 * label, picks the header and retry button from the match result, stores the coin total and
 * unlocks input. EndSpriteResultAnimation then starts the coin count-up, which SkipCoinAnimation
 * can shorten. OK, retry and the back key share the clickEnable flag, so only the first press
 * acts, and each path ends in CloseResultUI.
 */
using UnityEngine;
using System.Collections;

public class ClanDefenceResultHandler : MonoBehaviour {
	// ugui

	public UILabel m_lbGainCoinValue;
	public	UILabel				m_lbRaceTime;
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
	/// Set by SetResult and read by StartShakeAnimation to choose the win or lose clip, so that
	/// sound depends on SetResult having run first.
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

	public void SetResult(int result, float raceTime, int gainCoinValue) {

		// The float time is truncated before formatting, so 1234.9 is shown as 1234.
		m_lbRaceTime.text = Common.Util.RaceTimeToString((int)raceTime);
		// Only a win counts as success; every other value shows the fail header and the retry
		// button.
		if( result == ClanDef.eMatch_Result_Win ) {
			mIsSuccess = true;
			m_spRetryButton.gameObject.SetActive(false);
		}
		else {
			mIsSuccess = false;
			m_spRetryButton.gameObject.SetActive(true);
		}

		if( mIsSuccess) {
			m_goHeaderSuccess.SetActive(true);
			m_goHeaderFail.SetActive(false);
		}
		else {
			m_goHeaderSuccess.SetActive(false);
			m_goHeaderFail.SetActive(true);
		}
		
		m_coinValue 	= gainCoinValue;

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
		// Does nothing while the counter is still at zero; otherwise jumping to the total makes
		// the loop print the total once more and then exit.
		if( m_coinAniValue == 0)
			return;

		m_coinAniValue = m_coinValue;
	}

	IEnumerator StartCoinAnimation() {

		WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1.0f, gameObject);

		// Counts up in steps of 5, each step waiting at least one frame; for 12 coins the label
		// shows 0, 5 and 10, then the exact 12 below. A negative total skips the loop entirely.
		while( m_coinAniValue <= m_coinValue ) {
			yield return new WaitForSeconds(0.001f);
			m_lbGainCoinValue.text = m_coinAniValue.ToString();
			m_coinAniValue = m_coinAniValue + 5;
		}

		m_lbGainCoinValue.text = m_coinValue.ToString();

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

		// The retry flag is set before the same transition that OK uses, which is the only
		// difference between the two exits.
		GameManager.isRaceRetry = true;

		CloseResultUI();

	}
	#endregion

	void CloseResultUI() {
		TransitionManager.instance.TransitionRaceToMain();
		// This removes the subscription added in Start, so the back key no longer reaches this
		// object after it leaves.
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;

	}
}
