// The panels' prefabs, as their files would hold them: the panel's script on the root, and the LuaTarget its
// LuaTarget fields point at, bound to the panel's Lua table lua/View/<prefab name>.lua (the name UIContext.name gives).
// A list (ScrollableAreaController) of the panel gets a blank cell, the kind of cell the prefab held not being in
// the sources. A panel that is not listed here loads as a blank prefab.
using System.Reflection;
using UnityEngine;

public static partial class Program
{
	const string PANELS = "assets/fblobby/res/prefab/functionpanel/";

	static void RegisterPanels()
	{
		Panel<FBGame_Title>(PANELS + "fbgame_title/FBGame_Title.prefab");
		Panel<FBGame_Main>(PANELS + "fbgame_main/FBGame_Main.prefab");
		Panel<FE_GameShop>(PANELS + "gameloadpreui/fe_gameshop.prefab");
		Panel<FBGameQuest>(PANELS + "gamesecondui/FBGame_Quest.prefab");
		Panel<FE_CustomGameMain>(PANELS + "customgame/customgamemain.prefab");
		Panel<FE_GameResult>(PANELS + "gameresult/GameResult.prefab");
	}

	static void Panel<T>(string path, System.Action<T> wire = null) where T : MonoBehaviour
	{
		AssetBundle.RegisterBuilder(path, prefab =>
		{
			prefab.AddComponent<RectTransform>();
			T panel = LuaScript<T>(prefab, System.IO.Path.GetFileNameWithoutExtension(path));
			if (wire != null)
			{
				wire(panel);
			}
			foreach (ScrollableAreaController list in prefab.GetComponentsInChildren<ScrollableAreaController>(true))
			{
				if (list.cellPrefab == null)
				{
					list.cellPrefab = list.transform.Find("Cell").gameObject.AddComponent<ScrollableCell>();
				}
			}
		});
	}

	// The script T on go, with the LuaTarget its LuaTarget fields point at, bound to lua/View/<view>.lua.
	static T LuaScript<T>(GameObject go, string view) where T : MonoBehaviour
	{
		LuaTarget lua = go.AddComponent<LuaTarget>();
		lua.luaFileName = "View." + view;
		T script = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType == typeof(LuaTarget))
			{
				Wire(script, f.Name, lua);
			}
		}
		return script;
	}
}
