/// <summary>
/// Request, answer and text keys of the player info request at log-in. The numbers are
/// tellalix.prop's where it names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public enum PROPERTYTABLE
{
	PLAYER_INVITE_FRIEND = 855,
	REFERENCE_PLAYER_LEVEL_INFO = 16026,
	INFO_TUTORIAL_MAINMENU = 761,
	INFO_TUTORIAL_RACE = 762,
	INFO_TUTORIAL_GACHA = 763,
	TITLE_INFO_BERTH_CAR_NO = 555,
	LEAGUE_PROGRESS_INFO = 794,
	GAME_INFO_LEAGUE_PROGRESS = 623,
	GAME_INFO_CUP_PROGRESS = 624,
	GAME_INFO_CLAN_PROGRESS = 625,
	PLAYER_NICKNAME = 403,
}
