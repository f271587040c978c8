using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LocalServer;
using tellalix.protocol;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The main menu's gacha, coin shop, car collection, gem shop and packs, the limited offer of a race's
	/// result, and the menu's coupon code and daily quest, as a new player reaches them from the start.
	/// </summary>
	[Collection("Engine")]
	public class ShopTests : StartedGame
	{
		void OpenGacha()
		{
			ToMainMenu();
			Do("send Main(Clone) onPartsButtonClicked");
			Shows("gachaObject1/Button-Sequence/Label  \"Draw x5\"");
		}

		// taps PATH until the screen shows TEXT (a tap lands only once the animation it skips is running)
		void TapUntil(string path, string text)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!Screen.Contains(text) && clock.Elapsed.TotalSeconds < 20)
			{
				Do("send " + path + " OnClick");
				Run("wait 0.2");
			}
			Shows(text, 0);
		}

		// a static method of the game or the engine, called as the game's code calls it
		object Call(string type, string method, params object[] args)
		{
			return InGame(type).GetMethods().First(m => m.Name == method && !m.IsGenericMethod && m.GetParameters().Length == args.Length).Invoke(null, args);
		}

		void Paid()
		{
			InGame("CylarixHubIABHelper").GetField("TestPurchasePaid").SetValue(null, true);
		}

		[Fact]
		public void ACloverDrawRevealsANewCardThatIsMadeIntoACarOfTheCollection()
		{
			OpenGacha();
			Do("send Gacha(Clone) StartGachaWithClover");
			Shows("labelCloverCount  \"9\"");
			TapUntil("panelGachaEffect", "UI_GACHA_BTN_NEW/Btn-MakeCar  (button)");
			// a clover draw gives a card of the coupon gacha's top grade, none of whose cars the player has
			string name = Regex.Match(Screen, "UI_GACHA_CARDINFO/Label-CardName  \"(Coupe GT|Trail Cruiser)\"").Groups[1].Value;
			Assert.NotEmpty(name);
			Assert.Contains("labelGachaPoint  \"4\"", Screen);
			Do("send Btn-MakeCar OnClick");
			TapUntil("panelGachaEffect", "UI_GACHA_BTN_EXIST/btnAgain  (button)");
			Do("send Gacha(Clone) OpenCarCollection");
			Shows("/UI-CarInfo/Label-CarName  \"" + name + "\"");
			string item = Regex.Match(Screen, @"(CarItem\d+)/UI-CarInfo/Label-CarName  """ + name + "\"").Groups[1].Value;
			Assert.Contains(item + "/UI-CarInfo/UI-Existed/Label-Level  \"1\"", Screen);
			Shows(item + "/Toggle  (x)");
		}

		[Fact]
		public void ACardOfTheCoinShopCostsItsCoinsAndOnlyAsOftenAsTheLevelAllows()
		{
			OpenGacha();
			Do("send Gacha(Clone) OpenCoinShop");
			Shows("CardItem0/UI-CarInfo/Label-Price  \"500\"");
			Run("wait 0.5");
			Assert.Contains("CardItem2/UI-CarInfo/Label-Lock  \"Lv.3\"", Screen);
			Assert.Contains("labelCoinShopGold  \"3,500\"", Screen);
			Do("send CardItem0 SelectCardItem");
			Do("send btnCoinShop0 OnClick");
			Shows("UI_GACHA_CARDINFO/Label-CardName  \"City Sprinter\"");
			Do("send coinResultBtn0 OnClick");
			TapUntil("panelGachaEffect", "coinResultBtn1  (button)");
			Do("send coinResultBtn1 OnClick");
			Shows("labelCoinShopGold  \"3,000\"");
		}

		[Fact]
		public void TheCollectionListsEachBrandsCarsAndSortsThemByGrade()
		{
			ToMainMenu();
			Do("send Main(Clone) ShowCollection");
			// the player's car (owned, its level) among its brand's cars
			Shows("CarItem0/UI-CarInfo/Label-CarName  \"Runabout\"");
			Assert.Contains("CarItem0/UI-CarInfo/UI-Existed/Label-Level  \"1\"", Screen);
			Assert.Contains("CarItem1/UI-CarInfo/Label-CarName  \"City Sprinter\"", Screen);
			Assert.DoesNotContain("CarItem1/UI-CarInfo/UI-Existed", Screen);
			Run("wait 0.5");
			Do("send toggleBrand2 OnClick");
			Shows("CarItem0/UI-CarInfo/Label-CarName  \"Rally Hatch\"");
			Hides("City Sprinter");
			Run("wait 0.5");
			Do("send CarCollection(Clone) OpenSortingMenu");
			Shows("CarSorting/Toggle-Grade3  (x)");
			Do("send Toggle-Grade3 OnClick");
			Do("send CarCollection(Clone) SaveCarSorting");
			Hides("Rally Hatch");
			Assert.Contains("toggleBrand2  (x)", Screen);
		}

		[Fact]
		public void GemsAndPacksComeOnlyWithAPaidStorePurchase()
		{
			ToMainMenu();
			Do("send Main(Clone) OpenGemShop");
			Shows("gridItem/1/Label-Name  \"Gem x100\"");
			Do("send gridItem/1 SelectShopItem");
			Shows("Label-Title  \"Purchase cancelled\"");
			ClosePopup();
			Paid();
			Do("send gridItem/1 SelectShopItem");
			Shows("Label-Title  \"Purchase complete\"");
			ClosePopup();
			Do("send Panel-Shop CloseShop");
			Shows("labelPlayerGem  \"300\"");
			// the starter pack ends its offer, the monthly pack that follows counts its days
			Do("send Main(Clone) BuyStarterPack");
			Shows("Label-Title  \"Purchase complete\"");
			ClosePopup();
			Shows("labelPlayerGem  \"1,500\"");
			Hides("packItemObject0");
			Do("send Main(Clone) BuyMonthlyPack");
			Shows("packItemObject2/Label-Day  \"30\"");
			Assert.Contains("labelPlayerGem  \"4,500\"", Screen);
			Do("send Main(Clone) GetMonthlyPack");
			Shows("goMonthlyPackInfo/labelMonthlyPackDay  \"30 days left\"");
		}

		[Fact]
		public void TheLimitedOfferOfALostRaceGivesItsGemsOnlyWhenPaid()
		{
			ToMainMenu();
			// the result screen as a race's end loads it, and the offer of a lost race as the server makes it
			// (races don't yet run to their end from the start)
			Assert.NotNull(Call("UnityEngine.Object", "Instantiate", Call("UnityEngine.Resources", "Load", "Race/RaceResult")));
			Run("wait 0.2");
			object popup = Call("UnityEngine.GameObject", "Find", "RaceResult(Clone)/UI Root/Camera/Panel-LimitSellerPopup");
			dynamic shop = popup.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(popup, new object[] { InGame("LimitShopUIManager") });
			game_limited_item_info offer = ProtocolJson.Fill(new game_limited_item_info(), new GameData(AppContext.BaseDirectory).Root["limited_item"]);
			dynamic info = InGame("tellalix.protocol.game_limited_item_info").GetConstructor(Type.EmptyTypes).Invoke(null);
			MemoryStream bytes = new MemoryStream();
			offer.Serialize(bytes);
			bytes.Position = 0;
			info.Deserialize(bytes);
			shop.OpenLimiteShop(info, info.GetItemInfo());
			Shows("uiDefault/labelItem1Count  \"X 600\"");
			Assert.Contains("uiDefault/labelItemCost  \"3,300\"", Screen);
			Do("send buyBtn OnClick");
			Shows("Label-Title  \"Purchase cancelled\"");
			ClosePopup();
			Assert.DoesNotContain("labelItem1Count", Screen);
			shop.OpenLimiteShop(info, info.GetItemInfo());
			Paid();
			Do("send buyBtn OnClick");
			Shows("Label-Desc  \"You got 600 gems (x1).\"");
		}

		[Fact]
		public void ACouponCodeGivesItsGiftOnceAndTheDailyQuestShowsItsProgress()
		{
			ToMainMenu();
			Do("send Main(Clone) OnEventCodeButtonClicked");
			Shows("m_lbEventDesc  \"Enter your coupon code.\"");
			foreach (string part in new[] { "1 RACE", "2 2026", "3 GIFT", "4 0002" }) Do("input m_ipCodeInput_" + part);
			Do("send Main(Clone) OnEventCodeOkButtonClicked");
			Shows("m_lbEventDesc  \"This code does not exist.\"");
			Do("input m_ipCodeInput_4 0001");
			Do("send Main(Clone) OnEventCodeOkButtonClicked");
			Shows("Label-Desc  \"Your coupon gift is in your mailbox.\"");
			Assert.DoesNotContain("m_plEventCodePopup", Screen);
			ClosePopup();
			// the gift is paid when its message is read, and the menu shows the money
			Assert.Contains("labelPlayerCoin  \"3,500\"", Screen);
			Do("send Main(Clone) onMessageButtonClicked");
			Shows("Item(Clone)#4/Label-Desc  \"RACE-2026-GIFT-0001\"");
			Do("send Item(Clone)#4 SelectMessage");
			Shows("Label-Desc  \"Coupon gift\\nCoins: 1000\\nCoupons: 3\"");
			ClosePopup();
			Do("send Message(Clone) CloseMessageManager");
			Shows("labelPlayerCoin  \"4,500\"");
			Until("send Main(Clone) OnEventCodeButtonClicked", "m_lbEventDesc  \"Enter your coupon code.\"");
			foreach (string part in new[] { "1 RACE", "2 2026", "3 GIFT", "4 0001" }) Do("input m_ipCodeInput_" + part);
			Do("send Main(Clone) OnEventCodeOkButtonClicked");
			Shows("m_lbEventDesc  \"You have already used this code.\"");
			Do("send Main(Clone) OnEventCloseButtonClicked");
			Do("send Main(Clone) OnDailyQuestButtonClicked");
			Shows("m_plDailyQuest/m_lbQuestInfo  \"Finish 3 mission races (0/3)\"");
			Assert.Contains("m_lbQuestReward  \"Reward: coins x300\"", Screen);
		}
	}
}
