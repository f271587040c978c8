/// <summary>
/// Popup ids of the race start errors in GarageUIManager.RaceInit. Popup ids from 1000 up keep clear of
/// the plain numbers (0-65) that other screens pass and that PopupUIManager treats specially (2,
/// 21, 34, 43, 52 hide the close button).
/// </summary>
public enum POPUP_TAKE_A_LOOK_OP
{
	PHASE_CHANGE = 1801,
	PHASE_CHANGE_1 = 1802,
	INVALID_MODE_VERSION = 1803,
	SELECTED_SPECIAL_MISSION_DESTROYED = 1804,
}
