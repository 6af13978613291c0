/*
 * Describes how to load the chat window. It passes the prefab path and two path strings to
 * WUIContext, and it holds flags, friend data and a LuaTable supplied by the caller.
 */
using UnityEngine;
using LuaInterface;
public class FBGameChatWindowConsts
{
    public static string loadPath = "assets/fblobby/res/prefab/popwin/popwini/FBGameChatWindowUI.prefab";

}

public class FBGameChatWindowContext : WUIContext
{
    public int[] wins;
    public bool isTeam;
    public bool isWorld;
    public bool isFriend;
    public FriendData friendData;

    public LuaTable luaTable;

    public FBGameChatWindowContext(LuaTable _luaTable)
        : base(
            FBGameChatWindowConsts.loadPath,
            new string[]
            {
                "FBGame_Main/POP",
                "FBGameThreeMatchReady/POP"
            }
          )
    {
        luaTable = _luaTable;
    }


}
