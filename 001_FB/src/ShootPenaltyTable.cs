/*
 * Holds the shoot penalty table, read lazily from a CSV asset into a static row list, and looks
 * rows up by message number, skill name, penalty or mark flag. Accessors call StaticLoad, which
 * loads the asset only until a load completes. The searches scan the list on every call without
 * caching, and GetPenaltyInfoBySkillID maps a CharacterBehaviour.ID to a row through its integer
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
using FB;

public static class ShootPenaltyTable
{
    static List<Row> rowList = new List<Row >();
    static bool isLoaded = false;

    /// <summary>
    /// 表示データがロード済みかを調べます
    /// </summary>
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// 表示データを取得します
    /// 適切なタイミングでStaticLoad()を入れます。(未ロードの場合は、ロードしてから取得)
    /// </summary>
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    /// <summary>
    /// CSV string のロード
    /// </summary>
    public static void Load(string csv)
    {
        rowList.Clear();
        string[][] grid = C2TPro.CsvParser.Parse(csv);
        for (int i = 1, imax = grid.Length; i < imax; ++i)
        {
            // # 付きは、コメント扱い
            if (grid[i][0].StartsWith("#")) continue;
            Row row = new Row();
            // Convert.ToInt32 here parses with the current culture, and Convert.ToBoolean accepts
            // only True or False in any letter case; other text in either cell throws
            // FormatException and leaves isLoaded false.
            row.FBMessage = grid[i][0]==string.Empty ? 0 : System.Convert.ToInt32(grid[i][0]);
            row.SkilName = grid[i][1]==string.Empty ? "" : grid[i][1];
            row.penalty = grid[i][2]==string.Empty ? 0 : System.Convert.ToSingle(grid[i][2], System.Globalization.CultureInfo.InvariantCulture);
            row.isMark = grid[i][3]==string.Empty ? false : System.Convert.ToBoolean(grid[i][3]);
            rowList.Add(row);
        }
        isLoaded = true;
    }

    /// <summary>
    /// スタティックにデータをロードします
    /// </summary>
    public static void StaticLoad()
    {
        if (!isLoaded)
            Load(AssetBundleLoader.LoadAsset<TextAsset>("Assets/FBGame/Res/Tables/shootPenalty.csv").text);
    }

    /// <summary>
    /// レコードの件数を取得します
    /// </summary>
    /// <returns>行数</returns>
    public static int NumRows()
    {
        StaticLoad();
        return rowList.Count;
    }

    /// <summary>
    /// 行インデックスを指定して、指定行のデータを取得します
    /// </summary>
    /// <param name="i">行(0始まり 行)</param>
    /// <returns>指定行のデータ</returns>
    public static Row GetAt(int i)
    {
        StaticLoad();
        // An index past the end returns null; a negative index throws from List indexing.
        if (rowList.Count <= i) return null;
        return rowList[i];
    }
    public class Row
    {
        public int FBMessage;
        public string SkilName;
        public float penalty;
        public bool isMark;
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static Row Find_FBMessage(int find)
    {
        StaticLoad();
        // List.Find scans in file order and returns the first match, or null when there is none.
        return rowList.Find(x => x.FBMessage == find);
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static List<Row> FindAll_FBMessage(int find)
    {
        StaticLoad();
        // FindAll builds a new list on every call, empty when nothing matches, so callers may
        // change it without affecting the table.
        return rowList.FindAll(x => x.FBMessage == find);
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static Row Find_SkilName(string find)
    {
        StaticLoad();
        return rowList.Find(x => x.SkilName == find);
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static List<Row> FindAll_SkilName(string find)
    {
        StaticLoad();
        return rowList.FindAll(x => x.SkilName == find);
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static Row Find_penalty(float find)
    {
        StaticLoad();
        return rowList.Find(x => x.penalty == find);
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static List<Row> FindAll_penalty(float find)
    {
        StaticLoad();
        return rowList.FindAll(x => x.penalty == find);
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static Row Find_isMark(bool find)
    {
        StaticLoad();
        return rowList.Find(x => x.isMark == find);
    }

    /// <summary>
    /// 任意の条件でテーブルを検索するメソッド
    /// </summary>
    public static List<Row> FindAll_isMark(bool find)
    {
        StaticLoad();
        return rowList.FindAll(x => x.isMark == find);
    }

	/// <summary>
	/// Relies on the enum's integer value matching the FBMessage column: an ID whose value is 3
	/// returns the first row with FBMessage 3, or null. Loading happens inside Find_FBMessage.
	/// </summary>
	public static Row GetPenaltyInfoBySkillID(CharacterBehaviour.ID id)
	{
		return Find_FBMessage((int)id);
	}
}
