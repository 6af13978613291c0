/*
 * Holds the rows of a twelve-column integer CSV table in a static list, loaded on first use, and
 * answers exact-value lookups on any column. Every public accessor except IsLoaded, Load and
 * StaticLoad calls StaticLoad first, so the first read fetches the text asset at PATH and hands
 * its text to Load. Load clears the list and all twenty-four lookup caches before parsing, and
 * sets isLoaded only after every line has converted. Each column has a Find method that returns
 * the first matching row and a FindAll method that returns every match, and both remember their
 * answer for each searched value until the next Load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LeadingPlayerTable
/// プレイヤー個別の練習課題
/// </summary>
public static class LeadingPlayerTable
{
    // CSVファイルパス
    public const string PATH = "assets/fbgame/res/tables/leadingplayer.csv";

    /// <summary>
    /// One data line of the CSV. The twelve fields are filled from columns 0 to 11 in the order
    /// they are declared here, so adding or moving a column means changing both this class and the
    /// column index used in Load.
    /// </summary>
    public class Row
    {
        public int scoreAchieve;
        public int scoreCount;
        public int stealAchieve;
        public int stealCount;
        public int blockAchieve;
        public int blockCount;
        public int reboundAchieve;
        public int reboundCount;
        public int assistAchieve;
        public int assistCount;
        public int looseballAchieve;
        public int looseballCount;

    }

    //List<Row>
    static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Becomes true only at the end of a Load that converted every line. While it is false, each
    /// accessor goes through StaticLoad and so makes a fresh attempt to load the asset.
    /// </summary>
    static bool isLoaded = false;

    //isLoaded取得
    public static bool IsLoaded()
    {
        // Unlike the other accessors it never loads anything, so it can tell whether the next
        // lookup will trigger asset loading.
        return isLoaded;
    }

    //List取得。単純にList<Row>を取得する場合などに使う。
    public static List<Row> GetRowList()
    {
        // Returns the live list, not a copy. Rows added, removed or replaced through it are not
        // seen by the per-value caches, which keep answers computed earlier until the next Load.
        StaticLoad();
        return rowList;
    }

    //Load
    public static void Load(string csv)
    {
        // Everything is cleared before parsing so that no cache can return rows from an earlier
        // load. Because the clearing comes first, a Load that throws partway leaves the caches
        // empty rather than stale, but rowList may then hold only the lines converted before the
        // failure.
        rowList.Clear();
        Find_scoreAchieve_Cache.Clear();
        FindAll_scoreAchieve_Cache.Clear();
        Find_scoreCount_Cache.Clear();
        FindAll_scoreCount_Cache.Clear();
        Find_stealAchieve_Cache.Clear();
        FindAll_stealAchieve_Cache.Clear();
        Find_stealCount_Cache.Clear();
        FindAll_stealCount_Cache.Clear();
        Find_blockAchieve_Cache.Clear();
        FindAll_blockAchieve_Cache.Clear();
        Find_blockCount_Cache.Clear();
        FindAll_blockCount_Cache.Clear();
        Find_reboundAchieve_Cache.Clear();
        FindAll_reboundAchieve_Cache.Clear();
        Find_reboundCount_Cache.Clear();
        FindAll_reboundCount_Cache.Clear();
        Find_assistAchieve_Cache.Clear();
        FindAll_assistAchieve_Cache.Clear();
        Find_assistCount_Cache.Clear();
        FindAll_assistCount_Cache.Clear();
        Find_looseballAchieve_Cache.Clear();
        FindAll_looseballAchieve_Cache.Clear();
        Find_looseballCount_Cache.Clear();
        FindAll_looseballCount_Cache.Clear();

        string[][] grid = C2TPro.CsvParser.Parse(csv);

        // Starts at index 1, so the first line of the file is never read as data; a file with only
        // that line gives an empty table that still counts as loaded.
        for (int n = 1; n < grid.Length; n++)
        {			
            // Lines whose first cell begins with '#' are skipped as comments. Every other line
            // must have at least twelve cells, or the indexing below throws
            // IndexOutOfRangeException.
            if (grid[n][0].StartsWith("#"))
            {
                continue;
            }
            var row = new Row();

            // A blank cell becomes 0, so sparse lines are allowed. Any other text goes to
            // Convert.ToInt32, which throws FormatException for non-integer text such as "1.5" and
            // OverflowException beyond the int range; either aborts the load with isLoaded still
            // false. Example: cells "3", "" and "12" load as 3, 0 and 12.
            row.scoreAchieve = string.IsNullOrEmpty(grid[n][0]) ? 0 : Convert.ToInt32(grid[n][0]);
            row.scoreCount = string.IsNullOrEmpty(grid[n][1]) ? 0 : Convert.ToInt32(grid[n][1]);
            row.stealAchieve = string.IsNullOrEmpty(grid[n][2]) ? 0 : Convert.ToInt32(grid[n][2]);
            row.stealCount = string.IsNullOrEmpty(grid[n][3]) ? 0 : Convert.ToInt32(grid[n][3]);
            row.blockAchieve = string.IsNullOrEmpty(grid[n][4]) ? 0 : Convert.ToInt32(grid[n][4]);
            row.blockCount = string.IsNullOrEmpty(grid[n][5]) ? 0 : Convert.ToInt32(grid[n][5]);
            row.reboundAchieve = string.IsNullOrEmpty(grid[n][6]) ? 0 : Convert.ToInt32(grid[n][6]);
            row.reboundCount = string.IsNullOrEmpty(grid[n][7]) ? 0 : Convert.ToInt32(grid[n][7]);
            row.assistAchieve = string.IsNullOrEmpty(grid[n][8]) ? 0 : Convert.ToInt32(grid[n][8]);
            row.assistCount = string.IsNullOrEmpty(grid[n][9]) ? 0 : Convert.ToInt32(grid[n][9]);
            row.looseballAchieve = string.IsNullOrEmpty(grid[n][10]) ? 0 : Convert.ToInt32(grid[n][10]);
            row.looseballCount = string.IsNullOrEmpty(grid[n][11]) ? 0 : Convert.ToInt32(grid[n][11]);

            // Rows keep file order, and that order decides which row a Find method returns when
            // several rows share a value.
            rowList.Add(row);
		}

		// Reached only when every line has converted. After a failed parse isLoaded stays false,
		// so the next accessor call retries the whole load from the asset.
		isLoaded = true;
	}

	//StaticLoad
    public static void StaticLoad()
    {
        // Stops a second parse: once a Load has succeeded, later calls return here, so changed
        // table text is only picked up by calling Load directly.
        if (isLoaded)
        {
            return;
        }

		//Unity
		var textAsset = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
		Load(textAsset.text);
    }


	//NumRows
	public static int NumRows()
	{
		StaticLoad();
        return rowList.Count;
	}

	//GetAt
	public static Row GetAt(int i)
	{
		StaticLoad();
        // Only the upper bound is checked. An index at or past Count returns null, while a
        // negative index reaches the List indexer and throws ArgumentOutOfRangeException. Example:
        // with 3 rows, GetAt(3) returns null and GetAt(-1) throws.
        if (rowList.Count <= i)
        {
            return null;
        }

        return rowList[i];
	}

	/// <summary>
	/// Each searched value is cached on its first query, and the cache is cleared by Load.
	/// </summary>
	static Dictionary<int, Row> Find_scoreAchieve_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_scoreAchieve_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_scoreAchieve(int find)
	{
		// StaticLoad runs before the cache check, so the first lookup of any kind may load the
		// whole table; after that, isLoaded makes this call return at once.
		StaticLoad();

        Row row = null;

        // A cached entry may be null, because misses are stored too; a repeated search for an
        // absent value then skips the scan.
        if(!Find_scoreAchieve_Cache.TryGetValue(find, out row))
        {
            // A linear scan in file order that stops at the first match. Example: with
            // scoreAchieve values 5, 10, 10 in that order, Find_scoreAchieve(10) returns and
            // caches the second row, and Find_scoreAchieve(7) caches null.
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.scoreAchieve == find)
                {
                    row = r;
                    break;
                }
            }

            // Add cannot hit an existing key here, because this branch runs only when TryGetValue
            // found no entry for find.
            Find_scoreAchieve_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_scoreAchieve(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_scoreAchieve_Cache.TryGetValue(find, out list))
            {
                // A value with no matching rows gets an empty list, never null, and that empty
                // list is cached as well.
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.scoreAchieve == find)
                    {
                        list.Add(row);
                    }
                }

                // The cached list object itself is returned on this call and on every later call
                // with the same value, so a caller that modifies it changes what later calls
                // return until the next Load. Continuing the example, FindAll_scoreAchieve(10)
                // returns the second and third rows.
                FindAll_scoreAchieve_Cache.Add(find, list);
            }

			return list;
		}
		/// <summary>
		/// The remaining eleven columns repeat the scoreAchieve Find/FindAll pattern exactly, each
		/// comparing one field and owning its own two caches; each cache must also appear in the
		/// clearing list at the top of Load.
		/// </summary>
		static Dictionary<int, Row> Find_scoreCount_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_scoreCount_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_scoreCount(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_scoreCount_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                // The Find and FindAll caches of a column are independent: a Find call leaves the
                // FindAll cache untouched, so each method scans once for each distinct value on
                // its own.
                if (r.scoreCount == find)
                {
                    row = r;
                    break;
                }
            }

            Find_scoreCount_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_scoreCount(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_scoreCount_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.scoreCount == find)
                    {
                        list.Add(row);
                    }
                }

                // Each distinct value queried adds an entry that stays until the next Load, so
                // cache size grows with the number of different values asked for, not with the row
                // count.
                FindAll_scoreCount_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<int, Row> Find_stealAchieve_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_stealAchieve_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_stealAchieve(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_stealAchieve_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                // Only exact integer equality counts. There is no range or nearest-value matching,
                // so a value that falls between two rows' values finds nothing.
                if (r.stealAchieve == find)
                {
                    row = r;
                    break;
                }
            }

            Find_stealAchieve_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_stealAchieve(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_stealAchieve_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.stealAchieve == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_stealAchieve_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<int, Row> Find_stealCount_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_stealCount_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_stealCount(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_stealCount_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.stealCount == find)
                {
                    // Because the loop breaks here, later rows with the same stealCount can only
                    // be reached through FindAll_stealCount.
                    row = r;
                    break;
                }
            }

            Find_stealCount_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_stealCount(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_stealCount_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.stealCount == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_stealCount_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<int, Row> Find_blockAchieve_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_blockAchieve_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_blockAchieve(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_blockAchieve_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                // Blank cells load as 0, so searching for 0 matches rows whose cell was empty as
                // well as rows that contain a literal 0.
                if (r.blockAchieve == find)
                {
                    row = r;
                    break;
                }
            }

            Find_blockAchieve_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_blockAchieve(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_blockAchieve_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.blockAchieve == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_blockAchieve_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<int, Row> Find_blockCount_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_blockCount_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_blockCount(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_blockCount_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.blockCount == find)
                {
                    row = r;
                    break;
                }
            }

            Find_blockCount_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_blockCount(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_blockCount_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.blockCount == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_blockCount_Cache.Add(find, list);
            }

			return list;
		}
		/// <summary>
		/// Caches store references to Row objects, so a cached row that is later edited is returned
		/// in its edited state even if it no longer holds the searched value.
		/// </summary>
		static Dictionary<int, Row> Find_reboundAchieve_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_reboundAchieve_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_reboundAchieve(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_reboundAchieve_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.reboundAchieve == find)
                {
                    row = r;
                    break;
                }
            }

            Find_reboundAchieve_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_reboundAchieve(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_reboundAchieve_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.reboundAchieve == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_reboundAchieve_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<int, Row> Find_reboundCount_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_reboundCount_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_reboundCount(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_reboundCount_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.reboundCount == find)
                {
                    row = r;
                    break;
                }
            }

            Find_reboundCount_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_reboundCount(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_reboundCount_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.reboundCount == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_reboundCount_Cache.Add(find, list);
            }

			return list;
		}
		/// <summary>
		/// assistAchieve is read from column 8, and assistCount below from column 9.
		/// </summary>
		static Dictionary<int, Row> Find_assistAchieve_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_assistAchieve_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_assistAchieve(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_assistAchieve_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.assistAchieve == find)
                {
                    row = r;
                    break;
                }
            }

            Find_assistAchieve_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_assistAchieve(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_assistAchieve_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.assistAchieve == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_assistAchieve_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<int, Row> Find_assistCount_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_assistCount_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_assistCount(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_assistCount_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.assistCount == find)
                {
                    row = r;
                    break;
                }
            }

            Find_assistCount_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_assistCount(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_assistCount_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.assistCount == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_assistCount_Cache.Add(find, list);
            }

			return list;
		}
		/// <summary>
		/// looseballAchieve is read from column 10.
		/// </summary>
		static Dictionary<int, Row> Find_looseballAchieve_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_looseballAchieve_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_looseballAchieve(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_looseballAchieve_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.looseballAchieve == find)
                {
                    row = r;
                    break;
                }
            }

            Find_looseballAchieve_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_looseballAchieve(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_looseballAchieve_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.looseballAchieve == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_looseballAchieve_Cache.Add(find, list);
            }

			return list;
		}
		/// <summary>
		/// looseballCount is read from column 11, the last cell Load requires on each line.
		/// </summary>
		static Dictionary<int, Row> Find_looseballCount_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_looseballCount_Cache = new Dictionary<int, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_looseballCount(int find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_looseballCount_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                if (r.looseballCount == find)
                {
                    row = r;
                    break;
                }
            }

            Find_looseballCount_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_looseballCount(int find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_looseballCount_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.looseballCount == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_looseballCount_Cache.Add(find, list);
            }

			return list;
		}
		
}
