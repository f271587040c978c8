/// <summary>
/// Key of a special mission info. The numbers are tellalix.prop's.
/// </summary>
public enum missionPropKey
{
	MPN_no_key = 305,
}
