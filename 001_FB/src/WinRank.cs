using UnityEngine;

/// <summary>
/// 大厅的胜场排名入口（FBGame_Main.RankOfWinTime），点击由 FBGame_Main 打开 WinRankContext
/// </summary>
public class WinRank : MonoBehaviour
{
}
