namespace tellalix.protocol
{
	/// <summary>
	/// Keys of the race requests' player_request_info. Where tellalix.prop names the same key, its
	/// number is used; the others are numbers of their own above tellalix.prop's range.
	/// </summary>
	public enum PLAYER_REQUEST_PROP
	{
		PLAYER_REQUEST_PROP_CAMERA = 25001,
		PLAYER_REQUEST_PROP_CAR_KIND = (int)PLAYER_CAR_PROP.PLAYER_CAR_PROP_KIND,
		PLAYER_REQUEST_PROP_CAR_LEVEL = prop.car_lv,
		PLAYER_REQUEST_PROP_CAR_NO = prop.car_no,
		PLAYER_REQUEST_PROP_CLANMATCH_COURSE = 25003,
		PLAYER_REQUEST_PROP_CLANMATCH_SCENARIO = prop.uniq_no,
		PLAYER_REQUEST_PROP_CLANMATCH_SEASON = prop.clan_match_season,
		PLAYER_REQUEST_PROP_CLAN_LOSECOUNT = prop.clan_mission_lose_count,
		PLAYER_REQUEST_PROP_CLAN_MATCHNO = 25005,
		PLAYER_REQUEST_PROP_CLAN_MISSIONNO = prop.clan_mission_no,
		PLAYER_REQUEST_PROP_CLASS_NO = prop.class_no,
		PLAYER_REQUEST_PROP_CLIENT_TYPE = 25006,
		PLAYER_REQUEST_PROP_CLIENT_VERSION = prop.client_ver,
		PLAYER_REQUEST_PROP_CUP_NO = prop.cup_no,
		PLAYER_REQUEST_PROP_DIFFICLUTY = prop.difficulty_no,
		PLAYER_REQUEST_PROP_LEAGUE_KEY = prop.league_no,
		PLAYER_REQUEST_PROP_MISSIONNO = prop.mission_no,
		PLAYER_REQUEST_PROP_MODE_KEY = prop.mode_no,
		PLAYER_REQUEST_PROP_RACED_LAP = prop.race_lap,
		PLAYER_REQUEST_PROP_RACED_TIME = prop.race_time,
		PLAYER_REQUEST_PROP_RACE_KEY = prop.race_no,
		PLAYER_REQUEST_PROP_RACE_SERVER_KEY = prop.server_key,
		PLAYER_REQUEST_PROP_RESULT_POSITION = prop.race_position,
		PLAYER_REQUEST_PROP_STAGE_KEY = prop.stage_no,
		PLAYER_REQUEST_PROP_TRACK_UNIQ_NO = prop.track_uniq_no,
	}

	/// <summary>
	/// Keys of the race answers' player_answer_info.
	/// </summary>
	public enum PLAYER_ANSWER_PROP
	{
		PLAYER_ANSWER_CLAN_MATCH_FINALRESULT = 25007,
		PLAYER_ANSWER_PROP_ACHIEVE_REF_NO = prop.achieve_no,
		PLAYER_ANSWER_PROP_BEST_RACED_TIME = prop.last_race_time,
		PLAYER_ANSWER_PROP_BONUS_COIN_PERCENTAGE = prop.coin_bonus_perc,
		PLAYER_ANSWER_PROP_CHANGE_RANK_CONDITION = prop.change_rank_condition,
		PLAYER_ANSWER_PROP_CLAN_MISSION_REF_NO = prop.clan_mission_key,
		PLAYER_ANSWER_PROP_CLAN_OPEN_POPUP = 25008,
		PLAYER_ANSWER_PROP_CLAN_SUCCESS_RESULT = 25009,
		PLAYER_ANSWER_PROP_CONDITION = prop.condition_no,
		PLAYER_ANSWER_PROP_GAME_CLAN_PROGRESS = prop.game_clan_progress,
		PLAYER_ANSWER_PROP_GAME_CUP_PROGRESS = prop.game_cup_progress,
		PLAYER_ANSWER_PROP_GAME_LEAGUE_PROGRESS = prop.game_league_progress,
		PLAYER_ANSWER_PROP_LEAGUE_PROGRESS = prop.league_progress,
		PLAYER_ANSWER_PROP_REWARD_COIN = prop.reward_coin,
		PLAYER_ANSWER_PROP_SELECT_ITEM_REF_NO = prop.item_no,
		PLAYER_ANSWER_PROP_STAGE_CLEAR_REWARD = 25010,
		PLAYER_ANSWER_PROP_STAGE_RANK = 25011,
		PLAYER_ANSWER_PROP_TRACK_UNIQ_NO = prop.track_uniq_no,
		PLAYER_ANSWER_PROP_TUTORIAL = prop.tutorial,
		PLAYER_ANSWER_RANK = prop.race_rank,
	}

	/// <summary>
	/// Key of player_car_info: the car's kind, sent again as PLAYER_REQUEST_PROP_CAR_KIND.
	/// </summary>
	public enum PLAYER_CAR_PROP
	{
		PLAYER_CAR_PROP_KIND = 25002,
	}

	/// <summary>
	/// Value of the answer's PLAYER_ANSWER_PROP_CLAN_SUCCESS_RESULT when the clan mission race is cleared.
	/// </summary>
	public enum PLAYER_CLAN_MISSION_RACE_RESULT_PROP
	{
		PLAYER_CLAN_MISSION_RACE_RESULT_SUCCESS = 1,
	}

	/// <summary>
	/// Key of the player's crew set: the manager (crew master) number.
	/// </summary>
	public enum PLAYER_CREW_SET_PROP
	{
		PLAYER_CREW_SET_PROP_CREW_MASTER_NO = prop.manager_no,
	}

	/// <summary>
	/// Key of player_ghost_play_table_info: the ghost's start position.
	/// </summary>
	public enum PLAYER_GHOST_TABLE_PROP
	{
		POLAYER_GHOST_TABLE_PROP_STARTPOS = prop.position_no,
	}

	/// <summary>
	/// Key of the player's league info that the league race request sends as its league key.
	/// </summary>
	public enum PLAYER_LEAGUE_PROP
	{
		PLAYER_LEAGUE_PROP_CLAN_NO = prop.clan_no,
	}

	/// <summary>
	/// Keys of player_level_info and of the game_player_level_info table (ENDEXP: experience at the
	/// end of the level).
	/// </summary>
	public enum PLAYER_LEVEL_PROP
	{
		PLAYER_LEVEL_PROP_ENDEXP = prop.player_exp,
		PLAYER_LEVEL_PROP_NO = prop.player_lv,
	}

	/// <summary>
	/// Key of player_mission_progress_info: the special mission's current step.
	/// </summary>
	public enum PLAYER_MISSION_PROGRESS_PROP
	{
		PLAYER_MISSION_PROGRESS_PROP_CUR_STEP = 25012,
	}

	/// <summary>
	/// Key of game_mission_info: the special mission's number of steps.
	/// </summary>
	public enum PLAYER_MISSION_PROP
	{
		PLAYER_MISSION_PROP_MAX_STEP = 25013,
	}

	/// <summary>
	/// Key of a clan mission's race info: its condition, the goal time that the mission's detail
	/// shows (race_time) and its result screen shows again.
	/// </summary>
	public enum PLAYER_MISSION_RACE_PROP
	{
		PLAYER_MISSION_RACE_PROP_CONDITION_RESULT = prop.race_time,
	}

	/// <summary>
	/// Keys of player_money_info (the same numbers as player_money_info's own constants).
	/// </summary>
	public enum PLAYER_MONEY_PROP
	{
		PLAYER_MONEY_PROP_COIN = player_money_info.COIN,
		PLAYER_MONEY_PROP_COUPON = player_money_info.GACHAPOINT,
	}

	/// <summary>
	/// Keys of player_stage_current_info.
	/// </summary>
	public enum PLAYER_STAGE_CURRENT_PROP
	{
		PLAYER_STAGE_CURRENT_CLEAR_COUNT = prop.complete_count,
		PLAYER_STAGE_CURRENT_KEY = prop.current_stage,
	}

	/// <summary>
	/// Values of the league progress (LeagueManager.LeagueProgress): racing in the main league,
	/// whose info the league race finish reads.
	/// </summary>
	public enum LEAGUE_PROGRESS
	{
		LEAGUE_PROGRESS_RACING = 1,
	}
}
