using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class RaceTests
	{
		// A race on a track whose lap markers G0..G3 are laid out in the forward driving order.
		static string[] StartRace(bool reverse)
		{
			EngineHost.Reset();
			new GameObject("RaceManager").AddComponent<RaceManager>();
			RaceManager.instance.raceData = new RaceData(4);
			RaceManager.instance.raceData.isReverseTrack = reverse;
			GameObject markers = new GameObject("LapMarkers");
			for (int i = 0; i < 4; i++)
				new GameObject("G" + i).transform.parent = markers.transform;
			// The manager is added after its four children exist, so it finds them all when it
			// starts.
			markers.AddComponent<LapMarkerManager>();
			return RaceManager.instance.raceData.lapMarkerTransforms.Select(t => t.name).ToArray();
		}

		[Fact]
		public void LapMarkersGoToTheRaceInDrivingOrderFromTheFinishLine()
		{
			Assert.Equal(new[] { "G0", "G1", "G2", "G3" }, StartRace(false));
			// Reversed, G0 (the finish line) stays first and the rest are walked backwards.
			Assert.Equal(new[] { "G0", "G3", "G2", "G1" }, StartRace(true));
		}

		// A car's marker count changes and the race re-sorts and re-numbers the order, as BaseGameLogic does.
		static int[] Pass(CarLapInfo[] cars, int carNo, int markers)
		{
			cars.First(c => c.carNo == carNo).markersPassed._Value = markers;
			Array.Sort(cars);
			// Indexes follow the new order, as they do after every sort.
			for (int i = 0; i < cars.Length; i++) cars[i].index = i;
			return cars.Select(c => c.carNo).ToArray();
		}

		[Fact]
		public void TheCarPastMoreMarkersLeadsAndALapIsOneRoundOfMarkers()
		{
			StartRace(false);
			CarLapInfo[] cars = new CarLapInfo[4];
			for (int i = 0; i < 4; i++)
			{
				cars[i] = new CarLapInfo { carNo = i, index = i };
				// -1 is the count before the first marker is passed.
				cars[i].markersPassed._Value = -1;
			}
			Assert.Equal(0, cars[0].NumLapsCompleted());
			Assert.Equal(new[] { 2, 0, 1, 3 }, Pass(cars, 2, 1));
			// At equal counts the earlier order holds: car 2 reached 1 first and stays ahead of
			// car 3.
			Assert.Equal(new[] { 2, 3, 0, 1 }, Pass(cars, 3, 1));
			Assert.Equal(new[] { 1, 2, 3, 0 }, Pass(cars, 1, 9));
			// On four markers, 9 passed is 2 laps completed and 1 passed is 0.
			Assert.Equal(new[] { 2, 0, 0, 0 }, cars.Select(c => c.NumLapsCompleted()).ToArray());
		}

		[Fact]
		public void TheStartCountdownShows321AndGoASecondApartThenHides()
		{
			EngineHost.Reset();
			// At time scale 4 the countdown takes fewer frames, while Time.time still counts game
			// seconds.
			Time.timeScale = 4f;
			UIRaceCountdownHandler countdown = new GameObject("ui_object_RaceCountdown").GetComponent<UIRaceCountdownHandler>();
			GameObject label = countdown.labelCount.gameObject;
			// The label is hidden first, so each step is seen when it turns on.
			label.SetActive(false);
			float start = Time.time;
			countdown.StartCountdown();
			List<float> shown = new List<float>();
			foreach (string text in new[] { "3", "2", "1", "GO" })
			{
				Assert.True(EngineHost.RunUntil(() => label.activeSelf && countdown.labelCount.text == text, 10));
				shown.Add(Time.time - start);
			}
			Assert.True(EngineHost.RunUntil(() => !label.activeSelf, 10));
			shown.Add(Time.time - start);
			for (int i = 0; i < shown.Count; i++)
				Assert.InRange(shown[i], i + 1f, i + 1.5f);
		}
	}
}
