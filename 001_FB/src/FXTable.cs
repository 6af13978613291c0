/// <summary>
/// Reads a five-column effects CSV asset into a static list of rows and answers lookups on any one
/// of its columns. Every public accessor first calls StaticLoad, so the first access reads the
/// asset at PATH through AssetBundleLoader and parses it with Load. Later accesses reuse the static
/// rowList. For each column, a Find method returns the first matching row and a FindAll method
/// returns every match. Both memoize their answer per key in a dictionary that Load clears. Calling
/// Load directly with other CSV text replaces the rows and marks the table loaded, and StaticLoad
/// will not then overwrite it from the asset.
/// </summary>
public static class FXTable {
	public const string PATH = "assets/fbgame/res/tables/fx.csv";
	public static bool IsLoaded () { return isLoaded; }
	/// <summary>
	/// One data line of the CSV. Fields are filled by column position 0 to 4 in declaration order,
	/// not by header name.
	/// </summary>
	public class Row {
		public string fileName;
		public string fileFormat;
		public string usedBehaviour;
		public bool alwaysOn;
		public int fxID;
	}
	/// <summary>
	/// Rows in file order, with the header and comment lines left out. The Find methods rely on
	/// this order to decide which match comes first.
	/// </summary>
	static System.Collections.Generic.List<Row> rowList = new System.Collections.Generic.List<Row>();
	/// <summary>
	/// Set only after Load has parsed every row. If a cell fails to convert partway through, it
	/// stays false and the next accessor runs Load again, which first clears the partly filled
	/// list.
	/// </summary>
	static bool isLoaded = false;
	/// <summary>
	/// Returns the internal list itself, not a copy. Adding or removing rows through it changes
	/// what NumRows, GetAt and uncached lookups see, but answers already held in the Find caches
	/// stay as they were.
	/// </summary>
	public static System.Collections.Generic.List<Row> GetRowList () {
		StaticLoad();
		return rowList;
	}
	public static void Load (string csv) {
		// The caches are cleared together with the rows so that no lookup keeps returning Row
		// objects from an earlier load.
		rowList.Clear();
		Find_fileName_Cache.Clear(); FindAll_fileName_Cache.Clear();
		Find_fileFormat_Cache.Clear(); FindAll_fileFormat_Cache.Clear();
		Find_usedBehaviour_Cache.Clear(); FindAll_usedBehaviour_Cache.Clear();
		Find_alwaysOn_Cache.Clear(); FindAll_alwaysOn_Cache.Clear();
		Find_fxID_Cache.Clear(); FindAll_fxID_Cache.Clear();
		string[][] grid = C2TPro.CsvParser.Parse(csv);
		// Starts at 1 because grid[0] is the header line. Its names are never read, so reordering
		// columns in the CSV remaps the fields. Each data line needs at least five cells.
		for (int i = 1 ; i < grid.Length ; i++) {
			// A first cell beginning with # marks a comment line. An empty first cell does not, so
			// such a line still becomes a row with an empty fileName.
			if (grid[i][0].StartsWith("#")) { continue; }
			Row row = new Row();
			row.fileName = grid[i][0];
			row.fileFormat = grid[i][1];
			row.usedBehaviour = grid[i][2];
			// A blank cell becomes false. Otherwise Convert.ToBoolean accepts only True or False
			// in any letter case and throws FormatException for anything else, which stops the
			// load.
			row.alwaysOn = string.IsNullOrEmpty(grid[i][3]) ? default(bool) : System.Convert.ToBoolean(grid[i][3]);
			// A blank cell becomes 0. Non-numeric text throws FormatException and values beyond
			// the int range throw OverflowException, either of which stops the load.
			row.fxID = string.IsNullOrEmpty(grid[i][4]) ? default(int) : System.Convert.ToInt32(grid[i][4]);
			rowList.Add( row );
		}
		isLoaded = true;
	}
	public static void StaticLoad () {
		// Because of this guard, the asset is read at most once per successful load, which keeps
		// repeated accessor calls cheap.
		if (!isLoaded) {
			Load( AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(PATH).text );
		}
	}
	public static int NumRows () {
		StaticLoad();
		return rowList.Count;
	}
	public static Row GetAt (int i) {
		StaticLoad();
		// Indices at or past the end yield null: with 3 rows, GetAt(3) returns null. A negative
		// index is not caught here, and the list indexer throws ArgumentOutOfRangeException.
		if (rowList.Count <= i) { return null; }
		return rowList[i];
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_fileName_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_fileName_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Scans rowList in order and stops at the first row whose fileName equals find exactly; the
	/// comparison is ordinal and case-sensitive. The result is stored under find even when it is
	/// null, so a missing name is scanned only once. A null find makes the dictionary throw
	/// ArgumentNullException.
	/// </summary>
	public static Row Find_fileName (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_fileName_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.fileName != find) { continue; }
				returnValue = row;
				break;
			}
			Find_fileName_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// Collects every match into a new list and caches it. Later calls with the same key return
	/// that same list instance, so a caller that modifies it changes what every later caller
	/// receives. When nothing matches, the result is a cached empty list, never null.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_fileName (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_fileName_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.fileName != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_fileName_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_fileFormat_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_fileFormat_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	public static Row Find_fileFormat (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_fileFormat_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.fileFormat != find) { continue; }
				returnValue = row;
				break;
			}
			Find_fileFormat_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	public static System.Collections.Generic.List<Row> FindAll_fileFormat (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_fileFormat_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.fileFormat != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_fileFormat_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_usedBehaviour_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_usedBehaviour_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	public static Row Find_usedBehaviour (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_usedBehaviour_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.usedBehaviour != find) { continue; }
				returnValue = row;
				break;
			}
			Find_usedBehaviour_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	public static System.Collections.Generic.List<Row> FindAll_usedBehaviour (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_usedBehaviour_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.usedBehaviour != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_usedBehaviour_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<bool, Row> Find_alwaysOn_Cache = new System.Collections.Generic.Dictionary<bool, Row>();
	static System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>> FindAll_alwaysOn_Cache = new System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Only two keys exist, so once Find_alwaysOn(true) and Find_alwaysOn(false) have both run, no
	/// further scans happen until the next Load.
	/// </summary>
	public static Row Find_alwaysOn (bool find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_alwaysOn_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.alwaysOn != find) { continue; }
				returnValue = row;
				break;
			}
			Find_alwaysOn_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	public static System.Collections.Generic.List<Row> FindAll_alwaysOn (bool find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_alwaysOn_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.alwaysOn != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_alwaysOn_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<int, Row> Find_fxID_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_fxID_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Blank fxID cells load as 0, so Find_fxID(0) can return a row whose id was left empty rather
	/// than one written as 0. The first such row in file order wins.
	/// </summary>
	public static Row Find_fxID (int find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_fxID_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.fxID != find) { continue; }
				returnValue = row;
				break;
			}
			Find_fxID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// With fxID values 5, 0 and 5 in that order, FindAll_fxID(5) returns the first and third rows,
	/// and FindAll_fxID(7) returns an empty list.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_fxID (int find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_fxID_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.fxID != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_fxID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
}
