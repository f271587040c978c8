using System.Collections;
using UnityEngine;

/// <summary>
/// The progress bar of the title screen's downloads and data loading, with a tip that changes
/// every 10 seconds while it runs.
/// </summary>
public class DownloadProgressManager : MonoBehaviour
{
	public UISlider slider;
	public UILabel label;
	public UILabel tip;

	private bool showTips = false;

	public void ShowInitialLoadingProgress(float progress)
	{
		slider.value = progress;
		label.text = Mathf.FloorToInt(progress * 100) + "%";
		if (!showTips)
			StartCoroutine(ShowTips());
	}

	IEnumerator ShowTips()
	{
		showTips = true;
		NGUITools.SetActive(tip.gameObject, true);
		for (int index = 1; ; index = index % 17 + 1)
		{
			tip.text = Localization.Localize("TIPS_GENERAL_" + index);
			yield return new WaitForSeconds(10f);
		}
	}

	public void StopShowInitialLoadingTips()
	{
		StopAllCoroutines();
		showTips = false;
		NGUITools.SetActive(tip.gameObject, false);
	}
}
