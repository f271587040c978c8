/// <summary>
/// Which directions a race may be driven in (TrackProp.ROAD_KIND). ERECT is 1 because RaceManager
/// takes a reverse flag of 1 as the forward direction.
/// </summary>
public enum ESelectableRoadKind
{
	EREKT_EITHER = 0,
	ERECT = 1,
	EREVERCE = 2,
}
