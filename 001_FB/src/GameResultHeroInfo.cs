/*
 * Fills the post-match result panel for the local player and animates the account experience bar.
 * ShowHeroInfo works out the account level and experience from before the match, using the stored
 * totals minus the amount gained. UpdateUI then fills the avatar, rewards, hero slots and prompts
 * from the result loader that FE_GameResult exposes. UpdateUserExp drives the bar with the
 * OnUpdateExp coroutine and, when the level rose, chains a second run through its callback. Hero
 * level gains found by AddPlayerLevelUp go into the loader's levelUpDataList, which a popup shows
 * once and empties on close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using LuaInterface;
using I2.Loc;


public class GameResultHeroInfo : View
{
    public UnityEngine.UI.Image UserIcon;
    public UnityEngine.UI.Image UserFrame;
    public UnityEngine.UI.Text AddUserExpLabel;
    public UnityEngine.UI.Text UserNameLabel;
    public GameObject heroInfoObj;
    public UnityEngine.UI.Text level1;
    public UnityEngine.UI.Text level2;
    public GameResultMyHeroInfoSlot[] resultInfoSlots;
    public ResultRewardItem[] rewards;
    public GameObject levelUpImg;
    public GameObject obj_OneMore;
    public UnityEngine.UI.Text oneMoreText;
    public UnityEngine.UI.Slider userExpSlider;

    public DoubleProperty DoubleInfo;

	public List<Transform> aniEffectList = new List<Transform>();

	/// <summary>
	/// preLevel is the account level before the match, computed in ShowHeroInfo; curLevel is the
	/// level after it, set in UpdateUserExp.
	/// </summary>
	private int preLevel;
	private int curLevel;
	/// <summary>
	/// Account experience total before the match: the current total minus the amount this result
	/// added.
	/// </summary>
	private int tempPreExp;
	public GameObject doubleObj;
	public GameObject btnObj;
	public CreditUI creditUI;
	/// <summary>
	/// Seconds waited between animation steps; a run that starts from 0 takes 100 steps.
	/// </summary>
	private float costTime = 0.02f;

    public void ShowHeroInfo(params object[] _params)
	{
        SetEffect();
        Debug.Log(string.Format("--------Team ID: <color=red>{0}</color>", PublicGameData.teamId));
        gameObject.SetActive(true);
        preLevel = UsersDataManager.instance.playUserData.level;
        tempPreExp = UsersDataManager.instance.playUserData.exp - FE_GameResult.instance.ResultDataLoader.userAddExp;
        // Lowers preLevel until the experience GetUserExpByLevel gives for it fits the pre-match
        // total, never below 1. Example: at level 5 with 1200 exp and 300 gained, tempPreExp is
        // 900; if level 5 needs 1000 and level 4 needs 600, preLevel ends at 4. This must run
        // before UpdateUI, whose UpdateUserExp reads preLevel and tempPreExp.
        while (preLevel > 1 && ExpDataManager.instance.GetUserExpByLevel(preLevel) > tempPreExp)
        {
            preLevel--;
        }
        // Cleared here; UpdateUserExp sets it from the user data.
        curLevel = 0;
        UpdateUI();
    }

	void SetEffect()
	{
		// Kept hidden until a level-up finishes animating; the effect is loaded under it in
		// advance.
		levelUpImg.SetActive(false);
		this.LoadEffect("assets/fblobby/res/effect/Levelup_Account.prefab", levelUpImg.transform);
	}

	void LoadEffect(string effectName, Transform parent)
	{
		// The load is asynchronous, and `this != null` uses Unity's destroyed-object check. If the
		// panel is gone before the prefab arrives, nothing is instantiated. Scale and position are
		// reset so the effect sits at the parent's origin.
		AssetBundleLoader.LoadPrefab(effectName, delegate(UnityEngine.Object[] objs) {
			if (objs != null && objs.Length > 0 && this != null && this != null)
			{
				GameObject effectObj = UnityEngine.Object.Instantiate (objs [0]) as GameObject;
				effectObj.transform.SetParent (parent);
				effectObj.transform.localScale = Vector3.one;
				effectObj.transform.localPosition = Vector3.zero;
			}
		});
	}
	void UpdateUI()
	{
		// Slots are hidden first so that UpdateHeroInfoSlots shows only the slots this result
		// fills.
		SetOneMore();
		//玩家头像;
		HideAllSlots();
		AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", UsersDataManager.instance.GetHeadIconID(UsersDataManager.instance.headID)), UserIcon);
		CommonFunc.LoadHeadFrame(UserFrame, UsersDataManager.instance.headFrame);
		UserNameLabel.text = UsersDataManager.instance.playUserData.userName;
		string log = string.Empty;
		heroInfoObj.SetActive(true);
		//英雄信息;


		if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0 || 
			FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0 && PublicGameData.is3v3RankMode)
		{
			// The condition holds for MULTI_3ON3_AI0 whether ranked or not; only then is the lobby
			// character updated.
			UpdateLobbyShow();
		}

		// These three calls depend on ShowHeroInfo having set preLevel and tempPreExp. Hero slots
		// come last because they collect the level-ups the popup shows.
		UpdateUserExp();
		//奖励
		UpdateRewards();
		//绘制英雄信息界
		UpdateHeroInfoSlots ();
        // The purchase and double-reward prompts apply to every mode except the three
        // single-player ones.
        bool showOneMore = FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.SINGLE_1ON1 && FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.SINGLE_2ON2 && FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.SINGLE_3ON3;
        if (showOneMore)
        {
            // 钻石不足80提示购买
            if (UsersDataManager.instance.playUserData.credit < 80
                && creditUI!=null)
            {
                // OnPointerDown is invoked directly, with null event data, as if the panel had
                // been pressed.
                creditUI.ShowCredit(true);
                creditUI.OnPointerDown(null);
            }

            //双倍赠送提示
            if (DoubleInfo!=null)
            {
                // Shown when any double-coin or double-exp count remains, or when either end time
                // is still after now_dt.
                if (UsersDataManager.double_coint_count!=0 || UsersDataManager.double_coint_dt- UsersDataManager.now_dt >0
                    || UsersDataManager.double_exp_count != 0 || UsersDataManager.double_exp_dt - UsersDataManager.now_dt > 0)
                {
                    DoubleInfo.ShowDouble(true);
                }
            }
        }

        // Each COIN reward's value is subtracted from the cached coin balance; other reward types
        // and null entries are skipped. Example: a balance of 500 with coin rewards of 100 and 50
        // ends at 350.
        if (FE_GameResult.instance.ResultDataLoader.resultRewardList != null && FE_GameResult.instance.ResultDataLoader.resultRewardList.Count > 0)
        {
            for (int index = 0; index < FE_GameResult.instance.ResultDataLoader.resultRewardList.Count; index++)
            {
                RewardData reward = FE_GameResult.instance.ResultDataLoader.resultRewardList[index];
                if (reward != null)
                {
                    REWARDTYPE rType = reward.RewardType;
                    switch (rType)
                    {
                        case REWARDTYPE.COIN:
                            {
                                UsersDataManager.instance.playUserData.coin -= reward.RewardValue;
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
        }
		RewardData.GetRewardDataList (FE_GameResult.instance.ResultDataLoader.resultRewardList);
	}

	void UpdateRewards()
	{
        // The same hashtable, holding only the double-activity flag, is passed to every reward
        // item.
        Hashtable hash = new Hashtable();
        hash.Add("doubleActivity", FE_GameResult.instance.ResultDataLoader.doubleActivityOpenFlag);
		for (int i = 0; i < FE_GameResult.instance.ResultDataLoader.resultRewardList.Count; i++)
		{
			// Rewards beyond the number of reward items are not shown. The count label is
			// overwritten after SetData with the raw RewardValue.
			if (i < rewards.Length)
			{
				rewards[i].gameObject.SetActive(true);
				rewards[i].SetData(FE_GameResult.instance.ResultDataLoader.resultRewardList[i], false, hash);
                rewards[i].RewardCountLabel.text = FE_GameResult.instance.ResultDataLoader.resultRewardList[i].RewardValue.ToString();
            }
		}
	}

	void UpdateHeroInfoSlots()
	{
        Hashtable hash = new Hashtable();
        hash.Add("doubleActivity", FE_GameResult.instance.ResultDataLoader.doubleActivityOpenFlag);
        // The size of Herolist picks the layout. With 2 entries a single matching entry is used;
        // with 6 or 4, every entry carrying the player's uid is collected. Any other size fills no
        // slot.
        if (FE_GameResult.instance.resultDataLoader.Herolist.Count == 2)
		{
			GameResultHeroSlot.GameResultHeroSlotData me = null;
			for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
			{
				me = FE_GameResult.instance.resultDataLoader.Herolist[i];
				if (me.uid == UsersDataManager.instance.playUserData.uid)
				{
					break;
				}
			}
            if (me != null)
            {
                //更新英雄经验
                me.addexp = GetAddExp(0);
                if (resultInfoSlots.Length > 0)
                {
                    resultInfoSlots[0].gameObject.SetActive(true);
                    resultInfoSlots[0].SetData(me, hash);
                    AddPlayerLevelUp(me);
                }
            }
		}
		else if (FE_GameResult.instance.resultDataLoader.Herolist.Count == 6)
		{
			List<GameResultHeroSlot.GameResultHeroSlotData> myResult = new List<GameResultHeroSlot.GameResultHeroSlotData>();
			for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
			{
				GameResultHeroSlot.GameResultHeroSlotData result = FE_GameResult.instance.resultDataLoader.Herolist[i];
				if (result.uid == UsersDataManager.instance.playUserData.uid)
				{
					myResult.Add(result);
				}
			}
			// 刷新经验和升级
			for (int j = 0; j < myResult.Count; j++)
			{
                // The jth hero of the player gets the jth experience entry and the jth slot.
                // Heroes beyond the slot count still get addexp but no slot and no level-up
                // record.
                myResult[j].addexp = GetAddExp(j);

				//赋值英雄slot信息，更新英雄的等级和收集度
				if (resultInfoSlots.Length > j)
				{
					resultInfoSlots[j].gameObject.SetActive(true);
					resultInfoSlots[j].SetData(myResult[j], hash);
					AddPlayerLevelUp(myResult[j]);
				}
			}
		}
		else if (FE_GameResult.instance.resultDataLoader.Herolist.Count == 4)//2v2
		{
			List<GameResultHeroSlot.GameResultHeroSlotData> myResult = new List<GameResultHeroSlot.GameResultHeroSlotData>();
			for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
			{
				GameResultHeroSlot.GameResultHeroSlotData result = FE_GameResult.instance.resultDataLoader.Herolist[i];
				if (result.uid == UsersDataManager.instance.playUserData.uid)
				{
					myResult.Add(result);
				}
			}
			// 刷新经验和升级
			for (int j = 0; j < myResult.Count; j++)
			{
                myResult[j].addexp = GetAddExp(j);

				//赋值英雄slot信息，更新英雄的等级和收集度
				if (resultInfoSlots.Length > j)
				{
					resultInfoSlots[j].gameObject.SetActive(true);
					resultInfoSlots[j].SetData(myResult[j], hash);
					AddPlayerLevelUp(myResult[j]);

				}
			}
			myResult.Clear();
			myResult = null;
		}
		// Runs after every slot has recorded its level-ups. The close callback empties the list
		// and sets it to null, so a later showing starts without stale entries; AddPlayerLevelUp
		// recreates it when needed.
		if (FE_GameResult.instance.ResultDataLoader.levelUpDataList != null && FE_GameResult.instance.ResultDataLoader.levelUpDataList.Count > 0)
		{
			FEPOPWINMgr.ShowPOPWin(new GameResultHeroAttributeAddDetailContext(FE_GameResult.instance.ResultDataLoader.levelUpDataList, () =>
			{
				if (FE_GameResult.instance != null)
				{
					if (FE_GameResult.instance.ResultDataLoader.levelUpDataList != null)
					{
						FE_GameResult.instance.ResultDataLoader.levelUpDataList.Clear();
						FE_GameResult.instance.ResultDataLoader.levelUpDataList = null;
					}
				}
			}));
		}
	}

	/// <summary>
	/// Add player LevelUp data.
	/// </summary>
	void AddPlayerLevelUp(GameResultHeroSlot.GameResultHeroSlotData result)
	{
		// Maps the hero model to its skin's playerID, then to the player's own CharacterData.
		// Heroes the player does not own are skipped.
		var skinData = CharacterDataManager.skinList.Find(
		   delegate(SkinData one)
		   {
			   return one.model == result.charID;
		   }
	   );
		int playerID = skinData.playerID;

		CharacterData myCharacterData = UsersDataManager.instance.playerList.Find(
			delegate(CharacterData one)
			{
				return one.characterID == playerID;
			}
		);
		if (myCharacterData == null)
		{	
			return;
		}
		//英雄升级
		int currentLevel = myCharacterData.level;//升级后当前等级
		int preLevel = 0;

		// The pre-match level comes from myHeroIDDictionary, keyed by model, and defaults to 0
		// when absent. Example: a stored 3 and a current 4 records 3→4; a hero missing from the
		// dictionary at level 1 records 0→1.
		if(FE_GameResult.instance.resultDataLoader.myHeroIDDictionary.ContainsKey(result.charID))
		{
			preLevel = FE_GameResult.instance.resultDataLoader.myHeroIDDictionary[result.charID];
		}
		if (currentLevel > preLevel)
		{
			ResultLevelUpData resultLevelUpdata = new ResultLevelUpData();//点击英雄升级label的时候绘制的数据
			resultLevelUpdata.model = result.charID;
			resultLevelUpdata.preLevel = preLevel;//上一局的等级
			resultLevelUpdata.currentLevel = currentLevel;//这一局的等级

			// Created lazily because the popup's close callback sets the list to null.
			if (FE_GameResult.instance.ResultDataLoader.levelUpDataList == null)
			{
				FE_GameResult.instance.ResultDataLoader.levelUpDataList = new List<ResultLevelUpData>();
			}
			FE_GameResult.instance.ResultDataLoader.levelUpDataList.Add(resultLevelUpdata);
		}
	}

    /// <summary>
    /// 获取固定索引的经验
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    int GetAddExp(int index)
    {
        // An index past the end yields 0 experience instead of an exception.
        if (FE_GameResult.instance.ResultDataLoader.playerAddExpList.Count > index)
        {
            return FE_GameResult.instance.ResultDataLoader.playerAddExpList[index];
        }
        return 0;
    }
	public void HideAllSlots()
	{
		for (int i = 0; i < resultInfoSlots.Length; i++)
		{
			resultInfoSlots[i].gameObject.SetActive(false);
		}
	}
	void UpdateUserExp()
	{
        Debug.Log(string.Format("--------Team ID: <color=red>{0}</color>", PublicGameData.teamId));
        // The labels start at the pre-match level; OnUpdateExp switches them to curLevel when a
        // run ends.
        curLevel = UsersDataManager.instance.playUserData.level;
		level1.text = level2.text = preLevel.ToString();
		if (levelUpImg.activeSelf)
		{
			levelUpImg.SetActive(false);
		}
		int curPreExp = tempPreExp;
		int curExp = UsersDataManager.instance.playUserData.exp;
        // The experience for the next level is the bar's upper bound.
        int nextExp = ExpDataManager.instance.GetUserExpByLevel(curLevel + 1);
		// At or above the maximum level, the bar is full and no animation runs.
		if (curLevel >= ExpDataManager.instance.GetUserMaxLevel)// 等级大于最大等级
		{//最高级
            level1.text = level2.text = ExpDataManager.instance.GetUserMaxLevel.ToString();
            AddUserExpLabel.text = "MAX";
            userExpSlider.value = 1;
        }
		else
		{
			// N0 adds group separators, so 12345 shows as "+12,345 Exp" under an English culture.
			AddUserExpLabel.text = string.Format("+{0:N0}", FE_GameResult.instance.ResultDataLoader.userAddExp) + " Exp";

			// Values are offsets from the level's own experience, scaled by the span to the next
			// level. Example: levels needing 600 and 1000, exp going from 700 to 900, animates
			// 100→300 over 400, so the slider goes to 0.75. StartCoroutine needs the object
			// active.
			if (preLevel == curLevel)
			{
				int preLvExp = ExpDataManager.instance.GetUserExpByLevel(preLevel);
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(OnUpdateExp(curPreExp - preLvExp, curExp - preLvExp, nextExp - preLvExp, userExpSlider, curLevel, costTime));
				}
			}
			else if (preLevel < curLevel)
			{
				// Example: preLevel 4 (600), curLevel 5 (1000), next level 1500, exp going from
				// 900 to 1200. Phase one fills 300→400 of 400 to a full bar. The callback shows
				// the effect and plays the sound, then phase two runs 0→200 of 500, ending at 0.4.
				// A jump of several levels fills in one pass over the whole gap.
				int preLvExp = ExpDataManager.instance.GetUserExpByLevel(preLevel); ;
				int preNextLvExp = ExpDataManager.instance.GetUserExpByLevel(curLevel);
				if (gameObject.activeSelf)
				{
					StartCoroutine(OnUpdateExp(curPreExp - preLvExp, preNextLvExp - preLvExp, preNextLvExp - preLvExp, userExpSlider, curLevel, this.costTime, () => {
						levelUpImg.SetActive (true);
						SingletonMono<AudioManager>.Instance.PlayClip ("Reward3", false);
						if (curLevel >= ExpDataManager.instance.GetUserMaxLevel)
						{
                            level1.text = level2.text = ExpDataManager.instance.GetUserMaxLevel.ToString();
                            userExpSlider.value = 1;
						}
						StartCoroutine(OnUpdateExp(preNextLvExp - preNextLvExp, curExp - preNextLvExp, nextExp - preNextLvExp, userExpSlider, curLevel, this.costTime));
					}));
				}
			}
		}
	}

	/// <summary>
	/// Moves cur toward newValue by a hundredth of newValue every timer seconds, clamps at the end,
	/// and sets the slider to cur / dValue. If cur already reaches newValue, no step runs.
	/// Afterwards the labels show level and callBack runs, which is how the level-up case chains
	/// its second run.
	/// </summary>
	IEnumerator OnUpdateExp(int curValue, int newValue, int dValue, UnityEngine.UI.Slider slider, int level, float timer, System.Action callBack = null)
	{
		float cur = curValue;
		float max = newValue;
		float rate = (float)(max / 100);
		while(cur < max)
		{
			cur += rate;
			if (cur >= max)
			{
				cur = max;
			}
			slider.value = cur/ dValue;
			yield return new WaitForSeconds(timer);
		}
		slider.value = cur/ dValue;
		level1.text = level2.text = level.ToString();
		if (callBack != null)
		{
			callBack();
		}
	}
	private void UpdateLobbyShow()
	{
		if (FE_GameResult.instance != null)
		{
			//英雄头像
			if (FE_GameResult.instance.resultDataLoader.Herolist != null && FE_GameResult.instance.resultDataLoader.Herolist.Count > 0)
			{
				// Only a positive uid counts as a match. The matching model is mapped to its
				// skin's id for the lobby display; if nothing matches, a warning is logged and the
				// lobby id is left unchanged.
				GameResultHeroSlot.GameResultHeroSlotData me = FE_GameResult.instance.resultDataLoader.Herolist.Find(x => x.uid == UsersDataManager.instance.playUserData.uid && UsersDataManager.instance.playUserData.uid > 0);
				if (me != null)
				{
					//如果找到当前英雄  直接设置，否则直接用原数据
					int myCharModel = me.charID;
					int myShowID = CharacterDataManager.skinList.Find(one => one.model == myCharModel).id;
					UsersDataManager.ShowLobbyCharacterID = myShowID;
				}
				else
				{
					Debug.LogWarningFormat("Can't Find,Please Check other error to know why the result that don't have these neessasary info");
					return;
				}
			}
		}
	}

	private void OnEnable()
	{

	}

	public void OnHide()
	{
		gameObject.SetActive(false);
	}

	public void OnClose()
	{
	}

	#region 点击事件
	public static int left_time = 15;
	public void SetOneMore()
	{

        // The button root is always shown. The one-more block hides only in MULTI_3ON3_AI0 when
        // creditRewardRatio is below 0.9 in ranked play, or below 0.6 otherwise.
        btnObj.SetActive(true);
        bool enough = true;
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0)
        {
            if(PublicGameData.is3v3RankMode)
            {
                enough = UsersDataManager.creditRewardRatio >= 0.9f;
            }
            else
            {
                enough = UsersDataManager.creditRewardRatio >= 0.6f;
            }
        }
		obj_OneMore.SetActive(enough);

		if (enough)
		{
			// Shows "OneMoreRound" when there is no team, or when the mode is neither 3v3 nor
			// custom; otherwise shows "ReturnRoom".
			if (PublicGameData.teamId <= 0 || (FBLobby2Game.Instance.gameMode != FBLobby2Game.GameMode.MULTI_3ON3_AI0 && !PublicMatchData.IsCustomMode)) {
				oneMoreText.text = I2.Loc.LocalizationManager.GetTranslation ("OneMoreRound", true);
			} else {
				oneMoreText.text = I2.Loc.LocalizationManager.GetTranslation ("ReturnRoom", true);
			}
		}
	}
	public void OnClickOneMore()
	{
		// Both result views are hidden and the scene mask raised first. Branches are tested in
		// order, so a team id takes precedence over ranked, and ranked over the mode checks.
		// Multiplayer branches exit the game and queue again through MatchManager; single and
		// tutorial branches tear down the loading UI and loaded bundles, then pop back. A mode
		// matching no branch only hides the panel.
		if (FE_GameResult.instance != null)
		{
			FE_GameResult.instance.gameObject.SetActive (false);
		}
		facade.SendMessageCommand("GameResultChangeSceneMask", true);

		gameObject.SetActive(false);
		if (PublicGameData.teamId > 0)
		{
			UIContextMgr.RemoveCurrentContxt();
			UIContextMgr.Pop();
		}
		else if (PublicGameData.is3v3RankMode)
		{
			FE_GameResult.instance.OnExitGame();
			MatchManager.instance.OnStartRank();
		}
		else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_1ON1)
		{
			FE_GameResult.instance.OnExitGame();
			MatchManager.instance.OnStart1v1();
		}
		else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_2ON2)
		{
			FE_GameResult.instance.OnExitGame();
			MatchManager.instance.OnStart2v2();
		}
		else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI0)
		{
			FE_GameResult.instance.OnExitGame();
			MatchManager.instance.OnStart3v3();
		}
        else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI4)
        {
            FE_GameResult.instance.OnExitGame();
            MatchManager.instance.OnStartSingle3v3();
        }
		else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_1ON1)
		{
			FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
			// The selection and strongest-mode flag are reset before leaving.
			CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
            PublicGameData.IsStrongestMode = false;
            LoadingUI.Instance.DestroySelf();
			AssetBundleLoader.UnloadAllAsset();
			UIContextMgr.Pop();
		}
		else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_2ON2)
		{
			FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_2ON2;
			CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
            PublicGameData.IsStrongestMode = false;
            LoadingUI.Instance.DestroySelf();
			AssetBundleLoader.UnloadAllAsset();
			UIContextMgr.Pop();
		}
		else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
		{
			FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
			CommonData.gameSelectPro = FBLobby2Game.SelectPro.None;
            PublicGameData.IsStrongestMode = false;
            LoadingUI.Instance.DestroySelf();
			AssetBundleLoader.UnloadAllAsset();
			UIContextMgr.Pop();
		}
		else if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.TUTORIAL)
		{
			LoadingUI.Instance.DestroySelf();
			AssetBundleLoader.UnloadAllAsset();
			UIContextMgr.Pop();
		}
		OnClose();
	}
    #endregion
}
