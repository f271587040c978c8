/// <summary>
/// Keys of the stage tables that the mission screen reads.
/// </summary>
public static class GameDbDefine
{
	/// <summary>
	/// Keys of a stage's unlock info. The numbers are tellalix.prop's.
	/// </summary>
	public static class GamePropGameStageUnlockInfo
	{
		public const short STAGE_STATE = 603;
	}

	/// <summary>
	/// Keys of a player's stage info. The numbers are tellalix.prop's.
	/// </summary>
	public static class GamePropPlayerStageInfo
	{
		public const short COUNT = 358;
		public const short ACHIEVE_COUNT = 561;
	}

	/// <summary>
	/// Keys of a player's current stage info. The numbers are tellalix.prop's where it names the
	/// key, otherwise this game's own keys from 16001 up.
	/// </summary>
	public static class GamePropPlayerStageCurrentInfo
	{
		public const short STAGE = 605;
		public const short RACE_COUNT = 16023;
	}
}
