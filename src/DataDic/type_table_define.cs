namespace DataDic
{
	/// <summary>
	/// Property and text keys of the league infos, rank infos, requests and answers (passed
	/// without a cast). A name repeats a number where it is the same key in another table. The
	/// numbers are tellalix.prop's where it names the key, otherwise this game's own keys from
	/// 16001 up.
	/// </summary>
	public static class type_table_define
	{
		public const short game_league_info_close_date = 359;
		public const short game_league_info_league_no = 306;
		public const short game_league_info_current_time = 622;
		public const short player_league_rank_info_point = 405;
		public const short player_league_rank_info_account_no_high = 213;
		public const short player_league_rank_info_account_no_low = 212;
		public const short player_league_rank_info_race_time = 361;
		public const short player_league_rank_info_class_rating = 410;
		public const short player_league_rank_info_nickname = 403;
		public const short player_league_rank_info_race_date = 16035;
		public const short player_league_race_rank_info_account_no_high = 213;
		public const short player_league_race_rank_info_account_no_low = 212;
		public const short player_league_race_rank_info_money = 16036;
		public const short player_league_race_rank_info_race_time = 361;
		public const short player_league_race_rank_info_num_of_rank = 434;
		public const short player_league_race_rank_info_race_status = 16037;
		public const short player_league_race_rank_info_nickname = 403;
		public const short player_league_race_rank_info_race_date = 16035;
		public const short request_info_league_no = 306;
		public const short request_info_num_of_data = 16038;
		public const short request_info_need_class_reward = 16039;
		public const short request_info_need_amateur_league_info = 16040;
		public const short request_info_class_no = 396;
		public const short answer_info_service_type = 793;
		public const short answer_info_class_no = 396;
		public const short answer_info_last_class_no = 795;
		public const short answer_info_daily_duty_type = 796;
		public const short answer_info_daily_duty_days = 797;
		public const short answer_info_daily_duty_rank = 798;
		public const short answer_info_league_group_no = 400;
	}
}
