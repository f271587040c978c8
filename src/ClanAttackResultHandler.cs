using UnityEngine;
using System.Collections;

/// <summary>
/// Result screen of a clan match attack race (Resources "Race/ClanAttack"): success or failure, the
/// race time, the coins won and the rank of this record. An attack can't be retried, so OK (or the back
/// key) is the only way back to the clan race screen; both work only once SetResult has run.
/// </summary>
public class ClanAttackResultHandler : MonoBehaviour {

	public UILabel m_lbGainCoinValue;
	public UILabel m_lbRaceTime;
	public UILabel m_lbRank;
	public UISprite m_spOkButtonPressed;
	public GameObject m_goHeaderSuccess;
	public GameObject m_goHeaderFail;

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
	/// Only result 1 is a success. The race time is in milliseconds.
	/// </summary>
	public void SetResult(int result, float raceTime, int gainCoinValue, int rank) {
		m_lbRaceTime.text = Common.Util.RaceTimeToString((int)raceTime);
		m_lbGainCoinValue.text = gainCoinValue.ToString();
		m_lbRank.text = rank.ToString();

		m_goHeaderSuccess.SetActive(result == ClanDef.eMatch_Result_Win);
		m_goHeaderFail.SetActive(result != ClanDef.eMatch_Result_Win);
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(result == ClanDef.eMatch_Result_Win ? WrtSoundEffect.EffectName.SUCCESS_WIN : WrtSoundEffect.EffectName.FAIL_LOSE);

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
