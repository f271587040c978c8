/// <summary>
/// Friend invitation values.
/// </summary>
public static class ProtocolDefine
{
	/// <summary>
	/// The channel a friend was invited through.
	/// </summary>
	public enum FRIEND_INVITE_CHANAEL
	{
		SMS = 1,
		KAKAOTALK = 2,
		LINE = 3,
		IMESSAGE = 4,
		EMAIL = 5,
		FACEBOOK = 6,
	}
}
