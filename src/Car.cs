/// <summary>
/// Property keys that RaceManager reads from the car, race position, car level limit and race
/// infos. A name repeats a number where it is the same key in another table. The numbers are
/// tellalix.prop's where it names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public static class Car
{
	public const short PLAYER_CAR_INFO_CAR_LV_ATTR_EQUAL_INDEX = 324;
	public const short PLAYER_CAR_INFO_CAR_NO_ATTR_EQUAL_INDEX = 303;
	public const short GAME_RACE_POSITION_INFO_CAR_NO_ATTR_EQUAL_INDEX = 303;
	public const short GAME_RACE_POSITION_INFO_CAR_LV_RATE_ATTR_EQUAL_INDEX = 394;
	public const short GAME_RACE_POSITION_INFO_ADD_NO_ATTR_EQUAL_INDEX = 16001;
	public const short GAME_RACE_POSITION_INFO_OPTION_ATTR_EQUAL_INDEX = 16002;
	public const short GAME_CAR_LEVEL_LIMIT_INFO_UNLOCK_LV_ATTR_EQUAL_INDEX = 371;
	public const short GAME_STAGE_RACE_INFO_LAP_ATTR_EQUAL_INDEX = 357;
	public const short GAME_STAGE_RACE_INFO_RACE_MODE_EQUAL_INDEX = 211;
	public const short GAME_STAGE_RACE_INFO_TRACK_NO_EQUAL_INDEX = 308;
	public const short GAME_STAGE_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX = 191;
	public const short GAME_STAGE_RACE_INFO_WEATHER_EQUAL_INDEX = 182;
	public const short GAME_STAGE_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX = 477;
	public const short GAME_MISSION_RACE_INFO_LAP_ATTR_EQUAL_INDEX = 357;
	public const short GAME_MISSION_RACE_INFO_RACE_MODE_EQUAL_INDEX = 211;
	public const short GAME_MISSION_RACE_INFO_TRACK_NO_EQUAL_INDEX = 308;
	public const short GAME_MISSION_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX = 191;
	public const short GAME_MISSION_RACE_INFO_WEATHER_EQUAL_INDEX = 182;
	public const short GAME_MISSION_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX = 477;
	public const short GAME_LEAGUE_RACE_TRACK_INFO_TRACK_NO_EQUAL_INDEX = 308;
	public const short GAME_LEAGUE_RACE_TRACK_INFO_REVERSE_FLAG_EQUAL_INDEX = 191;
	public const short GAME_LEAGUE_RACE_TRACK_INFO_LAP_EQUAL_INDEX = 357;
	public const short GAME_LEAGUE_RACE_TRACK_INFO_WEATHER_EQUAL_INDEX = 182;
	public const short GAME_LEAGUE_RACE_TRACK_INFO_OBSTACLES_ATTR_EQUAL_INDEX = 477;
	public const short GAME_CUP_INFO_REVERSE_FLAG_ATTR_EQUAL_INDEX = 191;
	public const short GAME_CUP_INFO_TRACK_NO_EQUAL_INDEX = 308;
	public const short GAME_CUP_INFO_LAP_ATTR_EQUAL_INDEX = 357;
	public const short GAME_CUP_INFO_WEATHER_EQUAL_INDEX = 182;
	public const short GAME_CUP_INFO_OBSTACLES_ATTR_EQUAL_INDEX = 477;
}
