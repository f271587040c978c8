/// <summary>
/// Key of the manager's state info: the item price reduction in 1/10000. The numbers are
/// tellalix.prop's.
/// </summary>
public enum PropKind
{
	MANAGER_BUY_COIN_RATE = 707,
}
