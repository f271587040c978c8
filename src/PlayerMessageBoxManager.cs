/// <summary>
/// Message box values.
/// </summary>
public static class PlayerMessageBoxManager
{
	/// <summary>
	/// Kinds of message box messages (PropertyCodeEx.CDN_MAILBOX_MSG_TYPE).
	/// </summary>
	public enum MSG_TYPE
	{
		REWARD = 1,
		REWARD_NO_REPLY = 2,
		REWARD_NEED_REPLY = 3,
		INVITE_CLAN = 4,
		BATTLE_RESULT = 5,
	}
}
