/*
 * Lazily loads a three-column CSV table from an asset bundle into a static list of Row objects and
 * answers lookups by any column. Every public accessor except IsLoaded and Load first calls
 * StaticLoad, which runs Load once. Load rebuilds the row list and empties every lookup cache.
 * Each Find_ method returns the first matching row in file order, and each FindAll_ method returns
 * all matches; both remember their answer per key, misses included.
 */
using System;
using System.Collections.Generic;
using C2TPro;

/// helperdata.csv struct wrapper
public static class HelperDataTable
{
    public const string PATH = "assets/fbgame/res/tables/helperdata.csv";
    /// <summary>
    /// Shared by every lookup; its order is the CSV data order, which decides which row a Find_
    /// method returns.
    /// </summary>
    static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Set only at the end of a Load that finished; if parsing throws, it stays false and the next
    /// accessor retries the load.
    /// </summary>
    static bool isLoaded = false;
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// Returns the internal list itself, not a copy, so edits through it change what later uncached
    /// lookups see while cached answers stay as they were.
    /// </summary>
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    public class Row
    {
        public int category;
        public int Condition;
        public string dialogue_key;
    }

    /// <summary>
    /// Calling this directly with other CSV text replaces the current data, and StaticLoad will not
    /// overwrite it afterwards.
    /// </summary>
    public static void Load(string csv)
    {
        // Caches are cleared together with the rows so no lookup returns a Row from earlier data.
        rowList.Clear();
        Find_category_Cache.Clear();
        FindAll_category_Cache.Clear();
        Find_Condition_Cache.Clear();
        FindAll_Condition_Cache.Clear();
        Find_dialogue_key_Cache.Clear();
        FindAll_dialogue_key_Cache.Clear();
        string[][] map = CsvParser.Parse(csv);
        // Starts at 1 to skip the header row; each data row needs at least three cells.
        for (int i = 1; i < map.Length; i++)
        {
            string[] values = map[i];
            // Rows whose first cell begins with # are treated as comments and skipped.
            if (values[0].StartsWith("#")){continue;}
            Row p = new Row();
            // Empty numeric cells become 0; any other text must parse as an int or Convert.ToInt32
            // throws.
            p.category = (string.IsNullOrEmpty(values[0]) == true)?0:System.Convert.ToInt32(values[0]);
            p.Condition = (string.IsNullOrEmpty(values[1]) == true)?0:System.Convert.ToInt32(values[1]);
            p.dialogue_key = values[2];
            rowList.Add(p);
        }
        isLoaded = true;
    }

    public static void StaticLoad()
    {
        if (isLoaded == false)
        {
            HelperDataTable.Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(HelperDataTable.PATH).text);
        }
    }

    public static int NumRows()
    {
        HelperDataTable.StaticLoad();
        return rowList.Count;
    }

    public static Row GetAt(int i)
    {
        HelperDataTable.StaticLoad();
        // Indexes at or past the end return null instead of throwing; i must still be
        // non-negative.
        if (rowList.Count <= i){return null;}
        return rowList[i];
    }

    /// <summary>
    /// Scans linearly on the first call per key, then answers from the cache: with categories 1, 2,
    /// 1 in file order, Find_category(1) returns the first row.
    /// </summary>
    public static Row Find_category(int find)
    {
        HelperDataTable.StaticLoad();
        Row value = null;
        if (Find_category_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.category == find)
                {
                    value = v;
                    break;
                }
            }
            // A null result is cached too, so a missing key is not rescanned until the next Load.
            Find_category_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, Row> Find_category_Cache = new Dictionary<int, Row>();

    /// <summary>
    /// For categories 1, 2, 1 and key 1 this returns the first and third rows; an unmatched key
    /// gives an empty list, never null.
    /// </summary>
    public static List<Row> FindAll_category(int find)
    {
        HelperDataTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_category_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.category == find)
                {
                    value.Add(v);
                }
            }
            // The same list instance is handed to every caller for this key, so modifying it
            // changes later results.
            FindAll_category_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, List<Row>> FindAll_category_Cache = new Dictionary<int, List<Row>>();

    public static Row Find_Condition(int find)
    {
        HelperDataTable.StaticLoad();
        Row value = null;
        if (Find_Condition_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.Condition == find)
                {
                    value = v;
                    break;
                }
            }
            Find_Condition_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, Row> Find_Condition_Cache = new Dictionary<int, Row>();

    public static List<Row> FindAll_Condition(int find)
    {
        HelperDataTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_Condition_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.Condition == find)
                {
                    value.Add(v);
                }
            }
            FindAll_Condition_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, List<Row>> FindAll_Condition_Cache = new Dictionary<int, List<Row>>();

    /// <summary>
    /// find must not be null because it is a dictionary key; matching uses ordinal string equality.
    /// </summary>
    public static Row Find_dialogue_key(string find)
    {
        HelperDataTable.StaticLoad();
        Row value = null;
        if (Find_dialogue_key_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.dialogue_key == find)
                {
                    value = v;
                    break;
                }
            }
            Find_dialogue_key_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, Row> Find_dialogue_key_Cache = new Dictionary<string, Row>();

    public static List<Row> FindAll_dialogue_key(string find)
    {
        HelperDataTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_dialogue_key_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.dialogue_key == find)
                {
                    value.Add(v);
                }
            }
            FindAll_dialogue_key_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, List<Row>> FindAll_dialogue_key_Cache = new Dictionary<string, List<Row>>();

}
