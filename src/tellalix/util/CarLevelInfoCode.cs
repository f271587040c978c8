namespace tellalix.util
{
	/// <summary>
	/// Key of a car level info: the experience the level needs. The numbers are tellalix.prop's.
	/// </summary>
	public enum CarLevelInfoCode
	{
		EXP = 323,
	}
}
