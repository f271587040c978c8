namespace tellalix.protocol
{
/// <summary>
/// Keys of a stage race's progress entry (player_stage_current_info) that the game reads by name.
/// </summary>
public static class game_player_stage_current_data
{
	public enum PropTableIndex
	{
		// the rank of the race, the key StageManager reads it under (0: not ranked yet)
		RACE_RANK = 606,
	}
}
/// <summary>
/// Keys of a mission race's progress entry (player_mission_progress_race_info) that the game reads
/// by name; the same keys as a stage race.
/// </summary>
public static class game_player_extra_stage_current_data
{
	public enum PropTableIndex
	{
		RACE_RANK = game_player_stage_current_data.PropTableIndex.RACE_RANK,
	}
}
}
