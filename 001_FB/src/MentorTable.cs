/// <summary>
/// Holds the mentor CSV table in memory as a list of Row objects and answers lookups on any column.
/// The first call to almost any accessor runs StaticLoad, which reads the text asset at PATH and
/// passes it to Load. Load can also be called directly with other CSV text to replace the data.
/// Load empties the row list and every lookup cache before parsing, so cached answers from an
/// earlier load are not served again. Each column has a pair of finders: one returns the first
/// matching row and the other returns every matching row. Both remember their answer for each
/// search value until the next Load.
/// </summary>
public static class MentorTable
{
	/// <summary>
	/// Asset path that StaticLoad passes to AssetBundleLoader.LoadAsset; Load itself never uses it.
	/// </summary>
	public const string PATH = "assets/fbgame/res/tables/mentor.csv";
	
	/// <summary>
	/// One parsed data line; fields follow the CSV column order, from index 0 (rune_id) to index 14
	/// (img_path).
	/// </summary>
	public class Row
	{
		/// <summary>
		/// Like every int field here, set to 0 when its cell is empty, so a stored 0 cannot be told
		/// apart from a blank cell.
		/// </summary>
		public int rune_id;
		/// <summary>
		/// String fields take the parsed cell text as is, with no trimming or conversion.
		/// </summary>
		public string name_string;
		public string desc_string;
		public int type;
		public int level;
		public int open_slot;
		public int category;
		public int condition_1;
		public int c_value_1;
		public int condition_2;
		public int c_value_2;
		public int condition_3;
		public int c_value_3;
		public int effect_group_id;
		public string img_path;
	}
	
	/// <summary>
	/// Shared by every accessor. GetRowList returns this same instance, so a caller's changes to it
	/// are seen by later scans but not by answers already in the caches.
	/// </summary>
	private static System.Collections.Generic.List<Row> rowList = new System.Collections.Generic.List<Row>();
	/// <summary>
	/// Stays false until Load has finished its loop. If a conversion throws partway through, it
	/// remains false and the next accessor call loads the asset again from the start.
	/// </summary>
	private static bool isLoaded = false;
	
	/// <summary>
	/// Only reports state; unlike the other accessors it does not trigger a load.
	/// </summary>
	public static bool IsLoaded()
	{
		return isLoaded;
	}
	
	public static System.Collections.Generic.List<Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}
	
	/// <summary>
	/// Replaces the table contents with the rows of the given text. The caches are cleared first so
	/// that a Find call after a reload scans the new rows instead of returning a row from the old
	/// list.
	/// </summary>
	public static void Load(string csv)
	{
		rowList.Clear();
		Find_rune_id_Cache.Clear();
		FindAll_rune_id_Cache.Clear();
		Find_name_string_Cache.Clear();
		FindAll_name_string_Cache.Clear();
		Find_desc_string_Cache.Clear();
		FindAll_desc_string_Cache.Clear();
		Find_type_Cache.Clear();
		FindAll_type_Cache.Clear();
		Find_level_Cache.Clear();
		FindAll_level_Cache.Clear();
		Find_open_slot_Cache.Clear();
		FindAll_open_slot_Cache.Clear();
		Find_category_Cache.Clear();
		FindAll_category_Cache.Clear();
		Find_condition_1_Cache.Clear();
		FindAll_condition_1_Cache.Clear();
		Find_c_value_1_Cache.Clear();
		FindAll_c_value_1_Cache.Clear();
		Find_condition_2_Cache.Clear();
		FindAll_condition_2_Cache.Clear();
		Find_c_value_2_Cache.Clear();
		FindAll_c_value_2_Cache.Clear();
		Find_condition_3_Cache.Clear();
		FindAll_condition_3_Cache.Clear();
		Find_c_value_3_Cache.Clear();
		FindAll_c_value_3_Cache.Clear();
		Find_effect_group_id_Cache.Clear();
		FindAll_effect_group_id_Cache.Clear();
		Find_img_path_Cache.Clear();
		FindAll_img_path_Cache.Clear();
		
		// Parse yields one string array per CSV line. The indexing below expects every data line
		// to have at least 15 cells, and a shorter line throws IndexOutOfRangeException.
		string[][] parser = C2TPro.CsvParser.Parse(csv);
		
		// Starts at 1, so the header line at index 0 never becomes a Row. Input with only a header
		// leaves the table empty but still marks it loaded.
		for (int i = 1; i < parser.Length; ++i)
		{
			if (parser[i][0].StartsWith("#")) continue; //Sheetの行の有効無効
			
			Row row = new Row();
			
			// Blank cells become 0. Any other text goes through Convert.ToInt32, which throws
			// FormatException for non-numeric text and OverflowException outside the int range. In
			// either case the load stops with only the earlier rows added.
			row.rune_id = string.IsNullOrEmpty(parser[i][0]) ? 0 : System.Convert.ToInt32(parser[i][0]);
			row.name_string = parser[i][1];
			row.desc_string = parser[i][2];
			row.type = string.IsNullOrEmpty(parser[i][3]) ? 0 : System.Convert.ToInt32(parser[i][3]);
			row.level = string.IsNullOrEmpty(parser[i][4]) ? 0 : System.Convert.ToInt32(parser[i][4]);
			row.open_slot = string.IsNullOrEmpty(parser[i][5]) ? 0 : System.Convert.ToInt32(parser[i][5]);
			row.category = string.IsNullOrEmpty(parser[i][6]) ? 0 : System.Convert.ToInt32(parser[i][6]);
			row.condition_1 = string.IsNullOrEmpty(parser[i][7]) ? 0 : System.Convert.ToInt32(parser[i][7]);
			row.c_value_1 = string.IsNullOrEmpty(parser[i][8]) ? 0 : System.Convert.ToInt32(parser[i][8]);
			row.condition_2 = string.IsNullOrEmpty(parser[i][9]) ? 0 : System.Convert.ToInt32(parser[i][9]);
			row.c_value_2 = string.IsNullOrEmpty(parser[i][10]) ? 0 : System.Convert.ToInt32(parser[i][10]);
			row.condition_3 = string.IsNullOrEmpty(parser[i][11]) ? 0 : System.Convert.ToInt32(parser[i][11]);
			row.c_value_3 = string.IsNullOrEmpty(parser[i][12]) ? 0 : System.Convert.ToInt32(parser[i][12]);
			row.effect_group_id = string.IsNullOrEmpty(parser[i][13]) ? 0 : System.Convert.ToInt32(parser[i][13]);
			// Last column read; any cells past index 14 are ignored.
			row.img_path = parser[i][14];
			
			rowList.Add(row);
		}
		
		// Set only after every line has been read, so a load that throws leaves the flag false.
		isLoaded = true;
	}
	
	/// <summary>
	/// Called at the top of every public accessor except IsLoaded. The asset is read on first use
	/// and not read again once a load has completed.
	/// </summary>
	public static void StaticLoad()
	{
		// If Load was already called directly with other text, this branch is skipped and the
		// asset is never read.
		if (isLoaded == false)
		{
			Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(PATH).text);
		}
	}
	
	public static int NumRows()
	{
		StaticLoad();
		return rowList.Count;
	}
	
	/// <summary>
	/// Returns null when i is at or past the row count; for example, i = 3 with three rows gives
	/// null. A negative i is not caught here, and the List indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static Row GetAt(int i)
	{
		StaticLoad();
		if (rowList.Count <= i) return null;
		
		return rowList[i];
	}
	
	/// <summary>
	/// Maps each searched rune_id to its first matching row, or to null when no row matched, so a
	/// repeated miss also skips the scan.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, Row> Find_rune_id_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Scans in file order the first time a value is requested, then answers from the dictionary.
	/// With rows whose rune_id values are 5, 7, 5, Find_rune_id(5) returns the earlier 5 row and
	/// Find_rune_id(9) returns null.
	/// </summary>
	public static Row Find_rune_id(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_rune_id_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.rune_id == find)
				{
					row = tempRow;
					break;
				}
			}
			
			// Stores the result even when it is null, so the miss is remembered until the next
			// Load.
			Find_rune_id_Cache.Add(find, row);
		}
		
		return row;
	}
	
	/// <summary>
	/// Holds the list built for each searched value. Later calls return the same List instance, so
	/// a caller that adds or removes items changes what every later caller gets.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_rune_id_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	/// <summary>
	/// Collects every row with the given rune_id in file order. With rune_id values 5, 7, 5,
	/// FindAll_rune_id(5) yields both 5 rows and FindAll_rune_id(9) yields an empty list rather
	/// than null.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_rune_id(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_rune_id_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.rune_id == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_rune_id_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	/// <summary>
	/// Keyed by string, so passing null to Find_name_string makes TryGetValue throw
	/// ArgumentNullException.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, Row> Find_name_string_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	
	public static Row Find_name_string(string find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_name_string_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				// String == compares ordinally and is case-sensitive. Nothing is trimmed, so a
				// cell with a trailing space does not match a search without one.
				if (tempRow.name_string == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_name_string_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_name_string_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	
	/// <summary>
	/// Same pattern as FindAll_rune_id, applied to name_string; the cache key is the exact search
	/// string.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_name_string(string find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_name_string_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.name_string == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_name_string_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<string, Row> Find_desc_string_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	
	/// <summary>
	/// Matches the whole description text exactly, so a partial phrase finds nothing.
	/// </summary>
	public static Row Find_desc_string(string find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_desc_string_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.desc_string == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_desc_string_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_desc_string_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_desc_string(string find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_desc_string_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.desc_string == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_desc_string_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_type_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Because blank cells load as 0, Find_type(0) can return a row whose type cell was empty in
	/// the CSV.
	/// </summary>
	public static Row Find_type(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_type_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.type == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_type_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_type_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_type(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_type_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.type == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_type_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_level_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Returns only the earliest row for a given level; FindAll_level returns all rows that share
	/// it.
	/// </summary>
	public static Row Find_level(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_level_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.level == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_level_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_level_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_level(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_level_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.level == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_level_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_open_slot_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Same first-match rule; rows with a blank open_slot cell match a search for 0.
	/// </summary>
	public static Row Find_open_slot(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_open_slot_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.open_slot == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_open_slot_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_open_slot_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_open_slot(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_open_slot_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.open_slot == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_open_slot_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_category_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// First match only; the result depends on row order in the CSV, so reordering the sheet can
	/// change which row is returned.
	/// </summary>
	public static Row Find_category(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_category_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.category == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_category_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_category_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_category(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_category_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.category == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_category_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_condition_1_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Each of the three condition and value column pairs has its own finders and caches; a match
	/// on condition_1 says nothing about condition_2 or condition_3.
	/// </summary>
	public static Row Find_condition_1(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_condition_1_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.condition_1 == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_condition_1_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_condition_1_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_condition_1(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_condition_1_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.condition_1 == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_condition_1_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_c_value_1_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Searches only the first value column; a value stored in c_value_2 or c_value_3 is not found
	/// here.
	/// </summary>
	public static Row Find_c_value_1(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_c_value_1_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.c_value_1 == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_c_value_1_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_c_value_1_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_c_value_1(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_c_value_1_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.c_value_1 == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_c_value_1_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_condition_2_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Same first-match rule, applied to the second condition column.
	/// </summary>
	public static Row Find_condition_2(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_condition_2_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.condition_2 == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_condition_2_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_condition_2_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_condition_2(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_condition_2_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.condition_2 == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_condition_2_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_c_value_2_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	public static Row Find_c_value_2(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_c_value_2_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.c_value_2 == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_c_value_2_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_c_value_2_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_c_value_2(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_c_value_2_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.c_value_2 == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_c_value_2_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_condition_3_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Same first-match rule, applied to the third condition column.
	/// </summary>
	public static Row Find_condition_3(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_condition_3_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.condition_3 == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_condition_3_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_condition_3_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_condition_3(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_condition_3_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.condition_3 == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_condition_3_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_c_value_3_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	public static Row Find_c_value_3(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_c_value_3_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.c_value_3 == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_c_value_3_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_c_value_3_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_c_value_3(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_c_value_3_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.c_value_3 == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_c_value_3_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<int, Row> Find_effect_group_id_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	/// <summary>
	/// Returns only the first row of a group value; FindAll_effect_group_id returns every row that
	/// shares it.
	/// </summary>
	public static Row Find_effect_group_id(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_effect_group_id_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.effect_group_id == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_effect_group_id_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_effect_group_id_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	/// <summary>
	/// With effect_group_id values 3, 4, 3, the cached list for 3 holds the first and third rows in
	/// that order.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_effect_group_id(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_effect_group_id_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.effect_group_id == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_effect_group_id_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<string, Row> Find_img_path_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	
	/// <summary>
	/// Exact ordinal match on the path text, so paths that differ only in letter case or separators
	/// do not match; a null argument throws from the dictionary lookup.
	/// </summary>
	public static Row Find_img_path(string find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_img_path_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.img_path == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_img_path_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_img_path_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	
	/// <summary>
	/// Returns an empty list, not null, when no row has the given path; that empty list is cached
	/// like any other result.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_img_path(string find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_img_path_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.img_path == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_img_path_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
}
