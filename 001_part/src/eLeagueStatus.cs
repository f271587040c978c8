/// <summary>
/// League progress (LeagueManager.LeagueProgress, the league service type of the summary answer):
/// 0 before, 1 season finished, 2 amateur league, 3 ready, 4 main league running.
/// </summary>
public enum eLeagueStatus
{
	BEBORE_AND_NOT_EMPTY = 0,
	FINISH = 1,
	READY = 3,
	RUNNING = 4,
}
