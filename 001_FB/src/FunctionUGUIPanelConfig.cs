public class FunctionUGUIPanelConfig
{
    /// <summary>
    /// 功能界面的 UIContext ID
    /// </summary>
    public enum FunctionUIName
    {
        FE_GameStoryResult = 46,
    }
}
