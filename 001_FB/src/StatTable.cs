/*
 * Holds a CSV table of numeric stats as a static in-memory list of Row objects and answers lookups
 * against it. GetRowList, NumRows, GetAt and every Find_ and FindAll_ method call StaticLoad
 * first, which loads the asset at PATH once through Load. Load can also be called directly with
 * CSV text to replace the data. Load empties the row list and every lookup cache before parsing,
 * so a cache never mixes rows from two loads. Each lookup scans the list linearly on the first
 * request for a value and memoizes the result, misses included, until the next Load.
 */
using UnityEngine;
using System.Collections.Generic;
using C2TPro;
using System;

public static class StatTable
{
	///////////////////////////////////////////////////////////
	// PATH
	///////////////////////////////////////////////////////////
	public const string PATH = "assets/fbgame/res/tables/stat.csv";


	///////////////////////////////////////////////////////////
	// DATA STRUCTURE SECTION
	///////////////////////////////////////////////////////////
	public class Row
	{
		/// <summary>
		/// Copied as-is from column 0 and never trimmed or parsed. Load does not check that ids are
		/// unique, so several rows can share one id.
		/// </summary>
		public string id;
		/// <summary>
		/// The float fields are filled from columns 1 to 24 in the order declared here: speed from
		/// column 1, twoPointShoot from column 9, stunDefstance from column 24. Moving a CSV column
		/// shifts values into the wrong field unless the index in Load moves with it.
		/// </summary>
		public float speed;
		public float speedCloseout;
		public float jump;
		public float power;
		public float nearDunkRange;
		public float middleDunkRange;
		public float farDunkRange;
		public float reboundHandRange;
		public float twoPointShoot;
		public float threePointShoot;
		public float steal;
		public float block;
		public float layup;
		public float nearDunk;
		public float middleDunk;
		public float farDunk;
		/// <summary>
		/// Each field below is named directly by its own Find_ and FindAll_ pair and two caches.
		/// Renaming or adding a field means touching those methods, their cache declarations and
		/// the Clear calls in Load.
		/// </summary>
		public float markedShootPanelty;
		public float floaterPanelty;
		public float hookshotPanelty;
		public float fadeawayPanelty;
		public float doubleclutchPanelty;
		public float jumphookshotPanelty;
		public float screenFalldown;
		public float stunDefstance;
	}


	///////////////////////////////////////////////////////////
	// GLOBAL LIST
	///////////////////////////////////////////////////////////
	private static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Set true only at the very end of a Load that finishes, and never set back to false. Once it
	/// is true, StaticLoad no longer reads the asset; only an explicit Load call changes the data.
	/// </summary>
	private static bool isLoaded = false;

	
	///////////////////////////////////////////////////////////
	// ETC
	///////////////////////////////////////////////////////////
	
	public static bool IsLoaded()
	{
		// Unlike the other accessors, this does not call StaticLoad, so it reports false until
		// some other call has triggered a load.
		return isLoaded;
	}
	
	/// <summary>
	/// Returns the internal list itself, not a copy. Rows a caller adds or removes change what
	/// NumRows and GetAt report, but lookups already cached keep their old answers.
	/// </summary>
	public static List<Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}


	///////////////////////////////////////////////////////////
	// LOAD
	///////////////////////////////////////////////////////////
	
	public static void Load (string csv)
	{
		// Because the list is cleared in place, a list obtained earlier from GetRowList is emptied
		// and refilled along with it. Row objects handed out before this point are no longer in
		// it.
		rowList.Clear();
		// Every cache is cleared so that no lookup returns a Row from the previous data. A key
		// field added to Row needs its two caches cleared here too, or stale results survive a
		// reload.
		Find_id_Cache.Clear();
		FindAll_id_Cache.Clear();
		Find_speed_Cache.Clear();
		FindAll_speed_Cache.Clear();
		Find_speedCloseout_Cache.Clear();
		FindAll_speedCloseout_Cache.Clear();
		Find_jump_Cache.Clear();
		FindAll_jump_Cache.Clear();
		Find_power_Cache.Clear();
		FindAll_power_Cache.Clear();
		Find_nearDunkRange_Cache.Clear();
		FindAll_nearDunkRange_Cache.Clear();
		Find_middleDunkRange_Cache.Clear();
		FindAll_middleDunkRange_Cache.Clear();
		Find_farDunkRange_Cache.Clear();
		FindAll_farDunkRange_Cache.Clear();
		Find_reboundHandRange_Cache.Clear();
		FindAll_reboundHandRange_Cache.Clear();
		Find_twoPointShoot_Cache.Clear();
		FindAll_twoPointShoot_Cache.Clear();
		Find_threePointShoot_Cache.Clear();
		FindAll_threePointShoot_Cache.Clear();
		Find_steal_Cache.Clear();
		FindAll_steal_Cache.Clear();
		Find_block_Cache.Clear();
		FindAll_block_Cache.Clear();
		Find_layup_Cache.Clear();
		FindAll_layup_Cache.Clear();
		Find_nearDunk_Cache.Clear();
		FindAll_nearDunk_Cache.Clear();
		Find_middleDunk_Cache.Clear();
		FindAll_middleDunk_Cache.Clear();
		Find_farDunk_Cache.Clear();
		FindAll_farDunk_Cache.Clear();
		Find_markedShootPanelty_Cache.Clear();
		FindAll_markedShootPanelty_Cache.Clear();
		Find_floaterPanelty_Cache.Clear();
		FindAll_floaterPanelty_Cache.Clear();
		Find_hookshotPanelty_Cache.Clear();
		FindAll_hookshotPanelty_Cache.Clear();
		Find_fadeawayPanelty_Cache.Clear();
		FindAll_fadeawayPanelty_Cache.Clear();
		Find_doubleclutchPanelty_Cache.Clear();
		FindAll_doubleclutchPanelty_Cache.Clear();
		Find_jumphookshotPanelty_Cache.Clear();
		FindAll_jumphookshotPanelty_Cache.Clear();
		Find_screenFalldown_Cache.Clear();
		FindAll_screenFalldown_Cache.Clear();
		Find_stunDefstance_Cache.Clear();
		FindAll_stunDefstance_Cache.Clear();
		// The loop below treats each inner array as one record's cells, and treats outer index 0
		// as a header record.
		string[][] parsedCsv = CsvParser.Parse(csv);
		
		// Starting at 1 skips the header record. Every later record must have at least 25 cells
		// (indexes 0 to 24). A shorter record makes the indexing throw IndexOutOfRangeException,
		// and the load stops with isLoaded still false.
		for(int i=1; i<parsedCsv.Length; i++)
		{
			// A first cell beginning with '#' drops the whole record, so it never reaches rowList
			// or NumRows. An empty first cell does not match and still yields a row whose id is
			// empty.
			if(parsedCsv[i][0].StartsWith("#"))
				continue;
			Row row = new Row();
			row.id = parsedCsv[i][0];
			// A blank cell becomes 0, so afterwards a blank and an explicit 0 cannot be told
			// apart. Convert.ToSingle parses with the invariant culture and throws
			// FormatException on non-numeric text. Such a throw stops Load partway, leaving
			// isLoaded false and rowList holding only the rows read so far.
			row.speed = string.IsNullOrEmpty(parsedCsv[i][1]) ? 0.0f : Convert.ToSingle(parsedCsv[i][1], System.Globalization.CultureInfo.InvariantCulture);
			row.speedCloseout = string.IsNullOrEmpty(parsedCsv[i][2]) ? 0.0f : Convert.ToSingle(parsedCsv[i][2], System.Globalization.CultureInfo.InvariantCulture);
			row.jump = string.IsNullOrEmpty(parsedCsv[i][3]) ? 0.0f : Convert.ToSingle(parsedCsv[i][3], System.Globalization.CultureInfo.InvariantCulture);
			row.power = string.IsNullOrEmpty(parsedCsv[i][4]) ? 0.0f : Convert.ToSingle(parsedCsv[i][4], System.Globalization.CultureInfo.InvariantCulture);
			row.nearDunkRange = string.IsNullOrEmpty(parsedCsv[i][5]) ? 0.0f : Convert.ToSingle(parsedCsv[i][5], System.Globalization.CultureInfo.InvariantCulture);
			row.middleDunkRange = string.IsNullOrEmpty(parsedCsv[i][6]) ? 0.0f : Convert.ToSingle(parsedCsv[i][6], System.Globalization.CultureInfo.InvariantCulture);
			row.farDunkRange = string.IsNullOrEmpty(parsedCsv[i][7]) ? 0.0f : Convert.ToSingle(parsedCsv[i][7], System.Globalization.CultureInfo.InvariantCulture);
			row.reboundHandRange = string.IsNullOrEmpty(parsedCsv[i][8]) ? 0.0f : Convert.ToSingle(parsedCsv[i][8], System.Globalization.CultureInfo.InvariantCulture);
			row.twoPointShoot = string.IsNullOrEmpty(parsedCsv[i][9]) ? 0.0f : Convert.ToSingle(parsedCsv[i][9], System.Globalization.CultureInfo.InvariantCulture);
			row.threePointShoot = string.IsNullOrEmpty(parsedCsv[i][10]) ? 0.0f : Convert.ToSingle(parsedCsv[i][10], System.Globalization.CultureInfo.InvariantCulture);
			row.steal = string.IsNullOrEmpty(parsedCsv[i][11]) ? 0.0f : Convert.ToSingle(parsedCsv[i][11], System.Globalization.CultureInfo.InvariantCulture);
			row.block = string.IsNullOrEmpty(parsedCsv[i][12]) ? 0.0f : Convert.ToSingle(parsedCsv[i][12], System.Globalization.CultureInfo.InvariantCulture);
			row.layup = string.IsNullOrEmpty(parsedCsv[i][13]) ? 0.0f : Convert.ToSingle(parsedCsv[i][13], System.Globalization.CultureInfo.InvariantCulture);
			row.nearDunk = string.IsNullOrEmpty(parsedCsv[i][14]) ? 0.0f : Convert.ToSingle(parsedCsv[i][14], System.Globalization.CultureInfo.InvariantCulture);
			row.middleDunk = string.IsNullOrEmpty(parsedCsv[i][15]) ? 0.0f : Convert.ToSingle(parsedCsv[i][15], System.Globalization.CultureInfo.InvariantCulture);
			row.farDunk = string.IsNullOrEmpty(parsedCsv[i][16]) ? 0.0f : Convert.ToSingle(parsedCsv[i][16], System.Globalization.CultureInfo.InvariantCulture);
			row.markedShootPanelty = string.IsNullOrEmpty(parsedCsv[i][17]) ? 0.0f : Convert.ToSingle(parsedCsv[i][17], System.Globalization.CultureInfo.InvariantCulture);
			row.floaterPanelty = string.IsNullOrEmpty(parsedCsv[i][18]) ? 0.0f : Convert.ToSingle(parsedCsv[i][18], System.Globalization.CultureInfo.InvariantCulture);
			row.hookshotPanelty = string.IsNullOrEmpty(parsedCsv[i][19]) ? 0.0f : Convert.ToSingle(parsedCsv[i][19], System.Globalization.CultureInfo.InvariantCulture);
			row.fadeawayPanelty = string.IsNullOrEmpty(parsedCsv[i][20]) ? 0.0f : Convert.ToSingle(parsedCsv[i][20], System.Globalization.CultureInfo.InvariantCulture);
			row.doubleclutchPanelty = string.IsNullOrEmpty(parsedCsv[i][21]) ? 0.0f : Convert.ToSingle(parsedCsv[i][21], System.Globalization.CultureInfo.InvariantCulture);
			row.jumphookshotPanelty = string.IsNullOrEmpty(parsedCsv[i][22]) ? 0.0f : Convert.ToSingle(parsedCsv[i][22], System.Globalization.CultureInfo.InvariantCulture);
			row.screenFalldown = string.IsNullOrEmpty(parsedCsv[i][23]) ? 0.0f : Convert.ToSingle(parsedCsv[i][23], System.Globalization.CultureInfo.InvariantCulture);
			row.stunDefstance = string.IsNullOrEmpty(parsedCsv[i][24]) ? 0.0f : Convert.ToSingle(parsedCsv[i][24], System.Globalization.CultureInfo.InvariantCulture);
			// Rows are appended in file order. Every Find_ scan follows this order, so it decides
			// which of several matching rows a Find_ returns.
			rowList.Add(row);
		}

		// Reached only when every record parsed. A failed load leaves the flag false, so
		// StaticLoad tries the asset again on the next accessor call, and that attempt clears the
		// partial data first.
		isLoaded = true;
	}
	
	
	///////////////////////////////////////////////////////////
	// STATIC LOAD
	///////////////////////////////////////////////////////////
	public static void StaticLoad()
	{
		// The asset's text goes straight into Load. If Load throws, nothing records the failure,
		// and each later accessor call repeats the whole load and throws again while the text
		// stays the same.
		if (!isLoaded)
			Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
	}


	///////////////////////////////////////////////////////////
	// NumRows
	///////////////////////////////////////////////////////////
	
	public static int NumRows()
	{
		// Counts only data rows. For a file with a header, three data records and one '#' record,
		// this returns 3.
		StaticLoad();
		
		return rowList.Count;
	}

	public static Row GetAt(int i)
	{
		StaticLoad();
		
		// Only the upper bound is checked. With Count 3, GetAt(3) returns null, while GetAt(-1)
		// reaches the list indexer and throws ArgumentOutOfRangeException.
		if(rowList.Count <= i)
			return null;
		return rowList[i];
	}


	///////////////////////////////////////////////////////////
	// PRIMARY KEY (IN THIS TABLE) : id
	///////////////////////////////////////////////////////////
	private static Dictionary<string, Row> Find_id_Cache = new Dictionary<string, Row>();
	/// <summary>
	/// Returns the first row in file order whose id equals find by ordinal string comparison, or
	/// null. A null find throws ArgumentNullException from the dictionary before any scan.
	/// </summary>
	public static Row Find_id(string find)
	{
		StaticLoad();
		Row row = null;
		// A hit returns without scanning, even when the cached value is null for an id that was
		// not found. After a Load the cache is empty and the scan runs again.
		if (!Find_id_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.id == find) {
					row = currRow;
					break;
				}
			}
			// Storing null on a miss means an unknown id is scanned for once per load rather than
			// on every call. Add cannot meet a duplicate key here, because TryGetValue has just
			// reported the key absent.
			Find_id_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<string, List<Row>> FindAll_id_Cache = new Dictionary<string, List<Row>>();
	/// <summary>
	/// Collects every row whose id equals find, in file order. It holds more than one row when ids
	/// repeat, and on a miss it returns an empty list, not null.
	/// </summary>
	public static List<Row> FindAll_id(string find)
	{
		StaticLoad();
		// This local shadows the static rowList, which is why the scan below names the table as
		// StatTable.rowList. Dropping that prefix would iterate the new empty list and every
		// result would come back empty.
		List<Row> rowList = null;
		if (!FindAll_id_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.id == find) {
					rowList.Add(currRow);
				}
			}
			// The same cached list object is returned on every later call. A caller that adds to
			// or removes from it changes what all later callers receive until the next Load.
			FindAll_id_Cache.Add(find, rowList);
		}
		return rowList;
	}


	///////////////////////////////////////////////////////////
	// NORMAL KEY : speed
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_speed_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 1 by exact float ==. Since blank cells load as 0, Find_speed(0f) also returns
	/// a row whose speed cell was left empty.
	/// </summary>
	public static Row Find_speed(float find)
	{
		StaticLoad();
		Row row = null;
		// The cache key is the float itself, so a value that differs from the parsed one in its
		// last bit is a separate key, with its own scan that will most likely miss.
		if (!Find_speed_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.speed == find) {
					row = currRow;
					break;
				}
			}
			Find_speed_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_speed_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Returns every row whose speed is exactly find, in file order. For speeds 1, 2, 1 in three
	/// rows, FindAll_speed(1f) holds the first and third.
	/// </summary>
	public static List<Row> FindAll_speed(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_speed_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.speed == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_speed_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : speedCloseout
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_speedCloseout_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 2. The Row returned is the same object stored in the table, so edits made
	/// through it are visible through GetAt and GetRowList.
	/// </summary>
	public static Row Find_speedCloseout(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_speedCloseout_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.speedCloseout == find) {
					row = currRow;
					break;
				}
			}
			Find_speedCloseout_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_speedCloseout_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// A value no row has yields an empty list, and that empty list is cached, so repeated misses
	/// cost no further scans until Load.
	/// </summary>
	public static List<Row> FindAll_speedCloseout(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_speedCloseout_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.speedCloseout == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_speedCloseout_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : jump
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_jump_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 3. The cache does not track later edits to a Row's fields: once a value is
	/// cached, changing jump on a row does not change what this returns.
	/// </summary>
	public static Row Find_jump(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_jump_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.jump == find) {
					row = currRow;
					break;
				}
			}
			Find_jump_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_jump_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Results for column 3 are fixed when first computed. A row whose jump is edited afterwards
	/// stays in, or stays out of, the cached list.
	/// </summary>
	public static List<Row> FindAll_jump(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_jump_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.jump == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_jump_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : power
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_power_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 4. With power values 5, 7, 5 in file order, Find_power(5f) returns the first
	/// row and never the third.
	/// </summary>
	public static Row Find_power(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_power_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.power == find) {
					row = currRow;
					break;
				}
			}
			Find_power_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_power_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// For the same power values 5, 7, 5, this returns the first and third rows in that order. Its
	/// first element is always the row Find_power would give.
	/// </summary>
	public static List<Row> FindAll_power(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_power_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.power == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_power_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : nearDunkRange
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_nearDunkRange_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 5. Find_nearDunkRange(0.1f) matches a cell written 0.1, because the literal
	/// and the invariant-culture parse round to the same float.
	/// </summary>
	public static Row Find_nearDunkRange(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_nearDunkRange_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.nearDunkRange == find) {
					row = currRow;
					break;
				}
			}
			Find_nearDunkRange_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_nearDunkRange_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Each distinct value queried adds one cache entry that stays until the next Load. Calling
	/// this with many different computed distances grows the cache without bound.
	/// </summary>
	public static List<Row> FindAll_nearDunkRange(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_nearDunkRange_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.nearDunkRange == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_nearDunkRange_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : middleDunkRange
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_middleDunkRange_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 6. A cell written NaN parses to float.NaN, which == never matches. The
	/// dictionary's float equality treats NaN as equal to itself, so the null result is cached.
	/// </summary>
	public static Row Find_middleDunkRange(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_middleDunkRange_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.middleDunkRange == find) {
					row = currRow;
					break;
				}
			}
			Find_middleDunkRange_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_middleDunkRange_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Querying NaN here returns an empty list even when rows hold NaN, and that empty list is
	/// cached for the rest of the load.
	/// </summary>
	public static List<Row> FindAll_middleDunkRange(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_middleDunkRange_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.middleDunkRange == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_middleDunkRange_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : farDunkRange
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_farDunkRange_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 7. The Find_ and FindAll_ caches are separate, so a prior call to
	/// FindAll_farDunkRange does not spare this method its own first scan.
	/// </summary>
	public static Row Find_farDunkRange(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_farDunkRange_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.farDunkRange == find) {
					row = currRow;
					break;
				}
			}
			Find_farDunkRange_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_farDunkRange_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 7. The first call for a value costs one pass over every row, and later calls for that
	/// value are a single dictionary lookup.
	/// </summary>
	public static List<Row> FindAll_farDunkRange(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_farDunkRange_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.farDunkRange == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_farDunkRange_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : reboundHandRange
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_reboundHandRange_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 8. Passing a value read from a loaded row, NaN aside, always finds a row, at
	/// worst that same row, because the stored float compares equal to itself.
	/// </summary>
	public static Row Find_reboundHandRange(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_reboundHandRange_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.reboundHandRange == find) {
					row = currRow;
					break;
				}
			}
			Find_reboundHandRange_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_reboundHandRange_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 8. A list fetched before a later Load keeps the old Row objects, which no longer
	/// appear in the table.
	/// </summary>
	public static List<Row> FindAll_reboundHandRange(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_reboundHandRange_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.reboundHandRange == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_reboundHandRange_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : twoPointShoot
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_twoPointShoot_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 9. A Row obtained before a later Load becomes detached, since Load builds new
	/// Row objects rather than updating the old ones.
	/// </summary>
	public static Row Find_twoPointShoot(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_twoPointShoot_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.twoPointShoot == find) {
					row = currRow;
					break;
				}
			}
			Find_twoPointShoot_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_twoPointShoot_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 9. Rows that callers add through GetRowList after a value is cached are not reflected
	/// in that value's cached list.
	/// </summary>
	public static List<Row> FindAll_twoPointShoot(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_twoPointShoot_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.twoPointShoot == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_twoPointShoot_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : threePointShoot
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_threePointShoot_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 10. A row with a blank threePointShoot cell is returned by
	/// Find_threePointShoot(0f) if it comes first in file order.
	/// </summary>
	public static Row Find_threePointShoot(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_threePointShoot_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.threePointShoot == find) {
					row = currRow;
					break;
				}
			}
			Find_threePointShoot_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_threePointShoot_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 10. The local list shadows the table field exactly as in FindAll_id, so the StatTable
	/// qualifier on the scan must stay.
	/// </summary>
	public static List<Row> FindAll_threePointShoot(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_threePointShoot_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.threePointShoot == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_threePointShoot_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : steal
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_steal_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 11. After a miss, adding a row with this value through GetRowList is not
	/// seen, because the cached null is returned without a scan.
	/// </summary>
	public static Row Find_steal(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_steal_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.steal == find) {
					row = currRow;
					break;
				}
			}
			Find_steal_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_steal_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 11. On a miss this returns a new empty list, never null, so callers can iterate the
	/// result without checking.
	/// </summary>
	public static List<Row> FindAll_steal(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_steal_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.steal == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_steal_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : block
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_block_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 12. Duplicate block values are common in stat tables, and only the earliest
	/// such row in file order is reachable here.
	/// </summary>
	public static Row Find_block(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_block_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.block == find) {
					row = currRow;
					break;
				}
			}
			Find_block_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_block_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 12. Every row sharing the block value appears here, which makes this the way to reach
	/// rows that Find_block shadows.
	/// </summary>
	public static List<Row> FindAll_block(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_block_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.block == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_block_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : layup
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_layup_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 13. Because the comparison is exact, a layup value produced by arithmetic at
	/// run time may miss a row that the CSV shows with the same printed number.
	/// </summary>
	public static Row Find_layup(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_layup_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.layup == find) {
					row = currRow;
					break;
				}
			}
			Find_layup_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_layup_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 13. The order of the returned rows is file order, since the scan walks the table from
	/// index 0 upward.
	/// </summary>
	public static List<Row> FindAll_layup(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_layup_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.layup == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_layup_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : nearDunk
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_nearDunk_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 14. The cached answer, row or null, holds until Load runs again, even if the
	/// table list was changed in between.
	/// </summary>
	public static Row Find_nearDunk(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_nearDunk_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.nearDunk == find) {
					row = currRow;
					break;
				}
			}
			Find_nearDunk_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_nearDunk_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 14. Mutating the returned list changes the cached entry itself, because the method
	/// hands out its cache object directly.
	/// </summary>
	public static List<Row> FindAll_nearDunk(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_nearDunk_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.nearDunk == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_nearDunk_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : middleDunk
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_middleDunk_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 15. It stops at the first match, so on a hit a scan costs only as many
	/// comparisons as the position of that row.
	/// </summary>
	public static Row Find_middleDunk(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_middleDunk_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.middleDunk == find) {
					row = currRow;
					break;
				}
			}
			Find_middleDunk_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_middleDunk_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 15. The scan always walks the whole table, since every matching row must be
	/// collected.
	/// </summary>
	public static List<Row> FindAll_middleDunk(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_middleDunk_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.middleDunk == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_middleDunk_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : farDunk
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_farDunk_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 16. The Row returned is shared with every other lookup that found it, so all
	/// callers see the same object.
	/// </summary>
	public static Row Find_farDunk(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_farDunk_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.farDunk == find) {
					row = currRow;
					break;
				}
			}
			Find_farDunk_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_farDunk_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 16. The cache entry is created even when the list is empty, so a miss is scanned for
	/// only once per load.
	/// </summary>
	public static List<Row> FindAll_farDunk(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_farDunk_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.farDunk == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_farDunk_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : markedShootPanelty
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_markedShootPanelty_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 17. A blank cell and a cell written 0 are both found by
	/// Find_markedShootPanelty(0f).
	/// </summary>
	public static Row Find_markedShootPanelty(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_markedShootPanelty_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.markedShootPanelty == find) {
					row = currRow;
					break;
				}
			}
			Find_markedShootPanelty_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_markedShootPanelty_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 17. When several rows share a value, this list holds them all, in the order their
	/// records appear in the file.
	/// </summary>
	public static List<Row> FindAll_markedShootPanelty(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_markedShootPanelty_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.markedShootPanelty == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_markedShootPanelty_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : floaterPanelty
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_floaterPanelty_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 18. A null result is cached like a row, so it persists until the next Load
	/// even if rows are later added.
	/// </summary>
	public static Row Find_floaterPanelty(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_floaterPanelty_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.floaterPanelty == find) {
					row = currRow;
					break;
				}
			}
			Find_floaterPanelty_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_floaterPanelty_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 18. A list returned here stays valid after a reload but still describes the data as
	/// it was before that Load.
	/// </summary>
	public static List<Row> FindAll_floaterPanelty(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_floaterPanelty_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.floaterPanelty == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_floaterPanelty_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : hookshotPanelty
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_hookshotPanelty_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 19. Because Load clears this cache, results never outlive the data they were
	/// computed from.
	/// </summary>
	public static Row Find_hookshotPanelty(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_hookshotPanelty_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.hookshotPanelty == find) {
					row = currRow;
					break;
				}
			}
			Find_hookshotPanelty_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_hookshotPanelty_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 19. Because the key is a float, querying 1f and 1.0000001f creates two cache entries
	/// and two scans.
	/// </summary>
	public static List<Row> FindAll_hookshotPanelty(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_hookshotPanelty_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.hookshotPanelty == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_hookshotPanelty_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : fadeawayPanelty
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_fadeawayPanelty_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 20. The first row in file order wins, so reordering records in the CSV can
	/// change which row this returns.
	/// </summary>
	public static Row Find_fadeawayPanelty(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_fadeawayPanelty_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.fadeawayPanelty == find) {
					row = currRow;
					break;
				}
			}
			Find_fadeawayPanelty_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_fadeawayPanelty_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 20. Reordering CSV records reorders this list but does not change which rows it
	/// contains.
	/// </summary>
	public static List<Row> FindAll_fadeawayPanelty(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_fadeawayPanelty_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.fadeawayPanelty == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_fadeawayPanelty_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : doubleclutchPanelty
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_doubleclutchPanelty_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 21. Calling this before anything else triggers the initial load through
	/// StaticLoad, so the first call also pays for parsing the whole table.
	/// </summary>
	public static Row Find_doubleclutchPanelty(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_doubleclutchPanelty_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.doubleclutchPanelty == find) {
					row = currRow;
					break;
				}
			}
			Find_doubleclutchPanelty_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_doubleclutchPanelty_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 21. If the lazy load throws, this method throws too, and no cache entry is made.
	/// </summary>
	public static List<Row> FindAll_doubleclutchPanelty(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_doubleclutchPanelty_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.doubleclutchPanelty == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_doubleclutchPanelty_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : jumphookshotPanelty
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_jumphookshotPanelty_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 22. A failed Convert.ToSingle in any record prevents the table from loading,
	/// so this lookup throws rather than returning null.
	/// </summary>
	public static Row Find_jumphookshotPanelty(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_jumphookshotPanelty_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.jumphookshotPanelty == find) {
					row = currRow;
					break;
				}
			}
			Find_jumphookshotPanelty_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_jumphookshotPanelty_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 22. The cached list shares its Row objects with the table, so an edit to a row is
	/// visible through every list that holds it.
	/// </summary>
	public static List<Row> FindAll_jumphookshotPanelty(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_jumphookshotPanelty_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.jumphookshotPanelty == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_jumphookshotPanelty_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : screenFalldown
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_screenFalldown_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 23. Only values that parsed from this column can match; a row whose record
	/// was skipped with '#' is never found.
	/// </summary>
	public static Row Find_screenFalldown(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_screenFalldown_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.screenFalldown == find) {
					row = currRow;
					break;
				}
			}
			Find_screenFalldown_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_screenFalldown_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 23. Records dropped with '#' never appear here, even when their screenFalldown cell
	/// matches find.
	/// </summary>
	public static List<Row> FindAll_screenFalldown(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_screenFalldown_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.screenFalldown == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_screenFalldown_Cache.Add(find, rowList);
		}
		return rowList;
	}

	///////////////////////////////////////////////////////////
	// NORMAL KEY : stunDefstance
	///////////////////////////////////////////////////////////
	private static Dictionary<float, Row> Find_stunDefstance_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Matches column 24, the last cell each record must have. A record with fewer cells stops the
	/// load before any lookup can run.
	/// </summary>
	public static Row Find_stunDefstance(float find)
	{
		StaticLoad();
		Row row = null;
		if (!Find_stunDefstance_Cache.TryGetValue(find, out row))
		{
			for(int i=0; i<rowList.Count; i++) {
				Row currRow = rowList[i];
				if (currRow.stunDefstance == find) {
					row = currRow;
					break;
				}
			}
			Find_stunDefstance_Cache.Add(find, row);
		}
		return row;
	}

	private static Dictionary<float, List<Row>> FindAll_stunDefstance_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Column 24. Like every FindAll_ method, it returns an empty list rather than null on a miss,
	/// and it returns the same list object on every later call until Load.
	/// </summary>
	public static List<Row> FindAll_stunDefstance(float find)
	{
		StaticLoad();
		List<Row> rowList = null;
		if (!FindAll_stunDefstance_Cache.TryGetValue(find, out rowList))
		{
			rowList = new List<Row>();
			for(int i=0; i<StatTable.rowList.Count; i++) {
				Row currRow = StatTable.rowList[i];
				if (currRow.stunDefstance == find) {
					rowList.Add(currRow);
				}
			}
			FindAll_stunDefstance_Cache.Add(find, rowList);
		}
		return rowList;
	}
}
