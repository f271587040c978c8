/// <summary>
/// Kinds of crew: the keys of a player's crew table.
/// </summary>
public enum crew_kind
{
	DRIVER = 1,
	MECHANIC = 2,
}
