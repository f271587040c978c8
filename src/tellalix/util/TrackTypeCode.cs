namespace tellalix.util
{
	/// <summary>
	/// The car sort toggles 1-4 (Toggle-Type1..4), which stand for the flag keys 472-475 in order
	/// as GachaDataManager reads them.
	/// </summary>
	public enum TrackTypeCode
	{
		RACE = 1,
		MARKET = 4,
		FUELING_SYSTEM = 3,
		CHASE_SYSTEM = 2,
	}
}
