/// <summary>
/// 按 EUIID 打开的提示窗口
/// </summary>
public class UIWindowManager
{
    static UIWindowManager _instance;
    public static UIWindowManager instance
    {
        get { return _instance ?? (_instance = new UIWindowManager()); }
    }

    public void ShowUI(EUIID id, string msg)
    {
        // Only WeakNetWindow has a window, an OK box with the message and no callbacks; any other
        // id only logs a warning.
        switch (id)
        {
            case EUIID.WeakNetWindow:
                FEPOPWindowUI.instance.ShowOk(msg, null, null);
                break;
            default:
                UnityEngine.Debug.LogWarning("UIWindowManager: no window for " + id);
                break;
        }
    }
}
