using System;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The first tutorial of a new player whom the server starts in it (GAME_TUTORIAL).
	/// </summary>
	[Collection("Engine")]
	public class TutorialTests : StartedGame
	{
		// the mission map's guide, tutorial stage B's race with the race's own tutorial, won; the stage's guide
		// ends it at the main menu, and the next start sends the tutorial skip: the map without a guide
		[Fact]
		public void TheFirstTutorialRunsThroughItsMissionRaceAndTheNextStartSkipsTheRest()
		{
			Environment.SetEnvironmentVariable("GAME_TUTORIAL", "10");
			try
			{
				TapStart();
				Nickname("RACER", "labelTutorial  \"Here is the mission map.");
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_TUTORIAL", null);
			}
			Until("send Mission(Clone) SkipTutorialComment", "tutorialObject4");
			Do("send 102 OnClick");
			Shows("labelTutorial  \"My first mission race!");
			Until("send MissionStage(Clone) SkipTutorialComment", "tutorialObject1");
			Do("send MissionStage(Clone) StartTutorialRace");
			Shows("labelCarInfo0");
			Do("send DualGarage(Clone) StartRace");
			Shows("panelTutorial/tutorialStep0", 60);
			Do("send HUD_UI TutorialNext1");
			Do("send HUD_UI TutorialNext2");
			Shows("panelTutorial/tutorialStep2");
			Do("send HUD_UI TutorialComplete");
			FastForward(3);
			DriveUntil("goMissionRank/NextButton");
			Do("send NextButton OnClick");
			Shows("labelResult  \"Mission cleared\"");
			Shows("spriteButtonOK/labelButtonOk  \"OK\"");
			Do("send spriteButtonOK OnClick");
			Shows("labelTutorial  \"Well done!");
			Do("send MissionStage(Clone) SkipTutorialComment");
			Do("send MissionStage(Clone) TutorialFinish");
			Shows("Main(Clone)/labelPlayerName  \"RACER\"");
			StartGame();
			TapStart();
			Shows("Mission(Clone)/goStageArea1/1/StageName  \"1\"");
			Assert.DoesNotContain("labelTutorial", Screen);
		}
	}
}
