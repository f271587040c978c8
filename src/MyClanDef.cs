/// <summary>
/// Property and text keys of a clan's simple info (passed without a cast). The numbers are
/// tellalix.prop's where it names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public static class MyClanDef
{
	public const short eGrade = 15105;
	public const short eRank = 15108;
	public const short ePoint = 15104;
	public const short eMatchPoint = 15126;
	public const short eTotalWin = 15111;
	public const short eTotalContWin = 15120;
	public const short eTotalLose = 15113;
	public const short ePrevRank = 16016;
	public const short eKillCount = 16017;
	public const short eBattlePoint = 16018;
	public const short eName = 15107;
}
