/*
 * Holds the rows of a four-column CSV voice table in a static list and answers lookups by each
 * column. Loading is lazy: every accessor calls StaticLoad, which reads the text asset from the
 * asset bundle and parses it through Load the first time. Each Find and FindAll method scans
 * rowList for exact, case-sensitive equality and stores its answer in a per-column cache keyed by
 * the search string, so repeated queries skip the scan. Load empties all eight caches before
 * refilling the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using C2TPro;

public static class MCVoiceTable
{

    /// <summary>
    /// Represents one parsed CSV line with its raw cell strings; instances are shared with every
    /// caller, so changes made to a returned Row persist in the table.
    /// </summary>
    public class Row
    {
        public string Behaviour;
        public string FileName;
        public string Timing;
        public string Type;
    }

    static List<Row> rowList = new List<Row>();

    /// <summary>
    /// Set by Load and never reset; StaticLoad reads the asset only while this is false.
    /// </summary>
    static bool isLoaded = false;

    public const string PATH = "assets/fbgame/res/tables/mcvoice.csv";

    public static bool IsLoaded() { return isLoaded; }

    public static List<Row> GetRowList()
    {
        StaticLoad(); return rowList;
    }

    /// <summary>
    /// Replaces the whole table, clearing the rows and every cache first so results cached from
    /// earlier text cannot outlive it.
    /// </summary>
    public static void Load(string csv)
    {
        rowList.Clear();
        Find_Behaviour_Cache.Clear();
        FindAll_Behaviour_Cache.Clear();
        Find_FileName_Cache.Clear();
        FindAll_FileName_Cache.Clear();
        Find_Timing_Cache.Clear();
        FindAll_Timing_Cache.Clear();
        Find_Type_Cache.Clear();
        FindAll_Type_Cache.Clear();

        string[][] grid = CsvParser.Parse(csv);
        // Starts at 1 to skip the header line.
        for (int i = 1; i < grid.Length; i++)
        {

            // Drops rows whose first cell begins with #, treating them as comments.
            if (grid[i][0].StartsWith("#")) continue;

            Row row = new Row();

            // Columns are positional (Behaviour, FileName, Timing, Type), so each data row needs
            // at least four cells.
            row.Behaviour = grid[i][0];
            row.FileName = grid[i][1];
            row.Timing = grid[i][2];
            row.Type = grid[i][3];
            rowList.Add(row);
        }

        isLoaded = true;
    }



    public static void StaticLoad()
    {
        if (!isLoaded)
        {

            TextAsset ta = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
            Load(ta.text);
        }
    }

    public static int NumRows()
    {
        StaticLoad();
        return rowList.Count;
    }

    /// <summary>
    /// Returns null for an index at or past the end instead of throwing.
    /// </summary>
    public static Row GetAt(int i)
    {
        StaticLoad();

        if (rowList.Count <= i) return null;
        return rowList[i];
    }

    /// <summary>
    /// Returns the first row in file order whose Behaviour equals find exactly.
    /// </summary>
    public static Row Find_Behaviour(string find) // find anything about behaviour
    {
        StaticLoad();

        Row ret = null;

        if (!Find_Behaviour_Cache.TryGetValue(find, out ret))
        {

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Behaviour == find)
                {
                    ret = row;
                    break;
                }
            }

            // Caches a miss too, as null, so asking again for an absent value returns null without
            // rescanning.
            Find_Behaviour_Cache.Add(find, ret);
        }

        return ret;
    }

    public static List<Row> FindAll_Behaviour(string find) // find anything about behaviour
    {
        StaticLoad();

        List<Row> ret = null;

        if (!FindAll_Behaviour_Cache.TryGetValue(find, out ret))
        {
            ret = new List<Row>();

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Behaviour == find)
                {
                    ret.Add(row);
                }
            }

            // Returns the cached list itself, so every caller with the same key gets the same
            // instance, and adding to or removing from it changes later results.
            FindAll_Behaviour_Cache.Add(find, ret);
        }

        return ret;
    }

    /// <summary>
    /// Keyed by the exact search string. Cached entries are removed by Load.
    /// </summary>
    static Dictionary<string, Row> Find_Behaviour_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_Behaviour_Cache = new Dictionary<string, List<Row>>();

    /// <summary>
    /// MCU uses this to match each loaded AudioClip name to its row; the first row with that
    /// FileName wins.
    /// </summary>
    public static Row Find_FileName(string find) // find anything about filename
    {
        StaticLoad();

        Row ret = null;

        if (!Find_FileName_Cache.TryGetValue(find, out ret))
        {

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FileName == find)
                {
                    ret = row;
                    break;
                }
            }

            Find_FileName_Cache.Add(find, ret);
        }

        return ret;
    }

    public static List<Row> FindAll_FileName(string find) // find anything about filename
    {
        StaticLoad();

        List<Row> ret = null;

        if (!FindAll_FileName_Cache.TryGetValue(find, out ret))
        {
            ret = new List<Row>();

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FileName == find)
                {
                    ret.Add(row);
                }
            }

            FindAll_FileName_Cache.Add(find, ret);
        }

        return ret;
    }

    /// <summary>
    /// Follows the same caching rules as the behaviour caches: exact keys, null results kept,
    /// emptied by Load.
    /// </summary>
    static Dictionary<string, Row> Find_FileName_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_FileName_Cache = new Dictionary<string, List<Row>>();

    /// <summary>
    /// Compares the raw Timing cell text, so case matters here even though MCU parses that cell
    /// case-insensitively.
    /// </summary>
    public static Row Find_Timing(string find) // find anything about timing
    {
        StaticLoad();

        Row ret = null;

        if (!Find_Timing_Cache.TryGetValue(find, out ret))
        {

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Timing == find)
                {
                    ret = row;
                    break;
                }
            }

            Find_Timing_Cache.Add(find, ret);
        }

        return ret;
    }

    public static List<Row> FindAll_Timing(string find) // find anything about timing
    {
        StaticLoad();

        List<Row> ret = null;

        if (!FindAll_Timing_Cache.TryGetValue(find, out ret))
        {
            ret = new List<Row>();

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Timing == find)
                {
                    ret.Add(row);
                }
            }

            FindAll_Timing_Cache.Add(find, ret);
        }

        return ret;
    }

    static Dictionary<string, Row> Find_Timing_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_Timing_Cache = new Dictionary<string, List<Row>>();

    public static Row Find_Type(string find) // find anything about type
    {
        StaticLoad();

        Row ret = null;

        if (!Find_Type_Cache.TryGetValue(find, out ret))
        {

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Type == find)
                {
                    ret = row;
                    break;
                }
            }

            Find_Type_Cache.Add(find, ret);
        }

        return ret;
    }

    /// <summary>
    /// As with the other FindAll methods, an unmatched value caches and returns an empty list
    /// rather than null.
    /// </summary>
    public static List<Row> FindAll_Type(string find) // find anything about type
    {
        StaticLoad();

        List<Row> ret = null;

        if (!FindAll_Type_Cache.TryGetValue(find, out ret))
        {
            ret = new List<Row>();

            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Type == find)
                {
                    ret.Add(row);
                }
            }

            FindAll_Type_Cache.Add(find, ret);
        }

        return ret;
    }

    static Dictionary<string, Row> Find_Type_Cache = new Dictionary<string, Row>();
    static Dictionary<string, List<Row>> FindAll_Type_Cache = new Dictionary<string, List<Row>>();
}
