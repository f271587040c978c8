namespace tellalix.util
{
	/// <summary>
	/// Request keys of the requests; most requests set ENVIRONMENT to 1. The numbers are
	/// tellalix.prop's.
	/// </summary>
	public enum RequestInfoCode
	{
		CAR_INFO = 555,
		ENVIRONMENT = 5,
		ITEM_NO = 309,
		PRICE = 366,
		CARD_NO = 302,
		MONEY = 370,
		GASOLINE_CAPACITY = 725,
		TUTORIAL = 761,
	}
}
