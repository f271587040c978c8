/// <summary>
/// Which player level infos the player info request asks for
/// (PROPERTYTABLE.REFERENCE_PLAYER_LEVEL_INFO).
/// </summary>
public enum INFO_LEVEL
{
	LEVEL_1 = 1,
}
