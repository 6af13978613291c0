// The lobby's hero and growth screens as their prefabs and scenes would hold them: each panel's script with the
// LuaTarget of its Lua table (Panels.cs), and the sub-scenes the lobby loads for them (UISceneMgr.LoadSceneAsync), each
// a lobby sub-scene (TeamScenes.cs: top bar, Lua table View/<scene>.lua on a LuaTarget): gameCharacterSelect (with
// FBGame_CharacterManager and its hero grid), gameHeroManager and gamePlayerSkillManager.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Program
{
	const string POPWIN = "assets/fblobby/res/prefab/popwin/";

	static void RegisterHeroScenes()
	{
		Panel<FE_GameMyCharacters>(PANELS + "gameloadpreui/FBGame_MyCharacter.prefab");
		Panel<FE_GameCoach>(PANELS + "gamesecondui/GameCoach.prefab");
		Panel<GameCrest>(PANELS + "gameloadpreui/GameCrest.prefab");
		Panel<GameAdvancedTraining>(PANELS + "gamesecondui/GameAdvancedTraining.prefab");
		Panel<MyPlayerInfo>(POPWIN + "popwiniii/MyPlayerInfo.prefab");
		Panel<ChangeNameWin>(POPWIN + "popwini/ChangeNameWin.prefab");
		// The hero attribute pop-up of a shop hero's detail (FEShopCharacterDetail.OnClickReviewAttribute).
		Prefab<FEHeroAttributeUIWin>(POPWIN + "popwini/CharacterAttributeUiWin.prefab", win => { });
		SceneManager.RegisterBuilder("gameCharacterSelect", BuildCharacterSelect);
		SceneManager.RegisterBuilder("gameHeroManager", () => LobbySubScene("gameHeroManager"));
		SceneManager.RegisterBuilder("gamePlayerSkillManager", () => LobbySubScene("gamePlayerSkillManager"));
	}

	static void BuildCharacterSelect()
	{
		GameObject go = new GameObject("FBGame_CharacterManager");
		go.SetActive(false);
		FBGame_CharacterManager manager = go.AddComponent<FBGame_CharacterManager>();
		Wire(manager, "uiGrid", Make("HeroGrid", go).AddComponent<GridLayoutGroup>());
		manager.uiGrid.gameObject.AddComponent<RectTransform>();
		go.SetActive(true);
		LobbySubScene("gameCharacterSelect");
	}

	// A scene whose logic is its Lua table: a LuaTarget on the scene's root runs View/<scene>.lua.
	static LuaTarget LuaScene(string scene)
	{
		GameObject go = new GameObject(scene);
		go.SetActive(false);
		LuaTarget lua = go.AddComponent<LuaTarget>();
		lua.luaFileName = "View." + scene;
		go.SetActive(true);
		Debug.Log("start: " + scene + " scene built");
		return lua;
	}
}
