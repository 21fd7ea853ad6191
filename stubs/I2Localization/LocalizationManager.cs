// Stand-in for I2 Localization (I2.Loc): reads the language table Resources/I2Languages (CSV: Key, then one column per language).
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc {

	public static class LocalizationManager {

		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static string currentLanguage;

		/// <summary>
		/// Starts as the table's first language.
		/// </summary>
		public static string CurrentLanguage {
			get {
				Load();
				return currentLanguage;
			}
			set {
				Load();
				currentLanguage = value;
			}
		}

		public static bool HasLanguage (string language) {
			Load();
			return languages.Contains(language);
		}

		/// <summary>
		/// The term in the current language; null when the table has no such term or language.
		/// </summary>
		public static string GetTermTranslation (string term) {
			Load();
			string[] row;
			if (!terms.TryGetValue(term, out row)) {
				return null;
			}
			int column = languages.IndexOf(currentLanguage) + 1;
			if (column < 1 || column >= row.Length) {
				return null;
			}
			return row[column];
		}

		/// <summary>
		/// Loads the table on first use, and again once the static state has been cleared.
		/// </summary>
		static void Load () {
			if (languages != null) {
				return;
			}
			List<string> loadedLanguages = new List<string>();
			Dictionary<string, string[]> loadedTerms = new Dictionary<string, string[]>();
			string[] lines = Resources.Load<TextAsset>("I2Languages").text.Split('\n');
			string[] header = lines[0].TrimEnd('\r').Split(',');
			for (int i = 1; i < header.Length; i++) {
				loadedLanguages.Add(header[i]);
			}
			for (int i = 1; i < lines.Length; i++) {
				string line = lines[i].TrimEnd('\r');
				if (line.Length == 0) {
					continue;
				}
				string[] cells = line.Split(',');
				loadedTerms[cells[0]] = cells;
			}
			terms = loadedTerms;
			languages = loadedLanguages;
			currentLanguage = languages.Count > 0 ? languages[0] : null;
		}
	}
}
