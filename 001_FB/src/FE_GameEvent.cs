/*
 * Awake publishes the behaviour through a static instance, and each enable refreshes the top bar
 * UI; plain classes hold level and experience, level-up rewards and level-up unlocks.
 */
using UnityEngine;
using LitJson;


public class FE_GameEvent : MonoBehaviour {

	public static FE_GameEvent instance;

	public TopMain topMain;

	void Awake() {
		// Each Awake overwrites this, so the most recently awakened copy is the one reached.
		instance = this;
	}

	void OnEnable() {
		topMain.UpdateUI();
	}

	public void OnReturnMain()
	{

	}
}

public class ExpData
{
	public int level;
	public int exp;
}

public class LevelUpRewardData
{
	public int level;
	public RewardData rewardData;
}

public class LevelUpUnlockData
{
	public string unlockedfunction;
	//所解锁的纹章格子
	public int unlockedcrestslot;
	//所解锁的技能
	public int unlockedskillslot;
	//所解锁的导师
	public string unlockedmentor;
	//是否 显示 于 冒险
	public bool showSelf;
}
