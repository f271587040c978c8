// Stand-in for the game server's lobby server (see GameServer.cs): the garage. Cars and cards
// follow the game's numbering (grade the thousands digit, brand the hundreds; a car card ends in
// 1, its unique card in 2, an exp card in 8, a joker in 9) and the const table's car, card and
// car level tables; costs and gains are the ones the garage screens show (without crew bonuses).
using System;
using System.Collections.Generic;
using System.Linq;
using SpringCat.NET.Wave;
using tellalix.protocol;
using tellalix.util;
using Common;

namespace LocalServer
{
	public partial class GameServer
	{
		gc_ls_game_const_table_ans tables;

		void AddGarageHandlers()
		{
			OnPlayer<gc_ls_player_ping_test_req>((s, p, r) => Ok(new gc_ls_player_ping_test_ans()));
			OnPlayer<gc_ls_player_title_car_set_req>(TitleCar);
			OnPlayer<gc_ls_player_rent_car_table_req>(RentCars);
			OnPlayer<gc_ls_player_car_tune_req>(Tune);
			OnPlayer<gc_ls_player_card_compound_req>(Compound);
			OnPlayer<gc_ls_player_car_split_req>(Split);
			OnPlayer<gc_ls_player_car_make_req>(MakeCar);
			OnPlayer<gc_ls_player_car_limit_req>(OverLimit);
			OnPlayer<gc_ls_player_card_sell_req>(SellCards);
			OnPlayer<gc_ls_player_car_gasoline_charge_req>(ChargeGasoline);
			OnPlayer<gc_ls_player_car_collection_req>(Collection);
			OnPlayer<gc_ls_player_ext_tutorial_set_req>(TuningTutorial);
			OnPlayer<gc_ls_player_tutorial_skip_req>(SkipTutorial);
		}

		gc_ls_game_const_table_ans Tables { get { return tables ?? (tables = ConstTable()); } }

		int Rule(string name)
		{
			return (int)data.Root["player_rules"][name];
		}

		game_car_info GameCar(int carNo)
		{
			game_car_info car;
			return Tables.GetCarTableInfo().GetCarTable().TryGetValue((short)carNo, out car) ? car : null;
		}

		/// <summary>
		/// A card's price, -1 for a card the card table lacks.
		/// </summary>
		int CardPrice(int cardNo)
		{
			game_card_info card;
			return Tables.GetCardTableInfo().GetCardTable().TryGetValue((short)cardNo, out card) ? card.GetPropTable((short)GameCardInfoCode.PRICE) : -1;
		}

		static List<short> LevelCaps(game_car_info car)
		{
			return car.GetLevelLimitTableInfo().GetLevelLimitTable().Keys.OrderBy(k => k).ToList();
		}

		/// <summary>
		/// The highest car level whose exp the total reaches, at most the cap.
		/// </summary>
		int CarLevel(int totalExp, int cap)
		{
			return Tables.GetCarLevelTableInfo().GetLevelTable()
				.Where(l => l.Key <= cap && l.Value.GetPropTable((short)CarLevelInfoCode.EXP) <= totalExp)
				.Select(l => (int)l.Key).DefaultIfEmpty(1).Max();
		}

		/// <summary>
		/// A request value that the garage sends under one key and the gacha screen under another.
		/// </summary>
		static int Either(player_request_info info, short key, short otherKey)
		{
			int value = info.GetPropTable(key);
			return value != 0 ? value : info.GetPropTable(otherKey);
		}

		static player_car_table_info CarTable(params KeyValuePair<short, player_car_info>[] cars)
		{
			player_car_table_info table = new player_car_table_info();
			foreach (KeyValuePair<short, player_car_info> car in cars) table.SetCarTable(car.Key, new player_car_info(car.Value));
			return table;
		}

		IObjectBase TitleCar(Session session, Player player, gc_ls_player_title_car_set_req req)
		{
			int carNo = req.GetRequestInfo().GetPropTable((short)RequestInfoCode.CAR_INFO);
			if (!player.Cars.ContainsKey((short)carNo)) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			player.SetProp(PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO, carNo);
			gc_ls_player_title_car_set_ans ans = new gc_ls_player_title_car_set_ans();
			ans.GetAnswerInfo().SetPropTable((short)PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO, carNo);
			return Ok(ans);
		}

		/// <summary>
		/// The title cars of the player's clan mates, with the rents used today out of the day's maximum.
		/// </summary>
		IObjectBase RentCars(Session session, Player player, gc_ls_player_rent_car_table_req req)
		{
			gc_ls_player_rent_car_table_ans ans = new gc_ls_player_rent_car_table_ans();
			foreach (Player mate in players.Values.Where(m => m != player && m.ClanNo != 0 && m.ClanNo == player.ClanNo))
			{
				player_car_info car;
				int carNo = mate.Prop(PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO);
				if (!mate.Cars.TryGetValue((short)carNo, out car)) continue;
				player_clan_rent_car_info rent = new player_clan_rent_car_info();
				rent.SetPropTable((short)PlayerClanRentCarInfoCode.CAR_NO, carNo);
				rent.SetPropTable((short)PlayerCarInfoCode.LEVEL, car.GetPropTable((short)PlayerCarInfoCode.LEVEL));
				rent.SetPropTable((short)PlayerCarInfoCode.LEVEL_MAX, car.GetPropTable((short)PlayerCarInfoCode.LEVEL_MAX));
				rent.SetTextTable((short)PROPERTYTABLE.PLAYER_NICKNAME, mate.Nickname);
				ans.GetCarTableInfo().SetCarTable(mate.PlayerNo, rent);
			}
			ans.GetAnswerInfo().SetPropTable((short)AnswerInfoCode.ONLINE_COUNT, player.RentsToday);
			ans.GetAnswerInfo().SetPropTable((short)AnswerInfoCode.SEND_VALUE, Rule("rent_max"));
			return Ok(ans);
		}

		/// <summary>
		/// Each card gives its price as exp (a unique card twice that) and costs its price plus 2%
		/// per car level above 1; the car's level follows its total exp up to its cap.
		/// </summary>
		IObjectBase Tune(Session session, Player player, gc_ls_player_car_tune_req req)
		{
			short carNo = (short)req.GetRequestInfo().GetPropTable((short)RequestInfoCode.ITEM_NO);
			Dictionary<short, player_card_info> used = req.GetRawCardTableInfo().GetCardTable();
			player_car_info car;
			if (!player.Cars.TryGetValue(carNo, out car) || !player.HasCards(used) || used.Keys.Any(c => c % 10 == 9 || CardPrice(c) < 0)
				|| car.GetPropTable((short)PlayerCarInfoCode.LEVEL) >= car.GetPropTable((short)PlayerCarInfoCode.LEVEL_MAX))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			int level = car.GetPropTable((short)PlayerCarInfoCode.LEVEL);
			int cost = 0;
			int exp = 0;
			foreach (KeyValuePair<short, player_card_info> card in used)
			{
				int count = card.Value.GetPropTable((short)PlayerCardInfoCode.VALUE);
				int price = CardPrice(card.Key);
				cost += count * (int)(price * (1 + (level - 1) * 0.02m));
				exp += count * price * (card.Key % 10 == 2 ? 2 : 1);
			}
			if (player.Money((short)pl.coin) < cost) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			player.AddMoney((short)pl.coin, -cost);
			foreach (KeyValuePair<short, player_card_info> card in used) player.AddCard(card.Key, -card.Value.GetPropTable((short)PlayerCardInfoCode.VALUE));
			int totalExp = car.GetPropTable((short)PlayerCarInfoCode.TOTAL_EXP) + exp;
			car.SetPropTable((short)PlayerCarInfoCode.TOTAL_EXP, totalExp);
			car.SetPropTable((short)PlayerCarInfoCode.LEVEL, CarLevel(totalExp, car.GetPropTable((short)PlayerCarInfoCode.LEVEL_MAX)));

			gc_ls_player_car_tune_ans ans = new gc_ls_player_car_tune_ans();
			Achieve(player, "tune", ans.GetAnswerInfo(), (short)AnswerInfoCode.ACHIEVE_TYPE);
			ans.GetAnswerInfo().SetPropTable((short)AnswerInfoCode.TUTORIAL, player.Prop(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU));
			ans.SetLevelInfo(new player_level_info(player.Info.GetLevelInfo()));
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCarTableInfo(CarTable(new KeyValuePair<short, player_car_info>(carNo, car)));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// Two or three car cards of one grade up to 4 make one car card of that grade or the next
		/// two, with the odds the compound screen shows: unique cards and three cards of one car
		/// raise the chance of a higher grade. The new card shares the materials' road type when
		/// they all have the same one. The cost is the screen's price of the grade.
		/// </summary>
		IObjectBase Compound(Session session, Player player, gc_ls_player_card_compound_req req)
		{
			Dictionary<short, player_card_info> used = req.GetRawCardTableInfo().GetCardTable();
			List<short> cards = used.SelectMany(c => Enumerable.Repeat(c.Key, c.Value.GetPropTable((short)PlayerCardInfoCode.VALUE))).ToList();
			int grade = cards.Count > 0 ? cards[0] / 1000 : 0;
			if (!player.HasCards(used) || cards.Count < 2 || cards.Count > 3 || grade > 4
				|| cards.Any(c => c / 1000 != grade || c % 10 == 8 || c % 10 == 9 || GameCar(c) == null))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			int cost = new[] { 2000, 6000, 12000, 20000 }[grade - 1];
			if (player.Money((short)pl.coin) < cost) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);

			double plus = cards.Count(c => c % 10 == 2) * 10;
			bool oneCar = cards.Count == 3 && cards.All(c => c / 10 == cards[0] / 10);
			double[] odds = cards.Count == 2 ? new[] { 90 - plus, 10 + plus, 0 }
				: new[] { (grade == 4 ? 80 : 79) - plus - (oneCar ? 5.5 : 0), 20 + plus + (oneCar ? 5 : 0), grade == 4 ? 0 : oneCar ? 1.5 : 1 };
			double roll = random.NextDouble() * odds.Sum();
			int step = roll < odds[0] ? 0 : roll < odds[0] + odds[1] ? 1 : 2;

			List<int> types = cards.Select(c => RoadTypes(GameCar(c))).Distinct().ToList();
			List<short> pool = new List<short>();
			for (int g = grade + step; g >= grade && pool.Count == 0; g--)
			{
				pool = Tables.GetCardTableInfo().GetCardTable().Keys.Where(c => c / 1000 == g && c % 10 == 1 && GameCar(c) != null).ToList();
				if (types.Count == 1 && pool.Any(c => RoadTypes(GameCar(c)) == types[0])) pool = pool.Where(c => RoadTypes(GameCar(c)) == types[0]).ToList();
			}
			if (pool.Count == 0) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			short result = pool[random.Next(pool.Count)];
			player.AddMoney((short)pl.coin, -cost);
			foreach (short card in cards) player.AddCard(card, -1);
			player.AddCard(result, 1);

			gc_ls_player_card_compound_ans ans = new gc_ls_player_card_compound_ans();
			Achieve(player, "compound", ans.GetAnswerInfo(), (short)AnswerInfoCode.ACHIEVE_TYPE);
			ans.GetAnswerInfo().SetPropTable((short)AnswerInfoCode.CARD_NO, result);
			ans.SetLevelInfo(new player_level_info(player.Info.GetLevelInfo()));
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// A car's road flags as one number (on-road, on-road rain, off-road, off-road rain).
		/// </summary>
		static int RoadTypes(game_car_info car)
		{
			return (car.GetPropTable((short)TableCode.MILEAGE) << 3) | (car.GetPropTable((short)TableCode.FINANCE) << 2)
				| (car.GetPropTable((short)TableCode.POLICE) << 1) | car.GetPropTable((short)TableCode.DRIVING);
		}

		/// <summary>
		/// Breaks a car that is not the title car into exp cards worth 70% of its exp and card
		/// price, in whole hundreds (at least 100), the biggest exp cards first.
		/// </summary>
		IObjectBase Split(Session session, Player player, gc_ls_player_car_split_req req)
		{
			short carNo = (short)req.GetRequestInfo().GetPropTable((short)RequestInfoCode.ITEM_NO);
			player_car_info car;
			if (!player.Cars.TryGetValue(carNo, out car) || carNo == player.Prop(PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO) || CardPrice(carNo) < 0)
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			int exp = (int)((car.GetPropTable((short)PlayerCarInfoCode.TOTAL_EXP) + CardPrice(carNo)) * 0.7f);
			exp = Math.Max(100, exp - exp % 100);
			player.Cars.Remove(carNo);
			foreach (KeyValuePair<short, game_card_info> card in Tables.GetCardTableInfo().GetCardTable()
				.Where(c => c.Key % 10 == 8).OrderByDescending(c => c.Value.GetPropTable((short)GameCardInfoCode.PRICE)))
			{
				int value = card.Value.GetPropTable((short)GameCardInfoCode.PRICE);
				if (value <= 0 || exp < value) continue;
				player.AddCard(card.Key, exp / value);
				exp %= value;
			}

			gc_ls_player_car_split_ans ans = new gc_ls_player_car_split_ans();
			Achieve(player, "break", ans.GetAnswerInfo(), (short)AnswerInfoCode.ACHIEVE_TYPE);
			ans.SetLevelInfo(new player_level_info(player.Info.GetLevelInfo()));
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// A new car at a level, with its model's first level cap, full of gasoline.
		/// </summary>
		player_car_info NewCar(game_car_info gameCar, int level)
		{
			player_car_info car = new player_car_info();
			int cap = LevelCaps(gameCar)[0];
			car.SetPropTable((short)PlayerCarInfoCode.LEVEL, level);
			car.SetPropTable((short)PlayerCarInfoCode.TOTAL_EXP, 0);
			car.SetPropTable((short)PlayerCarInfoCode.LEVEL_MAX, cap);
			car.SetPropTable((short)prop_kind_type.PLAYER_CAR_LIMIT_LEVEL, cap);
			car.SetPropTable((short)prop_kind_type.PLAYER_CAR_MAX_POWERGAGE, Rule("car_max_gasoline"));
			car.SetPropTable((short)prop_kind_type.PLAYER_CAR_POWERGAGE, Rule("car_max_gasoline"));
			return car;
		}

		/// <summary>
		/// A car card (or unique card) becomes its car at level 1, full of gasoline, if the player
		/// owns neither car of that model.
		/// </summary>
		IObjectBase MakeCar(Session session, Player player, gc_ls_player_car_make_req req)
		{
			short cardNo = (short)Either(req.GetRequestInfo(), (short)RequestInfoCode.CARD_NO, tellalix.prop.raw_card_no);
			game_car_info gameCar = GameCar(cardNo);
			short model = (short)(cardNo / 10 * 10);
			if (gameCar == null || (cardNo % 10 != 1 && cardNo % 10 != 2) || player.CardCount(cardNo) < 1
				|| player.Cars.ContainsKey((short)(model + 1)) || player.Cars.ContainsKey((short)(model + 2)))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			player.AddCard(cardNo, -1);
			player_car_info car = NewCar(gameCar, 1);
			player.Cars[cardNo] = car;
			player.Collection.Add(cardNo);

			gc_ls_player_car_make_ans ans = new gc_ls_player_car_make_ans();
			ans.GetAnswerInfo().SetPropTable((short)AnswerInfoCode.TUTORIAL, player.Prop(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU));
			ans.SetLevelInfo(new player_level_info(player.Info.GetLevelInfo()));
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCarTableInfo(CarTable(new KeyValuePair<short, player_car_info>(cardNo, car)));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// Raises a car of grade 2 or more to its next level cap for one card of the model (or a
		/// joker of its grade) and twice that card's price. A unique card used on the normal car
		/// turns it into the unique car, whose caps go one further.
		/// </summary>
		IObjectBase OverLimit(Session session, Player player, gc_ls_player_car_limit_req req)
		{
			short carNo = (short)Either(req.GetRequestInfo(), (short)RequestInfoCode.ITEM_NO, tellalix.prop.car_no);
			short cardNo = (short)Either(req.GetRequestInfo(), (short)RequestInfoCode.CARD_NO, tellalix.prop.raw_card_no);
			player_car_info car;
			int model = carNo / 10 * 10;
			bool joker = cardNo % 10 == 9 && cardNo / 1000 == carNo / 1000;
			if (!player.Cars.TryGetValue(carNo, out car) || carNo / 1000 < 2 || player.CardCount(cardNo) < 1
				|| !(joker || cardNo == model + 1 || cardNo == model + 2))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			short newCarNo = cardNo == model + 2 ? cardNo : carNo;
			game_car_info gameCar = GameCar(newCarNo);
			int cap = car.GetPropTable((short)PlayerCarInfoCode.LEVEL_MAX);
			int nextCap = gameCar == null ? 0 : LevelCaps(gameCar).Where(c => c > cap).DefaultIfEmpty((short)0).First();
			if (gameCar == null || (nextCap == 0 && newCarNo == carNo) || (newCarNo != carNo && player.Cars.ContainsKey(newCarNo)))
			{
				return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			}
			int cost = 2 * CardPrice(joker ? carNo : cardNo);
			if (player.Money((short)pl.coin) < cost) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			player.AddMoney((short)pl.coin, -cost);
			player.AddCard(cardNo, -1);
			if (nextCap != 0)
			{
				car.SetPropTable((short)PlayerCarInfoCode.LEVEL_MAX, nextCap);
				car.SetPropTable((short)prop_kind_type.PLAYER_CAR_LIMIT_LEVEL, nextCap);
			}
			if (newCarNo != carNo)
			{
				player.Cars.Remove(carNo);
				player.Cars[newCarNo] = car;
				player.Collection.Add(newCarNo);
				if (player.Prop(PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO) == carNo) player.SetProp(PROPERTYTABLE.TITLE_INFO_BERTH_CAR_NO, newCarNo);
			}

			gc_ls_player_car_limit_ans ans = new gc_ls_player_car_limit_ans();
			Achieve(player, "over_limit", ans.GetAnswerInfo(), (short)AnswerInfoCode.ACHIEVE_TYPE);
			ans.SetLevelInfo(new player_level_info(player.Info.GetLevelInfo()));
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCarTableInfo(new player_car_table_info(player.Info.GetCarTableInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// Sells cards for their price each.
		/// </summary>
		IObjectBase SellCards(Session session, Player player, gc_ls_player_card_sell_req req)
		{
			Dictionary<short, player_card_info> sold = req.GetRawCardTableInfo().GetCardTable();
			if (!player.HasCards(sold) || sold.Keys.Any(c => CardPrice(c) < 0)) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			foreach (KeyValuePair<short, player_card_info> card in sold)
			{
				int count = card.Value.GetPropTable((short)PlayerCardInfoCode.VALUE);
				player.AddCard(card.Key, -count);
				player.AddMoney((short)pl.coin, count * CardPrice(card.Key));
			}

			gc_ls_player_card_sell_ans ans = new gc_ls_player_card_sell_ans();
			ans.SetLevelInfo(new player_level_info(player.Info.GetLevelInfo()));
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		/// <summary>
		/// Fills a car's gasoline from the player's tank first; what the tank lacks costs one coin a unit.
		/// </summary>
		IObjectBase ChargeGasoline(Session session, Player player, gc_ls_player_car_gasoline_charge_req req)
		{
			short carNo = (short)req.GetRequestInfo().GetPropTable((short)RequestInfoCode.ITEM_NO);
			player_car_info car;
			if (!player.Cars.TryGetValue(carNo, out car)) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			int max = car.GetPropTable((short)prop_kind_type.PLAYER_CAR_MAX_POWERGAGE);
			int need = max - car.GetPropTable((short)prop_kind_type.PLAYER_CAR_POWERGAGE);
			int fromTank = Math.Min(need, player.Money((short)pl.gasoline_tank));
			int cost = need - fromTank;
			if (player.Money((short)pl.coin) < cost) return Refuse(req.GetType(), ErrorCode.COIN_SHORT);
			player.AddMoney((short)pl.gasoline_tank, -fromTank);
			player.AddMoney((short)pl.coin, -cost);
			car.SetPropTable((short)prop_kind_type.PLAYER_CAR_POWERGAGE, max);

			gc_ls_player_car_gasoline_charge_ans ans = new gc_ls_player_car_gasoline_charge_ans();
			ans.SetMoneyInfo(new player_money_info(player.Info.GetMoneyInfo()));
			ans.SetCarTableInfo(CarTable(new KeyValuePair<short, player_car_info>(carNo, car)));
			return Ok(ans);
		}

		/// <summary>
		/// Every car of the car table by brand (the hundreds digit), 1 for one the player owns or has owned.
		/// </summary>
		IObjectBase Collection(Session session, Player player, gc_ls_player_car_collection_req req)
		{
			gc_ls_player_car_collection_ans ans = new gc_ls_player_car_collection_ans();
			foreach (short carNo in Tables.GetCarTableInfo().GetCarTable().Keys)
			{
				short brand = (short)(carNo / 100 % 10);
				player_car_collection_info cars;
				if (!ans.GetCarBrandCollectionInfo().GetCarBrandTable().TryGetValue(brand, out cars))
				{
					cars = new player_car_collection_info();
					ans.GetCarBrandCollectionInfo().SetCarBrandTable(brand, cars);
				}
				cars.SetCarTable(carNo, player.Collection.Contains(carNo) || player.Cars.ContainsKey(carNo) ? (int)PlayerCollectionCode.FIRST : 0);
			}
			return Ok(ans);
		}

		/// <summary>
		/// The tuning tutorial offered after a race, declined (1) or done (2): it is over either
		/// way; done, it gives its 500-exp card.
		/// </summary>
		IObjectBase TuningTutorial(Session session, Player player, gc_ls_player_ext_tutorial_set_req req)
		{
			int step = req.GetRequestInfo().GetPropTable((short)RequestInfoCode.TUTORIAL);
			if (player.Prop(PROPERTYTABLE.INFO_TUTORIAL_RACE) == 0 || (step != 1 && step != 2)) return Refuse(req.GetType(), ErrorCode.SYSTEM_ERROR);
			player.SetProp(PROPERTYTABLE.INFO_TUTORIAL_RACE, 0);
			short expCard = Tables.GetCardTableInfo().GetCardTable().FirstOrDefault(c => c.Key % 10 == 8 && c.Value.GetPropTable((short)GameCardInfoCode.PRICE) == 500).Key;
			if (step == 2 && expCard != 0) player.AddCard(expCard, 1);
			gc_ls_player_ext_tutorial_set_ans ans = new gc_ls_player_ext_tutorial_set_ans();
			ans.GetAnswerInfo().SetPropTable((short)AnswerInfoCode.TUTORIAL_EX, 0);
			ans.SetCardTableInfo(new player_card_table_info(player.Info.GetCardTableInfo()));
			return Ok(ans);
		}

		IObjectBase SkipTutorial(Session session, Player player, gc_ls_player_tutorial_skip_req req)
		{
			player.SetProp(PROPERTYTABLE.INFO_TUTORIAL_MAINMENU, 0);
			gc_ls_player_tutorial_skip_ans ans = new gc_ls_player_tutorial_skip_ans();
			ans.GetAnswerInfo().SetPropTable((short)p_tbl.tutorial_flag, 0);
			ans.SetCarTableInfo(new player_car_table_info(player.Info.GetCarTableInfo()));
			return Ok(ans);
		}
	}
}
