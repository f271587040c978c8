namespace Common
{
	/// <summary>
	/// Result codes of the server answers and of the connectors' own failures. Success is 1, as the
	/// callers that compare results with a number expect.
	/// </summary>
	public static class ErrorCode
	{
		public const short SUCCESS = 1;

		// Purchase status: a trial purchase, and the first of the codes shown as a failed purchase.
		public const short PAY_ERROR_IS_TRIAL = 9000;
		public const short PAY_ERROR_ITEM_NO = 9001;

		public const short CLOSED_SOCKET = 10001;
		public const short AUTH_CONNECT_FAIL = 10011;
		public const short AUTH_TIMEOUT = 10012;
		public const short AUTH_DESERIALIZE_ERROR = 10013;
		public const short LOBBY_CONNECT_FAIL = 10021;
		public const short LOBBY_TIMEOUT = 10024;
		public const short LOBBY_DESERIALIZE_ERROR = 10025;

		// A data request that the client cannot make.
		public const short SYSTEM_ERROR = 20000;
		public const short WS_PID_ERR = 20001;
		public const short UNDER_MAINTENANCE = 21001;
		public const short VERSION_NOT_MATCH = 21002;
		public const short SESSION_KEY_MISMATCH = 21003;
		public const short PLAYER_BLOCKED = 21004;
		public const short ENUM_MISMATCH = 21006;

		// Server answers: nickname and money, cups, leagues, coupons, gacha, clans, clan missions,
		// special missions.
		public const short NICKNAME_ALREADY_USED = 23003;
		public const short NICKNAME_FILTER_ERROR = 23004;
		public const short COIN_SHORT = 23011;
		public const short INVALID_CUP_NO = 23101;
		public const short RESULT_INVALID_CUP_STARTED_TIME = 23102;
		public const short ERROR_LEAGUE_SEASON_END = 23203;
		public const short RESULT_INVALID_LEAGUE_STARTED_TIME = 23204;
		public const short RESULT_ERROR_LEAGUE_RACE_RANK_SUMMARY_INFO_EMPTY = 23205;
		public const short RESULT_COUPON_NOT_EXIST = 23301;
		public const short RESULT_COUPON_CODE_AVAILABLE_TIME_EXPIRED = 23302;
		public const short RESULT_COUPON_CODE_ALREADY_USED = 23303;
		public const short RESULT_COUPON_CODE_ALREADY_TAKE = 23304;
		public const short RESULT_COUPON_ACQUISITION_MAX = 23305;
		public const short GATCHA_CLOSED_BEFORE_START = 23403;
		public const short GATCHA_CLOSED_AFTER_GACHA = 23404;
		public const short CCN_JOIN_FAIL = 23501;
		public const short SOLO_PLAYING_STATE = 23510;
		public const short WRONG_CLAN_SEASON = 23513;
		public const short CODE_EMPTY_RENT_CAR = 23531;
		public const short FAIL_SIDEROLL_SESSION_END = 23601;
		public const short FAIL_SIDEROLL_SESSION_GET_INFO = 23602;
		public const short RESULT_SPE_INVALID_MISSION_STATUS = 23701;
	}
}
