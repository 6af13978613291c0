// The scenes of the title and the lobby, made as their scene files would hold them: the title (FBGameTitleStart with
// its serialized fields, and the UI root Client/WIN that the title panel hangs under), the jump scenes that go back
// to the title or on into a match, and the lobby (FEGameMainUIStart and the roots its screens hang under).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Program
{
	static void RegisterTitleScenes()
	{
		SceneManager.RegisterBuilder("title", BuildTitle);
		SceneManager.RegisterBuilder("launch", BuildTitle);
		SceneManager.RegisterBuilder("GameTempGoTitle", () => new GameObject("FBTempJumpTitle").AddComponent<FBTempJumpTitle>());
		SceneManager.RegisterBuilder("gameTempGoInGame", () => new GameObject("FBInGameTempJump").AddComponent<FBInGameTempJump>());
		SceneManager.RegisterBuilder("gameMain", BuildMain);
		// Back from a match (UIGame.OnQuitGame, or through the result: UISceneMgr's "gameResult"): the jump scene's script
		// is not in the sources; the screens loaded before are forgotten, as the title's jump (FBTempJumpTitle) does, and
		// the lobby is built in its place.
		SceneManager.RegisterBuilder("gameTempGoMain", () =>
		{
			FENoScenceWinMgr.LoadedList.Clear();
			FEPOPWINMgr.winLoadedList.Clear();
			BuildMain();
		});
	}

	static void BuildTitle()
	{
		GameObject win = Make("WIN", new GameObject("Client"));
		GameObject go = new GameObject("FBGameTitleStart");
		go.SetActive(false);
		FBGameTitleStart start = go.AddComponent<FBGameTitleStart>();
		Wire(start, "loadView", Make("LoadView", win).AddComponent<LoadView>());
		Wire(start, "txt_ver", MakeText("Version", win));
		GameTitlePopWin popWin = Make("PopWin", win).AddComponent<GameTitlePopWin>();
		Wire(popWin, "msgLabel", MakeText("Message", popWin.gameObject));
		Wire(start, "popWin", popWin);
		// The offline AI match button: its click is set in the scene to FBGameTitleStart.OnClickAIEnter.
		Button ai = Make("AITraining", win).AddComponent<Button>();
		ai.onClick.AddListener(start.OnClickAIEnter);
		Wire(start, "aiTrainingObj", ai.gameObject);
		// The platform SDK's callbacks arrive on this object; it lives on across scenes.
		if (Object.FindObjectOfType<ZenvalorSDKCallbackMessage>() == null)
		{
			GameObject sdk = new GameObject("ZenvalorSDKCallbackMessage");
			sdk.AddComponent<ZenvalorSDKCallbackMessage>();
			Object.DontDestroyOnLoad(sdk);
		}
		go.SetActive(true);
		Debug.Log("start: title scene built");
	}

	// The lobby: the FBGame_Main canvas with its layers, the floating tips, and the lobby's start.
	static void BuildMain()
	{
		Make("WIN", new GameObject("Client"));
		GameObject main = new GameObject("FBGame_Main");
		foreach (string root in new string[] { "BP", "POP", "POP2", "TOP" })
		{
			Make(root, main);
		}
		new GameObject("EffectPool").AddComponent<FloatingEffectPool>();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		new GameObject("FEGameMainUIStart").AddComponent<FEGameMainUIStart>();
		Debug.Log("start: lobby scene built");
	}
}
