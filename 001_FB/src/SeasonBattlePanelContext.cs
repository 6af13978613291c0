/// <summary>
/// Opens the SeasonBattlePanel prefab under "FBGame_Main/BP", passing 65 to UIContext.
/// </summary>
public class SeasonBattlePanelContext : UIContext
{
    public SeasonBattlePanelContext() : base(65, "assets/fblobby/res/prefab/functionpanel/gamesecondui/SeasonBattlePanel.prefab", new string[] { "FBGame_Main/BP" })
    {
    }
}
