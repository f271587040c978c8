namespace DataDic
{
	/// <summary>
	/// League service types of the summary answer (compared with an int without a cast); they are
	/// league progress values (eLeagueStatus), which LeagueManager reads as 1 the main league and
	/// 2 the amateur league.
	/// </summary>
	public static class eLeagueType
	{
		public const int ELEAGUE_SERVICE_TYPE_AMATEUR = 2;
		public const int ELEAGUE_SERVICE_TYPE_LEAGUE = 1;
	}
}
