/// <summary>
/// Whether the player came by a friend's invitation (PROPERTYTABLE.PLAYER_INVITE_FRIEND).
/// </summary>
public enum FRIEND
{
	NOT_INVITED_USER = 0,
	INVITED_USER = 1,
}
