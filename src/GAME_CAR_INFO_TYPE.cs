/// <summary>
/// Keys of the four road-type flags of a car (1 when the car suits that road; track types 0-3 in
/// this order). The numbers are tellalix.prop's.
/// </summary>
public enum GAME_CAR_INFO_TYPE
{
	ON1_ROAD = 472,
	ON1_RAIN = 474,
	OFF1_ROAD = 473,
	OFF1_RAIN = 475,
}
