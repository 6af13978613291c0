/*
 * Holds the rows of a passive-skill CSV table in a static list and answers lookups on each of its
 * six columns. The first call to any query method goes through StaticLoad, which reads the CSV
 * text asset once and passes its text to Load. Load can also be called directly with other text;
 * it empties the row list and every lookup cache before refilling them. Each column has a Find
 * method that returns the first matching row and a FindAll method that returns every match. Both
 * scan the list in file order on a cache miss and keep their answer per key until the next Load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SkillPassiveTable
{
	/// <summary>
	/// Asset path that StaticLoad passes to AssetBundleLoader; unless Load is called directly, this
	/// is where the rows come from.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/skillpassive.csv";
	
	/// <summary>
	/// One parsed record: numeric fields hold 0 where their cell was empty, and type holds the cell
	/// text unconverted.
	/// </summary>
	public class Row
	{
		public int id;
		public string type;
		public float duration;
		public float param1;
		public float param2;
		public float param3;
	}
	
	/// <summary>
	/// Load clears and refills this same list instance instead of replacing it, so a reference from
	/// GetRowList also sees later reloads.
	/// </summary>
	private static List<Row> rowList = new List<Row>();
	
	/// <summary>
	/// Set only after Load finishes parsing; StaticLoad checks it, so the asset is read at most
	/// once.
	/// </summary>
	private static bool isLoaded = false;
	
	/// <summary>
	/// Reports the flag without triggering a load, unlike the query methods below.
	/// </summary>
	public static bool IsLoaded()
	{
		return isLoaded;
	}
	
	/// <summary>
	/// Returns the live list, not a copy, so adding or removing through it changes what NumRows,
	/// GetAt and later uncached finds see.
	/// </summary>
	public static List<Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}
	
	/// <summary>
	/// Row 0 is the header and is never read, and each remaining row needs at least six cells.
	/// Numbers are parsed with Convert; the float cells use the invariant culture's number format.
	/// </summary>
	public static void Load( string csv )
	{
		// Each cache maps keys to Row objects from the previous data; without these clears, a find
		// after a reload would return old rows.
		rowList.Clear();
		Find_id_Cache.Clear();
		FindAll_id_Cache.Clear();
		Find_type_Cache.Clear();
		FindAll_type_Cache.Clear();
		Find_duration_Cache.Clear();
		FindAll_duration_Cache.Clear();
		Find_param1_Cache.Clear();
		FindAll_param1_Cache.Clear();
		Find_param2_Cache.Clear();
		FindAll_param2_Cache.Clear();
		Find_param3_Cache.Clear();
		FindAll_param3_Cache.Clear();

		string[][] grid = C2TPro.CsvParser.Parse( csv );
		for ( int i = 1 ; i < grid.Length ; i++ )
		{
			// A first cell starting with '#' marks a comment row that is left out entirely, so
			// GetAt indices count only kept rows. With rows A, #B, C under the header, GetAt(1)
			// returns C.
			if(grid[i][0].StartsWith("#")){
				continue;
			}
			Row row = new Row();
			// An empty id cell becomes 0, so several blank ids all match Find_id(0), which returns
			// the earliest. Non-integer text such as "1.5" makes Convert.ToInt32 throw
			// FormatException out of Load.
			row.id = string.IsNullOrEmpty( grid[i][0] ) ? 0 : System.Convert.ToInt32( grid[i][0] );
			// Stored as text with no conversion; Find_type compares it with ordinal,
			// case-sensitive string equality.
			row.type = grid[i][1];
			// The invariant culture makes "1.5" read as 1.5 even where the device locale uses a
			// comma as the decimal separator.
			row.duration = string.IsNullOrEmpty( grid[i][2] ) ? 0 : System.Convert.ToSingle( grid[i][2], System.Globalization.CultureInfo.InvariantCulture );
			row.param1 = string.IsNullOrEmpty( grid[i][3] ) ? 0 : System.Convert.ToSingle( grid[i][3], System.Globalization.CultureInfo.InvariantCulture );
			row.param2 = string.IsNullOrEmpty( grid[i][4] ) ? 0 : System.Convert.ToSingle( grid[i][4], System.Globalization.CultureInfo.InvariantCulture );
			row.param3 = string.IsNullOrEmpty( grid[i][5] ) ? 0 : System.Convert.ToSingle( grid[i][5], System.Globalization.CultureInfo.InvariantCulture );
			rowList.Add( row );
		}
		// Set last, so StaticLoad skips the asset once any Load has finished.
		isLoaded = true;
	}
	
	public static void StaticLoad()
	{
		// Reads PATH only on the first call; after that, each accessor's call here costs just this
		// flag check.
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
		// With three kept rows, GetAt(2) returns the last row and GetAt(3) returns null.
		StaticLoad();
		if ( rowList.Count <= i )
		{
			return null;
		}
		return rowList[i];
	}
	
	/// <summary>
	/// Maps each searched id to its first matching row, and stores null for ids with no row so
	/// repeated misses skip the scan too.
	/// </summary>
	private static Dictionary<int, Row> Find_id_Cache = new Dictionary<int, Row>();
	// Find item by id
	// Returns a null if not found.
	public static Row Find_id( int find )
	{
		StaticLoad();
		Row retVal = null;
		// On a miss the whole list is scanned in file order and the first match wins; with ids 3,
		// 5, 5, Find_id(5) returns the row at index 1 and caches it.
		if(! Find_id_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.id == find )
				{
					retVal = row;
					break;
				}
			}
			Find_id_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	/// <summary>
	/// Stores one result list per searched id, including an empty list for an id that matches
	/// nothing.
	/// </summary>
	private static Dictionary<int, List<Row>> FindAll_id_Cache = new Dictionary<int, List<Row>>();
	// Find items by id
	// Returns a cached List<>.
	public static List<Row> FindAll_id( int find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_id_Cache.TryGetValue( find, out retVal ) )
		{
			// This list is both cached and returned, so every caller using the same key shares one
			// instance; changing it changes later results until Load clears the cache. With ids 3,
			// 5, 5, FindAll_id(5) holds the rows at indices 1 and 2.
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.id == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_id_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<string, Row> Find_type_Cache = new Dictionary<string, Row>();
	// Find item by type
	// Returns a null if not found.
	public static Row Find_type( string find )
	{
		StaticLoad();
		Row retVal = null;
		// Dictionary keys cannot be null, so find must be non-null or TryGetValue throws
		// ArgumentNullException.
		if(! Find_type_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.type == find )
				{
					retVal = row;
					break;
				}
			}
			Find_type_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<string, List<Row>> FindAll_type_Cache = new Dictionary<string, List<Row>>();
	// Find items by type
	// Returns a cached List<>.
	public static List<Row> FindAll_type( string find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_type_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.type == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_type_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_duration_Cache = new Dictionary<float, Row>();
	// Find item by duration
	// Returns a null if not found.
	public static Row Find_duration( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_duration_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// Matching uses exact float equality: a cell "0.1" matches the argument 0.1f, but
				// a computed value that rounds to a neighbouring float finds nothing and caches
				// null.
				if ( row.duration == find )
				{
					retVal = row;
					break;
				}
			}
			Find_duration_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_duration_Cache = new Dictionary<float, List<Row>>();
	// Find items by duration
	// Returns a cached List<>.
	public static List<Row> FindAll_duration( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_duration_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// Same exact comparison as Find_duration; the cached list is shared by every
				// caller passing this key.
				if ( row.duration == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_duration_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_param1_Cache = new Dictionary<float, Row>();
	// Find item by param1
	// Returns a null if not found.
	public static Row Find_param1( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_param1_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// Same first-match scan and cached miss as Find_duration, applied to the param1
				// column.
				if ( row.param1 == find )
				{
					retVal = row;
					break;
				}
			}
			Find_param1_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_param1_Cache = new Dictionary<float, List<Row>>();
	// Find items by param1
	// Returns a cached List<>.
	public static List<Row> FindAll_param1( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_param1_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.param1 == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_param1_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_param2_Cache = new Dictionary<float, Row>();
	// Find item by param2
	// Returns a null if not found.
	public static Row Find_param2( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_param2_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// Keys are compared exactly, so 2 and 2.0f are the same key, but values that
				// differ in their last float bit are not.
				if ( row.param2 == find )
				{
					retVal = row;
					break;
				}
			}
			Find_param2_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_param2_Cache = new Dictionary<float, List<Row>>();
	// Find items by param2
	// Returns a cached List<>.
	public static List<Row> FindAll_param2( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_param2_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				if ( row.param2 == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_param2_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, Row> Find_param3_Cache = new Dictionary<float, Row>();
	// Find item by param3
	// Returns a null if not found.
	public static Row Find_param3( float find )
	{
		StaticLoad();
		Row retVal = null;
		if(! Find_param3_Cache.TryGetValue( find, out retVal ) )
		{
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// A zero key matches every row whose param3 cell was empty, because empty cells
				// were loaded as 0.
				if ( row.param3 == find )
				{
					retVal = row;
					break;
				}
			}
			Find_param3_Cache.Add( find, retVal );
		}
		return retVal;
	}
	
	private static Dictionary<float, List<Row>> FindAll_param3_Cache = new Dictionary<float, List<Row>>();
	// Find items by param3
	// Returns a cached List<>.
	public static List<Row> FindAll_param3( float find )
	{
		StaticLoad();
		List<Row> retVal = null;
		if(! FindAll_param3_Cache.TryGetValue( find, out retVal ) )
		{
			retVal = new List<Row>();
			for ( int i = 0 ; i < rowList.Count ; i++ )
			{
				Row row = rowList[i];
				// The list returned for a key stays the same instance until the next Load empties
				// this cache.
				if ( row.param3 == find )
				{
					retVal.Add( row );
				}
			}
			FindAll_param3_Cache.Add( find, retVal );
		}
		return retVal;
	}
	


}
