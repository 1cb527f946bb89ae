/*
 * Stores localization options as a Unity asset. Maps an uppercased code string to the LanguageCode
 * member of that name, and logs and returns EN when none matches.
 */
using UnityEngine;
using System;

[Serializable]
public class LocalizationSettings : ScriptableObject
{

	public bool useSystemLanguagePerDefault = true;
	public string[] sheetTitles;
	public string defaultLangCode = "EN";

	public static LanguageCode GetLanguageEnum(string langCode)
	{
		langCode = langCode.ToUpper();
		foreach(LanguageCode lang in Enum.GetValues(typeof(LanguageCode)))
		{
			if(lang+string.Empty == langCode)
			{
				return lang;
			}
		}
		ZedLogger.LogError("ERORR: There is no language: ["+langCode+"]");
		return LanguageCode.EN;
	}

}
