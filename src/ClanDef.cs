/// <summary>
/// Results of a clan match (compared with an int without a cast).
/// </summary>
public static class ClanDef
{
	public const int eMatch_Result_Win = 1;
	public const int eMatch_Result_Lose = 2;
	public const int eMatch_Result_Draw = 3;
	public const int eMatch_Result_UnearnedWin = 4;
	public const int eMatch_Result_UnearnedLose = 5;
}
