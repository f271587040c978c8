/// <summary>
/// Popup ids of the mission result screen's tuning-tutorial offer and race error popup.
/// </summary>
public static class AdvertisementManager
{
	public enum POPUP_TYPE
	{
		RESULT_TUNING_START = 2201,
		ERROR_RACE,
	}
}
