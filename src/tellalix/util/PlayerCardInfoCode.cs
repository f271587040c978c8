namespace tellalix.util
{
	/// <summary>
	/// Key of a player's card info: how many the player has. The numbers are tellalix.prop's.
	/// </summary>
	public enum PlayerCardInfoCode
	{
		VALUE = 651,
	}
}
