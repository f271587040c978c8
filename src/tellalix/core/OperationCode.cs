namespace tellalix.core
{
	/// <summary>
	/// Operation of a friend request, sent under request key 5 where other requests send 1, so it
	/// stays non-zero.
	/// </summary>
	public enum OperationCode
	{
		OC_GAME_INVITE_GIFT_REWARD_TABLE = 1,
		OC_INVITE_LIST = 2,
	}
}
