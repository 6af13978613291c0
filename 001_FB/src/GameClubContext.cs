
/// <summary>
/// Registers the club panel prefab under FBGame_Main/BP with the number 62.
/// </summary>
public class GameClubContext : UIContext
{
    public GameClubContext() : base(
        62,
        "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameClubNew.prefab",
        new string[] { "FBGame_Main/BP" })
    { }
}
