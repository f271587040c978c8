namespace tellalix.util
{
	/// <summary>
	/// Request keys of the garage requests. The numbers are tellalix.prop's where it names the
	/// key, otherwise this game's own keys from 16001 up.
	/// </summary>
	public enum RequestInfoCode
	{
		CAR_INFO = 303,
		ENVIRONMENT = 16038,
		ITEM_NO = 309,
		PRICE = 366,
		CARD_NO = 302,
		MONEY = 370,
		GASOLINE_CAPACITY = 725,
		TUTORIAL = 761,
	}
}
