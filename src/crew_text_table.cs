/// <summary>
/// Text key of a crew member's info. The numbers are tellalix.prop's.
/// </summary>
public enum crew_text_table
{
	NICKNAME = 403,
}
