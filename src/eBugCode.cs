/// <summary>
/// Popup ids of the main screen. Those of the popups it opens with a plain number (quit 54, log-out
/// 55, league entry 57) are that number; the others from 1000 up keep clear of the plain numbers
/// (0-65) that other screens pass and that PopupUIManager treats specially (2, 21, 34, 43, 52 hide
/// the close button).
/// </summary>
public enum eBugCode
{
	DISCONNECT_GAME = 1901,
	SINGLE_UPDATE = 1902,
	REQUEST_FAIL = 1903,
	LOG_OUT = 55,
	LEAGUE_ENTRY = 57,
	QUIT_GAME = 54,
}
