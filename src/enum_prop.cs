/// <summary>
/// Property and text keys of the clan detail request, clan infos and member infos. The numbers are
/// tellalix.prop's where it names the key, otherwise this game's own keys from 16001 up.
/// </summary>
public enum enum_prop
{
	CLAN_SEASON_NO = 15124,
	CLAN_MATCH_RESULT = 15125,
	USER_LIST_SORT = 16012,
	CLAN_TOTAL_MEMBER = 22801,
	CLAN_MEMBER_CNT = 15130,
	GUILD_OKDOL_DUEL_CAR = 303,
	USER_CAR_LEVEL = 324,
	USER_WIN_TOTAL = 15127,
	USER_RECORD_LOSE = 15128,
	POINT_TOTAL = 15126,
	POINT_REVENGE = 15129,
	USER_RANK = 16013,
	USER_LOGIN_ELAPSE_TIME = 16014,
	USER_NICKNAME = 403,
	CLAN_FLAG = 16015,
	CLAN_WELCOME = 15109,
	CLAN_GRADE = 15105,
}
