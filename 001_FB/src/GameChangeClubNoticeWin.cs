/*
 * Notice popup driven by Lua: Open restarts the intro tween, starting the second tween from its
 * callback, and passes the context's notice text to the Lua Open method. Close only plays the exit
 * tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameChangeClubNoticeWin : FEWINUIBehaviour
{
    GameChangeClubNoticeWinContext ccontext;

    public LuaTarget luaTarget;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Open()
    {
        base.Open();
        CommonFunc.HOTweenRestartById("ChangeClubNoticeWinIn", null, () => { CommonFunc.HOTweenRestartById("ChangeClubNoticeWinColIn"); });
        // A direct cast, so a context of another type throws here.
        ccontext = (GameChangeClubNoticeWinContext)context;
        luaTarget.InvokeLuaMethod("Open", ccontext.Notice);
    }

    public override void Close()
    {
        CommonFunc.HOTweenRestartById("ChangeClubNoticeWinOut", null, () => { CommonFunc.HOTweenRestartById("ChangeClubNoticeWinColOut"); });
    }


    static Action blk;
    static Action bll;
}
