namespace tellalix.protocol
{
	/// <summary>
	/// Keys of the league tables: the league info, the rank infos (player number in two halves,
	/// point, record time), the reward item tables (money kinds) and the race's track info.
	/// </summary>
	public enum GamePropType
	{
		CLOVER = prop.clover,
		COIN = prop.coin,
		COUPON = prop.gacha_point,
		GAS = prop.gasoline_tank,
		HURDLE = prop.hurdle,
		LAP = prop.lap,
		LEAGUE_NO = prop.league_no,
		LEAGUE_SEASON_RANK_MAX = prop.range_end,
		LEAGUE_SEASON_RANK_MIN = prop.range_begin,
		PLATFORM = prop.platform_no,
		PLAYER_NO = prop.player_no_low,
		PLAYER_NO_HIGH = prop.player_no_high,
		POINT = prop.league_rank_point,
		RECORD_TIME = prop.race_time,
		TRACK_DIRECTION = prop.direction,
		TRACK_STATE = prop.road,
		TRACK_TABLE_NO = prop.track_no,
		TRACK_WEATHER = prop.weather,
		TROPHY = prop.trophy,
	}

	/// <summary>
	/// Keys of the amateur league's rank infos and track infos (the same keys as GamePropType's).
	/// </summary>
	public enum PropertyIndex
	{
		DIRECTION = prop.direction,
		HURDLE = prop.hurdle,
		LAP = prop.lap,
		LEAGUE_POINT = prop.league_rank_point,
		PLAYER_COUNTRY = prop.country_code,
		PLAYER_NO_HIGH = prop.player_no_high,
		PLAYER_NO_LOW = prop.player_no_low,
		PLAYER_SNS_NAME = prop.nickname,
		RACE_TIME = prop.race_time,
		ROAD = prop.road,
		TRACK_NO = prop.track_no,
		WEATHER = prop.weather,
	}

	/// <summary>
	/// Keys of the amateur league's reward item tables (money kinds, as in player_money_info).
	/// </summary>
	public enum ItemIndex
	{
		CLOVER = prop.clover,
		MONEY_E_TICKET = prop.gacha_point,
		MONEY_REAL_1 = prop.coin,
		TROPHY = prop.trophy,
	}

	/// <summary>
	/// Values of a track's road key: 1 on-road, 2 off-road, 3 both.
	/// </summary>
	public enum RoadConditionIndex
	{
		GOOD = 1,
		BAD = 2,
		MIX = 3,
	}

	/// <summary>
	/// Values of a track's weather key: 1 clear, 2 rain.
	/// </summary>
	public enum WeatherIndex
	{
		CLEAR = 1,
		RAINY = 2,
	}

	/// <summary>
	/// Value of an on/off key such as a track's hurdle: above NO is on.
	/// </summary>
	public enum OnOffIndex
	{
		NO = 0,
	}

	/// <summary>
	/// Keys of the player infos of the world ranking and the user info popup.
	/// </summary>
	public enum PlayerPropType
	{
		CLASS_A_NODE_NO = prop.car_no,
		CLAN_RANKING = prop.clan_rank,
		LAST_CLASS_NO = prop.last_class_no,
		LEVEL__VALUE = prop.player_lv,
		PLAYER_NO_LSB = prop.player_no_low,
		PLAYER_NO_MSB = prop.player_no_high,
		PTYPE_C_LEVEL = prop.car_lv,
		WEEKLY_RACE = prop.race_time,
		WEEKLY_RANK = prop.league_rank,
		WORLD_RANK = prop.world_rank,
	}

	/// <summary>
	/// Text keys of the same player infos.
	/// </summary>
	public enum PlayerTextType
	{
		CLAN_NAME = prop.clan_name,
		COUNTRY_CODE = prop.country_code,
		NICK_NAME = prop.nickname,
	}

	/// <summary>
	/// Keys of the cup season info and of its reward item tables.
	/// </summary>
	public enum Constants
	{
		NGC_SEASON_END = prop.close_time,
		NG_COUPONID = prop.item_no,
		NG_NEW_REWARD_CUP_ITEM = prop.item_count,
	}

	/// <summary>
	/// Keys of the coin shop's card infos.
	/// </summary>
	public enum card_info_prop
	{
		CARD_NO = prop.card_no,
		UNLOCK_USER_LEVEL = prop.open_lv,
	}

	/// <summary>
	/// Key of a car's info: its grade.
	/// </summary>
	public enum game_prop
	{
		GRADE = prop.car_grade,
	}

	/// <summary>
	/// Values of the play mode the league season rank requests send.
	/// </summary>
	public enum game_play_mode
	{
		MULTI = 2,
	}
}
