using UnityEngine;

/// <summary>
/// Pauses and resumes a race: game time stops, the race clock leaves the paused span out and the
/// race HUD shows or hides its pause menu.
/// </summary>
public static class GlobalEventController
{
	public static bool isGamePaused = false;

	public static void PauseGame(bool pause)
	{
		if (isGamePaused == pause)
			return;

		isGamePaused = pause;
		Time.timeScale = pause ? 0f : 1f;

		GameUIHandler gameUI = Object.FindObjectOfType<GameUIHandler>();
		if (pause)
		{
			BaseGameLogic.Pause();
			if (gameUI != null)
				gameUI.PauseUI();
		}
		else
		{
			BaseGameLogic.Resume();
			if (gameUI != null)
				gameUI.UnpauseUI();
		}
	}
}
