/*
 * Loads a CSV table of cooldown settings into a static list of rows on first use and answers
 * lookups on any column. Every public reader except IsLoaded and Load first calls StaticLoad,
 * which parses the bundled text asset through Load only while isLoaded is false. Each column has a
 * Find method that returns the first matching row and a FindAll method that returns every match.
 * Both keep a per-column dictionary, so a repeated query skips the scan. Load empties the row list
 * and every cache before parsing, so a reload never serves rows from an earlier load.
 */
using System.Collections.Generic;

public static class CooldownTimeTable
{
	/// <summary>
	/// One data row of the CSV, with fields filled from cells 0 to 10 in declaration order. String
	/// fields hold the cell text as parsed, and the int, float and bool fields fall back to 0, 0f
	/// or false when their cell is empty.
	/// </summary>
	public class Row
	{
		public int index;
		public float cooldownTime;
		public string mentorBehaviourID;
		public string characterBehaviourID;
		public string resetCharacterBehaviourID;
		public string resetBallBehaviourID;
		public string resetGameBehaviourID;
		public bool disableButton;
		public string buttonType;
		public string buttonCondition;
		public string iconCharacterBehaviourID;
	}

	/// <summary>
	/// Asset path that StaticLoad passes to AssetBundleLoader.LoadAsset while the table is not yet
	/// loaded.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/cooldowntime.csv";
	/// <summary>
	/// Rows in file order, after the header and '#' rows are dropped. Every finder scans this list
	/// from the front, so position in it decides which row Find returns when several rows match.
	/// </summary>
	private static List<CooldownTimeTable.Row> rowList = new List<CooldownTimeTable.Row>();
	/// <summary>
	/// Set only at the end of a Load that finishes. If parsing throws, it stays false and the next
	/// reader call runs Load again, which clears the partly filled list first.
	/// </summary>
	private static bool isLoaded = false;

	public static bool IsLoaded()
	{
		return isLoaded;
	}

	/// <summary>
	/// Returns the internal list itself rather than a copy. Adding or removing rows through it
	/// changes what later scans see, while answers already held in the caches stay as they were.
	/// </summary>
	public static List<CooldownTimeTable.Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}

	/// <summary>
	/// Replaces the whole table with the given CSV text whenever it is called, because it does not
	/// check isLoaded. StaticLoad calls it with the bundled asset.
	/// </summary>
	public static void Load(string csv)
	{
		// Every cache must be emptied together with the row list. Otherwise a cached row, or a
		// cached miss, from the previous data would be returned for a key that the new data
		// answers differently.
		rowList.Clear();
		Find_index_Cache.Clear();
		FindAll_index_Cache.Clear();
		Find_cooldownTime_Cache.Clear();
		FindAll_cooldownTime_Cache.Clear();
		Find_mentorBehaviourID_Cache.Clear();
		FindAll_mentorBehaviourID_Cache.Clear();
		Find_characterBehaviourID_Cache.Clear();
		FindAll_characterBehaviourID_Cache.Clear();
		Find_resetCharacterBehaviourID_Cache.Clear();
		FindAll_resetCharacterBehaviourID_Cache.Clear();
		Find_resetBallBehaviourID_Cache.Clear();
		FindAll_resetBallBehaviourID_Cache.Clear();
		Find_resetGameBehaviourID_Cache.Clear();
		FindAll_resetGameBehaviourID_Cache.Clear();
		Find_disableButton_Cache.Clear();
		FindAll_disableButton_Cache.Clear();
		Find_buttonType_Cache.Clear();
		FindAll_buttonType_Cache.Clear();
		Find_buttonCondition_Cache.Clear();
		FindAll_buttonCondition_Cache.Clear();
		Find_iconCharacterBehaviourID_Cache.Clear();
		FindAll_iconCharacterBehaviourID_Cache.Clear();
		// The result is read as rows of cells. Each data row must have at least 11 cells, because
		// cells 0 to 10 are indexed directly below.
		string[][] array = C2TPro.CsvParser.Parse(csv);
		// Starts at 1 so the first line, the header, never becomes a row.
		for (int i = 1; i < array.Length; i++)
		{
			// A first cell beginning with '#' marks a commented-out line. An empty first cell is
			// not skipped and yields a row with index 0.
			if (array[i][0].StartsWith("#"))
			{
				continue;
			}
			CooldownTimeTable.Row row = new CooldownTimeTable.Row();
			// Example: a cell of "12" gives index 12 and an empty cell gives 0. Text that is not
			// an integer makes Convert throw, which aborts the whole Load and leaves isLoaded
			// false.
			row.index = ((!string.IsNullOrEmpty(array[i][0])) ? System.Convert.ToInt32(array[i][0]) : 0);
			// An empty cell becomes 0f. Convert.ToSingle parses with the invariant culture, so the
			// cell uses '.' as the decimal separator on every device.
			row.cooldownTime = ((!string.IsNullOrEmpty(array[i][1])) ? System.Convert.ToSingle(array[i][1], System.Globalization.CultureInfo.InvariantCulture) : 0f);
			// Text columns are stored exactly as parsed, with no trimming, so finders must be
			// given the same spelling and case.
			row.mentorBehaviourID = array[i][2];
			row.characterBehaviourID = array[i][3];
			row.resetCharacterBehaviourID = array[i][4];
			row.resetBallBehaviourID = array[i][5];
			row.resetGameBehaviourID = array[i][6];
			// Convert.ToBoolean accepts "True" or "False" in any letter case, and an empty cell
			// gives false. Other text such as "1" or "yes" throws a FormatException.
			row.disableButton = ((!string.IsNullOrEmpty(array[i][7])) ? System.Convert.ToBoolean(array[i][7]) : false);
			row.buttonType = array[i][8];
			row.buttonCondition = array[i][9];
			row.iconCharacterBehaviourID = array[i][10];
			rowList.Add(row);
		}
		// Marked loaded only after every row has been added, so StaticLoad treats an interrupted
		// parse as not loaded.
		isLoaded = true;
	}

	/// <summary>
	/// Lazy entry point for all readers; once a Load has finished, it does nothing.
	/// </summary>
	public static void StaticLoad()
	{
		if (!isLoaded)
		{
			Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(PATH).text);
		}
	}

	public static int NumRows()
	{
		StaticLoad();
		return rowList.Count;
	}

	/// <summary>
	/// Returns null when i is at or past the end, for example i = 5 with 5 rows. A negative i is
	/// not caught here, and the list indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public static CooldownTimeTable.Row GetAt(int i)
	{
		StaticLoad();
		if (rowList.Count <= i)
		{
			return null;
		}
		return rowList[i];
	}

	/// <summary>
	/// Maps a searched index to the first matching row, or to null when none matched, so misses are
	/// cached too.
	/// </summary>
	private static Dictionary<int, CooldownTimeTable.Row> Find_index_Cache = new Dictionary<int, CooldownTimeTable.Row>();
	/// <summary>
	/// Scans the list on the first call for a key and uses the dictionary afterwards. With rows
	/// indexed 3, 7, 7 in file order, Find_index(7) returns the second row and Find_index(9)
	/// returns null. Both answers stay cached until the next Load.
	/// </summary>
	public static CooldownTimeTable.Row Find_index(int find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_index_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.index == find)
				{
					value = row;
					break;
				}
			}
			// Add cannot meet an existing key here, because TryGetValue has just reported it
			// absent. A null value is stored as well, so a miss is not rescanned.
			Find_index_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<int, List<CooldownTimeTable.Row>> FindAll_index_Cache = new Dictionary<int, List<CooldownTimeTable.Row>>();
	/// <summary>
	/// Returns every row with the given index in file order, or an empty list, never null. Later
	/// calls for that key hand out the same list instance, so a caller that modifies it changes the
	/// cached answer.
	/// </summary>
	public static List<CooldownTimeTable.Row> FindAll_index(int find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_index_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.index == find)
				{
					value.Add(row);
				}
			}
			FindAll_index_Cache.Add(find, value);
		}
		return value;
	}

	/// <summary>
	/// Float keys are matched with ==, so a query finds a row only when it equals the parsed cell
	/// value exactly. For example, 1.5f finds a row whose cell was "1.5".
	/// </summary>
	private static Dictionary<float, CooldownTimeTable.Row> Find_cooldownTime_Cache = new Dictionary<float, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_cooldownTime(float find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_cooldownTime_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.cooldownTime == find)
				{
					value = row;
					break;
				}
			}
			Find_cooldownTime_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<float, List<CooldownTimeTable.Row>> FindAll_cooldownTime_Cache = new Dictionary<float, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_cooldownTime(float find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_cooldownTime_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.cooldownTime == find)
				{
					value.Add(row);
				}
			}
			FindAll_cooldownTime_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_mentorBehaviourID_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	/// <summary>
	/// String finders compare with ==, which is ordinal and case-sensitive, so "Run" and "run" are
	/// different keys. A null find makes the dictionary lookup throw ArgumentNullException before
	/// any scan.
	/// </summary>
	public static CooldownTimeTable.Row Find_mentorBehaviourID(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_mentorBehaviourID_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.mentorBehaviourID == find)
				{
					value = row;
					break;
				}
			}
			Find_mentorBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_mentorBehaviourID_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_mentorBehaviourID(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_mentorBehaviourID_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.mentorBehaviourID == find)
				{
					value.Add(row);
				}
			}
			FindAll_mentorBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_characterBehaviourID_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_characterBehaviourID(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_characterBehaviourID_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.characterBehaviourID == find)
				{
					value = row;
					break;
				}
			}
			Find_characterBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_characterBehaviourID_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_characterBehaviourID(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_characterBehaviourID_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.characterBehaviourID == find)
				{
					value.Add(row);
				}
			}
			FindAll_characterBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_resetCharacterBehaviourID_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_resetCharacterBehaviourID(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_resetCharacterBehaviourID_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.resetCharacterBehaviourID == find)
				{
					value = row;
					break;
				}
			}
			Find_resetCharacterBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_resetCharacterBehaviourID_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_resetCharacterBehaviourID(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_resetCharacterBehaviourID_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.resetCharacterBehaviourID == find)
				{
					value.Add(row);
				}
			}
			FindAll_resetCharacterBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_resetBallBehaviourID_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_resetBallBehaviourID(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_resetBallBehaviourID_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.resetBallBehaviourID == find)
				{
					value = row;
					break;
				}
			}
			Find_resetBallBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_resetBallBehaviourID_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_resetBallBehaviourID(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_resetBallBehaviourID_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.resetBallBehaviourID == find)
				{
					value.Add(row);
				}
			}
			FindAll_resetBallBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_resetGameBehaviourID_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_resetGameBehaviourID(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_resetGameBehaviourID_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.resetGameBehaviourID == find)
				{
					value = row;
					break;
				}
			}
			Find_resetGameBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_resetGameBehaviourID_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_resetGameBehaviourID(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_resetGameBehaviourID_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.resetGameBehaviourID == find)
				{
					value.Add(row);
				}
			}
			FindAll_resetGameBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	/// <summary>
	/// Only two keys are possible, so this cache holds at most two entries: the first row with
	/// disableButton true and the first with it false.
	/// </summary>
	private static Dictionary<bool, CooldownTimeTable.Row> Find_disableButton_Cache = new Dictionary<bool, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_disableButton(bool find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_disableButton_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.disableButton == find)
				{
					value = row;
					break;
				}
			}
			Find_disableButton_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<bool, List<CooldownTimeTable.Row>> FindAll_disableButton_Cache = new Dictionary<bool, List<CooldownTimeTable.Row>>();
	/// <summary>
	/// The lists for true and false, built from the same load, together contain every row exactly
	/// once.
	/// </summary>
	public static List<CooldownTimeTable.Row> FindAll_disableButton(bool find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_disableButton_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.disableButton == find)
				{
					value.Add(row);
				}
			}
			FindAll_disableButton_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_buttonType_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_buttonType(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_buttonType_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.buttonType == find)
				{
					value = row;
					break;
				}
			}
			Find_buttonType_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_buttonType_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_buttonType(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_buttonType_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.buttonType == find)
				{
					value.Add(row);
				}
			}
			FindAll_buttonType_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_buttonCondition_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_buttonCondition(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_buttonCondition_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.buttonCondition == find)
				{
					value = row;
					break;
				}
			}
			Find_buttonCondition_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_buttonCondition_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	public static List<CooldownTimeTable.Row> FindAll_buttonCondition(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_buttonCondition_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.buttonCondition == find)
				{
					value.Add(row);
				}
			}
			FindAll_buttonCondition_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, CooldownTimeTable.Row> Find_iconCharacterBehaviourID_Cache = new Dictionary<string, CooldownTimeTable.Row>();
	public static CooldownTimeTable.Row Find_iconCharacterBehaviourID(string find)
	{
		StaticLoad();
		CooldownTimeTable.Row value = null;
		if (!Find_iconCharacterBehaviourID_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.iconCharacterBehaviourID == find)
				{
					value = row;
					break;
				}
			}
			Find_iconCharacterBehaviourID_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<CooldownTimeTable.Row>> FindAll_iconCharacterBehaviourID_Cache = new Dictionary<string, List<CooldownTimeTable.Row>>();
	/// <summary>
	/// Last of the per-column pairs. Any new column added to Row needs its own cache pair and a
	/// matching Clear call in Load, or a reload would keep serving that column's old answers.
	/// </summary>
	public static List<CooldownTimeTable.Row> FindAll_iconCharacterBehaviourID(string find)
	{
		StaticLoad();
		List<CooldownTimeTable.Row> value = null;
		if (!FindAll_iconCharacterBehaviourID_Cache.TryGetValue(find, out value))
		{
			value = new List<CooldownTimeTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				CooldownTimeTable.Row row = rowList[i];
				if (row.iconCharacterBehaviourID == find)
				{
					value.Add(row);
				}
			}
			FindAll_iconCharacterBehaviourID_Cache.Add(find, value);
		}
		return value;
	}
}
