namespace tellalix.Rpc
{
	/// <summary>
	/// Product numbers the notice message request sends, so the server picks this game's notices.
	/// </summary>
	public enum EGameProduct
	{
		EMP_HERO_PC_RPGTEST = 1,
	}
}
