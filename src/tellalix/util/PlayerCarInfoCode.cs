namespace tellalix.util
{
	/// <summary>
	/// Keys of a player's car info. The numbers are tellalix.prop's.
	/// </summary>
	public enum PlayerCarInfoCode
	{
		LEVEL = 324,
		TOTAL_EXP = 323,
		LEVEL_MAX = 325,
	}
}
