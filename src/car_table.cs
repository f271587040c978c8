/// <summary>
/// Keys of a player's car info that the race starts read. The numbers are tellalix.prop's.
/// </summary>
public enum car_table
{
	LEVEL = 324,
	CLASS = 721,
	USE_SLOT_LV = 733,
}
