/// <summary>
/// Item conversion sent with the main screen requests (eProp.CONVER_TYPE).
/// </summary>
public enum eItemConver
{
	ITEM_CONVER_MINUS = 1,
}
