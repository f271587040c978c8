/// <summary>
/// The car road-type keys that suit a practice track (on-road, on-road rain, off-road, off-road
/// rain). The numbers are tellalix.prop's.
/// </summary>
public enum race_CarPropertyBackbone
{
	CPK_MOD_ROAD_EASY = 472,
	CPK_MOD_ROAD_EASY_ADD2 = 474,
	CPK_MOD_EXTREME_EASY = 473,
	CPK_MOD_EXTREME_EASY_ADD2 = 475,
}
