
/// <summary>
/// Registers the custom-mode prefab under FBGame_Main/BP with the number 56.
/// </summary>
public class FE_GameCustomModeContext : UIContext
{
    public FE_GameCustomModeContext() : base(
        56,
        "assets/fblobby/res/prefab/functionpanel/gamesecondui/FE_GameCustomMode.prefab",
        new string[] { "FBGame_Main/BP" })
    { }
}
