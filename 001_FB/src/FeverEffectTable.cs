/// <summary>
/// Loads a thirteen-column CSV asset into a static list of rows and offers cached lookups on every
/// column. Any public accessor first calls StaticLoad, which parses the text at PATH through
/// AssetBundleLoader and Load the first time only; after that, all methods share rowList and the
/// per-column caches. For each column, the Find method returns the earliest row in file order whose
/// value equals the key, and the FindAll method returns all such rows. Each memoizes its answer per
/// key. Load empties the list and every cache before parsing, so it can be called with other CSV
/// text to replace the table, and StaticLoad then leaves that in place.
/// </summary>
public static class FeverEffectTable {
	public const string PATH = "assets/fbgame/res/tables/fevereffect.csv";
	public static bool IsLoaded () { return isLoaded; }
	/// <summary>
	/// Holds thirteen fields filled from CSV columns 0 to 12 in declaration order. The three int
	/// fields fall back to 0 and the four bool fields to false when their cell is blank, while the
	/// six string fields keep the cell text as parsed.
	/// </summary>
	public class Row {
		public int charBehavID;
		public string characterBehaviour;
		public int ballBehavID;
		public string ballBehaviour;
		public string eventTrigger;
		public int characterID;
		public string ballFxFileName;
		public string goalInFxFileName;
		public bool shouldFadeOut;
		public bool followBall;
		public bool showPercent;
		public bool enableEmit;
		public string changeMaterial;
	}
	/// <summary>
	/// Data rows in the order they appear in the CSV, with the header and #-lines left out. GetAt
	/// indexes into this list, and every Find method picks its first match from this order.
	/// </summary>
	static System.Collections.Generic.List<Row> rowList = new System.Collections.Generic.List<Row>();
	/// <summary>
	/// Becomes true only once Load has finished the whole grid. If a cell fails to convert, it
	/// stays false and the next accessor calls Load again, which clears the rows added before the
	/// failure.
	/// </summary>
	static bool isLoaded = false;
	/// <summary>
	/// Hands out the internal list, not a copy. Edits made through it are seen by NumRows, GetAt
	/// and lookups of keys not yet cached, but not by answers already cached.
	/// </summary>
	public static System.Collections.Generic.List<Row> GetRowList () {
		StaticLoad();
		return rowList;
	}
	public static void Load (string csv) {
		// Clearing all twenty-six cache dictionaries here keeps cached lookups from pointing at
		// rows of a previous load. Lists already returned to callers still hold the old Row
		// objects.
		rowList.Clear();
		Find_charBehavID_Cache.Clear(); FindAll_charBehavID_Cache.Clear();
		Find_characterBehaviour_Cache.Clear(); FindAll_characterBehaviour_Cache.Clear();
		Find_ballBehavID_Cache.Clear(); FindAll_ballBehavID_Cache.Clear();
		Find_ballBehaviour_Cache.Clear(); FindAll_ballBehaviour_Cache.Clear();
		Find_eventTrigger_Cache.Clear(); FindAll_eventTrigger_Cache.Clear();
		Find_characterID_Cache.Clear(); FindAll_characterID_Cache.Clear();
		Find_ballFxFileName_Cache.Clear(); FindAll_ballFxFileName_Cache.Clear();
		Find_goalInFxFileName_Cache.Clear(); FindAll_goalInFxFileName_Cache.Clear();
		Find_shouldFadeOut_Cache.Clear(); FindAll_shouldFadeOut_Cache.Clear();
		Find_followBall_Cache.Clear(); FindAll_followBall_Cache.Clear();
		Find_showPercent_Cache.Clear(); FindAll_showPercent_Cache.Clear();
		Find_enableEmit_Cache.Clear(); FindAll_enableEmit_Cache.Clear();
		Find_changeMaterial_Cache.Clear(); FindAll_changeMaterial_Cache.Clear();
		string[][] grid = C2TPro.CsvParser.Parse(csv);
		// Row 0 of the grid is the header and is skipped without being read, so fields are bound
		// purely by column position. Each data line needs at least thirteen cells for the indices
		// below.
		for (int i = 1 ; i < grid.Length ; i++) {
			// Comment lines are recognised by a # at the start of the first cell. This is checked
			// before charBehavID is converted, so such a line never reaches Convert.ToInt32.
			if (grid[i][0].StartsWith("#")) { continue; }
			Row row = new Row();
			// Blank numeric cells load as 0: an empty cell gives charBehavID 0, while 12 gives 12.
			// Text such as abc throws FormatException and stops the rest of the load.
			row.charBehavID = string.IsNullOrEmpty(grid[i][0]) ? default(int) : System.Convert.ToInt32(grid[i][0]);
			row.characterBehaviour = grid[i][1];
			row.ballBehavID = string.IsNullOrEmpty(grid[i][2]) ? default(int) : System.Convert.ToInt32(grid[i][2]);
			row.ballBehaviour = grid[i][3];
			row.eventTrigger = grid[i][4];
			row.characterID = string.IsNullOrEmpty(grid[i][5]) ? default(int) : System.Convert.ToInt32(grid[i][5]);
			row.ballFxFileName = grid[i][6];
			row.goalInFxFileName = grid[i][7];
			// Boolean cells accept True or False in any letter case, and a blank cell gives false.
			// Values such as 1 or yes throw FormatException from Convert.ToBoolean.
			row.shouldFadeOut = string.IsNullOrEmpty(grid[i][8]) ? default(bool) : System.Convert.ToBoolean(grid[i][8]);
			row.followBall = string.IsNullOrEmpty(grid[i][9]) ? default(bool) : System.Convert.ToBoolean(grid[i][9]);
			row.showPercent = string.IsNullOrEmpty(grid[i][10]) ? default(bool) : System.Convert.ToBoolean(grid[i][10]);
			row.enableEmit = string.IsNullOrEmpty(grid[i][11]) ? default(bool) : System.Convert.ToBoolean(grid[i][11]);
			// Like the other string columns, changeMaterial is stored exactly as the parser
			// returned it. A difference in letter case between the cell and a lookup key therefore
			// makes that lookup miss.
			row.changeMaterial = grid[i][12];
			rowList.Add( row );
		}
		isLoaded = true;
	}
	public static void StaticLoad () {
		// Only the first call, or a call after a failed load, reads the asset; later calls return
		// at once.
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
		// Returns null for any i equal to or beyond NumRows: with 4 rows, GetAt(4) is null. A
		// negative i goes on to the list indexer, which throws ArgumentOutOfRangeException.
		if (rowList.Count <= i) { return null; }
		return rowList[i];
	}
	/// <summary>
	/// Each key's result is cached on first lookup and kept until the next Load. Misses are stored as null, so repeated
	/// misses skip the scan.
	/// </summary>
	static System.Collections.Generic.Dictionary<int, Row> Find_charBehavID_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_charBehavID_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Scans linearly until the first row whose charBehavID equals find. Because blank cells load
	/// as 0, a key of 0 may match a row that had no id written.
	/// </summary>
	public static Row Find_charBehavID (int find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_charBehavID_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.charBehavID != find) { continue; }
				returnValue = row;
				break;
			}
			Find_charBehavID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// Builds a fresh list of every row with this charBehavID and caches that list object. Repeated
	/// calls return the same instance, so changes a caller makes to it show up in later results for
	/// the key.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_charBehavID (int find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_charBehavID_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.charBehavID != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_charBehavID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_characterBehaviour_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_characterBehaviour_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// String keys are compared with the string != operator, which is ordinal and case-sensitive,
	/// so Run and run are different keys. Passing null makes the cache dictionary throw
	/// ArgumentNullException before any scan.
	/// </summary>
	public static Row Find_characterBehaviour (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_characterBehaviour_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.characterBehaviour != find) { continue; }
				returnValue = row;
				break;
			}
			Find_characterBehaviour_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// When no row carries this characterBehaviour, the result is an empty list, cached like any
	/// other; callers never get null from FindAll.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_characterBehaviour (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_characterBehaviour_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.characterBehaviour != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_characterBehaviour_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<int, Row> Find_ballBehavID_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_ballBehavID_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Works like Find_charBehavID but on column 2. If several rows share one ballBehavID, only the
	/// earliest is ever returned; FindAll_ballBehavID gives the others.
	/// </summary>
	public static Row Find_ballBehavID (int find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_ballBehavID_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.ballBehavID != find) { continue; }
				returnValue = row;
				break;
			}
			Find_ballBehavID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// For ballBehavID values 3, 3 and 8 in file order, FindAll_ballBehavID(3) gives the first two
	/// rows and FindAll_ballBehavID(9) gives an empty list.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_ballBehavID (int find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_ballBehavID_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.ballBehavID != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_ballBehavID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_ballBehaviour_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_ballBehaviour_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// The answer for a key is computed once per load. Rows added through GetRowList afterwards are
	/// not seen for that key until Load runs again.
	/// </summary>
	public static Row Find_ballBehaviour (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_ballBehaviour_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.ballBehaviour != find) { continue; }
				returnValue = row;
				break;
			}
			Find_ballBehaviour_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// Matches are appended in file order. When both were computed from the same rows, the first
	/// element of a non-empty result is the row Find_ballBehaviour returns for that key.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_ballBehaviour (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_ballBehaviour_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.ballBehaviour != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_ballBehaviour_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_eventTrigger_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_eventTrigger_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// eventTrigger is the plain text column at index 4. Lookups compare the whole cell text, never
	/// a part of it.
	/// </summary>
	public static Row Find_eventTrigger (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_eventTrigger_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.eventTrigger != find) { continue; }
				returnValue = row;
				break;
			}
			Find_eventTrigger_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// Each distinct key adds a dictionary entry that lives until the next Load, including keys
	/// that matched nothing.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_eventTrigger (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_eventTrigger_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.eventTrigger != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_eventTrigger_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<int, Row> Find_characterID_Cache = new System.Collections.Generic.Dictionary<int, Row>();
	static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>> FindAll_characterID_Cache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Reads column 5 under the same first-match rule, so the row returned for a characterID
	/// depends on line order in the CSV.
	/// </summary>
	public static Row Find_characterID (int find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_characterID_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.characterID != find) { continue; }
				returnValue = row;
				break;
			}
			Find_characterID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// FindAll_characterID(0) includes rows whose characterID cell was blank as well as rows with
	/// an explicit 0.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_characterID (int find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_characterID_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.characterID != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_characterID_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_ballFxFileName_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_ballFxFileName_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// ballFxFileName is matched on the exact text of column 6. An empty-string key matches only
	/// rows whose stored value is the empty string, not rows where it is null.
	/// </summary>
	public static Row Find_ballFxFileName (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_ballFxFileName_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.ballFxFileName != find) { continue; }
				returnValue = row;
				break;
			}
			Find_ballFxFileName_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// The first time a key is asked, the list is built in one pass over the full rowList; later
	/// calls for that key cost only a dictionary lookup.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_ballFxFileName (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_ballFxFileName_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.ballFxFileName != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_ballFxFileName_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_goalInFxFileName_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_goalInFxFileName_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Reads column 7. The scan breaks at the first hit, so its cost depends on how early the match
	/// sits, while a miss walks every row once before being cached.
	/// </summary>
	public static Row Find_goalInFxFileName (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_goalInFxFileName_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.goalInFxFileName != find) { continue; }
				returnValue = row;
				break;
			}
			Find_goalInFxFileName_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// Rows sharing one goalInFxFileName value come back in file order, in a list shared by all
	/// callers that pass the same key.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_goalInFxFileName (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_goalInFxFileName_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.goalInFxFileName != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_goalInFxFileName_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<bool, Row> Find_shouldFadeOut_Cache = new System.Collections.Generic.Dictionary<bool, Row>();
	static System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>> FindAll_shouldFadeOut_Cache = new System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Boolean columns have only two possible keys, so this cache holds at most two entries. Once
	/// both have been asked, no further scans happen for shouldFadeOut.
	/// </summary>
	public static Row Find_shouldFadeOut (bool find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_shouldFadeOut_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.shouldFadeOut != find) { continue; }
				returnValue = row;
				break;
			}
			Find_shouldFadeOut_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// FindAll_shouldFadeOut(false) returns every row whose cell was blank or False, and
	/// FindAll_shouldFadeOut(true) returns the rest. Together they split rowList as it stood when
	/// each was cached.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_shouldFadeOut (bool find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_shouldFadeOut_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.shouldFadeOut != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_shouldFadeOut_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<bool, Row> Find_followBall_Cache = new System.Collections.Generic.Dictionary<bool, Row>();
	static System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>> FindAll_followBall_Cache = new System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Find_followBall(true) returns null, and caches that null, when no row has True in column 9.
	/// </summary>
	public static Row Find_followBall (bool find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_followBall_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.followBall != find) { continue; }
				returnValue = row;
				break;
			}
			Find_followBall_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// A blank followBall cell counts as false, so those rows appear in FindAll_followBall(false).
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_followBall (bool find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_followBall_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.followBall != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_followBall_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<bool, Row> Find_showPercent_Cache = new System.Collections.Generic.Dictionary<bool, Row>();
	static System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>> FindAll_showPercent_Cache = new System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// showPercent comes from column 10. As with the other flags, a blank cell counts as false.
	/// </summary>
	public static Row Find_showPercent (bool find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_showPercent_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.showPercent != find) { continue; }
				returnValue = row;
				break;
			}
			Find_showPercent_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// The two possible results, for true and for false, are each built on first request and then
	/// reused until Load clears them.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_showPercent (bool find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_showPercent_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.showPercent != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_showPercent_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<bool, Row> Find_enableEmit_Cache = new System.Collections.Generic.Dictionary<bool, Row>();
	static System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>> FindAll_enableEmit_Cache = new System.Collections.Generic.Dictionary<bool, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// Reads column 11, enableEmit. Find_enableEmit(false) can return a row whose cell was left
	/// blank.
	/// </summary>
	public static Row Find_enableEmit (bool find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_enableEmit_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.enableEmit != find) { continue; }
				returnValue = row;
				break;
			}
			Find_enableEmit_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// Sorting or filtering the returned list in place would change the cached answer that later
	/// callers receive for the same key.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_enableEmit (bool find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_enableEmit_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.enableEmit != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_enableEmit_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	static System.Collections.Generic.Dictionary<string, Row> Find_changeMaterial_Cache = new System.Collections.Generic.Dictionary<string, Row>();
	static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>> FindAll_changeMaterial_Cache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Row>>();
	/// <summary>
	/// changeMaterial, column 12, is the last column read, and rows are matched on its exact text.
	/// </summary>
	public static Row Find_changeMaterial (string find) {
		StaticLoad();
		Row returnValue = null;
		if (!Find_changeMaterial_Cache.TryGetValue(find, out returnValue)) {
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.changeMaterial != find) { continue; }
				returnValue = row;
				break;
			}
			Find_changeMaterial_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
	/// <summary>
	/// Rows sharing one changeMaterial value come back in file order. The result stays cached under
	/// find until Load clears it.
	/// </summary>
	public static System.Collections.Generic.List<Row> FindAll_changeMaterial (string find) {
		StaticLoad();
		System.Collections.Generic.List<Row> returnValue = null;
		if (!FindAll_changeMaterial_Cache.TryGetValue(find, out returnValue)) {
			returnValue = new System.Collections.Generic.List<Row>();
			for (int i = 0 ; i < rowList.Count ; i++) {
				Row row = rowList[i];
				if (row.changeMaterial != find) { continue; }
				returnValue.Add(row);
			}
			FindAll_changeMaterial_Cache.Add(find, returnValue);
		}
		return returnValue;
	}
}
