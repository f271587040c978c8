/// <summary>
/// Keys of the player's crew set info that the Bluetooth race start reads. The numbers are
/// tellalix.prop's where it names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public enum crew_set_table
{
	CREW_LEVEL = 685,
	WIN_COUNT = 16003,
}
