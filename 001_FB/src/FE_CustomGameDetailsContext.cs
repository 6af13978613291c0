/*
 * Keeps the given Lua table and passes the UIContext base a fixed number, the details prefab path
 * and one string path.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class FE_CustomGameDetailsContext : UIContext
{

    public LuaTable luaTable;

	public FE_CustomGameDetailsContext(LuaTable _luaTable):base(83,
	"assets/fblobby/res/prefab/functionpanel/customgame/customgamedetails.prefab",
	new []{"FBGame_Main/BP"}){
	luaTable=_luaTable;

		}

}
