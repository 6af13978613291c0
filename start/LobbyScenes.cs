// The lobby's screens of the rankings, quests, teams and controls, as their prefabs would hold them: the screen's
// script on the root, and what the screen's code reads of its children.
using UnityEngine;

public static partial class Program
{
	static void RegisterLobbyScenes()
	{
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
}
