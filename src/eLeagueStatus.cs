/// <summary>
/// League progress (LeagueManager.LeagueProgress, the league service type of the summary answer):
/// 0 before, 1 the amateur league finished (the main league: UIMain reads its division and opens
/// the League screen), 2 the amateur league running, 3 ready.
/// </summary>
public enum eLeagueStatus
{
	BEBORE_AND_NOT_EMPTY = 0,
	FINISH = 1,
	RUNNING = 2,
	READY = 3,
}
