/// <summary>
/// Shop product numbers of the gem and monthly packs that the main screen opens (tellalix.prop's
/// product band, 22301-22399).
/// </summary>
public enum eMoneyNo
{
	GEM_10000 = 22301,
	MONTHLY_PACK = 22302,
}
