/*
 * Loads a skill settings CSV into a static list of Row objects and answers lookups on any of its
 * 23 columns. The first call to any public method other than IsLoaded or Load runs StaticLoad,
 * which reads the text asset at PATH once and hands its text to Load. Load can also be called
 * directly to replace the data. Each column has a Find method that returns the first matching row
 * and a FindAll method that returns every match, and each stores its answers, misses included, in
 * its own dictionary that only Load empties. The helpers near the end look up a behaviour ID as a
 * skill_id and turn that row's integer columns into ConditionType or DisplayType values, or pick a
 * mark rate for a skill level.
 */
using System;
using System.Collections.Generic;
using C2TPro;
using FB;
using UnityEngine;

/// <summary>
/// Everything is static, so one table and one set of caches serve every caller in the program, and
/// Load rebuilds them in place rather than creating a new table.
/// </summary>
public static class SkillCommonTable
{
	// ----------------------------------------------------- public 定数

	public const string PATH = "assets/fbgame/res/tables/skillcommon.csv";

	// ----------------------------------------------------- public メソッド

	/** @brief StaticLoadしていれば */
	public static bool IsLoaded()
	{
		// Reads the flag without triggering a load. False means no Load has finished yet, whether
		// started lazily or by hand. The flag turns true only after every data row has parsed.
		return isLoaded;
	}

	/** @brief 全行へのアクセス手段 */
	public static List<SkillCommonTable.Row> GetRowList()
	{
		// Returns the internal list itself. Rows a caller adds or removes are seen by later
		// lookups that still have to scan, but answers already stored in the caches stay as they
		// were until the next Load.
		StaticLoad();
		return rowList;
	}

	/** @brief 手動ロード */
	public static void Load(string csv)
	{
		// Every cache is emptied before parsing, so a second Load replaces the table instead of
		// adding to it. No Find or FindAll answer computed from the old rows can be returned
		// afterwards.
		rowList.Clear();
		Find_skill_id_Cache.Clear();
		FindAll_skill_id_Cache.Clear();
		Find_skillName_Cache.Clear();
		FindAll_skillName_Cache.Clear();
		Find_name_string_key_Cache.Clear();
		FindAll_name_string_key_Cache.Clear();
		Find_skill_invoke_condition_Cache.Clear();
		FindAll_skill_invoke_condition_Cache.Clear();
		Find_skill_name_display_type_Cache.Clear();
		FindAll_skill_name_display_type_Cache.Clear();
		Find_skill_type_Cache.Clear();
		FindAll_skill_type_Cache.Clear();
		Find_ball_behaviour_Cache.Clear();
		FindAll_ball_behaviour_Cache.Clear();
		Find_effect_group_id_01_Cache.Clear();
		FindAll_effect_group_id_01_Cache.Clear();
		Find_effect_group_id_02_Cache.Clear();
		FindAll_effect_group_id_02_Cache.Clear();
		Find_effect_group_id_03_Cache.Clear();
		FindAll_effect_group_id_03_Cache.Clear();
		Find_effect_group_id_04_Cache.Clear();
		FindAll_effect_group_id_04_Cache.Clear();
		Find_effect_group_id_05_Cache.Clear();
		FindAll_effect_group_id_05_Cache.Clear();
		Find_cancelable_Cache.Clear();
		FindAll_cancelable_Cache.Clear();
		Find_ignore_actionfail_Cache.Clear();
		FindAll_ignore_actionfail_Cache.Clear();
		Find_useSkillNameEvent_Cache.Clear();
		FindAll_useSkillNameEvent_Cache.Clear();
		Find_blocked_feedback_Cache.Clear();
		FindAll_blocked_feedback_Cache.Clear();
		Find_mark_applyrate_bylevel1_Cache.Clear();
		FindAll_mark_applyrate_bylevel1_Cache.Clear();
		Find_mark_applyrate_bylevel2_Cache.Clear();
		FindAll_mark_applyrate_bylevel2_Cache.Clear();
		Find_mark_applyrate_bylevel3_Cache.Clear();
		FindAll_mark_applyrate_bylevel3_Cache.Clear();
		Find_mark_applyrate_bylevel4_Cache.Clear();
		FindAll_mark_applyrate_bylevel4_Cache.Clear();
		Find_mark_applyrate_bylevel5_Cache.Clear();
		FindAll_mark_applyrate_bylevel5_Cache.Clear();
		Find_relatedCharBehavID_Cache.Clear();
		FindAll_relatedCharBehavID_Cache.Clear();
		Find_relatedCharBehavLvl_Cache.Clear();
		FindAll_relatedCharBehavLvl_Cache.Clear();
		// m is read as [row][column]. Row 0 is taken as the header and never read, which is why
		// the loop starts at 1. Cells are read by fixed position, so the CSV column order must
		// match the assignments below. A data row with fewer than 23 cells throws
		// IndexOutOfRangeException partway through the load.
		string[][] m = CsvParser.Parse(csv);
		for (int row = 1; row < m.Length; row++)
		{
			// Rows whose first cell begins with '#', such as '#100', are skipped as comment rows.
			// They never reach rowList and so never count in NumRows.
			if (m[row][0].StartsWith("#")) continue;
			SkillCommonTable.Row r = new SkillCommonTable.Row();
			// Empty cells become 0 for numbers, false for flags and 0f for rates. Non-empty cells
			// must parse. Convert.ToInt32 throws FormatException on text such as "1.5".
			// Convert.ToBoolean accepts only "True" or "False" in any case, so "1" or "yes"
			// throws. Rates are parsed with the invariant culture.
			r.skill_id = string.IsNullOrEmpty(m[row][0])? 0 : Convert.ToInt32(m[row][0]);
			// String columns are stored without trimming or conversion. A lookup such as
			// Find_skillName must therefore pass the exact cell text, including case and any
			// surrounding spaces.
			r.skillName = m[row][1];
			r.name_string_key = m[row][2];
			// GetConditionType later casts this value to ConditionType. An empty cell gives 0,
			// which is ConditionType.None, and the value 2 becomes GoalInSuccess.
			r.skill_invoke_condition = string.IsNullOrEmpty(m[row][3])? 0 : Convert.ToInt32(m[row][3]);
			// GetDisplayType later casts this value to DisplayType. An empty cell gives 0, which
			// is DisplayType.None.
			r.skill_name_display_type = string.IsNullOrEmpty(m[row][4])? 0 : Convert.ToInt32(m[row][4]);
			r.skill_type = m[row][5];
			r.ball_behaviour = m[row][6];
			// Columns 7 to 11 fill five separate fields. Because an empty cell gives 0,
			// Find_effect_group_id_01(0) matches rows with a blank cell as well as rows holding
			// "0".
			r.effect_group_id_01 = string.IsNullOrEmpty(m[row][7])? 0 : Convert.ToInt32(m[row][7]);
			r.effect_group_id_02 = string.IsNullOrEmpty(m[row][8])? 0 : Convert.ToInt32(m[row][8]);
			r.effect_group_id_03 = string.IsNullOrEmpty(m[row][9])? 0 : Convert.ToInt32(m[row][9]);
			r.effect_group_id_04 = string.IsNullOrEmpty(m[row][10])? 0 : Convert.ToInt32(m[row][10]);
			r.effect_group_id_05 = string.IsNullOrEmpty(m[row][11])? 0 : Convert.ToInt32(m[row][11]);
			// Columns 12 to 14 are flags. An empty cell and "False" both end up false, so
			// FindAll_cancelable(false) returns both kinds of row with nothing to tell them apart.
			r.cancelable = string.IsNullOrEmpty(m[row][12])? false : Convert.ToBoolean(m[row][12]);
			r.ignore_actionfail = string.IsNullOrEmpty(m[row][13])? false : Convert.ToBoolean(m[row][13]);
			r.useSkillNameEvent = string.IsNullOrEmpty(m[row][14])? false : Convert.ToBoolean(m[row][14]);
			r.blocked_feedback = string.IsNullOrEmpty(m[row][15])? 0 : Convert.ToInt32(m[row][15]);
			// An empty rate cell gives 0f, not the 1.0f that GetMarkRate uses as its fallback. So
			// a row with a blank level column makes GetMarkRate return 0 for that level.
			r.mark_applyrate_bylevel1 = string.IsNullOrEmpty(m[row][16])? 0f : Convert.ToSingle(m[row][16], System.Globalization.CultureInfo.InvariantCulture);
			r.mark_applyrate_bylevel2 = string.IsNullOrEmpty(m[row][17])? 0f : Convert.ToSingle(m[row][17], System.Globalization.CultureInfo.InvariantCulture);
			r.mark_applyrate_bylevel3 = string.IsNullOrEmpty(m[row][18])? 0f : Convert.ToSingle(m[row][18], System.Globalization.CultureInfo.InvariantCulture);
			r.mark_applyrate_bylevel4 = string.IsNullOrEmpty(m[row][19])? 0f : Convert.ToSingle(m[row][19], System.Globalization.CultureInfo.InvariantCulture);
			r.mark_applyrate_bylevel5 = string.IsNullOrEmpty(m[row][20])? 0f : Convert.ToSingle(m[row][20], System.Globalization.CultureInfo.InvariantCulture);
			// Columns 21 and 22 are kept as raw text. Nothing here turns them into numbers, so
			// their Find methods compare strings.
			r.relatedCharBehavID = m[row][21];
			r.relatedCharBehavLvl = m[row][22];
			// Rows are appended in CSV order, and every Find scan uses that same order. When two
			// rows share a value, the one earlier in the file wins.
			rowList.Add(r);
		}
		// Reached only after every row has converted. If any conversion throws, the flag stays
		// false, and the next StaticLoad reads the asset and parses it again from scratch,
		// clearing the partial rows first.
		isLoaded = true;
	}

	/** @brief 自動ロード */
	public static void StaticLoad()
	{
		// Loads at most once per successful Load, because later calls see isLoaded true and return
		// at once. If Load has been called by hand first, the asset at PATH is never read.
		if (!isLoaded) Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
	}

	/** @brief total number of rows. */
	public static int NumRows()
	{
		StaticLoad();
		// Counts only data rows: the header and '#' rows are not included. For example, a header,
		// three data rows and one '#' row give 3.
		return rowList.Count;
	}

	/** @brief access at index. */
	public static SkillCommonTable.Row GetAt(int i)
	{
		StaticLoad();
		// Only the upper bound is checked. An index equal to or beyond Count returns null, while a
		// negative index goes on to the list indexer, which throws ArgumentOutOfRangeException.
		if (rowList.Count <= i) return null;
		return rowList[i];
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_skill_id(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// On a cache miss, the loop scans rows in CSV order and stops at the first match. With two
		// rows sharing skill_id 10, the earlier row is returned every time.
		if (!Find_skill_id_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_id == find){
					ret = row;
					break;
				}
			}
			// null is stored as well. A value with no matching row is therefore scanned only once
			// per Load, and later calls return null straight from the cache.
			Find_skill_id_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_skill_id(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		// The first call for a value builds the list with a full scan and stores it. Later calls
		// return that same list object, so a caller that changes it changes what every other
		// caller receives.
		if (!FindAll_skill_id_Cache.TryGetValue(find, out ret))
		{
			// A new list is made on each cache miss. When nothing matches it stays empty, so
			// FindAll methods return an empty list rather than null.
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_id == find) ret.Add(row);
			}
			FindAll_skill_id_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_skillName(string find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// For string keys the search value goes into Dictionary.TryGetValue, which throws
		// ArgumentNullException on null. Callers must pass a non-null value to every string-keyed
		// Find and FindAll.
		if (!Find_skillName_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				// String == compares text exactly, with case, so "Fire" and "fire" are different
				// searches, each with its own cache entry.
				if (row.skillName == find){
					ret = row;
					break;
				}
			}
			Find_skillName_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_skillName(string find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_skillName_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skillName == find) ret.Add(row);
			}
			FindAll_skillName_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_name_string_key(string find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// The first row whose key text matches is returned. Duplicate keys further down the file
		// are reachable only through FindAll_name_string_key.
		if (!Find_name_string_key_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.name_string_key == find){
					ret = row;
					break;
				}
			}
			Find_name_string_key_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_name_string_key(string find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_name_string_key_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.name_string_key == find) ret.Add(row);
			}
			FindAll_name_string_key_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_skill_invoke_condition(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Searches the raw integer, so a caller holding a ConditionType casts it first. For
		// example, (int)ConditionType.GoalInSuccess is 2.
		if (!Find_skill_invoke_condition_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_invoke_condition == find){
					ret = row;
					break;
				}
			}
			Find_skill_invoke_condition_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_skill_invoke_condition(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_skill_invoke_condition_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_invoke_condition == find) ret.Add(row);
			}
			FindAll_skill_invoke_condition_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_skill_name_display_type(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Searches the raw integer from column 4. Rows with a blank cell match 0, the value of
		// DisplayType.None.
		if (!Find_skill_name_display_type_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_name_display_type == find){
					ret = row;
					break;
				}
			}
			Find_skill_name_display_type_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_skill_name_display_type(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_skill_name_display_type_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_name_display_type == find) ret.Add(row);
			}
			FindAll_skill_name_display_type_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_skill_type(string find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Compares the text of column 5 as stored. No parsing or case folding happens.
		if (!Find_skill_type_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_type == find){
					ret = row;
					break;
				}
			}
			Find_skill_type_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_skill_type(string find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_skill_type_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.skill_type == find) ret.Add(row);
			}
			FindAll_skill_type_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_ball_behaviour(string find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Returns the first row in file order whose column 6 text equals the search value.
		if (!Find_ball_behaviour_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.ball_behaviour == find){
					ret = row;
					break;
				}
			}
			Find_ball_behaviour_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_ball_behaviour(string find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_ball_behaviour_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.ball_behaviour == find) ret.Add(row);
			}
			FindAll_ball_behaviour_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_effect_group_id_01(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Only column 7 is searched. A group id held in one of the other four effect columns needs
		// the matching _02 to _05 method.
		if (!Find_effect_group_id_01_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_01 == find){
					ret = row;
					break;
				}
			}
			Find_effect_group_id_01_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_effect_group_id_01(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_effect_group_id_01_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_01 == find) ret.Add(row);
			}
			FindAll_effect_group_id_01_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_effect_group_id_02(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_effect_group_id_02_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_02 == find){
					ret = row;
					break;
				}
			}
			Find_effect_group_id_02_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_effect_group_id_02(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_effect_group_id_02_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_02 == find) ret.Add(row);
			}
			FindAll_effect_group_id_02_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_effect_group_id_03(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_effect_group_id_03_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_03 == find){
					ret = row;
					break;
				}
			}
			Find_effect_group_id_03_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_effect_group_id_03(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_effect_group_id_03_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_03 == find) ret.Add(row);
			}
			FindAll_effect_group_id_03_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_effect_group_id_04(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_effect_group_id_04_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_04 == find){
					ret = row;
					break;
				}
			}
			Find_effect_group_id_04_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_effect_group_id_04(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_effect_group_id_04_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_04 == find) ret.Add(row);
			}
			FindAll_effect_group_id_04_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_effect_group_id_05(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_effect_group_id_05_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_05 == find){
					ret = row;
					break;
				}
			}
			Find_effect_group_id_05_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_effect_group_id_05(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_effect_group_id_05_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.effect_group_id_05 == find) ret.Add(row);
			}
			FindAll_effect_group_id_05_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_cancelable(bool find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// With a bool key the cache holds at most two entries. After Find_cancelable(true) and
		// Find_cancelable(false), no further scans happen until the next Load.
		if (!Find_cancelable_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.cancelable == find){
					ret = row;
					break;
				}
			}
			Find_cancelable_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_cancelable(bool find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		// The true list and the false list together hold every row exactly once.
		if (!FindAll_cancelable_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.cancelable == find) ret.Add(row);
			}
			FindAll_cancelable_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_ignore_actionfail(bool find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Returns the first row whose column 13 flag equals the search value. Blank cells count as
		// false.
		if (!Find_ignore_actionfail_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.ignore_actionfail == find){
					ret = row;
					break;
				}
			}
			Find_ignore_actionfail_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_ignore_actionfail(bool find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_ignore_actionfail_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.ignore_actionfail == find) ret.Add(row);
			}
			FindAll_ignore_actionfail_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_useSkillNameEvent(bool find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_useSkillNameEvent_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.useSkillNameEvent == find){
					ret = row;
					break;
				}
			}
			Find_useSkillNameEvent_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_useSkillNameEvent(bool find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_useSkillNameEvent_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.useSkillNameEvent == find) ret.Add(row);
			}
			FindAll_useSkillNameEvent_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_blocked_feedback(int find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Rows with a blank column 15 hold 0 and match a search for 0.
		if (!Find_blocked_feedback_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.blocked_feedback == find){
					ret = row;
					break;
				}
			}
			Find_blocked_feedback_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_blocked_feedback(int find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_blocked_feedback_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.blocked_feedback == find) ret.Add(row);
			}
			FindAll_blocked_feedback_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_mark_applyrate_bylevel1(float find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Matching uses exact float equality. A cell reading 0.25 parses to the same float as the
		// literal 0.25f, so that search matches, but a value computed by arithmetic may differ in
		// its last bits from the parsed one and find nothing.
		if (!Find_mark_applyrate_bylevel1_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				// A NaN search value never satisfies ==, so its scan finds nothing and null is
				// cached under it.
				if (row.mark_applyrate_bylevel1 == find){
					ret = row;
					break;
				}
			}
			Find_mark_applyrate_bylevel1_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_mark_applyrate_bylevel1(float find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		// Blank rate cells were stored as 0f. FindAll_mark_applyrate_bylevel1(0f) therefore
		// gathers rows with an empty level 1 column together with rows holding an explicit zero.
		if (!FindAll_mark_applyrate_bylevel1_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel1 == find) ret.Add(row);
			}
			FindAll_mark_applyrate_bylevel1_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_mark_applyrate_bylevel2(float find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_mark_applyrate_bylevel2_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel2 == find){
					ret = row;
					break;
				}
			}
			Find_mark_applyrate_bylevel2_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_mark_applyrate_bylevel2(float find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_mark_applyrate_bylevel2_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel2 == find) ret.Add(row);
			}
			FindAll_mark_applyrate_bylevel2_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_mark_applyrate_bylevel3(float find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_mark_applyrate_bylevel3_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel3 == find){
					ret = row;
					break;
				}
			}
			Find_mark_applyrate_bylevel3_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_mark_applyrate_bylevel3(float find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_mark_applyrate_bylevel3_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel3 == find) ret.Add(row);
			}
			FindAll_mark_applyrate_bylevel3_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_mark_applyrate_bylevel4(float find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Searches column 19 only, the rate GetMarkRate returns for skill level 4.
		if (!Find_mark_applyrate_bylevel4_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel4 == find){
					ret = row;
					break;
				}
			}
			Find_mark_applyrate_bylevel4_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_mark_applyrate_bylevel4(float find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_mark_applyrate_bylevel4_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel4 == find) ret.Add(row);
			}
			FindAll_mark_applyrate_bylevel4_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_mark_applyrate_bylevel5(float find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		if (!Find_mark_applyrate_bylevel5_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel5 == find){
					ret = row;
					break;
				}
			}
			Find_mark_applyrate_bylevel5_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_mark_applyrate_bylevel5(float find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_mark_applyrate_bylevel5_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.mark_applyrate_bylevel5 == find) ret.Add(row);
			}
			FindAll_mark_applyrate_bylevel5_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_relatedCharBehavID(string find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Compares the raw text of column 21. A numeric-looking value must be passed in the same
		// spelling as the cell, so "05" does not match "5".
		if (!Find_relatedCharBehavID_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.relatedCharBehavID == find){
					ret = row;
					break;
				}
			}
			Find_relatedCharBehavID_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_relatedCharBehavID(string find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		if (!FindAll_relatedCharBehavID_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.relatedCharBehavID == find) ret.Add(row);
			}
			FindAll_relatedCharBehavID_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static SkillCommonTable.Row Find_relatedCharBehavLvl(string find)
	{
		StaticLoad();
		SkillCommonTable.Row ret = null;
		// Compares the raw text of column 22 with the same exact-text rule as the other string
		// columns.
		if (!Find_relatedCharBehavLvl_Cache.TryGetValue(find, out ret))
		{
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.relatedCharBehavLvl == find){
					ret = row;
					break;
				}
			}
			Find_relatedCharBehavLvl_Cache.Add(find, ret);
		}
		return ret;
	}

	/** @brief 検索 */
	public static List<SkillCommonTable.Row> FindAll_relatedCharBehavLvl(string find)
	{
		StaticLoad();
		List<SkillCommonTable.Row> ret = null;
		// Like every FindAll, this returns the cached list object shared by all callers asking for
		// the same text.
		if (!FindAll_relatedCharBehavLvl_Cache.TryGetValue(find, out ret))
		{
			ret = new List<SkillCommonTable.Row>();
			for(int i = 0; i < rowList.Count; i++)
			{
				SkillCommonTable.Row row = rowList[i];
				if (row.relatedCharBehavLvl == find) ret.Add(row);
			}
			FindAll_relatedCharBehavLvl_Cache.Add(find, ret);
		}
		return ret;
	}

	// ----------------------------------------------------- プロパティ
	public static SkillCommonTable.Row GetSkillInfo(FB.CharacterBehaviour.ID id)
	{
		// The enum value's underlying integer is used as the skill_id, so an ID only finds a row
		// whose column 0 holds that same number. Returns null when no row has it, and
		// Find_skill_id caches that null.
		return Find_skill_id((int)id);
	}

	/// <summary>
	/// Needs a row for the id. Otherwise GetSkillInfo returns null and reading its field throws
	/// NullReferenceException. The stored integer is cast without a range check, so 2 gives
	/// GoalInSuccess while 9 gives an unnamed ConditionType value equal to no member.
	/// </summary>
	public static ConditionType GetConditionType(FB.CharacterBehaviour.ID id)
	{
		return (SkillCommonTable.ConditionType)GetSkillInfo(id).skill_invoke_condition;
	}

	/// <summary>
	/// Follows the same rules as GetConditionType: the id needs a row, and column 4's integer maps
	/// in declaration order, 0 None, 1 All, 2 FeverStyle, 3 FeverSkill.
	/// </summary>
	public static DisplayType GetDisplayType(FB.CharacterBehaviour.ID id)
	{
		return (SkillCommonTable.DisplayType)GetSkillInfo (id).skill_name_display_type;
	}

	/// <summary>
	/// Compares the cast values. A stored number outside the declared members, such as 5, returns
	/// false for every named type, and a missing row throws through GetConditionType.
	/// </summary>
	public static bool IsConditionType(FB.CharacterBehaviour.ID id, ConditionType type)
	{
		return GetConditionType(id) == type;
	}

	/// <summary>
	/// Compares the cast column 4 value with type. With no row for the id, the exception from
	/// GetDisplayType propagates.
	/// </summary>
	public static bool IsDisplayType(FB.CharacterBehaviour.ID id, DisplayType type)
	{
		return GetDisplayType(id) == type;
	}

	/// <summary>
	/// Unlike the getters above, a missing row is accepted and gives 1.0f. Levels 1 to 5 pick the
	/// matching rate column, and any other level, including 0 or 6, also gives 1.0f. For example, a
	/// row whose level 3 column reads 0.5 returns 0.5f for skill_level 3 and 1.0f for skill_level
	/// 7.
	/// </summary>
	public static float GetMarkRate(FB.CharacterBehaviour.ID id, int skill_level)
	{
		var row = Find_skill_id((int)id);
		if (row == null) {
			return 1.0f;
		}
		switch (skill_level) {
			case 1:
				return row.mark_applyrate_bylevel1;
			case 2:
				return row.mark_applyrate_bylevel2;
			case 3:
				return row.mark_applyrate_bylevel3;
			case 4:
				return row.mark_applyrate_bylevel4;
			case 5:
				return row.mark_applyrate_bylevel5;
			default:
				return 1.0f;
		}
	}

	// ----------------------------------------------------- non public 変数
	static List<SkillCommonTable.Row> rowList = new List<SkillCommonTable.Row>();
	/// <summary>
	/// rowList holds the parsed rows in CSV order and is the only data every lookup scans. isLoaded
	/// gates StaticLoad and is set only when Load completes a full parse.
	/// </summary>
	static bool isLoaded = false;

	// ----------------------------------------------------- 検索用キャッシュ
	static Dictionary<int, SkillCommonTable.Row> Find_skill_id_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	/// <summary>
	/// Each Find and FindAll method owns one dictionary keyed by its search value. Find caches map
	/// to a single row or null, and FindAll caches map to a shared list. Entries are never removed
	/// one by one, so every distinct value searched keeps its entry until Load clears them all.
	/// </summary>
	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_skill_id_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	static Dictionary<string, SkillCommonTable.Row> Find_skillName_Cache = 
		new Dictionary<string, SkillCommonTable.Row>();

	static Dictionary<string, List<SkillCommonTable.Row> > FindAll_skillName_Cache = 
		new Dictionary<string, List<SkillCommonTable.Row> >();

	static Dictionary<string, SkillCommonTable.Row> Find_name_string_key_Cache = 
		new Dictionary<string, SkillCommonTable.Row>();

	static Dictionary<string, List<SkillCommonTable.Row> > FindAll_name_string_key_Cache = 
		new Dictionary<string, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_skill_invoke_condition_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_skill_invoke_condition_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_skill_name_display_type_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_skill_name_display_type_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	static Dictionary<string, SkillCommonTable.Row> Find_skill_type_Cache = 
		new Dictionary<string, SkillCommonTable.Row>();

	static Dictionary<string, List<SkillCommonTable.Row> > FindAll_skill_type_Cache = 
		new Dictionary<string, List<SkillCommonTable.Row> >();

	static Dictionary<string, SkillCommonTable.Row> Find_ball_behaviour_Cache = 
		new Dictionary<string, SkillCommonTable.Row>();

	static Dictionary<string, List<SkillCommonTable.Row> > FindAll_ball_behaviour_Cache = 
		new Dictionary<string, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_effect_group_id_01_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_effect_group_id_01_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_effect_group_id_02_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_effect_group_id_02_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_effect_group_id_03_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_effect_group_id_03_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_effect_group_id_04_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_effect_group_id_04_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_effect_group_id_05_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_effect_group_id_05_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	/// <summary>
	/// Bool-keyed, so each of these six caches can hold at most two entries.
	/// </summary>
	static Dictionary<bool, SkillCommonTable.Row> Find_cancelable_Cache = 
		new Dictionary<bool, SkillCommonTable.Row>();

	static Dictionary<bool, List<SkillCommonTable.Row> > FindAll_cancelable_Cache = 
		new Dictionary<bool, List<SkillCommonTable.Row> >();

	static Dictionary<bool, SkillCommonTable.Row> Find_ignore_actionfail_Cache = 
		new Dictionary<bool, SkillCommonTable.Row>();

	static Dictionary<bool, List<SkillCommonTable.Row> > FindAll_ignore_actionfail_Cache = 
		new Dictionary<bool, List<SkillCommonTable.Row> >();

	static Dictionary<bool, SkillCommonTable.Row> Find_useSkillNameEvent_Cache = 
		new Dictionary<bool, SkillCommonTable.Row>();

	static Dictionary<bool, List<SkillCommonTable.Row> > FindAll_useSkillNameEvent_Cache = 
		new Dictionary<bool, List<SkillCommonTable.Row> >();

	static Dictionary<int, SkillCommonTable.Row> Find_blocked_feedback_Cache = 
		new Dictionary<int, SkillCommonTable.Row>();

	static Dictionary<int, List<SkillCommonTable.Row> > FindAll_blocked_feedback_Cache = 
		new Dictionary<int, List<SkillCommonTable.Row> >();

	/// <summary>
	/// Keyed by the exact float searched, so nearby values such as 0.5f and 0.50001f get separate
	/// entries and separate scans.
	/// </summary>
	static Dictionary<float, SkillCommonTable.Row> Find_mark_applyrate_bylevel1_Cache = 
		new Dictionary<float, SkillCommonTable.Row>();

	static Dictionary<float, List<SkillCommonTable.Row> > FindAll_mark_applyrate_bylevel1_Cache = 
		new Dictionary<float, List<SkillCommonTable.Row> >();

	static Dictionary<float, SkillCommonTable.Row> Find_mark_applyrate_bylevel2_Cache = 
		new Dictionary<float, SkillCommonTable.Row>();

	static Dictionary<float, List<SkillCommonTable.Row> > FindAll_mark_applyrate_bylevel2_Cache = 
		new Dictionary<float, List<SkillCommonTable.Row> >();

	static Dictionary<float, SkillCommonTable.Row> Find_mark_applyrate_bylevel3_Cache = 
		new Dictionary<float, SkillCommonTable.Row>();

	static Dictionary<float, List<SkillCommonTable.Row> > FindAll_mark_applyrate_bylevel3_Cache = 
		new Dictionary<float, List<SkillCommonTable.Row> >();

	static Dictionary<float, SkillCommonTable.Row> Find_mark_applyrate_bylevel4_Cache = 
		new Dictionary<float, SkillCommonTable.Row>();

	static Dictionary<float, List<SkillCommonTable.Row> > FindAll_mark_applyrate_bylevel4_Cache = 
		new Dictionary<float, List<SkillCommonTable.Row> >();

	static Dictionary<float, SkillCommonTable.Row> Find_mark_applyrate_bylevel5_Cache = 
		new Dictionary<float, SkillCommonTable.Row>();

	static Dictionary<float, List<SkillCommonTable.Row> > FindAll_mark_applyrate_bylevel5_Cache = 
		new Dictionary<float, List<SkillCommonTable.Row> >();

	/// <summary>
	/// String-keyed with the default comparer, so keys are case-sensitive and a null key is
	/// rejected.
	/// </summary>
	static Dictionary<string, SkillCommonTable.Row> Find_relatedCharBehavID_Cache = 
		new Dictionary<string, SkillCommonTable.Row>();

	static Dictionary<string, List<SkillCommonTable.Row> > FindAll_relatedCharBehavID_Cache = 
		new Dictionary<string, List<SkillCommonTable.Row> >();

	static Dictionary<string, SkillCommonTable.Row> Find_relatedCharBehavLvl_Cache = 
		new Dictionary<string, SkillCommonTable.Row>();

	static Dictionary<string, List<SkillCommonTable.Row> > FindAll_relatedCharBehavLvl_Cache = 
		new Dictionary<string, List<SkillCommonTable.Row> >();


	/** @brief row class. */
	public class Row
	{
	    /// <summary>
	    /// Column 0, the key GetSkillInfo and GetMarkRate look up. Nothing enforces uniqueness, and
	    /// with duplicates Find_skill_id returns the first.
	    /// </summary>
	    public int skill_id;
	    public string skillName;
	    public string name_string_key;
	    /// <summary>
	    /// Column 3, read back through GetConditionType as a ConditionType.
	    /// </summary>
	    public int skill_invoke_condition;
	    /// <summary>
	    /// Column 4, read back through GetDisplayType as a DisplayType.
	    /// </summary>
	    public int skill_name_display_type;
	    public string skill_type;
	    public string ball_behaviour;
	    /// <summary>
	    /// Columns 7 to 11 fill effect_group_id_01 to _05 in order, and blank cells become 0.
	    /// </summary>
	    public int effect_group_id_01;
	    public int effect_group_id_02;
	    public int effect_group_id_03;
	    public int effect_group_id_04;
	    public int effect_group_id_05;
	    /// <summary>
	    /// Columns 12 to 14 fill these three flags, and blank cells become false.
	    /// </summary>
	    public bool cancelable;
	    public bool ignore_actionfail;
	    public bool useSkillNameEvent;
	    /// <summary>
	    /// Column 15, an integer, and a blank cell becomes 0.
	    /// </summary>
	    public int blocked_feedback;
	    /// <summary>
	    /// Columns 16 to 20. GetMarkRate returns them for skill levels 1 to 5, and blank cells
	    /// become 0f.
	    /// </summary>
	    public float mark_applyrate_bylevel1;
	    public float mark_applyrate_bylevel2;
	    public float mark_applyrate_bylevel3;
	    public float mark_applyrate_bylevel4;
	    public float mark_applyrate_bylevel5;
	    /// <summary>
	    /// Columns 21 and 22 are kept as text, unlike the numeric columns before them.
	    /// </summary>
	    public string relatedCharBehavID;
	    public string relatedCharBehavLvl;
	};

	/// <summary>
	/// Members take values in declaration order, None 0 through InteractionSuccess 3, matching the
	/// integers in skill_invoke_condition. Reordering or inserting members changes how existing CSV
	/// numbers are read.
	/// </summary>
	public enum ConditionType
	{
		None,
		Invoke,
		GoalInSuccess,
		InteractionSuccess,
	};

	/// <summary>
	/// Members take values in declaration order, None 0 through FeverSkill 3, matching
	/// skill_name_display_type. Inserting a member shifts the meaning of stored numbers.
	/// </summary>
	public enum DisplayType
	{
		None,
		All,
		FeverStyle,
		FeverSkill,
	};

}
