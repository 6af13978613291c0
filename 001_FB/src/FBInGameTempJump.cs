/*
 * Tears down the current session on wake: marquee, tweens, UI contexts, window lists,
 * localization, loading bar and chat socket. It unloads bundles except the game UI prefab bundle,
 * frees memory, then loads the Game scene.
 */
using UnityEngine;
using LuaFramework;

using UnityEngine.SceneManagement;

public class FBInGameTempJump : MonoBehaviour {

	void Awake() {
		GameMarquee.instance.DestroySelf();
		Holoville.HOTween.HOTween.Kill();
		UIContextMgr.ClearAll();
		ResourceManager.Instance.UnloadAllBundlesExcept(true, new string[]{"assets/fbgame/res/uiresources/prefabs/gameui.prefab.bd"});

		PublicGameData.TopMainList.Clear();
		FENoScenceWinMgr.LoadedList.Clear();
		FEPOPWINMgr.winLoadedList.Clear();
		Localization.Destroy();

		LoadingBarUI.DestroyInstance();
		
		CHChatSocket.instance.CloseAndDestory();

		LuaFramework.Util.ClearMemory();
		UISceneMgr.instance.LoadSceneWithBundlePath("assets/fbgame/scenes/game", "Game");
	}
}
