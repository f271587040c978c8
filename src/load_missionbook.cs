/// <summary>
/// Keys of the mission info (passed without a cast). The numbers are tellalix.prop's where it
/// names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public static class load_missionbook
{
	public const short ID = 305;
	public const short REFRESH_TIME = 16028;
}
