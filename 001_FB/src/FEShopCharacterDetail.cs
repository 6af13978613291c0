/*
 * Shows the shop detail page for one character or skin. The context carries a type and an id.
 * DataInit resolves them into character, skin, fever-skill and attribute data, and the UI methods
 * fill the name, position icon, fever skill, attribute tab and the buy or acquisition-route
 * buttons from that data. Open and Reopen read skin_data and character_data without null checks,
 * so DataInit, which UIStart and ChangeCharacterItem call, must have run first. Purchases go
 * through a popup or HttpModule, whose success callbacks update UsersDataManager and then refresh
 * the page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using I2.Loc;
using LuaFramework;
using LitJson;

public class FEShopCharacterDetail : FEUIBehaviour
{
    /// <summary>
    /// Static handle to the page. Awake and UIStart set it and OnDestroy clears it, so it tracks
    /// only the most recently started instance.
    /// </summary>
    public static FEShopCharacterDetail instance;
    /// <summary>
    /// The context cast to FEShopCharacterDetailContext, or null if the context is another type. It
    /// holds the requested type and id, plus the shopData entry that GetCharacterSkinData chooses.
    /// </summary>
    private FEShopCharacterDetailContext wcontext;
    public CharacterView characterView;

    /// <summary>
    /// Copied from wcontext in DataInit. A type of 2 means id is a character ID, and any other
    /// value means id is a skin ID.
    /// </summary>
    private int type;
    private int id;

    private CharacterData character_data;
    private SkinData skin_data;
    private FeverSkillData feverSkill_data;

    public Text txt_Name;
    public Image img_postion;
    public CenterView centerView;
    public Transform skinSlotsGrid;
    public FeverSkillCompenent feverskillUI;
    public Text txt_GetWay;
    public GameObject obj_buyButton;
    public Text txt_buy;
    public GameObject obj_GoWay;
    public Text txt_GoWay;
    public TabDatas tabData;
    public Button skillBtn;
    public GameObject standEffect;
    public LuaTarget luaTarget;
    public Text txt_gowayTip;
    public GameObject obj_attribute;
    public GameObject obj_skinBuff;
    public Text txt_skinBuff;

    /// <summary>
    /// Attributes at level 1 and at the last level in ExpDataManager.playerExpList. Both are filled
    /// by GetAttributeData and are null when the dictionary has no entry.
    /// </summary>
    private PlayerAttributeData initialHeroData;
    private PlayerAttributeData finalHeroData;

    /// <summary>
    /// Builds a new list on each read. Awake registers these names and OnDestroy removes them.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            return new List<string>()
        {
            "UpdateShopDetailModel","MyCharacterNewPlayerEffectActive"
        };
        }
    }

    /// <summary>
    /// Both message bodies must be bool, or the casts throw InvalidCastException.
    /// </summary>
    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);
        string name = message.Name;
        object body = message.Body;
        
        switch (name)
        {
            case "UpdateShopDetailModel":
                // Unity's bool conversion also skips a LuaTarget that has been destroyed.
                if (luaTarget)
                {
                    luaTarget.InvokeLuaMethod("OnNotiUpdateModel", (bool)body);
                }
                break;
            case "MyCharacterNewPlayerEffectActive":
                if (standEffect != null)
                {
                    standEffect.SetActive((bool)body);
                }
                break;
        }
    }

    void Awake()
    {
        // Clears any earlier registration for this object before registering, so each name is
        // registered only once.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);

        instance = this;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveMessage(this, MessageList);
        instance = null;
    }

    public override void UIStart()
    {
        base.UIStart();

        instance = this;
        // wcontext must be assigned before DataInit, which reads wcontext.type and wcontext.id.
        wcontext = context as FEShopCharacterDetailContext;

        DataInit();
    }

    public override void Open()
    {
        base.Open();
        // UIInit runs on the data from the last DataInit. Open re-reads the context but does not
        // call DataInit, so a changed type or id in the context is not shown here.
        UIInit();
        wcontext = context as FEShopCharacterDetailContext;
        characterView.gameObject.SetActive(true);
        LoadCharacter();
        UpdatePlayerSkin();
        InitSkinSwipePlugin();
    }

    public override void Reopen()
    {
        base.Reopen();
        wcontext = context as FEShopCharacterDetailContext;
        // Reopen refreshes only the model and the skin pager. Labels and buttons keep their state
        // from the previous open.
        LoadCharacter();
        UpdatePlayerSkin();
        InitSkinSwipePlugin();
    }

    public override void Stop()
    {
        base.Stop();
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        // Restarts the enter tweens for the model, the left panel and the right panel. PlayStopAni
        // restarts the matching _out tweens.
        CommonFunc.HOTweenRestartById("shopcharacter_characterview_in", null, null, null, null);
        CommonFunc.HOTweenRestartById("shopcharacter_leftui_in", null, null, null, null);
        CommonFunc.HOTweenRestartById("shopcharacter_rightui_in", null, null, null, null);
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        CommonFunc.HOTweenRestartById("shopcharacter_characterview_out", null, null, null, null);
        CommonFunc.HOTweenRestartById("shopcharacter_leftui_out", null, null, null, null);
        CommonFunc.HOTweenRestartById("shopcharacter_rightui_out", null, null, null, null);
    }

    /// <summary>
    /// 切换 球员 皮肤
    /// </summary>
    public void ChangeCharacterItem(int type, int id)
    {
        // Selecting the item already shown does nothing. For example, calling (2, 1001) while
        // 2/1001 is displayed returns here, while (1, 5) reloads everything. wcontext is written
        // first because DataInit reads the type and id from it.
        if (wcontext.type == type && wcontext.id == id) { return; }
        wcontext.type = type;
        wcontext.id = id;
        DataInit();
        SetName();
        SetPosition();
        SetFever();
        // Must follow DataInit, because the model is loaded by the new skin_data.id.
        LoadCharacter();
        InitAttribute();
        SetButtonState();
    }

    /// <summary>
    /// Refreshes labels and buttons without reloading data or the model. UpdateWin calls it after a
    /// purchase.
    /// </summary>
    public void ReUpate()
    {
        SetName();
        SetPosition();
        SetFever();
        SetButtonState();
    }

    public void LoadCharacter()
    {
        // The model is not loaded while the first-charge activity popup prefab is listed in
        // FEPOPWINMgr.popWinList.
        bool containsKey = FEPOPWINMgr.popWinList.Contains("assets/fblobby/res/prefab/popwin/popwini/FirstChargeActivity.prefab");
        if ((characterView != null) && (containsKey == false))
        {
            characterView.LoadShopDetailCharacter(skin_data.id, 4,3.5f, true);
        }
    }

    public void SetModelShow(bool show)
    {
        // Broadcasts the flag. OnMessage on each registered page then forwards it to the Lua
        // method OnNotiUpdateModel.
        facade.SendMessageCommand("UpdateShopDetailModel", show);
    }

    #region UINIT

    void UIInit()
    {
        SetName();
        SetPosition();
        SetFever();
        SetButtonState();
        InitAttribute();
    }
    private void ShowSkillBtn()
    {
        // The skill button is enabled only when the character is in playerList and its end_time is
        // either 0 or still later than now_dt.
        CharacterData cdt = UsersDataManager.instance.playerList.Find(x => x.characterID == character_data.characterID);
        CharacterData ownedCharacter = UsersDataManager.instance.GetPlayerById(character_data.characterID);
        if (ownedCharacter != null)
        {
            if ((cdt.end_time != 0 && cdt.end_time - UsersDataManager.now_dt > 0) || cdt.end_time == 0)
            {
                skillBtn.interactable = true;
            }
            else
            {
                skillBtn.interactable = false;
            }
        }
        else
        {
            skillBtn.interactable = false;
        }
    }

    private void InitAttribute()
    {
        // skinIndex 1 marks a character's base skin. Only that skin shows the attribute panel,
        // opened on its first tab.
        if (skin_data.skinIndex == 1)
        {
            obj_attribute.gameObject.SetActive(true);
            tabData.SetContents(0);
        }
        else
        {
            obj_attribute.gameObject.SetActive(false);
        }

        SetSkinBuff();
    }
    private void SetPosition()
    {
        // The position code is lowercased into the sprite path. For example, "ST" loads
        // Position_st.png.
        AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/MetalUI/Position_{0}.png", character_data.position.ToLower()), img_postion);
    }
    private void SetName()
    {
        //#FFDC62
        txt_Name.text = string.Format("<color=#FFDC62>{0}</color>  {1}", Utile.GetNickName(skin_data), Utile.GetCharacterName(skin_data));
    }
    private void SetFever()
    {
        feverskillUI.SetData(feverSkill_data);
    }

    #endregion

    /// <summary>
    /// 实物数据的初始化
    /// </summary>
    private void DataInit()
    {
        type = wcontext.type;
        id = wcontext.id;

        GetCharacterSkinData();
        GetAttributeData();
    }

    private void GetAttributeData()
    {
        //当前属性
        if (character_data != null)
        {
            // Fills playerAttributeDic for this character. When no character was found, the
            // lookups below read whatever the dictionary already holds.
            SingletonNoMono<PlayerAttributeDataMgr>.instance.LoadPlayerAttribute(character_data.characterID);
        }

        // Key 1 is level 1. If the key is missing, TryGetValue leaves initialHeroData null.
        SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic.TryGetValue(1, out initialHeroData);
        // The last entry of playerExpList gives the maximum level. An empty list makes the index
        // -1 and throws.
        SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic.TryGetValue(ExpDataManager.instance.playerExpList[ExpDataManager.instance.playerExpList.Count - 1].level, out finalHeroData);
    }

    /// <summary>
    /// 获取根据ID 获取皮肤数据
    /// </summary>
    private void GetCharacterSkinData()
    {
        // With type 2, id is a character ID and the skin is that character's base skin (skinIndex
        // 1). Otherwise id is a skin ID and the character is found through the skin's playerID. A
        // skin that is not found makes the later skin_data reads throw.
        if (type == 2)
        {
            character_data = CharacterDataManager.instance.GetCharacterDataByID(id);
            skin_data = CharacterDataManager.skinList.Find(x => x.playerID == id && x.skinIndex == 1);
        }
        else
        {
            skin_data = CharacterDataManager.instance.GetSkinDataByID(id);
            character_data = CharacterDataManager.characterList.Find(x => x.characterID == skin_data.playerID);
        }

        // The fever skill is looked up only when a character was found. Otherwise feverSkill_data
        // keeps its previous value.
        if (character_data != null)
        {
            feverSkill_data = SkillDataManager.instance.GetFeverSkillByCharacter(character_data);
        }

        // A base skin is sold as a player offer keyed by characterID, and any other skin as a skin
        // offer keyed by skin id. shopData becomes null when no offer matches, and OnClickBuy
        // handles that case.
        if (skin_data.skinIndex == 1)
        {
            wcontext.shopData = UsersDataManager.playerInfoList.Find(x => x.rewardData.RewardKey == character_data.characterID);
        }
        else
        {
            wcontext.shopData = UsersDataManager.skinInfoList.Find(x => x.rewardData.RewardKey == skin_data.id);
        }
    }

    /// <summary>
    /// 查看技能
    /// </summary>
    private void OpenSkillReview()
    {
        FEPOPWINMgr.ShowPOPWin(new SkillReviewUIWinContext(character_data.characterID), null);
    }
    private void OpenAttributeReview()
    {
        FEPOPWINMgr.ShowPOPWin(new FEHeroAttributeUIWinContext(type, id), null);
    }

    //设置按钮状态
    /// <summary>
    /// 购买按钮
    /// 获取途径
    /// </summary>
    private void SetButtonState()
    {

        // The tip is hidden first. SetGetWay shows it again for a skin whose character is not
        // owned.
        txt_gowayTip.gameObject.SetActive(false);
        //设置 购买按钮 和 获取途径
        if (skin_data.skinIndex == 1)//实物
        {
            // For a base skin, the buy button is hidden when the character is owned. Otherwise it
            // is shown with the route panel hidden, though SetGetWay below may still change both.
            if (HasCharacter())
            {
                obj_buyButton.SetActive(false);
            }
            else
            {
                obj_buyButton.SetActive(true);
                obj_GoWay.SetActive(false);
            }
            txt_buy.text = LocalizationManager.GetTranslation("fe_gameplay_buy");
        }
        else//皮肤
        {
            if (HasSkin())
            {
                obj_buyButton.SetActive(false);
            }
            else
            {
                //有 实物  无皮肤
                if (HasCharacter())
                {
                    obj_buyButton.SetActive(true);
                    obj_GoWay.SetActive(false);
                }
                //啥都木有
                else
                {
                    obj_buyButton.SetActive(false);
                }
            }
            //兑换皮肤
            txt_buy.text = LocalizationManager.GetTranslation("SHOPBUYINFO06");
        }
        // Runs after the buy setup and can hide the buy button again whenever the shop entry has a
        // route path from 1 to 5.
        SetGetWay();


        //已拥有时 不显示获取途径
        if ((HasCharacter() && wcontext.shopData is ShopPlayerInfo) || (HasSkin() && wcontext.shopData is ShopSkinInfo))
        {
            obj_GoWay.gameObject.SetActive(false);
        }
    }

    //换肤
    public void UpdatePlayerSkin()
    {
    }

    //设置 皮肤遮罩
    private void RestSkinSlot()
    {
    }

    private void InitSkinSwipePlugin()
    {

        GameManager gameManager = AppFacade.Instance.GetManager<GameManager>("GameManager");
        // Passes TurnTo to the GameManager delayer instead of calling it here.
        gameManager.GetGameDelayer(TurnTo);
    }

    public void MySkinSlotTurn(int index)
    {
        centerView.GotoPage(index);
    }

    public void SetUnSelect()
    {
    }

    //已经拥有角色了
    bool HasCharacter()
    {
        // Returns true when playerList contains the character and its end_time is 0 or not later
        // than now_dt. For example, end_time 0 gives true, and end_time 500 with now_dt 400 gives
        // false.
        CharacterData data = UsersDataManager.instance.playerList.Find(x => x.characterID == character_data.characterID);
        return data != null && (data.end_time == 0 || (data.end_time != 0 && data.end_time - UsersDataManager.now_dt <= 0));
    }

    bool HasSkin()
    {
        // Needs the skin id in skinList and a skinDateDictionary entry equal to 0. The ContainsKey
        // check keeps the indexer from throwing KeyNotFoundException.
        return UsersDataManager.instance.skinList.Contains(skin_data.id)
                && UsersDataManager.instance.skinDateDictionary.ContainsKey(skin_data.id)
                && UsersDataManager.instance.skinDateDictionary[skin_data.id] == 0;
    }
    /// <summary>
    /// 设置赋值
    /// </summary>
    private void TurnTo()
    {
        // Skipped while centerView is inactive in the hierarchy. StartCoroutine returns at
        // ReInit's first yield, so GotoPage runs before the rest of ReInit.
        if (centerView.gameObject.activeInHierarchy)
        {
            StartCoroutine(centerView.ReInit());
            centerView.GotoPage(skin_data.skinIndex);
        }
    }

    private static CHSocket.CallBackData bsa;

    public void OnClickReviewSkill()
    {
        OpenSkillReview();
    }
    public void OnClickReviewAttribute()
    {
        OpenAttributeReview();
    }

    /// <summary>
    /// 购买操作
    /// </summary>
    public void OnClickBuy()
    {
        // The buy popup receives the reward type, the shop entry, the reward handler and UpdateWin
        // as its refresh callback. Without a shop entry, only a message is shown.
        if (wcontext.shopData != null)
        {
            FEPOPWINMgr.ShowPOPWin(new FEShopCharacterBuyPOPWinContext((int)wcontext.shopData.rewardData.RewardType, wcontext.shopData, FE_GameShopContext.GetReward, UpdateWin), null);
        }
        else
        {
            FEPOPWindowUI.instance.ShowOk("暂没有放入商店中,联系策划添加");
        }
    }

    /// <summary>
    /// Runs as the buy popup's callback. It refreshes labels and buttons, and for a skin purchase
    /// it also asks the server to equip the skin.
    /// </summary>
    private void UpdateWin()
    {
        ReUpate();
        if (wcontext.shopData.rewardData.RewardType == REWARDTYPE.SKIN)
        {
            OnChangePlayerSkin();
        }

        RestSkinSlot();
    }


    /// <summary>
    /// 购买操作
    /// </summary>
    /// <param name="buyType"></param>
    public void BuyHero(int buyType = 0)
    {
        // Sends the session id, buyType and characterID. The failure callback re-runs UIInit to
        // restore the buttons.
        HttpModule.instance.BuyPlayer(UsersDataManager.instance.playUserData.sid, buyType, character_data.characterID,
                null, OnSuccessBuyPlayer, () => UIInit());
    }

    private void OnSuccessBuyPlayer(string text)
    {
        // Unity's null check: the page may have been destroyed before the response arrived.
        if (this == null) { return; }
        // Adds the character's base skin to the local skinList if it is missing, before the server
        // detail is parsed.
        CharacterData chacacter_data = CharacterDataManager.instance.GetCharacterDataByID(skin_data.playerID);
        SkinData defaultSkin = CharacterDataManager.skinList.Find(x => x.skinIndex == 1 && x.playerID == chacacter_data.characterID);
        if (!UsersDataManager.instance.skinList.Contains(defaultSkin.id))
        {
            UsersDataManager.instance.skinList.Add(defaultSkin.id);
        }

        // The response is expected to be a JSON array whose first element holds a "detail" object.
        JsonData jd = JsonMapper.ToObject(text);
        JsonData detail = jd[0]["detail"];
        ParsePlayerListData(detail);

        if (TopMain.Instance != null)
        {
            TopMain.Instance.UpdateMetal();
        }

        FEPOPWINMgr.ShowPOPWin(new MyPlayerNewAddedPanelContext(this.skin_data.id));
    }

    /// <summary>
    /// Each key is optional, and a missing key leaves the stored value unchanged. The server key
    /// "token_money" is stored as gamecoin.
    /// </summary>
    public void ParsePlayerListData(JsonData data)
    {
        if (data != null)
        {
            if (CommonFunc.CheckJsonDataHasKey(data, "player_list"))
            {
                JsonData player_list_data = data["player_list"];
                UsersDataManager.instance.ParsePlayersData(player_list_data);
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "coin"))
            {
                UsersDataManager.instance.playUserData.coin = CommonFunc.ParseIntFromString(data, "coin");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "cash"))
            {
                UsersDataManager.instance.playUserData.cash = CommonFunc.ParseIntFromString(data, "cash");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "token_money"))
            {
                UsersDataManager.instance.playUserData.gamecoin = CommonFunc.ParseIntFromString(data, "token_money");
            }
        }
    }

    public void OnBuyPlayer()
    {

    }

    public void OnChangePlayerSkin()
    {
        // Asks the server to equip this skin on its character. ParseData applies the change
        // locally on success.
        HttpModule.instance.ChangePlaySkin(UsersDataManager.instance.playUserData.sid, skin_data.playerID, skin_data.id, null, ParseData, null);
    }

    private void ParseData(string info)
    {
        if (this == null) { return; }

        // Updates the local player's equipped skin to this skin id without reading the response.
        UsersDataManager.instance.playerList.Find(x => x.characterID == skin_data.playerID).skin = skin_data.id;

        AudioManager.Instance.PlayClip("04PanelClose");
    }

    public void OnBuySkin()
    {
    }

    /// <summary>
    /// 购买成功老刷新ui
    /// </summary>
    private void BuyAfterUpdateUI()
    {
        UIInit();
    }


    //获取途径
    /// <summary>
    /// 1 抽卡关键 2事件活动 3故事副本 4赚钱 5踢一踢
    /// </summary>
    private void SetGetWay()
    {
        // The route panel starts hidden. The path comes from the shop entry's gowaytab and is 0
        // without an entry, which matches no case and leaves the buttons as SetButtonState set
        // them.
        obj_GoWay.SetActive(false);
        if (skin_data.skinIndex == 1)
        {
            bool isHaveCharacter = HasCharacter();
            switch (wcontext.shopData != null ? wcontext.shopData.gowaytab.path : 0)
            {
                case 1:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("TipInfo33");//游戏内抽卡获得
                    break;
                case 2:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("ActivityInfo24");//事件活动获得
                    break;
                case 3:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("GetFromStory");//当前非实物皮肤 剧情活动中获得
                    break;
                case 4:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("ActivityInfo23");//活动赚钱获得
                    break;
                case 5:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("ActivityInfo22");//活动踢一踢获得
                    break;
            }
        }
        else
        {
            bool isHaveSkin = HasSkin();
            bool isHaveCharacter = HasCharacter();
            bool isCanExchangeSkin = true;
            //查询兑换状态
            isCanExchangeSkin = GameShopTool.Instance.IsCanExchangeSkin(skin_data.id);
            //由于兑换条件不是实体 对兑换条件做判定
            if (!isHaveCharacter)
            {
                txt_gowayTip.text = "需先获得球员";
                obj_buyButton.SetActive(false);
                txt_gowayTip.gameObject.SetActive(true);
                obj_GoWay.SetActive(false);
            }
            switch (wcontext.shopData != null ? wcontext.shopData.gowaytab.path : 0)
            {
                case 1:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("TipInfo33");//游戏内抽卡获得
                    break;
                case 2:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("ActivityInfo24");//事件活动获得
                    break;
                case 3:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("GetFromStory");//当前非实物皮肤 剧情活动中获得
                    break;
                case 4:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("ActivityInfo23");//活动赚钱获得
                    break;
                case 5:
                    obj_buyButton.SetActive(false);
                    obj_GoWay.SetActive(true);
                    txt_GoWay.text = LocalizationManager.GetTranslation("ActivityInfo22");//活动踢一踢获得
                    break;
            }
            // Owning the skin overrides everything above and hides the route panel, the tip and
            // the buy button.
            if (isHaveSkin)
            {
                obj_GoWay.gameObject.SetActive(false);
                txt_gowayTip.gameObject.SetActive(false);
                obj_buyButton.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 球员介绍  属性
    /// </summary>
    public void OnClickTab1()
    {
        // Tab index 0 is the first content page of tabData, and index 1 is the second.
        tabData.SetContents(0);
    }
    public void OnClickTab2()
    {
        tabData.SetContents(1);
    }

    public void SetSkinBuff()
    {
    }

    /// <summary>
    /// 订单 获取途径
    /// </summary>
    public void OnClickGoWay()
    {
        // SetGetWay shows the route panel only when shopData exists, so this button expects a
        // non-null shop entry. For path 2, the current UI context is popped, shop tab 4 is opened,
        // and then the fragment shop opens with 1 for a base skin or 2 for other skins.
        switch (wcontext.shopData.gowaytab.path)
        {
            case 1:
                break;
            case 2:
                UIContextMgr.Pop();
                if (FE_GameShop.instance != null)
                {
                    FE_GameShop.instance.ShowShopByTabIndex(4);
                    if (skin_data.skinIndex == 1)
                    {
                        FE_GameShop.instance.FrageShop.Open(1);
                    }
                    else
                    {
                        FE_GameShop.instance.FrageShop.Open(2);
                    }
                }
                break;
            case 3:
                AudioManager.Instance.PlayClip("SceneOpen");
                Utile.OpenStory();
                break;
            case 4:
                FEPOPWINMgr.ShowPOPWin(new FirstChargeContext());
                break;
            case 5:
                GameProfitLoginCtrl.ProfitLogin();
                break;
        }
    }
}
