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

		// a tap of the tuning tutorial's guide until its line shows
		void Line(string text)
		{
			Until("send DualGarage(Clone) SkipTutorialComment", "labelTutorial  \"" + text);
		}

		// a lost mission race's result offers the tuning tutorial: the garage's guide and its marked controls
		// tune the tutorial's car two levels, and its end (p:ext_tutorial_set) gives the car list back
		[Fact]
		public void ALostMissionRaceOffersTheTuningTutorial()
		{
			Environment.SetEnvironmentVariable("GAME_TUTORIAL", "0");
			try
			{
				ToMainMenu();
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_TUTORIAL", null);
			}
			Do("send Main(Clone) onMissionButtonClicked");
			Shows("goStageArea1/1/StageName  \"1\"");
			Do("send goStageArea1/1 OnClick");
			Shows("m_goMissionStageItem(Clone)#2/m_lbRaceNo  \"2\"");
			Until("send m_goMissionStageItem(Clone) OnClick", "labelCarInfo0");
			Do("send DualGarage(Clone) StartRace");
			Shows("ui_object_LapCounter  \"1/2\"");
			FastForward(3);
			Do("send ui_object_Inputs/Brake OnPress true");
			Shows("labelRaceTime  \"00:3", 60);
			Do("send ui_object_Inputs/Brake OnPress false");
			DriveUntil("goMissionRank/NextButton");
			Do("send NextButton OnClick");
			Shows("choosePopup/Label-Title  \"Tutorial\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			Shows("panelRaceCar/labelPlayerCoinRace");
			Do("send DualGarage(Clone) ShowFirstTutorial");
			Shows("labelTutorial  \"RACER, that race was tough.");
			Line("Let me show you");
			Do("send DualGarage(Clone) SkipTutorialComment");
			Do("send DualGarage(Clone) AfterBrightBG");
			Line("Tap your car");
			Do("send DualGarage(Clone) OpenDummyGarageMenuInRace");
			Line("Tap Tune.");
			Do("send DualGarage(Clone) OpenDummyTuning");
			Line("Tap the card list");
			Do("send DualGarage(Clone) OpenTuningCardList");
			Line("Tap a card");
			Do("send DualGarage(Clone) SelectTutorialCard");
			Shows("labelDetailExp  \"+1,000\"");
			Line("Tap OK to go back");
			Do("send DualGarage(Clone) OpenDummyTuning");
			Line("Tap Start tuning!");
			Do("send DualGarage(Clone) StartTuning");
			Shows("labelTuningCarLvl  \"3\"");
			Shows("labelTutorial  \"The car went up two levels!");
			Until("send DualGarage(Clone) SkipTutorialComment", "panelRaceCar/labelPlayerCoinRace");
			Assert.DoesNotContain("labelTutorial", Screen);
		}
	}
}
