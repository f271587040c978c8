/// <summary>
/// Popup ids of the item slot purchase.
/// </summary>
public static class GlobalConst
{
	/// <summary>
	/// Popup id of the slot purchase popup. Popup ids from 1000 up keep clear of the plain numbers
	/// (0-65) that other screens pass and that PopupUIManager treats specially (2, 21, 34, 43, 52
	/// hide the close button).
	/// </summary>
	public enum POOPUP_RESULT
	{
		BUY_SLOT_3_COIN = 1701,
	}
}
