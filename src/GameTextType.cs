/// <summary>
/// Text keys of a league rank info. The numbers are tellalix.prop's.
/// </summary>
public enum GameTextType
{
	NICKNAME = 403,
	COUNTRY = 356,
}
