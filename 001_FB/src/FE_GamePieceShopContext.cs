/*
 * Context for the fragment exchange popup. It gives the base class the panel name and the POP
 * path. type picks the starting tab: 1 for players, 2 for skins, anything else for players.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FE_GamePieceShopContext : WUIContext
{
    public int type = 0;

    [Obsolete]
    public FE_GamePieceShopContext(int _type)
        : base("GameShopPiecePanel", new string[] { "FBGame_Main/POP" })
    {
        type = _type;
    }

    [Obsolete]
    public FE_GamePieceShopContext()
        : base("GameShopPiecePanel", new string[] { "FBGame_Main/POP" })
    {
    }
}
