/*
 * Shows the result of a clan mission race against a required time. The caller supplies success
 * directly, together with the coin total and both times. SetResult sets the labels, header and
 * retry button and then unlocks input. EndSpriteResultAnimation starts the coin count-up, which
 * SkipCoinAnimation can shorten. OK, retry and the back key each clear clickEnable before acting,
 * and they all end in CloseResultUI, which returns to main and drops the back-key handler added in
 * Start.
 */
using UnityEngine;
using System.Collections;

public class ClanMissionResultHandler : MonoBehaviour {
	// ugui
	public UILabel m_lbGainCoinValue;
	public	UILabel				m_lbConditionRaceTime;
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

	private bool m_clickEnable = false;
	/// <summary>
	/// Unlike the other result handlers, this flag is public, so other code can block or reopen
	/// input. Setting it true again after an exit has started would let a second transition run.
	/// </summary>
	public bool clickEnable {
		get { return m_clickEnable; }
		set { m_clickEnable = value; }
	}

	// ugui
	private int m_coinValue=0;


	/// <summary>
	/// StartShakeAnimation reads this to choose the win or lose clip, so it must run after
	/// SetResult.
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
		// The back key, OK and retry handlers all check clickEnable, so repeated taps start only
		// one transition.
		if(!clickEnable)
			return;

		clickEnable = false;
		OkButtonAction();
	}

	/// <summary>
	/// Both times arrive as ints and are formatted without conversion. The difference label is
	/// hidden in both branches, so only the required time and the result time are shown.
	/// </summary>
	public void SetResult(bool success, int coin, int conditionRaceTime, int resultRaceTime ) {
		m_lbConditionRaceTime.text = Common.Util.RaceTimeToString(conditionRaceTime);
		m_lbCurrentRaceTime.text = Common.Util.RaceTimeToString(resultRaceTime);
		mIsSuccess = success;
		if(!success) {
			m_spRetryButton.gameObject.SetActive(true);
			m_lbDiffRaceTime.gameObject.SetActive(false);
		}
		else {
			m_spRetryButton.gameObject.SetActive(false);
			m_lbDiffRaceTime.gameObject.SetActive(false);
		}

		if(success) {
			m_goHeaderSuccess.SetActive(true);
			m_goHeaderFail.SetActive(false);
		}
		else {
			m_goHeaderSuccess.SetActive(false);
			m_goHeaderFail.SetActive(true);
		}
		
		m_coinValue 	= coin;

		// Input is unlocked last, so an OK or back press cannot close the screen before the labels
		// and headers are set.
		clickEnable = true;
	
	}
	
	void StartShakeAnimation()
	{
		if(mIsSuccess)
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SUCCESS_WIN);
		else
			WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.FAIL_LOSE);
	}
	
	public void EndSpriteResultAnimation()
	{
		StartCoroutine( StartCoinAnimation() );
	}
	
	public void SkipCoinAnimation() {
		// A counter still at zero means the count-up has not passed its first step, so there is
		// nothing to skip yet.
		if( m_coinAniValue == 0)
			return;
		
		m_coinAniValue = m_coinValue;
	}
	
	IEnumerator StartCoinAnimation() {
		
		WrtSoundEffect.UISoundEffectPlayer.PlayLoopClip(WrtSoundEffect.EffectName.GET_COIN_LOOP, 1.0f, gameObject);
		// Counts up in steps of 5 with at least a frame per step; for 7 coins it shows 0 and 5,
		// then the line below writes 7. A zero total shows 0 once, and a negative total skips the
		// loop.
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

		// Retry sets this flag before the shared transition, after the 0.3 second pressed-sprite
		// delay.
		GameManager.isRaceRetry = true;
		CloseResultUI();
	}
	#endregion
	void CloseResultUI() {


		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;

	}

}
