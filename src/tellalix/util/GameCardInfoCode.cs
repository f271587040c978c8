namespace tellalix.util
{
	/// <summary>
	/// Key of a card's game info: its price. The numbers are tellalix.prop's.
	/// </summary>
	public enum GameCardInfoCode
	{
		PRICE = 366,
	}
}
