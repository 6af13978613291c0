/*
 * Keeps a skill-probability CSV table as a static list of rows and serves lookups on each of its
 * eight columns. Every query method first calls StaticLoad, which on first use parses the CSV text
 * asset through Load. Load may also be called directly, and it empties the row list and all lookup
 * caches before refilling them. Find methods return the first row in file order whose column
 * equals the key, and FindAll methods return all such rows. Both remember their answer per key,
 * misses included, until the next Load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SkillProbTable
{
	/// <summary>
	/// Asset path that StaticLoad passes to AssetBundleLoader; unless Load is called directly, this
	/// is where the rows come from.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/skillprob.csv";
	
	/// <summary>
	/// One parsed record: numeric fields are 0 and affectMark is false where their cell was empty,
	/// while SkilName and AnimClip keep the cell text unconverted.
	/// </summary>
	public class Row
	{
		public int FBMessage;
		public string SkilName;
		public float penalty_per;
		public float penalty_abs;
		public float markApplyRate;
        public bool affectMark;
        public string AnimClip;
        public float fixedBlockProb;
	}
	
	/// <summary>
	/// Load clears and refills this same list instance, so a reference obtained from GetRowList
	/// sees every later reload.
	/// </summary>
	private static List<Row> rowList = new List<Row>();
	
	/// <summary>
	/// Becomes true only when Load completes; StaticLoad reads it to decide whether the asset still
	/// needs parsing.
	/// </summary>
	private static bool isLoaded = false;
	
	/// <summary>
	/// Returns the flag without loading anything, so it can report false before the first query.
	/// </summary>
	public static bool IsLoaded()
	{
		return isLoaded;
	}
	
	/// <summary>
	/// Hands out the live list rather than a copy; edits through it affect NumRows, GetAt and any
	/// find that is not yet cached.
	/// </summary>
	public static List<Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}
	
	/// <summary>
	/// Header row 0 is skipped, and each remaining row needs at least eight cells. Decimals are
	/// parsed with the invariant culture's format.
	/// </summary>
	public static void Load( string csv )
	{
		// All sixteen caches hold rows from the previous data, so they are emptied before parsing;
		// otherwise finds after a reload would return the old Row objects.
		rowList.Clear();
		Find_FBMessage_Cache.Clear();
		FindAll_FBMessage_Cache.Clear();
		Find_SkilName_Cache.Clear();
		FindAll_SkilName_Cache.Clear();
		Find_penalty_per_Cache.Clear();
		FindAll_penalty_per_Cache.Clear();
		Find_penalty_abs_Cache.Clear();
		FindAll_penalty_abs_Cache.Clear();
		Find_markApplyRate_Cache.Clear();
		FindAll_markApplyRate_Cache.Clear();
		Find_affectMark_Cache.Clear();
		FindAll_affectMark_Cache.Clear();
		Find_AnimClip_Cache.Clear();
		FindAll_AnimClip_Cache.Clear();
		Find_fixedBlockProb_Cache.Clear();
		FindAll_fixedBlockProb_Cache.Clear();

		string[][] grid = C2TPro.CsvParser.Parse( csv );
		for ( int i = 1 ; i < grid.Length ; i++ )
		{
			// Rows whose first cell starts with '#' are comments and are dropped, so they occupy
			// no index in GetAt and match no find.
			if(grid[i][0].StartsWith("#")){
				continue;
			}
			Row row = new Row();
			// An empty cell gives 0, so blank FBMessage rows all answer Find_FBMessage(0); text
			// that is not an integer makes Convert.ToInt32 throw FormatException out of Load.
			row.FBMessage = string.IsNullOrEmpty( grid[i][0] ) ? 0 : System.Convert.ToInt32( grid[i][0] );
			// Kept as raw text; the SkilName finds compare it with ordinal, case-sensitive
			// equality.
			row.SkilName = grid[i][1];
			// Invariant culture means "0.25" parses as 0.25 regardless of the device locale's
			// decimal separator.
			row.penalty_per = string.IsNullOrEmpty( grid[i][2] ) ? 0 : System.Convert.ToSingle( grid[i][2], System.Globalization.CultureInfo.InvariantCulture );
			row.penalty_abs = string.IsNullOrEmpty( grid[i][3] ) ? 0 : System.Convert.ToSingle( grid[i][3], System.Globalization.CultureInfo.InvariantCulture );
			row.markApplyRate = string.IsNullOrEmpty( grid[i][4] ) ? 0 : System.Convert.ToSingle( grid[i][4], System.Globalization.CultureInfo.InvariantCulture );
			// Convert.ToBoolean accepts "true" or "false" in any letter case, so "TRUE" gives
			// true, while "1" or "yes" throw FormatException.
			row.affectMark = string.IsNullOrEmpty( grid[i][5] ) ? false : System.Convert.ToBoolean( grid[i][5] );
			// Stored without conversion, like SkilName.
			row.AnimClip = grid[i][6];
			row.fixedBlockProb = string.IsNullOrEmpty( grid[i][7] ) ? 0 : System.Convert.ToSingle( grid[i][7], System.Globalization.CultureInfo.InvariantCulture );
			rowList.Add( row );
		}
		// Set last, so the asset is not read again by StaticLoad once any Load has completed.
		isLoaded = true;
	}
	
	public static void StaticLoad()
	{
		// The asset is read and parsed only while the flag is false; later calls return at once.
		if( ! isLoaded ){
			TextAsset asset = AssetBundleLoader.LoadAsset<TextAsset>( PATH );
			Load( asset.text );
		}
	}
	
	// Count of records.
	public static int NumRows()
	{
		StaticLoad();
		return rowList.Count;
	}
	
	// Random access by idx.
	// Returns null if idx is past the end.
	public static Row GetAt( int i )
	{
		StaticLoad();
		// With four kept rows, GetAt(3) returns the last row and GetAt(4) returns null.
		if ( rowList.Count <= i )
		{
			return null;
		}
		return rowList[i];
	}
	
	/// <summary>
	/// Caches the first matching row per key, and null for keys with no row, so a repeated miss
	/// does not rescan.
	/// </summary>
	private static Dictionary<int, Row> Find_FBMessage_Cache = new Dictionary<int, Row>();
	// Find item by FBMessage
	// Returns a null if not found.
	public static Row Find_FBMessage( int find )
	{
		StaticLoad();
		Row retVal = null;
		// A miss scans in file order and stops at the first match; with FBMessage values 7, 9, 9,
		// Find_FBMessage(9) returns the row at index 1.
		if(! Find_FBMessage_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.FBMessage == find )
				{
					retVal = row;
					break;
				}
			}
			Find_FBMessage_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	/// <summary>
	/// One list per searched key is kept here, an empty list when nothing matched.
	/// </summary>
	private static Dictionary<int, List<Row>> FindAll_FBMessage_Cache = new Dictionary<int, List<Row>>();
	// Find items by FBMessage
	// Returns a cached List<>.
	public static List<Row> FindAll_FBMessage( int find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_FBMessage_Cache.TryGetValue( find, out retVal ) )
		{
			// The list created here is the one cached and returned to every caller with this key,
			// so changes made through it show up in later calls until Load clears the cache. With
			// values 7, 9, 9, FindAll_FBMessage(9) contains the rows at indices 1 and 2.
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.FBMessage == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_FBMessage_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<string, Row> Find_SkilName_Cache = new Dictionary<string, Row>();
	// Find item by SkilName
	// Returns a null if not found.
	public static Row Find_SkilName( string find )
	{
		StaticLoad();
		Row retVal = null;
		// A null find cannot be used as a dictionary key, so TryGetValue throws
		// ArgumentNullException; callers must pass a string.
		if(! Find_SkilName_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.SkilName == find )
				{
					retVal = row;
					break;
				}
			}
			Find_SkilName_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<string, List<Row>> FindAll_SkilName_Cache = new Dictionary<string, List<Row>>();
	// Find items by SkilName
	// Returns a cached List<>.
	public static List<Row> FindAll_SkilName( string find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_SkilName_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.SkilName == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_SkilName_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_penalty_per_Cache = new Dictionary<float, Row>();
	// Find item by penalty_per
	// Returns a null if not found.
	public static Row Find_penalty_per( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_penalty_per_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// Exact float equality is used, so the argument must match the parsed cell value
				// exactly; a near value finds nothing and that null is cached.
				if ( row.penalty_per == find )
				{
					retVal = row;
					break;
				}
			}
			Find_penalty_per_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_penalty_per_Cache = new Dictionary<float, List<Row>>();
	// Find items by penalty_per
	// Returns a cached List<>.
	public static List<Row> FindAll_penalty_per( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_penalty_per_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.penalty_per == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_penalty_per_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_penalty_abs_Cache = new Dictionary<float, Row>();
	// Find item by penalty_abs
	// Returns a null if not found.
	public static Row Find_penalty_abs( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_penalty_abs_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.penalty_abs == find )
				{
					retVal = row;
					break;
				}
			}
			Find_penalty_abs_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_penalty_abs_Cache = new Dictionary<float, List<Row>>();
	// Find items by penalty_abs
	// Returns a cached List<>.
	public static List<Row> FindAll_penalty_abs( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_penalty_abs_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.penalty_abs == find )
				{
					// A zero key collects every row whose penalty_abs cell was empty, because
					// empty cells were loaded as 0.
					retVal.Add( row );
				}
			}
			FindAll_penalty_abs_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_markApplyRate_Cache = new Dictionary<float, Row>();
	// Find item by markApplyRate
	// Returns a null if not found.
	public static Row Find_markApplyRate( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_markApplyRate_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.markApplyRate == find )
				{
					retVal = row;
					break;
				}
			}
			Find_markApplyRate_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_markApplyRate_Cache = new Dictionary<float, List<Row>>();
	// Find items by markApplyRate
	// Returns a cached List<>.
	public static List<Row> FindAll_markApplyRate( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_markApplyRate_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.markApplyRate == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_markApplyRate_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	/// <summary>
	/// With a bool key this cache holds at most two entries: the first row with true and the first
	/// row with false, either of which may be null.
	/// </summary>
	private static Dictionary<bool, Row> Find_affectMark_Cache = new Dictionary<bool, Row>();
	// Find item by affectMark
	// Returns a null if not found.
	public static Row Find_affectMark( bool find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_affectMark_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// With affectMark values false, true, true, Find_affectMark(true) returns the row
				// at index 1 and Find_affectMark(false) the row at index 0.
				if ( row.affectMark == find )
				{
					retVal = row;
					break;
				}
			}
			Find_affectMark_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<bool, List<Row>> FindAll_affectMark_Cache = new Dictionary<bool, List<Row>>();
	// Find items by affectMark
	// Returns a cached List<>.
	public static List<Row> FindAll_affectMark( bool find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_affectMark_Cache.TryGetValue( find, out retVal ) )
		{
			// FindAll_affectMark(true) and FindAll_affectMark(false) between them contain every
			// kept row exactly once, since each row's flag is one or the other.
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.affectMark == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_affectMark_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<string, Row> Find_AnimClip_Cache = new Dictionary<string, Row>();
	// Find item by AnimClip
	// Returns a null if not found.
	public static Row Find_AnimClip( string find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_AnimClip_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// String == is ordinal and case-sensitive, so a key "Run" does not find a row
				// whose AnimClip is "run".
				if ( row.AnimClip == find )
				{
					retVal = row;
					break;
				}
			}
			Find_AnimClip_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<string, List<Row>> FindAll_AnimClip_Cache = new Dictionary<string, List<Row>>();
	// Find items by AnimClip
	// Returns a cached List<>.
	public static List<Row> FindAll_AnimClip( string find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_AnimClip_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.AnimClip == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_AnimClip_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_fixedBlockProb_Cache = new Dictionary<float, Row>();
	// Find item by fixedBlockProb
	// Returns a null if not found.
	public static Row Find_fixedBlockProb( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_fixedBlockProb_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// Same exact float comparison as the other float columns; a zero key matches rows
				// whose fixedBlockProb cell was empty.
				if ( row.fixedBlockProb == find )
				{
					retVal = row;
					break;
				}
			}
			Find_fixedBlockProb_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_fixedBlockProb_Cache = new Dictionary<float, List<Row>>();
	// Find items by fixedBlockProb
	// Returns a cached List<>.
	public static List<Row> FindAll_fixedBlockProb( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_fixedBlockProb_Cache.TryGetValue( find, out retVal ) )
		{
			// This list is cached and shared for the key until the next Load, like the other
			// FindAll results.
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.fixedBlockProb == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_fixedBlockProb_Cache.Add( find, retVal );
		}
		return retVal;
	}
}
