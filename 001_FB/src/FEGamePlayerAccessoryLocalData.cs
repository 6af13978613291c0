/*
 * Parses the ch_player_accessory table, taken from PublicDataManager.LocalTableData, into a static
 * list of PlayerAccessoryData rows carrying ids, a bone name, an object path and position,
 * rotation and scale values. LoadData rebuilds the list each call, so the table must be in
 * LocalTableData first; otherwise it logs and leaves the list empty.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 球员饰品表（ch_player_accessory）
/// </summary>
public static class FEGamePlayerAccessoryLocalData
{
    public const string TableName = "ch_player_accessory";
    public static List<PlayerAccessoryData> accessoryList = new List<PlayerAccessoryData>();

    public static void LoadData()
    {
        // Clearing first means a repeated call never duplicates rows, and a missing table leaves
        // the list empty rather than stale.
        accessoryList.Clear();
        TextAsset text;
        if (!PublicDataManager.LocalTableData.TryGetValue(TableName, out text) || text == null)
        {
            Debug.Log("FEGamePlayerAccessoryLocalData: no table " + TableName);
            return;
        }
        // The text is read as a JSON array of row objects, each field pulled by key through
        // CommonFunc helpers.
        JsonData rows = JsonMapper.ToObject(text.text);
        for (int i = 0; i < rows.Count; i++)
        {
            PlayerAccessoryData d = new PlayerAccessoryData();
            d.id = CommonFunc.ParseIntFromString(rows[i], "id");
            d.Character_id = CommonFunc.ParseIntFromString(rows[i], "character_id");
            d.bone_name = CommonFunc.ParseStringFromJsonData(rows[i], "bone_name");
            d.obj_path = CommonFunc.ParseStringFromJsonData(rows[i], "obj_path");
            d.offset_x = CommonFunc.ParseFloatFromString(rows[i], "offset_x");
            d.offset_y = CommonFunc.ParseFloatFromString(rows[i], "offset_y");
            d.offset_z = CommonFunc.ParseFloatFromString(rows[i], "offset_z");
            d.rotation_x = CommonFunc.ParseFloatFromString(rows[i], "rotation_x");
            d.rotation_y = CommonFunc.ParseFloatFromString(rows[i], "rotation_y");
            d.rotation_z = CommonFunc.ParseFloatFromString(rows[i], "rotation_z");
            d.scale = CommonFunc.ParseFloatFromString(rows[i], "scale");
            accessoryList.Add(d);
        }
    }
}
