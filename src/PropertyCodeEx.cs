/// <summary>
/// Property and text keys of a message box message. The numbers are tellalix.prop's where it names
/// the key, otherwise this game's own keys from 16001 up.
/// </summary>
public enum PropertyCodeEx
{
	CDN_MAILBOX_MSG_TYPE = 572,
	MSGBOX_NO = 571,
	CDN_MAILBOX_ENDTIME = 16027,
	CDN_MAILBOX_TITLE = 576,
	CDN_MAILBOX_SUBTITLE = 577,
	CDN_MAILBOX_BODY = 574,
}
