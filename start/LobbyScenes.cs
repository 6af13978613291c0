// The lobby's screens of the rankings and the ladder, the level and coin ranking window, and the invalid-match notice,
// as their prefabs would hold them: the screen's script on the root (with its Lua table, see Panels.cs), what the
// screen's code reads of its children, a list's row with its Lua table.
using UnityEngine;

public static partial class Program
{
	static void RegisterLobbyScenes()
	{
		Panel<RankPanel>(PANELS + "gamesecondui/RankPanel.prefab", panel =>
		{
			RankPanelSlot row = Cell<RankPanelSlot>(panel.scrollControl, "RankPanelSlot");
			row.luatarget = row.gameObject.AddComponent<LuaTarget>();
			row.luatarget.luaFileName = "View.RankPanelSlot";
		});
		Prefab<MatchInvalidMatch>("assets/fblobby/res/prefab/popwin/popwinii/InvalidMatch.prefab", invalid => { });
		Panel<FE_GameLadderTournamentMain>(PANELS + "gameloadpreui/FE_GameLadderTournamentMain.prefab");
		Prefab<DivisionRank>("assets/fblobby/res/prefab/popwin/popwinii/DivisionRankPanel.prefab", rank =>
		{
			// The row's place frames: 1st, 2nd, 3rd, the others.
			GameObject row = rank.divisionSlot.gameObject;
			rank.divisionSlot.rankFrameObjs = new GameObject[] { Make("First", row), Make("Second", row), Make("Third", row), Make("Other", row) };
		});
		// The level and coin ranking window (WinRankContext's pop-up): the window's script, CharacterRankWindowUI (the
		// pop-up behaviour FEPOPWINMgr asks of it is added as a placeholder prefab gives it).
		Prefab<CharacterRankWindowUI>("assets/fblobby/res/prefab/popwin/popwinii/WinRank.prefab", window => { });
		// The event pop-ups of the lobby, Lua only: the login bonus, the first charge, the lucky draw, the win box's preview.
		Panel<FEWINUIBehaviour>("assets/fblobby/res/prefab/popwin/popwiniii/GameProfitLogin.prefab");
		Panel<FEWINUIBehaviour>("assets/fblobby/res/prefab/popwin/popwiniii/FirstCharge.prefab");
		Panel<FEWINUIBehaviour>("assets/fblobby/res/prefab/popwin/popwiniii/PuzzleDraw.prefab");
		Panel<FEWINUIBehaviour>("assets/fblobby/res/prefab/popwin/popwinii/FirstWinRewardInfo.prefab");
	}

	// What these prefabs bind, on each panel once it shows (Input.cs Bind): a leaderboard row's tap shows that player's card.
	static void BindLobbyScenes()
	{
		foreach (RankPanelSlot row in Object.FindObjectsOfType<RankPanelSlot>())
		{
			if (s_Bound.Add(row))
			{
				row.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(row.OnClickShowInfo);
			}
		}
	}
}
