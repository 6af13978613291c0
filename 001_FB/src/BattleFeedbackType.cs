/// <summary>
/// 赛后对队友的评价：点赞/踩
/// </summary>
public enum BattleFeedbackType
{
    GAME_RESULT_ASSIST = 1,
    GAME_RESULT_BOTHER = 2,
}
