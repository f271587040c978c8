namespace tellalix.shared
{
	public static class NetConst
	{
		/// <summary>
		/// Login answer results that are not failures, in the same short code space as Common.ErrorCode.
		/// </summary>
		public static class ReasonCode
		{
			/// <summary>
			/// The auth server knows no player for the login: the client goes on to nickname creation.
			/// </summary>
			public const short REASON_NEW_LOGIN = 21007;
		}
	}
}
