using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using LocalServer;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The first jobs of a new user, from the start's own scenes on the frame loop against the game server
	/// stand-in, read from the screen as the start prints it.
	/// </summary>
	[Collection("Engine")]
	public class StartTests : IDisposable
	{
		readonly GameServer server = new GameServer();
		readonly string dataDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Func<string, string> run;

		public StartTests()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
			server.Start();
			Environment.SetEnvironmentVariable("GAME_CONTENT_URL", server.ContentUrl);
			StartGame();
		}

		public void Dispose()
		{
			server.Stop();
			Environment.SetEnvironmentVariable("GAME_CONTENT_URL", null);
			if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
		}

		// A start of the game as a new process has it: the game, the stand-ins and the start loaded
		// afresh (the game keeps state in statics), then the start's scenes and its commands.
		sealed class NewProcess : AssemblyLoadContext
		{
			readonly string dir = Path.GetDirectoryName(typeof(NewProcess).Assembly.Location);
			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(dir, name.Name + ".dll");
				return name.Name == "Start" || name.Name == "Game" || name.Name == "Stubs" ? LoadFromAssemblyPath(path) : null;
			}
		}

		void StartGame()
		{
			Assembly start = new NewProcess().LoadFromAssemblyName(new AssemblyName("Start"));
			start.GetType("GameStart.Scenes").GetMethod("StartGame").Invoke(null, null);
			run = start.GetType("GameStart.Commands").GetMethod("Run").CreateDelegate<Func<string, string>>();
		}

		string Screen { get { return run("screen"); } }

		void Shows(string text, float seconds = 20)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!Screen.Contains(text) && clock.Elapsed.TotalSeconds < seconds) run("wait 0.05");
			Assert.True(Screen.Contains(text), "not shown: " + text + "\n" + Screen);
		}

		void Do(string command)
		{
			Assert.DoesNotContain("error", run(command));
		}

		void TapStart()
		{
			Shows("Btn-Start  (button)");
			Do("send Btn-Start OnClick");
		}

		void Nickname(string name, string shown)
		{
			Shows("labelNickNameWarning");
			Do("input inputNickName " + name);
			Do("send Panel-PlayerInfo(Clone) SetPlayerNickName");
			Shows(shown);
		}

		[Fact]
		public void ANewPlayerChoosesANicknameAndRegisters()
		{
			TapStart();
			Shows("labelNickNameWarning  \"Choose a nickname of 2 to 9 letters or digits.\"");
			Nickname("", "labelNickNameWarning  \"This nickname cannot be used.\"");
			Nickname("A", "labelNickNameWarning  \"A nickname has 2 to 9 characters.\"");
			Nickname("RACER", "Label-Description  \"loading user data...\"");
			Assert.DoesNotContain("Panel-PlayerInfo", Screen);
		}

		[Fact]
		public void TheBootDataLoadsAndTheMainMenuShowsThePlayer()
		{
			TapStart();
			Nickname("RACER", "Main(Clone)/labelPlayerName  \"RACER\"");
			string menu = Screen;
			Assert.Contains("labelPlayerLv  \"1\"", menu);
			Assert.Contains("labelPlayerCoin  \"3,000\"", menu);
			Assert.Contains("m_goClanButtonLock/Label_openLv  \"LV.5\"", menu);
			Assert.DoesNotContain("m_goLeagueLockButton", menu);
			Assert.DoesNotContain("m_goChallengeCupLockButton", menu);
			// the day's attendance reward is paid into the money the menu shows
			Shows("m_lbDailyRewardPopupDesc");
			Do("send Main(Clone) OnDailyRewardPopupButton");
			Assert.Contains("labelPlayerCoin  \"3,500\"", Screen);
			Shows("Label_desc  \"Welcome to the local test server.\"", 15);
		}

		[Fact]
		public void TheSamePlayerStartsAgainStraightToTheMainMenu()
		{
			TapStart();
			Nickname("RACER", "Main(Clone)/labelPlayerName  \"RACER\"");
			Shows("m_lbDailyRewardPopupDesc");
			Do("send Main(Clone) OnDailyRewardPopupButton");
			StartGame();
			TapStart();
			Stopwatch clock = Stopwatch.StartNew();
			string screen;
			while (!(screen = Screen).Contains("labelPlayerName") && clock.Elapsed.TotalSeconds < 20)
			{
				Assert.DoesNotContain("Panel-PlayerInfo", screen);
				run("wait 0.05");
			}
			Assert.Contains("labelPlayerName  \"RACER\"", screen);
			Assert.Contains("labelPlayerLv  \"1\"", screen);
			Assert.Contains("labelPlayerCoin  \"3,500\"", screen);
		}
	}
}
