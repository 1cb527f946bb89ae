// Stand-in for the Localization package: its language codes (the shipped ones) and the device language.

/// <summary>
/// The codes of the shipped languages.
/// </summary>
public enum LanguageCode
{
	EN,
	DE
}

public static class Language
{
	/// <summary>
	/// The device's language; this host's device language is English.
	/// </summary>
	public static LanguageCode CurrentLanguage()
	{
		return LanguageCode.EN;
	}
}
