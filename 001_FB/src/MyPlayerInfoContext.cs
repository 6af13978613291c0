/*
 * Describes the character info popup: its prefab path, its POP parent, and the character id and
 * Lua view table that MyPlayerInfo.Open passes to Lua.
 */
using UnityEngine;
using LuaInterface;

public class MyPlayerInfoContext : WUIContext
{

    public int charid;
    public MyPlayerInfoContext():base("assets/fblobby/res/prefab/popwin/popwiniii/MyPlayerInfo.prefab", new string[] {"FBGame_Main/POP"})
    {

    }

    public LuaTable characterView;

    public MyPlayerInfoContext(int id,LuaTable _characterView)
        : base("assets/fblobby/res/prefab/popwin/popwiniii/MyPlayerInfo.prefab", new string[] { "FBGame_Main/POP" })
    {
        charid = id; characterView = _characterView;
    }

}
