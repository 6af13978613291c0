/*
 * Keeps the character voice CSV table in memory as a list of Row objects and answers lookups over
 * it. Every public accessor first calls StaticLoad, which reads the CSV from the asset bundle only
 * while nothing has been loaded yet. Load can also be called directly with CSV text. Each column
 * has a Find method that returns the first matching row and a FindAll method that returns every
 * match. Both are memoized in per-column dictionaries, which Load empties so that cached results
 * always come from the current rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CharacterVoiceTable {
	/// <summary>
	/// One parsed CSV data row; the fields follow the CSV's column order, with Behaviour in the
	/// first cell and Term in the fifth.
	/// </summary>
	public class Row {
		public string Behaviour;
		public string FileName;
		public int Time;
		public string Type;
		public int Term;
	}

	public const string PATH = "assets/fbgame/res/tables/charactervoice.csv";
	
	/// <summary>
	/// Every accessor shares this list, and GetRowList hands out this same instance, so a change a
	/// caller makes to it is seen by later scans, though results already cached stay as they were.
	/// </summary>
	private static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Set only at the end of Load, so a first load that throws partway leaves it false and the
	/// next accessor call tries the load again.
	/// </summary>
	private static bool isLoaded = false;
	public static bool IsLoaded() { return isLoaded; }
	
	public static List<Row> GetRowList() {
		StaticLoad();
		return rowList;
	}
	
	public static void Load( string csv ) {
		// Every cache is cleared along with the rows; otherwise a reload would keep serving rows
		// from the previous table.
		rowList.Clear();
		Find_Behaviour_Cache.Clear();
		FindAll_Behaviour_Cache.Clear();
		Find_FileName_Cache.Clear();
		FindAll_FileName_Cache.Clear();
		Find_Time_Cache.Clear();
		FindAll_Time_Cache.Clear();
		Find_Type_Cache.Clear();
		FindAll_Type_Cache.Clear();
		Find_Term_Cache.Clear();
		FindAll_Term_Cache.Clear();
		
		string[][] parsed = C2TPro.CsvParser.Parse( csv );
		// Starts at 1 because row 0 of the parsed CSV is the header, and a data row whose first
		// cell begins with # is skipped as a comment line; each data row must have at least five
		// cells.
		for( int i = 1; i < parsed.Length; ++i ) {
			if( parsed[i][0].StartsWith("#") ) {
				continue;
			}
			Row param = new Row();
			
			param.Behaviour = parsed[i][0];
			param.FileName = parsed[i][1];
			// Empty cells become 0; other text goes through Convert.ToInt32, so "12" gives 12 and
			// non-numeric text throws FormatException.
			param.Time = string.IsNullOrEmpty(parsed[i][2]) ? 0 : Convert.ToInt32(parsed[i][2]);
			param.Type = parsed[i][3];
			param.Term = string.IsNullOrEmpty(parsed[i][4]) ? 0 : Convert.ToInt32(parsed[i][4]);
			
			rowList.Add( param );
		}
		
		isLoaded = true;
	}

	/// <summary>
	/// Every accessor calls this lazy loader; once a Load has succeeded it does nothing, so the
	/// asset is read once unless Load is called again.
	/// </summary>
	public static void StaticLoad() {
		if( !isLoaded ) {
			Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
		}
	}
	
	public static int NumRows() {
		StaticLoad();
		return rowList.Count;
	}
	
	public static Row GetAt( int i ) {
		StaticLoad();
		// An index at or past the row count yields null instead of an exception.
		if( rowList.Count <= i ) {
			return null;
		}
		return rowList[i];
	}
	
	private static Dictionary<string, Row> Find_Behaviour_Cache = new Dictionary<string, Row>();
	/// <summary>
	/// Scans in table order for the first row whose Behaviour equals find and caches the answer
	/// even when it is null, so a miss is also scanned only once; with rows A, B, A,
	/// Find_Behaviour("A") returns the first A row.
	/// </summary>
	public static Row Find_Behaviour( string find ) {
		StaticLoad();
		Row result = null;
		if( !Find_Behaviour_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Behaviour == find ) {
					result = row;
					break;
				}
			}
			Find_Behaviour_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<string, List<Row>> FindAll_Behaviour_Cache = new Dictionary<string, List<Row>>();
	/// <summary>
	/// Collects every match in table order and caches the list itself, so later calls with the same
	/// key return the same list instance; with rows A, B, A the result for "A" holds two rows.
	/// </summary>
	public static List<Row> FindAll_Behaviour( string find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_Behaviour_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Behaviour == find ) {
					result.Add( row );
				}
			}
			FindAll_Behaviour_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<string, Row> Find_FileName_Cache = new Dictionary<string, Row>();
	public static Row Find_FileName( string find ) {
		StaticLoad();
		Row result = null;
		if( !Find_FileName_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.FileName == find ) {
					result = row;
					break;
				}
			}
			Find_FileName_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<string, List<Row>> FindAll_FileName_Cache = new Dictionary<string, List<Row>>();
	public static List<Row> FindAll_FileName( string find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_FileName_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.FileName == find ) {
					result.Add( row );
				}
			}
			FindAll_FileName_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<int, Row> Find_Time_Cache = new Dictionary<int, Row>();
	/// <summary>
	/// Same first-match caching as Find_Behaviour, keyed on the parsed Time; because blank cells
	/// parse to 0, Find_Time(0) can return a row whose cell was empty.
	/// </summary>
	public static Row Find_Time( int find ) {
		StaticLoad();
		Row result = null;
		if( !Find_Time_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Time == find ) {
					result = row;
					break;
				}
			}
			Find_Time_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<int, List<Row>> FindAll_Time_Cache = new Dictionary<int, List<Row>>();
	public static List<Row> FindAll_Time( int find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_Time_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Time == find ) {
					result.Add( row );
				}
			}
			FindAll_Time_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<string, Row> Find_Type_Cache = new Dictionary<string, Row>();
	public static Row Find_Type( string find ) {
		StaticLoad();
		Row result = null;
		if( !Find_Type_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Type == find ) {
					result = row;
					break;
				}
			}
			Find_Type_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<string, List<Row>> FindAll_Type_Cache = new Dictionary<string, List<Row>>();
	public static List<Row> FindAll_Type( string find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_Type_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Type == find ) {
					result.Add( row );
				}
			}
			FindAll_Type_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<int, Row> Find_Term_Cache = new Dictionary<int, Row>();
	/// <summary>
	/// As with Time, a key of 0 also matches rows whose Term cell was blank, since Load turns those
	/// into 0.
	/// </summary>
	public static Row Find_Term( int find ) {
		StaticLoad();
		Row result = null;
		if( !Find_Term_Cache.TryGetValue(find, out result) ) {
			
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Term == find ) {
					result = row;
					break;
				}
			}
			Find_Term_Cache.Add( find, result );
		}
		return result;
	}
	
	private static Dictionary<int, List<Row>> FindAll_Term_Cache = new Dictionary<int, List<Row>>();
	/// <summary>
	/// The returned list is the cached one, so callers that modify it change what later calls with
	/// the same Term receive until Load runs again.
	/// </summary>
	public static List<Row> FindAll_Term( int find ) {
		StaticLoad();
		List<Row> result = null;
		if( !FindAll_Term_Cache.TryGetValue(find, out result) ) {
			result = new List<Row>();
			for( int i = 0; i < rowList.Count; ++i ) {
				Row row = rowList[i];
				if( row.Term == find ) {
					result.Add( row );
				}
			}
			FindAll_Term_Cache.Add( find, result );
		}
		return result;
	}

}
