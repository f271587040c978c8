namespace tellalix.util
{
	/// <summary>
	/// Key of a clan rent car info: the member's title car. The
	/// numbers are tellalix.prop's.
	/// </summary>
	public enum PlayerClanRentCarInfoCode
	{
		CAR_NO = 555,
	}
}
