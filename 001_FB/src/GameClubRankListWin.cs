/*
 * Club rank list popup: Open plays intro tweens, reads the selected stage from its context and
 * passes it to the Lua Open method; Close plays the exit tweens.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameClubRankListWin : FEWINUIBehaviour
{
    GameClubRankListWinContext gContext;

    public LuaTarget luaTarget;

    public override void Open()
    {
        base.Open();
        CommonFunc.DoTween("ClubRankListIn", "ClubRankListColIn");
        gContext = context as GameClubRankListWinContext;
        luaTarget.InvokeLuaMethod("Open", gContext.SelectStage);
    }

    public override void Close()
    {
        base.Close();
        CommonFunc.DoTween("ClubRankListOut", "ClubRankListColOut");
    }
}
