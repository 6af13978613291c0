/*
 * Keeps in-memory log lines grouped by key, each stamped with the match time remaining. Calls to
 * Add are removed by the compiler unless ENABLE_DEBUG_MANAGER is defined. The first Add for a key
 * writes a header before the entry.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace FB
{
	public class DebugManager : UnityEngine.MonoBehaviour
	{
		private const string LOG_FORMAT = "[{0:00}:{1:00}]\t{2}";

		private const string LOG_FILE_NAME = "Log";

		private Dictionary<string, List<string>> logDictionary = new Dictionary<string, List<string>>();

		/// <summary>
		/// Dictionary.Add throws on an existing key, so this runs only when Add has found the key
		/// absent.
		/// </summary>
		private void Initialize(string key)
		{
			List<string> list = new List<string>();
			list.Add(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\n");
			list.Add("Log recording started.\n");
			list.Add("----------------------------------------\n");
			logDictionary.Add(key, list);
		}

		[Conditional("ENABLE_DEBUG_MANAGER")]
		public void Add(string key, string value)
		{
			// Example: matchRemain 125.7 gives 125/60 = 2 and 125%60 = 5, so the line reads
			// "[02:05]\tvalue".
			string item = string.Format("[{0:00}:{1:00}]\t{2}", (int)GameTime.matchRemain / 60, (int)GameTime.matchRemain % 60, value);
			if (logDictionary.ContainsKey(key))
			{
				logDictionary[key].Add(item);
			}
			else
			{
				Initialize(key);
				logDictionary[key].Add(item);
			}
		}
	}
}
