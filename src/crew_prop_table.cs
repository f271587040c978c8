/// <summary>
/// Property keys of a crew member's info. The numbers are tellalix.prop's where it names the key,
/// otherwise this game's own keys from 16001 up.
/// </summary>
public enum crew_prop_table
{
	SKIND = 16019,
	LEVEL = 685,
	ICON = 16020,
	FAME = 16021,
	STATE = 16022,
}
