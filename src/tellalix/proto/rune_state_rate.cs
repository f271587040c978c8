namespace tellalix.proto
{
	/// <summary>
	/// The last digit of a card number: 1 the normal card of a car, 2 its special card
	/// (GarageDataManager.GetCardBGName).
	/// </summary>
	public enum rune_state_rate
	{
		RUNE_TYPE_NM = 1,
		RUNE_TYPE_SP = 2,
	}
}
