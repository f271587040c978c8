namespace tellalix.protocol
{
/// <summary>
/// The item kinds a special mission's bonus pack can hold.
/// </summary>
public static class game_coupon_pack_product_info
{
	public enum ITEM_TYPE
	{
		COUPON = 1,
		CLOVER = 2,
		TROPHY = 3,
	}
}
}
