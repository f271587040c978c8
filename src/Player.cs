/// <summary>
/// Property and text keys of the player's crew set, ghost play table and the other racers'
/// position infos (the crew-set keys are read from both). The numbers are tellalix.prop's.
/// </summary>
public static class Player
{
	public const short PLAYER_CREW_SET_INFO_DRIVER_NO_EQUAL_INDEX = 688;
	public const short PLAYER_CREW_SET_INFO_MECHANIC_NO_EQUAL_INDEX = 689;
	public const short PLAYER_GHOST_PLAY_TABLE_CAR_NO_ATTR_EQUAL_INDEX = 303;
	public const short PLAYER_GHOST_PLAY_TABLE_POSITION_ATTR_EQUAL_INDEX = 363;
	public const short PLAYER_GHOST_PLAY_TABLE_DRIVER_NO_EQUAL_INDEX = 688;
	public const short PLAYER_GHOST_PLAY_TABLE_USER_NAME_EQUAL_INDEX = 403;
	public const short PLAYER_POSITION_CAR_INFO_USER_ID_H_EQUAL_INDEX = 213;
	public const short PLAYER_POSITION_CAR_INFO_USER_ID_L_EQUAL_INDEX = 212;
	public const short PLAYER_POSITION_CAR_INFO_USER_NAME_EQUAL_INDEX = 403;
}
