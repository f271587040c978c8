/// <summary>
/// League progress while the main league is running (eLeagueStatus.FINISH, the league service
/// type; the race start then reads the main league's info).
/// </summary>
public enum League_Contest_Progress
{
	CONTEST = 1,
}
