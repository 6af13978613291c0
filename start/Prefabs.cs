// The prefabs of the login and lobby path, as their files would hold them (AssetBundle.RegisterBuilder): the scene
// manager with its loading screen (inactive until a load: its three layouts and two background images); the lobby's
// top bar with its three ping bars and battery icons, and its match timer and mode panel (hidden until a search starts).
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	static void RegisterPrefabs()
	{
		AssetBundle.RegisterBuilder("assets/fblobby/res/prefab/popwin/popwinii/uiscenemgr.prefab", prefab =>
		{
			UISceneMgr mgr = prefab.AddComponent<UISceneMgr>();
			GameObject screen = Make("SceneLoading", prefab);
			screen.SetActive(false);
			SceneLoading loading = screen.AddComponent<SceneLoading>();
			Wire(loading, "progressRoot", Make("ProgressRoot", screen));
			Wire(loading, "gameLoadImg", Make("GameLoadImg", screen));
			Wire(loading, "imageFadeInOut", Make("FadeInOut", screen).AddComponent<Image>());
			loading.img_bg = new Image[] { Make("Bg1", loading.gameObject).AddComponent<Image>(), Make("Bg2", loading.gameObject).AddComponent<Image>() };
			Wire(mgr, "sceneLoading", loading);
		});
		AssetBundle.RegisterBuilder("assets/fblobby/res/prefab/topmain/TopMain.prefab", prefab =>
		{
			TopMain top = prefab.AddComponent<TopMain>();
			top.PingImgs = new RectTransform[3];
			for (int i = 0; i < 3; i++)
			{
				top.PingImgs[i] = Make("Ping" + i, prefab).AddComponent<RectTransform>();
			}
			top.BatteryImgs = new GameObject[] { Make("Battery0", prefab), Make("Battery1", prefab), Make("Battery2", prefab) };
			top.matchTimer.gameObject.SetActive(false);
			top.MatchModePanel.gameObject.SetActive(false);
		});
	}
}
