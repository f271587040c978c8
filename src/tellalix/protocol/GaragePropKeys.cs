namespace tellalix.protocol
{
	/// <summary>
	/// Keys of the cup, expert cup, league and clan match race start requests' player_request_info.
	/// </summary>
	public enum request_info
	{
		CAR_NO = prop.car_no,
		CHALLENGE_CHANCE = prop.chance,
		CLAN_MATCH_SEASON = prop.clan_match_season,
		CLEAR_ACHIEVEMENT = prop.achieve_no,
		CUP_CLASS = prop.class_no,
		CUP_GROUP = prop.group_no,
		DISTANCE = 25018,
		ENEMY_CAR_NO = 25019,
		LEAGUE_MODE_CC = (int)player_league_table.LEAGUE_MODE_CC,
		RACE_MODE = prop.mode_no,
		SELECT_TRACKCODE = prop.uniq_no,
		TRACK_CODE = prop.track_no,
		USE_CAR_LEVEL = prop.car_lv,
		USE_SLOT_LV = 25020,
	}

	/// <summary>
	/// Keys of the same race start answers' player_answer_info.
	/// </summary>
	public enum answer_info
	{
		CLEAR_ACHIEVEMENT = prop.achieve_no,
		CONTEST_PROGRESS = prop.league_progress,
		COURSE_DIFFICULTY = prop.difficulty_no,
		FACTOR_CENTRY_TEAM_SKILL_EFFECT = prop.team_skill_dur,
		FACTOR_CENTRY_TEAM_SKILL_LEVEL = prop.team_skill_lv,
		FACTOR_CENTRY_TEAM_SKILL_SUCCESS = prop.team_skill_vol,
		RACE_SERVER_KEY = prop.server_key,
	}

	/// <summary>
	/// Keys of the cup race start answers' player_answer_info, and of a shop item's name number.
	/// </summary>
	public enum prop_index
	{
		PROP_ANSWER_CHALLENGE_PROCESS_COUNT = prop.remain_chance,
		PROP_ANSWER_GOOGLE_ACHIEVEMENT = prop.google_achieve_no,
		PROP_ANSWER_RACE_SERVER_KEY = prop.server_key,
		PROP_ANSWER_RANKUP_TYPE_BRONZE = 25021,
		PROP_ANSWER_RANKUP_TYPE_SILVER = 25022,
		PROP_ANSWER_RANKUP_TYPE_GOLD = 25023,
		PROP_GAME_SHOP_ITEM_NAME_NO = 25024,
	}

	/// <summary>
	/// Keys of player_car_info (level, grade, gasoline), of game_car_level_stat_info (speed, nitro
	/// gauge, cornering = grip 1-3, acceleration = accel 1-3) and of the crews' state infos.
	/// </summary>
	public enum prop_kind_type
	{
		CREW_SEC_POWER_EXCHANGE_REDUCE_RATIO = prop.gasoline_bonus,
		CREW_SEC_TLDS_REDUCE_RATIO = 25015,
		GAME_CAR_LEVEL = prop.car_lv,
		GAME_CAR_SPLIT_EXP = prop.split_bonus,
		PLAYER_CAR_FULL_POWERGAGE = prop.nitro,
		PLAYER_CAR_LIMIT_LEVEL = prop.car_limit_lv,
		PLAYER_CAR_MAX_MOVE_SPEED = prop.speed3,
		PLAYER_CAR_MAX_POWERGAGE = prop.car_max_gasoline,
		PLAYER_CAR_POWERGAGE = prop.car_gasoline,
		PLAYER_CAR_STYLE_ACCELERATION = prop.accel1,
		PLAYER_CAR_STYLE_ACCELERATION_B = prop.accel2,
		PLAYER_CAR_STYLE_ACCELERATION_C = prop.accel3,
		PLAYER_CAR_STYLE_CORNERING = prop.grip1,
		PLAYER_CAR_STYLE_CORNERING_B = prop.grip2,
		PLAYER_CAR_STYLE_CORNERING_C = prop.grip3,
	}

	/// <summary>
	/// Keys of game_car_level_stat_info as the tuning screen reads them (the same keys as prop_kind_type's).
	/// </summary>
	public enum game_car_property
	{
		CAR_PROP_TABLE_ACCEL_HIGH = prop.accel3,
		CAR_PROP_TABLE_ACCEL_LOW = prop.accel1,
		CAR_PROP_TABLE_ACCEL_MID = prop.accel2,
		CAR_PROP_TABLE_CORNERING_HIGH = prop.grip3,
		CAR_PROP_TABLE_CORNERING_LOW = prop.grip1,
		CAR_PROP_TABLE_CORNERING_MID = prop.grip2,
		CAR_PROP_TABLE_HANDLING = prop.nitro,
		CAR_PROP_TABLE_MAX_SPEED = prop.speed3,
	}

	/// <summary>
	/// Keys of player_car_info as the tuning screen reads them.
	/// </summary>
	public enum player_car_info_property
	{
		PLAYER_CAR_INFO_PROP_EXP = prop.car_exp,
		PLAYER_CAR_INFO_PROP_LEVEL = prop.car_lv,
		PLAYER_CAR_INFO_PROP_MAX_LEVEL = prop.car_max_lv,
	}

	/// <summary>
	/// Keys of player_car_info: the tuning count (level) and its maximum.
	/// </summary>
	public enum PLAYER_CAR_INFO_TYPE
	{
		LEVEL = prop.car_lv,
		TUNING_MAX_COUNT_VALUE = prop.car_max_lv,
	}

	/// <summary>
	/// Keys of the practice ghost's player_ghost_play_table_info.
	/// </summary>
	public enum player_ghost_play_table
	{
		CAR_NO = prop.car_no,
		CLEAR_TIME = prop.race_time,
		CREW_LEVEL = prop.crew_lv,
		PRAC = 25016,
	}

	/// <summary>
	/// Key of the player's league info: the contest chance count, sent again in the league race request.
	/// </summary>
	public enum player_league_table
	{
		LEAGUE_MODE_CC = 25017,
	}

	/// <summary>
	/// Key of the engineer's game_crew_level_stat_info that lowers the over-limit cost.
	/// </summary>
	public enum game_crew_level_stat_info_code
	{
		OVER_LIMIT = (int)prop_kind_type.CREW_SEC_TLDS_REDUCE_RATIO,
	}

	/// <summary>
	/// Key of the game_player_level_info table: the experience of the level.
	/// </summary>
	public static class player_level
	{
		public const short EXPERIENCE = prop.player_exp;
	}
}
