namespace tellalix.protocol
{
/// <summary>
/// Keys of the cup join answer's property table that the game reads by name.
/// </summary>
public static class player_cup_join_info
{
	public static class player_cup_join_info_field
	{
		// the achievement the join earned (0: none)
		public const short TI = tellalix.prop.google_achieve_no;
	}
}
}
