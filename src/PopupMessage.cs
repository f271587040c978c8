/// <summary>
/// What the OK button of a clan screen's error popup leads to (passed as the popup id).
/// </summary>
public static class PopupMessage
{
	public enum PopupType
	{
		POPUP_BACK = 2101,
		DEFAULT,
		DIALOG_MAIN,
		DIALOG_CLANNER,
	}
}
