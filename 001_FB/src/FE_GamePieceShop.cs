/*
 * Runs the fragment exchange popup, which has two tabs: one trades player fragments for players
 * and one trades skin fragments for skins. Open takes the starting tab from the context's type and
 * selects it. Selecting a tab ticks its check mark and fills the scroll list from GameShopTool's
 * static lists, along with the user's current fragment count. BuyPlayer and BuySkin send a request
 * through HttpModule. Their success callbacks read the "detail" object, update the cached fragment
 * counts, grant the reward, show the new-item popup and redraw the matching list. The static
 * instance is set in Open and cleared in OnDestroy.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class FE_GamePieceShop : FEWINUIBehaviour
{
    /// <summary>
    /// Set only while the panel is open, so other code can reach it. It is reset to null on
    /// destroy, so a closed panel is never returned.
    /// </summary>
    public static FE_GamePieceShop instance = null;
    public FE_GamePieceShopContext wcontext;
    public TabData[] tabs;
    /// <summary>
    /// Tab request, either 1 (player fragments) or 2 (skin fragments). It is kept in step with
    /// wcontext.type whenever a tab is selected.
    /// </summary>
    private int type = 0;
    public ScrollableAreaController scrollableAreaController;
    public Text fragName;
    public Text fragNum;

    public override void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }

    /// <summary>
    /// Index of the tab now shown, 0 for players and 1 for skins, or -1 before any tab is chosen.
    /// The OnClickTab methods compare against it to ignore a click on the tab already shown.
    /// </summary>
    private int tabindex = -1;

    public override void Open()
    {
        base.Open();
        instance = this;
        wcontext = context as FE_GamePieceShopContext;
        type = wcontext.type;
        ShowTabPanel();
    }

    /// <summary>
    /// tabindex is preset to a value that differs from the target tab, so the guard in OnClickTab
    /// does not swallow the first selection. For type 2, tabindex becomes 0, OnClickTab2 sees it is
    /// not 1 and switches to tab 1. Any type other than 1 or 2 falls back to the player tab.
    /// </summary>
    public void ShowTabPanel()
    {
        switch (type)
        {
            case 1:
                tabindex = -1;
                OnClickTab1();
                break;
            case 2:
                tabindex = 0;
                OnClickTab2();
                break;
            default:
                tabindex = -1;
                OnClickTab1();
                break;
        }
    }

    public void OnClickTab1()
    {
        if (tabindex == 0)
        {
            return;
        }
        // Writing the type back into the context lets the panel reopen on the same tab when that
        // context is used again.
        type = wcontext.type = 1;
        tabindex = 0;
        SetContents(tabindex);
    }
    public void OnClickTab2()
    {
        if (tabindex == 1)
        {
            return;
        }
        type = wcontext.type = 2;
        tabindex = 1;
        SetContents(tabindex);
    }

    private void SetContents(int index)
    {
        // Only the check mark whose index equals the selected tab is switched on. With two tabs
        // and index 1, tabs[0] is off and tabs[1] is on.
        for (int i = 0; i < tabs.Length; i++)
        {
            bool b = index == i ? true : false;
            tabs[i].CheckMark.SetActive(b);
        }
        ShowData();
    }

    private void ShowData()
    {
        switch (tabindex)
        {
            case 0:
                ShowPlayerFragShop();
                break;
            case 1:
                ShowSkinFragShop();
                break;
        }
    }


    //玩家碎片兑换
    private void ShowPlayerFragShop()
    {
        fragName.text = "QY";
        // The displayed count is read from the cached user data at render time. A purchase
        // callback must update that value before calling this method, or the old number stays on
        // screen.
        fragNum.text = UsersDataManager.instance.playUserData.playerFrag.ToString();
        scrollableAreaController.InitializeWithData(GameShopTool.playerFragShopList, null, null, null);
    }

    //皮肤碎片兑换
    private void ShowSkinFragShop()
    {
        fragName.text = "PF";
        fragNum.text = UsersDataManager.instance.playUserData.skinFrag.ToString();
        scrollableAreaController.InitializeWithData(GameShopTool.skinFragShopList, null, null, null);
    }

    //玩家碎片兑换玩家
    public void BuyPlayer(int playerID)
    {
        HttpModule.instance.BuyPlayerUseFrag(playerID, null, OnSuccessBuyPlayerUseFrag);
    }
    /// <summary>
    /// The response is read as an array whose first element holds "detail". Any exception while
    /// parsing or granting is logged and swallowed. The list is redrawn afterwards in every case,
    /// so the cells pick up the new fragment count.
    /// </summary>
    public void OnSuccessBuyPlayerUseFrag(string text)
    {
        Debug.Log("########## OnSuccessBuyPlayerUseFrag: " + text);
        try
        {
            JsonData jsondata = JsonMapper.ToObject(text);
            JsonData data = jsondata[0]["detail"];
            if (CommonFunc.CheckJsonDataHasKey(data, "player_frag"))
            {
                UsersDataManager.instance.playUserData.playerFrag = CommonFunc.ParseIntFromString(data, "player_frag");
            }
            int playerID = -1;
            if (CommonFunc.CheckJsonDataHasKey(data, "playerid"))
            {
                playerID = CommonFunc.ParseIntFromString(data, "playerid");
            }
            // The reward and popup only happen when "playerid" is present and not negative.
            // Without it playerID stays -1 and only the fragment count changes.
            if(playerID >= 0)
            {
                RewardData rewardData = new RewardData(REWARDTYPE.CHARACTER, playerID, 0, 1);
                RewardData.GetRewardData(rewardData);
                // The popup is given the id of the player's skin with skinIndex 1, not the player
                // id itself.
                SkinData skinData = CharacterDataManager.skinList.Find(x => x.skinIndex == 1 && x.playerID == playerID);
                FEPOPWINMgr.ShowPOPWin(new MyPlayerNewAddedPanelContext(skinData.id));
            }
        }
        catch (Exception e)
        {
            Debug.Log("Exception: " + e.Message);
        }
        ShowPlayerFragShop();
    }

    //碎片兑换皮肤
    public void BuySkin(int skinID)
    {
        HttpModule.instance.BuySkinUseFrag(skinID, null, OnSuccessBuySkinUseFrag);
    }
    public void OnSuccessBuySkinUseFrag(string text)
    {
        Debug.Log("############# OnSuccessBuySkinUseFrag: " + text);
        try
        {
            JsonData jsondata = JsonMapper.ToObject(text);
            JsonData data = jsondata[0]["detail"];
            if (CommonFunc.CheckJsonDataHasKey(data, "skin_frag"))
            {
                UsersDataManager.instance.playUserData.skinFrag = CommonFunc.ParseIntFromString(data, "skin_frag");
                // The backpack entry with id 550 gets the same skin fragment value, so the
                // backpack shows the new count without reloading.
                BackPackData backpackData = UsersDataManager.instance.backpackList.Find(x => x.id == 550);
                if(backpackData != null)
                {
                    backpackData.RewardValue = UsersDataManager.instance.playUserData.skinFrag;
                }
            }
            int skinID = -1;
            if (CommonFunc.CheckJsonDataHasKey(data, "skinid"))
            {
                skinID = CommonFunc.ParseIntFromString(data, "skinid");
            }
            // Unlike the player path, the popup here takes the skin id directly from the response.
            if(skinID >= 0)
            {
                RewardData rewardData = new RewardData(REWARDTYPE.SKIN, skinID, 0, 1);
                RewardData.GetRewardData(rewardData);
                FEPOPWINMgr.ShowPOPWin(new MyPlayerNewAddedPanelContext(skinID));
            }
        }
        catch (Exception e)
        {
            Debug.Log("Exception: " + e.Message);
        }
        ShowSkinFragShop();
    }

    /// <summary>
    /// Closes the popup through the manager, passing the context it was opened with.
    /// </summary>
    public void OnClose()
    {
        FEPOPWINMgr.ClosePOPWIN(context);
    }
}
