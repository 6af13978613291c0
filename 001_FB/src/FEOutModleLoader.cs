/*
 * Constructing it loads the ch_outmodle_effect table and, in the load callback, fills
 * PublicDataManager.modleeffects keyed by model prefab; FEOutModle.SetData reads that map.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 读取大厅球员模型展示特效表（ch_outmodle_effect）到 PublicDataManager.modleeffects（键为模型 prefab）
/// </summary>
public class FEOutModleLoader
{
    public const string TableName = "ch_outmodle_effect";

    public FEOutModleLoader()
    {
        // The map is cleared up front, so until the callback fills it lookups find nothing.
        PublicDataManager.modleeffects.Clear();
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/" + TableName + ".txt", (objs) =>
        {
            TextAsset text = objs[0] as TextAsset;
            if (text == null)
            {
                Debug.Log("FEOutModleLoader: no table " + TableName);
                return;
            }
            JsonData rows = JsonMapper.ToObject(text.text);
            for (int i = 0; i < rows.Count; i++)
            {
                OutEffectData d = new OutEffectData();
                d.prefab = CommonFunc.ParseStringFromJsonData(rows[i], "prefab");
                d.bone_name = CommonFunc.ParseStringFromJsonData(rows[i], "bone_name");
                d.effect_path = CommonFunc.ParseStringFromJsonData(rows[i], "effect_path");
                // Assignment by key means a later row with the same prefab replaces the earlier
                // one instead of throwing.
                PublicDataManager.modleeffects[d.prefab] = d;
            }
        });
    }
}
