/// <summary>
/// Keys of the player's level and money infos. The numbers are tellalix.prop's.
/// </summary>
public enum pl
{
	level = 313,
	exp = 312,
	gasoline_tank = 725,
	total_get_star = 314,
	coin = 315,
	clan_badge = 321,
	gacha_point = 320,
	clover = 730,
}
