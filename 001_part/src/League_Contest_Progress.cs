/// <summary>
/// League progress while the main league is running (eLeagueStatus.RUNNING, the league service
/// type).
/// </summary>
public enum League_Contest_Progress
{
	CONTEST = 4,
}
