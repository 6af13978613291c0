/*
 * A list cell that stores its dataObject as a Lua table, or null if it is another type, then calls
 * UpdateUI.
 */
using UnityEngine;

public class LuaInventorySlot : ScrollableCell
{
	public LuaTarget luaTarget;

	public LuaInterface.LuaTable luaTable
	{
		get;
		private set;
	}

	public override void ConfigureCellData()
	{
		luaTable = (dataObject as LuaInterface.LuaTable);
		UpdateUI();
	}

	public void UpdateUI()
	{
	}
}
