/// <summary>
/// Popup ids of GarageUIManager.CompoundSellBuild (passed as the popup type without a cast). Popup ids from 1000
/// up keep clear of the plain numbers (0-65) that other screens pass and that PopupUIManager
/// treats specially (2, 21, 34, 43, 52 hide the close button).
/// </summary>
public static class POPUP_STATE
{
	public const int TUNING_LIMITED = 1501;
	public const int CAR_EXIST = 1502;
	public const int CAR_BUILD = 1503;
}
