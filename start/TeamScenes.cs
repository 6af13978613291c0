// The lobby's team screens as their prefabs and scenes would hold them: the match-mode panel (FE_GameRookieMode), the
// team-ready panel (FE_GameTeamReady, Lua View/TeamReady.lua), the invite pop-up (Lua View/InvitePanel.lua), and the
// custom room: the scene gameCustomMode (its Lua table View/gameCustomMode.lua on the scene's root, under the lobby's
// UI roots) and its panel FE_GameCustomMode (friend list and row, two tabs, six seats with their Lua table
// View/CustomModeMatchSlot.lua, the add-AI buttons (their taps: --call FE_GameCustomMode.AddAIForTeam1/2) and pop-up
// with its five position tabs, the start button).
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Program
{
	static void RegisterTeamScenes()
	{
		AssetBundle.RegisterBuilder(PANELS + "gameloadpreui/FBGameRookieMode.prefab", prefab => prefab.AddComponent<FE_GameRookieMode>());
		Panel<FE_GameTeamReady>(PANELS + "gamesecondui/TeamReady.prefab");
		Panel<FEWINUIBehaviour>("assets/fblobby/res/prefab/popwin/popwinii/InvitePanel.prefab");
		AssetBundle.RegisterBuilder(PANELS + "gamesecondui/FE_GameCustomMode.prefab", BuildCustomMode);
		// The lobby's sub-scenes whose script opens their screen (Lua's View/<scene>.lua): the custom room, the quests.
		foreach (string scene in new string[] { "gameCustomMode", "gameQuest" })
		{
			SceneManager.RegisterBuilder(scene, () => LobbySubScene(scene));
		}
	}

	/// <summary>A sub-scene of the lobby: the screens' roots, the top bar, the effect pool and the scene's LuaTarget; the
	/// scene binds the top bar's back (returnBtn) to its Lua table's ReturnMain, which loads the lobby again</summary>
	static void LobbySubScene(string scene)
	{
		Make("WIN", new GameObject("Client"));
		GameObject main = new GameObject("FBGame_Main");
		foreach (string root in new string[] { "BP", "POP", "POP2", "TOP" })
		{
			Make(root, main);
		}
		AssetBundleLoader.LoadPrefab("assets/fblobby/res/prefab/topmain/TopMain.prefab", objs => ((GameObject)Object.Instantiate(objs[0])).transform.SetParent(main.transform.Find("TOP"), false));
		new GameObject("EffectPool").AddComponent<FloatingEffectPool>();
		LuaTarget lua = LuaScene(scene);
		main.GetComponentInChildren<TopMain>().returnBtn.GetComponent<Button>().onClick.AddListener(() => lua.InvokeLuaMethod("ReturnMain"));
	}

	static void BuildCustomMode(GameObject prefab)
	{
		prefab.AddComponent<RectTransform>();
		FE_GameCustomMode room = prefab.AddComponent<FE_GameCustomMode>();
		Wire(room, "uiGrid", Make("FriendGrid", prefab).AddComponent<GridLayoutGroup>());
		room.uiGrid.gameObject.AddComponent<RectTransform>();
		GameObject row = Make("FriendRow", prefab);
		row.SetActive(false);
		Wire(room, "friendSlot", row.AddComponent<CustomModeFriendSlot>());
		room.tabDatas = new TabData[] { Tab("FriendTab", prefab), Tab("ClubTab", prefab) };
		room.matchSlots = new CustomModeMatchSlot[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject seat = Make("Seat" + (i + 1), prefab);
			room.matchSlots[i] = seat.AddComponent<CustomModeMatchSlot>();
			room.matchSlots[i].index = i;
			room.matchSlots[i].luaTarget = seat.AddComponent<LuaTarget>();
			room.matchSlots[i].luaTarget.luaFileName = "View.CustomModeMatchSlot";
		}
		Wire(room, "addBtn1", Make("AddAI1", prefab).AddComponent<Button>());
		Wire(room, "addBtn2", Make("AddAI2", prefab).AddComponent<Button>());
		GameObject addAI = Make("AddAIInfo", prefab);
		addAI.SetActive(false);
		Wire(room, "addAIInfo", addAI.AddComponent<CustomAddAIInfo>());
		room.addAIInfo.tabDatas = new TabData[5];
		for (int i = 0; i < 5; i++)
		{
			room.addAIInfo.tabDatas[i] = Tab("Position" + (i + 1), addAI);
		}
		GameObject start = Make("StartGame", prefab);
		start.SetActive(false);
		Wire(room, "startGameObj", start);
	}

	static TabData Tab(string name, GameObject parent)
	{
		GameObject tab = Make(name, parent);
		return new TabData { tab = tab, BackGround = Make("BackGround", tab), CheckMark = Make("CheckMark", tab), Contents = new GameObject[0] };
	}
}
