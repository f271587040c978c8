/*
 * Controls the gained-parts popup. Start disables the background collider and hides the title.
 * When the scale tween finishes they come back, and the touch prompt follows 0.3 s later. A click
 * hides the popup and returns control to the MissionResultHandler on the OK button's parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// パーツ取得演出に関連する制御を行うクラス
/// </summary>
public class MissionGainPartsManager : MonoBehaviour {

	public GameObject goMissionResultOKButton;

	void Start () {
		transform.Find("Texture_bg").GetComponent<Collider>().enabled = false;
		transform.Find("Label_title").gameObject.SetActive(false);
		transform.Find("Sprite_parts").gameObject.SetActive(true);
	}

	void Update()
	{
	}

	public void OnTweenScaleFinished()
	{
		transform.Find("Texture_bg").GetComponent<Collider>().enabled = true;
		transform.Find("Label_title").gameObject.SetActive(true);
		transform.Find("Sprite_parts").gameObject.SetActive(true);

		StartCoroutine(WaitAndShow(0.3f));
	}

	IEnumerator WaitAndShow(float sec)
	{
		yield return new WaitForSeconds(sec);
		transform.Find("Label_touch_me").gameObject.SetActive(true);
	}

	public void OnClick()
	{
		gameObject.SetActive(false);
		goMissionResultOKButton.SetActive(true);
		MissionResultHandler script = goMissionResultOKButton.transform.parent.GetComponent<MissionResultHandler>();
        // Hides the parent's own touch prompt before enabling its clicks.
        script.transform.Find("Label_touch_me").gameObject.SetActive(false);
		script.clickEnable = true;
	}
}
