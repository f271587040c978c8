using UnityEngine;
using System.Collections;

/// <summary>
/// The HUD's start countdown (GameUIHandler.ui_object_RaceCountdown): after StartCountdown it shows 3,
/// 2, 1 and GO one second apart, in step with BaseGameLogic's start (the cars are released with GO),
/// then hides.
/// </summary>
public class UIRaceCountdownHandler : MonoBehaviour
{
	public UILabel labelCount;

	public void StartCountdown()
	{
		StartCoroutine(Countdown());
	}

	IEnumerator Countdown()
	{
		yield return new WaitForSeconds(1f);
		labelCount.gameObject.SetActive(true);
		for (int count = 3; count > 0; count--)
		{
			labelCount.text = count.ToString();
			yield return new WaitForSeconds(1f);
		}
		labelCount.text = "GO";
		yield return new WaitForSeconds(1f);
		labelCount.gameObject.SetActive(false);
	}
}
