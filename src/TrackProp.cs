/// <summary>
/// Keys of the stage, mission, clan mission, cup, expert cup and league race infos that
/// GarageUIManager.6 reads. The numbers are tellalix.prop's.
/// </summary>
public enum TrackProp
{
	ROAD_KIND = 476,
	WEATHER = 182,
	CUP_CAR_CLASS = 543,
}
