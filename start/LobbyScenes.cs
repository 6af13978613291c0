// The lobby's screens of the rankings, quests, teams and controls, as their prefabs would hold them: the screen's
// script on the root (with its Lua table, see Panels.cs), what the screen's code reads of its children, and a
// scrolling list's row (its cell prefab).
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	static void RegisterLobbyScenes()
	{
		Panel<RankPanel>(PANELS + "gamesecondui/RankPanel.prefab", panel => List(panel.scrollControl, LuaScript<RankPanelSlot>(new GameObject("RankPanelSlot"), "RankPanelSlot")));
		Panel<FE_GameLadderTournamentMain>(PANELS + "gameloadpreui/FE_GameLadderTournamentMain.prefab");
		PopWin<DivisionRank>("popwinii/DivisionRankPanel.prefab", rank =>
		{
			// The row's place frames: 1st, 2nd, 3rd, the others.
			GameObject row = rank.divisionSlot.gameObject;
			rank.divisionSlot.rankFrameObjs = new GameObject[] { Make("First", row), Make("Second", row), Make("Third", row), Make("Other", row) };
		});
	}

	// A pop-up's prefab (FEPOPWINMgr): its script on the root.
	static void PopWin<T>(string path, System.Action<T> wire = null) where T : MonoBehaviour
	{
		AssetBundle.RegisterBuilder("assets/fblobby/res/prefab/popwin/" + path, prefab =>
		{
			prefab.AddComponent<RectTransform>();
			T win = prefab.AddComponent<T>();
			if (wire != null)
			{
				wire(win);
			}
		});
	}

	// A scrolling list: its ScrollRect's content holds a copy of the row for each item.
	static void List(ScrollableAreaController list, ScrollableCell row)
	{
		ScrollRect rect = list.gameObject.AddComponent<ScrollRect>();
		rect.content = Make("Content", list.gameObject).AddComponent<RectTransform>();
		row.transform.SetParent(list.transform, false);
		list.cellPrefab = row;
	}
}
