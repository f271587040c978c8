/*
 * Garage logic for cars and cards, layered on the shared DataManager tables. Static helpers decode
 * a card number: the thousands give the grade, the hundreds digit the brand, and the last digit
 * the kind (1 normal car, 2 unique, 8 and 9 the exp and joker cards). Query methods filter and
 * sort the player's cars, cards, rent cars and collection by a grade list and a track-spec list.
 * Request methods fill a player_request_info, attach the current money info, set ENVIRONMENT to 1
 * and send it through NetSender. Most answer handlers then check for result 1, write the returned
 * level, money, car and card tables into DataManager, and raise a success event, or errorResult
 * with the code.
 */
using System;
using UnityEngine;
using tellalix.util;
using tellalix.protocol;
using System.Collections.Generic;

public class GarageDataManager
{
	/// <summary>
	/// Car brands, the hundreds digit of a car number (GetCarBrand); 1-3 are also the collection's
	/// brand tabs.
	/// </summary>
	public enum CARBRAND { BRAND_CYLARIX = 1, BRAND_KIA = 2, BRAND_CHOROQ = 3, BRAND_CYNOS = 4 }

	/// <summary>
	/// Set by the instance getter on first access and returned unchanged afterwards.
	/// </summary>
	private static GarageDataManager m_instance;
	// Variable Declaration
	private DataManager dataMan;
	
	//constructor
	public GarageDataManager()
	{
		// The DataManager reference is taken once, when this object is built, and every table
		// lookup below reads through it.
		dataMan = DataManager.instance;
	}

	// static data
	private static Dictionary<short, object> carNameDic = new Dictionary<short, object>()
	{
		{4281, new string[] {"Morning", "Picanto"}},
		{4301, new string[] {"Ray"}},
		{4291, new string[] {"Pride", "K2", "Rio"}},
		{5231, new string[] {"K3", "Cerato", "Ceed", "Forte"}},
		{5221, new string[] {"K5", "Optima"}},
		{5211, new string[] {"K7", "Cadenza"}},
		{5201, new string[] {"K9", "Quoris", "K900"}},
		{5241, new string[] {"Soul"}},
		{5271, new string[] {"Sportage"}},
		{5261, new string[] {"Sorento"}},
		{5251, new string[] {"Mohave", "Borrego"}},
	};

	/// <summary>
	/// Creates the shared object on the first call and hands back that same object on every later
	/// call.
	/// </summary>
	public static GarageDataManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GarageDataManager();
			}
			
			return m_instance;
		}
	}

	public static bool isCollectionFromGarage = false;
	public static int rentCarLevel;
	/// <summary>
	/// Keys of mRentCarTableDic, in the order the dictionary enumerated them when
	/// RequestRentCarList last succeeded. It stays null until then, so GetRentCarDictionary and
	/// GetRentCarInfo need that request first.
	/// </summary>
	private List<long> mRentCarUserList;
	private Dictionary<long, player_clan_rent_car_info> mRentCarTableDic;

	public List<long> rentCarUserList { get { return mRentCarUserList; } }
	public Dictionary<long, player_clan_rent_car_info> rentCarTableDic { get { return mRentCarTableDic; } }
	public int mCollectionCarFromGacha = 0;

	/// <summary>
	/// Written by StartBreakCar and read by BreakCarResultHandler to remove the car locally; a
	/// second StartBreakCar before the answer arrives overwrites it.
	/// </summary>
	private short breakTargetCarNo;

	/// <summary>
	/// Kept from StartOverLimiteCar until its answer, then passed to overLimitResultSuccess.
	/// </summary>
	private bool mIsUniqueCard;
	public static bool isStartTuningTutorial = false;

	/// <summary>
	/// Brand collection tables keyed by category; only RequestCollectionList assigns it, and
	/// GetCollectionCarList indexes it directly.
	/// </summary>
	private Dictionary<short, player_car_collection_info> mCollectionDic;

	public static int GetCarGrade(short itemNo)
	{
		// Integer division keeps the thousands: 5231 / 1000 = 5.
		return (int)(itemNo / 1000);
	}

	public static int GetCarBrand(short itemNo)
	{
		// Takes the hundreds digit: (5231 / 100) % 10 = 52 % 10 = 2.
		return (int)((itemNo / 100) % 10);
	}

	public static string GetCardBGName(short cardNo)
	{
		// Replaces the last digit with 2, e.g. 5231 -> 523 * 10 + 2 = 5232, so only a number
		// ending in 2 equals its own result.
		int uniqueCardNo = ((int)(cardNo / 10)) * 10 + 2;
		if (cardNo == uniqueCardNo)
		{
			return "card_special";
		}
		else
		{
			return "card_normal";
		}
	}

	public static string GetScrollCardIconName(short cardNo)
	{
		// Same last-digit test as GetCardBGName; a number ending in 2 gets the special wing icon.
		int uniqueCardNo = ((int)(cardNo / 10)) * 10 + 2;
		if (cardNo == uniqueCardNo)
		{
			return "grge_sell_count_wing_sp";
		}
		else
		{
			return "grge_sell_count_wing_nm";
		}
	}

	/// <summary>
	/// Adds a type index for each property flag equal to 1: 0 mileage, 1 finance, 2 police, 3
	/// driving. The list follows that index order, and GetCarTypeIconSpriteName turns each index
	/// into a sprite.
	/// </summary>
	public static List<int> GetCarTypeList(game_car_info info)
	{
		List<int> ret = new List<int>();
		if (info.GetPropTable((short)TableCode.MILEAGE) == 1)
		{
			ret.Add(0);
		}
		if (info.GetPropTable((short)TableCode.FINANCE) == 1)
		{
			ret.Add(1);
		}
		if (info.GetPropTable((short)TableCode.POLICE) == 1)
		{
			ret.Add(2);
		}
		if (info.GetPropTable((short)TableCode.DRIVING) == 1)
		{
			ret.Add(3);
		}
		return ret;
	}

	public static string GetCarTypeIconSpriteName(int carType)
	{
		switch (carType)
		{
		case 0:
			return "comm_trac_m_info3";
		case 1:
			return "comm_trac_m_info1";
		case 2:
			return "comm_trac_m_info2";
		case 3:
			return "comm_trac_m_info0";
		}
		// Any index outside 0-3 falls back to this sprite.
		return "comm_trac_m_info6";
	}

	public static string GetTrackName(int trackNo, int reverse, int rain, int hurdle)
	{
		string addString = string.Empty;
		// Only a reverse value of 2 appends the localized reverse suffix; any other value leaves
		// just the localized track name.
		if (reverse == 2)
		{
			addString = Localization.Localize("TN_ADD_REVERSE");
		}
		return Localization.Localize("TRACK_NAME_" + trackNo) + addString;
	}

	/// <summary>
	/// Returns null for a user number the rent table does not hold.
	/// </summary>
	public player_clan_rent_car_info GetRentCarInfo(long key)
	{
		if (mRentCarTableDic.ContainsKey(key))
		{
			return mRentCarTableDic[key];
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Static car definition for the number, or null when carTableDic does not list it.
	/// </summary>
	public tellalix.protocol.game_car_info GetGameCarInfo(short carNo)
	{
		if (dataMan.carTableDic.ContainsKey(carNo))
		{
			return dataMan.carTableDic[carNo];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// The player's own car, or null when it is not owned.
	/// </summary>
	public tellalix.protocol.player_car_info GetPlayerCarInfo(short carNo)
	{
		if (dataMan.playerCarDictionary.ContainsKey(carNo))
		{
			return dataMan.playerCarDictionary[carNo];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// The player's held card, or null when none is held.
	/// </summary>
	public tellalix.protocol.player_card_info GetPlayerCardInfo(short cardNo)
	{
		if (dataMan.playerCardDictionary.ContainsKey(cardNo))
		{
			return dataMan.playerCardDictionary[cardNo];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Normalises any card of a car to its normal number, e.g. 5232 -&gt; 5231. Brand-2 numbers
	/// found in carNameDic get a regional name from GetZentemexCarName; every other car gets the
	/// unlocalized CAR_NAME_ key, where GetCardName localizes it.
	/// </summary>
	public static string GetCarName(short cardNo)
	{
		int carNo = ((int)(cardNo / 10)) * 10 + 1;
		if (GetCarBrand((short)carNo) == 2)
		{
			if (carNameDic.ContainsKey((short)carNo))
			{
				return GetZentemexCarName((short)carNo);
			}
			else
			{
				return "CAR_NAME_" + carNo;
			}
		}
		else
		{
			return "CAR_NAME_" + carNo;
		}
	}

	/// <summary>
	/// Picks one entry of the car's name array by the player's country code and country group. Each
	/// index used must exist in that car's array in carNameDic; for example, 5231 with an
	/// America-group "US" code reads index 3 of its four names.
	/// </summary>
	private static string GetZentemexCarName(short carNo)
	{
		string[] nameList = ((string[])carNameDic[carNo]);
		string countryCode = AuthConnector.instance.CountryCode;
		short groupNo = GameManager.cylarixCountryGroup;
		// Players with no country group always get the first name, before any per-car rule
		// applies.
		if (groupNo == (short)CountryGroupCode.NO_GROUP)
		{
			return nameList[0];
		}
		switch (carNo)
		{
		//Morning,Picanto
		case 4281:
			if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN" ||
			    countryCode == "CL" || countryCode == "VN" || countryCode == "HK")
			{
				return nameList[0];
			}
			else
			{
				return nameList[1];
			}
		case 4291:
			if (countryCode == "KR" || countryCode == "JP")
			{
				return nameList[0];
			}
			else if (countryCode == "CN")
			{
				return nameList[1];
			}
			else
			{
				return nameList[2];
			}
		case 5231:
			if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN")
			{
				return nameList[0];
			}
			else if (groupNo == (short)CountryGroupCode.AMERICA_GROUP)
			{
				// Inside the America group, US and CA read index 3 and other codes read index 1.
				if (countryCode == "US" || countryCode == "CA")
				{
					return nameList[3];
				}
				return nameList[1];
			}
			else
			{
				return nameList[2];
			}
		case 5221:
			if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN")
			{
				return nameList[0];
			}
			else
			{
				return nameList[1];
			}
		case 5211:
			if (countryCode == "KR" || countryCode == "JP")
			{
				return nameList[0];
			}
			else
			{
				return nameList[1];
			}
		case 5201:
			if (countryCode == "KR" || countryCode == "JP" || countryCode == "CN")
			{
				return nameList[0];
			}
			else if (countryCode == "US")
			{
				return nameList[2];
			}
			else
			{
				return nameList[1];
			}
		case 5241:
		case 5261:
		case 5271:
			return nameList[0];
		case 5251:
			if (countryCode == "US" || countryCode == "CA" || countryCode == "CN")
			{
				return nameList[1];
			}
			else
			{
				return nameList[0];
			}
		};
		
		// Reached by keys that the switch does not list, such as 4301, which has one name.
		return nameList[0];
	}

	public static bool IsUniqueCard(short cardNo)
	{
		// Same last-digit test as GetCardBGName: true only for numbers ending in 2.
		int uniqueCardNo = ((int)(cardNo / 10)) * 10 + 2;
		if (uniqueCardNo == cardNo)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A card is a part only if the card table lists it and its last digit is not 1, 8 or 9. So a
	/// listed 5232 passes, while 5231, 4998 and 4999 do not.
	/// </summary>
	public bool IsPartsCard(short cardNo)
	{
		return dataMan.gameCardDictionary.ContainsKey(cardNo) &&
			(cardNo % 10 != 1 && cardNo % 10 != 9 && cardNo % 10 != 8);
	}

	public static bool IsExpCard(short cardNo)
	{
		// The five exp numbers all end in 998; GetExpValue, GetExpPartsName and GetExpName switch
		// over the same five.
		return cardNo == 4998 || cardNo == 3998 || cardNo == 2998 || cardNo == 1998 || cardNo == 5998;
	}

	/// <summary>
	/// EXP granted by an exp card; any other number gives 0.
	/// </summary>
	public static int GetExpValue(short cardNo)
	{
		switch (cardNo)
		{
		case 4998:
			return 10000;
		case 3998:
			return 5000;
		case 2998:
			return 1000;
		case 1998:
			return 500;
		case 5998:
			return 100;
		default:
			return 0;
		}
	}

	public static bool IsJokerCard(short cardNo)
	{
		// Joker numbers are X999 for grades 1 to 6, so the thousands digit is the grade they
		// serve.
		return cardNo == 1999 || cardNo == 2999 || cardNo == 3999 || cardNo == 4999 || cardNo == 5999 ||  cardNo == 6999;
	}

	public static string GetJokerPartsName(short cardNo)
	{
		switch (cardNo)
		{
		case 1999:
		case 2999:
		case 3999:
		case 4999:
		case 5999:
		case 6999:
			// The thousands digit becomes the format argument, e.g. 3999 / 1000 = 3.
			return string.Format(Localization.Localize("LUI_JOKER_PARTS"), ((int)(cardNo / 1000)).ToString());
		};

		return string.Empty;
	}

	public static string GetExpPartsName(short cardNo)
	{
		switch (cardNo)
		{
		case 4998:
			return Localization.Localize("LUI_EXP_PARTS_10000");
		case 3998:
			return Localization.Localize("LUI_EXP_PARTS_5000");
		case 2998:
			return Localization.Localize("LUI_EXP_PARTS_1000");
		case 1998:
			return Localization.Localize("LUI_EXP_PARTS_500");
		case 5998:
			return Localization.Localize("LUI_EXP_PARTS_100");
		default:
			return string.Empty;
		};
	}

	public static string GetExpName(short cardNo)
	{
		switch (cardNo)
		{
		case 4998:
			return "10,000 EXP";
		case 3998:
			return "5,000 EXP";
		case 2998:
			return "1,000 EXP";
		case 1998:
			return "500 EXP";
		case 5998:
			return "100 EXP";
		default:
			// Non-exp numbers get a fixed placeholder rather than an empty string.
			return "Unknown EXP";
		};
	}

	/// <summary>
	/// LEVEL of an owned car, or 0 when it is not owned; AllCarSortList orders by this.
	/// </summary>
	public int GetCarLevel(short itemNo)
	{
		if (dataMan.playerCarDictionary.ContainsKey(itemNo))
		{
			return dataMan.playerCarDictionary[itemNo].GetPropTable((short)PlayerCarInfoCode.LEVEL);
		}
		else
		{
			return 0;
		}
	}

	public bool IsExistCar(short carNo)
	{
		if (dataMan.playerCarDictionary.ContainsKey(carNo))
			return true;
		else
			return false;
	}

	/// <summary>
	/// Held count (VALUE) of a card, or 0 when the card is not held.
	/// </summary>
	public int GetCardCount(short itemNo)
	{
		player_card_info info = GetPlayerCardInfo(itemNo);
		if (info != null)
		{
			return info.GetPropTable((short)PlayerCardInfoCode.VALUE);
		}
		return 0;
	}

	/// <summary>
	/// Same result as GetCardCount, looked up in the dictionary directly.
	/// </summary>
	public int GetCarCardCount(short itemNo)
	{
		if (dataMan.playerCardDictionary.ContainsKey(itemNo))
		{
			return dataMan.playerCardDictionary[itemNo].GetPropTable((short)PlayerCardInfoCode.VALUE);
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Scans held cards for a number ending in 9 whose thousands match the car's grade, and returns
	/// its VALUE. If several match, the first in dictionary order wins; with no match the result is
	/// 0.
	/// </summary>
	public int GetJokerCardCount(short carNo)
	{
		int grade = GetCarGrade(carNo);
		int count = 0;
		foreach (KeyValuePair<short, player_card_info> pair in dataMan.playerCardDictionary)
		{
			if (pair.Key % 10 == 9)
			{
				int jokerGrade = (int)(pair.Key / 1000);
				if (grade == jokerGrade)
				{
					return dataMan.playerCardDictionary[pair.Key].GetPropTable((short)PlayerCardInfoCode.VALUE);
				}
			}
		}
		return count;
	}

	/// <summary>
	/// The held joker number for a grade, or -1 when none is held; StartOverLimiteCar sends that
	/// value as CARD_NO.
	/// </summary>
	public short GetJokerCardNo(int grade)
	{
		foreach (KeyValuePair<short, player_card_info> pair in dataMan.playerCardDictionary)
		{
			if (pair.Key % 10 == 9)
			{
				int jokerGrade = (int)(pair.Key / 1000);
				if (grade == jokerGrade)
				{
					return pair.Key;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Twice the card's PRICE, reduced by crewPlus in hundredths of a percent. Price 1000 with
	/// crewPlus 1500 gives 2000 - 2000 * 0.15 = 1700. The number must be in gameCardDictionary,
	/// because its indexer throws on a missing key.
	/// </summary>
	public int GetOverLimiteCost(short carNo, int crewPlus)
	{
		// ratio 200%
		int origin = dataMan.gameCardDictionary[carNo].GetPropTable((short)GameCardInfoCode.PRICE) * 2;
		return (int)(origin - origin * (crewPlus / 10000f));
	}
	
	/// <summary>
	/// Total EXP recorded for a level, or 0 for a level the table lacks.
	/// </summary>
	public int GetMinExpect(int lvl)
	{
		if (dataMan.carLevelTableDic.ContainsKey((short)lvl))
		{
			return dataMan.carLevelTableDic[(short)lvl].GetPropTable((short)CarLevelInfoCode.EXP);
		}
		return 0;
	}

	/// <summary>
	/// Here crewPlus raises the price instead: 1000 with crewPlus 1500 gives 1000 + 150 = 1150.
	/// </summary>
	public int GetCardPrice(short cardNo, int crewPlus)
	{
		int origin = dataMan.gameCardDictionary[cardNo].GetPropTable((short)GameCardInfoCode.PRICE);
		return (int)(origin + origin * (crewPlus / 10000f));
	}

	/// <summary>
	/// EXP expected from breaking an owned car: 70% of its total EXP plus its card price, raised by
	/// crewPlus, then cut down to a multiple of 100 with a floor of 100. Total 2000, price 1000 and
	/// crewPlus 1000 give about 2100 + 210, which ends at 2300. A car that is not owned gives 0.
	/// </summary>
	public int GetExpectBreakExp(short carNo, int crewPlus)
	{
		int exp = 0;
		if (dataMan.playerCarDictionary.ContainsKey(carNo))
		{
			player_car_info playerCarInfo = GetPlayerCarInfo(carNo);
			int currentExp = playerCarInfo.GetPropTable((short)PlayerCarInfoCode.TOTAL_EXP);
			int cardPrice = dataMan.gameCardDictionary[carNo].GetPropTable((short)GameCardInfoCode.PRICE);
			
			int pluscost = (int)((currentExp + cardPrice) * 0.7f * (crewPlus / 10000f));

			exp = ((int)((currentExp + cardPrice) * 0.7f + pluscost));
			if (exp < 100)
			{
				exp = 100;
			}
			else
			{
				// Drops the last two digits, e.g. 2310 -> 2300.
				int tail = exp % 100;
				exp -= tail;
			}
		}
		return exp;
	}

	/// <summary>
	/// Same number normalisation as GetCarName, but the fallback key is localized here.
	/// </summary>
	public static string GetCardName(int cardNo)
	{
		int carNo = ((int)(cardNo / 10)) * 10 + 1;
		if (GetCarBrand((short)carNo) == 2)
		{
			if (carNameDic.ContainsKey((short)carNo))
			{
				return GetZentemexCarName((short)carNo);
			}
			else
			{
				return Localization.Localize("CAR_NAME_" + carNo);
			}
		}
		else
		{
			return Localization.Localize("CAR_NAME_" + carNo);
		}
	}

	public bool IsValidCarCard(short cardNo)
	{
		// Exp and joker numbers are rejected before the table lookup, so only ordinary cards
		// listed in gameCardDictionary pass.
		if (IsExpCard(cardNo) || IsJokerCard(cardNo))
		{
			return false;
		}
		else
		{
			return dataMan.gameCardDictionary.ContainsKey(cardNo);
		}
	}

	/// <summary>
	/// Cost rises by 2% of the card price per level above 1 and is then cut by crewPlus. Price 1000
	/// at level 6 gives 1000 * (1 + 5 * 0.02) = 1100, and crewPlus 1000 takes off 10%, giving 990.
	/// The car must be owned and the card listed, since both dictionaries are indexed directly.
	/// </summary>
	public int CalculateTuningCost(short carNo, short cardNo, int crewPlus)
	{
		int money = 0;
		// The decimal constructor gives 2 scaled by 10^-2, i.e. 0.02.
		decimal plus = new decimal(2, 0, 0, false, 2);
		int level = dataMan.playerCarDictionary[carNo].GetPropTable((short)PlayerCarInfoCode.LEVEL);
		int price = dataMan.gameCardDictionary[cardNo].GetPropTable((short)GameCardInfoCode.PRICE);
		// The cast to int truncates any fraction left after the crewPlus reduction.
		money = ((int)(price * (1 + ((level-1) * plus)) - price * (1 + ((level - 1) * plus))  * (decimal)(crewPlus / 10000f)));

		return money;
	}

	/// <summary>
	/// EXP a card gives in tuning: its PRICE raised by crewPlus, then doubled for a unique card.
	/// Price 500 with crewPlus 2000 gives 500 + 100 = 600, or 1200 for a number ending in 2.
	/// </summary>
	public int CalculateTuningExp(short cardNo, int crewPlus)
	{
		int exp = 0;
		// Scale 1 makes this 0.7.
		decimal plus = new decimal(7, 0, 0, false, 1);
		int cardPrice = dataMan.gameCardDictionary[cardNo].GetPropTable((short)GameCardInfoCode.PRICE);
		int rate = 0;
		exp = (int)(cardPrice + rate * plus);
		exp = exp + (int)(exp * (crewPlus / 10000f));

		if (cardNo % 10 == 2)
		{
			exp = exp * 2;
		}

		return exp;
	}

	/// <summary>
	/// Walks levels 1..Count and returns the level before the first one whose EXP threshold exceeds
	/// totalExp. With thresholds 0, 100 and 300 and totalExp 150, level 3 is the first above, so
	/// the result is 2. Keys must run 1..Count with no gap, since each is indexed directly.
	/// </summary>
	public int GetExpectLevel(int totalExp)
	{
		for (short i = 1; i < dataMan.carLevelTableDic.Count + 1; i++)
		{
			if (totalExp < dataMan.carLevelTableDic[i].GetPropTable((short)CarLevelInfoCode.EXP))
			{
				return i - 1;
			}
		}
		// totalExp at or past every threshold reaches the top level.
		return dataMan.carLevelTableDic.Count;
	}

	/// <summary>
	/// Counts limit entries enumerated before the one keyed by maxLvl, i.e. the over-limit steps
	/// needed to reach that cap. If no key matches, the result is the total entry count. It relies
	/// on the table enumerating in ascending level order.
	/// </summary>
	public int GetRentCarOverLimitCount(short carNo, int maxLvl)
	{
		int count = 0;
		tellalix.protocol.game_car_info info = dataMan.carTableDic[carNo];
		Dictionary<short, game_car_level_limit_info> limitDic = info.GetLevelLimitTableInfo().GetLevelLimitTable();
		foreach (KeyValuePair<short, game_car_level_limit_info> pair in limitDic)
		{
			if (maxLvl == pair.Key)
			{
				return count;
			}
			count++;
		}
		return count;
	}

	/// <summary>
	/// Keeps the key of the last entry enumerated as the highest cap; an unknown car gives 0.
	/// </summary>
	public int GetFullMaxLevel(short carNo)
	{
		int maxLevel = 0;
		if (dataMan.carTableDic.ContainsKey(carNo))
		{
			tellalix.protocol.game_car_info info = dataMan.carTableDic[carNo];
			Dictionary<short, game_car_level_limit_info> limitDic = info.GetLevelLimitTableInfo().GetLevelLimitTable();
			foreach (KeyValuePair<short, game_car_level_limit_info> pair in limitDic)
			{
				maxLevel = pair.Key;
			}
		}
		return maxLevel;
	}

	public int GetCarMaxOverLimitCount(short carNo)
	{
		tellalix.protocol.game_car_info info = dataMan.carTableDic[carNo];
		Dictionary<short, game_car_level_limit_info> limitDic = info.GetLevelLimitTableInfo().GetLevelLimitTable();
		// The first entry counts as the base cap, so three entries allow two over-limits; the car
		// must be in carTableDic.
		return limitDic.Count - 1;
	}

	/// <summary>
	/// Same count as GetRentCarOverLimitCount, taken at the owned car's LEVEL_MAX; a car that is
	/// not owned gives 0.
	/// </summary>
	public int GetCarOverLimitCount(short carNo)
	{
		int count = 0;
		int maxLvl = 0;
		if (dataMan.playerCarDictionary.ContainsKey(carNo))
		{
			maxLvl = dataMan.playerCarDictionary[carNo].GetPropTable((short)PlayerCarInfoCode.LEVEL_MAX);
		}
		else
		{
			return count;
		}

		tellalix.protocol.game_car_info info = dataMan.carTableDic[carNo];
		Dictionary<short, game_car_level_limit_info> limitDic = info.GetLevelLimitTableInfo().GetLevelLimitTable();
		foreach (KeyValuePair<short, game_car_level_limit_info> pair in limitDic)
		{
			if (maxLvl == pair.Key)
			{
				return count;
			}
			count++;
		}
		return count;
	}

	/// <summary>
	/// Returns the over-limit cost for carNo, or -1 when it is not allowed. Grade 1 never
	/// qualifies. The base is the owned normal car (last digit 1), else the owned unique car (last
	/// digit 2). The engineer's OVER_LIMIT stat acts as crewPlus, or 0 when engineerInfo is null.
	/// </summary>
	public int IsEnableOverLimit(short carNo, game_crew_level_stat_info engineerInfo)
	{
		int costMoney = 0;
		int grade= GetCarGrade(carNo);
		int normalCarNo = ((int)(carNo / 10)) * 10 + 1;
		int uniqueCardNo = ((int)(carNo / 10)) * 10 + 2;
		if (grade == 1)
		{
			return -1;
		}

		short baseCarNo;
		if (IsExistCar((short)normalCarNo))
		{
			baseCarNo = (short)normalCarNo;
		}
		else if (IsExistCar((short)uniqueCardNo))
		{
			baseCarNo = (short)uniqueCardNo;
		}
		else
		{
			return -1;
		}

		// Caps still above the base car's current LEVEL_MAX.
		int overLimit = GetCarEnableOverLimit(baseCarNo);
		if (overLimit == 0)
		{
			// With no cap left, the only allowed case is asking with the unique number while the
			// normal car is the base; it is priced on the unique card.
			if (baseCarNo == normalCarNo && carNo == uniqueCardNo)
			{
				if (engineerInfo != null)
				{
					costMoney = GetOverLimiteCost((short)uniqueCardNo, engineerInfo.GetPropTable((short)game_crew_level_stat_info_code.OVER_LIMIT));
				}
				else
				{
					costMoney = GetOverLimiteCost((short)uniqueCardNo, 0);
				}
			}
			else
			{
				return -1;
			}
		}
		else
		{
			// With caps left, a unique carNo is priced on the unique card and anything else on the
			// normal card.
			if (carNo == uniqueCardNo)
			{
				if (engineerInfo != null)
				{
					costMoney = GetOverLimiteCost((short)uniqueCardNo, engineerInfo.GetPropTable((short)game_crew_level_stat_info_code.OVER_LIMIT));
				}
				else
				{
					costMoney = GetOverLimiteCost((short)uniqueCardNo, 0);
				}
			}
			else
			{
				if (engineerInfo != null)
				{
					costMoney = GetOverLimiteCost((short)normalCarNo, engineerInfo.GetPropTable((short)game_crew_level_stat_info_code.OVER_LIMIT));
				}
				else
				{
					costMoney = GetOverLimiteCost((short)normalCarNo, 0);
				}
			}
		}
		return costMoney;
	}

	/// <summary>
	/// Counts cap keys above the owned car's LEVEL_MAX: caps 30, 40 and 50 with LEVEL_MAX 40 give
	/// 1. A car that is not owned gives 0. Unlike the two positional counts above, this does not
	/// depend on enumeration order.
	/// </summary>
	public int GetCarEnableOverLimit(short carNo)
	{
		int count = 0;
		int currentMaxLvl = 0;
		if (dataMan.playerCarDictionary.ContainsKey(carNo))
		{
			currentMaxLvl = dataMan.playerCarDictionary[carNo].GetPropTable((short)PlayerCarInfoCode.LEVEL_MAX);
		}
		else
		{
			return count;
		}

		tellalix.protocol.game_car_info info = dataMan.carTableDic[carNo];
		Dictionary<short, game_car_level_limit_info> limitDic = info.GetLevelLimitTableInfo().GetLevelLimitTable();
		foreach (KeyValuePair<short, game_car_level_limit_info> pair in limitDic)
		{
			if (currentMaxLvl < pair.Key)
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// Returns the first car, in carList order, that has the flag for any of the track types (same
	/// 0-3 indexes as GetCarTypeList), or 0 when none matches. Each car must be in carTableDic, as
	/// the looked-up info is used without a null check.
	/// </summary>
	public short GetConformCar(List<short> carList, List<int> trackTypeList)
	{
		foreach (short carNo in carList)
		{
			tellalix.protocol.game_car_info gameCarInfo = GetGameCarInfo(carNo);
			foreach (int trackType in trackTypeList)
			{
				if (trackType == 0 && gameCarInfo.GetPropTable((short)TableCode.MILEAGE) == 1)
				{
					return carNo;
				}
				else if (trackType == 1 && gameCarInfo.GetPropTable((short)TableCode.FINANCE) == 1)
				{
					return carNo;
				}
				else if (trackType == 2 && gameCarInfo.GetPropTable((short)TableCode.POLICE) == 1)
				{
					return carNo;
				}
				else if (trackType == 3 && gameCarInfo.GetPropTable((short)TableCode.DRIVING) == 1)
				{
					return carNo;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Builds a list from allCarList, keeping an entry when the player owns it or the number one
	/// above it; the entry itself is preferred. A car is added when its grade is in filterList and
	/// equals maxGrade, and it has the flag for a spec in specList. Specs map as RACE to mileage,
	/// MARKET to driving, FUELING_SYSTEM to finance and CHASE_SYSTEM to police.
	/// </summary>
	public List<short> GetChallengeAllCarList(List<int> filterList, List<int> specList, int maxGrade)
	{
		List<short> result = new List<short>();
		
		foreach (short allCarNo in dataMan.allCarList)
		{
			short targetCarNo = allCarNo;
			// Skips entries the player owns in neither form.
			if (!(dataMan.playerCarDictionary.ContainsKey(allCarNo) || dataMan.playerCarDictionary.ContainsKey((short)(allCarNo + 1)))) continue;
			if (!dataMan.playerCarDictionary.ContainsKey(allCarNo) && dataMan.playerCarDictionary.ContainsKey((short)(allCarNo + 1)))
			{
				targetCarNo = (short)(allCarNo + 1);
			}
			int grade = GarageDataManager.GetCarGrade(targetCarNo);
			// An empty filterList returns at the first owned car, with nothing added.
			if (filterList.Count == 0) return result;
			foreach (int gradeFilter in filterList)
			{
				if (gradeFilter == grade && maxGrade == grade)
				{
					game_car_info carInfo = GetGameCarInfo(targetCarNo);
					foreach (int specFilter in specList)
					{
						if (specFilter == (int)TrackTypeCode.RACE)
						{
							if (carInfo.GetPropTable((short)TableCode.MILEAGE) == 1)
							{
								result.Add(targetCarNo);
								// The break stops one car being added again for a second matching
								// spec.
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.MARKET)
						{
							if (carInfo.GetPropTable((short)TableCode.DRIVING) == 1)
							{
								result.Add(targetCarNo);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.FUELING_SYSTEM)
						{
							if (carInfo.GetPropTable((short)TableCode.FINANCE) == 1)
							{
								result.Add(targetCarNo);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.CHASE_SYSTEM)
						{
							if (carInfo.GetPropTable((short)TableCode.POLICE) == 1)
							{
								result.Add(targetCarNo);
								break;
							}
						}
					}
				}
			}
		}
		// Ordered by grade, then level, through AllCarSortList.
		return AllCarSortList(result);
	}

	/// <summary>
	/// Same grade and spec filtering as GetEnableCarList, applied to the rent cars and keyed by
	/// user number. It needs RequestRentCarList first. filterList must not repeat a grade, because
	/// Dictionary.Add throws on a second add of the same user.
	/// </summary>
	public Dictionary<long, player_clan_rent_car_info> GetRentCarDictionary(List<int> filterList, List<int> specList)
	{
		Dictionary<long, player_clan_rent_car_info> result = new Dictionary<long, player_clan_rent_car_info>();
		foreach (long userNo in mRentCarUserList)
		{
			player_clan_rent_car_info info = GetRentCarInfo(userNo);
			int carNo = info.GetPropTable((short)PlayerClanRentCarInfoCode.CAR_NO);
			int grade = GarageDataManager.GetCarGrade((short)carNo);
			if (filterList.Count == 0) return result;
			foreach (int gradeFilter in filterList)
			{
				if (gradeFilter == grade)
				{
					game_car_info carInfo = GetGameCarInfo((short)carNo);
					foreach (int specFilter in specList)
					{
						if (specFilter == (int)TrackTypeCode.RACE)
						{
							if (carInfo.GetPropTable((short)TableCode.MILEAGE) == 1)
							{
								result.Add(userNo, info);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.MARKET)
						{
							if (carInfo.GetPropTable((short)TableCode.DRIVING) == 1)
							{
								result.Add(userNo, info);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.FUELING_SYSTEM)
						{
							if (carInfo.GetPropTable((short)TableCode.FINANCE) == 1)
							{
								result.Add(userNo, info);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.CHASE_SYSTEM)
						{
							if (carInfo.GetPropTable((short)TableCode.POLICE) == 1)
							{
								result.Add(userNo, info);
								break;
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same track-type indexes as GetConformCar, tested on the car the given user rents out; the
	/// user must be in the rent table.
	/// </summary>
	public bool IsMatchingRentCar(long userNo, List<int> trackTypeList)
	{
		player_clan_rent_car_info info = GetRentCarInfo(userNo);
		int carNo = info.GetPropTable((short)PlayerClanRentCarInfoCode.CAR_NO);
		game_car_info carInfo = GetGameCarInfo((short)carNo);
		foreach (int trackType in trackTypeList)
		{

			if (trackType == 0 && carInfo.GetPropTable((short)TableCode.MILEAGE) == 1)
			{
				return true;
			}
			else if (trackType == 1 && carInfo.GetPropTable((short)TableCode.FINANCE) == 1)
			{
				return true;
			}
			else if (trackType == 2 && carInfo.GetPropTable((short)TableCode.POLICE) == 1)
			{
				return true;
			}
			else if (trackType == 3 && carInfo.GetPropTable((short)TableCode.DRIVING) == 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same as GetChallengeAllCarList without the maxGrade match, so every grade in filterList
	/// counts.
	/// </summary>
	public List<short> GetEnableCarList(List<int> filterList, List<int> specList)
	{
		List<short> result = new List<short>();
		
		foreach (short allCarNo in dataMan.allCarList)
		{
			short targetCarNo = allCarNo;
			if (!(dataMan.playerCarDictionary.ContainsKey(allCarNo) || dataMan.playerCarDictionary.ContainsKey((short)(allCarNo + 1)))) continue;
			if (!dataMan.playerCarDictionary.ContainsKey(allCarNo) && dataMan.playerCarDictionary.ContainsKey((short)(allCarNo + 1)))
			{
				targetCarNo = (short)(allCarNo + 1);
			}
			int grade = GarageDataManager.GetCarGrade(targetCarNo);
			if (filterList.Count == 0) return result;
			foreach (int gradeFilter in filterList)
			{
				if (gradeFilter == grade)
				{
					game_car_info carInfo = GetGameCarInfo(targetCarNo);
					foreach (int specFilter in specList)
					{
						if (specFilter == (int)TrackTypeCode.RACE)
						{
							if (carInfo.GetPropTable((short)TableCode.MILEAGE) == 1)
							{
								result.Add(targetCarNo);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.MARKET)
						{
							if (carInfo.GetPropTable((short)TableCode.DRIVING) == 1)
							{
								result.Add(targetCarNo);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.FUELING_SYSTEM)
						{
							if (carInfo.GetPropTable((short)TableCode.FINANCE) == 1)
							{
								result.Add(targetCarNo);
								break;
							}
						}
						else if (specFilter == (int)TrackTypeCode.CHASE_SYSTEM)
						{
							if (carInfo.GetPropTable((short)TableCode.POLICE) == 1)
							{
								result.Add(targetCarNo);
								break;
							}
						}
					}
				}
			}
		}
		return AllCarSortList(result);
	}

	/// <summary>
	/// Insertion sort: each item goes before the first entry of lower grade, or of the same grade
	/// and lower level. The result runs by grade descending, then level descending, and equal items
	/// keep input order. Inputs 3101 (lv 5), 5231 (lv 2) and 3111 (lv 9) give 5231, 3111, 3101.
	/// </summary>
	public List<short> AllCarSortList(List<short> list)
	{
		List<short> result = new List<short>();
		foreach (short item in list)
		{
			if (result.Count == 0)
			{
				result.Add(item);
			}
			else
			{
				bool isInsert = false;
				int itemGrade = GetCarGrade(item);
				for (int i = 0 ; i < result.Count ; i++)
				{
					int targetGrade = GetCarGrade(result[i]);
					if (targetGrade < itemGrade)
					{
						result.Insert(i, item);
						isInsert = true;
						break;
					}
					else if (targetGrade == itemGrade)
					{
						int itemLevel = GetCarLevel(item);
						int targetLevel = GetCarLevel(result[i]);
						if (targetLevel < itemLevel)
						{
							result.Insert(i, item);
							isInsert = true;
							break;
						}
					}
				}
				// An item ranking no higher than any placed entry goes to the end.
				if (!isInsert)
				{
					result.Add(item);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Held cards of the given grade, excluding numbers ending in 8 or 9, sorted ascending.
	/// </summary>
	public List<short> GetCompoundCardList(int grade)
	{
		List<short> cardList = new List<short>();
		
		foreach (KeyValuePair<short, player_card_info> pair in dataMan.playerCardDictionary)
		{
			if (pair.Key == 5998 ||
				    pair.Key == 3998 ||
				    pair.Key == 2998 ||
				    pair.Key == 1998 ||
				    pair.Key == 5998)
				continue;
			// Numbers ending in 8 or 9 are dropped here, whatever the skip list above holds.
			if (pair.Key % 10 != 9 && pair.Key % 10 != 8)
			{
				int itemGrade = pair.Key / 1000;
				if (itemGrade == grade) cardList.Add(pair.Key);
			}
		}

		cardList.Sort(
			delegate(short i1, short i2)
		{
			return i1.CompareTo(i2);
		});
		return cardList;
	}

	/// <summary>
	/// Builds three groups: 5998 when held (VALUE &gt; 0); then other held cards ending in 8 with
	/// VALUE &gt; 0, sorted; then car cards whose grade is in filterList and match a spec, sorted.
	/// Numbers ending in 9 never appear. Car cards are not checked for VALUE.
	/// </summary>
	public List<short> GetPlayerCardList(List<int> filterList, List<int> specList)
	{
		List<System.Int16> cardList = new List<short>();
		List<System.Int16> carCardList = new List<short>();
		List<System.Int16> expList = new List<short>();

		foreach (KeyValuePair<short, player_card_info> pair in dataMan.playerCardDictionary)
		{
			// A 5998 with a zero count fails the following tests too and is dropped.
			if (pair.Key == 5998)
			{
				player_card_info cardInfo = GetPlayerCardInfo(pair.Key);
				if (cardInfo.GetPropTable((short)PlayerCardInfoCode.VALUE) > 0)
				{
					expList.Add(pair.Key);
					continue;
				}
			}
			// The first test is implied by the second; 5998 is excluded because its own branch
			// handles it.
			if (pair.Key % 10 != 9 && pair.Key % 10 == 8 && pair.Key != 5998)
			{
				player_card_info cardInfo = GetPlayerCardInfo(pair.Key);
				if (cardInfo.GetPropTable((short)PlayerCardInfoCode.VALUE) > 0)
				{
					cardList.Add(pair.Key);
					continue;
				}
			}
			if (pair.Key % 10 != 9 && pair.Key % 10 != 8)
			{
				int itemGrade = pair.Key / 1000;
				foreach (int gradeFilter in filterList)
				{
					if (gradeFilter == itemGrade)
					{
						game_car_info carInfo = GetGameCarInfo(pair.Key);
						foreach (int specFilter in specList)
						{
							if (specFilter == (int)TrackTypeCode.RACE)
							{
								if (carInfo.GetPropTable((short)TableCode.MILEAGE) == 1)
								{
									carCardList.Add(pair.Key);
									break;
								}
							}
							else if (specFilter == (int)TrackTypeCode.MARKET)
							{
								if (carInfo.GetPropTable((short)TableCode.DRIVING) == 1)
								{
									carCardList.Add(pair.Key);
									break;
								}
							}
							else if (specFilter == (int)TrackTypeCode.FUELING_SYSTEM)
							{
								if (carInfo.GetPropTable((short)TableCode.FINANCE) == 1)
								{
									carCardList.Add(pair.Key);
									break;
								}
							}
							else if (specFilter == (int)TrackTypeCode.CHASE_SYSTEM)
							{
								if (carInfo.GetPropTable((short)TableCode.POLICE) == 1)
								{
									carCardList.Add(pair.Key);
									break;
								}
							}
						}
					}
				}
			}
		}
		
		cardList.Sort(
			delegate(short i1, short i2)
			{
				return i1.CompareTo(i2);
			});
		carCardList.Sort(
			delegate(short i1, short i2)
			{
				return i1.CompareTo(i2);
			});
		
		// Other ending-8 cards come before the car cards.
		cardList.AddRange(carCardList);
		// The exp group goes first only when it holds 5998.
		if (expList.Count > 0)
		{
			expList.AddRange(cardList);
			return expList;
		}
		return cardList;
	}

	/// <summary>
	/// Sends the new title car as CAR_INFO; the answer goes to ChangeTitleCarResult.
	/// </summary>
	public void RequestChangeTitleCar(int carNo)
	{
		NetSender<gc_ls_player_title_car_set_req, gc_ls_player_title_car_set_ans> sender
			= new NetSender<gc_ls_player_title_car_set_req, gc_ls_player_title_car_set_ans>();
		
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		
		player_request_info info = sender.GetReq().GetRequestInfo();
		sender.GetReq().SetRequestInfo(info);
		
		info.SetPropTable((short)RequestInfoCode.CAR_INFO, carNo);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		
		sender.Send((answer)=>{
			ChangeTitleCarResult(answer);
		});
	}
	
	/// <summary>
	/// On result 1, each entry of the answer table is written to titleCarNo in turn and
	/// changeTitleCarSuccess fires once per entry, so the last entry's value remains.
	/// </summary>
	private void ChangeTitleCarResult(gc_ls_player_title_car_set_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			// Iterates a new dictionary built from the answer table, not the answer's own table.
			Dictionary<short, int> info = new Dictionary<short, int>(ans.GetAnswerInfo().GetPropTable());
			foreach (KeyValuePair<short, int> pair in info)
			{
				dataMan.titleCarNo = pair.Value;
				changeTitleCarSuccess();
			}
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// Records the target before sending, so the answer handler knows which car to remove.
	/// </summary>
	public void StartBreakCar(short carNo)
	{
		breakTargetCarNo = carNo;
		player_request_info info = new player_request_info();
		info.SetPropTable((short)RequestInfoCode.ITEM_NO, carNo);

		NetSender<gc_ls_player_car_split_req, gc_ls_player_car_split_ans> sender =
			new NetSender<gc_ls_player_car_split_req, gc_ls_player_car_split_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			BreakCarResultHandler(answer);
		});
	}

	/// <summary>
	/// On success, removes the broken car locally and refreshes level and money. It then compares
	/// the returned card table with the held counts, so breakResultSuccess gets only cards whose
	/// count changed, e.g. held 3 and returned 5 gives +2.
	/// </summary>
	public void BreakCarResultHandler(gc_ls_player_car_split_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			int achieveType = ans.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.ACHIEVE_TYPE);
			if (achieveType > 0)
			{
				// An ACHIEVE_TYPE above 0 is forwarded to the achievement manager; 0 or less sends
				// nothing.
				GoogleAchieveManager.SendAchievement(achieveType);
			}
			// breakTargetCarNo is reset to 0 only when the car was actually held.
			if (dataMan.playerCarDictionary.ContainsKey(breakTargetCarNo))
			{
				dataMan.playerCarDictionary.Remove(breakTargetCarNo);
				breakTargetCarNo = 0;
			}
			dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
			dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			// The diff must run before UpdatePlayerCardInfoDic, since that call writes the new
			// counts over the old ones.
			Dictionary<short, int> resultDic = new Dictionary<short, int>();
			Dictionary<short, player_card_info> cardDic = new Dictionary<short, player_card_info>(ans.GetCardTableInfo().GetCardTable());
			foreach (KeyValuePair<short, player_card_info> pair in cardDic)
			{
				if (dataMan.playerCardDictionary.ContainsKey(pair.Key))
				{
					int gap = pair.Value.GetPropTable((short)PlayerCardInfoCode.VALUE) 
						- dataMan.playerCardDictionary[pair.Key].GetPropTable((short)PlayerCardInfoCode.VALUE);
					if (gap != 0)
					{
						resultDic.Add(pair.Key, gap);
					}
				}
				else
				{
					// A card not held before is reported with its full returned count.
					int val =  pair.Value.GetPropTable((short)PlayerCardInfoCode.VALUE);
					if (val != 0)
					{
						resultDic.Add(pair.Key, val);
					}
				}
			}
			dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
			breakResultSuccess(resultDic);
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// CARD_NO is the joker of the car's grade when isJokerCard is set, else the unique card, else
	/// the normal card; the joker wins if both flags are set. For example, 5231 with isUniqueCard
	/// sends 5232.
	/// </summary>
	public void StartOverLimiteCar(short carNo, int cost, bool isJokerCard, bool isUniqueCard)
	{
		mIsUniqueCard = isUniqueCard;
		int grade = GarageDataManager.GetCarGrade(carNo);
		player_request_info info = new player_request_info();
		info.SetPropTable((short)RequestInfoCode.PRICE, cost);
		info.SetPropTable((short)RequestInfoCode.ITEM_NO, carNo);
		if (isJokerCard)
		{
			// Yields -1 when no joker of that grade is held, and that value is sent.
			short cardNo = GetJokerCardNo(grade);
			info.SetPropTable((short)RequestInfoCode.CARD_NO, cardNo);
		}
		else if (isUniqueCard)
		{
			short cardNo = (short)(((int)(carNo / 10)) * 10 + 2);
			info.SetPropTable((short)RequestInfoCode.CARD_NO, cardNo);
		}
		else
		{
			short cardNo = (short)(((int)(carNo / 10)) * 10 + 1);
			info.SetPropTable((short)RequestInfoCode.CARD_NO, cardNo);
		}

		NetSender<tellalix.protocol.gc_ls_player_car_limit_req, 
		tellalix.protocol.gc_ls_player_car_limit_ans> sender = 
			new NetSender<gc_ls_player_car_limit_req, gc_ls_player_car_limit_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			OverLimitCarResultHandler(answer);
		});
	}

	/// <summary>
	/// On success, refreshes level and money, then clears and reloads both the car and card tables.
	/// </summary>
	public void OverLimitCarResultHandler(gc_ls_player_car_limit_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			int achieveType = ans.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.ACHIEVE_TYPE);
			if (achieveType > 0)
			{
				GoogleAchieveManager.SendAchievement(achieveType);
			}
			dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
			dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());

			// Clearing first means no car or card held before the answer survives.
			dataMan.playerCarDictionary.Clear();
			dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());

			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
			overLimitResultSuccess(mIsUniqueCard);
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// cardDic maps a card number to the count to use. Each entry is sent as a new player_card_info
	/// built from the held card, with VALUE set to that count, so every key must be a held card.
	/// </summary>
	public void RequestCompound(Dictionary<int, int> cardDic, int totalCost)
	{
		player_request_info info = new player_request_info();
		info.SetPropTable((short)RequestInfoCode.PRICE, totalCost);

		player_card_table_info rawCartableinfo = new player_card_table_info();
		foreach (KeyValuePair<int, int> pair in cardDic)
		{
			player_card_info cardInfo = GetPlayerCardInfo((short)pair.Key);
			player_card_info newInfo = new player_card_info(cardInfo);
			newInfo.SetPropTable((short)PlayerCardInfoCode.VALUE, pair.Value);
			rawCartableinfo.SetCardTable((short)pair.Key, newInfo);
		}

		NetSender<gc_ls_player_card_compound_req, gc_ls_player_card_compound_ans> sender =
			new NetSender<gc_ls_player_card_compound_req, gc_ls_player_card_compound_ans>();
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().SetRawCardTableInfo(rawCartableinfo);
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			CompoundResultHandler(answer);
		});
	}
	
	/// <summary>
	/// CARD_NO from the answer is read and passed to compoundResultSuccess after the card table is
	/// rebuilt.
	/// </summary>
	public void CompoundResultHandler(gc_ls_player_card_compound_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			int achieveType = ans.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.ACHIEVE_TYPE);
			if (achieveType > 0)
			{
				GoogleAchieveManager.SendAchievement(achieveType);
			}
			
			short cardNo = (short)ans.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.CARD_NO);
			
			dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
			dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
			compoundResultSuccess(cardNo);
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// Same card packaging as RequestCompound, plus ITEM_NO for the car being tuned.
	/// </summary>
	public void RequestTuning(short targetCarNo, Dictionary<int, int> cardSlotDic, int totalCost)
	{
		player_request_info info = new player_request_info();
		info.SetPropTable((short)RequestInfoCode.PRICE, totalCost);
		info.SetPropTable((short)RequestInfoCode.ITEM_NO, targetCarNo);

		player_card_table_info rawCartableinfo = new player_card_table_info();
		foreach (KeyValuePair<int, int> pair in cardSlotDic)
		{
			player_card_info cardInfo = GetPlayerCardInfo((short)pair.Key);
			player_card_info newInfo = new player_card_info(cardInfo);
			newInfo.SetPropTable((short)PlayerCardInfoCode.VALUE, pair.Value);
			rawCartableinfo.SetCardTable((short)pair.Key, newInfo);
		}
		
		NetSender<gc_ls_player_car_tune_req, gc_ls_player_car_tune_ans> sender =
			new NetSender<gc_ls_player_car_tune_req, gc_ls_player_car_tune_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().SetRawCardTableInfo(rawCartableinfo);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			TuningResultHandler(answer);
		});
	}

	/// <summary>
	/// On success, stores the returned tutorial step, updates cars without clearing, and clears and
	/// reloads the cards before tuningResultSuccess.
	/// </summary>
	public void TuningResultHandler(tellalix.protocol.gc_ls_player_car_tune_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			int achieveType = ans.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.ACHIEVE_TYPE);
			if (achieveType > 0)
			{
				GoogleAchieveManager.SendAchievement(achieveType);
			}
			DataManager.instance.tutorial = ans.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.TUTORIAL);
			dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
			dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());

			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
			tuningResultSuccess();
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// Sends only CARD_NO; the answer goes to CarBuildResult.
	/// </summary>
	public void RequestBuildCard(int cardNo)
	{
		player_request_info info = new player_request_info();
		NetSender<gc_ls_player_car_make_req, gc_ls_player_car_make_ans> sender =
			new NetSender<gc_ls_player_car_make_req, gc_ls_player_car_make_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		info.SetPropTable((short)RequestInfoCode.CARD_NO, cardNo);
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			CarBuildResult(answer);
		});
	}

	/// <summary>
	/// On success, refreshes level, money and cars, then clears and reloads the cards before
	/// buildCardSuccess.
	/// </summary>
	public void CarBuildResult(gc_ls_player_car_make_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
			dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());

			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
			buildCardSuccess();
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// Reads the gasoline entry for the car's grade; that grade must be a key of gasolineTableInfo.
	/// </summary>
	public int GetExpectConsumeGas(short carNo)
	{
		int grade = GetCarGrade(carNo);
		int val = dataMan.gasolineTableInfo[(short)grade].GetPropTable((short)723);
		return val;
	}

	/// <summary>
	/// Sends cost as MONEY, with the sold cards packaged as in RequestCompound.
	/// </summary>
	public void RequestSellCard(int cost, Dictionary<int, int> dic)
	{
		player_request_info info = new player_request_info();

		NetSender<gc_ls_player_card_sell_req, gc_ls_player_card_sell_ans> sender =
			new NetSender<gc_ls_player_card_sell_req, gc_ls_player_card_sell_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		info.SetPropTable((short)RequestInfoCode.MONEY, cost);
		sender.GetReq().SetRequestInfo(info);

		player_card_table_info rawCartableinfo = new player_card_table_info();
		foreach (KeyValuePair<int, int> pair in dic)
		{
			player_card_info cardInfo = GetPlayerCardInfo((short)pair.Key);
			player_card_info newInfo = new player_card_info(cardInfo);
			newInfo.SetPropTable((short)PlayerCardInfoCode.VALUE, pair.Value);
			rawCartableinfo.SetCardTable((short)pair.Key, newInfo);
		}
		sender.GetReq().SetRawCardTableInfo(rawCartableinfo);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			SellCardResultHandler(answer);
		});
	}

	/// <summary>
	/// On success, refreshes level and money, then clears and reloads the cards before
	/// sellCardSuccess.
	/// </summary>
	public void SellCardResultHandler(gc_ls_player_card_sell_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			dataMan.UpdatePlayerLevelInfo(ans.GetLevelInfo().GetPropTable());
			dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			dataMan.playerCardDictionary.Clear();
			dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());
			sellCardSuccess();
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// On success, replaces both rent collections with new ones built from the answer's table, then
	/// passes ONLINE_COUNT and SEND_VALUE to OnComplete. On failure, OnComplete is not called,
	/// errorResult fires and the old collections stay.
	/// </summary>
	public void RequestRentCarList(System.Action<int, int> OnComplete)
	{
		player_request_info info = new player_request_info();

		NetSender<gc_ls_player_rent_car_table_req, gc_ls_player_rent_car_table_ans> sender =
			new NetSender<gc_ls_player_rent_car_table_req, gc_ls_player_rent_car_table_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			int errorCode = answer.GetResult();
			if (errorCode == 1)
			{
				int rentCardCnt = answer.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.ONLINE_COUNT);
				int challengeCnt = answer.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.SEND_VALUE);
				// Clear runs on the old objects, so any list or dictionary a caller got earlier
				// through the properties is emptied too.
				if (mRentCarUserList != null)
				{
					mRentCarUserList.Clear();
					mRentCarUserList = null;
				}
				if (mRentCarTableDic != null)
				{
					mRentCarTableDic.Clear();
					mRentCarTableDic = null;
				}
				mRentCarUserList = new List<long>();
				mRentCarTableDic = new Dictionary<long, player_clan_rent_car_info>(answer.GetCarTableInfo().GetCarTable());
				// The user list follows the table's key order.
				foreach (KeyValuePair<long, player_clan_rent_car_info> pair in mRentCarTableDic)
				{
					mRentCarUserList.Add(pair.Key);
				}
				OnComplete(rentCardCnt, challengeCnt);
			}
			else
			{
				errorResult(errorCode);
			}
		});
	}

	/// <summary>
	/// Only reports failures; nothing is stored on success.
	/// </summary>
	public void RentCarListResultHandler(tellalix.protocol.gc_ls_player_rent_car_table_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode != 1)
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// Sends the car, the price and the tank amount; the answer goes to
	/// ChargeGasolineResultHandler.
	/// </summary>
	public void RequestChargeGasoline(short carNo, int cost, int tankValue)
	{
		player_request_info info = new player_request_info();
		
		NetSender<gc_ls_player_car_gasoline_charge_req, gc_ls_player_car_gasoline_charge_ans> sender =
			new NetSender<gc_ls_player_car_gasoline_charge_req, gc_ls_player_car_gasoline_charge_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		info.SetPropTable((short)RequestInfoCode.ITEM_NO, carNo);
		info.SetPropTable((short)RequestInfoCode.PRICE, cost);
		info.SetPropTable((short)RequestInfoCode.GASOLINE_CAPACITY, tankValue);
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			ChargeGasolineResultHandler(answer);
		});
	}

	/// <summary>
	/// On success, refreshes money and cars, but not level or cards.
	/// </summary>
	public void ChargeGasolineResultHandler(gc_ls_player_car_gasoline_charge_ans ans)
	{
		int errorCode = ans.GetResult();
		if (errorCode == 1)
		{
			dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
			dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
			chargeGasolineSuccess();
		}
		else
		{
			errorResult(errorCode);
		}
	}

	/// <summary>
	/// OnComplete runs for any answer; the result code is not read.
	/// </summary>
	public void RequestPingTest(System.Action OnComplete)
	{
		player_request_info info = new player_request_info();

		NetSender<gc_ls_player_ping_test_req, gc_ls_player_ping_test_ans> sender
			= new NetSender<gc_ls_player_ping_test_req, gc_ls_player_ping_test_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			OnComplete();
		});
	}

	/// <summary>
	/// Sends TUTORIAL 1 to cancel and 2 otherwise. OnComplete always gets the result code.
	/// tutorialEx and the cards are updated only on result 1, and the card table is not cleared
	/// first.
	/// </summary>
	public void RequestTutorialTuning(bool isCancel, System.Action<int> OnComplete)
	{
		player_request_info info = new player_request_info();

		if (isCancel)
		{
			info.SetPropTable((short)RequestInfoCode.TUTORIAL, 1);
		}
		else
		{
			info.SetPropTable((short)RequestInfoCode.TUTORIAL, 2);
		}

		NetSender<gc_ls_player_ext_tutorial_set_req, gc_ls_player_ext_tutorial_set_ans> sender
		= new NetSender<gc_ls_player_ext_tutorial_set_req, gc_ls_player_ext_tutorial_set_ans>();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			int errorCode = answer.GetResult();
			if (errorCode == 1)
			{
				dataMan.tutorialEx = answer.GetAnswerInfo().GetPropTable((short)AnswerInfoCode.TUTORIAL_EX);
				dataMan.UpdatePlayerCardInfoDic(answer.GetCardTableInfo().GetCardTable());
			}
			OnComplete(errorCode);
		});
	}

	/// <summary>
	/// On success, replaces mCollectionDic with a new dictionary built from the answer's brand
	/// table. OnComplete gets the result code either way.
	/// </summary>
	public void RequestCollectionList(System.Action<int> OnComplete)
	{
		player_request_info info = new player_request_info();

		NetSender<gc_ls_player_car_collection_req, gc_ls_player_car_collection_ans> sender =
			new NetSender<gc_ls_player_car_collection_req, gc_ls_player_car_collection_ans>();

		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(info);
		sender.GetReq().GetRequestInfo().SetPropTable((short)RequestInfoCode.ENVIRONMENT, 1);
		sender.Send((answer)=>{
			int errorCode = answer.GetResult();
			if (errorCode == 1)
			{
				if (mCollectionDic != null)
				{
					mCollectionDic = null;
				}
				
				mCollectionDic = new Dictionary<short, player_car_collection_info>(answer.GetCarBrandCollectionInfo().GetCarBrandTable());
			}
			OnComplete(errorCode);
		});
	}

	/// <summary>
	/// For one brand category, reports each entry whose last digit equals
	/// PlayerCollectionCode.FIRST with its count. The count becomes 2 when the number one above has
	/// a nonzero count. Grade and spec filtering match GetEnableCarList, and category must be a key
	/// of mCollectionDic.
	/// </summary>
	public Dictionary<short, int> GetCollectionCarList(short category, List<int> filterList, List<int> specList)
	{
		Dictionary<short, int> result = new Dictionary<short, int>();

		Dictionary<short, int> targetDic = mCollectionDic[category].GetCarTable();

		foreach (KeyValuePair<short, int> pair in targetDic)
		{
			if (pair.Key % 10 == (short)PlayerCollectionCode.FIRST)
			{
				int count = pair.Value;
				int grade = GarageDataManager.GetCarGrade(pair.Key);

				if (targetDic.ContainsKey((short)(pair.Key + 1)))
				{
					if (targetDic[(short)(pair.Key + 1)] != 0)
					{
						count = 2;
					}
				}
				// An empty filterList returns at the first FIRST entry, with nothing added.
				if (filterList.Count == 0) return result;
				foreach (int gradeFilter in filterList)
				{
					if (gradeFilter == grade)
					{
						game_car_info carInfo = GetGameCarInfo(pair.Key);
						foreach (int specFilter in specList)
						{
							if (specFilter == (int)TrackTypeCode.RACE)
							{
								if (carInfo.GetPropTable((short)TableCode.MILEAGE) == 1)
								{
									result.Add(pair.Key, count);
									break;
								}
							}
							else if (specFilter == (int)TrackTypeCode.MARKET)
							{
								if (carInfo.GetPropTable((short)TableCode.DRIVING) == 1)
								{
									result.Add(pair.Key, count);
									break;
								}
							}
							else if (specFilter == (int)TrackTypeCode.FUELING_SYSTEM)
							{
								if (carInfo.GetPropTable((short)TableCode.FINANCE) == 1)
								{
									result.Add(pair.Key, count);
									break;
								}
							}
							else if (specFilter == (int)TrackTypeCode.CHASE_SYSTEM)
							{
								if (carInfo.GetPropTable((short)TableCode.POLICE) == 1)
								{
									result.Add(pair.Key, count);
									break;
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	#region comunication_result

	/// <summary>
	/// Success payloads: the changed card counts from a break, the unique-card flag from an
	/// over-limit, and the card number the server returns from a compound.
	/// </summary>
	public delegate void BreakResultSuccess(Dictionary<short, int> cardDic);

	public delegate void OverLimitResultSuccess(bool isUseUniqueCard);

	public delegate void CompoundResultSuccess(short cardNo);

	public delegate void ErrorResult(int errorCode);

	public delegate void BuildCardSuccess();

	public delegate void SellCardSuccess();

	public delegate void ChangeTitleCarSuccess();

	public delegate void ChargeGasolineSuccess();

	public delegate void TuningResultSuccess();

	/// <summary>
	/// Each event is raised directly from the answer handlers with no null check, so a screen has
	/// to subscribe before it sends the matching request.
	/// </summary>
	public event ChangeTitleCarSuccess changeTitleCarSuccess;
	public event OverLimitResultSuccess overLimitResultSuccess;
	public event BreakResultSuccess breakResultSuccess;
	public event SellCardSuccess sellCardSuccess;
	public event BuildCardSuccess buildCardSuccess;
	public event ChargeGasolineSuccess chargeGasolineSuccess;
	public event TuningResultSuccess tuningResultSuccess;
	public event CompoundResultSuccess compoundResultSuccess;
	/// <summary>
	/// Raised with the server's result code by every handler here that checks the result and gets a
	/// value other than 1.
	/// </summary>
	public event ErrorResult errorResult;

	#endregion
}
