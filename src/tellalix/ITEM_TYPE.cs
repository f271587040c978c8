namespace tellalix
{
	/// <summary>
	/// Kinds of a cup's cost, retry item and reward (game_cup_info's retry item key, the history's
	/// cost key).
	/// </summary>
	public enum ITEM_TYPE
	{
		NONE = 0,
		COIN = 1,
		GEM = 2,
	}
}
