namespace tellalix.protocol
{
/// <summary>
/// Keys of the cup rank summary answer's property table that the game reads by name.
/// </summary>
public static class player_cup_rank_summary_info
{
	public static class player_cup_rank_summary_info_field
	{
		// the player's current class
		public const short CP = tellalix.prop.class_no;
		// the player's season points
		public const short PT = tellalix.prop.point;
	}
}
}
