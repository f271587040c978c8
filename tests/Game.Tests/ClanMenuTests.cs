using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The clan jobs from the main menu: founding a clan and its home, joining one through a mailbox
	/// invitation, the clan mission and the clan match, by the level-5 players the server holds from
	/// before (gamedata.json's accounts: ACE, invited by RedLine and NightOwls, and BOSS) or a new player.
	/// </summary>
	[Collection("Engine")]
	public class ClanMenuTests : StartedGame
	{
		// a start signed in as an account of the server: straight to the main menu, the day's
		// attendance reward taken and the starter pack offer declined
		void AsAccount(string user, string name)
		{
			Environment.SetEnvironmentVariable("GAME_USER_ID", user);
			StartGame();
			TapStart();
			Shows("m_lbDailyRewardPopupDesc");
			Assert.Contains("labelPlayerName  \"" + name + "\"", Screen);
			Assert.Contains("labelPlayerLv  \"5\"", Screen);
			Do("send Main(Clone) OnDailyRewardPopupButton");
			Do("send Main(Clone) OnDailyRewardCloseButtonClicked");
			Shows("Label-Title  \"Purchase cancelled\"");
			ClosePopup();
		}

		// a tap on the main menu, again until it shows TEXT (the menu takes taps once it has loaded)
		void FromMenu(string method, string text)
		{
			for (int i = 0; i < 100 && !Screen.Contains(text); i++)
			{
				Run("send Main(Clone) " + method);
				Run("wait 0.2");
			}
			Shows(text, 1);
		}

		void OpenMailbox()
		{
			FromMenu("onMessageButtonClicked", "Message(Clone)/labelMsgCount");
		}

		// the create button, a popup's text, its OK
		void CreateRefused(string text)
		{
			Do("send goPanel/Create OnClick");
			Shows("Label-Desc  \"" + text + "\"");
			ClosePopup();
		}

		// ACE's invitation from NightOwls accepted in the open mailbox; the clan button opens its home,
		// and the day's clan reward over it
		void JoinNightOwls()
		{
			Do("send Message(Clone) SelectMessage 12");
			Shows("choosePopup/Label-Desc  \"NightOwls: an invitation to join this clan.\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			Shows("ClanInfo(Clone)/trPanel/labelMember  \"2/30\"");
			Do("send Join OnClick");
			Hides("ClanInfo(Clone)");
			Do("send Message(Clone) CloseMessageManager");
			FromMenu("OnClanClick", "Clanner(Clone)/trTop/labelClanName  \"NightOwls\"");
			TakeClanReward();
		}

		void TakeClanReward()
		{
			Shows("ClanDailyReward(Clone)/Panel/OK  (button)");
			Do("send ClanDailyReward(Clone)/Panel/OK OnClick");
			Hides("ClanDailyReward(Clone)");
		}

		[Fact]
		public void AClanIsFoundedForItsCoinsAndItsHomeShowsItsRankingRewardAndChat()
		{
			AsAccount("1006", "BOSS");
			FromMenu("OnClanClick", "labelDesc  \"Found a clan or join one through an invitation in your mailbox.\"");
			Do("send Panel-HelpPopup OnClose");
			Do("send trPanel/Create OnClick");
			Shows("goPanel/labelClanMakeCostCoin  \"5,000\"");
			Assert.Contains("goPanel/labelCoin  \"3,500\"", Screen);
			CreateRefused("Enter a clan name without spaces.");
			Do("input inputName Speed Kings");
			CreateRefused("Enter a clan name without spaces.");
			Do("input inputName SpeedKings");
			CreateRefused("A clan name has at most 9 characters.");
			Do("input inputName Speed");
			CreateRefused("A clan costs 5000 coins.");
			// the mailbox's welcome gift pays for it
			Do("send trPanelBack/Back OnClick");
			Shows("NonClanner(Clone)/trTop/Back");
			Do("send trTop/Back OnClick");
			OpenMailbox();
			Do("send Message(Clone) SelectMessage 1");
			Shows("singlePopup/Label-Title");
			ClosePopup();
			Do("send Message(Clone) CloseMessageManager");
			Shows("labelPlayerCoin  \"5,500\"");
			FromMenu("OnClanClick", "NonClanner(Clone)/trPanel/Create");
			Do("send trPanel/Create OnClick");
			Shows("goPanel/inputName");
			Do("input inputName Speed");
			Do("send goPanel/Create OnClick");
			Shows("Clanner(Clone)/trTop/labelClanName  \"SPEED\"");
			Assert.Contains("trTop/labelClanGrade  \"1\"", Screen);
			Assert.Contains("trTop/labelClanRank  \"4\"", Screen);
			Assert.Contains("gridRanking/0/Name  \"NightOwls\"", Screen);
			Assert.Contains("gridRanking/3/Name  \"SPEED\"", Screen);
			// the day's clan reward, then a message in the clan's chat
			TakeClanReward();
			Do("send timeLine/Open OnClick");
			Do("input trInput Hello clan!");
			Shows("/Bg/msg  \"Hello clan!\"");
			Assert.Contains("/Bg/nickname  \"BOSS\"", Screen);
		}

		[Fact]
		public void AnInvitationInTheMailboxIsRefusedOrAcceptedIntoItsClan()
		{
			AsAccount("1005", "ACE");
			OpenMailbox();
			Shows("labelMsgCount  \"5\"");
			Do("send Message(Clone) SelectMessage 11");
			Shows("choosePopup/Label-Desc  \"RedLine: an invitation to join this clan.\"");
			Do("send Panel-Popup ClickChooseLeftBtn");
			Shows("labelMsgCount  \"4\"");
			JoinNightOwls();
			Assert.Contains("trTop/labelClanRank  \"1\"", Screen);
		}

		[Fact]
		public void AClanMissionsRaceClearsItAndItsDetailGivesItsBadges()
		{
			ToMainMenu();
			FromMenu("onCooperationButtonClicked", "Item(Clone)/Label-Name  \"Aiko\"");
			Do("send Panel-HelpPopup OnClose");
			Shows("pushOption/togglePush  (x)");
			Do("send togglePush OnClick");
			Shows("pushOption/togglePush  ( )");
			Do("send Item(Clone) SelectItem");
			Shows("panelDetail/Label-GoalTime  \"01:10.000\"");
			Assert.Contains("panelDetail/Label-TrackName  \"Harbour Loop in the rain\"", Screen);
			Do("send detailResultObject1/Button OnClick");
			Shows("DualGarage(Clone)/labelCarInfo0  \"Runabout\"");
			Do("send DualGarage(Clone) StartRace");
			Shows("HUD_UI/ui_object_LapCounter  \"1/2\"");
			// both laps in time clear it: a hundred coins, the goal and the time; back to the mission's
			// detail, whose reward is its badges
			FastForward(3);
			DriveUntil("ClanMission(Clone)/m_lbGainCoinValue  \"100\"");
			Assert.Contains("m_lbConditionRaceTime  \"01:10.000\"", Screen);
			FastForward(1);
			Do("send ClanMission(Clone)/OK OnClick");
			Shows("detailResultObject2/Label-Btn  \"Get reward\"");
			Do("send detailResultObject2/Button OnClick");
			Shows("panelRewardPopup/Label-Desc  \"Level 1 mission cleared first: 5 badges.\"");
			Do("send panelRewardPopup/OK OnClick");
			Shows("labelClanBadge  \"5\"");
			Assert.Contains("detailResultObject2/Label-Btn  \"Reward taken\"", Screen);
		}

		[Fact]
		public void TheClanMatchShowsBothClansAndTheEntriesWhoseRacesEndInTheirResults()
		{
			AsAccount("1005", "ACE");
			OpenMailbox();
			JoinNightOwls();
			Do("send trPanel/ClanRace OnClick");
			Shows("trPanel/labelEnemyClan  \"RedLine\"");
			Assert.Contains("gridAttack/1/Track  \"Harbour Loop in the rain, reverse\"", Screen);
			Assert.Contains("gridAttack/1/Name  \"Elif\"", Screen);
			Assert.Contains("gridDefence/1/Name  \"Greta\"", Screen);
			Do("send trPanel/Detail OnClick");
			Shows("UIGrid/2/Left/Name  \"ACE\"");
			Do("send trTab/EnemyClan OnClick");
			Shows("UIGrid/2/Left/Name  \"Greta\"");
			Do("send trPanelBack/Back OnClick");
			Shows("ClanRace(Clone)/trPanel/Result");
			Do("send trPanel/Result OnClick");
			Shows("EnemyClanInfo/Name  \"RedLine\"");
			Do("send ClanResult(Clone)/trPanel/Close OnClick");
			Hides("ClanResult(Clone)");
			// an attack race against no ghost yet is won: the clan match's win coins, the record's rank;
			// back to the clan match, the clan's match points
			Do("send gridAttack/1/Button OnClick");
			Shows("DualGarage(Clone)/labelCarInfo0  \"Runabout\"");
			Do("send DualGarage(Clone) StartRace");
			Shows("HUD_UI/ui_object_LapCounter  \"1/2\"");
			FastForward(3);
			DriveUntil("ClanAttack(Clone)/m_lbGainCoinValue  \"300\"");
			Assert.Contains("ClanAttack(Clone)/m_lbRank  \"1\"", Screen);
			FastForward(1);
			Do("send ClanAttack(Clone)/OK OnClick");
			Shows("trPanel/labelMyPoint  \"10\"");
			Assert.Contains("trPanel/labelResult  \"Winning\"", Screen);
			// a record race: the clan's first time on the course, back to the record races with it
			Do("send ClanRace(Clone)/Back OnClick");
			Shows("Clanner(Clone)/trPanel/PracticeRace");
			Do("send trPanel/PracticeRace OnClick");
			Shows("gridRecord/0/Time  \"-\"");
			Do("send gridRecord/0/Button OnClick");
			Shows("DualGarage(Clone)/labelCarInfo0  \"Runabout\"");
			Do("send DualGarage(Clone) StartRace");
			Shows("HUD_UI/ui_object_LapCounter  \"1/2\"");
			FastForward(3);
			DriveUntil("ClanRecord(Clone)/m_lbGainCoinValue  \"50\"");
			string time = Regex.Match(Screen, "ClanRecord\\(Clone\\)/m_lbCurrentRaceTime  (\"[^\"]+\")").Groups[1].Value;
			FastForward(1);
			Do("send ClanRecord(Clone)/OK OnClick");
			Shows("gridRecord/0/Time  " + time);
			Assert.Contains("gridRecord/0/Name  \"ACE\"", Screen);
		}
	}
}
