/// <summary>
/// Cup reward values.
/// </summary>
public static class RewardSummaryInfo
{
	/// <summary>
	/// Kinds of cup rewards and of cup class costs.
	/// </summary>
	public enum ItemType
	{
		CUP_POINT = 1,
		COIN = 2,
		CLOVER = 3,
		GASOLINE = 4,
		COUPON = 5,
		CHANGE_PARTS_FACTORY1 = 6,
		CHANGE_PARTS_FACTORY2 = 7,
		CHANGE_PARTS_FACTORY3 = 8,
		CHANGE_PARTS_FACTORY4 = 9,
	}
}
