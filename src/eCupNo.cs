/// <summary>
/// Cup class numbers of the easy and the daily cup, which the main screen shows one at a time.
/// </summary>
public enum eCupNo
{
	CUP_EASY = 1,
	CUP_DAILY = 2,
}
