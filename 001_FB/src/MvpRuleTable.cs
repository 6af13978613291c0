/*
 * Loads a CSV table of one type string plus eight float columns into a static row list on first
 * access, and answers lookups against it. Every public accessor except IsLoaded first calls
 * StaticLoad, which reads the text asset at PATH only while isLoaded is false and passes its text
 * to Load. Each column has a Find method that returns the first matching row and a FindAll method
 * that returns every matching row. Each of these methods keeps its own dictionary, which remembers
 * the answer for each searched value until the next Load clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using C2TPro;

public static class MvpRuleTable
{
    /// <summary>
    /// One parsed CSV line. Load reads each field from a fixed column index, with the type string
    /// in column 0 and the eight floats in columns 1 to 8.
    /// </summary>
    public class Row
    {
        public string chartype;
        public float threepoint;
        public float doublepoint;
        public float rebound;
        public float assist;
        public float steal;
        public float block;
        public float looseball;
        public float pass;
    }

    public const string PATH = "assets/fbgame/res/tables/mvprule.csv";

    /// <summary>
    /// Shared by every accessor. Load clears and refills this same instance, so a list obtained
    /// earlier through GetRowList shows the new rows after a reload.
    /// </summary>
    static List<Row> rowList = new List<Row>();
    
    /// <summary>
    /// Set only at the very end of Load. If parsing throws partway through, it stays false, so the
    /// next accessor calls Load again, and Load first clears any rows added before the failure.
    /// </summary>
    static bool isLoaded = false;

    /// <summary>
    /// Per-column memo tables keyed by the searched value. A Find cache holds the first matching
    /// row, or null when nothing matched. A FindAll cache holds the list built on the first search,
    /// which is empty when nothing matched. Load empties all of them so answers from an earlier
    /// table are never returned.
    /// </summary>
    static Dictionary<string, Row> Find_chartype_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_chartype_Cache = new Dictionary<string, List<Row>>();
    static Dictionary<float, Row> Find_threepoint_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_threepoint_Cache = new Dictionary<float, List<Row>>();
    static Dictionary<float, Row> Find_doublepoint_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_doublepoint_Cache = new Dictionary<float, List<Row>>();
    static Dictionary<float, Row> Find_rebound_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_rebound_Cache = new Dictionary<float, List<Row>>();
    static Dictionary<float, Row> Find_assist_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_assist_Cache = new Dictionary<float, List<Row>>();
    static Dictionary<float, Row> Find_steal_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_steal_Cache = new Dictionary<float, List<Row>>();
    static Dictionary<float, Row> Find_block_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_block_Cache = new Dictionary<float, List<Row>>();
    static Dictionary<float, Row> Find_looseball_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_looseball_Cache = new Dictionary<float, List<Row>>();
    static Dictionary<float, Row> Find_pass_Cache = new Dictionary<float, Row>();
    static Dictionary<float, List<Row>> FindAll_pass_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Only reports the flag; unlike the other accessors it never triggers a load.
    /// </summary>
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// Returns the live internal list, not a copy. Rows added or removed through it are not
    /// reflected in the caches, which keep their earlier answers.
    /// </summary>
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    /// <summary>
    /// Replaces the whole table with the rows parsed from the given text. It can be called directly
    /// with text from another source, and StaticLoad then skips the asset read because isLoaded is
    /// already true.
    /// </summary>
    public static void Load(string csv)
    {
        rowList.Clear();
        Find_chartype_Cache.Clear();
        FindAll_chartype_Cache.Clear();
        Find_threepoint_Cache.Clear();
        FindAll_threepoint_Cache.Clear();
        Find_doublepoint_Cache.Clear();
        FindAll_doublepoint_Cache.Clear();
        Find_rebound_Cache.Clear();
        FindAll_rebound_Cache.Clear();
        Find_assist_Cache.Clear();
        FindAll_assist_Cache.Clear();
        Find_steal_Cache.Clear();
        FindAll_steal_Cache.Clear();
        Find_block_Cache.Clear();
        FindAll_block_Cache.Clear();
        Find_looseball_Cache.Clear();
        FindAll_looseball_Cache.Clear();
        Find_pass_Cache.Clear();
        FindAll_pass_Cache.Clear();
       
        string[][] grid = CsvParser.Parse(csv);
        // The loop starts at 1, so grid row 0, the first CSV line, is treated as a header and
        // never becomes a Row.
        for (int i = 1; i < grid.Length; ++i)
        {
            //如果注释了这行，则不会解析这行数据
            if (grid[i][0].StartsWith("#")) continue;
            Row row = new Row();
           				row.chartype = grid[i][0];	//类型
				// An empty cell becomes 0. Other cells are parsed with the invariant culture, so
				// "1.5" reads as 1.5 even on a device whose locale uses a comma as the decimal
				// separator. Non-numeric text makes Convert.ToSingle throw FormatException, which
				// aborts the whole Load.
				row.threepoint = string.IsNullOrEmpty(grid[i][1]) ? 0 : System.Convert.ToSingle(grid[i][1], System.Globalization.CultureInfo.InvariantCulture);	//三分命中
				row.doublepoint = string.IsNullOrEmpty(grid[i][2]) ? 0 : System.Convert.ToSingle(grid[i][2], System.Globalization.CultureInfo.InvariantCulture);	//两分
				row.rebound = string.IsNullOrEmpty(grid[i][3]) ? 0 : System.Convert.ToSingle(grid[i][3], System.Globalization.CultureInfo.InvariantCulture);	//篮板
				row.assist = string.IsNullOrEmpty(grid[i][4]) ? 0 : System.Convert.ToSingle(grid[i][4], System.Globalization.CultureInfo.InvariantCulture);	//助攻
				row.steal = string.IsNullOrEmpty(grid[i][5]) ? 0 : System.Convert.ToSingle(grid[i][5], System.Globalization.CultureInfo.InvariantCulture);	//抢断
				row.block = string.IsNullOrEmpty(grid[i][6]) ? 0 : System.Convert.ToSingle(grid[i][6], System.Globalization.CultureInfo.InvariantCulture);	//封盖
				row.looseball = string.IsNullOrEmpty(grid[i][7]) ? 0 : System.Convert.ToSingle(grid[i][7], System.Globalization.CultureInfo.InvariantCulture);	//抢七波
				row.pass = string.IsNullOrEmpty(grid[i][8]) ? 0 : System.Convert.ToSingle(grid[i][8], System.Globalization.CultureInfo.InvariantCulture);	//技巧
                rowList.Add(row);
        }
        isLoaded = true;
    }

    /// <summary>
    /// Lazy entry point placed at the top of each accessor, so callers never need to load the table
    /// explicitly.
    /// </summary>
    public static void StaticLoad()
    {
        if (!isLoaded)
        {
            Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
        }
    }

    public static int NumRows()
    {
        StaticLoad();
        return rowList.Count;
    }

    /// <summary>
    /// An index at or past the end returns null instead of throwing. A negative index still reaches
    /// the list indexer and throws ArgumentOutOfRangeException.
    /// </summary>
    public static Row GetAt(int i)
    {
        StaticLoad();
        if (rowList.Count <= i) return null;
        return rowList[i];
    }

    
	/// <summary>
	/// The first request for a value does a linear scan, and later requests are answered from the
	/// cache. A miss is cached as null, so repeating an unknown type costs no further scan. A null
	/// argument throws ArgumentNullException from the dictionary lookup.
	/// </summary>
	public static Row Find_chartype(string find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_chartype_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.chartype == find) {
                ret = row;
                break;
              }
            }
            Find_chartype_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Example: if rows 0 and 3 have chartype "A", the first call scans all rows and caches [row0,
	/// row3]. Later calls return that same list instance, so any change a caller makes to it is
	/// seen by every later caller.
	/// </summary>
	public static List<Row> FindAll_chartype(string find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_chartype_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.chartype == find) {
                ret.Add(row);
              }
            }
            FindAll_chartype_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Matches by exact float equality. With threepoint values 2, 3 and 2 in rows 0 to 2,
	/// Find_threepoint(2) returns row 0, while Find_threepoint(2.5f) caches and returns null.
	/// </summary>
	public static Row Find_threepoint(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_threepoint_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.threepoint == find) {
                ret = row;
                break;
              }
            }
            Find_threepoint_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Blank cells were stored as 0, so FindAll_threepoint(0) also returns the rows whose cell was
	/// empty.
	/// </summary>
	public static List<Row> FindAll_threepoint(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_threepoint_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.threepoint == find) {
                ret.Add(row);
              }
            }
            FindAll_threepoint_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Same first-match pattern as Find_threepoint, including a cached null on a miss, applied to
	/// the doublepoint column.
	/// </summary>
	public static Row Find_doublepoint(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_doublepoint_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.doublepoint == find) {
                ret = row;
                break;
              }
            }
            Find_doublepoint_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Same pattern as FindAll_threepoint, applied to doublepoint; it returns a shared cached list
	/// that is empty when nothing matched.
	/// </summary>
	public static List<Row> FindAll_doublepoint(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_doublepoint_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.doublepoint == find) {
                ret.Add(row);
              }
            }
            FindAll_doublepoint_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First row whose rebound equals the argument exactly, or a cached null.
	/// </summary>
	public static Row Find_rebound(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_rebound_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.rebound == find) {
                ret = row;
                break;
              }
            }
            Find_rebound_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Every row with this exact rebound value, returned as the shared cached list.
	/// </summary>
	public static List<Row> FindAll_rebound(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_rebound_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.rebound == find) {
                ret.Add(row);
              }
            }
            FindAll_rebound_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First row whose assist equals the argument exactly; a miss is cached as null.
	/// </summary>
	public static Row Find_assist(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_assist_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.assist == find) {
                ret = row;
                break;
              }
            }
            Find_assist_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// All rows with this exact assist value, returned as one cached list instance per value.
	/// </summary>
	public static List<Row> FindAll_assist(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_assist_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.assist == find) {
                ret.Add(row);
              }
            }
            FindAll_assist_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First exact match on steal, scanned in rowList order.
	/// </summary>
	public static Row Find_steal(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_steal_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.steal == find) {
                ret = row;
                break;
              }
            }
            Find_steal_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// All exact matches on steal; blank steal cells match 0.
	/// </summary>
	public static List<Row> FindAll_steal(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_steal_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.steal == find) {
                ret.Add(row);
              }
            }
            FindAll_steal_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First exact match on block, or a cached null.
	/// </summary>
	public static Row Find_block(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_block_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.block == find) {
                ret = row;
                break;
              }
            }
            Find_block_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// All exact matches on block, in file order.
	/// </summary>
	public static List<Row> FindAll_block(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_block_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.block == find) {
                ret.Add(row);
              }
            }
            FindAll_block_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First exact match on looseball; only the earliest of several equal rows is ever returned.
	/// </summary>
	public static Row Find_looseball(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_looseball_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.looseball == find) {
                ret = row;
                break;
              }
            }
            Find_looseball_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// All exact matches on looseball, returned as the shared cached list.
	/// </summary>
	public static List<Row> FindAll_looseball(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_looseball_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.looseball == find) {
                ret.Add(row);
              }
            }
            FindAll_looseball_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First exact match on pass; the cache persists until the next Load.
	/// </summary>
	public static Row Find_pass(float find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_pass_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.pass == find) {
                ret = row;
                break;
              }
            }
            Find_pass_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// All exact matches on pass, returned as the same list instance on every call for that value
	/// until the next Load.
	/// </summary>
	public static List<Row> FindAll_pass(float find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_pass_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.pass == find) {
                ret.Add(row);
              }
            }
            FindAll_pass_Cache.Add(find, ret);
        }
        return ret;
	}
	
}
