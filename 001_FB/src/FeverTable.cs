/*
 * Turns a CSV text asset into a static list of Row records, one per data line, and answers lookups
 * on any of the fourteen columns. Every public accessor except IsLoaded first calls StaticLoad.
 * StaticLoad fetches the asset through AssetBundleLoader and runs Load only while isLoaded is
 * false, so the file is read on first use. Load empties rowList and every lookup cache before
 * parsing, so cached results cannot point at rows from earlier data. Each column has a Find_
 * method that returns the first matching row in file order and a FindAll_ method that returns
 * every match. Each of these keeps its own dictionary keyed by the searched value.
 */
using System.Collections.Generic;
using UnityEngine;
using C2TPro;

public static class FeverTable {
	/// <summary>
	/// Asset key that StaticLoad hands to AssetBundleLoader.LoadAsset. The CSV at this key needs a
	/// header line followed by rows of at least fourteen cells.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/fever.csv";
	
	/// <summary>
	/// One parsed data line. Load fills the fields by cell position, from 0 for index to 13 for
	/// etcValue. Columns moved in the file therefore land in the wrong fields with no error, unless
	/// the text fails to parse.
	/// </summary>
	public class Row {
		public int     index;
		public int     characterID;
		public int     charBehavID;
		public float   maximumValue;
		public float   consumption;
		public float   healing;
		public float   consumingTime;
		public float   requirement;
		public int     type;
		public int     zone;
		public bool    requireBall;
		public bool    canUseInBallClear;
		public float   restoreValue;
		public float   etcValue;
	}
	
	/// <summary>
	/// Rows in file order, without the header and the #-lines. That order decides which row each
	/// Find_ method returns when several match. GetRowList hands out this same list, so a caller
	/// that adds or removes rows changes what later scans see, while cached results stay as they
	/// were.
	/// </summary>
	private	static List<Row>	rowList = new List<Row>();
	/// <summary>
	/// Only Load sets this, at its end, and nothing sets it back to false. After one complete Load,
	/// StaticLoad reads no more assets, and only a direct Load call replaces the data.
	/// </summary>
	private	static bool isLoaded = false;
	
	/// <summary>
	/// Unlike the other accessors this does not call StaticLoad. It reports false until some
	/// accessor or a direct Load call has finished loading.
	/// </summary>
	public static bool IsLoaded() {
		return isLoaded;
	}
	
	public static List<Row> GetRowList() {
		StaticLoad();
		return rowList;
	}
	
	/// <summary>
	/// Replaces the whole table with the rows of the given CSV text. The caches are cleared
	/// together with rowList; otherwise a key asked before would keep returning a row, list or null
	/// from the old data.
	/// </summary>
	public static void Load(string csv) {
		rowList.Clear();
		Find_index_Cache.Clear();
		FindAll_index_Cache.Clear();
		Find_characterID_Cache.Clear();
		FindAll_characterID_Cache.Clear();
		Find_charBehavID_Cache.Clear();
		FindAll_charBehavID_Cache.Clear();
		Find_maximumValue_Cache.Clear();
		FindAll_maximumValue_Cache.Clear();
		Find_consumption_Cache.Clear();
		FindAll_consumption_Cache.Clear();
		Find_healing_Cache.Clear();
		FindAll_healing_Cache.Clear();
		Find_consumingTime_Cache.Clear();
		FindAll_consumingTime_Cache.Clear();
		Find_requirement_Cache.Clear();
		FindAll_requirement_Cache.Clear();
		Find_type_Cache.Clear();
		FindAll_type_Cache.Clear();
		Find_zone_Cache.Clear();
		FindAll_zone_Cache.Clear();
		Find_requireBall_Cache.Clear();
		FindAll_requireBall_Cache.Clear();
		Find_canUseInBallClear_Cache.Clear();
		FindAll_canUseInBallClear_Cache.Clear();
		Find_restoreValue_Cache.Clear();
		FindAll_restoreValue_Cache.Clear();
		Find_etcValue_Cache.Clear();
		FindAll_etcValue_Cache.Clear();
		// Rows come back as arrays of cell strings, and row 0 is treated as the header.
		string[][] table = CsvParser.Parse(csv);
		// Starting at 1 skips the header. Each later row is read up to cell 13, so a row with
		// fewer than fourteen cells throws and stops the load part way.
		for( int i = 1; i < table.Length; i++ ){
			// Only the first cell is checked. A line whose first cell starts with # is skipped
			// whole, while a line with an empty first cell is kept and gets index 0.
			if( table[i][0].StartsWith("#") ) continue;
			Row row = new Row();
			// Empty cells become 0, 0f or false, so a blank index or id looks the same as a real
			// 0. Non-empty cells must parse. Convert.ToInt32 throws on text like "1.5".
			// Convert.ToSingle reads with the invariant culture's number format. Convert.ToBoolean
			// accepts only "True" or "False" in any case, so "1" throws. Example: cells "7",
			// "1001", "" give index 7, characterID 1001 and charBehavID 0.
			row.index = string.IsNullOrEmpty(table[i][0]) ? 0 : System.Convert.ToInt32(table[i][0]);
			row.characterID = string.IsNullOrEmpty(table[i][1]) ? 0 : System.Convert.ToInt32(table[i][1]);
			row.charBehavID = string.IsNullOrEmpty(table[i][2]) ? 0 : System.Convert.ToInt32(table[i][2]);
			row.maximumValue = string.IsNullOrEmpty(table[i][3]) ? 0 : System.Convert.ToSingle(table[i][3], System.Globalization.CultureInfo.InvariantCulture);
			row.consumption = string.IsNullOrEmpty(table[i][4]) ? 0 : System.Convert.ToSingle(table[i][4], System.Globalization.CultureInfo.InvariantCulture);
			row.healing = string.IsNullOrEmpty(table[i][5]) ? 0 : System.Convert.ToSingle(table[i][5], System.Globalization.CultureInfo.InvariantCulture);
			row.consumingTime = string.IsNullOrEmpty(table[i][6]) ? 0 : System.Convert.ToSingle(table[i][6], System.Globalization.CultureInfo.InvariantCulture);
			row.requirement = string.IsNullOrEmpty(table[i][7]) ? 0 : System.Convert.ToSingle(table[i][7], System.Globalization.CultureInfo.InvariantCulture);
			row.type = string.IsNullOrEmpty(table[i][8]) ? 0 : System.Convert.ToInt32(table[i][8]);
			row.zone = string.IsNullOrEmpty(table[i][9]) ? 0 : System.Convert.ToInt32(table[i][9]);
			row.requireBall = string.IsNullOrEmpty(table[i][10]) ? false : System.Convert.ToBoolean(table[i][10]);
			row.canUseInBallClear = string.IsNullOrEmpty(table[i][11]) ? false : System.Convert.ToBoolean(table[i][11]);
			row.restoreValue = string.IsNullOrEmpty(table[i][12]) ? 0 : System.Convert.ToSingle(table[i][12], System.Globalization.CultureInfo.InvariantCulture);
			row.etcValue = string.IsNullOrEmpty(table[i][13]) ? 0 : System.Convert.ToSingle(table[i][13], System.Globalization.CultureInfo.InvariantCulture);
			rowList.Add(row);
		}
		// Reached only if every row parsed. A throw above leaves rowList holding just the rows
		// read before it.
		isLoaded = true;
	}
	
	/// <summary>
	/// Guard called at the top of each lookup. The first call reads the asset at PATH and passes
	/// its text to Load, and later calls return at once.
	/// </summary>
	public static void StaticLoad() {
		if ( isLoaded ) {
			return;
		}
		TextAsset ta = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
		Load(ta.text);
	}
	
	/// <summary>
	/// Counts data rows only, since the header and #-lines never enter rowList.
	/// </summary>
	public static int NumRows() {
		StaticLoad();
		return rowList.Count;
	}
	
	/// <summary>
	/// The position is into rowList, not the index column. With five rows, GetAt(4) is the last row
	/// and GetAt(5) or higher gives null. A negative i is not caught, and the list indexer throws.
	/// </summary>
	public static Row GetAt(int i) {
		StaticLoad();
		if ( rowList.Count <= i ) {
			return null;
		}
		return rowList[i];
	}

	/// <summary>
	/// Each lookup cache fills lazily, one entry per key asked, and keeps it until the next
	/// Load. A miss is stored as null, so repeated misses skip the scan.
	/// </summary>
	static Dictionary<int, Row> Find_index_Cache = new Dictionary<int, Row>();
	/// <summary>
	/// Returns the first row in file order whose index equals find, or null. With rows of index 3,
	/// 8, 3, Find_index(3) gives the first of them and Find_index(5) gives null. Both answers are
	/// stored for the next call.
	/// </summary>
	public static Row Find_index(int find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_index_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.index == find ) {
					value = row;
					break;
				}
			}
			// Add cannot collide, because TryGetValue has just shown the key is absent.
			Find_index_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<int, List<Row>> FindAll_index_Cache = new Dictionary<int, List<Row>>();
	/// <summary>
	/// Collects every row whose index equals find, in file order. A key with no match yields an
	/// empty list, never null. The list is built once and the same instance is returned on each
	/// later call, so changes a caller makes to it show up in later results.
	/// </summary>
	public static List<Row> FindAll_index(int find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_index_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.index == find ) {
					list.Add(row);
				}
			}
			FindAll_index_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<int, Row> Find_characterID_Cache = new Dictionary<int, Row>();
	/// <summary>
	/// Blank cells load as 0, so Find_characterID(0) can return a row whose characterID cell was
	/// empty.
	/// </summary>
	public static Row Find_characterID(int find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_characterID_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.characterID == find ) {
					value = row;
					break;
				}
			}
			Find_characterID_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<int, List<Row>> FindAll_characterID_Cache = new Dictionary<int, List<Row>>();
	/// <summary>
	/// Uses the same caching as FindAll_index: one shared list per characterID until the next Load.
	/// </summary>
	public static List<Row> FindAll_characterID(int find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_characterID_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.characterID == find ) {
					list.Add(row);
				}
			}
			FindAll_characterID_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<int, Row> Find_charBehavID_Cache = new Dictionary<int, Row>();
	/// <summary>
	/// First match by charBehavID. As with the other int columns, 0 also matches rows whose cell
	/// was blank.
	/// </summary>
	public static Row Find_charBehavID(int find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_charBehavID_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.charBehavID == find ) {
					value = row;
					break;
				}
			}
			Find_charBehavID_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<int, List<Row>> FindAll_charBehavID_Cache = new Dictionary<int, List<Row>>();
	public static List<Row> FindAll_charBehavID(int find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_charBehavID_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.charBehavID == find ) {
					list.Add(row);
				}
			}
			FindAll_charBehavID_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<float, Row> Find_maximumValue_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Float keys compare with ==, so only an exactly equal value matches. A find computed by
	/// arithmetic can differ from the parsed cell in its last bit and miss, and that miss is cached
	/// as null.
	/// </summary>
	public static Row Find_maximumValue(float find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_maximumValue_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.maximumValue == find ) {
					value = row;
					break;
				}
			}
			Find_maximumValue_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<float, List<Row>> FindAll_maximumValue_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Returns all rows whose maximumValue equals find exactly. The result list is cached per float
	/// key, as for the int columns.
	/// </summary>
	public static List<Row> FindAll_maximumValue(float find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_maximumValue_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.maximumValue == find ) {
					list.Add(row);
				}
			}
			FindAll_maximumValue_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<float, Row> Find_consumption_Cache = new Dictionary<float, Row>();
	public static Row Find_consumption(float find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_consumption_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.consumption == find ) {
					value = row;
					break;
				}
			}
			Find_consumption_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<float, List<Row>> FindAll_consumption_Cache = new Dictionary<float, List<Row>>();
	public static List<Row> FindAll_consumption(float find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_consumption_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.consumption == find ) {
					list.Add(row);
				}
			}
			FindAll_consumption_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<float, Row> Find_healing_Cache = new Dictionary<float, Row>();
	public static Row Find_healing(float find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_healing_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.healing == find ) {
					value = row;
					break;
				}
			}
			Find_healing_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<float, List<Row>> FindAll_healing_Cache = new Dictionary<float, List<Row>>();
	public static List<Row> FindAll_healing(float find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_healing_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.healing == find ) {
					list.Add(row);
				}
			}
			FindAll_healing_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<float, Row> Find_consumingTime_Cache = new Dictionary<float, Row>();
	public static Row Find_consumingTime(float find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_consumingTime_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.consumingTime == find ) {
					value = row;
					break;
				}
			}
			Find_consumingTime_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<float, List<Row>> FindAll_consumingTime_Cache = new Dictionary<float, List<Row>>();
	public static List<Row> FindAll_consumingTime(float find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_consumingTime_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.consumingTime == find ) {
					list.Add(row);
				}
			}
			FindAll_consumingTime_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<float, Row> Find_requirement_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Find_requirement(0f) also finds rows whose requirement cell was empty, since blanks parse to
	/// 0.
	/// </summary>
	public static Row Find_requirement(float find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_requirement_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.requirement == find ) {
					value = row;
					break;
				}
			}
			Find_requirement_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<float, List<Row>> FindAll_requirement_Cache = new Dictionary<float, List<Row>>();
	public static List<Row> FindAll_requirement(float find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_requirement_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.requirement == find ) {
					list.Add(row);
				}
			}
			FindAll_requirement_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<int, Row> Find_type_Cache = new Dictionary<int, Row>();
	/// <summary>
	/// The type column takes integer cells only. A row with a blank type has type 0 and answers
	/// Find_type(0).
	/// </summary>
	public static Row Find_type(int find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_type_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.type == find ) {
					value = row;
					break;
				}
			}
			Find_type_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<int, List<Row>> FindAll_type_Cache = new Dictionary<int, List<Row>>();
	public static List<Row> FindAll_type(int find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_type_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.type == find ) {
					list.Add(row);
				}
			}
			FindAll_type_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<int, Row> Find_zone_Cache = new Dictionary<int, Row>();
	public static Row Find_zone(int find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_zone_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.zone == find ) {
					value = row;
					break;
				}
			}
			Find_zone_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<int, List<Row>> FindAll_zone_Cache = new Dictionary<int, List<Row>>();
	/// <summary>
	/// Returns the cached list for that zone. An unknown zone gives an empty list, which is cached
	/// too.
	/// </summary>
	public static List<Row> FindAll_zone(int find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_zone_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.zone == find ) {
					list.Add(row);
				}
			}
			FindAll_zone_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<bool, Row> Find_requireBall_Cache = new Dictionary<bool, Row>();
	/// <summary>
	/// With a bool key the cache holds at most two entries. Find_requireBall(false) returns the
	/// first row whose cell read False or was blank.
	/// </summary>
	public static Row Find_requireBall(bool find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_requireBall_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.requireBall == find ) {
					value = row;
					break;
				}
			}
			Find_requireBall_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<bool, List<Row>> FindAll_requireBall_Cache = new Dictionary<bool, List<Row>>();
	public static List<Row> FindAll_requireBall(bool find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_requireBall_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.requireBall == find ) {
					list.Add(row);
				}
			}
			FindAll_requireBall_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<bool, Row> Find_canUseInBallClear_Cache = new Dictionary<bool, Row>();
	public static Row Find_canUseInBallClear(bool find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_canUseInBallClear_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.canUseInBallClear == find ) {
					value = row;
					break;
				}
			}
			Find_canUseInBallClear_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<bool, List<Row>> FindAll_canUseInBallClear_Cache = new Dictionary<bool, List<Row>>();
	/// <summary>
	/// FindAll_canUseInBallClear(true) and FindAll_canUseInBallClear(false) together split rowList,
	/// with every row in exactly one of the two lists.
	/// </summary>
	public static List<Row> FindAll_canUseInBallClear(bool find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_canUseInBallClear_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.canUseInBallClear == find ) {
					list.Add(row);
				}
			}
			FindAll_canUseInBallClear_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<float, Row> Find_restoreValue_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Exact float match on restoreValue. A miss is stored as null, as for the other columns.
	/// </summary>
	public static Row Find_restoreValue(float find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_restoreValue_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.restoreValue == find ) {
					value = row;
					break;
				}
			}
			Find_restoreValue_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<float, List<Row>> FindAll_restoreValue_Cache = new Dictionary<float, List<Row>>();
	public static List<Row> FindAll_restoreValue(float find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_restoreValue_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.restoreValue == find ) {
					list.Add(row);
				}
			}
			FindAll_restoreValue_Cache.Add(find, list);
		}
		return list;
	}
	static Dictionary<float, Row> Find_etcValue_Cache = new Dictionary<float, Row>();
	public static Row Find_etcValue(float find) {
		StaticLoad();
		Row	value = null;
		// caching
		if ( Find_etcValue_Cache.TryGetValue(find, out value) == false ) {
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.etcValue == find ) {
					value = row;
					break;
				}
			}
			Find_etcValue_Cache.Add(find, value);
		}
		return value;
	}
	static Dictionary<float, List<Row>> FindAll_etcValue_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Last of the per-column pairs. Like the rest, it scans rowList once per new key and then
	/// serves the cached list until Load runs again.
	/// </summary>
	public static List<Row> FindAll_etcValue(float find) {
		StaticLoad();
		List<Row>	list = null;
		// caching
		if ( FindAll_etcValue_Cache.TryGetValue(find, out list) == false ) {
			list = new List<Row>();
			for ( int i = 0; i < rowList.Count; i++ ) {
				Row row = rowList[i];
				if ( row.etcValue == find ) {
					list.Add(row);
				}
			}
			FindAll_etcValue_Cache.Add(find, list);
		}
		return list;
	}
}
