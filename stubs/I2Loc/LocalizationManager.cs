// Stand-in for I2 Localization: terms are looked up in the language table (the "I2Languages" text asset:
// CSV with the term in the first column and the translation in the second); a term not there is given back as is.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static Dictionary<string, string> s_Terms;

		static Dictionary<string, string> Terms
		{
			get
			{
				if (s_Terms != null)
					return s_Terms;
				s_Terms = new Dictionary<string, string>();
				TextAsset table = Resources.Load<TextAsset>("I2Languages");
				if (table != null && !string.IsNullOrEmpty(table.text))
				{
					string[][] rows = C2TPro.CsvParser.Parse(table.text);
					for (int i = 1; i < rows.Length; i++)
						if (rows[i].Length > 1 && rows[i][0].Length > 0)
							s_Terms[rows[i][0]] = rows[i][1];
				}
				return s_Terms;
			}
		}

		public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
		{
			string translation;
			return Term != null && Terms.TryGetValue(Term, out translation) ? translation : Term;
		}

		public static string GetTermTranslation(string Term)
		{
			return GetTranslation(Term);
		}

		/// <summary>An asset listed in the language sources; there are none without their data.</summary>
		public static Object FindAsset(string value)
		{
			return null;
		}
	}

	public class ResourceManager
	{
		static ResourceManager s_Instance;

		public static ResourceManager pInstance
		{
			get { return s_Instance ?? (s_Instance = new ResourceManager()); }
		}

		public T GetAsset<T>(string Name) where T : Object
		{
			return Resources.Load<T>(Name);
		}
	}
}
