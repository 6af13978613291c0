/// <summary>
/// Opens the SettingWindow prefab under "FBGame_Main/BP", passing 20 to UIContext.
/// </summary>
public class SettingWindowUIContext : UIContext
{
    public SettingWindowUIContext() : base(20, "assets/fblobby/res/prefab/functionpanel/gamesecondui/SettingWindow.prefab", new string[] { "FBGame_Main/BP" })
    {
    }
}
