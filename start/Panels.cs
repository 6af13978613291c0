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
		Panel<FBGame_Main>(PANELS + "gameloadpreui/GameMain.prefab");
		Panel<FE_GameShop>(PANELS + "gameloadpreui/fe_gameshop.prefab");
		Panel<FBGameQuest>(PANELS + "gamesecondui/FBGame_Quest.prefab", quest =>
		{
			// The claim's pop-ups, hidden until shown: a quest with its reward (its submit button is the Lua's), the reward taken.
			QuestSubmitInfo submit = Make("QuestSubmitInfo", quest.gameObject).AddComponent<QuestSubmitInfo>();
			submit.rewardItems = new RewardItem[] { Make("Reward1", submit.gameObject).AddComponent<RewardItem>() };
			submit.gameObject.SetActive(false);
			Make("QuestRewardWin", quest.gameObject).AddComponent<QuestRewardWin>().gameObject.SetActive(false);
		});
		Panel<FE_CustomGameMain>(PANELS + "customgame/customgamemain.prefab");
		Panel<FE_GameResult>(PANELS + "gameresult/GameResult.prefab", result =>
		{
			// The normal result's two pages: the score and the six player cards (with the count-down text its Awake
			// finds), then the user's exp and rewards.
			NormalGameResult normal = Make("normalResult", result.gameObject).AddComponent<NormalGameResult>();
			GameObject baseInfo = Make("ResultBaseInfo", normal.gameObject);
			Make("Text", Make("ResultPanel", baseInfo));
			GameResultBaseInfo info = baseInfo.AddComponent<GameResultBaseInfo>();
			info.GameResultHeroSlots = new GameResultHeroSlot[6];
			for (int i = 0; i < 6; i++)
			{
				info.GameResultHeroSlots[i] = Make("HeroSlot" + i, baseInfo).AddComponent<GameResultHeroSlot>();
			}
			Wire(normal, "ResultBaseInfo", info);
			Wire(normal, "ResultHeroInfo", Make("ResultHeroInfo", normal.gameObject).AddComponent<GameResultHeroInfo>());
			Wire(result, "normalResult", normal);
		});
		// The replay library (C#): its list's row (the inactive template the panel's ReplaySlot holds), whose detail
		// button opens the saved result.
		Prefab<FE_GameReplay>(PANELS + "gamesecondui/GameReplay.prefab", replay => Wire(replay, "ReplaySlot", Cell<FE_GameReplaySlot>(replay.scrollController, "ReplaySlot")));
		// Play against the AI (its Lua table's Open), with the hero list's filter tabs: all, C, F, G.
		Panel<FE_GameThreeTrainingMode>(PANELS + "gameloadpreui/GameTrainingMode.prefab", mode => mode.tabs.obj_tab = System.Array.ConvertAll(new[] { "All", "C", "F", "G" }, tab => new TabData { tab = Make("Filter" + tab, mode.gameObject) }));
		Prefab<FBGameStoryMap>(PANELS + "story/GameStoryMap.prefab", map => { });
		Panel<FBGameChatWindow>(FBGameChatWindowConsts.loadPath);
		Panel<FEWINUIBehaviour>("assets/fblobby/res/prefab/popwin/popwini/SetUserName.prefab");
		Panel<FEWINUIBehaviour>("assets/fblobby/res/prefab/popwin/popwini/GameAnnounce.prefab");
		// The match-found pop-up with its players' row (the slot view that hands them to Lua), and the hero pick.
		Panel<MatchReadyPanel>("assets/fblobby/res/prefab/popwin/popwinii/Match3V3Panel.prefab", panel => Make("Slots", panel.gameObject).AddComponent<FEMatch3V3PanelSlot>());
		Panel<FBGameThreeMatchReady>(PANELS + "threematch/GameThreeMatchReady.prefab");
	}

	static void Panel<T>(string path, System.Action<T> fill = null) where T : MonoBehaviour
	{
		AssetBundle.RegisterBuilder(path, prefab =>
		{
			prefab.AddComponent<RectTransform>();
			LuaTarget lua = prefab.AddComponent<LuaTarget>();
			lua.luaFileName = "View." + System.IO.Path.GetFileNameWithoutExtension(path);
			T panel = prefab.AddComponent<T>();
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType == typeof(LuaTarget))
				{
					Wire(panel, f.Name, lua);
				}
			}
			if (fill != null)
			{
				fill(panel);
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
}
