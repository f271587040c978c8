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
				Button(Part(prefab, "OK"), prefab, "OnOKButtonClicked");
				Under(Part(prefab, "OK"), rank.spriteButtonOkPressed);
				rank.spriteButtonOkPressed.gameObject.SetActive(false);
				prefab.SetActive(false);
			});
			EngineHost.RegisterPrefab("Race/LeagueRankChange", prefab => prefab.SetActive(false));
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
