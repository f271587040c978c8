using System.Diagnostics;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The first jobs of a new user, from the start's own scenes on the frame loop against the game server
	/// stand-in, read from the screen as the start prints it.
	/// </summary>
	[Collection("Engine")]
	public class StartTests : StartedGame
	{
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
				Run("wait 0.05");
			}
			Assert.Contains("labelPlayerName  \"RACER\"", screen);
			Assert.Contains("labelPlayerLv  \"1\"", screen);
			Assert.Contains("labelPlayerCoin  \"3,500\"", screen);
		}
	}
}
