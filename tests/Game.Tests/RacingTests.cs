using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Races from the start, driven with the head-up display's own controls, to their result and back.
	/// </summary>
	[Collection("Engine")]
	public class RacingTests : StartedGame
	{
		// the league's race, from the main menu to its start
		void StartLeagueRace()
		{
			ToMainMenu();
			Do("send Main(Clone) onLeagueGoButtonClicked");
			Shows("goTrackList/Track1/TrackName");
			Until("send Track1 OnClick", "Track1/Background  [lgue_main_tab_on]");
			Until("send GO OnClick", "labelCarInfo0  \"Runabout\"");
			Do("send DualGarage(Clone) StartRace");
			Shows("ui_object_LapCounter  \"1/2\"");
		}

		// the first number on the screen's line of that path
		float Shown(string path)
		{
			string line = Screen.Split('\n').First(l => l.Contains(path + "  "));
			return float.Parse(Regex.Match(line.Substring(line.IndexOf(path + "  ")), @"\d+(\.\d+)?").Value, CultureInfo.InvariantCulture);
		}

		[Fact]
		public void TheCarDrivesFromTheHudsControlsAndItsLapsCount()
		{
			StartLeagueRace();
			foreach (string count in new[] { "3", "2", "1", "GO" }) Shows("labelCount  \"" + count + "\"");
			Shows("CurrentPos  \"6\"");
			// full throttle by itself; the brake held lets it roll slower, the nitro held empties its gauge
			Run("wait 2");
			float speed = Shown("CurrentSpeed"), nitro = Shown("sliderNitro");
			Assert.True(speed > 50, Screen);
			Do("send ui_object_Inputs/Brake OnPress true");
			Run("wait 1");
			Assert.True(Shown("CurrentSpeed") < speed, Screen);
			Do("send ui_object_Inputs/Brake OnPress false");
			Do("send ui_object_Inputs/Nitro OnPress true");
			Run("wait 1");
			Assert.True(Shown("sliderNitro") < nitro - 0.1f, Screen);
			Do("send ui_object_Inputs/Nitro OnPress false");
			// steered round the track: the lap counter counts on, the place changes as it passes the field
			FastForward(3);
			DriveUntil("ui_object_LapCounter  \"2/2\"");
			Assert.Contains("TotalPos  \"/6\"", Screen);
		}

		[Fact]
		public void TheLeagueRaceEndsInItsResultAndLeadsBackToTheLeague()
		{
			StartLeagueRace();
			FastForward(3);
			// the first time on the track is a record: coins, the time, and the track's ranks before and after
			DriveUntil("spriteButtonOK/labelButtonOk  \"Next\"");
			string time = Regex.Match(Screen, "League\\(Clone\\)/labelRecordAfterValue  (\"\\d\\d:\\d\\d\\.\\d{3}\")").Groups[1].Value;
			Assert.Matches("labelGainCoinValue  \"[1-9]\\d*\"", Screen);
			Assert.Contains("League(Clone)/labelRecordBeforeValue  \"00:00.000\"", Screen);
			Do("send spriteButtonOK OnClick");
			Shows("LeagueRaceRankChange(Clone)/labelRecordAfterValue  " + time);
			Assert.Contains("labelRankBeforeValue  \"8\"", Screen);
			// then the league's standing with the race's points, then back to the league
			Do("send LeagueRaceRankChange(Clone)/OK OnClick");
			Shows("LeagueRankChange(Clone)/RankList/6/Name");
			Assert.Contains("/Name  \"RACER\"", Screen);
			Do("send LeagueRankChange(Clone)/OK OnClick");
			Shows("TrackRecord/1/RaceTime  " + time);
			Assert.DoesNotContain("MyRank/Point  \"0\"", Screen);
		}

		// a cup's first class joined from the cup menu (the expert tab for the expert cup), and its race started
		void StartCupRace(bool expert)
		{
			ToMainMenu();
			Do("send Main(Clone) onCupButtonClicked");
			Shows("m_goCupClassScrollItem(Clone)/m_lbTrackName");
			if (expert) Until("send m_tgExpert OnClick", "m_lbTrackName  \"Harbour Loop in the rain\"");
			Until("send m_goCupClassScrollItem(Clone) OnClick", "choosePopup/Label-Desc");
			Do("send Panel-Popup ClickChooseRightBtn");
			Shows("m_lbPlayerName  \"RACER\"");
			Until("send m_goStartButton OnClick", "labelCarInfo0");
			Do("send DualGarage(Clone) StartRace");
			Shows("ui_object_LapCounter  \"1/");
			FastForward(3);
		}

		[Fact]
		public void TheChallengeCupRaceEndsInItsResultAndLeadsBackToTheCup()
		{
			StartCupRace(false);
			// coins, experience and the first time on the track; its OK leads to the class's ranks
			DriveUntil("Cup(Clone)/spriteButtonOK/labelButtonOk  \"Next\"");
			Assert.Matches("Cup\\(Clone\\)/labelGainCoinValue  \"[1-9]\\d*\"", Screen);
			Assert.Contains("Cup(Clone)/labelRecordBeforeValue  \"00:00.000\"", Screen);
			Assert.Contains("Cup(Clone)/sliderExpAfter  {0.50}", Screen);
			Do("send spriteButtonOK OnClick");
			// the player's time beats the class's: last of eight before, first after; then back in the cup
			Shows("CupRankChange(Clone)/labelRankAfterValue  \"1\"");
			Assert.Contains("labelRankBeforeValue  \"8\"", Screen);
			Do("send CupRankChange(Clone)/OK OnClick");
			Shows("m_goCupClassScrollItem(Clone)(Clone)/m_lbRankNum  \"1\"");
			Assert.Contains("m_lbRemainCnt  \"2\"", Screen);
			// a second race, the brake held a while after the start: lost (slower than the record); its
			// experience makes level 2 first, then the limited offer in place of the result's buttons
			Until("send m_goStartButton OnClick", "labelCarInfo0");
			Do("send DualGarage(Clone) StartRace");
			Shows("ui_object_LapCounter  \"1/");
			Do("send ui_object_Inputs/Brake OnPress true");
			Shows("labelRaceTime  \"00:04", 60);
			Do("send ui_object_Inputs/Brake OnPress false");
			DriveUntil("m_goLevelUpPopup/m_lbLvPopupLevelValue  \"2\"");
			Do("send m_goLevelUpPopup/OK OnClick");
			Shows("Panel-LimitSellerPopup/uiDefault/labelItem1Count  \"X 600\"");
			Assert.Contains("Cup(Clone)/labelRecordDiffValue  \"(+", Screen);
			// bought: the store answers unpaid, nothing is given; the offer closes, Done leads back to the cup
			Do("send buyBtn OnClick");
			Shows("Label-Title  \"Purchase cancelled\"");
			ClosePopup();
			Shows("spriteButtonOK/labelButtonOk  \"Done\"");
			Assert.DoesNotContain("labelItem1Count", Screen);
			Do("send spriteButtonOK OnClick");
			Shows("m_lbRemainCnt  \"1\"");
			Assert.Contains("m_lbTrophyCnt  \"200\"", Screen);
		}

		[Fact]
		public void TheExpertCupsLastChanceRacedIsRetriedForTrophies()
		{
			StartCupRace(true);
			DriveUntil("Cup(Clone)/spriteButtonOK/labelButtonOk  \"Next\"");
			Do("send spriteButtonOK OnClick");
			Shows("CupRankChange(Clone)/labelRankAfterValue");
			Do("send CupRankChange(Clone)/OK OnClick");
			// its one chance used: the retry gives another for five trophies
			Shows("m_goCupClassScrollItem(Clone)(Clone)/m_lbRemainCnt  \"0\"");
			Assert.Contains("m_lbTrophyCnt  \"197\"", Screen);
			Until("send m_goDummyParent/m_goCupClassScrollItem(Clone)(Clone)/m_goRetryButton OnClick", "choosePopup/Label-Title");
			Do("send Panel-Popup ClickChooseRightBtn");
			Shows("m_lbRemainCnt  \"1\"");
			Assert.Contains("m_lbTrophyCnt  \"192\"", Screen);
		}

		[Fact]
		public void TheNitroTankFillsTheGaugeAndThePauseMenuStopsTheRaceOpensItsOptionsResumesAndEndsIt()
		{
			// the garage's item shop: the nitro tank, whose race starts with the gauge 0.15 fuller (0.60, not 0.45)
			ToMainMenu();
			Do("send Main(Clone) onLeagueGoButtonClicked");
			Shows("goTrackList/Track1/TrackName");
			Until("send Track1 OnClick", "Track1/Background  [lgue_main_tab_on]");
			Until("send GO OnClick", "labelCarInfo0  \"Runabout\"");
			Until("send DualGarage(Clone) OpenItemShop", "tableItemList/raceItem3(Clone)");
			Until("send raceItem3(Clone) SelectItem", "tableSelectItemList/selectRaceItem3(Clone)");
			Do("send DualGarage(Clone) CloseItemShop");
			Hides("panelBuyItem");
			Run("wait 0.6");	// (the garage takes taps again half a second after its shop closed)
			Do("send DualGarage(Clone) StartRace");
			Shows("sliderNitro  {0.60}");
			FastForward(3);
			Shows("labelRaceTime  \"00:01");
			// paused: the race's clock stands under the pause menu
			Do("send Pause OnClick");
			Shows("goPause/Resume");
			string time = Regex.Match(Screen, "labelRaceTime  (\"[^\"]*\")").Groups[1].Value;
			Run("wait 0.5");
			Assert.Contains("labelRaceTime  " + time, Screen);
			// the options' controls tab: the speed in miles, the sensitivity (the tab shows it again as the
			// race took it); closed, back to the menu
			Do("send Option OnClick");
			Until("send toggleControl OnClick", "trControls/toggleMPH  ( )");
			Do("input sliderSensitivity 0.8");
			Do("send toggleSound OnClick");
			Do("send toggleControl OnClick");
			Shows("sliderSensitivity  {0.80}");
			Do("send toggleMPH OnClick");
			Do("send Close OnClick");
			Shows("goPause/Resume");
			Assert.DoesNotContain("toggleMPH", Screen);
			// resumed, the race runs on in miles an hour; ended from the pause menu, back to the league
			Do("send Resume OnClick");
			Shows(" MPH\"");
			Assert.DoesNotContain("goPause", Screen);
			Do("send Pause OnClick");
			Do("send RaceEnd/Sprite OnClick");
			Shows("LeagueAmateur(Clone)/goTrackList/Track1");
		}

		// a league race driven to its result, then through the track's ranks and the group's points back to the league
		void LeagueRaceToItsEnd()
		{
			FastForward(3);
			DriveUntil("spriteButtonOK/labelButtonOk  \"Next\"");
			Do("send spriteButtonOK OnClick");
			Shows("LeagueRaceRankChange(Clone)/labelRecordAfterValue");
			Do("send LeagueRaceRankChange(Clone)/OK OnClick");
			Shows("LeagueRankChange(Clone)/RankList/6/Name");
			Do("send LeagueRankChange(Clone)/OK OnClick");
		}

		[Fact]
		public void ARecordingStillOnAtTheRacesEndIsStoppedAndSharedOnTheWayBack()
		{
			StartLeagueRace();
			Do("send trStartRecording OnClick");
			Shows("trStopRecording/labelRecTime");
			Do("send trStopRecording OnClick");
			Shows("trStartRecording  (button)");
			Do("send trStartRecording OnClick");
			Shows("trStopRecording  (button)");
			LeagueRaceToItsEnd();
			Shows("TrackRecord/1/RaceTime");
			Assert.False((bool)InGame("Everyplay").GetMethod("IsRecording").Invoke(null, null));
		}

		// the practice screen's off-road tab (whose track a new player may race): its best time
		string PracticeBest()
		{
			Shows("Practice(Clone)/Panel_top/Tab-offroad");
			Until("send Tab-offroad OnClick", "m_lbMapName  \"Quarry Trail\"");
			return Regex.Match(Screen, "m_lbRaceTime  (\"[^\"]*\")").Groups[1].Value;
		}

		[Fact]
		public void PracticeKeepsItsBestTimeAcrossARestart()
		{
			ToMainMenu();
			Do("send Main(Clone) onPracticeButtonClicked");
			Assert.Equal("\"00:00.000\"", PracticeBest());
			// GO, the garage, the race alone (no ghost yet), its result against no time before
			Until("send Btn-Go OnClick", "labelCarInfo0");
			Do("send DualGarage(Clone) StartRace");
			Shows("TotalPos  \"/1\"");
			FastForward(3);
			DriveUntil("PracticeResult(Clone)/m_lbCurrentRaceTime");
			string time = Regex.Match(Screen, "m_lbCurrentRaceTime  (\"[^\"]*\")").Groups[1].Value;
			Assert.Contains("m_lbLastRaceTime  \"00:00.000\"", Screen);
			// OK: back to practice, which shows it as the track's best; so does the next start of the game
			Do("send PracticeResult(Clone)/OK OnClick");
			Assert.Equal(time, PracticeBest());
			StartGame();
			TapStart();
			Shows("Main(Clone)/labelPlayerName");
			Until("send Main(Clone) onPracticeButtonClicked", "Practice(Clone)");
			Assert.Equal(time, PracticeBest());
		}

		[Fact]
		public void TheAmateursTimesPromoteToTheMainLeagueWithItsSeasonRankClassRewardsAndHistory()
		{
			// both amateur tracks raced: their summed best times meet the achieve table
			StartLeagueRace();
			LeagueRaceToItsEnd();
			Shows("TrackRecord/1/RaceTime  \"00:");
			Until("send Track2 OnClick", "Track2/Background  [lgue_main_tab_on]");
			Until("send GO OnClick", "labelCarInfo0");
			Do("send DualGarage(Clone) StartRace");
			Shows("ui_object_LapCounter  \"1/");
			LeagueRaceToItsEnd();
			Shows("LeagueAmateur(Clone)/goPanelTop/Texture/RemainTime/Hour");
			// the league button then opens the main league: its class, tracks and the player's season rank
			Until("send goPanelTop/Texture/Back OnClick", "Main(Clone)/labelPlayerName");
			Until("send Main(Clone) onLeagueGoButtonClicked", "League(Clone)/goPanelLeft/MyRank/Class  \"Rookie class\"");
			Assert.Contains("League(Clone)/goTrackList/Track4/TrackName", Screen);
			Do("send League(Clone) OnClickSeasonRankDetailButton");
			Shows("LeagueSeasonRank(Clone)/m_goPlayerRankScrollView/Grid/Item(Clone)#3/Label-NickName  \"RACER\"");
			Until("send m_goBackButton OnClick", "LeagueSeasonRank(Clone)", false);
			// the class rewards, the player's class first; the history of past seasons (none kept here) and back
			Do("send ClsReward OnClick");
			Shows("trPanelClassReward/RewardTable1/1/Reward/Trophy/Count  \"10\"");
			Shows("trPanelClassReward/Toggle1  (x)");
			Do("send League(Clone) OnClassRewardClose");
			Hides("trPanelClassReward");
			Do("send History OnClick");
			Hides("League(Clone)/goPanelLeft/MyRank/Class");
			Until("send LeagueHistory(Clone)/goPanelTop/Texture/Back OnClick", "League(Clone)/goPanelLeft/MyRank/Class  \"Rookie class\"");
		}
	}
}
