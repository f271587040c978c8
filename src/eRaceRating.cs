/// <summary>
/// League class rating: 1 up, 0 same, -1 down (LeagueManager.classRatingString).
/// </summary>
public enum eRaceRating
{
	DOWN = -1,
	STAY = 0,
	UP = 1,
}
