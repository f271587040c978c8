using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Mission races from the stage map (and the special missions) to their result and back.
	/// </summary>
	[Collection("Engine")]
	public class MissionTests : StartedGame
	{
		// stage 1's races from the main menu's mission button and the stage map
		void OpenStage()
		{
			ToMainMenu();
			Do("send Main(Clone) onMissionButtonClicked");
			Shows("goStageArea1/1/StageName  \"1\"");
			Do("send goStageArea1/1 OnClick");
			Shows("m_goMissionStageItem(Clone)#2/m_lbRaceNo  \"2\"");
		}

		// the first race's row to the garage and the race, sped up, driven to its finish order; the brake held
		// until the race's clock shows a time lets the field go ahead
		void RaceFirstRace(string brakeUntil = null)
		{
			Until("send m_goMissionStageItem(Clone) OnClick", "labelCarInfo0");
			Do("send DualGarage(Clone) StartRace");
			Shows("ui_object_LapCounter  \"1/2\"");
			FastForward(3);
			if (brakeUntil != null)
			{
				Do("send ui_object_Inputs/Brake OnPress true");
				Shows("labelRaceTime  \"" + brakeUntil, 60);
				Do("send ui_object_Inputs/Brake OnPress false");
			}
			DriveUntil("goMissionRank/NextButton");
		}

		// the finish order's Next: the result
		void Result(string shown)
		{
			Do("send NextButton OnClick");
			Shows("labelResult  \"" + shown + "\"");
		}

		void WinFirstRace()
		{
			RaceFirstRace();
			Result("Mission cleared");
			Shows("labelGainCoinValue  \"200\"");
			Shows("spriteButtonOK/labelButtonOk  \"OK\"");
			Do("send spriteButtonOK OnClick");
			Shows("m_goMissionStageItem(Clone)#2/m_lbRaceNo  \"2\"");
		}

		[Fact]
		public void AStageRaceWonIsClearedAndOpensTheNext()
		{
			OpenStage();
			Assert.Contains("m_goMissionStageItem(Clone)#2/m_goDisable", Screen);
			WinFirstRace();
			Shows("m_goMissionStageItem(Clone)/m_goCleared");
			Hides("m_goDisable");
		}

		[Fact]
		public void AStageRaceLostLeavesTheNextLocked()
		{
			OpenStage();
			RaceFirstRace("00:3");
			Result("Mission failed");
			Shows("labelGainCoinValue  \"0\"");
			// (the limited offer of a lost race first)
			Shows("Panel-LimitSellerPopup/closeBtn");
			Do("send closeBtn OnClick");
			Shows("spriteButtonOK/labelButtonOk  \"Done\"");
			Do("send spriteButtonOK OnClick");
			Shows("m_goMissionStageItem(Clone)#2/m_goDisable");
			Assert.DoesNotContain("m_goCleared", Screen);
		}

		[Fact]
		public void TheResetStartsTheStagesRacesOver()
		{
			OpenStage();
			WinFirstRace();
			Hides("m_goDisable");
			Do("send MissionStage(Clone) OnRaceResetClicked");
			Shows("choosePopup/Label-Desc  \"Start this stage's races over?\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			// (the stage's screen again: the old one goes once the new one's rows are up)
			Shows("m_goMissionStageItem(Clone)#2/m_goDisable");
			Hides("m_goCleared");
			// its first race's row takes a tap: the garage
			Until("send m_goMissionStageItem(Clone) OnClick", "labelCarInfo0");
		}

		[Fact]
		public void ASpecialMissionRaceWonCountsItsTrack()
		{
			ToMainMenu();
			Do("send Main(Clone) onMissionButtonClicked");
			Shows("goStageArea1/1/StageName");
			Do("send Mission(Clone) OnSpecialMissionClicked");
			Shows("Grid/1/m_lbTrackCnt  \"0/2\"");
			Until("send 1/m_goButton OnClick", "m_goMissionStageItem(Clone)#2/m_lbMissionSubject  \"Finish all 2 laps\"");
			Assert.Contains("m_lbTitle  \"Special mission: easy\"", Screen);
			RaceFirstRace();
			Result("Mission cleared");
			Shows("labelGainCoinValue  \"300\"");
			Shows("spriteButtonOK/labelButtonOk  \"OK\"");
			Do("send spriteButtonOK OnClick");
			Shows("m_goMissionStageItem(Clone)/m_goCleared");
			Assert.Contains("m_lbTitle  \"Special mission: easy\"", Screen);
			Until("send MissionStage(Clone) OnBackButtonClicked", "Grid/1/m_lbTrackCnt  \"1/2\"");
		}
	}
}
