/// <summary>
/// Request key that DataManager's requests set to 1. The numbers are this game's own keys, from
/// 16001 up.
/// </summary>
public enum request
{
	opt = 16037,
}
