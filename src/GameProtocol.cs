/// <summary>
/// Property keys of the expert cup infos, requests and answers (passed without a cast). A name
/// repeats a number where it is the same key in another table. The numbers are tellalix.prop's
/// where it names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public static class GameProtocol
{
	public const short RACE_EXPERT_CUP_MIN_CAR_GRADE = 543;
	public const short RACE_EXPERT_CUP_NEED_CUP_KEY = 539;
	public const short RACE_EXPERT_CUP_NO = 531;
	public const short EXPERT_CUP_CLASS_NO = 396;
	public const short EXPERT_CUP_NO = 531;
	public const short EXPERT_CUP_NEED_CUP_KEY = 539;
	public const short EXPERT_CUP_LIMIT_CAR_GRADE = 543;
	public const short EXTRA_TYPE = 16024;
	public const short TOTAL_COUNT = 16025;
	public const short EXPERT_CUP_REMAIN = 533;
}
