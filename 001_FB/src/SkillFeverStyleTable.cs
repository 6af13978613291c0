/*
 * Turns one CSV table into a static list of Row objects and offers a lookup on every column. Every
 * public accessor except IsLoaded calls StaticLoad first, so the table is read from the asset
 * bundle on first use. Load can also be called directly with CSV text; it clears the row list and
 * every lookup cache, then refills the list. Each Find_ method returns the first row in file order
 * whose column equals the argument, and each FindAll_ method returns all such rows; both remember
 * their result per argument until the next Load. The returned rows and lists are the shared cached
 * objects, not copies.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using C2TPro;

/// <summary>
/// All state is static, so the whole process shares one loaded table and one set of caches.
/// </summary>
public static class SkillFeverStyleTable
{
	#region Tableクラス
	//data
	public const string PATH = "assets/fbgame/res/tables/skillfeverstyle.csv";
	//property
	public class Row
	{
		/// <summary>
		/// Load fills these fields from CSV columns 0 to 10 in this declaration order; id,
		/// connect_skill and block_resist are numeric and read a blank cell as zero.
		/// </summary>
		public int  id; // Id
		public string  behaviour; // 処理分类
		public string  category;
		public string  animation; // ボタン動作
		public string  skill_name_key; // スキル名キー
		public string  skill_invoke_condition; // スキル発動可能条件
		public int  connect_skill; // 連携スキル
		public string  dev_type; // 补正类型
		public float  block_resist; // カット抵抗値
		public string  dev_name_1; // 補正項目名1
		public string  dev_dec; // 補正言語
	}
	
	#endregion
	
	#region パブリックメソッド
	
	/// <summary>
	/// Rows are kept in file order, which is the order GetAt indexes and the order in which Find_
	/// methods pick the first match.
	/// </summary>
	static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Set to true only as the last step of Load; nothing shown sets it back to false, so
	/// StaticLoad reads the bundle at most once.
	/// </summary>
	static bool isLoaded = false;
	/// <summary>
	/// Not cached: it scans the list and returns a new list on each call. For category "A" and
	/// equipped {3, 7}, it returns the rows with category "A" and id 3 or 7. Because &amp;&amp;
	/// short-circuits, equipped is touched only for rows whose category matches.
	/// </summary>
	public static List<Row> FindAll_equipped(string category , List<uint> equipped){
		StaticLoad();
		return rowList.FindAll(x => (x.category == category && equipped.Contains((uint)x.id)));
	}
	
	/// <summary>
	/// Reports the flag without triggering a load, unlike the other accessors.
	/// </summary>
	public static bool IsLoaded(){
		return isLoaded;
	}
	
	/// <summary>
	/// Returns the live list rather than a copy, so a caller that adds or removes rows changes
	/// later scans while cached lookups keep their old answers.
	/// </summary>
	public static List<Row> GetRowList(){
		StaticLoad();
		return rowList;
	}
	
	public static void Load(string csv)
	{
		// Cached results refer to rows from the previous load, so every cache is emptied together
		// with the list; without this, lookups would keep returning old rows.
		rowList.Clear();
		Find_id_Cache.Clear();
		FindAll_id_Cache.Clear();
		Find_behaviour_Cache.Clear();
		FindAll_behaviour_Cache.Clear();
		Find_category_Cache.Clear();
		FindAll_category_Cache.Clear();
		Find_animation_Cache.Clear();
		FindAll_animation_Cache.Clear();
		Find_skill_name_key_Cache.Clear();
		FindAll_skill_name_key_Cache.Clear();
		Find_skill_invoke_condition_Cache.Clear();
		FindAll_skill_invoke_condition_Cache.Clear();
		Find_connect_skill_Cache.Clear();
		FindAll_connect_skill_Cache.Clear();
		Find_dev_type_Cache.Clear();
		FindAll_dev_type_Cache.Clear();
		Find_block_resist_Cache.Clear();
		FindAll_block_resist_Cache.Clear();
		Find_dev_name_1_Cache.Clear();
		FindAll_dev_name_1_Cache.Clear();
		Find_dev_dec_Cache.Clear();
		FindAll_dev_dec_Cache.Clear();
		// Row 0 of the parsed grid is treated as a header and never becomes a Row.
		string[][] grid = CsvParser.Parse( csv );
		for( int i = 1; i < grid.Length; i++ )
		{
		// A line whose first cell starts with "#" is skipped. Every other data line must have at
		// least 11 cells, or the indexing below throws.
		if( grid[i][0].StartsWith( "#" ) )
		{
				continue;
			}
			Row row = new Row();
			// A blank id becomes 0. Text that is not an integer makes Convert.ToInt32 throw
			// FormatException, which aborts the whole load with isLoaded unchanged and the rows
			// read so far left in the list.
			row.id = string.IsNullOrEmpty( grid[i][0] ) ? 0 : Convert.ToInt32( grid[i][0] ); 	
			row.behaviour = grid[i][1] ; 	
			row.category = grid[i][2] ; 	
			row.animation = grid[i][3] ; 	
			row.skill_name_key = grid[i][4] ; 	
			row.skill_invoke_condition = grid[i][5] ; 	
			// A blank cell becomes 0, so Find_connect_skill(0) also matches rows that left this
			// column empty.
			row.connect_skill = string.IsNullOrEmpty( grid[i][6] ) ? 0 : Convert.ToInt32( grid[i][6] ); 	
			row.dev_type = grid[i][7] ; 	
			// Convert.ToSingle reads the number with the invariant culture's decimal separator. A
			// blank cell becomes 0f.
			row.block_resist = string.IsNullOrEmpty( grid[i][8] ) ? 0f : Convert.ToSingle( grid[i][8], System.Globalization.CultureInfo.InvariantCulture ); 	
			row.dev_name_1 = grid[i][9] ; 	
			row.dev_dec = grid[i][10] ; 	
			// Duplicate ids are kept as separate rows: Find_id returns the earliest one, and
			// FindAll_id returns all of them.
			rowList.Add(row);
		}
		// Set only after every line has parsed, so a throw during parsing leaves StaticLoad free
		// to try again on the next access.
		isLoaded = true;
	}
	
	/// <summary>
	/// Lazy entry point used by every accessor. Once Load has succeeded, by this path or by a
	/// direct call with other text, the bundle is not read again.
	/// </summary>
	public static void StaticLoad(){
		if(!isLoaded){
		//bundleサーバーからロード
			TextAsset csv = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
			Load(csv.text);
		}
	}
	
	/// <summary>
	/// 行数を取得
	/// </summary>
	public static int NumRows()
	{
		StaticLoad();
		return rowList.Count;
	}
	
	/// <summary>
	/// 指定行の要素を得る
	/// </summary>
	public static Row GetAt(int i)
	{
		StaticLoad();
		// Only the upper bound is checked. With 5 rows, i = 5 returns null, while a negative i
		// reaches the List indexer and throws ArgumentOutOfRangeException.
		if (rowList.Count <= i) {
			return null;
		}
		return rowList[i];					
	}
	


	/// <summary>
	/// Both caches are keyed by the value searched for and are emptied only by Load.
	/// </summary>
	static Dictionary<int,Row> Find_id_Cache = new Dictionary<int, Row>();
	static Dictionary<int,List<Row>> FindAll_id_Cache = new Dictionary<int, List<Row>>();
	
	public static Row Find_id(int find)
	{		
		StaticLoad();
		Row value = null;
		// On a cache miss the list is scanned once, and the outcome is stored even when it is
		// null. A later call with the same id then returns null from the cache without scanning.
		if (!Find_id_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.id == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	// The key was just reported absent, so Add does not throw on a duplicate here.
	    	Find_id_Cache.Add(find, value);
      	}
      	return value;
	}
	
	public static List<Row> FindAll_id(int find)
	{
		StaticLoad();
		List<Row> values = null;
		// The list built here is itself the cached value, so every caller asking for the same id
		// gets the same instance; adding to or removing from it changes what later callers see.
		if (!FindAll_id_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.id == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_id_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_behaviour_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_behaviour_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// String keys compare with ordinal, case-sensitive equality. A null argument makes
	/// Dictionary.TryGetValue throw ArgumentNullException.
	/// </summary>
	public static Row Find_behaviour(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_behaviour_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.behaviour == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_behaviour_Cache.Add(find, value);
      	}
      	return value;
	}
	
	/// <summary>
	/// Returns an empty list, not null, when nothing matches, and caches that empty list too.
	/// </summary>
	public static List<Row> FindAll_behaviour(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_behaviour_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.behaviour == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_behaviour_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_category_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_category_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Returns the first row of the category in file order; FindAll_equipped filters the same
	/// column without using these caches.
	/// </summary>
	public static Row Find_category(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_category_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.category == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_category_Cache.Add(find, value);
      	}
      	return value;
	}
	
	/// <summary>
	/// The result follows the file order of the rows, since the scan walks rowList from index 0.
	/// </summary>
	public static List<Row> FindAll_category(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_category_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.category == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_category_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_animation_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_animation_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Same first-match-and-cache scheme, applied to the animation column.
	/// </summary>
	public static Row Find_animation(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_animation_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.animation == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_animation_Cache.Add(find, value);
      	}
      	return value;
	}
	
	public static List<Row> FindAll_animation(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_animation_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.animation == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_animation_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_skill_name_key_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_skill_name_key_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Same scheme applied to the skill_name_key column; the first row in file order wins when a
	/// key repeats.
	/// </summary>
	public static Row Find_skill_name_key(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_skill_name_key_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.skill_name_key == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_skill_name_key_Cache.Add(find, value);
      	}
      	return value;
	}
	
	public static List<Row> FindAll_skill_name_key(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_skill_name_key_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.skill_name_key == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_skill_name_key_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_skill_invoke_condition_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_skill_invoke_condition_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Matches the condition text exactly as written in the CSV, with no trimming or parsing.
	/// </summary>
	public static Row Find_skill_invoke_condition(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_skill_invoke_condition_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.skill_invoke_condition == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_skill_invoke_condition_Cache.Add(find, value);
      	}
      	return value;
	}
	
	public static List<Row> FindAll_skill_invoke_condition(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_skill_invoke_condition_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.skill_invoke_condition == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_skill_invoke_condition_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<int,Row> Find_connect_skill_Cache = new Dictionary<int, Row>();
	static Dictionary<int,List<Row>> FindAll_connect_skill_Cache = new Dictionary<int, List<Row>>();
	
	/// <summary>
	/// Because blank cells were read as 0, looking up 0 can return a row that has no linked entry
	/// in the file.
	/// </summary>
	public static Row Find_connect_skill(int find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_connect_skill_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.connect_skill == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_connect_skill_Cache.Add(find, value);
      	}
      	return value;
	}
	
	public static List<Row> FindAll_connect_skill(int find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_connect_skill_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.connect_skill == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_connect_skill_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_dev_type_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_dev_type_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Same first-match-and-cache scheme, applied to the dev_type column.
	/// </summary>
	public static Row Find_dev_type(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_dev_type_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.dev_type == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_dev_type_Cache.Add(find, value);
      	}
      	return value;
	}
	
	public static List<Row> FindAll_dev_type(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_dev_type_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.dev_type == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_dev_type_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<float,Row> Find_block_resist_Cache = new Dictionary<float, Row>();
	static Dictionary<float,List<Row>> FindAll_block_resist_Cache = new Dictionary<float, List<Row>>();
	
	/// <summary>
	/// Floats are matched by exact equality, so a value must equal the parsed cell bit for bit to
	/// hit. A blank cell was read as 0f and matches 0f.
	/// </summary>
	public static Row Find_block_resist(float find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_block_resist_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.block_resist == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_block_resist_Cache.Add(find, value);
      	}
      	return value;
	}
	
	/// <summary>
	/// Caches per float argument as well; each distinct float passed in adds one more cache entry
	/// until the next Load.
	/// </summary>
	public static List<Row> FindAll_block_resist(float find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_block_resist_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.block_resist == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_block_resist_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_dev_name_1_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_dev_name_1_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Same first-match-and-cache scheme, applied to the dev_name_1 column.
	/// </summary>
	public static Row Find_dev_name_1(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_dev_name_1_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.dev_name_1 == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_dev_name_1_Cache.Add(find, value);
      	}
      	return value;
	}
	
	public static List<Row> FindAll_dev_name_1(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_dev_name_1_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.dev_name_1 == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_dev_name_1_Cache.Add(find, values);
				}
      	return values;
	}
	


	static Dictionary<string,Row> Find_dev_dec_Cache = new Dictionary<string, Row>();
	static Dictionary<string,List<Row>> FindAll_dev_dec_Cache = new Dictionary<string, List<Row>>();
	
	/// <summary>
	/// Same first-match-and-cache scheme, applied to the dev_dec column.
	/// </summary>
	public static Row Find_dev_dec(string find)
	{		
		StaticLoad();
		Row value = null;
		if (!Find_dev_dec_Cache.TryGetValue(find,out value)) {
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.dev_dec == find)
	          	{
	            	value = row;
	              	break;
	          	}
	      	}
	    	Find_dev_dec_Cache.Add(find, value);
      	}
      	return value;
	}
	
	/// <summary>
	/// Like the other FindAll_ methods, it hands out the cached list itself, which stays in the
	/// cache until the next Load clears it.
	/// </summary>
	public static List<Row> FindAll_dev_dec(string find)
	{
		StaticLoad();
		List<Row> values = null;
		if (!FindAll_dev_dec_Cache.TryGetValue(find,out values)) {
			values = new List<Row>();
	      	for (int i = 0; i < rowList.Count; i++)
	      	{
	          	Row row = rowList[i];
	          	if (row.dev_dec == find)
	          	{
	            	values.Add(row);
				}
	      	}
	    	FindAll_dev_dec_Cache.Add(find, values);
				}
      	return values;
	}
	
	
	#endregion
	
}
