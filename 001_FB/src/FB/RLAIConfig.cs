/*
 * Reads four CSV tables from an asset bundle into one lazily created instance and answers AI
 * lookups from them: config items by mode, difficulty and ally flag, a difficulty by the set of
 * characters in a scene, global settings by key, and skill lists by position. In each lookup a
 * non-null static Lua hook replaces the C# body and supplies the result, while a non-null fix runs
 * first and the C# body still follows.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CsvFile;
using UnityEngine;
using LuaInterface;

namespace FB
{
	/// <summary>
	/// Tuning for one subsystem, read from five columns of a difficulty row; defaultItem is zero
	/// everywhere except level 1, and because this is a struct each dictionary entry holds its own
	/// copy.
	/// </summary>
	public struct RLConfigItemSub
	{
		public int delay;
		public int ignore;
		public float gaussianMean;
		public float gaussianError;
		public int level;

		public static RLConfigItemSub defaultItem = new RLConfigItemSub
		{
			delay = 0,
			ignore = 0,
			gaussianMean = 0,
			gaussianError = 0,
			level = 1
		};

	}

	public class RLConfigItem
	{
		public string Mode;
		public int Difficulty;
		public int UserAlly;

		public int Rebound_probability;
		public int Shotblock_probability;
		public int Divingcatch_probability;

		public Dictionary<string, RLConfigItemSub> ItemSubDict;
		
		/// <summary>
		/// Defaults used when no table row matches: all five subsystems get defaultItem, the
		/// probabilities are 100, and Difficulty and UserAlly are -1, where a UserAlly of -1
		/// matches either ally flag in GetConfig.
		/// </summary>
		public RLConfigItem()
		{
			Dictionary<string, RLConfigItemSub> dict = new Dictionary<string, RLConfigItemSub>()
			{
					{ "attack", RLConfigItemSub.defaultItem },
					{ "defense", RLConfigItemSub.defaultItem },
					{ "freeball", RLConfigItemSub.defaultItem },
					{ "ballclear", RLConfigItemSub.defaultItem },
					{ "assist", RLConfigItemSub.defaultItem },
			};

			Rebound_probability = 100;
			Shotblock_probability = 100;
			Divingcatch_probability = 100;

			Mode = null;
			Difficulty = -1;
			UserAlly = -1;

			ItemSubDict = dict;
		}
	}

	public class RLSceneConfig 
	{
		public int difficulty;
		public List<int> charIDs;
	}

	public class RLAIConfig
	{
		delegate void ProcessCsvReader(CsvFileReader reader);

		static LuaFunction m_Hook_LoadRLConfigData = null;
		static LuaFunction m_Fix_LoadRLConfigData = null;

		List<RLConfigItem> items;
		List<RLSceneConfig> sceneConfigs;
		Dictionary<string, string> globalConfigDict;
		public Dictionary<string, List<int>> ModelSkillListDict;
		public Dictionary<string, List<int>> RuleSkillListDict;

		/// <summary>
		/// Wraps the text asset's bytes in a memory stream and hands a CSV reader over it to the
		/// callback; the reader is disposed before the stream is closed.
		/// </summary>
		void ParseFile(string bundlePath, string bundleName, ProcessCsvReader processer)
		{
			TextAsset content = AssetBundleLoader.LoadTextAsset(bundlePath, bundleName);
			MemoryStream stream = new MemoryStream(content.bytes);
			stream.Seek(0, SeekOrigin.Begin);
			using (CsvFileReader reader = new CsvFileReader(stream, EmptyLineBehavior.NoColumns))
			{
				processer(reader);
			}
			stream.Close();
		}

		RLAIConfig()
		{
			this.LoadRLConfigData();
		}
		static RLAIConfig instance_ = null;
		public static RLAIConfig instance
		{
			get
			{
				if (instance_ == null) 
				{
					instance_ = new RLAIConfig();
				}
				return instance_;
			}
		}

		void LoadRLConfigData()
		{
			// A hook takes over loading entirely; a fix runs first, and the tables are still
			// parsed afterwards.
			if (m_Hook_LoadRLConfigData != null) {
				m_Hook_LoadRLConfigData.Call<RLAIConfig>(this);
				return;
			}

			if (m_Fix_LoadRLConfigData != null) {
				m_Fix_LoadRLConfigData.Call<RLAIConfig>(this);
			}

			ParseFile("assets/fbshare/res/tables/", "RLAIDifficulty.csv", ParseAIRL);
			ParseFile("assets/fbshare/res/tables/", "RLAIDifficultyHelp.csv", ParseAIRLHelp);
			ParseFile("assets/fbshare/res/tables/", "RLAIModeConfig.csv", ParseAIModeConfig);
			ParseFile("assets/fbshare/res/tables/", "RLAISkillSet.csv", ParseAISkill);
		}

		public int ForceAI
		{
			get
			{
				// Parsed on every access; a missing key throws KeyNotFoundException and a
				// non-numeric value throws FormatException.
				return int.Parse(globalConfigDict["Force3v3RLAI"]);
			}
		}

		public int StrategyMode
		{
			get
			{
				return int.Parse(globalConfigDict["StrategyMode"]);
			}
		}

		/// <summary>
		/// Reads exactly two rows, names then values, and pairs them by column; for example, a
		/// header StrategyMode over a value 1 makes StrategyMode return 1. Any further rows are
		/// ignored.
		/// </summary>
		public void ParseAIModeConfig(CsvFileReader reader)
		{
			List<string> line1 = new List<string>();
			List<string> line2 = new List<string>();
			reader.ReadRow(line1);
			reader.ReadRow(line2);

			globalConfigDict = new Dictionary<string, string>();
			for (int i = 0; i < line1.Count; i++) {
				globalConfigDict[line1[i]] = line2[i];
			}

		}

		/// <summary>
		/// After the header row, each row holds a difficulty in column 0 followed by character IDs;
		/// the IDs are sorted so that GetDifficulty can match a team whatever order the columns
		/// list them in.
		/// </summary>
		public void ParseAIRLHelp(CsvFileReader reader)
		{
			sceneConfigs = new List<RLSceneConfig>();
			List<string> str_args = new List<string>();	
			reader.ReadRow(str_args);
			while (reader.ReadRow(str_args)) {
				RLSceneConfig config = new RLSceneConfig();
				config.difficulty = AIManager.string2int(str_args[0]);
				config.charIDs = new List<int>();
				for (int i = 1; i < str_args.Count; i++) {
					config.charIDs.Add(AIManager.string2int(str_args[i]));
				}
				config.charIDs.Sort();
				sceneConfigs.Add(config);
			}
		}

		public void ParseAIRL(CsvFileReader reader)
		{
			List<string> str_args = new List<string>();	
			reader.ReadRow(str_args);

			// Each subsystem occupies five consecutive columns from its start index: delay,
			// ignore, gaussian mean, gaussian error, level. For example, defense reads columns 11
			// to 15, while columns 0 to 5 hold mode, difficulty, ally flag and the three
			// probabilities.
			Dictionary<string, int> indexMapping = new Dictionary<string, int>() 
			{
				{"attack", 6},
				{"defense", 11},
				{"freeball", 16},
				{"ballclear", 21},	
				{"assist", 26}
			};	

			items = new List<RLConfigItem>();
			while (reader.ReadRow(str_args)) {
				RLConfigItem item = new RLConfigItem();
				item.Mode = str_args[0];
				item.Difficulty = AIManager.string2int(str_args[1]);
				item.UserAlly = AIManager.string2int(str_args[2]);
				item.Rebound_probability = AIManager.string2int(str_args[3]);
				item.Shotblock_probability = AIManager.string2int(str_args[4]);
				item.Divingcatch_probability = AIManager.string2int(str_args[5]);

				item.ItemSubDict = new Dictionary<string, RLConfigItemSub>();
				foreach (string key in indexMapping.Keys) {
					int start = indexMapping[key];
					// The gaussian fields go through string2int, so they hold whole numbers stored
					// as floats.
					item.ItemSubDict[key] = new RLConfigItemSub
					{
						delay = AIManager.string2int(str_args[start]),
						ignore = AIManager.string2int(str_args[start + 1]),
						gaussianMean = AIManager.string2int(str_args[start + 2]),
						gaussianError = AIManager.string2int(str_args[start + 3]),
						level = AIManager.string2int(str_args[start + 4])
					};
				}
				items.Add(item);
			}
		}

		/// <summary>
		/// Splits on the pipe, so 3|7|12 gives [3, 7, 12]; int.Parse throws on an empty or
		/// non-numeric piece.
		/// </summary>
		List<int> ParseSkillString(string s)
		{
			string[] parts = s.Split('|');
			List<int> ret = new List<int>();
			for (int i = 0; i < parts.Length; i++) {
				ret.Add(int.Parse(parts[i]));
			}
			return ret;
		}

		public void ParseAISkill(CsvFileReader reader)
		{
			List<string> str_args = new List<string>();
			reader.ReadRow(str_args);

			ModelSkillListDict = new Dictionary<string,List<int>>();
			RuleSkillListDict = new Dictionary<string,List<int>>();

			// Column 0 is the position key and columns 1 and 2 are pipe-separated lists; a
			// repeated position overwrites the earlier row.
			while (reader.ReadRow(str_args)) {
				string position = str_args[0];

				ModelSkillListDict[position] = this.ParseSkillString(str_args[1]);
				RuleSkillListDict[position] = this.ParseSkillString(str_args[2]);
			}
		}
		public RLConfigItem GetConfig(string mode, int difficulty, bool userAlly)
		{
			if (m_Hook_GetConfig != null) {
				return m_Hook_GetConfig.Call<RLAIConfig, string, int, bool>(this, mode, difficulty, userAlly)[0] as RLConfigItem;
			}

			if (m_Fix_GetConfig != null) {
				m_Fix_GetConfig.Call<RLAIConfig, string, int, bool>(this, mode, difficulty, userAlly);
			}

			// Returns the first item in file order with the same mode and difficulty whose ally
			// flag fits: userAlly true matches UserAlly 1, false matches any value other than 1,
			// and -1 matches both.
			foreach (RLConfigItem item in items)
			{
				if (item.Difficulty == difficulty && item.Mode == mode)
				{
					if (userAlly == (item.UserAlly == 1) || item.UserAlly == -1)
					{
						return item;
					}
				}
			}

//			默认返回SINGLE 3v3 中难度
			string default_mode = "SINGLE_3ON3";
			int default_difficulty = 1;
			bool default_user_ally = false;
			// Retries once with the default key; inside that call this test fails, so the
			// recursion is at most one level deep.
			if (mode != default_mode || difficulty != default_difficulty || userAlly != default_user_ally) {
				return this.GetConfig(default_mode, default_difficulty, default_user_ally);
			}

//			最坏情况，没有默认项，则直接new，Dictionary使用默认项
			return new RLConfigItem();
		}

		static LuaFunction m_Hook_GetConfig = null;
		static LuaFunction m_Fix_GetConfig = null;

		static LuaFunction m_Hook_GetDifficulty = null;
		static LuaFunction m_Fix_GetDifficulty = null;

		public int GetDifficulty(IEnumerable<Character> characters)
		{
			if (m_Hook_GetDifficulty != null) {
				return Convert.ToInt32(m_Hook_GetDifficulty.Call<RLAIConfig, IEnumerable<Character>>(this, characters)[0]);
			}

			if (m_Fix_GetDifficulty != null) {
				m_Fix_GetDifficulty.Call<RLAIConfig, IEnumerable<Character>>(this, characters);
			}

			// The scene's character IDs are sorted and compared with each row's sorted IDs, and
			// the first identical row wins; for example, IDs 7 and 3 become [3, 7] and match a row
			// listing 3 and 7 in either order.
			List<int> charIDs = new List<int>();
			foreach (Character character in characters) {
				charIDs.Add(character.characterid);
			}
			charIDs.Sort();

			foreach (RLSceneConfig config in sceneConfigs) {
				if (charIDs.Count != config.charIDs.Count) {
					continue;
				}
				bool found = true;
				for (int i = 0; i < charIDs.Count; i++) {
					if (config.charIDs[i] != charIDs[i]) {
						found = false;
						break;
					}
				}
				if (found) {
					return config.difficulty;
				}
			}

//			4表示管理端没配，默认就是验证用的3人制
			return 4;
		}
	}
}
