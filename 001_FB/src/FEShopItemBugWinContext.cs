/*
 * Context for the shop item buy popup. Both constructors use the same ShopItemBuyWin prefab and
 * "FBGame_Main/POP" string array, and the full constructor also stores the item and its success
 * and after-success callbacks.
 */
using UnityEngine;
public class FEShopItemBugWinContext : WUIContext
{
    public CHSocket.CallBackData action;
    public CHSocket.CallAfterFun actionAfter;
    public ShopBaseInfo item;
    public FEShopItemBugWinContext(ShopBaseInfo _item, CHSocket.CallBackData _SellSuccess,CHSocket.CallAfterFun _SuccessAfter)
        : base("assets/fblobby/res/prefab/popwin/popwini/ShopItemBuyWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        this.item = _item;
        this.action = _SellSuccess;
        this.actionAfter = _SuccessAfter;
    }

    public FEShopItemBugWinContext()
        : base("assets/fblobby/res/prefab/popwin/popwini/ShopItemBuyWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        
    }
}
