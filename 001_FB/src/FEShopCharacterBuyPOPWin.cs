/*
 * Defines the context for the character purchase popup and the window that uses it. The context
 * holds a type plus one of several item sources (ShopBaseInfo, BackPackData or a LuaTable), and
 * can also hold success callbacks or a change-attr flag. Each constructor fills only its own
 * fields and leaves the rest at their defaults. Every constructor loads the same prefab under
 * FBGame_Main/POP. The window reads the context back and restarts the open or close tween by id.
 */
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.UI;
public class FEShopCharacterBuyPOPWinContext : WUIContext
{
    public CHSocket.CallBackData action;
    public CHSocket.CallAfterFun actionAfter;
    public int type;
    public ShopBaseInfo item;
    public BackPackData skin_backpack_item;
    public bool isChangeAttr;
    public LuaInterface.LuaTable luaTable;
    /// <summary>
    /// This is the only constructor that sets the callbacks; actionAfter is null unless given.
    /// </summary>
    public FEShopCharacterBuyPOPWinContext(int _type, ShopBaseInfo _item, CHSocket.CallBackData _SellSuccess, CHSocket.CallAfterFun _SuccessAfter = null) : base("assets/fblobby/res/prefab/popwin/popwini/ShopCharacterBuyWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        this.type = _type;
        this.item = _item;
        this.action = _SellSuccess;
        this.actionAfter = _SuccessAfter;
    }

    public FEShopCharacterBuyPOPWinContext(int _type, ShopBaseInfo _item) : base("assets/fblobby/res/prefab/popwin/popwini/ShopCharacterBuyWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        this.type = _type;
        this.item = _item;
    }

    /// <summary>
    /// isChangeAttr is set only by this overload and stays false for the others.
    /// </summary>
    public FEShopCharacterBuyPOPWinContext(int _type, ShopBaseInfo _item, bool _isChangeAttr) : base("assets/fblobby/res/prefab/popwin/popwini/ShopCharacterBuyWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        this.type = _type;
        this.item = _item;
        isChangeAttr = _isChangeAttr;
    }

    /// <summary>
    /// Sets skin_backpack_item in place of item, so item stays null with this overload.
    /// </summary>
    public FEShopCharacterBuyPOPWinContext(int _type, BackPackData _item) : base("assets/fblobby/res/prefab/popwin/popwini/ShopCharacterBuyWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        this.type = _type;
        this.skin_backpack_item = _item;
    }

    /// <summary>
    /// Sets luaTable only; both item and skin_backpack_item stay null.
    /// </summary>
    public FEShopCharacterBuyPOPWinContext(int _type, LuaInterface.LuaTable _item) : base("assets/fblobby/res/prefab/popwin/popwini/ShopCharacterBuyWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        this.type = _type;
        this.luaTable = _item;
    }

    public FEShopCharacterBuyPOPWinContext() : base("assets/fblobby/res/prefab/popwin/popwini/ShopCharacterBuyWin.prefab", new string[] { "FBGame_Main/POP" }) { } 
}

public class FEShopCharacterBuyPOPWin : FEWINUIBehaviour
{
    private FEShopCharacterBuyPOPWinContext wcontext;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void Open()
    {
        base.Open();
        // The context is read in both Open and OnEnable, so wcontext holds whatever context was
        // set when either one last ran.
        this.wcontext = this.context as FEShopCharacterBuyPOPWinContext;
    }
    public void OnEnable()
    {
        this.wcontext = this.context as FEShopCharacterBuyPOPWinContext;
    }
    public override void Close()
    {
        base.Close();
    }

    public override void PlayOpenAni()
    {
        base.PlayOpenAni();

        // Only the open tween plays here; the close tween is started by PlayCloseAni.
        CommonFunc.HOTweenRestartById("shopcharacterbuywin_in");
    }

    public override void PlayCloseAni()
    {
        base.PlayCloseAni();
        // Restarts the tween registered as "shopcharacterbuywin_out".
        CommonFunc.HOTweenRestartById("shopcharacterbuywin_out");
    }

}
