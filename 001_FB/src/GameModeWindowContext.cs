/*
 * Gives the base UIContext the GameModeWindow prefab path, the value 47 and the FBGame_Main/BP
 * path.
 */
using UnityEngine;

public class GameModeWindowContext : UIContext
{
    public GameModeWindowContext()
        : base(
        47,
        "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameModeWindow.prefab",
        new string[] {
        "FBGame_Main/BP"
        })
    {

    }
}
