/*
 * Loads a per-character CSV table of ID, name, height and two fever values from an asset bundle on
 * first use and answers lookups by row index or by exact match on any column. Every public
 * accessor except IsLoaded and Load calls StaticLoad first, which runs Load on the asset text only
 * while isLoaded is false. Each column has a Find method returning the first matching row or null
 * and a FindAll method returning all matches, each remembered per search value in its own static
 * dictionary. Load empties the row list and all ten dictionaries before parsing, so a reload never
 * serves rows from an earlier load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class CharSetTable
{
	// テーブルパス
	public const string PATH = "assets/fbgame/res/tables/charset.csv";
	
	/// <summary>
	/// One parsed data line; numeric cells left blank become 0, while name takes the cell text
	/// without any default.
	/// </summary>
	public class Row
	{
		// キャラID
		public int charID;
		// キャラ名
		public string name;
		// キャラの身長
		public float height;
		// デフォルトのフィーバーゲージ量
		public float maxFeverGauge;
		/// <summary>
		/// Read from the fifth column with the same blank-to-0 rule as the other floats.
		/// </summary>
		public float feverRecoverDefault;
	}

	/// <summary>
	/// The single list every accessor reads; GetRowList returns this instance itself, so edits made
	/// through it are seen by later scans but not by answers already cached.
	/// </summary>
	static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Becomes true only after Load runs to its end; StaticLoad checks it before touching the
	/// asset.
	/// </summary>
	static bool      isLoaded = false;

	/// <summary>
	///	テーブルが読み込み済みかを確認
	/// </summary>
	public static bool IsLoaded()
	{
		return isLoaded;
	}
	
	/// <summary>
	/// テーブルのリストを取得します
	/// </summary>
	public static List<Row> GetRowList()
	{
		StaticLoad();
		
		return rowList;
	}

	/// <summary>
	/// テーブルを読み込みます
	/// </summary>
	public static void Load(string csv)
	{
		// 前回データを削除,ろーど
		rowList.Clear();
		// Cleared first because cached entries refer to Row objects of the previous load and would
		// otherwise still be returned after a reload.
		Find_charID_Cache.Clear();
		FindAll_charID_Cache.Clear();
		Find_name_Cache.Clear();
		FindAll_name_Cache.Clear();
		Find_height_Cache.Clear();
		FindAll_height_Cache.Clear();
		Find_maxFeverGauge_Cache.Clear();
		FindAll_maxFeverGauge_Cache.Clear();
		Find_feverRecoverDefault_Cache.Clear();
		FindAll_feverRecoverDefault_Cache.Clear();
		var tempList = C2TPro.CsvParser.Parse(csv);

		// Starts at 1, so the first parsed line is never turned into a Row; the '#' test looks at
		// the charID cell, so a commented line never reaches Convert.ToInt32.
		for (int i = 1; i < tempList.Length; i++)
		{
			if (tempList[i][0].StartsWith("#")) continue;

			Row row = new Row();
			// Convert.ToInt32 throws on text that is not an integer, such as '1.5', ending the
			// load at that line; a blank cell becomes 0, so Find_charID(0) returns the first row
			// with an empty ID cell.
			row.charID = string.IsNullOrEmpty(tempList[i][0]) ? 0 : Convert.ToInt32(tempList[i][0]);
			row.name = tempList[i][1];
			// Float cells are read with the invariant culture, so '1.75' parses to the same value
			// whatever the device locale.
			row.height = string.IsNullOrEmpty(tempList[i][2]) ? 0 : Convert.ToSingle(tempList[i][2], CultureInfo.InvariantCulture);
			row.maxFeverGauge = string.IsNullOrEmpty(tempList[i][3]) ? 0 : Convert.ToSingle(tempList[i][3], CultureInfo.InvariantCulture);
			row.feverRecoverDefault = string.IsNullOrEmpty(tempList[i][4]) ? 0 : Convert.ToSingle(tempList[i][4], CultureInfo.InvariantCulture);
			rowList.Add(row);
		}
		
		// Not reached if any line throws; the rows added before the failure stay in rowList, and a
		// failed first load leaves isLoaded false so the next StaticLoad retries.
		isLoaded = true;
	}

	/// <summary>
	/// 静的テーブルを読み込みます
	/// </summary>
	public static void StaticLoad()
	{
		if (!isLoaded)
		{
			// If Load was already called directly with other text, isLoaded is true and this asset
			// read never happens.
			Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
		}
    }

	/// <summary>
	/// テーブルの行数
	/// </summary>
	public static int NumRows()
	{
		StaticLoad();
		
		return rowList.Count;
	}

	/// <summary>
	/// 指定行のオブジェクトを取得
	/// </summary>
	public static Row GetAt(int i)
	{
		// 静的テーブル読み込み
		StaticLoad();
		
		// Only an index at or past the end gives null; a negative index goes to the List indexer,
		// which throws ArgumentOutOfRangeException.
		if (rowList.Count <= i) return null;
		
		return rowList[i];
	}

	/// <summary>
	/// フィールド名がcharIDのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<int, Row> Find_charID_Cache = new Dictionary<int, Row>();
	public static Row Find_charID(int find)
	{
		StaticLoad();
		Row result = null;
		// A null result is stored too, so repeating a lookup for an ID that matched nothing
		// returns null without rescanning.
		if (!Find_charID_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				// Integer comparison is exact, unlike the float columns further down.
				if( row.charID == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_charID_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がcharIDであるすべてのデータを取得
	/// </summary>
	static Dictionary<int, List<Row>> FindAll_charID_Cache = new Dictionary<int, List<Row>>();
	public static List<Row> FindAll_charID(int find)
	{
		StaticLoad();
		List<Row> result = null;
		// Built once per ID; every later call until the next Load gets this same list, so changes
		// a caller makes to it are seen by other callers.
		if (!FindAll_charID_Cache.TryGetValue(find, out result))
		{		
			// An empty list, not null, is what a non-matching ID yields and caches.
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.charID == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_charID_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がnameのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<string, Row> Find_name_Cache = new Dictionary<string, Row>();
	public static Row Find_name(string find)
	{
		StaticLoad();
		Row result = null;
		// A null argument makes Dictionary.TryGetValue throw ArgumentNullException before any
		// scan, so Find_name(null) does not return null.
		if (!Find_name_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				// String == is ordinal and case-sensitive, so 'Abc' does not match a cell holding
				// 'abc'.
				if( row.name == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_name_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がnameであるすべてのデータを取得
	/// </summary>
	static Dictionary<string, List<Row>> FindAll_name_Cache = new Dictionary<string, List<Row>>();
	public static List<Row> FindAll_name(string find)
	{
		StaticLoad();
		List<Row> result = null;
		// As with Find_name, a null argument throws from the dictionary lookup.
		if (!FindAll_name_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.name == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_name_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がheightのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_height_Cache = new Dictionary<float, Row>();
	public static Row Find_height(float find)
	{
		StaticLoad();
		Row result = null;
		if (!Find_height_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				// Exact float comparison: a height computed at run time may differ from the parsed
				// cell in its last bits and match nothing.
				if( row.height == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_height_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がheightであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_height_Cache = new Dictionary<float, List<Row>>();
	public static List<Row> FindAll_height(float find)
	{
		StaticLoad();
		List<Row> result = null;
		if (!FindAll_height_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.height == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_height_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がmaxFeverGaugeのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_maxFeverGauge_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// First-match lookup on maxFeverGauge, with cached nulls for values that matched nothing.
	/// </summary>
	public static Row Find_maxFeverGauge(float find)
	{
		StaticLoad();
		Row result = null;
		if (!Find_maxFeverGauge_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.maxFeverGauge == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_maxFeverGauge_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がmaxFeverGaugeであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_maxFeverGauge_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// All rows sharing a maxFeverGauge value, in file order, cached per value.
	/// </summary>
	public static List<Row> FindAll_maxFeverGauge(float find)
	{
		StaticLoad();
		List<Row> result = null;
		if (!FindAll_maxFeverGauge_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.maxFeverGauge == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_maxFeverGauge_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がfeverRecoverDefaultのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_feverRecoverDefault_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// First-match lookup on feverRecoverDefault; a blank cell was stored as 0, so searching 0
	/// finds it.
	/// </summary>
	public static Row Find_feverRecoverDefault(float find)
	{
		StaticLoad();
		Row result = null;
		if (!Find_feverRecoverDefault_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.feverRecoverDefault == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_feverRecoverDefault_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がfeverRecoverDefaultであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_feverRecoverDefault_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// All matches on feverRecoverDefault; the returned list is the cached instance, kept until the
	/// next Load.
	/// </summary>
	public static List<Row> FindAll_feverRecoverDefault(float find)
	{
		StaticLoad();
		List<Row> result = null;
		if (!FindAll_feverRecoverDefault_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.feverRecoverDefault == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_feverRecoverDefault_Cache.Add(find, result);
		}

		return result;
	}
}
