/*
 * A popup context optionally carries a Lua table, which its window reads back by casting the
 * context on open.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class GameCrestSlotResolvedContext : WUIContext{
	
	public LuaTable luaTable;
	
	public GameCrestSlotResolvedContext(LuaTable _luaTable) : 
	base("assets/fblobby/res/prefab/popwin/popwini/GameCrestResolved.prefab", new string[]{"FBGame_Main/POP"})
	{
		luaTable = _luaTable;
	}

	/// <summary>
	/// Without a table, luaTable stays null for later readers.
	/// </summary>
	public GameCrestSlotResolvedContext() : 
	base("assets/fblobby/res/prefab/popwin/popwini/GameCrestResolved.prefab", new string[]{"FBGame_Main/POP"})
	{}
}

public class GameCrestSlotResolved : FEWINUIBehaviour {

	
	GameCrestSlotResolvedContext wcontext;



	public override void Open()
	{
		// The as-cast yields null rather than throwing if the context is another type.
		wcontext = context as GameCrestSlotResolvedContext;
	}
	
	private void OnEnbale()
	{
		wcontext = context as GameCrestSlotResolvedContext;
	}

	
	public override void Close()
	{
		
	}

	public override void PlayOpenAni()
	{
		
	}
	
	public override void PlayCloseAni()
	{
		
	}

}
