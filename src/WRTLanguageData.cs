/// <summary>
/// Language values.
/// </summary>
public static class WRTLanguageData
{
	/// <summary>
	/// Language codes sent at log-in (AuthConnector.languageCode). The numbers are
	/// tellalix.prop's.
	/// </summary>
	public enum LanguageCode
	{
		LANGUAGE_ENGLISH = 15301,
		LANGUAGE_KOREAN = 15302,
		LANGUAGE_JAPANESE = 15303,
		LANGUAGE_CHINESE = 15304,
		LANGUAGE_FRANCE = 15305,
		LANGUAGE_GERMAN = 15306,
		LANGUAGE_ITALY = 15307,
		LANGUAGE_SPANISH = 15308,
		LANGUAGE_CHINESE2 = 15309,
	}
}
