using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen of a Bluetooth race (Resources "Race/BlueToothResult"): both players' times and who
/// won. A time of 0 means that player was stopped before the line (the other one finished first), so
/// the player wins with a time when the rival has none or a slower one. OK (or the back key) goes back
/// to the Bluetooth screen; both work only once SetResult has run.
/// </summary>
public class BlueToothResultHandler : MonoBehaviour {

	public UILabel m_lbMyRaceTime;
	public UILabel m_lbRivalRaceTime;
	public UISprite m_spOkButtonPressed;
	public GameObject m_goHeaderWin;
	public GameObject m_goHeaderLose;

	bool clickEnable = false;

	void Start () {
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}

	void OnBackKey() {
		if(!clickEnable)
			return;

		clickEnable = false;
		CloseResultUI();
	}

	/// <summary>
	/// Both times are in milliseconds.
	/// </summary>
	public void SetResult(float myRaceTime, float rivalRaceTime) {
		bool win = myRaceTime > 0 && (rivalRaceTime == 0 || myRaceTime <= rivalRaceTime);

		m_lbMyRaceTime.text = Common.Util.RaceTimeToString((int)myRaceTime);
		m_lbRivalRaceTime.text = Common.Util.RaceTimeToString((int)rivalRaceTime);
		m_goHeaderWin.SetActive(win);
		m_goHeaderLose.SetActive(!win);
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(win ? WrtSoundEffect.EffectName.SUCCESS_WIN : WrtSoundEffect.EffectName.FAIL_LOSE);

		clickEnable = true;
	}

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
		CloseResultUI();
	}

	void CloseResultUI() {
		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
