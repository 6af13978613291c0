/*
 * Defines the UI context for the ladder tournament main panel, passing UIContext fixed values that
 * include its prefab asset path.
 */
using CHSocket;
using UnityEngine;


#region FE_GameLadderTournamentMainContext
public class FE_GameLadderTournamentMainContext : UIContext
{
    public FE_GameLadderTournamentMainContext()
        : base(38,
            "assets/fblobby/res/prefab/functionpanel/gameloadpreui/FE_GameLadderTournamentMain.prefab",
            new string[] { "FBGame_Main/BP" }, 0f, null)
    {
    }
}
#endregion
