using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// 符文槽数据
/// </summary>
public class RuneSlotData {

    //开启需求等级
    public int level;

    //对应的位置
    public int pos;

    /// <summary>
    /// Filled field by field by RuneDataManager's parser; keys missing from the entry stay 0.
    /// </summary>
    public RuneSlotData() {
    }
}
