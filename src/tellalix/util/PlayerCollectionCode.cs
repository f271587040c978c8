namespace tellalix.util
{
	/// <summary>
	/// The last digit of the first card of a car in the collection.
	/// </summary>
	public enum PlayerCollectionCode
	{
		FIRST = 1,
	}
}
