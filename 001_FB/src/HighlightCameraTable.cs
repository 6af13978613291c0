/*
 * Lazily parses a four-column CSV text asset into a static list of Row records, each holding an
 * int index and three strings, then serves lookups by any column. StaticLoad, called at the top of
 * every public reader except IsLoaded and Load, fetches the asset once. Load resets the rows and
 * all eight caches before parsing. Find_ methods give the earliest matching row and FindAll_
 * methods give every matching row, each memoized per key until the next Load.
 */
using System;
using System.Collections.Generic;
using C2TPro;

/// highlightcamera.csv struct wrapper
public static class HighlightCameraTable
{
    public const string PATH = "assets/fbgame/res/tables/highlightcamera.csv";
    /// <summary>
    /// Row order follows the CSV data rows and sets which match the Find_ methods return.
    /// </summary>
    static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Becomes true only after Load completes, so a load that throws is retried by the next
    /// accessor.
    /// </summary>
    static bool isLoaded = false;
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// Hands out the live list, so changes made through it reach later uncached scans but not
    /// results already cached.
    /// </summary>
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    public class Row
    {
        public int Index;
        public string Type;
        public string FirstCamera;
        public string SecondCamera;
    }

    /// <summary>
    /// May be called directly with other CSV text; once it finishes, StaticLoad no longer reads the
    /// asset.
    /// </summary>
    public static void Load(string csv)
    {
        // Clearing all caches here keeps lookups from returning rows of the previous data.
        rowList.Clear();
        Find_Index_Cache.Clear();
        FindAll_Index_Cache.Clear();
        Find_Type_Cache.Clear();
        FindAll_Type_Cache.Clear();
        Find_FirstCamera_Cache.Clear();
        FindAll_FirstCamera_Cache.Clear();
        Find_SecondCamera_Cache.Clear();
        FindAll_SecondCamera_Cache.Clear();
        string[][] map = CsvParser.Parse(csv);
        // Row 0 is the header; each remaining row must have at least four cells.
        for (int i = 1; i < map.Length; i++)
        {
            string[] values = map[i];
            // A leading # in the first cell marks a comment row, which is skipped.
            if (values[0].StartsWith("#")){continue;}
            Row p = new Row();
            // A blank Index cell becomes 0, so several blank rows all share key 0 and
            // Find_Index(0) returns the first of them.
            p.Index = (string.IsNullOrEmpty(values[0]) == true)?0:System.Convert.ToInt32(values[0]);
            p.Type = values[1];
            p.FirstCamera = values[2];
            p.SecondCamera = values[3];
            rowList.Add(p);
        }
        isLoaded = true;
    }

    public static void StaticLoad()
    {
        if (isLoaded == false)
        {
            HighlightCameraTable.Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(HighlightCameraTable.PATH).text);
        }
    }

    public static int NumRows()
    {
        HighlightCameraTable.StaticLoad();
        return rowList.Count;
    }

    public static Row GetAt(int i)
    {
        HighlightCameraTable.StaticLoad();
        // Returns null for i at or beyond Count; a negative i is passed on to the list indexer.
        if (rowList.Count <= i){return null;}
        return rowList[i];
    }

    /// <summary>
    /// The first call per key scans the rows and stores the result: if Index values are 5, 7, 5,
    /// Find_Index(5) returns the first row and later calls skip the scan.
    /// </summary>
    public static Row Find_Index(int find)
    {
        HighlightCameraTable.StaticLoad();
        Row value = null;
        if (Find_Index_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.Index == find)
                {
                    value = v;
                    break;
                }
            }
            // Misses are stored as null, so an absent Index keeps returning null without a rescan
            // until Load runs again.
            Find_Index_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, Row> Find_Index_Cache = new Dictionary<int, Row>();

    /// <summary>
    /// With Index values 5, 7, 5, FindAll_Index(5) yields the first and third rows; no match yields
    /// an empty list.
    /// </summary>
    public static List<Row> FindAll_Index(int find)
    {
        HighlightCameraTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_Index_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.Index == find)
                {
                    value.Add(v);
                }
            }
            // The cached list is shared with every later caller for this key, so changing it
            // changes their results.
            FindAll_Index_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, List<Row>> FindAll_Index_Cache = new Dictionary<int, List<Row>>();

    /// <summary>
    /// find is a dictionary key and must not be null; matching uses exact ordinal string equality,
    /// so case and spaces count.
    /// </summary>
    public static Row Find_Type(string find)
    {
        HighlightCameraTable.StaticLoad();
        Row value = null;
        if (Find_Type_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.Type == find)
                {
                    value = v;
                    break;
                }
            }
            Find_Type_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, Row> Find_Type_Cache = new Dictionary<string, Row>();

    public static List<Row> FindAll_Type(string find)
    {
        HighlightCameraTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_Type_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.Type == find)
                {
                    value.Add(v);
                }
            }
            FindAll_Type_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, List<Row>> FindAll_Type_Cache = new Dictionary<string, List<Row>>();

    /// <summary>
    /// Follows the same scan-then-cache pattern over the FirstCamera column; a camera name used in
    /// several rows returns only the earliest.
    /// </summary>
    public static Row Find_FirstCamera(string find)
    {
        HighlightCameraTable.StaticLoad();
        Row value = null;
        if (Find_FirstCamera_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.FirstCamera == find)
                {
                    value = v;
                    break;
                }
            }
            Find_FirstCamera_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, Row> Find_FirstCamera_Cache = new Dictionary<string, Row>();

    public static List<Row> FindAll_FirstCamera(string find)
    {
        HighlightCameraTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_FirstCamera_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.FirstCamera == find)
                {
                    value.Add(v);
                }
            }
            FindAll_FirstCamera_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, List<Row>> FindAll_FirstCamera_Cache = new Dictionary<string, List<Row>>();

    public static Row Find_SecondCamera(string find)
    {
        HighlightCameraTable.StaticLoad();
        Row value = null;
        if (Find_SecondCamera_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.SecondCamera == find)
                {
                    value = v;
                    break;
                }
            }
            Find_SecondCamera_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, Row> Find_SecondCamera_Cache = new Dictionary<string, Row>();

    /// <summary>
    /// Collects every row whose SecondCamera equals find, in file order, and caches that list for
    /// this key.
    /// </summary>
    public static List<Row> FindAll_SecondCamera(string find)
    {
        HighlightCameraTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_SecondCamera_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.SecondCamera == find)
                {
                    value.Add(v);
                }
            }
            FindAll_SecondCamera_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, List<Row>> FindAll_SecondCamera_Cache = new Dictionary<string, List<Row>>();

}
