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
	}
}
