/*
 * Holds stage parameters read from CSV, six float columns per row, in a static list, with a
 * remembered lookup pair for each column. Every public accessor calls StaticLoad first, which
 * reads the CSV asset at PATH once. Load also accepts CSV text directly, rebuilding the list and
 * clearing all twelve caches. Find methods return the first row in CSV order whose column exactly
 * equals the searched float, or null. FindAll methods return every such row, and both kinds keep
 * their answer until the next Load.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// stage
/// auto-generated from csv.
/// assets/fbgame/res/tables/stage.csv
/// </summary>
public static class StageTable
{
	public const string PATH = "assets/fbgame/res/tables/stage.csv";

	/// <summary>
	/// The live row list. GetRowList returns it directly, so callers share it with the lookups.
	/// </summary>
	static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Becomes true only once Load finishes, so a StaticLoad that throws leaves it false and the
	/// next accessor tries again.
	/// </summary>
	static bool isLoaded = false;

	/// <summary>
	/// CSV column order: rim is column 0 and centerz is column 5. Reordering the CSV columns
	/// requires the same change here.
	/// </summary>
	enum Idx { rim, near, three, sizex, sizey, centerz }

	public static bool IsLoaded() {
		return isLoaded;
	}

	public static List<Row> GetRowList() {
		StaticLoad();
		return rowList;
	}

	/// <summary>
	/// Plain data holder. Each field is the parsed float of the same-named column, or 0f when that
	/// cell was blank.
	/// </summary>
	public class Row
	{
		public float rim;
		public float near;
		public float three;
		public float sizex;
		public float sizey;
		public float centerz;
	} // class Row
	
	public static void Load (string csv)
	{
		// The caches point at rows from the previous load, so they are emptied together with the
		// list. A cache left intact would keep answering from stale rows.
		rowList.Clear ();
		Find_rim_Cache.Clear ();
		FindAll_rim_Cache.Clear ();
		Find_near_Cache.Clear ();
		FindAll_near_Cache.Clear ();
		Find_three_Cache.Clear ();
		FindAll_three_Cache.Clear ();
		Find_sizex_Cache.Clear ();
		FindAll_sizex_Cache.Clear ();
		Find_sizey_Cache.Clear ();
		FindAll_sizey_Cache.Clear ();
		Find_centerz_Cache.Clear ();
		FindAll_centerz_Cache.Clear ();

		string[][] parser = C2TPro.CsvParser.Parse (csv);
		
		// Index 0 is the header record, so data starts at 1.
		for (int idx=1; idx<parser.Length; idx++) {
			
			// A '#' comment marker is recognised only in the rim cell, the first column.
			if (parser [idx] [(int)Idx.rim].StartsWith ("#")) {
				continue; // comment out
			}
			
			StageTable.Row row = new StageTable.Row ();
			// Convert.ToSingle uses the invariant culture's number format; non-numeric text throws
			// FormatException and aborts the load.
			row.rim = string.IsNullOrEmpty(parser [idx] [(int)Idx.rim]) ? 0f : System.Convert.ToSingle (parser [idx] [(int)Idx.rim], System.Globalization.CultureInfo.InvariantCulture);
			row.near = string.IsNullOrEmpty(parser [idx] [(int)Idx.near]) ? 0f : System.Convert.ToSingle (parser [idx] [(int)Idx.near], System.Globalization.CultureInfo.InvariantCulture);
			row.three = string.IsNullOrEmpty(parser [idx] [(int)Idx.three]) ? 0f : System.Convert.ToSingle (parser [idx] [(int)Idx.three], System.Globalization.CultureInfo.InvariantCulture);
			row.sizex = string.IsNullOrEmpty(parser [idx] [(int)Idx.sizex]) ? 0f : System.Convert.ToSingle (parser [idx] [(int)Idx.sizex], System.Globalization.CultureInfo.InvariantCulture);
			row.sizey = string.IsNullOrEmpty(parser [idx] [(int)Idx.sizey]) ? 0f : System.Convert.ToSingle (parser [idx] [(int)Idx.sizey], System.Globalization.CultureInfo.InvariantCulture);
			row.centerz = string.IsNullOrEmpty(parser [idx] [(int)Idx.centerz]) ? 0f : System.Convert.ToSingle (parser [idx] [(int)Idx.centerz], System.Globalization.CultureInfo.InvariantCulture);
			// Rows keep their file order, which decides which row the Find methods return first.
			rowList.Add(row);
		}
		isLoaded = true;
	}
	
	/// <summary>
	/// Once Load has succeeded this never reloads, so new CSV text must be passed to Load
	/// explicitly.
	/// </summary>
	public static void StaticLoad ()
	{
		if (!isLoaded) {
			TextAsset asset = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
			Load(asset.text);
		}
	}

	public static int NumRows ()
	{
		StaticLoad ();
		return rowList.Count;
	}
	
	/// <summary>
	/// Returns null for i at or beyond NumRows, for example i = 4 on a four-row table.
	/// </summary>
	public static Row GetAt (int i)
	{
		StaticLoad ();
		if (rowList.Count <= i) {
			return null;
		}
		return rowList [i];
	}
	
	/// <summary>
	/// Scans rows in order and stops at the first exact match. The row, or null when nothing
	/// matches, is cached per value, so a repeated miss does not scan again. Blank rim cells load
	/// as 0f, so Find_rim(0f) can return one of those rows.
	/// </summary>
	public static Row Find_rim(float find) {
		StaticLoad();
		Row result = null;
		if(!Find_rim_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.rim == find) {
					result = row;
					break;
				}
			}
			Find_rim_Cache.Add(find, result);
		}
		return result;
	}
	/// <summary>
	/// Builds a new list on the first call for a value and returns that same cached list
	/// afterwards. With rim values 1, 2 and 1 across three rows, FindAll_rim(1f) yields the first
	/// and third rows, and FindAll_rim(3f) yields an empty list.
	/// </summary>
	public static List<Row> FindAll_rim(float find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_rim_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.rim == find) {
					result.Add(row);
				}
			}
			FindAll_rim_Cache.Add(find, result);
		}
		return result;
	}
	/// <summary>
	/// Float keys compare exactly, so 1.5f and a value parsed from 1.50001 are separate entries.
	/// </summary>
	private static Dictionary<float, Row> Find_rim_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_rim_Cache = new Dictionary<float, List<Row>>();
	
	public static Row Find_near(float find) {
		StaticLoad();
		Row result = null;
		if(!Find_near_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.near == find) {
					result = row;
					break;
				}
			}
			Find_near_Cache.Add(find, result);
		}
		return result;
	}
	public static List<Row> FindAll_near(float find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_near_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.near == find) {
					result.Add(row);
				}
			}
			FindAll_near_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<float, Row> Find_near_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_near_Cache = new Dictionary<float, List<Row>>();
	
	public static Row Find_three(float find) {
		StaticLoad();
		Row result = null;
		if(!Find_three_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.three == find) {
					result = row;
					break;
				}
			}
			Find_three_Cache.Add(find, result);
		}
		return result;
	}
	public static List<Row> FindAll_three(float find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_three_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.three == find) {
					result.Add(row);
				}
			}
			FindAll_three_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<float, Row> Find_three_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_three_Cache = new Dictionary<float, List<Row>>();
	
	/// <summary>
	/// Exact equality means a size computed at runtime finds no row unless it equals, to the last
	/// bit, the float parsed from the CSV text.
	/// </summary>
	public static Row Find_sizex(float find) {
		StaticLoad();
		Row result = null;
		if(!Find_sizex_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.sizex == find) {
					result = row;
					break;
				}
			}
			Find_sizex_Cache.Add(find, result);
		}
		return result;
	}
	public static List<Row> FindAll_sizex(float find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_sizex_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.sizex == find) {
					result.Add(row);
				}
			}
			FindAll_sizex_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<float, Row> Find_sizex_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_sizex_Cache = new Dictionary<float, List<Row>>();
	
	public static Row Find_sizey(float find) {
		StaticLoad();
		Row result = null;
		if(!Find_sizey_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.sizey == find) {
					result = row;
					break;
				}
			}
			Find_sizey_Cache.Add(find, result);
		}
		return result;
	}
	/// <summary>
	/// Returns every row whose sizey matches, in CSV order, or an empty list. The list stays cached
	/// until Load clears it.
	/// </summary>
	public static List<Row> FindAll_sizey(float find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_sizey_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.sizey == find) {
					result.Add(row);
				}
			}
			FindAll_sizey_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<float, Row> Find_sizey_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_sizey_Cache = new Dictionary<float, List<Row>>();
	
	public static Row Find_centerz(float find) {
		StaticLoad();
		Row result = null;
		if(!Find_centerz_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.centerz == find) {
					result = row;
					break;
				}
			}
			Find_centerz_Cache.Add(find, result);
		}
		return result;
	}
	/// <summary>
	/// Uses the same caching as the other FindAll methods: the returned list belongs to the cache
	/// until the next Load clears it.
	/// </summary>
	public static List<Row> FindAll_centerz(float find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_centerz_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.centerz == find) {
					result.Add(row);
				}
			}
			FindAll_centerz_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<float, Row> Find_centerz_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_centerz_Cache = new Dictionary<float, List<Row>>();
	

} // class StageTable
