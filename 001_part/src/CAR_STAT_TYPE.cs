/// <summary>
/// Keys of a car's level stats that the compound result shows. The numbers are tellalix.prop's
/// where it names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public enum CAR_STAT_TYPE
{
	TOP_SPEED = 16003,
	MAX_FUEL = 722,
	ON1_ROAD = 472,
	ON1_RAIN = 474,
	ON2_ROAD = 16004,
	OFF1_ROAD = 473,
	OFF1_RAIN = 475,
	OFF2_ROAD = 16005,
}
