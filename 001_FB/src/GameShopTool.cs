/*
 * Keeps the fragment exchange catalogue in two static lists, one for players and one for skins.
 * GetFragShopInfo requests it through HttpModule, and OnSuccessGetFragShopInfo rebuilds the lists
 * and updates the user's fragment counts. The lookup methods scan the same lists, which the shop
 * panel and its cells read directly. The lists are only created in the constructor, so Instance
 * must be used once before anything reads them.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GameShopTool
{
    private static GameShopTool _instance;
    public GameShopTool()
    {
        playerFragShopList = new List<PlayerFragShop>();
        skinFragShopList = new List<SkinFragShop>();
    }
    //玩家碎片兑换列表
    public static List<PlayerFragShop> playerFragShopList;
    //皮肤碎片兑换列表
    public static List<SkinFragShop> skinFragShopList;

    public static GameShopTool Instance
    {
        // Created on first access with no locking. Each construction replaces both static lists
        // with new empty ones.
        get { return _instance ?? (_instance = new GameShopTool()); }
    }

    /// <summary>
    /// 获取碎片兑换商店信息
    /// </summary>
    public void GetFragShopInfo(bool callafterFlag = false, int type = 1)
    {
        if(callafterFlag)
        {
            HttpModule.instance.GetFragShopInfo(null, OnSuccessGetFragShopInfo, delegate () { Utile.OpenShop(FE_GameShop.ShopTab.Frag, type - 1); });
        }
        else
        {
            HttpModule.instance.GetFragShopInfo(null, OnSuccessGetFragShopInfo, null);
        }
        
    }
    private void OnSuccessGetFragShopInfo(string text)
    {
        try
        {
            // Both lists are cleared before parsing. If an exception is thrown part way through,
            // the lists stay partly filled and the error is only logged.
            playerFragShopList.Clear();
            skinFragShopList.Clear();

            JsonData jsondata = JsonMapper.ToObject(text);
            JsonData data = jsondata[0]["detail"];
            if (CommonFunc.CheckJsonDataHasKey(data, "player_frag"))
            {
                UsersDataManager.instance.playUserData.playerFrag = CommonFunc.ParseIntFromString(data, "player_frag");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "skin_frag"))
            {
                UsersDataManager.instance.playUserData.skinFrag = CommonFunc.ParseIntFromString(data, "skin_frag");
            }
            //玩家碎片兑换
            if (CommonFunc.CheckJsonDataHasKey(data, "player_shop"))
            {
                JsonData playerShop = data["player_shop"];
                for (int i = 0; i < playerShop.Count; i++)
                {
                    JsonData fragData = playerShop[i];
                    // An entry missing "playerid" or "need_frag" keeps 0 for that field but is
                    // still added to the list.
                    PlayerFragShop playerFrag = new PlayerFragShop();
                    if (CommonFunc.CheckJsonDataHasKey(fragData, "playerid"))
                    {
                        playerFrag.playerID = CommonFunc.ParseIntFromString(fragData, "playerid");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(fragData, "need_frag"))
                    {
                        playerFrag.needFrag = CommonFunc.ParseIntFromString(fragData, "need_frag");
                    }
                    playerFragShopList.Add(playerFrag);
                }
            }

            //皮肤碎片兑换
            if (CommonFunc.CheckJsonDataHasKey(data, "skin_shop"))
            {
                JsonData skinShop = data["skin_shop"];
                for (int i = 0; i < skinShop.Count; i++)
                {
                    JsonData fragData = skinShop[i];
                    SkinFragShop skinFrag = new SkinFragShop();
                    if (CommonFunc.CheckJsonDataHasKey(fragData, "skinid"))
                    {
                        skinFrag.skinID = CommonFunc.ParseIntFromString(fragData, "skinid");
                    }
                    if (CommonFunc.CheckJsonDataHasKey(fragData, "need_frag"))
                    {
                        skinFrag.needFrag = CommonFunc.ParseIntFromString(fragData, "need_frag");
                    }
                    skinFragShopList.Add(skinFrag);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("Exception: " + e.Message);
        }

    }

    //玩家能否兑换玩家
    public bool IsCanExchangeHero(int playerid)
    {
        // A linear scan that stops at the first match. It answers whether the player appears in
        // the catalogue; it does not check cost or ownership.
        int count = playerFragShopList.Count;
        for (int i = 0; i < count; i++)
        {
            PlayerFragShop playerFrag = playerFragShopList[i];
            if (playerFrag.playerID == playerid)
            {
                return true;
            }
        }
        return false;
    }

    //玩家能否兑换皮肤
    public bool IsCanExchangeSkin(int skinid)
    {
        int count = skinFragShopList.Count;
        for (int i = 0; i < count; i++)
        {
            SkinFragShop skinFrag = skinFragShopList[i];
            if (skinFrag.skinID == skinid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 when the player is not listed, which looks the same as a cost of zero. Use
    /// IsCanExchangeHero to tell the two apart.
    /// </summary>
    public int GetPlayerNeedFrag(int playerid)
    {
        int count = playerFragShopList.Count;
        for (int i = 0; i < count; i++)
        {
            PlayerFragShop playerFrag = playerFragShopList[i];
            if (playerFrag.playerID == playerid)
            {
                return playerFrag.needFrag;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same rule as GetPlayerNeedFrag: an unknown skin id returns 0.
    /// </summary>
    public int GetSkinNeedFrag(int skinid)
    {
        int count = skinFragShopList.Count;
        for (int i = 0; i < count; i++)
        {
            SkinFragShop skinFrag = skinFragShopList[i];
            if (skinFrag.skinID == skinid)
            {
                return skinFrag.needFrag;
            }
        }
        return 0;
    }
}
