/*
 * Parses each text asset in PublicDataManager.LocalTableData that is not JSON into comma-split
 * rows under the same table name. Each LoadData starts from an empty table set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 表格包中的 csv 表：按表名保存各行（逗号分隔，第一行为表头）
/// </summary>
public class CSVReadManager
{
    static CSVReadManager _instance;
    public static CSVReadManager instance
    {
        get { return _instance ?? (_instance = new CSVReadManager()); }
    }

    public Dictionary<string, List<string[]>> tables = new Dictionary<string, List<string[]>>();

    public void LoadData()
    {
        tables.Clear();
        foreach (KeyValuePair<string, TextAsset> kv in PublicDataManager.LocalTableData)
        {
            // Text starting with [ is JSON and is skipped, as are null assets.
            if (kv.Value == null || kv.Value.text.TrimStart().StartsWith("[")) continue;
            List<string[]> rows = new List<string[]>();
            foreach (string line in kv.Value.text.Split('\n'))
            {
                string l = line.TrimEnd('\r');
                // Blank lines are dropped and \r is removed; the split ignores quoting, so a comma
                // inside a cell splits that cell.
                if (l.Length > 0) rows.Add(l.Split(','));
            }
            tables[kv.Key] = rows;
        }
    }
}
