using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The garage jobs of a new player (car 1111; cards: exp 5998 x3, 1111, 1121 x2, 2121 x2, unique 2122;
	/// 3,500 coins after the day's reward), from the main menu's garage button, read from the screen.
	/// </summary>
	[Collection("Engine")]
	public class GarageTests : StartedGame
	{
		/// <summary>
		/// Every garage command goes to the garage object, and the trailing space separates the
		/// method name that is appended.
		/// </summary>
		const string Garage = "send DualGarage(Clone) ";

		// the main menu's garage button
		void OpenGarage()
		{
			ToMainMenu();
			Do("send Main(Clone) onGarageButtonClicked");
			Shows("labelCarInfo0  \"Runabout\"");
		}

		// the card list, a car's card of it (by its place) chosen: the car's name shows
		void ChooseCard(int place, string car)
		{
			Do(Garage + "InitCardList");
			// The chosen card is known to have taken only when the car's name shows in the info
			// label.
			Until("send CardItem" + place + " SelectCardItem", "labelCarInfo0  \"" + car + "\"");
		}

		// the card 2121 made into its car, which the garage's list then shows first
		void MakeCar()
		{
			// Place 3 is the 2121 card, whose car is the Coupe GT.
			ChooseCard(3, "Coupe GT");
			Do(Garage + "BuildCard");
			Shows("choosePopup/Label-Title  \"Make a car\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			Shows("panelEffect/uiEffectObj1/Label-Lvl  \"1\"");
			Until(Garage + "SkipAnimation", "uiEffectObj3/Label-CardName  \"Coupe GT\"");
			Do(Garage + "CloseEffectView");
			// One of the two 2121 cards is left, so making the car spent one.
			Shows("CardItems(Clone)/CardItem3/Label-Count  \"1\"");
			Do(Garage + "CloseCardList");
			// There are two cars now: the new car takes place 0 and the Runabout moves to place 1.
			Shows("CarItems(Clone)/CarItem1/UI-CarInfo/Grade  [popup_c0]");
			Until("send CarItem0 SelectCardItem", "labelCarInfo0  \"Coupe GT\"");
		}

		[Fact]
		public void TheGarageListsThePlayersCarWithItsDetails()
		{
			OpenGarage();
			string screen = Screen;
			Assert.Contains("CarItem0/UI-CarInfo/Crown  [Crown]", screen);
			Assert.Contains("CarItem0/UI-CarInfo/Label-Level  \"1\"", screen);
			Assert.Contains("CarItem0/UI-CarInfo/Grade  [popup_c0]", screen);
			Assert.Contains("labelCarInfo1  \"On- and off-road, rain\"", screen);
			Assert.Contains("labelCarInfo2  \"3\"", screen);
			Assert.Contains("labelCarInfo3  \"200\"", screen);
			Assert.Contains("labelCarInfo5  \"x1\"", screen);
			Assert.Contains("btnTitleCar  (x)", screen);
			// 3,500 coins is the balance the other tests count from.
			Assert.Contains("panelGarage/labelPlayerCoin  \"3,500\"", screen);
		}

		[Fact]
		public void TheTitleCarCannotBreakNorAGradeOneCarGoOverItsLimit()
		{
			OpenGarage();
			Do(Garage + "BreakCar");
			// The title car is refused first, and its popup is closed before the over-limit is
			// tried.
			Shows("singlePopup/Label-Desc  \"The title car cannot be broken.\"");
			Do("send Panel-Popup ClickSingleBtn");
			Until(Garage + "OverLimitCar", "singlePopup/Label-Desc  \"Grade 1 cars have no over-limit.\"");
			Assert.Contains("CarItem0/UI-CarInfo/Crown  [Crown]", Screen);
		}

		[Fact]
		public void TuningSpendsCardsAndCoinsAndRaisesTheCarsLevel()
		{
			OpenGarage();
			Do(Garage + "TuningCar");
			Shows("panelTuning/labelExp  \"0 / 100\"");
			Do(Garage + "OpenTuningCardList");
			Until("send CardItem0 SelectCardItem", "labelDetailExp  \"+100\"");
			Do("send CardItem0 SelectCardItem");
			Shows("labelDetailExp  \"+200\"");
			Do(Garage + "CloseTuningDetail");
			// Two exp cards give 200 exp and cost 200 coins: 3,500 - 200 = 3,300 coins, and level
			// 1 becomes level 2 because 100 exp were needed.
			Shows("panelTuning/labelTuningCost  \"200\"");
			Do(Garage + "StartTuning");
			Shows("panelTuning/labelTuningCarLvl  \"2\"");
			Assert.Contains("panelTuning/labelTuningPlayerCoin  \"3,300\"", Screen);
		}

		[Fact]
		public void TwoPartsCompoundIntoANewOne()
		{
			OpenGarage();
			ChooseCard(2, "City Sprinter");
			Do(Garage + "OpenCompoundCard");
			Shows("compoundObj0/UI-CardInfo/Label-Name  \"City Sprinter\"");
			Do(Garage + "SelectCompoundCardList1");
			Until("send CardItem1 SelectCardItem", "percentObj/Label-1  \"Grade 2 [FFCE00]10%[-]\"");
			Do(Garage + "SelectCompoundCardComplete");
			// 3,500 - 2,000 = 1,500, which the card list shows after the compound.
			Shows("compoundViewObj0/Label-Cost  \"2,000\"");
			Do(Garage + "StartCompound");
			// the show (which ends in an animation the stand-in cannot play when the grade went up)
			Shows("panelCompoundResult/Base-CardItem/Grade");
			// The result show runs out before it is closed.
			Do("wait 5");
			Do(Garage + "CloseCompoundEffect");
			Shows("UI-CardInfo/NewIcon  [NewIcon]");
			Assert.Contains("labelCardListPlayerCoin  \"1,500\"", Screen);
		}

		[Fact]
		public void ACarBreaksIntoExpCards()
		{
			OpenGarage();
			MakeCar();
			Do(Garage + "BreakCar");
			Shows("choosePopup/Label-Title  \"Break a car\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			// four 100-exp cards and one 1,000-exp card
			Shows("tableBreakResult/resultItem(Clone)#2/BG1/Label  \"1000\"");
			Assert.Contains("tableBreakResult/resultItem(Clone)#2/Label-Count  \"1\"", Screen);
			Assert.Contains("tableBreakResult/resultItem(Clone)/Label-Count  \"4\"", Screen);
			Do(Garage + "CloseBreakResult");
			// After the break only one car is left, so there is no place 1.
			Assert.DoesNotContain("CarItem1/UI-CarInfo/Grade", Screen);
		}

		[Fact]
		public void APartMakesItsCarWhichBecomesTheTitleCar()
		{
			OpenGarage();
			MakeCar();
			Assert.Contains("btnTitleCar  ( )", Screen);
			Do("send btnTitleCar OnClick");
			Shows("CarItem0/UI-CarInfo/Crown  [Crown]");
			Assert.Contains("btnTitleCar  (x)", Screen);
			Assert.DoesNotContain("CarItem1/UI-CarInfo/Crown", Screen);
		}

		[Fact]
		public void OverLimitRaisesTheCarsLevelCapForACardAndCoins()
		{
			OpenGarage();
			// Selling this card for 3,000 raises the coins to 6,500, so the over-limit can be
			// paid; 2,500 coins are left at the end.
			ChooseCard(4, "Coupe GT");
			Do(Garage + "SellCard");
			Shows("panelSellPopup/labelSellPrice  \"3,000\"");
			Do(Garage + "StartSellCard");
			Shows("labelCardListPlayerCoin  \"6,500\"");
			Do(Garage + "CloseCardList");
			Shows("labelCarInfo0  \"Runabout\"");
			MakeCar();
			Do(Garage + "OverLimitCar");
			Shows("choosePopup/Label-Title  \"Over-limit\"");
			Do("send Panel-Popup ClickChooseRightBtn");
			Shows("panelEffect/uniqueIconEffect1");
			Do(Garage + "CloseEffectView");
			Shows("labelCarInfo2  \"4\"");
			Assert.Contains("panelGarage/labelPlayerCoin  \"2,500\"", Screen);
		}

		[Fact]
		public void SellingPartsPaysTheirPriceForTheCountTyped()
		{
			OpenGarage();
			ChooseCard(2, "City Sprinter");
			Shows("labelSellCardCost  \"500\"");
			Do(Garage + "SellCard");
			Shows("panelSellPopup/labelSellPrice  \"500\"");
			// a count above the parts held is the count held (two)
			Do("input inputObj 5");
			Shows("inputObj/labelSellCount  \"2\"");
			Assert.Contains("panelSellPopup/labelSellPrice  \"1,000\"", Screen);
			Do(Garage + "StartSellCard");
			Shows("labelCardListPlayerCoin  \"4,500\"");
		}

		[Fact]
		public void RefuellingFillsTheCarFromTheTankAndCoins()
		{
			OpenGarage();
			Do(Garage + "ChargeGasoline");
			// 20 fuel costs 10 coins: 3,500 - 10 = 3,490.
			Shows("panelGasoline/labelCurGasolineValue  \"80/100\"");
			Assert.Contains("panelGasoline/labelSpendCoin  \"10\"", Screen);
			Do(Garage + "StartChargeGasoline");
			Shows("panelGarage/labelPlayerCoin  \"3,490\"");
			// The second refuel fills the car to 100 from the tank, whose gauge then reads 0.
			Until(Garage + "ChargeGasoline", "panelGasoline/labelCurGasolineValue  \"100/100\"");
			Assert.Contains("panelGasoline/spriteTangGage1/Label  \"0\"", Screen);
		}

		[Fact]
		public void RaceItemsGoWithTheRaceAndAGemBuysOneMoreSlot()
		{
			// the garage where the player chooses the car for the amateur league's first track
			ToMainMenu();
			Do("send Main(Clone) onLeagueGoButtonClicked");
			Shows("goTrackList/Track1/TrackName");
			Until("send Track1 OnClick", "Track1/Background  [lgue_main_tab_on]");
			Until("send GO OnClick", "panelRaceCar/labelPlayerCoinRace  \"3,500\"");
			Until(Garage + "OpenItemShop", "tableItemList/raceItem4(Clone)  [raceItem4]");
			Assert.Contains("raceItem1(Clone)/Label-Count  \"x1\"", Screen);
			// The third slot starts locked.
			Assert.Contains("panelBuyItem/lockedObj2  [lockedObj2]", Screen);
			// two slots: an item held and one bought (150 coins); a third has no slot
			Until("send raceItem2(Clone) SelectItem", "tableSelectItemList/selectRaceItem2(Clone)");
			Do("send raceItem1(Clone) SelectItem");
			Shows("tableSelectItemList/selectRaceItem1(Clone)");
			Do("send raceItem3(Clone) SelectItem");
			Shows("raceItem3(Clone)/Toggle  ( )");
			Assert.DoesNotContain("selectRaceItem3(Clone)", Screen);
			// Only the bought item costs coins, 150; the third item added later brings the cost to
			// 350.
			Assert.Contains("labelPlayerItemCoin  \"150\"", Screen);
			// a third slot for 10 gems
			Do(Garage + "EffectLock3");
			Shows("singlePopup/Label-Desc  \"One more race item slot? You have 200 gems.\"");
			Do("send Panel-Popup ClickSingleBtn");
			Hides("lockedObj2");
			Do("send raceItem3(Clone) SelectItem");
			Shows("tableSelectItemList/selectRaceItem3(Clone)");
			Assert.Contains("labelPlayerItemCoin  \"350\"", Screen);
			Do(Garage + "EffectLock4");
			// The slot cost 10 gems, so 200 gems became 190.
			Shows("singlePopup/Label-Desc  \"One more race item slot? You have 190 gems.\"");
		}
	}
}
