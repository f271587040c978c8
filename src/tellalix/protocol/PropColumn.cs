namespace tellalix.protocol
{
	/// <summary>
	/// Keys of the request and answer property tables used by the login and lobby connectors. Where
	/// tellalix.prop already names the same key, its number is used.
	/// </summary>
	public static class PropColumn
	{
		public const short platformno = tellalix.prop.platform_no;
		public const short version = tellalix.prop.client_ver;
		public const short session_id = tellalix.prop.as_session_id;
		public const short ls_session_id = tellalix.prop.ls_session_id;
		public const short tcp_port = tellalix.prop.lobby_port;
		public const short language_code = tellalix.prop.lang_no;
		public const short table_version = tellalix.prop.game_const_table_ver;
		public const short chat_session_id = 122;
		public const short session_key_new = 123;
		public const short is_first_login = 124;
		public const short session_flag = 125;
	}

	/// <summary>
	/// Keys of the request and answer text tables used by the login and lobby connectors.
	/// </summary>
	public static class TextColumn
	{
		public const short client_error_log = tellalix.prop.crash_log;
		public const short device_id = tellalix.prop.device_id;
		public const short device_model = tellalix.prop.device_model;
		public const short device_os = tellalix.prop.os_ver;
		public const short country_code = tellalix.prop.country_code;
		public const short nickname = tellalix.prop.nickname;
		public const short session_key = tellalix.prop.session_key;
	}

	/// <summary>
	/// Values of the session_flag property.
	/// </summary>
	public static class PropDef
	{
		public const int SESSION_RECONNECTION = 1;
	}
}
