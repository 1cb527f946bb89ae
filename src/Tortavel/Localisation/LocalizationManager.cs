using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Tortavel.Localisation
{
	/// <summary>
	/// Gives the texts of the current language from the sheets under Resources/Languages/CODE/.
	/// Starts in the device language when it is shipped, else in English.
	/// </summary>
	public class LocalizationManager : SimpleSingleton<LocalizationManager>
	{
		private const string LanguagesFolder = "Languages/";

		private LanguageCode _language;
		private Dictionary<string, Dictionary<string, string>> _sheets = new Dictionary<string, Dictionary<string, string>>();

		public LocalizationManager()
		{
			_language = LanguageCode.EN;
			if (LoadSheetAsset(Language.CurrentLanguage(), LocalizationPages.MainMenu) != null)
			{
				_language = Language.CurrentLanguage();
			}
		}

		public string Get(string key, LocalizationPages page)
		{
			return Get(key, page, _language);
		}

		/// <summary>
		/// The text of that key in that language; a text containing "MISSING LOCALISATION" when the
		/// sheet has no such key.
		/// </summary>
		public string Get(string key, LocalizationPages page, LanguageCode language)
		{
			string text;
			if (GetSheet(language, page).TryGetValue(key, out text))
			{
				return text;
			}

			return "MISSING LOCALISATION: " + language + "/" + page + "/" + key;
		}

		/// <summary>
		/// Switches to the language with that code (see LocalizationSettings.GetLanguageEnum).
		/// </summary>
		public void ChangeLanguage(string language)
		{
			_language = LocalizationSettings.GetLanguageEnum(language);
		}

		/// <summary>
		/// Localises every LocalizeLabel of the loaded scene.
		/// </summary>
		public void LocalizeNGUI()
		{
			foreach (UnityEngine.Object label in UnityEngine.Object.FindObjectsOfType(typeof(LocalizeLabel)))
			{
				((LocalizeLabel)label).Localize(this);
			}
		}

		/// <summary>
		/// Reads a sheet once: one KEY TAB text line per key, with "\n" standing for a new line.
		/// A missing sheet is empty.
		/// </summary>
		private Dictionary<string, string> GetSheet(LanguageCode language, LocalizationPages page)
		{
			string sheetName = language + "/" + page;
			Dictionary<string, string> sheet;
			if (_sheets.TryGetValue(sheetName, out sheet))
			{
				return sheet;
			}

			sheet = new Dictionary<string, string>();
			TextAsset asset = LoadSheetAsset(language, page);
			if (asset != null)
			{
				foreach (string line in Encoding.UTF8.GetString(asset.bytes).Split('\n'))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
					{
						sheet[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
					}
				}
			}

			_sheets[sheetName] = sheet;
			return sheet;
		}

		private TextAsset LoadSheetAsset(LanguageCode language, LocalizationPages page)
		{
			return Resources.Load(LanguagesFolder + language + "/" + page, typeof(TextAsset)) as TextAsset;
		}
	}
}
