/*
 * Loads the cooldown time binder CSV into a static list of Row objects on first use and serves
 * lookups by each of its three columns. StaticLoad runs at the start of every accessor. Before
 * parsing, Load resets the rows and all six memo dictionaries, so cached answers always come from
 * the current table. Find methods return the first matching row and FindAll methods return every
 * match, each remembered per key after its first scan.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CooldownTimeBinderTable {
	/// <summary>
	/// One data row; characterBehaviourID, index and startFromScratch are read from the first three
	/// CSV cells in that order.
	/// </summary>
	public class Row {
		public int characterBehaviourID;
		public int index;
		public bool startFromScratch;
	}

	public const string PATH = "assets/fbgame/res/tables/cooldowntimebinder.csv";
	
	private static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Becomes true only after parsing finishes; StaticLoad checks it so the asset is loaded once.
	/// </summary>
	private static bool isLoaded = false;
	public static bool IsLoaded() { return isLoaded; }
	
	public static List<Row> GetRowList() {
		StaticLoad();
		return rowList;
	}
	
	public static void Load( string csv ) {
		rowList.Clear();
		Find_characterBehaviourID_Cache.Clear();
		FindAll_characterBehaviourID_Cache.Clear();
		Find_index_Cache.Clear();
		FindAll_index_Cache.Clear();
		Find_startFromScratch_Cache.Clear();
		FindAll_startFromScratch_Cache.Clear();
		
		string[][] parsed = C2TPro.CsvParser.Parse( csv );
		// Row 0 is the header, and rows whose first cell starts with # are skipped, so a
		// commented-out row never reaches the list.
		for( int i = 1; i < parsed.Length; ++i ) {
			if( parsed[i][0].StartsWith("#") ) {
				continue;
			}
			Row param = new Row();
			
			param.characterBehaviourID = string.IsNullOrEmpty(parsed[i][0]) ? 0 : Convert.ToInt32(parsed[i][0]);
			param.index = string.IsNullOrEmpty(parsed[i][1]) ? 0 : Convert.ToInt32(parsed[i][1]);
			// Empty means false; otherwise Convert.ToBoolean accepts "true" or "false" in any
			// letter case, while text such as "1" throws FormatException.
			param.startFromScratch = string.IsNullOrEmpty(parsed[i][2]) ? false : Convert.ToBoolean(parsed[i][2]);
			
			rowList.Add( param );
		}
		
		isLoaded = true;
	}

	public static void StaticLoad() {
		if( !isLoaded ) {
			Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
		}
	}
	
	public static int NumRows() {
		StaticLoad();
		return rowList.Count;
	}
	
	/// <summary>
	/// Returns null for any index at or beyond NumRows().
	/// </summary>
	public static Row GetAt( int i ) {
		StaticLoad();
		if( rowList.Count <= i ) {
			return null;
		}
		return rowList[i];
	}
	
	private static Dictionary<int, Row> Find_characterBehaviourID_Cache = new Dictionary<int, Row>();
	/// <summary>
	/// First match in table order, cached per key including misses; when several rows share an ID,
	/// FindAll_characterBehaviourID gives all of them.
	/// </summary>
	public static Row Find_characterBehaviourID( int find ) {
		StaticLoad();
		Row result = null;
		if( !Find_characterBehaviourID_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.characterBehaviourID == find ) {
					result = row;
					break;
				}
			}
			Find_characterBehaviourID_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<int, List<Row>> FindAll_characterBehaviourID_Cache = new Dictionary<int, List<Row>>();
	/// <summary>
	/// The cached list is returned by reference, so a caller that adds or removes items changes
	/// what every later call with that ID sees, until Load runs again.
	/// </summary>
	public static List<Row> FindAll_characterBehaviourID( int find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_characterBehaviourID_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.characterBehaviourID == find ) {
					result.Add( row );
				}
			}
			FindAll_characterBehaviourID_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<int, Row> Find_index_Cache = new Dictionary<int, Row>();
	public static Row Find_index( int find ) {
		StaticLoad();
		Row result = null;
		if( !Find_index_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.index == find ) {
					result = row;
					break;
				}
			}
			Find_index_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<int, List<Row>> FindAll_index_Cache = new Dictionary<int, List<Row>>();
	public static List<Row> FindAll_index( int find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_index_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.index == find ) {
					result.Add( row );
				}
			}
			FindAll_index_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<bool, Row> Find_startFromScratch_Cache = new Dictionary<bool, Row>();
	/// <summary>
	/// A bool key gives this cache at most two entries; Find_startFromScratch(false) also matches
	/// rows whose cell was empty.
	/// </summary>
	public static Row Find_startFromScratch( bool find ) {
		StaticLoad();
		Row result = null;
		if( !Find_startFromScratch_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.startFromScratch == find ) {
					result = row;
					break;
				}
			}
			Find_startFromScratch_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<bool, List<Row>> FindAll_startFromScratch_Cache = new Dictionary<bool, List<Row>>();
	/// <summary>
	/// Splits the table in two: the lists for true and false together hold every row exactly once.
	/// </summary>
	public static List<Row> FindAll_startFromScratch( bool find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_startFromScratch_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.startFromScratch == find ) {
					result.Add( row );
				}
			}
			FindAll_startFromScratch_Cache.Add( find, result );
		}
		return result;
	}

}
