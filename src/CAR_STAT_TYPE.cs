/// <summary>
/// Keys of a car's level stats that the compound result shows: the speed, nitro, grip 1-3 and
/// accel 1-3 keys that GarageUIManager.CarList shows a car with. The numbers are tellalix.prop's.
/// </summary>
public enum CAR_STAT_TYPE
{
	TOP_SPEED = 449,
	MAX_FUEL = 450,
	ON1_ROAD = 441,
	ON1_RAIN = 442,
	ON2_ROAD = 443,
	OFF1_ROAD = 444,
	OFF1_RAIN = 445,
	OFF2_ROAD = 446,
}
