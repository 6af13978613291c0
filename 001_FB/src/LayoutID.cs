/// <summary>
/// 练习赛界面的操作记录编码（与 LastOperationType 同一编码体系）
/// </summary>
public enum LayoutID
{
    /// <summary>
    /// Values share one coding system with the other operation-record codes, so each one identifies
    /// a single recorded action.
    /// </summary>
    GameSingle3V3 = 2003001,
    /// <summary>
    /// The five select-background entries take consecutive codes from 2003003 to 2003007, one for
    /// each suffix as it stands.
    /// </summary>
    GameThree3V3Select_BG_C = 2003003,
    GameThree3V3Select_BG_PF = 2003004,
    GameThree3V3Select_BG_SF = 2003005,
    GameThree3V3Select_BG_SG = 2003006,
    GameThree3V3Select_BG_PG = 2003007,
    GameThree3V3 = 2005001,
}
