/*
 * Holds the shoot data table as a process-wide list of rows read from a CSV asset, and answers
 * lookups by any column. Every public accessor except IsLoaded first calls StaticLoad, which
 * fetches the asset through AssetBundleLoader and hands its text to Load only until a load has
 * finished. Load parses the text with C2TPro.CsvParser, rebuilds the row list in file order and
 * empties every lookup cache, so cached answers never outlive the data they came from. Each column
 * has a Find that returns the first matching row and a FindAll that returns every match, both
 * memoized per searched value.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ShootDataTable
{
	/// <summary>
	/// Asset path that StaticLoad passes to AssetBundleLoader.LoadAsset; only the text of the
	/// returned TextAsset is used.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/shootdata.csv";
    /// <summary>
    /// Rows in file order. The same list instance lives for the whole run: Load clears and refills
    /// it, so a list obtained earlier from GetRowList shows the new rows after a reload.
    /// </summary>
    static List<Row> rowList = new List<Row >();
    /// <summary>
    /// Set only at the very end of Load. If parsing throws partway, it stays false, so the next
    /// accessor runs Load again from the asset, which clears the list before refilling it.
    /// </summary>
    static bool isLoaded = false;
	/// <summary>
	/// Reports the flag without triggering a load, unlike the other accessors.
	/// </summary>
	public static bool IsLoaded()
	{
		return isLoaded;
	}
    /// <summary>
    /// Returns the live list, not a copy: adding or removing rows through it changes what NumRows,
    /// GetAt and later uncached searches see, while results already cached stay as they were.
    /// </summary>
    public static List<Row> GetRowList()
    {
		StaticLoad();
        return rowList;
    }
    /// <summary>
    /// Can be called directly with any CSV text to replace the table; because isLoaded then becomes
    /// true, StaticLoad will not read the asset afterwards.
    /// </summary>
    public static void Load(string csv)
	{
		// All 22 caches, a Find and a FindAll for each of the 11 columns, are emptied before
		// parsing so that no search can return a row from the previous data.
		rowList.Clear();
		Find_name_Cache.Clear();
		FindAll_name_Cache.Clear();
		Find_blockRes_Cache.Clear();
		FindAll_blockRes_Cache.Clear();
		Find_blockRadius_Cache.Clear();
		FindAll_blockRadius_Cache.Clear();
		Find_blockAngle_Cache.Clear();
		FindAll_blockAngle_Cache.Clear();
		Find_subBlockRadius_Cache.Clear();
		FindAll_subBlockRadius_Cache.Clear();
		Find_subBlockAngle_Cache.Clear();
		FindAll_subBlockAngle_Cache.Clear();
		Find_block_enableStart_Cache.Clear();
		FindAll_block_enableStart_Cache.Clear();
		Find_block_goodTiming_Cache.Clear();
		FindAll_block_goodTiming_Cache.Clear();
		Find_block_enableEnd_Cache.Clear();
		FindAll_block_enableEnd_Cache.Clear();
		Find_blockJudgeTiming_Cache.Clear();
		FindAll_blockJudgeTiming_Cache.Clear();
		Find_shootType_Cache.Clear();
		FindAll_shootType_Cache.Clear();
		string[][] grid = C2TPro.CsvParser.Parse(csv);
		// Grid row 0 is skipped as the header, and columns are taken by position: 0 is name, 1 to
		// 9 are the float fields in declaration order, 10 is shootType. For example a data row
		// starting "a,,2.5" gives name "a", blockRes 0 and blockRadius 2.5.
		for (int i = 1, imax = grid.Length; i < imax; ++i)
		{
			// # 付きは、コメント扱い
			if (grid[i][0].StartsWith("#")) continue;
			Row row = new Row();
			// An empty cell is stored as an empty string, which Find_name("") will then match.
			row.name = grid[i][0]==string.Empty ? "" : grid[i][0];
			// An empty cell becomes 0. Any other text is parsed by Convert.ToSingle with the
			// invariant culture's number format, and text it cannot parse throws FormatException.
			row.blockRes = grid[i][1]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][1], System.Globalization.CultureInfo.InvariantCulture);
			row.blockRadius = grid[i][2]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][2], System.Globalization.CultureInfo.InvariantCulture);
			row.blockAngle = grid[i][3]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][3], System.Globalization.CultureInfo.InvariantCulture);
			row.subBlockRadius = grid[i][4]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][4], System.Globalization.CultureInfo.InvariantCulture);
			row.subBlockAngle = grid[i][5]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][5], System.Globalization.CultureInfo.InvariantCulture);
			row.block_enableStart = grid[i][6]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][6], System.Globalization.CultureInfo.InvariantCulture);
			row.block_goodTiming = grid[i][7]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][7], System.Globalization.CultureInfo.InvariantCulture);
			row.block_enableEnd = grid[i][8]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][8], System.Globalization.CultureInfo.InvariantCulture);
			row.blockJudgeTiming = grid[i][9]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][9], System.Globalization.CultureInfo.InvariantCulture);
			row.shootType = grid[i][10]==string.Empty ? "" : grid[i][10];
			rowList.Add(row);
		}
		isLoaded = true;
	}

	public static void StaticLoad()
	{
		// Once any load completes, later calls do nothing, so accessors can call this on every use
		// at the cost of one flag check.
		if (!isLoaded)
			Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
	}

    public static int NumRows()
    {
		StaticLoad();
        return rowList.Count;
    }

    /// <summary>
    /// An index at or past the end returns null instead of throwing; with 3 rows, GetAt(3) is null.
    /// A negative index passes the check and List indexing throws ArgumentOutOfRangeException.
    /// </summary>
    public static Row GetAt(int i)
    {
		StaticLoad();
		if (rowList.Count <= i) return null;
        return rowList[i];
    }

	/// <summary>
	/// One parsed CSV line. The fields are public and mutable, and every accessor hands out these
	/// same instances, so a change a caller makes to a row is seen by all later lookups, cached or
	/// not.
	/// </summary>
	public class Row
	{
		public string name;
		public float blockRes;
		public float blockRadius;
		public float blockAngle;
		public float subBlockRadius;
		public float subBlockAngle;
		public float block_enableStart;
		public float block_goodTiming;
		public float block_enableEnd;
		public float blockJudgeTiming;
		public string shootType;
	}

    /// <summary>
    /// Each Find cache maps a searched value to the first matching row in file order, or to null
    /// when nothing matched, so repeated misses also skip the scan. Load empties these caches.
    /// </summary>
    static Dictionary<string , Row> Find_name_Cache = new Dictionary<string , Row>();
	/// <summary>
	/// The first request for a value scans the rows; later requests for it are a dictionary hit. A
	/// null argument throws ArgumentNullException from the dictionary before any scan.
	/// </summary>
	public static Row Find_name(string find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_name_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.name == find)
				{
					ret = row;
					break;
				}
			}
			// Adding after the scan even when ret is still null is what makes a repeated miss
			// cheap. Add cannot collide here because TryGetValue has just failed for this key.
			Find_name_Cache.Add(find , ret);
		}
		return ret;
	}
    /// <summary>
    /// Each FindAll cache maps a searched value to the list of all matching rows in file order, and
    /// Load empties these as well.
    /// </summary>
    static Dictionary<string , List<Row>> FindAll_name_Cache = new Dictionary<string , List<Row>>();
	/// <summary>
	/// Returns the cached list itself, so two calls with the same value get the same instance, and
	/// changes a caller makes to it are seen by later callers. A value with no matches caches and
	/// returns an empty list, not null.
	/// </summary>
	public static List<Row> FindAll_name(string find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_name_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.name == find)
				{
					ret.Add(row);
				}
			}
			FindAll_name_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_blockRes_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Matching uses exact float equality, so 0 matches every row whose cell was empty, and 0.1
	/// matches only a cell that parsed to the same float as 0.1f. NaN never equals a row value, and
	/// its null result is still cached, since the dictionary treats NaN keys as equal.
	/// </summary>
	public static Row Find_blockRes(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_blockRes_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockRes == find)
				{
					ret = row;
					break;
				}
			}
			Find_blockRes_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_blockRes_Cache = new Dictionary<float , List<Row>>();
	/// <summary>
	/// Same memoized pattern as FindAll_name, with the exact float matching described for
	/// Find_blockRes.
	/// </summary>
	public static List<Row> FindAll_blockRes(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_blockRes_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockRes == find)
				{
					ret.Add(row);
				}
			}
			FindAll_blockRes_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_blockRadius_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 2 under the same float rules as Find_blockRes.
	/// </summary>
	public static Row Find_blockRadius(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_blockRadius_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockRadius == find)
				{
					ret = row;
					break;
				}
			}
			Find_blockRadius_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_blockRadius_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_blockRadius(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_blockRadius_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockRadius == find)
				{
					ret.Add(row);
				}
			}
			FindAll_blockRadius_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_blockAngle_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 3; an empty cell was stored as 0.
	/// </summary>
	public static Row Find_blockAngle(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_blockAngle_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockAngle == find)
				{
					ret = row;
					break;
				}
			}
			Find_blockAngle_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_blockAngle_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_blockAngle(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_blockAngle_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockAngle == find)
				{
					ret.Add(row);
				}
			}
			FindAll_blockAngle_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_subBlockRadius_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 4 under the same exact-equality rule.
	/// </summary>
	public static Row Find_subBlockRadius(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_subBlockRadius_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.subBlockRadius == find)
				{
					ret = row;
					break;
				}
			}
			Find_subBlockRadius_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_subBlockRadius_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_subBlockRadius(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_subBlockRadius_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.subBlockRadius == find)
				{
					ret.Add(row);
				}
			}
			FindAll_subBlockRadius_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_subBlockAngle_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 5.
	/// </summary>
	public static Row Find_subBlockAngle(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_subBlockAngle_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.subBlockAngle == find)
				{
					ret = row;
					break;
				}
			}
			Find_subBlockAngle_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_subBlockAngle_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_subBlockAngle(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_subBlockAngle_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.subBlockAngle == find)
				{
					ret.Add(row);
				}
			}
			FindAll_subBlockAngle_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_block_enableStart_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 6.
	/// </summary>
	public static Row Find_block_enableStart(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_block_enableStart_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.block_enableStart == find)
				{
					ret = row;
					break;
				}
			}
			Find_block_enableStart_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_block_enableStart_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_block_enableStart(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_block_enableStart_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.block_enableStart == find)
				{
					ret.Add(row);
				}
			}
			FindAll_block_enableStart_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_block_goodTiming_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 7.
	/// </summary>
	public static Row Find_block_goodTiming(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_block_goodTiming_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.block_goodTiming == find)
				{
					ret = row;
					break;
				}
			}
			Find_block_goodTiming_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_block_goodTiming_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_block_goodTiming(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_block_goodTiming_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.block_goodTiming == find)
				{
					ret.Add(row);
				}
			}
			FindAll_block_goodTiming_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_block_enableEnd_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 8.
	/// </summary>
	public static Row Find_block_enableEnd(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_block_enableEnd_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.block_enableEnd == find)
				{
					ret = row;
					break;
				}
			}
			Find_block_enableEnd_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_block_enableEnd_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_block_enableEnd(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_block_enableEnd_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.block_enableEnd == find)
				{
					ret.Add(row);
				}
			}
			FindAll_block_enableEnd_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , Row> Find_blockJudgeTiming_Cache = new Dictionary<float , Row>();
	/// <summary>
	/// Searches CSV column 9, the last float column.
	/// </summary>
	public static Row Find_blockJudgeTiming(float find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_blockJudgeTiming_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockJudgeTiming == find)
				{
					ret = row;
					break;
				}
			}
			Find_blockJudgeTiming_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<float , List<Row>> FindAll_blockJudgeTiming_Cache = new Dictionary<float , List<Row>>();
	public static List<Row> FindAll_blockJudgeTiming(float find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_blockJudgeTiming_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.blockJudgeTiming == find)
				{
					ret.Add(row);
				}
			}
			FindAll_blockJudgeTiming_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<string , Row> Find_shootType_Cache = new Dictionary<string , Row>();
	/// <summary>
	/// Searches the string in CSV column 10; as with Find_name, a null argument throws from the
	/// dictionary and "" matches rows whose cell was empty.
	/// </summary>
	public static Row Find_shootType(string find)
	{
		StaticLoad();
		Row ret = null;
		if (!Find_shootType_Cache.TryGetValue(find , out ret))
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.shootType == find)
				{
					ret = row;
					break;
				}
			}
			Find_shootType_Cache.Add(find , ret);
		}
		return ret;
	}
    static Dictionary<string , List<Row>> FindAll_shootType_Cache = new Dictionary<string , List<Row>>();
	public static List<Row> FindAll_shootType(string find)
	{
		StaticLoad();
		List<Row> ret = null;
		if (!FindAll_shootType_Cache.TryGetValue(find , out ret))
		{
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row row = rowList[i];
				if (row.shootType == find)
				{
					ret.Add(row);
				}
			}
			FindAll_shootType_Cache.Add(find , ret);
		}
		return ret;
	}
}
