namespace tellalix.protocol
{
/// <summary>
/// Keys of the notice message request's property table.
/// </summary>
public static class req_ls_player_notice_message_info
{
	public static class ETellalixProp
	{
		// the most notices the client takes at once
		public const short ERP_MAXNOTICE = tellalix.prop.notice_max_user_activity_count;
		// the product the notices are for
		public const short ERP_PRODUCT = tellalix.prop.product_no;
	}
}
}
