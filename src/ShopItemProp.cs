/// <summary>
/// Key of a race item's shop info: its price (the key GarageUIManager.RaceStart reads as 513). The numbers
/// are tellalix.prop's.
/// </summary>
public enum ShopItemProp
{
	PURCHASE_PRICE = 513,
}
