/// <summary>
/// Declares the game-mail UI context, passing the base a number, its prefab path and one layer
/// path.
/// </summary>
public class FBGameMailContext : UIContext
{
    public FBGameMailContext() : base(44, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameMail.prefab", new string[] { "FBGame_Main/BP" })
    {
    }
}
