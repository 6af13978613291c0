/*
 * Holds one CSV table of rows, each with an id and four groups of four numeric columns. The table
 * is loaded once into a static list and can be searched by any column. Every reader other than
 * IsLoaded first calls StaticLoad, which on first use reads the text asset at PATH through
 * AssetBundleLoader and passes it to Load; Load can also be called directly to replace the data.
 * Load empties every lookup cache, skips the header row and rows whose first cell begins with '#',
 * and converts cells by position into Row objects. Each column has a Find method that returns the
 * first matching row and a FindAll method that returns every match, and each remembers its answer
 * per searched value until the next Load.
 */
using System.Collections.Generic;
using C2TPro;

/// <summary>
/// Static, so the rows and every cache are one copy shared by all callers, with no per-caller
/// state.
/// </summary>
public static class AdditiveEffectCommonTable
{
	/// <summary>
	/// Asset key that StaticLoad hands to AssetBundleLoader.LoadAsset; the loaded TextAsset's text
	/// is the CSV that Load parses.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/additiveeffectcommon.csv";

	/// <summary>
	/// One parsed CSV line. Columns map by position: effect_id is column 0, then each of the four
	/// groups takes four consecutive columns, so group k covers columns 4k-3 to 4k (group 2:
	/// columns 5, 6, 7, 8).
	/// </summary>
	public class Row
	{
		/// <summary>
		/// Column 0, which is also the cell Load tests for a leading '#'. Nothing makes it unique;
		/// Find_effect_id returns the first row with a given value and FindAll_effect_id returns
		/// all of them.
		/// </summary>
		public int effect_id;
		public int effect_1;
		/// <summary>
		/// The only float column in each group; Load parses it with the invariant culture and the
		/// other three with Convert.ToInt32.
		/// </summary>
		public float e_value_1;
		public int e_procent_1;
		public int e_duration_1;
		public int effect_2;
		public float e_value_2;
		public int e_procent_2;
		public int e_duration_2;
		public int effect_3;
		public float e_value_3;
		public int e_procent_3;
		public int e_duration_3;
		public int effect_4;
		public float e_value_4;
		public int e_procent_4;
		public int e_duration_4;
	}

	/// <summary>
	/// Rows in file order, minus the header and '#' rows. Load clears this same list object instead
	/// of replacing it, so a reference obtained from GetRowList sees the new rows after a reload.
	/// </summary>
	private static List<AdditiveEffectCommonTable.Row> rowList = new List<AdditiveEffectCommonTable.Row>();
	/// <summary>
	/// StaticLoad reads this to decide whether to fetch the asset. No shown code sets it back to
	/// false, so reloading after the first load has to go through Load directly.
	/// </summary>
	private static bool isLoaded = false;

	/// <summary>
	/// Unlike the other readers, this does not trigger loading, so it tells whether data is present
	/// without touching the asset bundle.
	/// </summary>
	public static bool IsLoaded()
	{ 
		return isLoaded;
	}

	/// <summary>
	/// Returns the live list, not a copy. Adding, removing or editing rows through it changes what
	/// NumRows, GetAt and later uncached lookups see, while answers already stored in the Find and
	/// FindAll caches stay as they were.
	/// </summary>
	public static List<AdditiveEffectCommonTable.Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}

	/// <summary>
	/// Replaces the table with the rows of the given CSV text. When called directly, it sets
	/// isLoaded to true, so StaticLoad will not read the asset afterwards.
	/// </summary>
	public static void Load( string csv )
	{
		// The row list and every Find and FindAll cache are emptied here, so lookups use the new rows.
		rowList.Clear();
		Find_effect_id_Cache.Clear(); FindAll_effect_id_Cache.Clear();
		Find_effect_1_Cache.Clear(); FindAll_effect_1_Cache.Clear();
		Find_e_value_1_Cache.Clear(); FindAll_e_value_1_Cache.Clear();
		Find_e_procent_1_Cache.Clear(); FindAll_e_procent_1_Cache.Clear();
		Find_e_duration_1_Cache.Clear(); FindAll_e_duration_1_Cache.Clear();
		Find_effect_2_Cache.Clear(); FindAll_effect_2_Cache.Clear();
		Find_e_value_2_Cache.Clear(); FindAll_e_value_2_Cache.Clear();
		Find_e_procent_2_Cache.Clear(); FindAll_e_procent_2_Cache.Clear();
		Find_e_duration_2_Cache.Clear(); FindAll_e_duration_2_Cache.Clear();
		Find_effect_3_Cache.Clear(); FindAll_effect_3_Cache.Clear();
		Find_e_value_3_Cache.Clear(); FindAll_e_value_3_Cache.Clear();
		Find_e_procent_3_Cache.Clear(); FindAll_e_procent_3_Cache.Clear();
		Find_e_duration_3_Cache.Clear(); FindAll_e_duration_3_Cache.Clear();
		Find_effect_4_Cache.Clear(); FindAll_effect_4_Cache.Clear();
		Find_e_value_4_Cache.Clear(); FindAll_e_value_4_Cache.Clear();
		Find_e_procent_4_Cache.Clear(); FindAll_e_procent_4_Cache.Clear();
		Find_e_duration_4_Cache.Clear(); FindAll_e_duration_4_Cache.Clear();
		// The result is indexed as t[row][column]; row 0 is treated as the header and is never
		// converted.
		var t = C2TPro.CsvParser.Parse( csv );

		// Starts at 1 to skip the header. Every row that is not skipped needs at least 17 cells,
		// because columns 0 to 16 are read by index and reading past the end throws.
		for( var i = 1; i < t.Length; i++ )
		{
			// コメントアウト用：#始まりは飛ばす
			if( t[i][0].StartsWith("#") ) continue;

			var row = new AdditiveEffectCommonTable.Row();

			// A blank cell becomes 0 rather than an error, so afterwards a blank and a written 0
			// cannot be told apart. Text that is not a number makes Convert throw; the loop then
			// stops, the rows read so far stay in rowList, and this call leaves isLoaded
			// unchanged.
			row.effect_id = string.IsNullOrEmpty( t[i][0] )? 0 : System.Convert.ToInt32( t[i][0] );
			row.effect_1 = string.IsNullOrEmpty( t[i][1] )? 0 : System.Convert.ToInt32( t[i][1] );
			// The invariant culture makes '1.5' parse as one and a half whatever the device's
			// regional settings; the integer columns are converted without a culture argument.
			row.e_value_1 = string.IsNullOrEmpty( t[i][2] )? 0 : System.Convert.ToSingle( t[i][2], System.Globalization.CultureInfo.InvariantCulture );
			row.e_procent_1 = string.IsNullOrEmpty( t[i][3] )? 0 : System.Convert.ToInt32( t[i][3] );
			row.e_duration_1 = string.IsNullOrEmpty( t[i][4] )? 0 : System.Convert.ToInt32( t[i][4] );
			// Group 2 starts at column 5, and each later group is offset by 4 more, so group 3
			// starts at 9 and group 4 at 13.
			row.effect_2 = string.IsNullOrEmpty( t[i][5] )? 0 : System.Convert.ToInt32( t[i][5] );
			row.e_value_2 = string.IsNullOrEmpty( t[i][6] )? 0 : System.Convert.ToSingle( t[i][6], System.Globalization.CultureInfo.InvariantCulture );
			row.e_procent_2 = string.IsNullOrEmpty( t[i][7] )? 0 : System.Convert.ToInt32( t[i][7] );
			row.e_duration_2 = string.IsNullOrEmpty( t[i][8] )? 0 : System.Convert.ToInt32( t[i][8] );
			row.effect_3 = string.IsNullOrEmpty( t[i][9] )? 0 : System.Convert.ToInt32( t[i][9] );
			row.e_value_3 = string.IsNullOrEmpty( t[i][10] )? 0 : System.Convert.ToSingle( t[i][10], System.Globalization.CultureInfo.InvariantCulture );
			row.e_procent_3 = string.IsNullOrEmpty( t[i][11] )? 0 : System.Convert.ToInt32( t[i][11] );
			row.e_duration_3 = string.IsNullOrEmpty( t[i][12] )? 0 : System.Convert.ToInt32( t[i][12] );
			row.effect_4 = string.IsNullOrEmpty( t[i][13] )? 0 : System.Convert.ToInt32( t[i][13] );
			row.e_value_4 = string.IsNullOrEmpty( t[i][14] )? 0 : System.Convert.ToSingle( t[i][14], System.Globalization.CultureInfo.InvariantCulture );
			row.e_procent_4 = string.IsNullOrEmpty( t[i][15] )? 0 : System.Convert.ToInt32( t[i][15] );
			row.e_duration_4 = string.IsNullOrEmpty( t[i][16] )? 0 : System.Convert.ToInt32( t[i][16] );
			// Rows are appended in file order, which is the order the Find methods scan and the
			// order of FindAll results.
			rowList.Add( row );
		}

		// Reached only after every row has converted, so a Load that throws partway does not mark
		// the table as loaded, and the next reader retries through StaticLoad.
		isLoaded = true;
	}

	/// <summary>
	/// Lazy loader called at the top of every reader. The first call reads the TextAsset at PATH
	/// via AssetBundleLoader and hands its text to Load; later calls do nothing while isLoaded is
	/// true.
	/// </summary>
	public static void StaticLoad()
	{
		if( isLoaded == false )
		{
			Load( AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>( PATH ).text );
		}
	}

	/// <summary>
	/// Counts the rows kept after skipping the header and '#' lines, not the lines in the file.
	/// Example: a header, one '#' line and three data lines give 3.
	/// </summary>
	public static int NumRows()
	{
		StaticLoad();
		return rowList.Count;
	}

	/// <summary>
	/// Returns null when i is at or past the end. Only the upper bound is checked, so a negative i
	/// reaches the List indexer, which throws. With 3 rows, GetAt(2) gives the last row and
	/// GetAt(3) gives null.
	/// </summary>
	public static AdditiveEffectCommonTable.Row GetAt( int i )
	{
		StaticLoad();
		if( rowList.Count <= i ){
			return null;
		}
		return rowList[i];
	}

	/// <summary>
	/// Per-value memo for Find_effect_id and FindAll_effect_id. Every column below has the same
	/// pair, keyed by that column's type, and Load empties all of them.
	/// </summary>
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_effect_id_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_effect_id_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// Scans the rows on the first request for a value and answers from the dictionary on every
	/// later one. Example: with effect_id values 10, 20, 10 in file order, Find_effect_id(10)
	/// returns the first row and FindAll_effect_id(10) returns a list of both.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_effect_id(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		// On a miss TryGetValue leaves row as null, which is what the method returns if the scan
		// finds nothing.
		if( !Find_effect_id_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_id == find )
				{			
					row = r;
					// Because the scan stops at the first match, later rows with the same value
					// can only be reached through FindAll or GetAt.
					break;
				}
			}
			// A null result is stored too, so a value absent from the table is also answered from
			// the dictionary and is not rescanned until the next Load.
			Find_effect_id_Cache.Add( find, row );
		}
		return row;
	}
	/// <summary>
	/// Never returns null: a value with no matching rows gets an empty list, which is cached like
	/// any other.
	/// </summary>
	public static List<AdditiveEffectCommonTable.Row> FindAll_effect_id(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_effect_id_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_id == find )
				{			
					row.Add( r );
				}
			}
			// From here on, this key returns the same list object until the next Load.
			FindAll_effect_id_Cache.Add( find, row );
		}
		// Callers receive the cached list itself, so adding to or removing from it changes what
		// every later FindAll_effect_id call with the same value returns.
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_effect_1_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_effect_1_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// Same first-match pattern as Find_effect_id, applied to effect_1, which Load reads from
	/// column 1. Because blank cells become 0, Find_effect_1(0) also finds rows whose column 1 was
	/// left empty.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_effect_1(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_effect_1_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_1 == find )
				{			
					row = r;
					break;
				}
			}
			Find_effect_1_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_effect_1(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_effect_1_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_1 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_effect_1_Cache.Add( find, row );
		}
		return row;
	}
	/// <summary>
	/// Float-keyed caches. The dictionary and the scan both compare float values exactly, so a
	/// lookup hits only a row whose parsed value is exactly the same float.
	/// </summary>
	static Dictionary<float, AdditiveEffectCommonTable.Row> Find_e_value_1_Cache = new Dictionary<float, AdditiveEffectCommonTable.Row>();
	static Dictionary<float, List<AdditiveEffectCommonTable.Row>> FindAll_e_value_1_Cache = new Dictionary<float, List<AdditiveEffectCommonTable.Row>>();
	public static AdditiveEffectCommonTable.Row Find_e_value_1(float find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_value_1_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				// No tolerance is applied. Passing the same number as written in the CSV, such as
				// 1.5f for a cell holding 1.5, matches because both become the same float.
				if( r.e_value_1 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_value_1_Cache.Add( find, row );
		}
		return row;
	}
	/// <summary>
	/// Returns every row whose e_value_1 equals the argument exactly; searching 0 collects rows
	/// with this cell blank as well as those holding 0.
	/// </summary>
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_value_1(float find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_value_1_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_value_1 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_value_1_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_procent_1_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_procent_1_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// Searches e_procent_1, which Load fills from column 3 as an integer.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_e_procent_1(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_procent_1_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_1 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_procent_1_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_procent_1(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_procent_1_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_1 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_procent_1_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_duration_1_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_duration_1_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// Searches e_duration_1 (column 4). When values repeat, the cached answer stays fixed to the
	/// first row found until the next Load, even if callers later reorder the list returned by
	/// GetRowList.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_e_duration_1(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_duration_1_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_1 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_duration_1_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_duration_1(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_duration_1_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_1 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_duration_1_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_effect_2_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_effect_2_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// effect_2 comes from column 5. Find and FindAll for the second group take the same
	/// scan-then-remember steps as the first group and read different fields.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_effect_2(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_effect_2_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_2 == find )
				{			
					row = r;
					break;
				}
			}
			Find_effect_2_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_effect_2(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_effect_2_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_2 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_effect_2_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<float, AdditiveEffectCommonTable.Row> Find_e_value_2_Cache = new Dictionary<float, AdditiveEffectCommonTable.Row>();
	static Dictionary<float, List<AdditiveEffectCommonTable.Row>> FindAll_e_value_2_Cache = new Dictionary<float, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// e_value_2, from column 6, is the second float-keyed search, and the exact-equality rule for
	/// floats applies unchanged.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_e_value_2(float find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_value_2_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_value_2 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_value_2_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_value_2(float find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_value_2_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_value_2 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_value_2_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_procent_2_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_procent_2_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	public static AdditiveEffectCommonTable.Row Find_e_procent_2(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_procent_2_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_2 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_procent_2_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_procent_2(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_procent_2_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_2 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_procent_2_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_duration_2_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_duration_2_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	public static AdditiveEffectCommonTable.Row Find_e_duration_2(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_duration_2_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_2 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_duration_2_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_duration_2(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_duration_2_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_2 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_duration_2_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_effect_3_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_effect_3_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// effect_3 is read from column 9. A row whose third group is blank holds 0 in all four of
	/// those fields, so Find_effect_3(0) returns the first such row.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_effect_3(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_effect_3_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_3 == find )
				{			
					row = r;
					break;
				}
			}
			Find_effect_3_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_effect_3(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_effect_3_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_3 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_effect_3_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<float, AdditiveEffectCommonTable.Row> Find_e_value_3_Cache = new Dictionary<float, AdditiveEffectCommonTable.Row>();
	static Dictionary<float, List<AdditiveEffectCommonTable.Row>> FindAll_e_value_3_Cache = new Dictionary<float, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// e_value_3 comes from column 10 and is compared exactly, like the other float columns.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_e_value_3(float find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_value_3_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_value_3 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_value_3_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_value_3(float find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_value_3_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_value_3 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_value_3_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_procent_3_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_procent_3_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	public static AdditiveEffectCommonTable.Row Find_e_procent_3(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_procent_3_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_3 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_procent_3_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_procent_3(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_procent_3_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_3 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_procent_3_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_duration_3_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_duration_3_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	public static AdditiveEffectCommonTable.Row Find_e_duration_3(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_duration_3_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_3 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_duration_3_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_duration_3(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_duration_3_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_3 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_duration_3_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_effect_4_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_effect_4_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// effect_4 comes from column 13, the start of the last group; columns 14, 15 and 16 feed
	/// e_value_4, e_procent_4 and e_duration_4.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_effect_4(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_effect_4_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_4 == find )
				{			
					row = r;
					break;
				}
			}
			Find_effect_4_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_effect_4(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_effect_4_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.effect_4 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_effect_4_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<float, AdditiveEffectCommonTable.Row> Find_e_value_4_Cache = new Dictionary<float, AdditiveEffectCommonTable.Row>();
	static Dictionary<float, List<AdditiveEffectCommonTable.Row>> FindAll_e_value_4_Cache = new Dictionary<float, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// Last float-keyed search; a cell holding 2 and a cell holding 2.0 both parse to the same
	/// float, so either is found by 2f.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_e_value_4(float find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_value_4_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_value_4 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_value_4_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_value_4(float find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_value_4_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_value_4 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_value_4_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_procent_4_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_procent_4_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	public static AdditiveEffectCommonTable.Row Find_e_procent_4(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_procent_4_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_4 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_procent_4_Cache.Add( find, row );
		}
		return row;
	}
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_procent_4(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_procent_4_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_procent_4 == find )
				{			
					row.Add( r );
				}
			}
			FindAll_e_procent_4_Cache.Add( find, row );
		}
		return row;
	}
	static Dictionary<int, AdditiveEffectCommonTable.Row> Find_e_duration_4_Cache = new Dictionary<int, AdditiveEffectCommonTable.Row>();
	static Dictionary<int, List<AdditiveEffectCommonTable.Row>> FindAll_e_duration_4_Cache = new Dictionary<int, List<AdditiveEffectCommonTable.Row>>();
	/// <summary>
	/// Searches e_duration_4, read from column 16, the final cell Load reads in each row.
	/// </summary>
	public static AdditiveEffectCommonTable.Row Find_e_duration_4(int find)
	{
		StaticLoad();
		AdditiveEffectCommonTable.Row row = null;
		if( !Find_e_duration_4_Cache.TryGetValue( find, out row ) ) {
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_4 == find )
				{			
					row = r;
					break;
				}
			}
			Find_e_duration_4_Cache.Add( find, row );
		}
		return row;
	}
	/// <summary>
	/// A row with fewer than 17 cells never reaches this search, because Load throws when it reads
	/// column 16.
	/// </summary>
	public static List<AdditiveEffectCommonTable.Row> FindAll_e_duration_4(int find)
	{
		StaticLoad();
		List<AdditiveEffectCommonTable.Row> row = null;
		if( !FindAll_e_duration_4_Cache.TryGetValue( find, out row ) ) {
			row = new List<AdditiveEffectCommonTable.Row>();
			for(var i = 0; i < rowList.Count; i++)
			{
				var r = rowList[i];
				if( r.e_duration_4 == find )
				{			
					row.Add( r );
				}
			}
			// Stored under the searched value; the same list is shared with every later caller
			// until Load clears FindAll_e_duration_4_Cache.
			FindAll_e_duration_4_Cache.Add( find, row );
		}
		return row;
	}
}
