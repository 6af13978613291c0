/// <summary>
/// Declares the main game UI context, passing its number, prefab path, layer path and empty extras.
/// </summary>
public class FBGame_MainContext : UIContext
{
    public FBGame_MainContext() : base(2, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameMain.prefab", new string[] { "FBGame_Main/BP" }, 0f, new UIContext[0])
    {
    }
}
