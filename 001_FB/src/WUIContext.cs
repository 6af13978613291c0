/// <summary>
/// 弹出窗口的UIContext（FEPOPWINMgr.ShowPOPWin 打开），不参与全屏UI的ID管理
/// </summary>
public class WUIContext : UIContext
{
    /// <summary>
    /// Passes 0, 0f and null for the other base arguments; only the load path and paths vary.
    /// </summary>
    public WUIContext(string _Loadpath, params string[] _paths)
        : base(0, _Loadpath, _paths, 0f, null)
    {
    }
}
