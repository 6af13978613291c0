/*
 * Shows one BattleInfoData field picked by name in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 资料卡的一项生涯数据；field 为 BattleInfoData 的字段名
/// </summary>
public class BattleRecordSlot : MonoBehaviour
{
    public string field;
    public Text valueLabel;

    public void UpdateUI(BattleInfoData data)
    {
        // Only public fields are found; an unknown name shows 0 and does not throw.
        System.Reflection.FieldInfo fi = typeof(BattleInfoData).GetField(field);
        valueLabel.text = fi != null ? fi.GetValue(data).ToString() : "0";
    }
}
