/*
 * Static lobby helpers. The Open methods push a UI context or forward an event name to Lua, and
 * the LobbyGameData methods fill FBLobby2Game.Instance.characters before a match. The rest load
 * icons, toggle objects and fill parents from data lists. The match helpers share state and run in
 * order: LobbyGameComputerDataSaveReady clears the character list, LobbyGameDataAddComputerMyself
 * appends team 0 and empties CommonData.c_crestlist, LobbyGameDataAddComputerAISelf appends team 1
 * and then resets scenceID and the enemy ids, and LobbyGameDataSave hands over to QuickStart.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 大厅工具：打开各功能界面、交给比赛的数据组装（LobbyGameData*）、图标与子物体辅助
/// </summary>
public static class Utile
{
    #region 打开界面
    public static void OpenShop(FE_GameShop.ShopTab tab, int innerIndex = 0)
    {
        // The tab enum is passed to the context as its int value; innerIndex is passed through
        // unchanged.
        UIContextMgr.Push(new FE_GameShopContext((int)tab, innerIndex));
    }

    public static void OpenStory()
    {
        UIContextMgr.Push(new FBGameStoryMapContext());
    }

    /// <summary>天梯：先取玩家的排位信息（UsersDataManager.OnSuccessGetRankUser），再打开界面</summary>
    public static void OpenLadder(Action callback = null)
    {
        // The ladder screen is pushed from the last callback of the rank-info request, not right
        // away; callback is handed to Push and not called here.
        HttpModule.instance.GetRankGameUserInfo(UsersDataManager.instance.playUserData.sid, null, UsersDataManager.OnSuccessGetRankUser,
            () => UIContextMgr.Push(new FE_GameLadderTournamentMainContext(), null, callback));
    }

    public static void OpenRookie()
    {
        UIContextMgr.Push(new FE_GameRookieModeContext());
    }

    public static void OpenCharacter()
    {
        UIContextMgr.Push(new FEGameMyCharacterContext());
    }

    public static void OpenBackpack()
    {
        UIContextMgr.Push(new FEBackpackContxt());
    }

    public static void OpenClub()
    {
        UIContextMgr.Push(new GameClubContext());
    }

    /// <summary>每日任务/成就</summary>
    public static void OpenAcivity()
    {
        UIContextMgr.Push(new FBGameQuestContext());
    }

    public static void GotoFirstCharge()
    {
        FEPOPWINMgr.ShowPOPWin(new FirstChargeContext());
    }

    /// <summary>只有Lua实现的界面（俱乐部Lua版、卡牌、球员训练）：交给 Game.EventSendMessage</summary>
    public static void OpenGameClub()
    {
        // These screens have no C# context; the string is the event name that
        // Game.EventSendMessage receives in Lua.
        LuaFramework.Util.CallMethod("Game", "EventSendMessage", "OpenGameClub");
    }

    public static void OpenCard()
    {
        LuaFramework.Util.CallMethod("Game", "EventSendMessage", "OpenCard");
    }

    public static void OpenTrain(int charID)
    {
        // charID is sent as an extra argument after the event name.
        LuaFramework.Util.CallMethod("Game", "EventSendMessage", "OpenTrain", charID);
    }
    #endregion

    #region 进入比赛
    /// <summary>
    /// 单机/练习比赛前清空上一场的数据
    /// </summary>
    public static void LobbyGameComputerDataSaveReady()
    {
        // An offline match uses localhost with port 0, and the room guid from PublicMatchData
        // serves as the network key.
        FBLobby2Game.Instance.ip = "localhost";
        FBLobby2Game.Instance.port = 0;
        FBLobby2Game.Instance.networkKey = PublicMatchData.Match_Room_Guid;
        FBLobby2Game.Instance.deepAI = (uint)PublicMatchData.deepAI;
        // Clearing the list here lets the AddComputer methods append without keeping the previous
        // match's players.
        FBLobby2Game.Instance.characters.Clear();
        PublicDataManager.instance.ResetPlayer();
    }

    /// <summary>
    /// 添加本方球员：第一个为玩家操控，其余为电脑队友；技能取玩家装备的技能
    /// </summary>
    public static void LobbyGameDataAddComputerMyself(List<SkinData> myself_list, int mentorid = 0)
    {
        for (int c = 0; c < myself_list.Count; c++)
        {
            // gameCharacterData must exist, since its characterID and height are read without a
            // null check.
            CharacterData gameCharacterData = CharacterDataManager.instance.GetCharacterDataByID(myself_list[c].playerID);
            CharacterData gamePlayerData = UsersDataManager.instance.GetPlayerById(gameCharacterData.characterID);
            // An owned hero uses its own level, and an unowned one falls back to the account
            // level; for example, a hero not in the roster on a level-12 account plays at level
            // 12.
            int heroLevel = gamePlayerData != null ? gamePlayerData.level : UsersDataManager.instance.playUserData.level;
            FBLobby2Game.CharacterInfo charater = new FBLobby2Game.CharacterInfo();
            charater.mentoid = (uint)mentorid;
            charater.model = (uint)myself_list[c].model;
            charater.characterid = (uint)myself_list[c].playerID;
            charater.skin_index = (uint)myself_list[c].skinIndex;
            // Index 0 is the user and takes the account name; teammates get a trainer name with c
            // - 1, so the first AI teammate asks for index 0.
            charater.nickName = c == 0 ? UsersDataManager.instance.playUserData.userName : CharacterDataManager.instance.GetTrainingMachineName(myself_list[c].playerID, c - 1);
            charater.height = (uint)gameCharacterData.height;
            charater.type = c == 0 ? FBLobby2Game.CharacterType.USER_ORIGINAL : FBLobby2Game.CharacterType.AI_ORIGINAL;
            charater.uid = (uint)UsersDataManager.instance.playUserData.uid;
            charater.team = 0;
            // The flag c != 0 marks AI teammates; unowned heroes pass null skill lists.
            HeroDataManager.LoadProperties(CharacterDataManager.instance.GetCharacterPositionByID(myself_list[c].playerID), ref charater, myself_list[c].playerID, heroLevel,
                gamePlayerData != null ? gamePlayerData.equipSkills : null, gamePlayerData != null ? gamePlayerData.equipFancySkills : null, c != 0, 1);
            // Every character on this team gets the same crest list, which is cleared after the
            // loop, so the crests apply to one call only.
            for (int i = 0; i < CommonData.c_crestlist.Count; i++)
            {
                charater.runes.Add(CommonData.c_crestlist[i]);
            }
            // 玩家自己穿的非初始皮肤有属性加成
            if (c == 0 && myself_list[0].skinIndex != 1 && myself_list[0].skinAddAttributeList != null && myself_list[0].skinAddAttributeList.Count > 0)
            {
                // attr is 1-based: attr 2 with three bonus entries picks index 1, while attr 0 or
                // 4 falls back to index 0.
                int index = myself_list[0].attr >= 1 && myself_list[0].attr <= myself_list[0].skinAddAttributeList.Count ? myself_list[0].attr - 1 : 0;
                HeroDataManager.AddSkinProperty(ref charater, myself_list[0].skinAddAttributeList[index]);
            }
            FBLobby2Game.Instance.characters.Add(charater);
        }
        CommonData.c_crestlist.Clear();
        // Up to three player ids are recorded and empty slots become 0; for example, a two-player
        // list leaves battlePlayer3 at 0.
        PublicDataManager.instance.battlePlayer1 = myself_list.Count > 0 ? myself_list[0].playerID : 0;
        PublicDataManager.instance.battlePlayer2 = myself_list.Count > 1 ? myself_list[1].playerID : 0;
        PublicDataManager.instance.battlePlayer3 = myself_list.Count > 2 ? myself_list[2].playerID : 0;
    }

    /// <summary>
    /// 添加对方电脑球员：等级取行为配置，技能取 playerEquipSkillList 中该球员的配置
    /// </summary>
    public static void LobbyGameDataAddComputerAISelf(List<SkinData> aiself_list, List<PlayerEquipSkill> playerEquipSkillList)
    {
        for (int c = 0; c < aiself_list.Count; c++)
        {
            CharacterData gameCharacterData = CharacterDataManager.instance.GetCharacterDataByID(aiself_list[c].playerID);
            // The behaviour config is looked up by game mode, current scene and model, so this
            // must run before scenceID is reset after the loop.
            FB.BehaviacConfigItem config = FB.BehaviacConfig.instance.GetAIData(FBLobby2Game.Instance.gameMode.ToString(), CommonData.scenceID, aiself_list[c].model, 0);
            // A player missing from playerEquipSkillList takes the config level and gets null
            // skill lists; the list itself must not be null.
            PlayerEquipSkill equip = playerEquipSkillList.Find(x => x.playerid == aiself_list[c].playerID);
            FBLobby2Game.CharacterInfo charater = new FBLobby2Game.CharacterInfo();
            charater.model = (uint)aiself_list[c].model;
            charater.characterid = (uint)aiself_list[c].playerID;
            charater.skin_index = (uint)aiself_list[c].skinIndex;
            charater.height = (uint)gameCharacterData.height;
            charater.nickName = aiself_list[c].skinName;
            charater.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
            charater.team = 1;
            // Opponents take their position from the character data, while the player's team asks
            // GetCharacterPositionByID.
            HeroDataManager.LoadProperties(gameCharacterData.position, ref charater, aiself_list[c].playerID, equip != null ? equip.level : config.level,
                equip != null ? equip.equipSkills : null, equip != null ? equip.equipFancySkills : null, true, 1);
            FBLobby2Game.Instance.characters.Add(charater);
        }
        // Story matches keep the story scene id; any other mode resets it to 0.
        CommonData.scenceID = CommonData.storyGameMode != FBLobby2Game.StoryGameMode.None ? CommonData.storyScenceID : 0;
        UsersDataManager.enemyId1 = 0;
        UsersDataManager.enemyId2 = 0;
        UsersDataManager.enemyId3 = 0;
    }

    /// <summary>
    /// 保存比赛数据，清理大厅，进入比赛过渡场景。stageID 为0时随机球场
    /// </summary>
    public static void LobbyGameDataSave(uint _stageID = 0)
    {
        // Only forwards to QuickStart, with the stage id unchanged.
        QuickStart.LobbyGameDataSave(_stageID);
    }
    #endregion

    #region 数据
    public static long DateTimeToStamp(DateTime time)
    {
        return TimeManager.ConvertDataTimeToLong(time);
    }

    public static int GetHeroIndexInCharacterList(List<CharacterData> list, int charID)
    {
        // Returns -1 when no entry has that characterID.
        return list.FindIndex(x => x.characterID == charID);
    }

    public static string GetNickName(SkinData skin)
    {
        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(skin.playerID);
        return cd != null ? cd.characterNick : string.Empty;
    }

    public static string GetCharacterName(SkinData skin)
    {
        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(skin.playerID);
        // Skin index 1 uses the character's own name; any other skin, or a missing character, uses
        // skinName.
        return skin.skinIndex == 1 && cd != null ? cd.characterName : skin.skinName;
    }

    /// <summary>
    /// 按球员位置的MVP规则给单场数据评分
    /// </summary>
    public static double GetMvpScore(GameResultHeroSlot.GameResultHeroSlotData data)
    {
        MvpRuleData rule;
        // A position without a rule scores 0. Otherwise the score is a weighted sum of seven
        // stats; for example, 20 points at weight 1 plus 5 rebounds at weight 2 gives 30 before
        // the other stats are added.
        if (!CharacterDataManager.dicMvpRule.TryGetValue(CharacterDataManager.instance.GetCharacterPositionByID(data.charID), out rule)) return 0;
        return data.score * rule.score + data.three_score * rule.three_score + data.rebound * rule.rebound + data.assists * rule.assists
            + data.steal * rule.steal + data.block * rule.block + data.dribble * rule.dribble;
    }

    /// <summary>
    /// 充值下单成功：交给顶栏发起SDK支付
    /// </summary>
    public static void OnSuccessRquestPayOrder(string content)
    {
        TopMain.Instance.OnSuccessRquestPayOrder(content);
    }
    #endregion

    #region 显示
    public static void SetActiveTrue(GameObject obj)
    {
        // Checking activeSelf first skips a SetActive call that would change nothing; null is
        // ignored.
        if (obj != null && !obj.activeSelf) obj.SetActive(true);
    }

    public static void SetActiveFalse(GameObject obj)
    {
        if (obj != null && obj.activeSelf) obj.SetActive(false);
    }

    public static void SetActiveTrue(Component c)
    {
        if (c != null) SetActiveTrue(c.gameObject);
    }

    public static void SetActiveFalse(Component c)
    {
        if (c != null) SetActiveFalse(c.gameObject);
    }

    /// <summary>
    /// 清除按钮的所有点击回调
    /// </summary>
    public static void ClearBtnAllListen(this Button btn)
    {
        // Removes only the listeners added from script; listeners set in the Inspector stay.
        btn.onClick.RemoveAllListeners();
    }

    public static void AddBtnFun(this Button btn, UnityEngine.Events.UnityAction fun)
    {
        btn.onClick.AddListener(fun);
    }

    public static void ShowReward(List<RewardData> rewards, string title, Action callback, GetRewardType type = GetRewardType.Activity, StoryPartState state = StoryPartState.None)
    {
        FEPOPWINMgr.ShowPOPWin(new PopRewardsWindowWContext(title, rewards, type, state), callback);
    }

    public static void ShowRewardTip(Transform tr, RewardData reward, PointerEventData eventData)
    {
        // Does nothing when the main lobby UI is not present.
        if (FEGameMainUIStart.Instance != null)
        {
            FEGameMainUIStart.Instance.ShowRewardInfo(reward, eventData);
        }
    }

    public static void ShowIcon(RewardData reward, Image img)
    {
        // The three currencies use fixed icons; every other type loads
        // rewardicon/<type>_<key>.png, so a type named X with key 5 loads X_5.png.
        switch (reward.RewardType)
        {
            case REWARDTYPE.CASH: SetCashIcon(img); break;
            case REWARDTYPE.GameCoin: SetGameCoinIcon(img); break;
            case REWARDTYPE.COIN: SetCoinIcon(img); break;
            default:
                AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rewardicon/{0}_{1}.png", reward.RewardType, reward.RewardKey), img);
                break;
        }
    }

    public static void SetPaymentIcon(PaymentType payment, Image img)
    {
        switch (payment)
        {
            case PaymentType.Cash: SetCashIcon(img); break;
            case PaymentType.gameCoin: SetGameCoinIcon(img); break;
            case PaymentType.CharacterFrag: AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/pieceIcon_00.png", img); break;
            case PaymentType.SkinFrag: AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/pieceIcon_01.png", img); break;
            // Any payment type not listed, coin included, shows the gold coin icon.
            default: SetCoinIcon(img); break;
        }
    }

    public static void SetCoinIcon(Image img)
    {
        AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/goldMoneyIcon_01.png", img);
    }

    public static void SetCashIcon(Image img)
    {
        AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/diamondMoneyIcon_01.png", img);
    }

    public static void SetGameCoinIcon(Image img)
    {
        AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/GameCoin.png", img);
    }

    public static void SetSkillPoint(Image img)
    {
        AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/inventoryTecIcon_01.png", img);
    }

    public static void SetTagHeroForever(Image img) { SetTag(img, "hero_forever"); }
    public static void SetTagHeroLimited(Image img) { SetTag(img, "hero_limited"); }
    public static void SetTagSkinForever(Image img) { SetTag(img, "skin_forever"); }
    public static void SetTagSkinLimited(Image img) { SetTag(img, "skin_limited"); }

    static void SetTag(Image img, string name)
    {
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/common/button/tag_{0}.png", name), img);
    }

    /// <summary>
    /// 从资源包加载的模型材质在编辑器/不同平台下需要重新指定同名Shader
    /// </summary>
    public static void ResetShader(GameObject obj)
    {
        // Includes inactive children. Looking each shader up again by name replaces it with the
        // one found at run time; r.materials returns per-renderer material instances.
        foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material m in r.materials)
            {
                if (m != null && m.shader != null) m.shader = Shader.Find(m.shader.name);
            }
        }
    }
    #endregion

    #region 子物体
    public static void DestroySlotAllChild(Transform parent)
    {
        // Iterates backwards by index; Destroy is deferred to the end of the frame, so childCount
        // does not drop inside the loop.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(parent.GetChild(i).gameObject);
        }
    }

    public static void DestroySlotAllChild(GameObject parent)
    {
        DestroySlotAllChild(parent.transform);
    }

    /// <summary>
    /// 按数据列表在 parent 下复制 prefab，并用 setData 填充（已有子物体会被复用）
    /// </summary>
    public static void AddChild<T, S>(this Transform parent, GameObject prefab, List<T> list, Action<T, S> setData) where S : Component
    {
        // The prefab may itself be a child of parent, so it is hidden and skipped when children
        // are reused.
        prefab.SetActive(false);
        int index = 0;
        for (int i = 0; list != null && i < list.Count; i++)
        {
            Transform child = null;
            // Finds the next existing child that is not the prefab; index keeps its place across
            // list items, so each child is used at most once.
            while (index < parent.childCount && child == null)
            {
                Transform t = parent.GetChild(index++);
                if (t.gameObject != prefab) child = t;
            }
            if (child == null)
            {
                child = GameObject.Instantiate(prefab, parent).transform;
                // Once a new child is created, all existing children are used, so index jumps to
                // the end and the loop below has nothing to hide.
                index = parent.childCount;
            }
            child.gameObject.SetActive(true);
            if (setData != null) setData(list[i], child.GetComponent<S>());
        }
        // Children beyond the list are hidden, not destroyed, so they can be reused next time; for
        // example, 5 children and 3 items show the first 3 non-prefab children and hide the rest.
        for (; index < parent.childCount; index++)
        {
            if (parent.GetChild(index).gameObject != prefab) parent.GetChild(index).gameObject.SetActive(false);
        }
    }

    public static void AddChild(this Transform parent, GameObject prefab, List<RewardData> list, Action<RewardData, NewRewardItem> setData)
    {
        // A non-generic overload fixed to reward data and NewRewardItem slots.
        AddChild<RewardData, NewRewardItem>(parent, prefab, list, setData);
    }

    /// <summary>
    /// 网格版：不传 setData 时向每个格子发送 SetData(数据)
    /// </summary>
    public static void AddGridChild<T, S>(this GridLayoutGroup grid, GameObject prefab, List<T> list, Action<T, S> setData = null, bool append = false,
        Action<S> onCreate = null, Action onFinish = null, bool hidePrefab = true) where S : Component
    {
        // Unless append is set, every child except the prefab is destroyed; unlike AddChild,
        // nothing is reused and each item gets a new instance.
        if (!append)
        {
            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                GameObject child = grid.transform.GetChild(i).gameObject;
                if (child != prefab) GameObject.Destroy(child);
            }
        }
        for (int i = 0; list != null && i < list.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(prefab, grid.transform);
            obj.SetActive(true);
            S slot = obj.GetComponent<S>();
            // onCreate runs before the slot receives its data.
            if (onCreate != null) onCreate(slot);
            // Without setData, each instance gets a SetData message with its item, and a missing
            // receiver is ignored.
            if (setData != null) setData(list[i], slot);
            else obj.SendMessage("SetData", list[i], SendMessageOptions.DontRequireReceiver);
        }
        // Each clone is set active on its own, so hiding the prefab afterwards does not hide the
        // clones.
        if (hidePrefab) prefab.SetActive(false);
        if (onFinish != null) onFinish();
    }

    public static void AddGridChild(this GridLayoutGroup grid, GameObject prefab, List<RewardData> list, Action<RewardData, MailInfoSlot> setData)
    {
        // A non-generic overload fixed to reward data and MailInfoSlot slots.
        AddGridChild<RewardData, MailInfoSlot>(grid, prefab, list, setData);
    }
    #endregion
}
