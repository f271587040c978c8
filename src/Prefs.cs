/// <summary>
/// Keys of the race start answers.
/// </summary>
public static class Prefs
{
	/// <summary>
	/// Answer key of the race's server key. The numbers are tellalix.prop's.
	/// </summary>
	public enum Index
	{
		RACE_SERVER_KEY = 732,
	}
}
