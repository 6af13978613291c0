/*
 * Shows one MatchGameData's game count and whole-number win rate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 资料卡上某一模式（index 为模式）的场次与胜率
/// </summary>
public class BattleInfoSlot : MonoBehaviour
{
    public int index;
    public Text totalLabel;
    public Text rateLabel;

    public void SetData(MatchGameData data)
    {
        totalLabel.text = data.total.ToString();
        // Integer division truncates: 2 wins of 3 shows 66%. Zero games shows 0% without dividing.
        rateLabel.text = data.total > 0 ? string.Format("{0}%", data.win * 100 / data.total) : "0%";
    }
}
