/// <summary>
/// Keys of the stage, mission, clan mission, cup, expert cup and league race infos that
/// GarageUIManager.EffectsAndRaceSetup reads. The numbers are tellalix.prop's.
/// </summary>
public enum TrackProp
{
	ROAD_KIND = 476,
	WEATHER = 182,
	CUP_CAR_CLASS = 543,
}
