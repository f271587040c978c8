// The start: the race's result screens (Race/<mode> under Race/RaceResult's panel). Each mode's content
// prefab is off until the server's answer fills it; then its clip (the result dropping in) plays and
// raises the events that the screen's code waits for, and its buttons tell the screen.
using UnityEngine;

namespace GameStart
{
	public static partial class Scenes
	{
		static void RaceResults()
		{
			EngineHost.RegisterPrefab("Race/League", prefab =>
			{
				LeagueResultHandler league = Result(prefab.GetComponent<LeagueResultHandler>(), "StartShakeAnimation", "EndSpriteResultAnimation");
				ResultButtons(league, league.spriteButtonOK, league.spriteButtonOkPressed, "OnOKButtonClicked", league.spriteButtonRetry, league.spriteButtonRetryPressed, "OnRetryButtonClicked");
				Under(league.spriteButtonOK, league.labelButtonOk);
			});
			// the track's ranks before and after (its OK shows the league's standing beside it, whose OK leaves)
			EngineHost.RegisterPrefab("Race/LeagueRaceRankChange", prefab =>
			{
				LeagueRaceRankChange rank = prefab.GetComponent<LeagueRaceRankChange>();
				ResultButton(prefab, rank.spriteButtonOkPressed, "OnOKButtonClicked");
			});
			EngineHost.RegisterPrefab("Race/LeagueRankChange", prefab => prefab.SetActive(false));
			// the cups': experience (a level-up popup with its OK), coins, the time; Next shows the class's
			// ranks before and after, whose OK leaves
			EngineHost.RegisterPrefab("Race/Cup", prefab =>
			{
				CupResultHandler cup = Result(prefab.GetComponent<CupResultHandler>(), "StartShakeAnimation", "EndSpriteResultAnimation");
				ResultButtons(cup, cup.spriteButtonOK, cup.spriteButtonOkPressed, "OnNextButtonClicked", cup.spriteButtonRetry, cup.spriteButtonRetryPressed, "OnRetryButtonClicked");
				Under(cup.spriteButtonOK, cup.labelButtonOk);
				Under(cup.m_goLevelUpPopup, cup.m_lbLvPopupLevelValue, cup.m_lbLvPopupRentalValue, cup.m_lbLvPopupCoinBonusValue, cup.m_lbLvPopupUnlockInfo);
				Button(Part(cup.m_goLevelUpPopup, "OK"), prefab, "OnLevelUpPopupOkBtnClicked");
				cup.m_goLevelUpPopup.SetActive(false);
				cup.spriteLvUp.gameObject.SetActive(false);
			});
			EngineHost.RegisterPrefab("Race/CupRankChange", prefab =>
			{
				CupRankChange rank = prefab.GetComponent<CupRankChange>();
				ResultButton(prefab, rank.spriteButtonOkPressed, "OnOKButtonClicked");
			});
			// practice: the time against the track's best (kept on the device), OK leaves, retry races again
			EngineHost.RegisterPrefab("Race/PracticeResult", prefab =>
			{
				PracticeResultHandler practice = Result(prefab.GetComponent<PracticeResultHandler>(), "StartShakeAnimation", "EndSpriteResultAnimation");
				Button(Part(prefab, "OK"), prefab, "OnOkButtonClicked");
				Button(practice.m_spRetryButton.gameObject, prefab, "OnRetryButtonClicked");
			});
		}

		// a result screen's content: off until shown, then its clip raises these events (a second apart)
		static T Result<T>(T screen, params string[] events) where T : MonoBehaviour
		{
			AnimationClip clip = new AnimationClip();
			for (int i = 0; i < events.Length; i++)
				clip.AddEvent(new AnimationEvent { time = 0.5f + i, functionName = events[i] });
			screen.GetComponent<Animation>().clip = clip;
			screen.gameObject.SetActive(false);
			return screen;
		}

		// a rank change screen (off until shown) and its OK button with its pressed look (off) on it
		static void ResultButton(GameObject prefab, UISprite okPressed, string okMethod)
		{
			GameObject ok = Part(prefab, "OK");
			Button(ok, prefab, okMethod);
			Under(ok, okPressed);
			okPressed.gameObject.SetActive(false);
			prefab.SetActive(false);
		}

		// the HUD's pause button and its menu (resume, the options, retry, the end of the race), and the
		// options: the sound, controls and quality tabs (the code hides the quality tab), each with its
		// parts, the toggles and the sensitivity slider telling the HUD of a change, its close button back
		// to the menu
		static void PauseMenu(GameUIHandler hud)
		{
			Button(Shown(Part(hud.gameObject, "Pause")), hud.gameObject, "OnPause");
			Button(Shown(Part(hud.goPause, "Resume")), hud.gameObject, "OnPauseClose");
			Button(Shown(Part(hud.goPause, "Option")), hud.gameObject, "OnOptionOpen");
			Button(Part(hud.goPause, "Retry/Sprite", typeof(UIButton), typeof(BoxCollider)), hud.gameObject, "OnRaceRetry");
			Button(Part(hud.goPause, "RaceEnd/Sprite").GetComponent<UIButton>(), hud, "OnRaceEnd");
			Shown(Part(hud.goPause, "Retry"));
			Shown(Part(hud.goPause, "RaceEnd"));
			Part(hud.goPause, "Retry/Sprite/Label", typeof(UILabel));
			Part(hud.goPause, "RaceEnd/Sprite/Label", typeof(UILabel));
			Under(hud.goOption, hud.toggleSound, hud.toggleControl, hud.toggleQuality, hud.trSound, hud.trControls, hud.trQuality);
			Toggles(hud, 1, hud.toggleSound, "OnSoundTab", hud.toggleControl, "OnControlTab", hud.toggleQuality, "OnQualityTab");
			Under(hud.trSound.gameObject, hud.bgmSlider, hud.soundSlider, hud.trToggleBgmMute, hud.trToggleSoundMute);
			Toggles(hud, 0, hud.trToggleBgmMute.GetComponent<UIToggle>(), "OnBGMMute", hud.trToggleSoundMute.GetComponent<UIToggle>(), "OnSoundMute");
			Under(hud.trControls.gameObject, hud.toggleTop, hud.toggleBehind, hud.toggleFlip, hud.toggleMPH, hud.sliderSensitivity, hud.trControlMode,
				hud.trControlPre, hud.trControlNext, hud.trTopWheelControl, hud.trTopArrowControl, hud.trTopSliderControl, hud.m_txViewTopSample, hud.m_txViewBackSample);
			Toggles(hud, 2, hud.toggleTop, "OnCamearaTop", hud.toggleBehind, "OnCamearaBehind");
			EventDelegate.Add(hud.sliderSensitivity.onChange, hud.OnSensitivityChange);
			Button(hud.trControlPre.gameObject, hud.gameObject, "OnControlPre");
			Button(hud.trControlNext.gameObject, hud.gameObject, "OnControlNext");
			Under(hud.trQuality.gameObject, hud.toggleEngineSound, hud.toggleParticle, hud.toggleShadow);
			Button(Shown(Part(hud.goOption, "Close")), hud.gameObject, "OnOptionClose");
			foreach (Component c in new Component[] { hud.trSound, hud.trControls, hud.trQuality }) c.gameObject.SetActive(false);
		}

		// the screen's OK and retry buttons, each with its pressed look (off) on it
		static void ResultButtons(MonoBehaviour screen, GameObject ok, UISprite okPressed, string okMethod, GameObject retry, UISprite retryPressed, string retryMethod)
		{
			Button(ok, screen.gameObject, okMethod);
			Button(retry, screen.gameObject, retryMethod);
			Under(ok, okPressed);
			Under(retry, retryPressed);
			okPressed.gameObject.SetActive(false);
			retryPressed.gameObject.SetActive(false);
		}
	}
}
