using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The main menu's other menus (invites, mailbox, options, account, another player's profile) as a
	/// new player reaches them from the start, read from the screen.
	/// </summary>
	[Collection("Engine")]
	public class MenuTests : StartedGame
	{
		void OpenOptions()
		{
			Do("send Main(Clone) onOptionButtonClicked");
			// The sound toggle showing marks the options as open.
			Shows("GameOptions/toggleSound");
		}

		[Fact]
		public void TheInviteScreenShowsTheRewardsAndATextMessageReachesTheChosenContact()
		{
			ToMainMenu();
			Do("send Main(Clone) OnFriendButtonClicked");
			Shows("panelFriend/labelRewardPerInvite  \"500\"");
			Assert.Contains("panelFriend/labelSuccessInviteCount  \"0\"", Screen);
			Assert.Contains("RewardItem2/CountBG/Label-UserCount  \"3\"", Screen);
			Assert.Contains("RewardItem2/RewardBG/Label-Count  \"30\"", Screen);
			// The contact list is read from this variable; it is cleared in finally so that later
			// tests start without it.
			Environment.SetEnvironmentVariable("GAME_CONTACTS", "Sam=5550100");
			try
			{
				Do("send Friend(Clone) OpenChannel");
				Do("send SMSInvite OnClick");
				Shows("objContentList0/Label-Name  \"Sam\"");
				Do("send objContentList0 OnClick");
				Shows("Label-Title  \"Invite sent\"");
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_CONTACTS", null);
			}
		}

		[Fact]
		public void ReadingAMessageGivesItsGiftAndReadAllTheRestOfTheGifts()
		{
			ToMainMenu();
			Do("send Main(Clone) onMessageButtonClicked");
			Shows("Item(Clone)/Label-Title  \"Welcome gift\"");
			Do("send Item(Clone) SelectMessage");
			// The gift adds 2,000 coins and 300 gems, which shows as 5,500 coins and 500 gems once
			// the mailbox closes.
			Shows("Label-Desc  \"Welcome gift\\nCoins: 2000\\nGems: 300\"");
			ClosePopup();
			Hides("Welcome gift");
			Do("send Message(Clone) MessageReadAll");
			Shows("Label-Desc  \"All gifts received.\"");
			ClosePopup();
			Hides("Starter parts");
			Assert.Contains("Item(Clone)/Label-Title  \"Notice\"", Screen);
			Do("send Message(Clone) CloseMessageManager");
			Shows("labelPlayerCoin  \"5,500\"");
			Assert.Contains("labelPlayerGem  \"500\"", Screen);
		}

		[Fact]
		public void TheOptionsAreKeptForTheNextStart()
		{
			ToMainMenu();
			OpenOptions();
			Shows("trSound/bgmSlider  {1.00}");
			Run("wait 0.5");	// the sound tab listens to its sliders a moment after it opens
			Do("input bgmSlider 0.3");
			Do("send trToggleSoundMute OnClick");
			Do("send toggleControl OnClick");
			Shows("trControls/toggleTop  (x)");
			Run("wait 0.3");	// its toggles take taps from their first frame on
			Do("send trControlNext OnClick");
			Do("send toggleBehind OnClick");
			Do("input sensitivitySlider 0.8");
			Do("send toggleMPH OnClick");
			Do("send GameOptions OnClose");
			Hides("GameOptions");
			// On each start here a "Purchase cancelled" popup shows and is closed before the menu
			// is used.
			StartGame();
			TapStart();
			Shows("Label-Title  \"Purchase cancelled\"");
			ClosePopup();
			OpenOptions();
			Shows("trSound/bgmSlider  {0.30}");
			Assert.Contains("trSound/trToggleSoundMute  (x)", Screen);
			// Control values can be read only with the controls tab open.
			Do("send toggleControl OnClick");
			Shows("trControls/toggleBehind  (x)");
			Assert.Contains("trControls/toggleMPH  (x)", Screen);
			Assert.Contains("trControls/sensitivitySlider  {0.80}", Screen);
		}

		[Fact]
		public void TheControlsTabShowsTheWheelsSensitivityInTheBehindView()
		{
			ToMainMenu();
			OpenOptions();
			Do("send toggleControl OnClick");
			Shows("trControls/toggleTop  (x)");
			Run("wait 0.3");
			Do("send toggleBehind OnClick");
			Do("input sensitivitySlider 0.8");
			Do("send GameOptions OnClose");
			Hides("GameOptions");
			OpenOptions();
			// Moving to the sound tab and back shows the controls again from what was kept.
			Do("send toggleSound OnClick");
			Do("send toggleControl OnClick");
			Shows("trControls/toggleBehind  (x)");
			Assert.Contains("trControls/sensitivitySlider  {0.80}", Screen);
		}

		[Fact]
		public void ANewNicknameIsCheckedAndBoughtWithGems()
		{
			ToMainMenu();
			OpenOptions();
			Do("send toggleCommon OnClick");
			Shows("trCommon/labelNickname  \"RACER\"");
			Do("send btnNickName OnClick");
			Shows("panelNickName/labelNickNameCost  \"100\"");
			Do("input inputNickName NEW NAME");
			Do("send GameOptions ChangeNickName");
			// The name is refused for its space before any other check.
			Shows("labelNickNameWarning  \"A nickname cannot contain spaces.\"");
			Do("input inputNickName racer");
			Do("send GameOptions ChangeNickName");
			// "racer" is refused even though the player's own name is RACER in capitals.
			Shows("labelNickNameWarning  \"This nickname cannot be used.\"");
			Do("input inputNickName speedy");
			Do("send GameOptions ChangeNickName");
			Shows("Label-Desc  \"Your nickname has been changed.\"");
			Assert.Contains("trCommon/labelNickname  \"SPEEDY\"", Screen);
			Assert.Contains("Main(Clone)/labelPlayerName  \"SPEEDY\"", Screen);
			// The nickname cost 100 gems: 200 - 100 = 100.
			Assert.Contains("labelPlayerGem  \"100\"", Screen);
		}

		[Fact]
		public void LoggingOutLeadsToTheTitleAndUnregisteringMakesANewPlayer()
		{
			ToMainMenu();
			Do("send Main(Clone) OnGoogleLogOutButtonClicked");
			Shows("choosePopup/Label-Desc  \"Log out of this account?\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			TapStart();
			Shows("Main(Clone)/labelPlayerName  \"RACER\"");
			Shows("Label-Title  \"Purchase cancelled\"");
			ClosePopup();
			OpenOptions();
			Do("send GameOptions Unregister");
			Shows("choosePopup/Label-Title  \"Delete account\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			TapStart();
			// After the account is deleted, the start leads to a new player's nickname panel.
			Shows("labelNickNameWarning  \"Choose a nickname of 2 to 9 letters or digits.\"");
		}

		[Fact]
		public void ARankingRowShowsThatPlayersProfile()
		{
			ToMainMenu();
			Do("send Main(Clone) onLeagueGoButtonClicked");
			Shows("goLeagueRankList/1/Name  \"Aiko\"");
			Do("send goLeagueRankList/1 OnUserClicked");
			Shows("m_goBaseInfo/Label_nick  \"Aiko\"");
			Assert.Contains("m_goLeagueInfo/Label_class_name  \"Rookie class\"", Screen);
			Assert.Contains("m_txDriverIcon/Sprite_crew_frame/Label_crew_nick  \"Kai\"", Screen);
		}

		[Fact]
		public void TheFirstMailReadUnlocksItsGoogleAchievementOnce()
		{
			ToMainMenu();
			Do("send Main(Clone) onMessageButtonClicked");
			Shows("Item(Clone)/Label-Title  \"Welcome gift\"");
			Do("send Item(Clone) SelectMessage");
			Shows("Label-Desc  \"Welcome gift");
			ClosePopup();
			Do("send Message(Clone) MessageReadAll");
			Shows("Label-Desc  \"All gifts received.\"");
			Do("send Panel-Popup ClosePopupBtn");
			Hides("Starter parts");
			// what the Google Play helper keeps unlocked
			IEnumerable<string> unlocked = (IEnumerable<string>)InGame("GooglePlayServiceHelper").GetField("unlocked", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			// Reading a message and then reading all leave the one ID once.
			Assert.Equal(new[] { "ACHIEVEMENT_ID_30012" }, unlocked);
		}

		[Fact]
		public void TheMenuTakesTapsAgainAfterTheArticlePage()
		{
			ToMainMenu();
			Do("send Main(Clone) ShowArticlePage");
			Run("wait 0.5");
			// Opening the options proves that the menu takes taps again.
			OpenOptions();
		}

		[Fact]
		public void ClearingTheAssetCacheDownloadsTheBundlesAgain()
		{
			ToMainMenu();
			Do("send Main(Clone) OnGoogleLogOutButtonClicked");
			Do("send Panel-Popup ClickChooseRightBtn");
			Shows("Btn-Start  (button)");
			Do("send Dialog OnClearAsset");
			Run("wait 0.5");	// the title loads again (its start button shows once the hub has signed in)
			TapStart();
			// The download running to 100% shows that the bundles are fetched again.
			Shows("DownloadProgress/label  \"100%\"");
			Shows("Main(Clone)/labelPlayerName  \"RACER\"");
		}
	}
}
