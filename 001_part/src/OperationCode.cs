namespace tellalix.core
{
	/// <summary>
	/// Operation of a friend request, sent under request key 5.
	/// </summary>
	public enum OperationCode
	{
		OC_GAME_INVITE_GIFT_REWARD_TABLE = 1,
		OC_INVITE_LIST = 2,
	}
}
