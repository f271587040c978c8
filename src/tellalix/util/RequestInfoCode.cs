namespace tellalix.util
{
	/// <summary>
	/// Request keys of the garage requests; ENVIRONMENT is key 5, which the other managers set to
	/// 1 as a plain number. The numbers are tellalix.prop's.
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
