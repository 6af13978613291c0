/*
 * Keeps the given Lua table and gives the UIContext base a fixed number, the main prefab path and
 * one string path.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class FE_CustomGameMainContext : UIContext
{

    public LuaTable luaTable;

	public FE_CustomGameMainContext(LuaTable _luaTable):base(79,
	"assets/fblobby/res/prefab/functionpanel/customgame/customgamemain.prefab",
	new []{"FBGame_Main/BP"}){
	luaTable=_luaTable;

		}

}
