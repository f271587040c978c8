/// <summary>
/// Button labels; the name is the Localization key.
/// </summary>
public enum POPUP_BTN_LABEL
{
	OK,
	CANCEL,
}
