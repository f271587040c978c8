using UnityEngine;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// One special mission in the special mission list: its difficulty, the time left, the reward
/// trophies, the player's best rank and how many of its tracks are done. Its button sends
/// OnMissionSelected to the list screen.
/// </summary>
public class SpecialMissionItemManager : MonoBehaviour {

	public UILabel m_lbTitle;
	public UILabel m_lbRemainTime;
	public UILabel m_lbTrophyCnt;
	public UILabel m_lbTrackCnt;
	public UISprite m_spBestRank;
	public GameObject m_goCheck;
	public GameObject m_goButton;
	public UISprite m_spButtonPressed;

	public int m_missionNo;

	public IEnumerator SetMissionItem(game_mission_info missionInfo) {
		m_missionNo = missionInfo.GetPropTable((short)missionPropKey.MPN_no_key);

		m_lbTitle.text = StageManager.instance.GetDifficultString(missionInfo.GetPropTable(tellalix.prop.difficulty_no));
		m_lbRemainTime.text = StageManager.instance.GetRemainTimeString(missionInfo.GetPropTable(tellalix.prop.close_time));
		m_lbTrophyCnt.text = string.Format("{0:n0}", missionInfo.GetPropTable((short)game_mission_info.KEYS.MISSION_SPECIAL_REWARD_TROPHY_KEY));

		int trackCnt = missionInfo.GetPropTable((short)game_mission_info.KEYS.SPECIAL_TRACK_COUNT_KEY);
		int completedTrack = 0;
		int achieveNo = 0;
		player_mission_progress_info progress = null;
		if (StageManager.instance.specialMissionProgressTable.GetProgressTable((short)m_missionNo, out progress)) {
			completedTrack = progress.GetPropTable((short)player_mission_progress_info.KEYS.SPECIAL_PROGRESS_RACE_COMPLETE_COUNT_KEY);
			achieveNo = progress.GetPropTable((short)player_mission_progress_info.KEYS.SPECIAL_PROGRESS_ACHIEVE_NO_KEY);
		}
		m_lbTrackCnt.text = completedTrack + "/" + trackCnt;

		// Ranks are 1-based (1 is S) and the sprites 0-based; no rank yet shows none.
		m_spBestRank.gameObject.SetActive(achieveNo > 0);
		m_spBestRank.spriteName = "ms_rank_" + (achieveNo - 1).ToString();

		// A mission whose every track is done is checked; the one just cleared is checked by its
		// clear animation instead.
		bool cleared = trackCnt > 0 && completedTrack >= trackCnt;
		bool clearAnimationPending = StageManager.instance.needSPMClearAnimation && m_missionNo == StageManager.instance.selectedSpecialMissionNo;
		m_goCheck.SetActive(cleared && !clearAnimationPending);

		// The button is a child of this item, as the list screen looks the item up from the button's
		// parent.
		UIButtonMessage btnMsg = NGUITools.AddMissingComponent<UIButtonMessage>(m_goButton);
		btnMsg.target = GameObject.Find("UISpecialMissionMain(Clone)");
		btnMsg.functionName = "OnMissionSelected";

		yield return null;
	}

	public IEnumerator ClickedEffect() {
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);
		m_spButtonPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		m_spButtonPressed.gameObject.SetActive(false);
	}

	/// <summary>
	/// The check mark of the mission just cleared is stamped on.
	/// </summary>
	public IEnumerator StartUnCheckAnimation() {
		m_goCheck.SetActive(true);

		TweenScale stamp = NGUITools.AddMissingComponent<TweenScale>(m_goCheck);
		stamp.from = new Vector3(2f, 2f, 1f);
		stamp.to = Vector3.one;
		stamp.duration = 0.3f;
		stamp.ResetToBeginning();
		stamp.PlayForward();
		yield return new WaitForSeconds(stamp.duration);

		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.REWARD);
	}
}
