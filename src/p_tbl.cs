/// <summary>
/// Keys of the game config, the game const table answer, and the tutorial and crew set requests.
/// The numbers are tellalix.prop's where it names the key, otherwise this game's own keys from
/// 16001 up.
/// </summary>
public enum p_tbl
{
	slot = 24105,
	clan_member_max = 22801,
	clan_make_cost_badge = 16029,
	clan_make_cost_coin = 22800,
	clan_mission_bonus_time = 20022,
	gacha_continue_bonus = 20016,
	change_nickname_cost = 22400,
	game_const_table_checksum = 802,
	game_const_table_ver = 801,
	tutorial_flag = 761,
	crew_max_level_setting_2 = 16030,
	crew_max_level_setting_3 = 16031,
	crew_max_level_setting_4 = 16032,
	crew_set_table_1 = 688,
	crew_set_table_2 = 689,
	crew_set_table_3 = 690,
	crew_set_table_4 = 691,
}
