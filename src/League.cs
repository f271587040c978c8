/// <summary>
/// Property key of a league race info. The numbers are tellalix.prop's.
/// </summary>
public static class League
{
	public const short GAME_LEAGUE_RACE_TRACK_INFO_RACE_NO_ATTR_GROW__EQUAL_INDEX = 307;
}
