/// <summary>
/// Loads the model effect CSV into a list of two-field rows on first use and offers cached lookups
/// by either column. StaticLoad reads the asset at PATH only while isLoaded is false. Load clears
/// the list and all four caches before parsing. Each finder remembers its answer for each search
/// value until the next Load.
/// </summary>
public static class ModelEffectTable
{
	public const string PATH = "assets/fbgame/res/tables/modeleffect.csv";
	
	public class Row
	{
		/// <summary>
		/// Column 0; a blank cell loads as 0, so Find_modexIndex(0) can match such a row.
		/// </summary>
		public int modexIndex;
		public string effectName;
	}
	
	private static System.Collections.Generic.List<Row> rowList = new System.Collections.Generic.List<Row>();
	private static bool isLoaded = false;
	
	public static bool IsLoaded()
	{
		return isLoaded;
	}
	
	public static System.Collections.Generic.List<Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}
	
	public static void Load(string csv)
	{
		rowList.Clear();
		Find_modexIndex_Cache.Clear();
		FindAll_modexIndex_Cache.Clear();
		Find_effectName_Cache.Clear();
		FindAll_effectName_Cache.Clear();
		
		string[][] parser = C2TPro.CsvParser.Parse(csv);
		
		// Skips the header line at index 0. Every data line needs at least two cells, or the
		// indexing below throws.
		for (int i = 1; i < parser.Length; ++i)
		{
			if (parser[i][0].StartsWith("#")) continue; //Sheetの行の有効無効
			
			Row row = new Row();
			
			// Non-numeric or out-of-range text makes Convert.ToInt32 throw, leaving isLoaded false
			// so the next accessor call reads the asset again.
			row.modexIndex = string.IsNullOrEmpty(parser[i][0]) ? 0 : System.Convert.ToInt32(parser[i][0]);
			row.effectName = parser[i][1];
			
			rowList.Add(row);
		}
		
		isLoaded = true;
	}
	
	public static void StaticLoad()
	{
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
	/// Returns null for i at or past the row count; a negative i makes the List indexer throw.
	/// </summary>
	public static Row GetAt(int i)
	{
		StaticLoad();
		if (rowList.Count <= i) return null;
		
		return rowList[i];
	}
	
	/// <summary>
	/// Also caches null for values with no row, so Find_modexIndex(4) on a table without index 4
	/// scans once and then answers from the dictionary.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, Row> Find_modexIndex_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	
	public static Row Find_modexIndex(int find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_modexIndex_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.modexIndex == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_modexIndex_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_modexIndex_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	
	/// <summary>
	/// Returns the cached list itself. With modexIndex values 1, 1, 2, the result for 1 holds the
	/// first two rows in file order.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_modexIndex(int find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_modexIndex_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.modexIndex == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_modexIndex_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
	private static System.Collections.Generic.Dictionary<string, Row> Find_effectName_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	
	/// <summary>
	/// Exact ordinal string match on effectName; a null argument throws from the dictionary lookup.
	/// </summary>
	public static Row Find_effectName(string find)
	{
		StaticLoad();
		
		Row row = null;
		
		if (Find_effectName_Cache.TryGetValue(find, out row) == false)
		{
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.effectName == find)
				{
					row = tempRow;
					break;
				}
			}
			
			Find_effectName_Cache.Add(find, row);
		}
		
		return row;
	}
	
	private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_effectName_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	
	public static System.Collections.Generic.List<Row> FindAll_effectName(string find)
	{
		StaticLoad();
		
		System.Collections.Generic.List<Row> rows = null;
		
		if (FindAll_effectName_Cache.TryGetValue(find, out rows) == false)
		{
			rows = new System.Collections.Generic.List<Row>();
			
			for (int i = 0; i < rowList.Count; ++i)
			{
				Row tempRow = rowList[i];
				if (tempRow.effectName == find)
				{
					rows.Add(tempRow);
				}
			}
			
			FindAll_effectName_Cache.Add(find, rows);
		}
		
		return rows;
	}
	
}
