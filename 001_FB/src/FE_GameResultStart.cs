/*
 * Registers itself as Instance in Awake, waits two end-of-frame yields in Start and then pushes a
 * new FE_GameResultContext; ShowFloatingText shows messages only while EffectPool exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FE_GameResultStart : MonoBehaviour {

	public static FE_GameResultStart Instance;
    public FloatingEffectPool EffectPool;
    void Awake()
	{
		Instance = this;
	}
	IEnumerator Start()
	{
        yield return Yielders.EndOfFrame;
        yield return Yielders.EndOfFrame;

		UIContextMgr.JustPush(new FE_GameResultContext());
	}
    public void ShowFloatingText(string msg) {
        if (Instance != null && EffectPool != null) {
            EffectPool.OnClickShowFloatingEffect(msg, 0.5f, 1, false);
        }
    }

    void OnDestroy()
	{
	}
}
