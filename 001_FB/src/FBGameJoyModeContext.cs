/// <summary>
/// A UIContext that passes the joy mode panel's number, prefab path and path list to its base.
/// </summary>
public class FBGameJoyModeContext : UIContext
{
    public FBGameJoyModeContext() : base(67, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/FBGameJoyMode.prefab", new string[] { "FBGame_Main/BP" })
    {
    }
}
