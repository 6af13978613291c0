/*
 * Holds the rows of a sound table read from CSV in a static list and answers lookups on each
 * column. Every public accessor first calls StaticLoad, which parses the bundled CSV asset on
 * first use. Load can also be called directly with CSV text; it replaces the rows and empties
 * every lookup cache. Each column has a Find method that returns the first matching row and a
 * FindAll method that returns all matches, and both remember their answer per searched value until
 * the next Load.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// sound
/// auto-generated from csv.
/// assets/fbgame/res/tables/sound.csv
/// </summary>
public static class SoundTable
{
	public const string PATH = "assets/fbgame/res/tables/sound.csv";

	/// <summary>
	/// Rows in CSV order, without the header and '#' rows. GetRowList hands out this same instance,
	/// so a caller that changes it changes what every lookup scans.
	/// </summary>
	static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Set only at the end of Load, so if parsing throws during a StaticLoad, the next access tries
	/// again.
	/// </summary>
	static bool isLoaded = false;

	/// <summary>
	/// Column positions in each CSV record: id is column 0 and comment is column 5. If the CSV
	/// columns are reordered, this enum must be reordered to match.
	/// </summary>
	enum Idx { @id, gameSound, clipName, bodyType, others, comment }

	public static bool IsLoaded() {
		return isLoaded;
	}

	public static List<Row> GetRowList() {
		StaticLoad();
		return rowList;
	}

	public class Row
	{
		// ID
		public int id;
		// ゲーム中音再生名
		public string gameSound;
		// 実際の音情報
		public string clipName;
		// 3D或いは2D
		public string bodyType;
		// その他もろもろ(ノンパラメトリックな音やエコー関係など)
		public float others;
		// 開発用コメント
		public string comment;
	} // class Row
	
	/// <summary>
	/// Can be called before any accessor to supply data without the asset bundle, because
	/// StaticLoad then sees isLoaded and skips its own load.
	/// </summary>
	public static void Load (string csv)
	{
		// The caches hold rows from the previous load, so they are emptied together with the list.
		// Skipping one would let its lookups return rows that are no longer in the table.
		rowList.Clear ();
		Find_id_Cache.Clear ();
		FindAll_id_Cache.Clear ();
		Find_gameSound_Cache.Clear ();
		FindAll_gameSound_Cache.Clear ();
		Find_clipName_Cache.Clear ();
		FindAll_clipName_Cache.Clear ();
		Find_bodyType_Cache.Clear ();
		FindAll_bodyType_Cache.Clear ();
		Find_others_Cache.Clear ();
		FindAll_others_Cache.Clear ();
		Find_comment_Cache.Clear ();
		FindAll_comment_Cache.Clear ();

		string[][] parser = C2TPro.CsvParser.Parse (csv);
		
		// Starts at 1 because record 0 is the header line.
		for (int idx=1; idx<parser.Length; idx++) {
			
			// Only the id cell is tested for a leading '#'.
			if (parser [idx] [(int)Idx.@id].StartsWith ("#")) {
				continue; // comment out
			}
			
			SoundTable.Row row = new SoundTable.Row ();
			// A blank id becomes 0. Non-numeric text makes Convert.ToInt32 throw FormatException,
			// which ends the load before isLoaded is set.
			row.id = string.IsNullOrEmpty(parser [idx] [(int)Idx.@id]) ? 0 : System.Convert.ToInt32 (parser [idx] [(int)Idx.@id]);
			row.gameSound = parser [idx] [(int)Idx.gameSound];
			row.clipName = parser [idx] [(int)Idx.clipName];
			row.bodyType = parser [idx] [(int)Idx.bodyType];
			// Parsed with the invariant culture's number format; a blank cell becomes 0f.
			row.others = string.IsNullOrEmpty(parser [idx] [(int)Idx.others]) ? 0f : System.Convert.ToSingle (parser [idx] [(int)Idx.others], System.Globalization.CultureInfo.InvariantCulture);
			row.comment = parser [idx] [(int)Idx.comment];
			rowList.Add(row);
		}
		isLoaded = true;
	}
	
	/// <summary>
	/// Loads the CSV asset at PATH at most once. After a successful Load, whether from here or from
	/// a direct call, later calls do nothing.
	/// </summary>
	public static void StaticLoad ()
	{
		if (!isLoaded) {
			TextAsset asset = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
			Load(asset.text);
		}
	}

	public static int NumRows ()
	{
		StaticLoad ();
		return rowList.Count;
	}
	
	/// <summary>
	/// Returns null when i is at or past the row count, for example i = 3 with 3 rows.
	/// </summary>
	public static Row GetAt (int i)
	{
		StaticLoad ();
		if (rowList.Count <= i) {
			return null;
		}
		return rowList [i];
	}
	
	/// <summary>
	/// Returns the first row in CSV order with this id, or null. The result, null included, is
	/// cached per id. With id 5 at positions 2 and 4, the first call scans to position 2, and later
	/// calls return that row without scanning.
	/// </summary>
	public static Row Find_id(int find) {
		StaticLoad();
		Row result = null;
		if(!Find_id_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.id == find) {
					result = row;
					break;
				}
			}
			Find_id_Cache.Add(find, result);
		}
		return result;
	}
	/// <summary>
	/// Collects every row with this id in CSV order; an id with no rows yields an empty list, not
	/// null. The same cached list instance is returned on every call.
	/// </summary>
	public static List<Row> FindAll_id(int find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_id_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.id == find) {
					result.Add(row);
				}
			}
			FindAll_id_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<int, Row> Find_id_Cache = new Dictionary<int, Row>();
	private static Dictionary<int, List<Row>> FindAll_id_Cache = new Dictionary<int, List<Row>>();
	
	/// <summary>
	/// Uses string equality, so case and spacing must match exactly. find must not be null, because
	/// the cache dictionary rejects null keys.
	/// </summary>
	public static Row Find_gameSound(string find) {
		StaticLoad();
		Row result = null;
		if(!Find_gameSound_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.gameSound == find) {
					result = row;
					break;
				}
			}
			Find_gameSound_Cache.Add(find, result);
		}
		return result;
	}
	public static List<Row> FindAll_gameSound(string find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_gameSound_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.gameSound == find) {
					result.Add(row);
				}
			}
			FindAll_gameSound_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<string, Row> Find_gameSound_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_gameSound_Cache = new Dictionary<string, List<Row>>();
	
	public static Row Find_clipName(string find) {
		StaticLoad();
		Row result = null;
		if(!Find_clipName_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.clipName == find) {
					result = row;
					break;
				}
			}
			Find_clipName_Cache.Add(find, result);
		}
		return result;
	}
	public static List<Row> FindAll_clipName(string find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_clipName_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.clipName == find) {
					result.Add(row);
				}
			}
			FindAll_clipName_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<string, Row> Find_clipName_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_clipName_Cache = new Dictionary<string, List<Row>>();
	
	public static Row Find_bodyType(string find) {
		StaticLoad();
		Row result = null;
		if(!Find_bodyType_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.bodyType == find) {
					result = row;
					break;
				}
			}
			Find_bodyType_Cache.Add(find, result);
		}
		return result;
	}
	public static List<Row> FindAll_bodyType(string find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_bodyType_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.bodyType == find) {
					result.Add(row);
				}
			}
			FindAll_bodyType_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<string, Row> Find_bodyType_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_bodyType_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Matches by exact float equality. Blank others cells load as 0f, so Find_others(0f) also
	/// finds rows whose cell was empty.
	/// </summary>
	public static Row Find_others(float find) {
		StaticLoad();
		Row result = null;
		if(!Find_others_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.others == find) {
					result = row;
					break;
				}
			}
			Find_others_Cache.Add(find, result);
		}
		return result;
	}
	public static List<Row> FindAll_others(float find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_others_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.others == find) {
					result.Add(row);
				}
			}
			FindAll_others_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<float, Row> Find_others_Cache = new Dictionary<float, Row>();
	private static Dictionary<float, List<Row>> FindAll_others_Cache = new Dictionary<float, List<Row>>();
	
	public static Row Find_comment(string find) {
		StaticLoad();
		Row result = null;
		if(!Find_comment_Cache.TryGetValue(find, out result)) {
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.comment == find) {
					result = row;
					break;
				}
			}
			Find_comment_Cache.Add(find, result);
		}
		return result;
	}
	/// <summary>
	/// The returned list is the cached one shared across calls, so rows a caller adds to it show up
	/// in later results for the same value.
	/// </summary>
	public static List<Row> FindAll_comment(string find) {
		StaticLoad();
		List<Row> result = null;
		if(!FindAll_comment_Cache.TryGetValue(find, out result)) {
			result = new List<Row>();
			for (int idx=0; idx<rowList.Count; idx++) {
				Row row = rowList[idx];
				if (row.comment == find) {
					result.Add(row);
				}
			}
			FindAll_comment_Cache.Add(find, result);
		}
		return result;
	}
	private static Dictionary<string, Row> Find_comment_Cache = new Dictionary<string, Row>();
	private static Dictionary<string, List<Row>> FindAll_comment_Cache = new Dictionary<string, List<Row>>();
	

} // class SoundTable
