/// <summary>
/// 登录后大厅自动弹出的累计登录/拼图抽奖窗口（每次登录只弹一次）；ProfitLogin 直接打开累计登录奖励
/// </summary>
public static class GameProfitLoginCtrl
{
    /// <summary>
    /// Nothing in this class reads or changes these two flags.
    /// </summary>
    public static bool IfShowProfitLoginTwice = true;
    public static bool IfShowPuzzleDrawTwice = true;

    /// <summary>
    /// No once-per-login check is made here. Each call passes a new GameProfitLoginContext to
    /// FEPOPWINMgr.
    /// </summary>
    public static void ProfitLogin()
    {
        FEPOPWINMgr.ShowPOPWin(new GameProfitLoginContext());
    }
}
