/// <summary>
/// Keys of the player's level and money infos. The numbers are tellalix.prop's where it names the
/// key, otherwise this game's own keys from 16001 up.
/// </summary>
public enum pl
{
	level = 313,
	exp = 312,
	gasoline_tank = 725,
	total_get_star = 16032,
	coin = 315,
	clan_badge = 321,
	gacha_point = 320,
	clover = 730,
}
