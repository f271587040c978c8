/// <summary>
/// Tutorial and league progress values that the main menu compares.
/// </summary>
public static class Define
{
	/// <summary>
	/// Tutorial states (DataManager.tutorial): 10 the first mission race, 11 its result read and
	/// the skip pending.
	/// </summary>
	public enum FirstTutorialPlay
	{
		Training = 10,
		Final = 11,
	}

	/// <summary>
	/// League progress of the main league (eLeagueStatus.FINISH); others are the amateur league.
	/// </summary>
	public enum LeagueProgress
	{
		Professional = 1,
	}
}
