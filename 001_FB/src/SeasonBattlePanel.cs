using UnityEngine;

/// <summary>
/// 天梯赛季历史界面
/// </summary>
public class SeasonBattlePanel : FEUIBehaviour
{
    /// <summary>
    /// 一个赛季的历史记录
    /// </summary>
    public class SeasonHistoryData
    {
        public long start_dt;
        public long end_dt;
        public int stage;
        public int useful_player;
    }
}
