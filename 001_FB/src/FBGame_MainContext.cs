public class FBGame_MainContext : UIContext
{
    public FBGame_MainContext() : base(2, "assets/fblobby/res/prefab/functionpanel/fbgame_main/FBGame_Main.prefab", new string[] { "FBGame_Main/BP" }, 0f, null)
    {
    }
}
