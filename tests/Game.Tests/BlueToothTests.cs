using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The Bluetooth race between two games side by side (the host first, the guest beside it), each
	/// its own player against the same server, linked over this machine's loopback.
	/// </summary>
	[Collection("Engine")]
	public class BlueToothTests : StartedGame
	{
		const int Host = 0;
		readonly int guest;

		public BlueToothTests()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			Environment.SetEnvironmentVariable("GAME_BLUETOOTH_PORT", ((IPEndPoint)free.LocalEndpoint).Port.ToString());
			free.Stop();
			ToMainMenu("HOST");
			guest = Beside("2002");
			ToMainMenu("GUEST");
		}

		// the host creates and sets the track (the off-road list's track, reversed); the guest joins it
		void Join()
		{
			Use(Host);
			Do("send Main(Clone) onBlueToothButtonClicked");
			Shows("m_lbDesc  \"Race a player nearby");
			Do("send Btn-Create OnClick");
			Shows("Tab-offroad  (button)");
			Until("send Tab-offroad OnClick", "m_lbMapName  \"Quarry Trail\"");
			Do("send m_tgRevers OnClick");
			Do("send Btn-Go OnClick");
			Shows("m_lbDesc  \"Waiting for a player to join...\"");
			Use(guest);
			Do("send Main(Clone) onBlueToothButtonClicked");
			Shows("m_lbDesc  \"Race a player nearby");
			PickHost();
		}

		// the guest's join: the device list, the host's device in it picked
		void PickHost()
		{
			Do("send Btn-Join OnClick");
			Shows("BluetoothDeviceList/Device0");
			Do("send Device0 OnClick");
		}

		// after the guest's join, the host's Next and both starts from the garage: the race on both sides
		void Race()
		{
			Use(Host);
			Shows("m_lbGuestName  \"GUEST\"");
			Do("send m_goNextButton OnClick");
			Shows("panelRaceCar/labelPlayerCoinRace");
			Do("send DualGarage(Clone) StartRace");
			Use(guest);
			Shows("panelRaceCar/labelPlayerCoinRace");
			Do("send DualGarage(Clone) StartRace");
			Shows("TotalPos  \"/2\"", 40);
		}

		// the text of the label at the end of that path
		string Label(string path)
		{
			string line = Array.Find(Screen.Split('\n'), l => l.Contains(path + "  \""));
			return line.Substring(line.IndexOf('"')).Trim();
		}

		[Fact]
		public void TheGuestJoinsTheHostAndBothRaceTheHostsTrackToTheResultAndBack()
		{
			Join();
			Shows("m_lbHostName  \"HOST\"");
			string screen = Screen;
			Assert.Contains("m_lbGuestName  \"GUEST\"", screen);
			Assert.Contains("m_lbTrackName  \"Quarry Trail, reverse\"", screen);
			Assert.Contains("m_lbLapCnt  \"2 laps\"", screen);
			Assert.Contains("m_lbDesc  \"Waiting for the host to go on...\"", screen);
			Assert.DoesNotContain("m_goNextButton", screen);
			// the host's car steered by the game's own auto drive; the guest's is not driven
			Use(Host);
			InGame("GameManager").GetField("isAutoDrive").SetValue(null, true);
			Race();
			Assert.Contains("CurrentPos  \"2\"", Screen);
			Use(Host);
			Shows("TotalPos  \"/2\"");
			Assert.Contains("CurrentPos  \"1\"", Screen);
			InGame("UnityEngine.Time").GetProperty("timeScale").SetValue(null, 3f);	// the host's race sped up
			// the host's finish stops the guest's car: both results show the host's time and none for the guest
			Shows("BlueToothResult(Clone)/m_goHeaderWin", 120);
			string time = Label("BlueToothResult(Clone)/m_lbMyRaceTime");
			Assert.NotEqual("\"00:00.000\"", time);
			Assert.Equal("\"00:00.000\"", Label("BlueToothResult(Clone)/m_lbRivalRaceTime"));
			Use(guest);
			Shows("BlueToothResult(Clone)/m_goHeaderLose");
			Assert.Equal("\"00:00.000\"", Label("BlueToothResult(Clone)/m_lbMyRaceTime"));
			Assert.Equal(time, Label("BlueToothResult(Clone)/m_lbRivalRaceTime"));
			// OK: both back on the Bluetooth screen, still together
			Do("send BlueToothResult(Clone)/Btn-OK OnClick");
			Shows("m_lbDesc  \"Waiting for the host to go on...\"", 30);
			Assert.Contains("m_lbHostName  \"HOST\"", Screen);
			Use(Host);
			Do("send BlueToothResult(Clone)/Btn-OK OnClick");
			Shows("m_lbGuestName  \"GUEST\"", 30);
			Assert.Contains("m_goNextButton  (button)", Screen);
		}

		// OnPause and OnPauseClose are the back key's in a race
		[Fact]
		public void APauseOnOneSidePausesTheOtherAndWhoLeavesTheRaceTakesBothBack()
		{
			Join();
			Race();
			Shows("labelRaceTime");
			Use(Host);
			Shows("labelRaceTime");
			Use(guest);
			// the guest's pause: the host's race stops too, its pause menu shown and its race time still
			Do("send HUD_UI OnPause");
			Use(Host);
			Shows("goPause/RaceEnd/Sprite  (button)");
			string time = Label("labelRaceTime");
			Do("wait 0.5");
			Assert.Equal(time, Label("labelRaceTime"));
			// the host's close goes on with both
			Do("send HUD_UI OnPauseClose");
			Hides("labelRaceTime  " + time);
			Use(guest);
			Hides("goPause/RaceEnd/Sprite");
			// the host's pause again, and the guest leaves the race from its pause menu
			Use(Host);
			Do("send HUD_UI OnPause");
			Use(guest);
			Shows("goPause/RaceEnd/Sprite  (button)");
			Do("send goPause/RaceEnd/Sprite OnClick");
			Shows("m_lbDesc  \"Waiting for the host to go on...\"", 30);
			Use(Host);
			Shows("m_lbGuestName  \"GUEST\"", 30);
			Assert.Contains("m_goNextButton  (button)", Screen);
		}

		// OnBackButton is the screen's back key
		[Fact]
		public void WhoLeavesTheLobbyDropsTheOtherBackAndTheHostTurnsAwayAnotherVersion()
		{
			Join();
			Shows("m_lbHostName  \"HOST\"");
			Do("send BlueTooth(Clone) OnBackButton");
			Shows("Btn-Join  (button)");
			Use(Host);
			Shows("m_lbDesc  \"Waiting for a player to join...\"");
			Assert.DoesNotContain("m_lbGuestName", Screen);
			Assert.DoesNotContain("m_goNextButton", Screen);
			Use(guest);
			PickHost();
			Use(Host);
			Shows("m_lbGuestName  \"GUEST\"");
			// the guest's hello again, as a game of another version sends it: the host tells so and
			// leaves the link, which drops the guest
			Use(guest);
			Type rpcMode = InGame("UnityEngine.RPCMode");
			object manager = InGame("NetworkGameManager").GetProperty("instance").GetValue(null);
			object view = manager.GetType().GetField("_networkView").GetValue(manager);
			view.GetType().GetMethod("RPC").Invoke(view, new object[] { "OnBlueToothConnected", Enum.Parse(rpcMode, "Server"), new object[] { "GUEST", 1 } });
			Use(Host);
			Shows("m_lbDesc  \"The other player's game is another version.\"");
			Assert.Contains("Btn-Create  (button)", Screen);
			Use(guest);
			Shows("m_lbDesc  \"The connection has ended.\"");
			Assert.Contains("Btn-Join  (button)", Screen);
			Assert.DoesNotContain("m_lbHostName", Screen);
		}
	}
}
