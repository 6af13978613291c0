/*
 * Clears the marquee, loaded asset bundles and window lists on wake, then waits two end-of-frame
 * yields in Start before loading the title scene from its bundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LuaFramework;

public class FBTempJumpTitle : MonoBehaviour 
{
	void Awake() {
		GameMarquee.instance.DestroySelf();
		AssetBundleLoader.UnLoadAssetBundle();
		FENoScenceWinMgr.LoadedList.Clear();
		FEPOPWINMgr.winLoadedList.Clear();
	}

	IEnumerator Start ()
	{
		yield return Yielders.EndOfFrame;
		yield return Yielders.EndOfFrame;
		UISceneMgr.instance.LoadSceneWithBundlePath("assets/fblobby/scene/title","title");
	}
}
