/// <summary>
/// Kind of the daily quest (eProp.TYPE).
/// </summary>
public enum eDailyMissionType
{
	DAILY_MISSION_NORMAL = 1,
	DAILY_MISSION_LEAGUE = 2,
	DAILY_MISSION_CUP = 3,
}
