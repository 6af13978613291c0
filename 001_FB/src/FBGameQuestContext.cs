/*
 * Describes how the quest panel is built: both constructors pass the same UI type, prefab path and
 * one path under the main panel to the base, and only one of them keeps a Lua table.
 */
using LuaInterface;

public class FBGameQuestContext : UIContext
{
	public FBGameQuestContext(LuaTable _luaTable) : base(UIType.FBGameQuest, "assets/fblobby/res/prefab/functionpanel/gamesecondui/FBGame_Quest.prefab", new string[]
	{
		"FBGame_Main/BP"
	}, 0f, null)
	{
		this.luaTable = _luaTable;
	}

	public FBGameQuestContext() : base(UIType.FBGameQuest, "assets/fblobby/res/prefab/functionpanel/gamesecondui/FBGame_Quest.prefab", new string[]
	{
		"FBGame_Main/BP"
	}, 0f, null)
	{
	}

	/// <summary>
	/// Empties the week, day and quest lists held in PublicGameData.
	/// </summary>
	public static void Clear()
	{
		PublicGameData.WeekDataList.Clear();
		PublicGameData.DayDataList.Clear();
		PublicGameData.questDataList.Clear();
	}

	public LuaTable luaTable;

	public float rectPosition = 1f;

	public static bool hasComplete = false;
}
