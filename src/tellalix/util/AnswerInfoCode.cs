namespace tellalix.util
{
	/// <summary>
	/// Answer keys of the garage answers. The numbers are tellalix.prop's where it names the key,
	/// otherwise this game's own keys from 16001 up.
	/// </summary>
	public enum AnswerInfoCode
	{
		ACHIEVE_TYPE = 16033,
		CARD_NO = 302,
		TUTORIAL = 761,
		TUTORIAL_EX = 762,
		ONLINE_COUNT = 15116,
		SEND_VALUE = 16034,
	}
}
