/// <summary>
/// Popup ids that the mailbox and the popup manager share, and the bundle and asset names of the
/// screens the mailbox opens. The ids start at 2001, clear of the plain numbers (0-65) the screens
/// pass and of the other popup id holders (1001-1906).
/// </summary>
public static class ApplicationConfig
{
	public const int POPUP_MSG_EMPTY = 2001;
	public const int POPUP_SINGLE = 2002;
	public const int POPUP_ERROR = 2003;
	public const int POPUP_READALL_MESSAGE = 2004;
	public const int POPUP_CLAN_INVITEMESSAGE = 2005;
	public const int POPUP_MISSIONLOBBBY_TROPHY_BUTTON = 2006;
	public const int POPUP_MISSIONRESULT_CRATE = 2007;
	public const int POPUP_CAP_BUY_RUBY = 2008;

	public const string UI_MAIN_BUNDLE = "UIMain";
	public const string UI_MAIN_ASSETNAME = "Main";
	public const string UI_MISSION_BUNDLE = "UIMission";
	public const string UI_MISSION_ASSETNAME = "Mission";
	public const string UI_CLAN_BUNDLE = "UIClan";
	public const string UI_CLAN_INFO = "ClanInfo";
}
