namespace tellalix.proto
{
	/// <summary>
	/// Popup id of GarageUIManager.Tuning's plain OK popups. Popup ids from 1000 up keep clear of the
	/// plain numbers (0-65) that other screens pass and that PopupUIManager treats specially (2,
	/// 21, 34, 43, 52 hide the close button).
	/// </summary>
	public enum EDefaultButton
	{
		DEFAULT_BUTTON_OK = 1601,
	}
}
