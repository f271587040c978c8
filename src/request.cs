/// <summary>
/// Request key that DataManager's requests set to 1: key 5, which the other managers write as a
/// plain number. The numbers are tellalix.prop's.
/// </summary>
public enum request
{
	opt = 5,
}
