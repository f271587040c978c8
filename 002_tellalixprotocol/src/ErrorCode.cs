namespace Common
{
	/// <summary>
	/// Result codes of the server answers and of the connectors' own failures. Success is 1, as the
	/// callers that compare results with a number expect.
	/// </summary>
	public static class ErrorCode
	{
		public const short SUCCESS = 1;

		public const short CLOSED_SOCKET = 10001;
		public const short AUTH_CONNECT_FAIL = 10011;
		public const short AUTH_TIMEOUT = 10012;
		public const short AUTH_DESERIALIZE_ERROR = 10013;
		public const short LOBBY_CONNECT_FAIL = 10021;
		public const short LOBBY_TIMEOUT = 10024;
		public const short LOBBY_DESERIALIZE_ERROR = 10025;

		public const short WS_PID_ERR = 20001;
		public const short UNDER_MAINTENANCE = 21001;
		public const short VERSION_NOT_MATCH = 21002;
		public const short SESSION_KEY_MISMATCH = 21003;
		public const short PLAYER_BLOCKED = 21004;
		public const short ENUM_MISMATCH = 21006;
	}
}
