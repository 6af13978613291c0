/*
 * Opens the game shop window and turns the server's shop list into per-page item lists. The three
 * constructors pass the same window id, prefab and preload list and differ only in which tab
 * fields they fill. ShopInfo clears the five shared item lists in UsersDataManager and reads
 * detail.shop_list from the first element of the JSON array. For each entry it builds an item
 * subclass from shop_page, fills it from whichever keys are present and appends it to the matching
 * list. GetReward forwards a server text to a Lua handler.
 */
using System;
using LitJson;
using UnityEngine;
using I2.Loc;

/// <summary>
/// 参数在父类赋值 
/// UIContext(int id = -1, string asset = "", string[] preload = null, float unloadInterval = 0f, Transform parent = null)
/// </summary>
public class FE_GameShopContext : UIContext
{
    /// <summary>
    /// This tab is used when the parameterless constructor runs, and the other constructors
    /// overwrite it.
    /// </summary>
    public int tab_index = 3;

    public int tab_inner_index;

    /// <summary>
    /// Set only by the three-argument constructor, so it stays 0 otherwise.
    /// </summary>
    public int toVip;

    //分页初始化传参用
    public FE_GameShopContext(int tabIndex, int tabInnerIndex) : base(41, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/fe_gameshop.prefab", new string[]
    {
        "FBGame_Main/BP"
    }, 0f, null)
    {
        this.tab_index = tabIndex;
        this.tab_inner_index = tabInnerIndex;
    }

    public FE_GameShopContext(int tabIndex, int tabInnerIndex,int vip) : base(41, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/fe_gameshop.prefab", new string[]
    {
        "FBGame_Main/BP"
    }, 0f, null)
    {
        this.tab_index = tabIndex;
        this.tab_inner_index = tabInnerIndex;
        this.toVip = vip;
    }

    public FE_GameShopContext() : base(41, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/fe_gameshop.prefab", new string[]
    {
        "FBGame_Main/BP"
    }, 0f, null)
    {
    }

    public static int experienceTime = -1; // 体验时间

    //商店物品信息
    public static void ClearCharacterAndSkinList()
    {
        // Empties only the player and skin lists; ShopInfo clears these and the other three lists
        // itself.
        UsersDataManager.playerInfoList.Clear();
        UsersDataManager.skinInfoList.Clear();
    }

    public static void ShopInfo(string info)
    {

        // Used only for goway, where empty pieces are dropped; the other fields use plain Split.
        char[] splitter = { ';' };
        // All five lists are cleared first, so each call replaces the whole catalogue instead of
        // adding to it.
        UsersDataManager.playerInfoList.Clear();
        UsersDataManager.skinInfoList.Clear();
        UsersDataManager.recommendInfoList.Clear();
        UsersDataManager.toolInfoList.Clear();
        UsersDataManager.gooodInfoList.Clear();

        JsonData jsonData = JsonMapper.ToObject(info);
        // Expects a JSON array whose first element holds detail.shop_list, and the item entries
        // are read from there.
        JsonData detailData = jsonData[0]["detail"];

        JsonData j = detailData["shop_list"];
        int k = 0;
        ShopBaseInfo m = new ShopBaseInfo();
        for (int i = 0; i < j.Count; i++)
        {
            // shop_page decides both the subclass built and the list the entry ends in: 1
            // recommend, 2 player, 3 skin, 4 tool and 5 the last list. Only these values create a
            // new object.
            int page_type = CommonFunc.ParseIntFromString(j[i], "shop_page");
            if (page_type == 1) //推荐
            {
                m = new ShopRecommendingInfo();
            }
            else if (page_type == 2) //牌手
            {
                m = new ShopPlayerInfo();
            }
            else if (page_type == 3) //球衣
            {
                m = new ShopSkinInfo();
            }
            else if (page_type == 4) //道具
            {
                m = new ShopToolInfo();
            }
            else if (page_type == 5) //妹子
            {
                m = new ShopGooodInfo();
            }

            m.ID = CommonFunc.ParseIntFromString(j[i], "id");

            // These keys are optional, so a missing key leaves the field at the new object's
            // starting value.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "name"))
                m.name = CommonFunc.ParseStringFromJsonData(j[i], "name");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "des"))
                m.des = CommonFunc.ParseStringFromJsonData(j[i], "des");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "useway"))
                m.useway = CommonFunc.ParseStringFromJsonData(j[i], "useway");

            //奖励信息处理
            m.rewardData = new RewardData();
            // A fresh RewardData is attached for every entry before its type, key and value are
            // read, and those three are copied into each param entry below.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "type"))
                m.rewardData.RewardType = (REWARDTYPE)CommonFunc.ParseIntFromString(j[i], "type");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "key"))
                m.rewardData.RewardKey = CommonFunc.ParseIntFromString(j[i], "key");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "value"))
                m.rewardData.RewardValue = CommonFunc.ParseIntFromString(j[i], "value");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "param"))
            {
                // param is a semicolon list. The first value becomes rewardData.param, and every
                // value, the first included, adds a copy of the reward with that param to
                // rewardDataList; for example, 3;5 gives param 3 and two list entries with 3 and
                // 5.
                string paramAll = CommonFunc.ParseStringFromJsonData(j[i], "param");
                string[] GetParamAll = paramAll.Split(';');
                if (GetParamAll.Length == 1)
                {
                    m.rewardData.param = int.Parse(GetParamAll[0]);
                }
                if (GetParamAll.Length >= 1)
                {
                    m.rewardData.param = int.Parse(GetParamAll[0]);
                    for (var p = 0; p < GetParamAll.Length; p++)
                    {
                        var rewardData_p = new RewardData(m.rewardData.RewardType, m.rewardData.RewardKey, m.rewardData.RewardValue);
                        rewardData_p.param = int.Parse(GetParamAll[p]);
                        m.rewardDataList.Add(rewardData_p);
                    }
                }
            }

            if (CommonFunc.CheckJsonDataHasKey(j[i], "icon"))
                m.iconpath = CommonFunc.ParseStringFromJsonData(j[i], "icon");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "shop_id"))
                m.shopID = CommonFunc.ParseIntFromString(j[i], "shop_id");

            if (CommonFunc.CheckJsonDataHasKey(j[i], "need_userlevel"))
                m.need_level = CommonFunc.ParseIntFromString(j[i], "need_userlevel");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "need_playerlevel"))
                m.need_player_level = CommonFunc.ParseIntFromString(j[i], "need_playerlevel");

            // Each price key is a semicolon list. The first nonzero value becomes the single
            // price, and every value, zeros included, goes into the matching list; for example,
            // 0;200;150 gives sell_coin 200 and the list 0, 200, 150.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "sell_coin"))
            {
                string sell_coinall = CommonFunc.ParseStringFromJsonData(j[i], "sell_coin");
                string[] GetSell_coin = sell_coinall.Split(';');
                bool bo2 = true;
                for (int p = 0; p < GetSell_coin.Length; p++)
                {
                    if (bo2 && int.Parse(GetSell_coin[p]) != 0)
                    {
                        bo2 = false;
                        m.sell_coin = int.Parse(GetSell_coin[p]);
                    }
                    int coin_temp = int.Parse(GetSell_coin[p]);
                    m.sell_coins.Add(coin_temp);
                }
            }
            // The cash price follows the same first-nonzero rule.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "sell_cash"))
            {
                string sell_cashall = CommonFunc.ParseStringFromJsonData(j[i], "sell_cash");
                string[] GetSell_cash = sell_cashall.Split(';');
                bool bo2 = true;
                for (int p = 0; p < GetSell_cash.Length; p++)
                {
                    if (bo2 && int.Parse(GetSell_cash[p]) != 0)
                    {
                        bo2 = false;
                        m.sell_cash = int.Parse(GetSell_cash[p]);
                    }
                    int cash_temp = int.Parse(GetSell_cash[p]);
                    m.sell_cashs.Add(cash_temp);
                }
            }
            // The key is sell_diamonds, but the single price is stored in sell_diomond, which the
            // buy window reads.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "sell_diamonds"))
            {
                string sell_diamondsall = CommonFunc.ParseStringFromJsonData(j[i], "sell_diamonds");
                string[] GetSell_diamonds = sell_diamondsall.Split(';');
                bool bo2 = true;
                for (int p = 0; p < GetSell_diamonds.Length; p++)
                {
                    if (bo2 && int.Parse(GetSell_diamonds[p]) != 0)
                    {
                        bo2 = false;
                        m.sell_diomond = int.Parse(GetSell_diamonds[p]);
                    }
                    int diamond_temp = int.Parse(GetSell_diamonds[p]);
                    m.sell_diamonds.Add(diamond_temp);
                }
            }
            // The rmb price follows the same first-nonzero rule.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "sell_rmb"))
            {
                string sell_rmball = CommonFunc.ParseStringFromJsonData(j[i], "sell_rmb");
                string[] Getsell_rmb = sell_rmball.Split(';');
                bool bo2 = true;
                for (int p = 0; p < Getsell_rmb.Length; p++)
                {
                    if (bo2 && int.Parse(Getsell_rmb[p]) != 0)
                    {
                        bo2 = false;
                        m.sell_rmb = int.Parse(Getsell_rmb[p]);
                    }
                    int rmb_temp = int.Parse(Getsell_rmb[p]);
                    m.sell_rmbs.Add(rmb_temp);
                }
            }
            if (CommonFunc.CheckJsonDataHasKey(j[i], "sell_str"))
                m.sell_str = CommonFunc.ParseIntFromString(j[i], "sell_str");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "sell_att"))
                m.sell_att = CommonFunc.ParseIntFromString(j[i], "sell_att");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "split"))
                m.split = CommonFunc.ParseIntFromString(j[i], "split");


            // label is a semicolon list. Its first value becomes lable, which the buy window uses
            // to choose its badge: 1 timed, 2 discount, 3 new and 7 daily limit.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "label"))
            {
                string lablee = CommonFunc.ParseStringFromJsonData(j[i], "label");
                string[] GetLable = lablee.Split(';');
                for (var p = 0; p < GetLable.Length; p++)
                {
                    m.lable_list.Add(int.Parse(GetLable[p]));
                }
                m.lable = m.lable_list[0];
            }

            // label_value is split on | and then on ;, and every piece is flattened into one list
            // in order; for example, 80;3|5 gives 80, 3, 5 with lable_value 80.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "label_value"))
            {
                string lablee_value = CommonFunc.ParseStringFromJsonData(j[i], "label_value");
                string[] Getlable_value = lablee_value.Split('|');
                for (int p = 0; p < Getlable_value.Length; p++)
                {
                    string[] getLable_value2 = Getlable_value[p].Split(';');
                    for (int p2 = 0; p2 < getLable_value2.Length; p2++)
                    {
                        m.lable_value_list.Add(float.Parse(getLable_value2[p2]));
                    }
                }
                m.lable_value = m.lable_value_list[0];
            }
            // goway holds the path and then the tab, and a missing second value leaves tab
            // unchanged.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "goway"))
            {
                string[] gowayy = CommonFunc.ParseStringFromJsonData(j[i], "goway").Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                if (gowayy.Length > 0)
                    m.gowaytab.path = int.Parse(gowayy[0]);
                if (gowayy.Length > 1)
                    m.gowaytab.tab = int.Parse(gowayy[1]);
            }
            if (CommonFunc.CheckJsonDataHasKey(j[i], "quality"))
                m.quality = CommonFunc.ParseIntFromString(j[i], "quality");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "order_id"))
                m.order_id = CommonFunc.ParseStringFromJsonData(j[i], "order_id");
            if (CommonFunc.CheckJsonDataHasKey(j[i], "ios_order_id"))
                m.order_iOS_id = CommonFunc.ParseStringFromJsonData(j[i], "ios_order_id");
            // limit_time goes into limited_time, the count the buy window subtracts from
            // lable_value for daily-limit items.
            if (CommonFunc.CheckJsonDataHasKey(j[i], "limit_time"))
                m.limited_time = CommonFunc.ParseIntFromString(j[i], "limit_time");

            // Runs after every price, label and limit field of the entry has been filled in.
            m.InitShopPriceList();
            if (page_type == 1)
            {
                UsersDataManager.recommendInfoList.Add(m as ShopRecommendingInfo);
            }
            else if (page_type == 2) //牌手
            {
                ShopPlayerInfo ch = m as ShopPlayerInfo;
                // Player entries take their position from the character whose id is the reward
                // key.
                ch.position = CharacterDataManager.instance.GetCharacterPositionByID(ch.rewardData.RewardKey);
                UsersDataManager.playerInfoList.Add(ch);
            }
            else if (page_type == 3) //球衣
            {
                ShopSkinInfo s = m as ShopSkinInfo;

                // Skin entries look up the skin by reward key and take its player's position. An
                // unknown skin falls back to PF and logs a warning.
                SkinData skinData = CharacterDataManager.instance.GetSkinDataByID(s.rewardData.RewardKey);
                if (skinData != null)
                    s.position = CharacterDataManager.instance.GetCharacterPositionByID(skinData.playerID);
                else
                {
                    s.position = "PF";
                    Debug.LogWarning("this shopItem's RewardKey(" + s.rewardData.RewardKey + ") is not correct" + ",Please link to JaneRoe and check/modify it");
                }

                UsersDataManager.skinInfoList.Add(s);
            }
            else if (page_type == 4) //道具
            {
                UsersDataManager.toolInfoList.Add(m as ShopToolInfo);
            }
            else if (page_type == 5) //妹子
            {
                UsersDataManager.gooodInfoList.Add(m as ShopGooodInfo);
            }
        }

    }

    //此时状态为充值
    public static void GetReward(string text)
    {
        // Without a Lua manager instance, the text is dropped and nothing happens.
        if (LuaScriptMgr.Instance != null)
        {
            LuaScriptMgr.Instance.CallLuaFunction("ShopGlobal.GetReward", text);
        }
    }
}
