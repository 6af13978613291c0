/*
 * Holds a static table of sound entries, each pairing an integer id with three text cells, loaded
 * lazily from a bundled CSV. As in the cooldown table, every reader except IsLoaded and Load calls
 * StaticLoad first, and Load rebuilds the list and clears all eight caches. Each column has a
 * first-match Find and an all-matches FindAll, each backed by its own dictionary. A cached answer,
 * including a null miss or an empty list, lasts until the next Load.
 */
using System.Collections.Generic;

public static class ETCSoundTable
{
	/// <summary>
	/// Cells 0 to 3 of a data row. Only id is converted, and the three strings keep the cell text
	/// unchanged.
	/// </summary>
	public class Row
	{
		public int id;
		public string gameSound;
		public string clipName;
		public string comment;
	}

	public const string PATH = "assets/fbgame/res/tables/etcsound.csv";
	private static List<ETCSoundTable.Row> rowList = new List<ETCSoundTable.Row>();
	private static bool isLoaded = false;

	public static bool IsLoaded()
	{
		return isLoaded;
	}

	public static List<ETCSoundTable.Row> GetRowList()
	{
		StaticLoad();
		return rowList;
	}

	/// <summary>
	/// Each data row must have at least four cells, and any extra cells are ignored. The first line
	/// and lines whose first cell starts with '#' are skipped.
	/// </summary>
	public static void Load(string csv)
	{
		rowList.Clear();
		Find_id_Cache.Clear();
		FindAll_id_Cache.Clear();
		Find_gameSound_Cache.Clear();
		FindAll_gameSound_Cache.Clear();
		Find_clipName_Cache.Clear();
		FindAll_clipName_Cache.Clear();
		Find_comment_Cache.Clear();
		FindAll_comment_Cache.Clear();
		string[][] array = C2TPro.CsvParser.Parse(csv);
		for (int i = 1; i < array.Length; i++)
		{
			if (array[i][0].StartsWith("#"))
			{
				continue;
			}
			ETCSoundTable.Row row = new ETCSoundTable.Row();
			// An empty id cell gives 0, so several such rows share id 0 and Find_id(0) returns the
			// first of them.
			row.id = ((!string.IsNullOrEmpty(array[i][0])) ? System.Convert.ToInt32(array[i][0]) : 0);
			row.gameSound = array[i][1];
			row.clipName = array[i][2];
			row.comment = array[i][3];
			rowList.Add(row);
		}
		isLoaded = true;
	}

	public static void StaticLoad()
	{
		if (!isLoaded)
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
	/// Returns null for i at or beyond the row count; a negative i throws from the list indexer.
	/// </summary>
	public static ETCSoundTable.Row GetAt(int i)
	{
		StaticLoad();
		if (rowList.Count <= i)
		{
			return null;
		}
		return rowList[i];
	}

	private static Dictionary<int, ETCSoundTable.Row> Find_id_Cache = new Dictionary<int, ETCSoundTable.Row>();
	/// <summary>
	/// Example: with ids 4, 9, 9, Find_id(9) returns the second row and caches it. Find_id(2)
	/// caches null, so a later call returns null without scanning.
	/// </summary>
	public static ETCSoundTable.Row Find_id(int find)
	{
		StaticLoad();
		ETCSoundTable.Row value = null;
		if (!Find_id_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.id == find)
				{
					value = row;
					break;
				}
			}
			Find_id_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<int, List<ETCSoundTable.Row>> FindAll_id_Cache = new Dictionary<int, List<ETCSoundTable.Row>>();
	public static List<ETCSoundTable.Row> FindAll_id(int find)
	{
		StaticLoad();
		List<ETCSoundTable.Row> value = null;
		if (!FindAll_id_Cache.TryGetValue(find, out value))
		{
			value = new List<ETCSoundTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.id == find)
				{
					value.Add(row);
				}
			}
			FindAll_id_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, ETCSoundTable.Row> Find_gameSound_Cache = new Dictionary<string, ETCSoundTable.Row>();
	/// <summary>
	/// The string key must not be null, since Dictionary throws ArgumentNullException on a null
	/// key. Matching is exact and case-sensitive.
	/// </summary>
	public static ETCSoundTable.Row Find_gameSound(string find)
	{
		StaticLoad();
		ETCSoundTable.Row value = null;
		if (!Find_gameSound_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.gameSound == find)
				{
					value = row;
					break;
				}
			}
			Find_gameSound_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<ETCSoundTable.Row>> FindAll_gameSound_Cache = new Dictionary<string, List<ETCSoundTable.Row>>();
	public static List<ETCSoundTable.Row> FindAll_gameSound(string find)
	{
		StaticLoad();
		List<ETCSoundTable.Row> value = null;
		if (!FindAll_gameSound_Cache.TryGetValue(find, out value))
		{
			value = new List<ETCSoundTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.gameSound == find)
				{
					value.Add(row);
				}
			}
			FindAll_gameSound_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, ETCSoundTable.Row> Find_clipName_Cache = new Dictionary<string, ETCSoundTable.Row>();
	public static ETCSoundTable.Row Find_clipName(string find)
	{
		StaticLoad();
		ETCSoundTable.Row value = null;
		if (!Find_clipName_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.clipName == find)
				{
					value = row;
					break;
				}
			}
			Find_clipName_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<ETCSoundTable.Row>> FindAll_clipName_Cache = new Dictionary<string, List<ETCSoundTable.Row>>();
	public static List<ETCSoundTable.Row> FindAll_clipName(string find)
	{
		StaticLoad();
		List<ETCSoundTable.Row> value = null;
		if (!FindAll_clipName_Cache.TryGetValue(find, out value))
		{
			value = new List<ETCSoundTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.clipName == find)
				{
					value.Add(row);
				}
			}
			FindAll_clipName_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, ETCSoundTable.Row> Find_comment_Cache = new Dictionary<string, ETCSoundTable.Row>();
	/// <summary>
	/// Comment text is searchable like any other column, under the same exact-match rule. Rows
	/// sharing a comment resolve to the earliest one.
	/// </summary>
	public static ETCSoundTable.Row Find_comment(string find)
	{
		StaticLoad();
		ETCSoundTable.Row value = null;
		if (!Find_comment_Cache.TryGetValue(find, out value))
		{
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.comment == find)
				{
					value = row;
					break;
				}
			}
			Find_comment_Cache.Add(find, value);
		}
		return value;
	}

	private static Dictionary<string, List<ETCSoundTable.Row>> FindAll_comment_Cache = new Dictionary<string, List<ETCSoundTable.Row>>();
	/// <summary>
	/// Repeat calls return the cached list object, so changes a caller makes to it show up in later
	/// results for that comment.
	/// </summary>
	public static List<ETCSoundTable.Row> FindAll_comment(string find)
	{
		StaticLoad();
		List<ETCSoundTable.Row> value = null;
		if (!FindAll_comment_Cache.TryGetValue(find, out value))
		{
			value = new List<ETCSoundTable.Row>();
			for (int i = 0; i < rowList.Count; i++)
			{
				ETCSoundTable.Row row = rowList[i];
				if (row.comment == find)
				{
					value.Add(row);
				}
			}
			FindAll_comment_Cache.Add(find, value);
		}
		return value;
	}
}
