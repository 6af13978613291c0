/*
 * Holds a skill-training table, read from a CSV text asset, as a static list of Row objects and
 * answers lookups by any column. Every public accessor except IsLoaded first calls StaticLoad. On
 * first use, StaticLoad loads the asset through AssetBundleLoader and hands its text to Load. Load
 * can also be called directly with CSV text to replace the data. Load clears the row list and
 * every per-column cache before parsing, so results cached from earlier data are never returned
 * afterward. Each Find_/FindAll_ pair scans rows in file order on a value's first lookup and
 * stores the outcome in that column's cache for later calls.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SkillTrainingTable
{
	/// <summary>
	/// Asset key passed to AssetBundleLoader.LoadAsset in StaticLoad; it is only read while nothing
	/// has been loaded yet.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/skilltraining.csv";
	/// <summary>
	/// Rows in file order, without the header line and '#' lines. The field is never reassigned,
	/// only cleared and refilled by Load, so a list obtained earlier from GetRowList shows the new
	/// rows after a reload.
	/// </summary>
	private static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Becomes true only once Load has parsed every row; nothing in this class sets it back to
	/// false.
	/// </summary>
	private static bool isLoaded = false;

	/// <summary>
	/// One pair of caches per column. Find_* maps a value to its first matching row, or to null
	/// when none matched. FindAll_* maps it to the list of every match. Entries are added on the
	/// first lookup of a value and are removed only when Load runs.
	/// </summary>
	private static Dictionary<int, Row> Find_index_Cache = new Dictionary<int, Row>();
	private static Dictionary<int, List<Row>> FindAll_index_Cache = new Dictionary<int, List<Row>>();
	private static Dictionary<int, Row> Find_sIndex_Cache = new Dictionary<int, Row>();
	private static Dictionary<int, List<Row>> FindAll_sIndex_Cache = new Dictionary<int, List<Row>>();
	private static Dictionary<string, Row> Find_sName_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_sName_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<string, Row> Find_sComand_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_sComand_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<int, Row> Find_sArea_Cache = new Dictionary<int, Row>();
	private static Dictionary<int, List<Row>> FindAll_sArea_Cache = new Dictionary<int, List<Row>>();
	private static Dictionary<string, Row> Find_sDescription_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_sDescription_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<string, Row> Find_aiTeam_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_aiTeam_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<string, Row> Find_aiType_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_aiType_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<string, Row> Find_aiSet_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_aiSet_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<string, Row> Find_aiShoot_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_aiShoot_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<float, Row> Find_successType_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_successType_Cache = new Dictionary<float, List<Row>>();
	private static Dictionary<string, Row> Find_myPosition_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_myPosition_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<string, Row> Find_etc_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_etc_Cache = new Dictionary<string, List<Row>>();
	private static Dictionary<string, Row> Find_animationClip_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_animationClip_Cache = new Dictionary<string, List<Row>>();

	/// <summary>
	/// Lets callers check for data without triggering the asset load that every other accessor
	/// performs.
	/// </summary>
	public static bool IsLoaded(){ return isLoaded; }

	/// <summary>
	/// Returns the shared list itself, not a copy. Adding, removing or editing rows through it
	/// changes what GetAt and NumRows report and what uncached lookups scan, while values already
	/// cached keep their old results.
	/// </summary>
	public static List<Row> GetRowList() {
		StaticLoad ();

		return rowList;
	}

	/// <summary>
	/// One data line of the CSV, with fields in column order: index is column 0 and animationClip
	/// is column 13.
	/// </summary>
	public class Row
	{
		public int index;
		public int sIndex;
		public string sName;
		public string sComand;
		public int sArea;
		public string sDescription;
		public string aiTeam;
		public string aiType;
		public string aiSet;
		public string aiShoot;
		public float successType;
		public string myPosition;
		public string etc;
		public string animationClip;
	};

	/// <summary>
	/// Replaces the whole table with the rows in csv. The caches are cleared before parsing because
	/// each one maps values to Row objects from the previous list.
	/// </summary>
	public static void Load(string csv){
		rowList.Clear();
		Find_index_Cache.Clear();
		FindAll_index_Cache.Clear();
		Find_sIndex_Cache.Clear();
		FindAll_sIndex_Cache.Clear();
		Find_sName_Cache.Clear();
		FindAll_sName_Cache.Clear();
		Find_sComand_Cache.Clear();
		FindAll_sComand_Cache.Clear();
		Find_sArea_Cache.Clear();
		FindAll_sArea_Cache.Clear();
		Find_sDescription_Cache.Clear();
		FindAll_sDescription_Cache.Clear();
		Find_aiTeam_Cache.Clear();
		FindAll_aiTeam_Cache.Clear();
		Find_aiType_Cache.Clear();
		FindAll_aiType_Cache.Clear();
		Find_aiSet_Cache.Clear();
		FindAll_aiSet_Cache.Clear();
		Find_aiShoot_Cache.Clear();
		FindAll_aiShoot_Cache.Clear();
		Find_successType_Cache.Clear();
		FindAll_successType_Cache.Clear();
		Find_myPosition_Cache.Clear();
		FindAll_myPosition_Cache.Clear();
		Find_etc_Cache.Clear();
		FindAll_etc_Cache.Clear();
		Find_animationClip_Cache.Clear();
		FindAll_animationClip_Cache.Clear();

		// Row 0 of the grid is taken as the header, so the loop starts at 1. Every remaining row
		// must have at least 14 cells, or indexing a missing cell throws.
		string[][] grid = C2TPro.CsvParser.Parse(csv);
		for (int i = 1; i < grid.Length; i++) {
			// A line whose first cell starts with '#' adds no row; this check reads grid[i][0]
			// before any other cell of the line.
			if(grid[i][0].StartsWith("#")){
				continue;
			}
			Row row = new Row();
			// Empty numeric cells become 0, so a blank index cell yields a row that Find_index(0)
			// will match. A non-numeric cell makes Convert.ToInt32 throw FormatException, leaving
			// rowList partly filled and isLoaded unchanged.
			row.index = string.IsNullOrEmpty( grid[i][0] ) ? 0 : System.Convert.ToInt32( grid[i][0] );
			row.sIndex = string.IsNullOrEmpty( grid[i][1] ) ? 0 : System.Convert.ToInt32( grid[i][1] );
			row.sName = grid[i][2];
			row.sComand = grid[i][3];
			row.sArea = string.IsNullOrEmpty( grid[i][4] ) ? 0 : System.Convert.ToInt32( grid[i][4] );
			row.sDescription = grid[i][5];
			row.aiTeam = grid[i][6];
			row.aiType = grid[i][7];
			row.aiSet = grid[i][8];
			row.aiShoot = grid[i][9];
			// InvariantCulture fixes the decimal separator as '.', so a cell of "0.5" parses to
			// 0.5f whatever the device locale; an empty cell gives 0f.
			row.successType = string.IsNullOrEmpty( grid[i][10] ) ? 0 : System.Convert.ToSingle( grid[i][10], System.Globalization.CultureInfo.InvariantCulture );
			row.myPosition = grid[i][11];
			row.etc = grid[i][12];
			row.animationClip = grid[i][13];
			rowList.Add(row);
		}

		// This is set only after the loop, so if parsing threw during the first load, the next
		// accessor call runs StaticLoad again and rereads the asset.
		isLoaded = true;
	}

	/// <summary>
	/// Lazy-load guard called at the top of every accessor. Once isLoaded is true, including after
	/// a direct Load call with other text, the asset at PATH is not read again.
	/// </summary>
	public static void StaticLoad()
	{
		if (isLoaded) {
			return;
		}
		string csvAsset = AssetBundleLoader.LoadAsset<TextAsset> (PATH).text;

		Load (csvAsset);
	}

	/// <summary>
	/// Counts only data rows. The header and '#' lines are excluded, so a CSV of 10 lines with one
	/// comment line gives 8.
	/// </summary>
	public static int NumRows() {
		StaticLoad ();

		return rowList.Count;
	}

	/// <summary>
	/// Only the upper bound is checked. With 3 rows, GetAt(2) is the last row and GetAt(3) is null,
	/// while a negative i goes to the list indexer, which throws ArgumentOutOfRangeException.
	/// </summary>
	public static Row GetAt(int i) {
		StaticLoad ();

		if (rowList.Count <= i) {
			return null;
		}
		return rowList[i];
	}

	/// <summary>
	/// Returns the first row in file order whose index equals find, or null. A miss is cached as
	/// null too, so asking again for an absent value costs one dictionary lookup instead of a scan.
	/// </summary>
	public static Row Find_index(int find) {
		StaticLoad ();

		Row ret = null;
		// TryGetValue failing is the only path that scans, so each value is searched at most once
		// per Load.
		if (!Find_index_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.index == find) {
					ret = row;
					break;
				}
			}
			// Add is reached only when TryGetValue found no entry for find, so it cannot meet a
			// duplicate key.
			Find_index_Cache.Add( find, ret );
		}
		return ret;
	}

	/// <summary>
	/// Returns every row whose index equals find, in file order, or an empty list when none match;
	/// it never returns null. The same list instance is stored and handed out on each later call,
	/// so changes a caller makes to it appear in later results for that value.
	/// </summary>
	public static List<Row> FindAll_index(int find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_index_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.index == find) {
					ret.Add (row);
				}
			}
			FindAll_index_Cache.Add( find, ret );
		}

		return ret;
	}
	/// <summary>
	/// When several rows share an sIndex, only the one nearest the top of the file is returned;
	/// FindAll_sIndex gives all of them.
	/// </summary>
	public static Row Find_sIndex(int find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_sIndex_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sIndex == find) {
					ret = row;
					break;
				}
			}
			Find_sIndex_Cache.Add( find, ret );
		}
		return ret;
	}

	/// <summary>
	/// Blank sIndex cells were loaded as 0, so FindAll_sIndex(0) includes those rows alongside any
	/// with an explicit 0.
	/// </summary>
	public static List<Row> FindAll_sIndex(int find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_sIndex_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sIndex == find) {
					ret.Add (row);
				}
			}
			FindAll_sIndex_Cache.Add( find, ret );
		}

		return ret;
	}
	/// <summary>
	/// String columns compare with ==, which is ordinal and case-sensitive, so "Pass" and "pass"
	/// are different values. A null find throws ArgumentNullException from the dictionary lookup
	/// before any scan.
	/// </summary>
	public static Row Find_sName(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_sName_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sName == find) {
					ret = row;
					break;
				}
			}
			Find_sName_Cache.Add( find, ret );
		}
		return ret;
	}

	/// <summary>
	/// Cache keys are the exact strings passed in, so values that differ only in case or
	/// surrounding spaces each get their own scan and cache entry.
	/// </summary>
	public static List<Row> FindAll_sName(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_sName_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sName == find) {
					ret.Add (row);
				}
			}
			FindAll_sName_Cache.Add( find, ret );
		}

		return ret;
	}
	public static Row Find_sComand(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_sComand_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sComand == find) {
					ret = row;
					break;
				}
			}
			Find_sComand_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_sComand(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_sComand_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sComand == find) {
					ret.Add (row);
				}
			}
			FindAll_sComand_Cache.Add( find, ret );
		}

		return ret;
	}
	/// <summary>
	/// sArea was parsed as an int with blanks as 0, so Find_sArea(0) can return a row whose area
	/// cell was empty.
	/// </summary>
	public static Row Find_sArea(int find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_sArea_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sArea == find) {
					ret = row;
					break;
				}
			}
			Find_sArea_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_sArea(int find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_sArea_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sArea == find) {
					ret.Add (row);
				}
			}
			FindAll_sArea_Cache.Add( find, ret );
		}

		return ret;
	}
	public static Row Find_sDescription(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_sDescription_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sDescription == find) {
					ret = row;
					break;
				}
			}
			Find_sDescription_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_sDescription(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_sDescription_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.sDescription == find) {
					ret.Add (row);
				}
			}
			FindAll_sDescription_Cache.Add( find, ret );
		}

		return ret;
	}
	/// <summary>
	/// A null result here means no row's aiTeam equals find exactly; that outcome stays cached
	/// until the next Load.
	/// </summary>
	public static Row Find_aiTeam(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_aiTeam_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiTeam == find) {
					ret = row;
					break;
				}
			}
			Find_aiTeam_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_aiTeam(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_aiTeam_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiTeam == find) {
					ret.Add (row);
				}
			}
			FindAll_aiTeam_Cache.Add( find, ret );
		}

		return ret;
	}
	public static Row Find_aiType(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_aiType_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiType == find) {
					ret = row;
					break;
				}
			}
			Find_aiType_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_aiType(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_aiType_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiType == find) {
					ret.Add (row);
				}
			}
			FindAll_aiType_Cache.Add( find, ret );
		}

		return ret;
	}
	public static Row Find_aiSet(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_aiSet_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiSet == find) {
					ret = row;
					break;
				}
			}
			Find_aiSet_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_aiSet(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_aiSet_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiSet == find) {
					ret.Add (row);
				}
			}
			FindAll_aiSet_Cache.Add( find, ret );
		}

		return ret;
	}
	public static Row Find_aiShoot(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_aiShoot_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiShoot == find) {
					ret = row;
					break;
				}
			}
			Find_aiShoot_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_aiShoot(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_aiShoot_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.aiShoot == find) {
					ret.Add (row);
				}
			}
			FindAll_aiShoot_Cache.Add( find, ret );
		}

		return ret;
	}
	/// <summary>
	/// Matches by exact float equality against the value parsed in Load, so a caller must pass the
	/// same float the cell produces, such as 0.5f for a cell of "0.5". A value that differs in its
	/// last bit misses, and that miss is cached.
	/// </summary>
	public static Row Find_successType(float find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_successType_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.successType == find) {
					ret = row;
					break;
				}
			}
			Find_successType_Cache.Add( find, ret );
		}
		return ret;
	}

	/// <summary>
	/// Follows the exact-equality rule of Find_successType; an empty-list result for a value is
	/// cached and returned until the next Load.
	/// </summary>
	public static List<Row> FindAll_successType(float find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_successType_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.successType == find) {
					ret.Add (row);
				}
			}
			FindAll_successType_Cache.Add( find, ret );
		}

		return ret;
	}
	public static Row Find_myPosition(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_myPosition_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.myPosition == find) {
					ret = row;
					break;
				}
			}
			Find_myPosition_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_myPosition(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_myPosition_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.myPosition == find) {
					ret.Add (row);
				}
			}
			FindAll_myPosition_Cache.Add( find, ret );
		}

		return ret;
	}
	public static Row Find_etc(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_etc_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.etc == find) {
					ret = row;
					break;
				}
			}
			Find_etc_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_etc(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_etc_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.etc == find) {
					ret.Add (row);
				}
			}
			FindAll_etc_Cache.Add( find, ret );
		}

		return ret;
	}
	/// <summary>
	/// Covers the last Row column. As with every other Find_ method, a result here stays cached
	/// until Load clears the table, even if rows are later edited through GetRowList.
	/// </summary>
	public static Row Find_animationClip(string find) {
		StaticLoad ();

		Row ret = null;
		if (!Find_animationClip_Cache.TryGetValue( find, out ret ) ) {
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.animationClip == find) {
					ret = row;
					break;
				}
			}
			Find_animationClip_Cache.Add( find, ret );
		}
		return ret;
	}

	public static List<Row> FindAll_animationClip(string find) {
		StaticLoad ();

		List<Row> ret = null;
		if (!FindAll_animationClip_Cache.TryGetValue( find, out ret ) ) {
			ret = new List<Row>();
			for (int i = 0; i < rowList.Count; i++) {
				Row row = rowList[i];
				if (row.animationClip == find) {
					ret.Add (row);
				}
			}
			FindAll_animationClip_Cache.Add( find, ret );
		}

		return ret;
	}
}
