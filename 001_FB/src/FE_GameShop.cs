/*
 * Drives the shop window. Open and Reopen hand the choice of page to a Lua script. The ClickTanb
 * handlers switch the tab visuals, panels and scroll lists for the player, skin, tool, recommend
 * and fragment pages. Player and skin lists come from UsersDataManager; each is filtered by the
 * current position filter and sorted by a comparer below before it reaches a scroller. A shop-info
 * response is parsed token by token into static lists and single entries shared by every instance,
 * then rune prices are requested and the stored page is shown. Two registered messages let other
 * code set the inner tab or refresh the page.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class FE_GameShop : FEUIBehaviour
{
    /// <summary>
    /// Points at the live shop; set in Awake and cleared in OnDestroy, so it is null whenever no
    /// shop component exists.
    /// </summary>
    public static FE_GameShop instance;
    /// <summary>
    /// Set from the window context in Open and Reopen. ClickTanb5 and SetInnerTab use it, so one of
    /// those must have run first, and a context of another type leaves it null.
    /// </summary>
    private FE_GameShopContext wcontext;

    /// <summary>
    /// Static, so parsed entries outlive the window. Each list is cleared when its key appears in a
    /// shop-info response, then refilled with one entry per JSON object.
    /// </summary>
    public static List<ShopData> recommendGoodsList = new List<ShopData>();
    public static List<ShopData> hotGoodsList = new List<ShopData>();
    public static List<ShopData> playerList = new List<ShopData>();
    public static List<ShopData> skinList = new List<ShopData>();
    public static List<ShopData> discountGoodsList = new List<ShopData>();

    /// <summary>
    /// Indexed by the numeric ShopTab values, not by screen order. SetTab and SetFunTag treat 0 as
    /// Player, 1 Skin, 2 Tools, 3 Recommend, 4 Frag and 5 Recharge, so the array needs at least six
    /// entries in that order.
    /// </summary>
    public TabData[] tabDatas;
    public GameObject obj_NormalPanel;
    public GameObject obj_FragPanel;
    public GameObject obj_recharge;
    public FEGameFragShopPanel FrageShop;
    /// <summary>
    /// Replaced by a fresh instance each time its object appears in a shop-info response; left as
    /// before when the key is absent.
    /// </summary>
    public static ShopData recommendBannerData;
    public static ShopData newPlayerData;
    public static ShopData newSkinData;


    /// <summary>
    /// Rune draw prices filled by OnSuccessShopRuneInfo; a key missing from the response keeps the
    /// previous value, which starts at 0.
    /// </summary>
    public static int oneBuyCoin;
    public static int fiveBuyCoin;
    public static int oneBuyCash;
    public static int fiveBuyCash;

    public GameObject obj_characterOrSkinTab;
    /// <summary>
    /// The recomend scroller shows the tool and recommend lists, and the characterskin scroller
    /// shows the filtered player and skin lists. Each Update method shows one scroller and hides
    /// the other.
    /// </summary>
    public ScrollableAreaController scrollarea_recomend;
    public ScrollableAreaController scrollarea_characterskin;
    public ScrollableAreaController scrollarea_recharge;

    /// <summary>
    /// The values double as tabDatas indices and Lua page numbers, so renumbering them changes
    /// which tab each handler lights. SetFunTag touches neither Mystery nor Prerogative.
    /// </summary>
    public enum ShopTab
    {
        //热卖特卖店铺第一个
        Recommend = 3,

        //角色店铺第二个
        Player = 0,

        //皮肤店铺第三个
        Skin = 1,

        //道具店铺第四个
        Tools = 2,

        //VIP店铺桌面
        Recharge = 5,

        //碎片商店第五个
        Frag = 4,

        //神秘徽章第六个
        Mystery = 6,

        //独家
        Prerogative = 7
    }
    /// <summary>
    /// Holds the ShopTab value of the last tab opened through ClickTanb1–5. UpdateShopPanel
    /// switches on it, and the tools-page message forwards it to ShowShopByTabIndex, which reads it
    /// through its own index table.
    /// </summary>
    [HideInInspector]
    public int tabIndex;

    public List<ShopPlayerInfo> shopPlayerList = new List<ShopPlayerInfo>();
    public List<ShopRecommendingInfo> shopRecommendingInfo = new List<ShopRecommendingInfo>();
    public List<ShopSkinInfo> shopSkinInfo = new List<ShopSkinInfo>();

    /// <summary>
    /// Position filter applied by GetPositionSort; it starts at the enum's zero value until an
    /// OnClickTab1 handler sets it.
    /// </summary>
    private HeroSortType sortType;

    public LuaTarget luaTarget;

    /// <summary>
    /// Highlights the filter button; content indices 0–3 match All, C, F and G in the OnClickTab1
    /// handlers.
    /// </summary>
    public TabDatas sortTabs;

    /// <summary>
    /// Builds a new list on every read, always with the same two names, so registration and removal
    /// see identical contents.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            return new List<string>() {
           $"{MS_GameShop.Shop_SetShopInnerTabIndex}",
           $"{MS_GameShop.Shop_UpdateToolsPage}"
            };
        }
    }

    public override void OnMessage(IMessage message)
    {
        // Only the two names in MessageList arrive here. The inner-tab message must carry a boxed
        // int, because the cast throws on any other body, including null.
        var name = message.Name;
        var body = message.Body;

        switch (name)
        {
            case MS_GameShop.Shop_SetShopInnerTabIndex:
                // Only stores the index; the fragment page follows it the next time ClickTanb5
                // runs.
                SetInnerTab((int)body);
                break;
            case MS_GameShop.Shop_UpdateToolsPage:
                ShowShopByTabIndex(tabIndex);
                break;
        }
    }

    private void Awake()
    {
        instance = this;

        // Removal comes first so that the registration that follows is the only one for this
        // object.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }

    private void OnEnable()
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        RemoveMessage(this, MessageList);
        // Cleared after the messages are removed, so static callers see null once this shop is
        // gone.
        instance = null;
    }

    public override void UIStart()
    {
        base.UIStart();
    }

    public override void Reopen()
    {
        base.Reopen();
        // Refreshes wcontext because the window may be reopened with a different context object.
        wcontext = context as FE_GameShopContext;
        luaTarget.InvokeLuaMethod("Reopen");
    }

    public override void Open()
    {
        base.Open();
        // The cast result is used at once, so Open needs an FE_GameShopContext. The Lua side
        // receives the saved inner tab index and the VIP flag and picks the page.
        wcontext = context as FE_GameShopContext;
        luaTarget.InvokeLuaMethod("Open", wcontext.tab_inner_index,wcontext.toVip);
    }

    public override void Stop()
    {
        base.Stop();
    }

    public override void Close()
    {
        base.Close();
        // After the shop closes, the popup manager is asked to bring back popups it held for
        // recovery.
        FEPOPWINMgr.ShowRecoverPOPWin();
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
        Holoville.HOTween.HOTween.Restart("shop_obj_in");
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
        Holoville.HOTween.HOTween.Restart("shop_obj_out");
    }

    /// <summary>
    /// A tab shows only when CommonData does not find its function tag, so a found tag hides that
    /// tab.
    /// </summary>
    private void SetFunTag()
    {
        tabDatas[3].tab.SetActive((!CommonData.FindFunTag(FunTag.Function_Recommend)));
        tabDatas[0].tab.SetActive((!CommonData.FindFunTag(FunTag.Function_HeroShop)));
        tabDatas[1].tab.SetActive((!CommonData.FindFunTag(FunTag.Function_SkinShop)));
        tabDatas[4].tab.SetActive((!CommonData.FindFunTag(FunTag.Function_FragShop)));
        tabDatas[2].tab.SetActive((!CommonData.FindFunTag(FunTag.Function_ToolShop)));
        tabDatas[5].tab.SetActive((!CommonData.FindFunTag(FunTag.Function_Recharge)));

    }
    /// <summary>
    /// 切换点卡店铺标签
    /// </summary>
    public void ClickTanb1()
    {
        // tabIndex is set before OnClickTab1_All because that call refreshes through
        // UpdateShopPanel, which switches on tabIndex. Setting it later would refresh the previous
        // tab's list instead.
        tabIndex = (int)ShopTab.Player;
        SetTab(tabIndex);
        ShowNormal();
        // Resets the position filter to All. Because tabIndex already holds Player, it also
        // rebuilds the player list through UpdateShopPanel.
        OnClickTab1_All();
        UpdateShopPlayer();
        // The position filter row is shown only for the player and skin tabs, whose lists
        // GetPositionSort filters.
        obj_characterOrSkinTab.SetActive(true);
        obj_recharge.SetActive(false);
        // The player, skin, tools and recommend tabs all restart this same tween id.
        CommonFunc.HOTweenRestartById("shop_base_tab1_ani", null, null, null, null);
    }

    /// <summary>
    /// 换肤店铺标签
    /// </summary>
    public void ClickTanb2()
    {
        // As in ClickTanb1, tabIndex must hold Skin before OnClickTab1_All, so the filter reset
        // refreshes the skin list.
        tabIndex = (int)ShopTab.Skin;
        ShowNormal();

        SetTab(tabIndex);
        OnClickTab1_All();

        obj_characterOrSkinTab.SetActive(true);

        obj_recharge.SetActive(false);

        UpdateShopSkin();
        CommonFunc.HOTweenRestartById("shop_base_tab1_ani", null, null, null, null);
    }

    /// <summary>
    /// 道具店铺标签
    /// </summary>
    public void ClickTanb3()
    {
        tabIndex = (int)ShopTab.Tools;
        ShowNormal();
        SetTab(tabIndex);


        // The tool list is not filtered by position, so the filter row is hidden.
        obj_characterOrSkinTab.SetActive(false);

        obj_recharge.SetActive(false);
        // Fills the shared recomend scroller with the tool list, replacing whatever the recommend
        // tab put there.
        UpdateShopTool();
        CommonFunc.HOTweenRestartById("shop_base_tab1_ani", null, null, null, null);
    }

    /// <summary>
    /// 热卖特卖店铺标签
    /// </summary>
    public void ClickTanb4()
    {
        tabIndex = (int)ShopTab.Recommend;
        SetTab(tabIndex);
        ShowNormal();
        // Shows the recommend list unfiltered and unsorted; sortType is left as it was, because
        // UpdateShopPanel ignores this tab.
        UpdateShopRecommend();

        obj_characterOrSkinTab.SetActive(false);

        obj_recharge.SetActive(false);
        CommonFunc.HOTweenRestartById("shop_base_tab1_ani", null, null, null, null);
    }
    /// <summary>
    /// 碎片店铺桌面
    /// </summary>
    public void ClickTanb5()
    {
        tabIndex = (int)ShopTab.Frag;
        SetTab(tabIndex);

        // The fragment page is the saved inner index plus one, capped at 2: index 0 opens page 1,
        // and index 1 or more opens page 2. This reads wcontext, so Open must have run.
        FrageShop.Open(wcontext.tab_inner_index + 1 > 2 ? 2 : wcontext.tab_inner_index + 1);
        // Swaps the normal panel for the fragment panel; ShowNormal reverses this for the other
        // local tabs.
        obj_NormalPanel.SetActive(false);
        obj_FragPanel.SetActive(true);

        obj_recharge.SetActive(false);
        CommonFunc.HOTweenRestartById("shop_frag_tab1_ani", null, null, null, null);
    }

    /// <summary>
    /// VIP店铺桌面
    /// </summary>
    public void ClickTanb6()
    {
        // Unlike the other handlers, this leaves tabIndex, the tab visuals and the panels
        // unchanged and lets Lua do the whole switch.
        if (luaTarget)
        {
            // Asks Lua for the Recharge page (5), which SetContext also sends here.
            // Unity's boolean conversion of luaTarget also skips a destroyed target.
            luaTarget.InvokeLuaMethod("SetPage",(int)ShopTab.Recharge,true);
        }
    }

    /// <summary>
    /// Called by every local tab handler except Frag, to undo the fragment panel swap.
    /// </summary>
    private void ShowNormal()
    {
        obj_NormalPanel.SetActive(true);
        obj_FragPanel.SetActive(false);
    }

    /// <summary>
    /// Opens the requested ShopTab when its function tag is not found. When the tag is found, it
    /// falls back to the first open tab in the order Recommend, Player, Skin, Tools, Frag,
    /// Recharge. Values outside these six, such as Mystery, match no case and change nothing.
    /// </summary>
    public void SetContext(int __tabIndex)
    {
        // Set only when the requested tab's function tag is found.
        var isContextShow = false;
        switch (__tabIndex)
        {
            case (int)ShopTab.Player:
                if (!CommonData.FindFunTag(FunTag.Function_HeroShop))
                {
                    ClickTanb1();
                }
                else
                {
                    isContextShow = true;
                }
                break;
            case (int)ShopTab.Skin:
                if (!CommonData.FindFunTag(FunTag.Function_SkinShop))
                {
                    ClickTanb2();
                }
                else
                {
                    isContextShow = true;
                }
                break;
            case (int)ShopTab.Tools:
                if (!CommonData.FindFunTag(FunTag.Function_ToolShop))
                {
                    ClickTanb3();
                }
                else
                {
                    isContextShow = true;
                }
                break;
            case (int)ShopTab.Recommend:
                if (!CommonData.FindFunTag(FunTag.Function_Recommend))
                {
                    ClickTanb4();
                }
                else
                {
                    isContextShow = true;
                }
                break;
            case (int)ShopTab.Frag:
                if (!CommonData.FindFunTag(FunTag.Function_FragShop))
                {
                    ClickTanb5();
                }
                else
                {
                    isContextShow = true;
                }
                break;
            case (int)ShopTab.Recharge:
                if (!CommonData.FindFunTag(FunTag.Function_Recharge))
                {

                    ClickTanb6();
                }
                else
                {
                    isContextShow = true;
                }
                break;
        }


        // Example: asking for Skin (1) while the skin tag is found and the recommend tag is not
        // opens Recommend. If every listed tag is found, no tab opens.
        if (isContextShow)
        {
            if ((!CommonData.FindFunTag(FunTag.Function_Recommend)))
            {
                ClickTanb4();
            }
            else
            {
                if (!CommonData.FindFunTag(FunTag.Function_HeroShop))
                {
                    ClickTanb1();
                }
                else if (!CommonData.FindFunTag(FunTag.Function_SkinShop))
                {
                    ClickTanb2();
                }
                else if (!CommonData.FindFunTag(FunTag.Function_ToolShop))
                {
                    ClickTanb3();
                }
                else if (!CommonData.FindFunTag(FunTag.Function_FragShop))
                {
                    ClickTanb5();
                }
                else if (!CommonData.FindFunTag(FunTag.Function_Recharge))
                {
                    ClickTanb6();
                }


            }
        }
    }

    /// <summary>
    /// The tab at index gets its check mark and contents shown and its background hidden; every
    /// other tab gets the reverse. An index outside the array, such as 6, turns every tab off. Null
    /// check marks, backgrounds and content entries are skipped, but each Contents array must
    /// exist.
    /// </summary>
    void SetTab(int index)
    {
        for (int i = 0; i < tabDatas.Length; i++)
        {
            var isOn = (index == i) ? true : false;
            if (tabDatas[i].CheckMark != null)
            {
                tabDatas[i].CheckMark.SetActive(isOn);
            }

            if (tabDatas[i].BackGround != null)
            {
                tabDatas[i].BackGround.SetActive(!isOn);
            }

            for (int j = 0; j < tabDatas[i].Contents.Length; j++)
            {
                if (tabDatas[i].Contents[j] != null)
                {
                    tabDatas[i].Contents[j].SetActive(isOn);
                }
            }
        }
    }

    #region 获取店铺信息
    private void GetShopInfo()
    {
        // Requests shop data with the player's session id; the response is handled by
        // OnSuccessGetShopInfo.
        HttpModule.instance.GetShopInfo(UsersDataManager.instance.playUserData.sid, null, new CHSocket.CallBackData(OnSuccessGetShopInfo), null, null);
    }
    private void OnSuccessGetShopInfo(string text)
    {
        // Unity's overloaded == makes a destroyed component compare equal to null, so a response
        // arriving after the shop is destroyed is dropped.
        if (this == null)
        {
            return;
        }


        // Streams tokens instead of mapping the text to objects. The outer loop stops at the first
        // object end it reads itself. Each section's inner loop consumes its own start and end
        // tokens, so that end belongs to the root object.
        JsonReader jsonReader = new JsonReader(text);
        while (jsonReader.Read())
        {
            if ("ObjectEnd" == jsonReader.Token.ToString())
            {
                break;
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                // The single-object sections (banner, new player, new skin) create one ShopData at
                // the object start and read properties into it until the object ends.
                if (JsonUtil.IsPropertyName(jsonReader, "recommend_banner"))
                {
                    while (jsonReader.Read())
                    {
                        if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            recommendBannerData = new ShopData();
                            recommendBannerData.rewardData = new RewardData();
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, recommendBannerData);
                        }
                    }
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "recommend"))
                {
                    // List sections clear their list first, start a new item at each object start,
                    // add it at each object end and stop at the array end. The array-start token
                    // matches no branch and is skipped, and an empty array leaves the list empty.
                    recommendGoodsList.Clear();
                    ShopData tmpData = null;
                    while (jsonReader.Read())
                    {
                        if ("ArrayEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            tmpData = new ShopData();
                            tmpData.rewardData = new RewardData();
                        }
                        else if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            recommendGoodsList.Add(tmpData);
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, tmpData);
                        }
                    }
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "recommend_hot"))
                {
                    // The hot, players, skins and discount sections follow this same list pattern,
                    // each with its own static list.
                    hotGoodsList.Clear();
                    ShopData tmpData = null;
                    while (jsonReader.Read())
                    {
                        if ("ArrayEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            tmpData = new ShopData();
                            tmpData.rewardData = new RewardData();
                        }
                        else if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            hotGoodsList.Add(tmpData);
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, tmpData);
                        }
                    }
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "new_player"))
                {
                    while (jsonReader.Read())
                    {
                        if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            newPlayerData = new ShopData();
                            newPlayerData.rewardData = new RewardData();
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, newPlayerData);
                        }
                    }
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "new_skin"))
                {
                    while (jsonReader.Read())
                    {
                        if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            newSkinData = new ShopData();
                            newSkinData.rewardData = new RewardData();
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, newSkinData);
                        }
                    }
                }

                else if (JsonUtil.IsPropertyName(jsonReader, "players"))
                {
                    playerList.Clear();
                    ShopData tmpData = null;
                    while (jsonReader.Read())
                    {
                        if ("ArrayEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            tmpData = new ShopData();
                            tmpData.rewardData = new RewardData();
                        }
                        else if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            playerList.Add(tmpData);
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, tmpData);
                        }
                    }
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "skins"))
                {
                    skinList.Clear();
                    ShopData tmpData = null;
                    while (jsonReader.Read())
                    {
                        if ("ArrayEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            tmpData = new ShopData();
                            tmpData.rewardData = new RewardData();
                        }
                        else if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            skinList.Add(tmpData);
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, tmpData);
                        }
                    }
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "discount"))
                {
                    discountGoodsList.Clear();
                    ShopData tmpData = null;
                    while (jsonReader.Read())
                    {
                        if ("ArrayEnd" == jsonReader.Token.ToString())
                        {
                            break;
                        }
                        else if ("ObjectStart" == jsonReader.Token.ToString())
                        {
                            tmpData = new ShopData();
                            tmpData.rewardData = new RewardData();
                        }
                        else if ("ObjectEnd" == jsonReader.Token.ToString())
                        {
                            discountGoodsList.Add(tmpData);
                        }
                        else if ("PropertyName" == jsonReader.Token.ToString())
                        {
                            ParseShopItem(jsonReader, tmpData);
                        }
                    }
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "shopversion"))
                {
                    // Stores the shop version from the response in a static on UsersDataManager.
                    UsersDataManager.ShopVersion = JsonUtil.GetValueInt(jsonReader);
                }
            }
        }
        // Rune prices are requested after every shop-info parse.
        GetShopRuneInfo();
        // Shows the page saved in UsersDataManager.shopTabIndex, translated by
        // ShowShopByTabIndex's index table.
        ShowShopByTabIndex(UsersDataManager.shopTabIndex);
    }

    /// <summary>
    /// 解析店铺项
    /// </summary>
    /// <param name="jsonReader"></param>
    /// <param name="data"></param>
    private void ParseShopItem(JsonReader jsonReader, ShopData data)
    {
        // Reads one property into data. data and its rewardData must exist, which the callers
        // ensure by creating both at each object start. Property names not listed here are not
        // stored.
        if ("PropertyName" == jsonReader.Token.ToString())
        {
            if (JsonUtil.IsPropertyName(jsonReader, "img"))
            {
                data.iconName = JsonUtil.GetValue(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "id"))
            {
                data.id = JsonUtil.GetValueInt(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "type"))
            {
                // The server's integer becomes a REWARDTYPE through a plain cast; in C#, a number
                // that matches no named member is kept as is.
                data.rewardData.RewardType = (REWARDTYPE)JsonUtil.GetValueInt(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "value"))
            {
                data.rewardData.RewardValue = JsonUtil.GetValueInt(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "key"))
            {
                data.rewardData.RewardKey = JsonUtil.GetValueInt(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "param"))
            {
                data.rewardData.param = JsonUtil.GetValueInt(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "coin"))
            {
                data.coin = JsonUtil.GetValueInt(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "cash"))
            {
                data.cash = JsonUtil.GetValueInt(jsonReader);
            }
            else if (JsonUtil.IsPropertyName(jsonReader, "payment"))
            {
                // ParsShopDataPayment reads the payment array up to its array end. The payment
                // objects' end tokens therefore never reach the enclosing loop, so they cannot end
                // the shop item early.
                ParsShopDataPayment(jsonReader, data);
            }
        }
    }

    public void ParsShopDataPayment(JsonReader jsonReader, ShopData shopData)
    {
        // Replaces any earlier payment list, then collects one ShopPaymentData per object until
        // the array ends.
        shopData.shopPaymentData = new List<ShopPaymentData>();
        ShopPaymentData shopPaymentData = null;
        while (jsonReader.Read())
        {
            if (JsonUtil.IsArrayEndToken(jsonReader))
            {
                break;
            }
            else if (JsonUtil.IsObjectEndToken(jsonReader))
            {
                shopData.shopPaymentData.Add(shopPaymentData);
            }
            else if (JsonUtil.IsObjectStartToken(jsonReader))
            {
                shopPaymentData = new ShopPaymentData();
            }
            else if (JsonUtil.IsPropertyToken(jsonReader))
            {
                if (JsonUtil.IsPropertyName(jsonReader, "pay"))
                {
                    shopPaymentData.value = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "type"))
                {
                    shopPaymentData.type = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "finished"))
                {
                    // The server's finished value is stored in the limited field.
                    shopPaymentData.limited = JsonUtil.GetValueInt(jsonReader);
                }
            }
        }
    }

    #endregion

    #region 获取店铺符文信息
    private void GetShopRuneInfo()
    {
        // Requests rune draw prices; OnSuccessShopRuneInfo stores them in the static price fields.
        HttpModule.instance.GetShopRuneInfo(UsersDataManager.instance.playUserData.sid, null, new CHSocket.CallBackData(OnSuccessShopRuneInfo), null, null);
    }
    private void OnSuccessShopRuneInfo(string text)
    {
        if (this == null)
        {
            return;
        }

        JsonReader jsonReader = new JsonReader(text);
        // Reads until an array end or the end of the text. Property names are matched wherever
        // they appear, at any nesting depth.
        while (jsonReader.Read())
        {
            if ("ArrayEnd" == jsonReader.Token.ToString())
            {
                break;
            }
            else if ("PropertyName" == jsonReader.Token.ToString())
            {
                if (JsonUtil.IsPropertyName(jsonReader, "one_coin"))
                {
                    oneBuyCoin = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "five_coin"))
                {
                    fiveBuyCoin = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "one_cash"))
                {
                    oneBuyCash = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "five_cash"))
                {
                    fiveBuyCash = JsonUtil.GetValueInt(jsonReader);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Maps a stored page index to a ShopTab value and asks Lua to show it: 0 Tools, 1 Recommend, 2
    /// Frag, 3 Skin, 4 Mystery, 5 Recharge. Example: 3 sends SetPage(1, true). Any other index,
    /// negatives included, returns without a call, and this table never reaches Player.
    /// </summary>
    public void ShowShopByTabIndex(int index)
    {
        int i;
        if (index == 0)
        {
            i = (int)ShopTab.Tools;
        }
        else if (index == 1)
        {
            i = (int)ShopTab.Recommend;
        }
        else if (index == 2)
        {
            i = (int)ShopTab.Frag;
        }
        else if (index == 3)
        {
            i = (int)ShopTab.Skin;
        }
        else if (index == 4)
        {
            i = (int)ShopTab.Mystery;
        }
        else if (index == 5)
        {
            i = (int)ShopTab.Recharge;
        }
        else
        {
            return;
        }

        // Lua performs the page switch, so without a live target nothing changes.
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("SetPage", i,true);
        }
    }
    /// <summary>
    /// 返回首界面以后初始化初始页卡
    /// </summary>
    public void OnReturnMain()
    {
        // Index 0 maps to the Tools page the next time ShowShopByTabIndex reads it.
        UsersDataManager.shopTabIndex = 0;
    }

    public void OnClickOpenFrag(int type)
    {
        // Hands the fragment type to GameShopTool's shared instance, with true as the first
        // argument.
        GameShopTool.Instance.GetFragShopInfo(true, type);
    }

    /// <summary>
    /// Filters rather than sorts. All copies everything, Center keeps C, Forward keeps SF and PF,
    /// and Guard keeps SG and PG. t2 is always a new list, so callers can sort it without
    /// reordering the source. Any other sortType yields an empty list.
    /// </summary>
    public void GetPositionSort<T>(List<T> t1, out List<T> t2) where T : ShopBaseInfo
    {
        t2 = new List<T>();
        switch (sortType)
        {
            case HeroSortType.All:
                t2.AddRange(t1);
                break;
            case HeroSortType.Center:
                t2 = t1.FindAll(x => { return x.position == "C"; });
                break;
            case HeroSortType.Forward:
                t2 = t1.FindAll(x => { return x.position == "SF" || x.position == "PF"; });
                break;
            case HeroSortType.Guard:
                t2 = t1.FindAll(x => { return x.position == "SG" || x.position == "PG"; });
                break;
        }
    }

    public void UpdateShopPlayer()
    {

        GetPositionSort<ShopPlayerInfo>(UsersDataManager.playerInfoList, out List<ShopPlayerInfo> result);
        // SortPlayer puts players not yet owned ahead of owned ones.
        result.Sort(SortPlayer);
        // Only one scroller is active at a time. The activeSelf check skips filling when the
        // scroller's own active flag is still off.
        Utile.SetActiveFalse(scrollarea_recomend.gameObject);
        Utile.SetActiveTrue(scrollarea_characterskin.gameObject);
        if (scrollarea_characterskin.gameObject.activeSelf)
        {
            scrollarea_characterskin.InitializeWithData(result, null, null, null);
        }
    }

    public void UpdateShopSkin()
    {

        // Same path as UpdateShopPlayer, but with the skin list and SortSkin.
        GetPositionSort < ShopSkinInfo > (UsersDataManager.skinInfoList, out List<ShopSkinInfo> result);
        result.Sort(SortSkin);
        Utile.SetActiveFalse(scrollarea_recomend.gameObject);
        Utile.SetActiveTrue(scrollarea_characterskin.gameObject);
        if (scrollarea_characterskin.gameObject.activeSelf)
        {
            scrollarea_characterskin.InitializeWithData(result, null, null, null);
        }
    }
    public void UpdateShopRecommend()
    {
        Utile.SetActiveFalse(scrollarea_characterskin.gameObject);
        Utile.SetActiveTrue(scrollarea_recomend.gameObject);
        if (scrollarea_recomend.gameObject.activeSelf)
        {
            // Recommend items are shown in their stored order, with no filter or sort.
            scrollarea_recomend.InitializeWithData(UsersDataManager.recommendInfoList, null, null, null);
        }
    }
    public void UpdateShopTool()
    {
        Utile.SetActiveFalse(scrollarea_characterskin.gameObject);
        Utile.SetActiveTrue(scrollarea_recomend.gameObject);
        if (scrollarea_recomend.gameObject.activeSelf)
        {
            scrollarea_recomend.InitializeWithData(UsersDataManager.toolInfoList, null, null, null);
        }
    }

    /// <summary>
    /// Orders by reward key, ascending; equal keys return 1 instead of 0.
    /// </summary>
    int SortRecomment(ShopBaseInfo a1, ShopBaseInfo a2)
    {
        if (a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey) != 0)
        {
            return a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey);
        }
        return 1;
    }

    int SortPlayer(ShopPlayerInfo a1, ShopPlayerInfo a2)
    {
        // bool.CompareTo orders false before true, so unowned players come first.
        if (a1.IsOwner != a2.IsOwner)
        {
            return a1.IsOwner.CompareTo(a2.IsOwner);
        }
        else
        {
            // Owned players are ordered by reward key alone, ascending.
            if (a1.IsOwner && a2.IsOwner)
            {
                if (a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey) != 0)
                {
                    return a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey);
                }
            }
            else
            {
                // Unowned players go by lable descending, then gowaytab.path descending, price
                // type ascending, price ascending and reward key ascending. Example: lables 2 and
                // 1 give -(1) = -1, so the entry with lable 2 sorts first.
                if (a1.lable.CompareTo(a2.lable) != 0)
                {
                    return -a1.lable.CompareTo(a2.lable);
                }
                else if (a1.gowaytab.path.CompareTo(a2.gowaytab.path) != 0)
                {
                    return -a1.gowaytab.path.CompareTo(a2.gowaytab.path);
                }
                else if (a1.GetDefaultPriceType.CompareTo(a2.GetDefaultPriceType) != 0)
                {
                    return a1.GetDefaultPriceType.CompareTo(a2.GetDefaultPriceType);
                }
                if (a1.GetDefaultPrice.CompareTo(a2.GetDefaultPrice) != 0)
                {
                    return a1.GetDefaultPrice.CompareTo(a2.GetDefaultPrice);
                }
                if (a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey) != 0)
                {
                    return a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey);
                }
            }
        }
        // Reached when every compared key ties; the pair then reports 1 rather than 0.
        return 1;
    }

    int SortSkin(ShopSkinInfo a1, ShopSkinInfo a2)
    {
        // As in SortPlayer, unowned skins come before owned ones, and owned skins are ordered by
        // reward key.
        if (a1.IsOwner != a2.IsOwner)
        {
            return a1.IsOwner.CompareTo(a2.IsOwner);
        }
        else
        {
            if (a1.IsOwner)
            {
                if (a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey) != 0)
                {
                    return a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey);
                }
            }
            else
            {
                // Unowned skins go by lable descending, then skins whose character is owned first,
                // quality descending, gowaytab.path ascending (the reverse of SortPlayer), price
                // ascending and reward key ascending.
                if (a1.lable.CompareTo(a2.lable) != 0)
                {
                    return -a1.lable.CompareTo(a2.lable);
                }
                else if (a1.IsCharacterOwner != a2.IsCharacterOwner)
                {
                    return -a1.IsCharacterOwner.CompareTo(a2.IsCharacterOwner);
                }
                else if (a1.quality.CompareTo(a2.quality) != 0)
                {
                    return -a1.quality.CompareTo(a2.quality);
                }
                else if (a1.gowaytab.path.CompareTo(a2.gowaytab.path) != 0)
                {
                    return a1.gowaytab.path.CompareTo(a2.gowaytab.path);
                }
                if (a1.GetDefaultPrice.CompareTo(a2.GetDefaultPrice) != 0)
                {
                    return a1.GetDefaultPrice.CompareTo(a2.GetDefaultPrice);
                }
                if (a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey) != 0)
                {
                    return a1.rewardData.RewardKey.CompareTo(a2.rewardData.RewardKey);
                }
            }
        }
        return 1;
    }
    /// <summary>
    /// Rebuilds a list only when the current tab is Player or Skin; on other tabs a filter change
    /// has no visible effect.
    /// </summary>
    private void UpdateShopPanel()
    {
        switch (tabIndex)
        {
            case (int)ShopTab.Player:
                UpdateShopPlayer();
                break;
            case (int)ShopTab.Skin:
                UpdateShopSkin();
                break;
        }
    }

    public void OnClickTab1_All()
    {
        // Each filter handler sets sortType, highlights the matching sortTabs entry and rebuilds
        // the current list.
        sortType = HeroSortType.All;
        sortTabs.SetContents(0);
        UpdateShopPanel();
    }

    public void OnClickTab1_C()
    {
        sortType = HeroSortType.Center;
        sortTabs.SetContents(1);
        UpdateShopPanel();
    }

    public void OnClickTab1_F()
    {
        sortType = HeroSortType.Forward;
        sortTabs.SetContents(2);
        UpdateShopPanel();
    }

    public void OnClickTab1_G()
    {
        sortType = HeroSortType.Guard;
        sortTabs.SetContents(3);
        UpdateShopPanel();
    }

    public void SetInnerTab(int index)
    {
        // Stored on the context so the next ClickTanb5 opens the matching fragment page; this
        // throws if neither Open nor Reopen has set wcontext.
        wcontext.tab_inner_index = index;
    }
}
