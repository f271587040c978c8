/// <summary>
/// Property keys of a crew member's info. The numbers are tellalix.prop's where it names the key,
/// otherwise this game's own keys from 16001 up.
/// </summary>
public enum crew_prop_table
{
	SKIND = 16022,
	LEVEL = 685,
	ICON = 16023,
	FAME = 16024,
	STATE = 16025,
}
