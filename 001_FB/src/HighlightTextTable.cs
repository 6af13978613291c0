/*
 * Lazily reads a two-column CSV text asset, an int enumIndex and a text string, into a static Row
 * list and serves cached lookups by either column. Every reader except IsLoaded and Load calls
 * StaticLoad first, which loads the asset once. Load clears the rows and the four caches before
 * refilling them. Find_ returns the first match in file order and FindAll_ returns all matches.
 */
using System;
using System.Collections.Generic;
using C2TPro;

/// highlighttext.csv struct wrapper
public static class HighlightTextTable
{
    public const string PATH = "assets/fbgame/res/tables/highlighttext.csv";
    static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Stays false if Load throws, so the next reader retries the whole load.
    /// </summary>
    static bool isLoaded = false;
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    public class Row
    {
        public int enumIndex;
        public string text;
    }

    public static void Load(string csv)
    {
        rowList.Clear();
        Find_enumIndex_Cache.Clear();
        FindAll_enumIndex_Cache.Clear();
        Find_text_Cache.Clear();
        FindAll_text_Cache.Clear();
        string[][] map = CsvParser.Parse(csv);
        // Skips the header row; each data row needs at least two cells, and rows whose first cell
        // starts with # are skipped.
        for (int i = 1; i < map.Length; i++)
        {
            string[] values = map[i];
            if (values[0].StartsWith("#")){continue;}
            Row p = new Row();
            // A blank first cell is stored as 0, so it shares a key with rows that really hold 0.
            p.enumIndex = (string.IsNullOrEmpty(values[0]) == true)?0:System.Convert.ToInt32(values[0]);
            p.text = values[1];
            rowList.Add(p);
        }
        isLoaded = true;
    }

    public static void StaticLoad()
    {
        if (isLoaded == false)
        {
            HighlightTextTable.Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(HighlightTextTable.PATH).text);
        }
    }

    public static int NumRows()
    {
        HighlightTextTable.StaticLoad();
        return rowList.Count;
    }

    public static Row GetAt(int i)
    {
        HighlightTextTable.StaticLoad();
        // An index at or past Count gives null rather than an exception.
        if (rowList.Count <= i){return null;}
        return rowList[i];
    }

    /// <summary>
    /// The result per key, null included, is cached until the next Load; with enumIndex values 2,
    /// 4, 2, Find_enumIndex(2) returns the first row.
    /// </summary>
    public static Row Find_enumIndex(int find)
    {
        HighlightTextTable.StaticLoad();
        Row value = null;
        if (Find_enumIndex_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.enumIndex == find)
                {
                    value = v;
                    break;
                }
            }
            Find_enumIndex_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, Row> Find_enumIndex_Cache = new Dictionary<int, Row>();

    /// <summary>
    /// Returns a shared cached list that is empty when nothing matches; for values 2, 4, 2 and key
    /// 2 it holds the first and third rows.
    /// </summary>
    public static List<Row> FindAll_enumIndex(int find)
    {
        HighlightTextTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_enumIndex_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.enumIndex == find)
                {
                    value.Add(v);
                }
            }
            FindAll_enumIndex_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<int, List<Row>> FindAll_enumIndex_Cache = new Dictionary<int, List<Row>>();

    /// <summary>
    /// find must be non-null because it is a dictionary key; equality is ordinal, so texts
    /// differing only in case do not match.
    /// </summary>
    public static Row Find_text(string find)
    {
        HighlightTextTable.StaticLoad();
        Row value = null;
        if (Find_text_Cache.TryGetValue(find, out value) == false)
        {
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.text == find)
                {
                    value = v;
                    break;
                }
            }
            Find_text_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, Row> Find_text_Cache = new Dictionary<string, Row>();

    public static List<Row> FindAll_text(string find)
    {
        HighlightTextTable.StaticLoad();
        List<Row> value = null;
        if (FindAll_text_Cache.TryGetValue(find, out value) == false)
        {
            value = new List<Row>();
            for(int i = 0; i < rowList.Count; ++i)
            {
                Row v = rowList[i];
                if(v.text == find)
                {
                    value.Add(v);
                }
            }
            FindAll_text_Cache.Add(find, value);
        }
        return value;
    }

    static Dictionary<string, List<Row>> FindAll_text_Cache = new Dictionary<string, List<Row>>();

}
