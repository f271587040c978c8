/// <summary>
/// Request key of the profile request asking for the crew table (sent as an sbyte, so it stays
/// below 128).
/// </summary>
public enum PlayerTableType
{
	GD = 7,
}
