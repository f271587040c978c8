/// <summary>
/// Clear conditions of a mission race (the race mode value of its race info). They equal the
/// mission modes of RaceMode, which BaseGameLogic turns into MISSION_CODE_1-5.
/// </summary>
public static class Mission
{
	public const int CLEAR_CONDITION_NORMAL = 1;
	public const int CLEAR_CONDITION_TIME_EXTEND = 2;
	public const int CLEAR_CONDITION_DROPOUT = 3;
	public const int CLEAR_CONDITION_BOSS = 4;
	public const int CLEAR_CONDITION_WRONG_WAY = 5;
}
