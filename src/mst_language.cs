/// <summary>
/// Language of the message box texts. The numbers are tellalix.prop's.
/// </summary>
public enum mst_language
{
	MST_LANG_KOR = 15302,
}
