/// <summary>
/// Keys of crew state infos.
/// </summary>
public static class GameConfigConst
{
	/// <summary>
	/// Keys of the engineer's state info: the card price reduction in 1/10000. The numbers are
	/// tellalix.prop's.
	/// </summary>
	public enum ENGINEER_CHAIR_INFO
	{
		PRICE_REDUCTION_RATE = 702,
	}
}
