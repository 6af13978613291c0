/*
 * Loads a five-column numeric CSV table from an asset bundle on first use and serves its rows by
 * index or by exact match on any one column. Every public accessor except IsLoaded and Load calls
 * StaticLoad first, so the first such call runs Load on the asset text and later calls reuse the
 * static row list. Each column has a Find method that returns the first matching row and a FindAll
 * method that returns every match, and each keeps its answers per search value in its own static
 * dictionary. Load clears the row list and all ten dictionaries together, so cached answers never
 * outlive the rows they point to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BlockCalibrateTable
{
	// テーブルパス
	public const string PATH = "assets/fbgame/res/tables/blockcalibrate.csv";
	
	/// <summary>
	/// One parsed data line; each field takes the cell in the same column position, and a blank
	/// cell becomes 0.
	/// </summary>
	public class Row
	{
		public float C;
		public float PF;
		public float SF;
		public float PG;
		public float SG;
	}

	/// <summary>
	/// Shared by every accessor, and GetRowList hands out this same instance, so a caller that
	/// edits it changes what later Find scans see, while answers already cached stay as they were.
	/// </summary>
	static List<Row> rowList = new List<Row>();
	/// <summary>
	/// Set only at the end of a Load that finished without throwing; StaticLoad reads it to decide
	/// whether the asset must be read.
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
		// Caches are emptied before parsing because their entries point at Row objects from the
		// previous load, and keeping them would return old rows after a reload.
		Find_C_Cache.Clear();
		FindAll_C_Cache.Clear();
		Find_PF_Cache.Clear();
		FindAll_PF_Cache.Clear();
		Find_SF_Cache.Clear();
		FindAll_SF_Cache.Clear();
		Find_PG_Cache.Clear();
		FindAll_PG_Cache.Clear();
		Find_SG_Cache.Clear();
		FindAll_SG_Cache.Clear();
		var tempList = C2TPro.CsvParser.Parse(csv);

		// Starts at 1, so the first parsed line never becomes a Row; a line whose first cell
		// begins with '#' is skipped too, so neither is counted by NumRows nor reachable through
		// GetAt.
		for (int i = 1; i < tempList.Length; i++)
		{
			if (tempList[i][0].StartsWith("#")) continue;

			Row row = new Row();
			// Convert.ToSingle reads with the invariant culture, so '.' is the decimal separator on
			// every device, and throws on text that is not a number, which aborts the whole load.
			row.C = string.IsNullOrEmpty(tempList[i][0]) ? 0 : Convert.ToSingle(tempList[i][0], System.Globalization.CultureInfo.InvariantCulture);
			// A blank cell maps to 0, so Find_PF(0) also matches rows whose PF cell was left
			// empty.
			row.PF = string.IsNullOrEmpty(tempList[i][1]) ? 0 : Convert.ToSingle(tempList[i][1], System.Globalization.CultureInfo.InvariantCulture);
			row.SF = string.IsNullOrEmpty(tempList[i][2]) ? 0 : Convert.ToSingle(tempList[i][2], System.Globalization.CultureInfo.InvariantCulture);
			row.PG = string.IsNullOrEmpty(tempList[i][3]) ? 0 : Convert.ToSingle(tempList[i][3], System.Globalization.CultureInfo.InvariantCulture);
			row.SG = string.IsNullOrEmpty(tempList[i][4]) ? 0 : Convert.ToSingle(tempList[i][4], System.Globalization.CultureInfo.InvariantCulture);
			rowList.Add(row);
		}
		
		// Reached only when every line converted; if a conversion throws, the rows added so far
		// stay in rowList and isLoaded keeps its earlier value, so a failed first load is retried
		// by the next StaticLoad.
		isLoaded = true;
	}

	/// <summary>
	/// 静的テーブルを読み込みます
	/// </summary>
	public static void StaticLoad()
	{
		// Calling Load directly with other CSV text sets isLoaded, after which the asset at PATH
		// is no longer read.
		if (!isLoaded)
		{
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
		
		// Only an index at or past the end yields null; a negative index reaches the List indexer,
		// which throws ArgumentOutOfRangeException.
		if (rowList.Count <= i) return null;
		
		return rowList[i];
	}

	/// <summary>
	/// フィールド名がCのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_C_Cache = new Dictionary<float, Row>();
	public static Row Find_C(float find)
	{
		StaticLoad();
		Row result = null;
		// A miss is cached as well: result stays null when no row matches and that null is stored,
		// so later calls with the same value skip the scan and return null at once.
		if (!Find_C_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				// Exact float comparison, so a value produced by arithmetic may differ from the
				// parsed cell in its last bits and find nothing; a NaN search value never matches
				// here.
				if( row.C == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_C_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がCであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_C_Cache = new Dictionary<float, List<Row>>();
	public static List<Row> FindAll_C(float find)
	{
		StaticLoad();
		List<Row> result = null;
		// The list is built once per search value and the same instance is returned on every later
		// call until the next Load, so a caller that adds to or removes from it changes the answer
		// other callers get.
		if (!FindAll_C_Cache.TryGetValue(find, out result))
		{		
			// An empty list, not null, is cached and returned when nothing matches.
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.C == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_C_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がPFのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_PF_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// Same scan and caching as Find_C, applied to the PF column.
	/// </summary>
	public static Row Find_PF(float find)
	{
		StaticLoad();
		Row result = null;
		if (!Find_PF_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.PF == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_PF_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がPFであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_PF_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// Same shared-list behaviour as FindAll_C, on the PF column.
	/// </summary>
	public static List<Row> FindAll_PF(float find)
	{
		StaticLoad();
		List<Row> result = null;
		if (!FindAll_PF_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.PF == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_PF_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がSFのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_SF_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// First-match lookup on SF; a cached null is returned for values that matched nothing before.
	/// </summary>
	public static Row Find_SF(float find)
	{
		StaticLoad();
		Row result = null;
		if (!Find_SF_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.SF == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_SF_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がSFであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_SF_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// All matches on SF, built once per value and then reused.
	/// </summary>
	public static List<Row> FindAll_SF(float find)
	{
		StaticLoad();
		List<Row> result = null;
		if (!FindAll_SF_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.SF == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_SF_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がPGのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_PG_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// First-match lookup on PG with the same exact float test.
	/// </summary>
	public static Row Find_PG(float find)
	{
		StaticLoad();
		Row result = null;
		if (!Find_PG_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.PG == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_PG_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がPGであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_PG_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// All matches on PG; the returned list is the cached instance.
	/// </summary>
	public static List<Row> FindAll_PG(float find)
	{
		StaticLoad();
		List<Row> result = null;
		if (!FindAll_PG_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.PG == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_PG_Cache.Add(find, result);
		}

		return result;
	}

	/// <summary>
	/// フィールド名がSGのデータを取得
    ///	データが見つからない場合はnullを返す
	/// </summary>
	static Dictionary<float, Row> Find_SG_Cache = new Dictionary<float, Row>();
	/// <summary>
	/// First-match lookup on SG; the first row in file order wins when several share a value.
	/// </summary>
	public static Row Find_SG(float find)
	{
		StaticLoad();
		Row result = null;
		if (!Find_SG_Cache.TryGetValue(find, out result))
		{
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.SG == find )
				{
					result = row;
					break;
				}
	        }
	
			Find_SG_Cache.Add(find, result);			
		}

		return result;
	}

	/// <summary>
	/// フィールド名がSGであるすべてのデータを取得
	/// </summary>
	static Dictionary<float, List<Row>> FindAll_SG_Cache = new Dictionary<float, List<Row>>();
	/// <summary>
	/// All matches on SG, in file order, cached per value until the next Load.
	/// </summary>
	public static List<Row> FindAll_SG(float find)
	{
		StaticLoad();
		List<Row> result = null;
		if (!FindAll_SG_Cache.TryGetValue(find, out result))
		{		
			result = new List<Row>();
	
	        for (int i = 0; i < rowList.Count; i++)
	        {
	            Row row = rowList[i];
				if( row.SG == find )
				{
					result.Add(row);
				}
	        }
	
			FindAll_SG_Cache.Add(find, result);
		}

		return result;
	}
}
