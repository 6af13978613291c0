/*
 * Describes the title panel for UIContextMgr; both constructors pass the same prefab path and base
 * arguments, and one also stores the given BaseServerInfo.
 */
using UnityEngine;

public class FBGame_TitleContext : UIContext
{
    public BaseServerInfo bsi;

    public FBGame_TitleContext(BaseServerInfo _bsi)
        : base(1,
        "assets/fblobby/res/prefab/functionpanel/fbgame_title/FBGame_Title.prefab",
        new string[] { "Client/WIN" },
        0f, null)
    {
        bsi = _bsi;
    }
    public FBGame_TitleContext() : base(1,
        "assets/fblobby/res/prefab/functionpanel/fbgame_title/FBGame_Title.prefab",
        new string[] { "Client/WIN" },
        0f, null)
    {
    }
}
