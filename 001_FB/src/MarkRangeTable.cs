/*
 * Loads a CSV of named entries, each with two float values, into a static list on first use, and
 * serves exact-match lookups by name or by either float. Every public accessor except IsLoaded,
 * Load and StaticLoad calls StaticLoad, which reads the asset at PATH once and passes its text to
 * Load. Load clears the list and six caches, skips the first line and lines starting with '#', and
 * sets isLoaded only after every line has converted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MarkRangeTable
/// マークの約束範囲
/// </summary>
public static class MarkRangeTable
{
    // CSVファイルパス
    public const string PATH = "assets/fbgame/res/tables/markrange.csv";

    /// <summary>
    /// Filled from columns 0 to 2 in field order, so every data line needs at least three cells; a
    /// blank numeric cell becomes 0f.
    /// </summary>
    public class Row
    {
        //マーク名
        // 見出し : マーク名
        //スロット No : 1

        public string name;
        public float MarkRadius;
        public float MarkAngle;

    }

    //List<Row>
    static List<Row> rowList = new List<Row>();
    static bool isLoaded = false;

    //isLoaded取得
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    //List取得。単純にList<Row>を取得する場合などに使う。
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    //Load
    public static void Load(string csv)
    {
        // Clearing comes before parsing, so a failed Load never leaves caches holding rows from an
        // earlier load.
        rowList.Clear();
        Find_name_Cache.Clear();
        FindAll_name_Cache.Clear();
        Find_MarkRadius_Cache.Clear();
        FindAll_MarkRadius_Cache.Clear();
        Find_MarkAngle_Cache.Clear();
        FindAll_MarkAngle_Cache.Clear();

        string[][] grid = C2TPro.CsvParser.Parse(csv);

        for (int n = 1; n < grid.Length; n++)
        {			
            if (grid[n][0].StartsWith("#"))
            {
                continue;
            }
            var row = new Row();

            // The name is stored exactly as read, with no trimming or case change, and a blank
            // cell gives an empty string rather than null.
            row.name = grid[n][0];
            // Convert.ToSingle follows the invariant culture's number format, so '.' is the
            // decimal separator on every locale. Non-numeric text throws and leaves
            // isLoaded false.
            row.MarkRadius = string.IsNullOrEmpty(grid[n][1]) ? 0f : Convert.ToSingle(grid[n][1], System.Globalization.CultureInfo.InvariantCulture);
            row.MarkAngle = string.IsNullOrEmpty(grid[n][2]) ? 0f : Convert.ToSingle(grid[n][2], System.Globalization.CultureInfo.InvariantCulture);

            rowList.Add(row);
		}

		isLoaded = true;
	}

	//StaticLoad
    public static void StaticLoad()
    {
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
        // An index at or past Count returns null; a negative index throws from the List indexer.
        if (rowList.Count <= i)
        {
            return null;
        }

        return rowList[i];
	}

	static Dictionary<string, Row> Find_name_Cache = new Dictionary<string, Row>();
	static Dictionary<string, List<Row>> FindAll_name_Cache = new Dictionary<string, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_name(string find)
	{
		StaticLoad();

        Row row = null;

        // A null name throws ArgumentNullException from Dictionary.TryGetValue before any search,
        // because dictionary keys cannot be null.
        if(!Find_name_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                // String == is ordinal and case-sensitive, so names differing only in case are
                // separate keys with separate cache entries.
                if (r.name == find)
                {
                    row = r;
                    break;
                }
            }

            Find_name_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_name(string find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_name_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.name == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_name_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<float, Row> Find_MarkRadius_Cache = new Dictionary<float, Row>();
	static Dictionary<float, List<Row>> FindAll_MarkRadius_Cache = new Dictionary<float, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_MarkRadius(float find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_MarkRadius_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                // Exact float equality: a search value computed at runtime can miss a row that
                // differs only in its last bits, while a literal written like the cell, such as
                // 1.5f for "1.5", matches.
                if (r.MarkRadius == find)
                {
                    row = r;
                    break;
                }
            }

            Find_MarkRadius_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_MarkRadius(float find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_MarkRadius_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.MarkRadius == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_MarkRadius_Cache.Add(find, list);
            }

			return list;
		}
		static Dictionary<float, Row> Find_MarkAngle_Cache = new Dictionary<float, Row>();
	static Dictionary<float, List<Row>> FindAll_MarkAngle_Cache = new Dictionary<float, List<Row>>();

	//完全一致検索. 見つからない場合はnullを返す.
	public static Row Find_MarkAngle(float find)
	{
		StaticLoad();

        Row row = null;

        if(!Find_MarkAngle_Cache.TryGetValue(find, out row))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row r = rowList[i];
                // A blank angle cell loads as 0f, so Find_MarkAngle(0f) also returns rows whose
                // angle was left empty.
                if (r.MarkAngle == find)
                {
                    row = r;
                    break;
                }
            }

            Find_MarkAngle_Cache.Add(find, row);
        }

        return row;
	}

		//完全一致検索. 複数ヒット版.
		public static List<Row> FindAll_MarkAngle(float find)
		{
			StaticLoad();

            List<Row> list = null;
            
            if(!FindAll_MarkAngle_Cache.TryGetValue(find, out list))
            {
                list = new List<Row>();
                for (int i = 0; i < rowList.Count; i++)
                {
                    Row row = rowList[i];
                    if (row.MarkAngle == find)
                    {
                        list.Add(row);
                    }
                }

                FindAll_MarkAngle_Cache.Add(find, list);
            }

			return list;
		}
		
}
