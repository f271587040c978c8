namespace tellalix.util
{
	/// <summary>
	/// Keys of a car's four road-type flags in track type order 0-3
	/// (GarageDataManager.GetCarTypeList). The numbers are tellalix.prop's.
	/// </summary>
	public enum TableCode
	{
		MILEAGE = 472,
		FINANCE = 474,
		POLICE = 473,
		DRIVING = 475,
	}
}
