/// <summary>
/// Opens the RecentBattlePanel prefab under "FBGame_Main/BP", passing 66 to UIContext.
/// </summary>
public class RecentBattlePanelContext : UIContext
{
    public RecentBattlePanelContext() : base(66, "assets/fblobby/res/prefab/functionpanel/gamesecondui/RecentBattlePanel.prefab", new string[] { "FBGame_Main/BP" })
    {
    }
}
