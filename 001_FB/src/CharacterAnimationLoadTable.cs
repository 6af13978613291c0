/*
 * Reads a character animation table from a CSV text asset into a list of Row records and answers
 * lookups on any column. Every public query calls StaticLoad first, which loads the asset through
 * Load only while nothing is loaded yet. Load clears all derived state, so calling it directly
 * later replaces the data and empties every cache. Find_ methods return the first row whose column
 * equals the value and FindAll_ methods return every such row, each memoized per value. animRows
 * lazily groups the rows by skill_id, and isDefaultAnim reads the isDefault flag of the row with a
 * given animation name.
 */
using UnityEngine;
using C2TPro;
using System;
using System.Collections.Generic;

public static class CharacterAnimationLoadTable {
    /// <summary>
    /// Asset path that StaticLoad hands to AssetBundleLoader on the first query.
    /// </summary>
    public const string PATH = "assets/fbgame/res/tables/characteranimationload.csv";
	/// <summary>
	/// Rows in file order, minus the header and comment lines; GetRowList hands out this same list
	/// instance.
	/// </summary>
	static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Becomes true only after Load finishes every row; StaticLoad checks it to avoid loading
	/// twice.
	/// </summary>
	static bool isLoaded = false;
    public static bool IsLoaded() { return isLoaded; }

	/// <summary>
	/// Each column has a pair of memo dictionaries keyed by the searched value, one for Find_ and
	/// one for FindAll_; they are only valid for the current rowList, which is why Load clears them
	/// all.
	/// </summary>
	static Dictionary<string, Row> Find_animation_name_Cache = new Dictionary<string, Row>();
	static Dictionary<string, List<Row>> FindAll_animation_name_Cache = new Dictionary<string, List<Row>>();
	static Dictionary<int, Row> Find_skill_id_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_skill_id_Cache = new Dictionary<int, List<Row>>();
	static Dictionary<string, Row> Find_level_Cache = new Dictionary<string, Row>();
	static Dictionary<string, List<Row>> FindAll_level_Cache = new Dictionary<string, List<Row>>();
	static Dictionary<string, Row> Find_rimClipName_Cache = new Dictionary<string, Row>();
	static Dictionary<string, List<Row>> FindAll_rimClipName_Cache = new Dictionary<string, List<Row>>();
	static Dictionary<float, Row> Find_rimDelay_Cache = new Dictionary<float, Row>();
	static Dictionary<float, List<Row>> FindAll_rimDelay_Cache = new Dictionary<float, List<Row>>();
	static Dictionary<int, Row> Find_isDefault_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_isDefault_Cache = new Dictionary<int, List<Row>>();
	static Dictionary<int, Row> Find_behaviour_id_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_behaviour_id_Cache = new Dictionary<int, List<Row>>();
	static Dictionary<int, Row> Find_isTurnInstant_Cache = new Dictionary<int, Row>();
	static Dictionary<int, List<Row>> FindAll_isTurnInstant_Cache = new Dictionary<int, List<Row>>();
			

    /// <summary>
    /// Returns the live list, not a copy, so changes a caller makes are seen by every later lookup,
    /// though caches already filled keep their old answers.
    /// </summary>
    public static List<Row> GetRowList() { StaticLoad(); return rowList; }
	
	public static void Load(string csv){
		rowList.Clear ();
		Find_animation_name_Cache.Clear ();
		FindAll_animation_name_Cache.Clear ();
		Find_skill_id_Cache.Clear ();
		FindAll_skill_id_Cache.Clear ();
		Find_level_Cache.Clear ();
		FindAll_level_Cache.Clear ();
		Find_rimClipName_Cache.Clear ();
		FindAll_rimClipName_Cache.Clear ();
		Find_rimDelay_Cache.Clear ();
		FindAll_rimDelay_Cache.Clear ();
		Find_isDefault_Cache.Clear ();
		FindAll_isDefault_Cache.Clear ();
		Find_behaviour_id_Cache.Clear ();
		FindAll_behaviour_id_Cache.Clear ();
		Find_isTurnInstant_Cache.Clear ();
		FindAll_isTurnInstant_Cache.Clear ();
		// Dropping the grouping makes the next animRows access rebuild it from the new rows.
		_animRows = null;
		string[][] map = CsvParser.Parse(csv);
		// Starting at 1 skips the header line of the CSV.
		for(int i = 1; i < map.Length; ++i){
			// Rows whose first cell begins with "#" are treated as comments and produce no Row.
			if(map[i][0].StartsWith("#")){ continue; }
			Row row = new Row();
			row.animation_name = map[i][0];
			// A blank cell becomes 0, so a blank cell and an explicit 0 look the same to lookups;
			// a non-numeric cell makes Convert.ToInt32 throw, and isLoaded stays as it was.
			row.skill_id = string.IsNullOrEmpty(map[i][1]) ? 0 : Convert.ToInt32(map[i][1]);
			row.level = map[i][2];
			row.rimClipName = map[i][3];
			// Convert.ToSingle parses with the invariant culture, so the file uses "." as the
			// decimal separator on every device.
			row.rimDelay = string.IsNullOrEmpty(map[i][4]) ? 0 : Convert.ToSingle(map[i][4], System.Globalization.CultureInfo.InvariantCulture);
			row.isDefault = string.IsNullOrEmpty(map[i][5]) ? 0 : Convert.ToInt32(map[i][5]);
			row.behaviour_id = string.IsNullOrEmpty(map[i][6]) ? 0 : Convert.ToInt32(map[i][6]);
			row.isTurnInstant = string.IsNullOrEmpty(map[i][7]) ? 0 : Convert.ToInt32(map[i][7]);
			rowList.Add (row);
		}
		isLoaded = true;
	}

	/// <summary>
	/// Lazy entry point; after one successful load it does nothing, so reloading needs a direct
	/// call to Load.
	/// </summary>
	public static void StaticLoad(){
		if (isLoaded == false) {
            string csv = AssetBundleLoader.LoadAsset<TextAsset>(CharacterAnimationLoadTable.PATH).text;
			Load(csv);
		}
	}

	public static int NumRows(){ StaticLoad(); return rowList.Count; }

	/// <summary>
	/// Only an index at or past the end returns null; a negative index still reaches the list
	/// indexer and throws.
	/// </summary>
	public static Row GetAt(int i){ StaticLoad(); if(rowList.Count <= i){ return null; } return rowList [i]; }
	/// <summary>
	/// The first match in file order wins, and a miss is cached as null, so repeated misses skip
	/// the scan too. A null key throws, because Dictionary rejects null keys.
	/// </summary>
	public static Row Find_animation_name(string find){StaticLoad(); Row res = null; if (Find_animation_name_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.animation_name == find) { res =  row; break;}} Find_animation_name_Cache.Add(find, res);} return res;}
	/// <summary>
	/// A value with no match caches and returns an empty list rather than null; the cached list is
	/// shared, so a caller that edits it changes what later calls return.
	/// </summary>
	public static List<Row> FindAll_animation_name(string find){ StaticLoad(); List<Row> res = null; if (FindAll_animation_name_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.animation_name == find) { res.Add(row); }} FindAll_animation_name_Cache.Add(find, res);} return res;}
	public static Row Find_skill_id(int find){StaticLoad(); Row res = null; if (Find_skill_id_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.skill_id == find) { res =  row; break;}} Find_skill_id_Cache.Add(find, res);} return res;}
	public static List<Row> FindAll_skill_id(int find){ StaticLoad(); List<Row> res = null; if (FindAll_skill_id_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.skill_id == find) { res.Add(row); }} FindAll_skill_id_Cache.Add(find, res);} return res;}
	public static Row Find_level(string find){StaticLoad(); Row res = null; if (Find_level_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.level == find) { res =  row; break;}} Find_level_Cache.Add(find, res);} return res;}
	public static List<Row> FindAll_level(string find){ StaticLoad(); List<Row> res = null; if (FindAll_level_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.level == find) { res.Add(row); }} FindAll_level_Cache.Add(find, res);} return res;}
	public static Row Find_rimClipName(string find){StaticLoad(); Row res = null; if (Find_rimClipName_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.rimClipName == find) { res =  row; break;}} Find_rimClipName_Cache.Add(find, res);} return res;}
	public static List<Row> FindAll_rimClipName(string find){ StaticLoad(); List<Row> res = null; if (FindAll_rimClipName_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.rimClipName == find) { res.Add(row); }} FindAll_rimClipName_Cache.Add(find, res);} return res;}
	/// <summary>
	/// Matching uses exact float equality, so 0.1 finds a row whose cell held "0.1" but not one
	/// whose parsed value differs by rounding.
	/// </summary>
	public static Row Find_rimDelay(float find){StaticLoad(); Row res = null; if (Find_rimDelay_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.rimDelay == find) { res =  row; break;}} Find_rimDelay_Cache.Add(find, res);} return res;}
	public static List<Row> FindAll_rimDelay(float find){ StaticLoad(); List<Row> res = null; if (FindAll_rimDelay_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.rimDelay == find) { res.Add(row); }} FindAll_rimDelay_Cache.Add(find, res);} return res;}
	public static Row Find_isDefault(int find){StaticLoad(); Row res = null; if (Find_isDefault_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.isDefault == find) { res =  row; break;}} Find_isDefault_Cache.Add(find, res);} return res;}
	public static List<Row> FindAll_isDefault(int find){ StaticLoad(); List<Row> res = null; if (FindAll_isDefault_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.isDefault == find) { res.Add(row); }} FindAll_isDefault_Cache.Add(find, res);} return res;}
	public static Row Find_behaviour_id(int find){StaticLoad(); Row res = null; if (Find_behaviour_id_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.behaviour_id == find) { res =  row; break;}} Find_behaviour_id_Cache.Add(find, res);} return res;}
	public static List<Row> FindAll_behaviour_id(int find){ StaticLoad(); List<Row> res = null; if (FindAll_behaviour_id_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.behaviour_id == find) { res.Add(row); }} FindAll_behaviour_id_Cache.Add(find, res);} return res;}
	public static Row Find_isTurnInstant(int find){StaticLoad(); Row res = null; if (Find_isTurnInstant_Cache.TryGetValue(find, out res) == false) {for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.isTurnInstant == find) { res =  row; break;}} Find_isTurnInstant_Cache.Add(find, res);} return res;}
	public static List<Row> FindAll_isTurnInstant(int find){ StaticLoad(); List<Row> res = null; if (FindAll_isTurnInstant_Cache.TryGetValue(find, out res) == false) {res = new List<Row>(); for (int i = 0; i < rowList.Count; ++i) { Row row = rowList[i]; if (row.isTurnInstant == find) { res.Add(row); }} FindAll_isTurnInstant_Cache.Add(find, res);} return res;}
			
	/// <summary>
	/// One parsed CSV line; numeric cells that were blank hold 0.
	/// </summary>
	public class Row {
		public string   animation_name;
		public int	skill_id;
		public string   level;
		public string   rimClipName;
		public float	rimDelay;
		public int	isDefault;
		public int	behaviour_id;
		public int	isTurnInstant;
	}
	
	/// <summary>
	/// Looks the clip up by animation name through the cached Find_animation_name, so a missing
	/// name is logged each time but scanned only once.
	/// </summary>
	public static bool isDefaultAnim(string animName) {
        var anim_param = CharacterAnimationLoadTable.Find_animation_name(animName);
        if (anim_param == null)
        {
            UnityEngine.Debug.LogErrorFormat("Failed to find row. Clip name is {0}. File path set to equips.", animName);
        }
		// Only the value 1 counts as default; a missing row, 0, 2 or any other value gives false.
		return anim_param != null && anim_param.isDefault == 1;
	}

    /// <summary>
    /// Null means not built yet; Load resets it to null so the grouping follows the current rows.
    /// </summary>
    static Dictionary<int, List<Row>> _animRows = null;
    /// <summary>
    /// Every access calls SetAnimRows, which loads the table if needed, so this never returns null.
    /// </summary>
    public static Dictionary<int, List<Row>> animRows { get { SetAnimRows(); return _animRows; } }

    /// <summary>
    /// The grouping is built on first use after each Load. Rows keep file order within each skill, and rows
    /// with a blank skill cell group under key 0. The lists are shared with every caller of
    /// animRows.
    /// </summary>
    public static void SetAnimRows()
    {
        CharacterAnimationLoadTable.StaticLoad();
        if (_animRows == null)
        {
            _animRows = new Dictionary<int, List<Row>>();
            for (int i = 0; i < rowList.Count; i++)
            {
                if (!_animRows.ContainsKey(rowList[i].skill_id))
                {
                    _animRows.Add(rowList[i].skill_id, new List<Row>());
                }
                // Example: rows with skill_id 5, 0 and 5 give {5: [first, third], 0: [second]},
                // with keys in the order they are first seen.
                _animRows[rowList[i].skill_id].Add(rowList[i]);
            }
        }
    }
}
