/// <summary>
/// Property keys of a clan mission race info. The numbers are tellalix.prop's.
/// </summary>
public static class ClanMission
{
	public const short GAME_CLAN_MISSION_RACE_INFO_TRACK_NO_EQUAL_INDEX = 308;
	public const short GAME_CLAN_MISSION_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX = 191;
	public const short GAME_CLAN_MISSION_RACE_INFO_WEATHER_EQUAL_INDEX = 182;
	public const short GAME_CLAN_MISSION_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX = 477;
}
