/*
 * Loads the NPC list CSV from the asset bundle into a static row list on first use, and serves
 * cached lookups on each of its five columns. Every accessor except IsLoaded calls StaticLoad
 * first, and Load clears every cache before re-parsing. Each Find or FindAll result is memoized
 * per searched value until the next Load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using C2TPro;

public static class NPCListTable
{
    /// <summary>
    /// One parsed CSV line. The two int fields become 0 when their cell is empty, and the three
    /// string fields are copied exactly as parsed.
    /// </summary>
    public class Row
    {
        public int NpcID;
        public string NameKey;
        public int Grade;
        public string Model;
        public string ClubLeague;
    }

    public const string PATH = "assets/fbshare/res/tables/npclist.csv";

    /// <summary>
    /// The live list shared by all accessors; Load clears it in place rather than replacing it.
    /// </summary>
    static List<Row> rowList = new List<Row>();
    
    static bool isLoaded = false;

    /// <summary>
    /// A Find cache stores the first matching row or null. A FindAll cache stores the list built on
    /// the first search, which is empty when nothing matched.
    /// </summary>
    static Dictionary<int, Row> Find_NpcID_Cache = new Dictionary<int, Row>();
    static Dictionary<int, List<Row>> FindAll_NpcID_Cache = new Dictionary<int, List<Row>>();
    static Dictionary<string, Row> Find_NameKey_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_NameKey_Cache = new Dictionary<string, List<Row>>();
    static Dictionary<int, Row> Find_Grade_Cache = new Dictionary<int, Row>();
    static Dictionary<int, List<Row>> FindAll_Grade_Cache = new Dictionary<int, List<Row>>();
    static Dictionary<string, Row> Find_Model_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_Model_Cache = new Dictionary<string, List<Row>>();
    static Dictionary<string, Row> Find_ClubLeague_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_ClubLeague_Cache = new Dictionary<string, List<Row>>();

    public static bool IsLoaded()
    {
        return isLoaded;
    }

    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    /// <summary>
    /// Clears the list and caches, parses the text, skips grid row 0 as a header along with rows
    /// whose first cell starts with "#", and sets isLoaded last. A parse failure therefore leaves
    /// the table to be loaded again on the next access.
    /// </summary>
    public static void Load(string csv)
    {
        rowList.Clear();
        Find_NpcID_Cache.Clear();
        FindAll_NpcID_Cache.Clear();
        Find_NameKey_Cache.Clear();
        FindAll_NameKey_Cache.Clear();
        Find_Grade_Cache.Clear();
        FindAll_Grade_Cache.Clear();
        Find_Model_Cache.Clear();
        FindAll_Model_Cache.Clear();
        Find_ClubLeague_Cache.Clear();
        FindAll_ClubLeague_Cache.Clear();
       
        string[][] grid = CsvParser.Parse(csv);
        for (int i = 1; i < grid.Length; ++i)
        {
            //如果注释了这行，则不会解析这行数据
            if (grid[i][0].StartsWith("#")) continue;
            Row row = new Row();
           				// Convert.ToInt32 is called without a culture and throws FormatException
           				// on text such as "12.5", aborting the load. Because an empty ID cell
           				// gives 0, Find_NpcID(0) returns the first row whose ID cell was blank.
           				row.NpcID = string.IsNullOrEmpty(grid[i][0]) ? 0 : System.Convert.ToInt32(grid[i][0]);	//NPC代码
				row.NameKey = grid[i][1];	//NPC语言包代码
				row.Grade = string.IsNullOrEmpty(grid[i][2]) ? 0 : System.Convert.ToInt32(grid[i][2]);	//NPC等级
				row.Model = grid[i][3];	//NPC模型
				row.ClubLeague = grid[i][4];	//所属俱乐部联赛
                rowList.Add(row);
        }
        isLoaded = true;
    }

    /// <summary>
    /// Reads the asset only while isLoaded is false, so repeated accessor calls cost one flag
    /// check.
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
    /// Returns null at or past the end. A negative index throws from the list indexer.
    /// </summary>
    public static Row GetAt(int i)
    {
        StaticLoad();
        if (rowList.Count <= i) return null;
        return rowList[i];
    }

    
	/// <summary>
	/// The first call for an ID scans rowList and caches the first match. With duplicate IDs only
	/// the earliest row is ever returned, and unknown IDs are cached as null so they are not
	/// scanned again.
	/// </summary>
	public static Row Find_NpcID(int find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_NpcID_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.NpcID == find) {
                ret = row;
                break;
              }
            }
            Find_NpcID_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Returns one shared cached list per ID, so a caller's changes to it persist for later
	/// callers.
	/// </summary>
	public static List<Row> FindAll_NpcID(int find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_NpcID_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.NpcID == find) {
                ret.Add(row);
              }
            }
            FindAll_NpcID_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// A null key throws ArgumentNullException from the dictionary before any scan.
	/// </summary>
	public static Row Find_NameKey(string find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_NameKey_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.NameKey == find) {
                ret = row;
                break;
              }
            }
            Find_NameKey_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// All rows sharing this NameKey, in file order.
	/// </summary>
	public static List<Row> FindAll_NameKey(string find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_NameKey_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.NameKey == find) {
                ret.Add(row);
              }
            }
            FindAll_NameKey_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Returns only the first row of the given grade; FindAll_Grade returns every row of that
	/// grade.
	/// </summary>
	public static Row Find_Grade(int find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_Grade_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.Grade == find) {
                ret = row;
                break;
              }
            }
            Find_Grade_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Example: with grades 1, 2, 1 in rows 0 to 2, FindAll_Grade(1) caches and returns [row0,
	/// row2].
	/// </summary>
	public static List<Row> FindAll_Grade(int find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_Grade_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.Grade == find) {
                ret.Add(row);
              }
            }
            FindAll_Grade_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First row whose Model string equals the argument by ordinal string equality.
	/// </summary>
	public static Row Find_Model(string find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_Model_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.Model == find) {
                ret = row;
                break;
              }
            }
            Find_Model_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// Every row using this Model string, or an empty cached list.
	/// </summary>
	public static List<Row> FindAll_Model(string find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_Model_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.Model == find) {
                ret.Add(row);
              }
            }
            FindAll_Model_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// First row in the given ClubLeague; a miss is cached as null.
	/// </summary>
	public static Row Find_ClubLeague(string find)
	{
        StaticLoad();
        Row ret = null;
        if(!Find_ClubLeague_Cache.TryGetValue(find, out ret)) {
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.ClubLeague == find) {
                ret = row;
                break;
              }
            }
            Find_ClubLeague_Cache.Add(find, ret);
        }
        return ret;
	}
	
	/// <summary>
	/// All rows in the given ClubLeague, returned as the same list instance until the next Load.
	/// </summary>
	public static List<Row> FindAll_ClubLeague(string find)
	{
        StaticLoad();
        List<Row> ret = null;
        if(!FindAll_ClubLeague_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i) {
              Row row = rowList[i];
              if (row.ClubLeague == find) {
                ret.Add(row);
              }
            }
            FindAll_ClubLeague_Cache.Add(find, ret);
        }
        return ret;
	}
	
}
