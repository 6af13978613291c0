/*
 * Builds the UI context for the rookie mode panel from a fixed id, a prefab path and a path list.
 */
using UnityEngine;

public class FE_GameRookieModeContext : UIContext
{
    public FE_GameRookieModeContext() : 
        base(32, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/FBGameRookieMode.prefab",
            new string[] {"FBGame_Main/BP"}) { 
    }
}
