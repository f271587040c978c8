using UnityEngine;

/// <summary>
/// The car reward marker under a stage on the mission map. UIMission fills it when it draws the
/// stage and reads it back when the marker is tapped, to describe the reward in a popup.
/// </summary>
public class StageRewardPopupTrigger : MonoBehaviour {

	public int stageNo;

	public int rewardCarNo;
}
