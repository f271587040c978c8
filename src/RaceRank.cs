/// <summary>
/// The rank of a cleared mission race (the stage rank 1-5 of the server, S first); OVER is the
/// rank beyond S.
/// </summary>
public enum RaceRank
{
	RACERANK_OVER = 0,
	RACERANK_S = 1,
	RACERANK_A = 2,
	RACERANK_B = 3,
	RACERANK_C = 4,
}
