using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class RankDataTests
	{
		static void Start()
		{
			EngineHost.Reset();
			new GameObject("RankData").AddComponent<RankData>();
		}

		[Fact]
		public void PracticeBestAndGhostSurviveARestart()
		{
			// A fresh random directory keeps saves from earlier runs out.
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			Start();
			RankData.instance.SavePracticeData("90111", new byte[] { 4, 0, 0, 0, 66 }, 65432, 7, 3, 5);
			RankData.instance.SetMissionIsNewTrackTable(901);

			// A second start acts as a restart, so only data written to disk can pass the asserts.
			Start();
			int raceTime, clearTime, carNo, crewLv;
			RankData.instance.LoadRaceData("90111", out raceTime, out clearTime, out carNo, out crewLv);
			Assert.Equal(new[] { 65432, 65432, 7, 5 }, new[] { raceTime, clearTime, carNo, crewLv });
			Assert.Equal(new byte[] { 4, 0, 0, 0, 66 }, RankData.instance.LoadGhostData("90111"));
			Assert.False(RankData.instance.GetMissionIsNewTrackTable(901));
			// A track never marked still reads as new.
			Assert.True(RankData.instance.GetMissionIsNewTrackTable(902));
		}
	}
}
