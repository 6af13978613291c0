/*
 * Fills a fixed row of RewardItem slots on wake from the list stored under key 1 in
 * PublicGameData.guideReward. Static helpers load a rewards text asset and forward its text to Lua
 * through Game.EventSendMessage, or clear that shared dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FEFirstSelectGuide : MonoBehaviour {
    public RewardItem[] items;
    public static void LoadGuideRewardData() {
        AssetBundleLoader.LoadTextAsset("text",
                "assets/fblobby/text/text/in_game_rewards.txt", delegate(UnityEngine.Object[] objs) {
                    if (objs.Length > 0) {
                        TextAsset textAsset = objs[0] as TextAsset;
                        LuaFramework.Util.CallMethod("Game", "EventSendMessage", "InGameReward", textAsset.text);
                        
                    }
                });
    }
    public static void ClearAll() {
        PublicGameData.guideReward.Clear();
    }

    void Awake() {
        UpdateUI();
    }

    void UpdateUI() {
        List<RewardData> rewards = null;
        if (PublicGameData.guideReward.TryGetValue(1, out rewards)) {
            for (int i = 0; i < items.Length; i++) {
                // With 3 rewards and 5 slots, slots 0-2 get data and slots 3-4 are hidden; without
                // key 1 no slot is touched.
                if (rewards.Count >= i + 1)
                    items[i].SetData(rewards[i]);
                else
                    items[i].gameObject.SetActive(false);
            }

        }
    }
}
