/*
 * Copies four career totals from a TeamUserData into its labels; every label must be assigned and
 * data must not be null, or UpdateUI throws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 个人信息界面的战绩面板
/// </summary>
public class BattleRecordPanel : MonoBehaviour
{
    public Text totalGames;
    public Text totalWin;
    public Text totalScore;
    public Text totalBlock;

    public void UpdateUI(TeamUserData data)
    {
        totalGames.text = data.totalGames.ToString();
        totalWin.text = data.totalWin.ToString();
        totalScore.text = data.totalScore.ToString();
        totalBlock.text = data.totalBlock.ToString();
    }
}
