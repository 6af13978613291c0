/*
 * Keeps the given Lua table and gives the UIContext base a fixed number, the room prefab path and
 * one string path.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class FE_CustomGameRoomContext : UIContext
{

    public LuaTable luaTable;

	public FE_CustomGameRoomContext(LuaTable _luaTable):base(80,
	"assets/fblobby/res/prefab/functionpanel/customgame/customgameroom.prefab",
	new []{"FBGame_Main/BP"}){
	luaTable=_luaTable;

		}

}
