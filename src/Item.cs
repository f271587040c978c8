/// <summary>
/// Race item numbers that RaceManager turns on for a race. The numbers are tellalix.prop's.
/// </summary>
public static class Item
{
	public const short NITRO_CHARGER = 22602;
	public const short NITRO_TANK = 22603;
	public const short CHEER_TIRE = 22604;
}
