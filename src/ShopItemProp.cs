/// <summary>
/// Key of a race item's shop info: its price. The numbers
/// are tellalix.prop's.
/// </summary>
public enum ShopItemProp
{
	PURCHASE_PRICE = 513,
}
