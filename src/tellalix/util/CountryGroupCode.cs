namespace tellalix.util
{
	/// <summary>
	/// Country groups of the car names.
	/// </summary>
	public enum CountryGroupCode
	{
		NO_GROUP = 0,
		AMERICA_GROUP = 1,
	}
}
