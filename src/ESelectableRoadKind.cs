/// <summary>
/// The road of a race or practice track (TrackProp.ROAD_KIND): 1 on-road, 2 off-road, 3 both, as
/// UIPracticeMain and the cup list read it.
/// </summary>
public enum ESelectableRoadKind
{
	ERECT = 1,
	EREVERCE = 2,
	EREKT_EITHER = 3,
}
