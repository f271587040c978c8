/// <summary>
/// Property and text keys of a league history rank. The numbers are tellalix.prop's.
/// </summary>
public enum LeagueCommonProps
{
	PLAYER_NO_TEXT_0 = 213,
	PLAYER_NO_TEXT_1 = 212,
	NICKNAME_0 = 403,
	POINT_1 = 405,
	CAR_NO_2 = 303,
	CATALOG_LEVEL_2 = 324,
	COUNTRY_CODE_2 = 356,
}
