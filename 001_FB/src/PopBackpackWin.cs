/*
 * Generic popup whose layout is picked by a type. The context constructors fill the message, title
 * and callbacks; the Lua form also takes an int type, an OK label, a price and a Lua function.
 * Open copies the callbacks, sets the texts, then switches on the type to a Show method that turns
 * buttons, the promotion icon and the crest panel on or off. A non-empty ok_string finally
 * replaces whatever OK label was chosen. Each click closes the popup through FEPOPWINMgr, runs its
 * stored callback, and starts the out tweens.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using I2.Loc;

class PopBackpackWinWContext : WUIContext
{
    public string msg;
    public string title;

    public Action OK;
    public Action Cancel;
    public Action Close;
    public string spriteName;
    public PopBackpackWin.PopBackpackWinType type;
    public string ok_string;
    public int price;


    public LuaInterface.LuaTable luaTable;
    public LuaInterface.LuaFunction lua_Ok;


    public PopBackpackWinWContext(PopBackpackWin.PopBackpackWinType _type,string _msg,string _title,Action _OK,Action _Cancel):
    base("assets/fblobby/res/prefab/popwin/popwini/BackPopWin.prefab",new string[]{"FBGame_Main/POP"})
    {
        type = _type;
        msg = _msg;
        title = _title;
        OK = _OK;
        Cancel = _Cancel;
    }

    /// <summary>
    /// Stores only the Close callback; OK and Cancel stay null, so those buttons do nothing beyond
    /// closing.
    /// </summary>
    public PopBackpackWinWContext(PopBackpackWin.PopBackpackWinType _type, string _msg, string _title,Action _Close = null) :
        base("assets/fblobby/res/prefab/popwin/popwini/BackPopWin.prefab",new string[]{"FBGame_Main/POP"})
    {
        type = _type;
        msg = _msg;
        title = _title;
        Close = _Close;
    }

    public PopBackpackWinWContext(PopBackpackWin.PopBackpackWinType _type, string _msg, string _title,string _spriteName, Action _Close) :
        base("assets/fblobby/res/prefab/popwin/popwini/BackPopWin.prefab",new string[]{"FBGame_Main/POP"})
    {
        type = _type;
        msg = _msg;
        title = _title;
        Close = _Close;
        spriteName = _spriteName;
    }

	/// <summary>
	/// The int is cast straight to PopBackpackWinType in declaration order: 0 is win and 4 is
	/// crest. A value outside the enum matches no case in Open, so no layout method runs.
	/// </summary>
	public PopBackpackWinWContext(int _type, string _msg, string _title,string _ok_string, int price,LuaInterface.LuaFunction _lua_ok) :
        base("assets/fblobby/res/prefab/popwin/popwini/BackPopWin.prefab",new string[]{"FBGame_Main/POP"})
    {
		type = (PopBackpackWin.PopBackpackWinType)_type;
	    msg = _msg;
	    title = _title;
		this.ok_string = _ok_string;
		this.price = price;
		
        lua_Ok = _lua_ok;
	}
	public PopBackpackWinWContext() :
        base("assets/fblobby/res/prefab/popwin/popwini/BackPopWin.prefab",new string[]{"FBGame_Main/POP"})
    {
		
	}
	
}


public class PopBackpackWin : FEWINUIBehaviour
{
    /// <summary>
    /// Each value selects one Show method in Open; the order matters because the Lua constructor
    /// casts an int.
    /// </summary>
    public enum PopBackpackWinType
    {
        win,
        anounce,
        promotion,
        hint,
		crest
    }

    public Text txt_Message;

    public Text txt_title;

    public Text txt_Ok;

    public GameObject btn_centerOK;

    public GameObject btn_OK;

    public GameObject btn_Cancel;
    public GameObject btn_Close;

    public Image promotion_icon;
	
	public GameObject obj_Crest;
	public Text txt_crest_price;
	public Text txt_crest_des1;
	public Text txt_crest_des2;
	public GameObject obj_crest_price;

    PopBackpackWinWContext wcontext;

    Action OK;
    Action Cancel;
    Action ClickClose;

    LuaInterface.LuaFunction lua_Ok;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void Open()
    {
        base.Open();
		CommonFunc.HOTweenRestartById("BackPopWinIn",null);
		CommonFunc.HOTweenRestartById("BackPopWinColIn",null);
        wcontext = (PopBackpackWinWContext)context;


        OK = wcontext.OK;
        lua_Ok = wcontext.lua_Ok;
        Cancel = wcontext.Cancel;
        ClickClose = wcontext.Close;


        txt_Message.text = wcontext.msg;
        txt_Message.gameObject.SetActive(true);
        // An empty title leaves whatever title text is already on the label.
        if (!string.IsNullOrEmpty(wcontext.title))
        {
            txt_title.text = wcontext.title;
        }
        // Default OK label; ShowHint and ShowCrest overwrite it, and ok_string overrides both.
        txt_Ok.text = I2.Loc.LocalizationManager.GetTranslation("fe_popWindow_OKBtn",true,0,true,false,null,null);

        switch (wcontext.type)
        {
            case PopBackpackWinType.anounce:
                {
                    ShowAnounce();
                    break;
                }
            case PopBackpackWinType.win:
                {
                    ShowWin();
                    break;
                }
            case PopBackpackWinType.promotion:
                {
                    ShowPromotion();
                    break;
                }
            case PopBackpackWinType.hint:
                {
                    ShowHint();
                    break;
                }
            case PopBackpackWinType.crest:
                {
                    ShowCrest();
                    break;
                }
        }
        Debug.Log(wcontext.ok_string);
        // Runs after the switch, so a caller-supplied label wins over the one the layout set.
        if (wcontext.ok_string != null && wcontext.ok_string != string.Empty)
            txt_Ok.text = wcontext.ok_string;
    }

    /// <summary>
    /// Side-by-side OK and Cancel; the centre OK and Close are hidden.
    /// </summary>
    public void ShowWin()
    {
		obj_Crest.SetActive(false);
        btn_Cancel.SetActive(true);
        btn_OK.SetActive(true);
        btn_centerOK.SetActive(false);
        btn_Close.SetActive(false);
        promotion_icon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the Close button is shown, which triggers the Close callback.
    /// </summary>
    public void ShowAnounce()
    {
		obj_Crest.SetActive(false);
        btn_Cancel.SetActive(false);
        btn_OK.SetActive(false);
        btn_centerOK.SetActive(false);
        btn_Close.SetActive(true);
        promotion_icon.gameObject.SetActive(false);
    }

    public void ShowPromotion()
    {
		obj_Crest.SetActive(false);
        btn_centerOK.SetActive(true);
        btn_Cancel.SetActive(false);
        btn_OK.SetActive(false);
        btn_Close.SetActive(false);
        promotion_icon.gameObject.SetActive(true);
        promotion_icon.gameObject.SetActive(false);
    }

    /// <summary>
    /// OK and Cancel, with OK relabelled from the GoToRecharge key.
    /// </summary>
    public void ShowHint()
    {
		obj_Crest.SetActive(false);
        txt_Ok.text = I2.Loc.LocalizationManager.GetTranslation("GoToRecharge",true,0,true,false,null,null);
        btn_centerOK.SetActive(false);
        btn_Cancel.SetActive(true);
        btn_OK.SetActive(true);
        btn_Close.SetActive(false);
        promotion_icon.gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Price 0 shows the second description and hides the price. Any other price shows the first
	/// description with the price. Both descriptions get the same message, and the plain message
	/// text is hidden.
	/// </summary>
	public void ShowCrest()
	{
		
		obj_Crest.SetActive(true);
		if(wcontext.price==0)
		{
			txt_crest_des1.gameObject.SetActive(false);
			txt_crest_des2.gameObject.SetActive(true);
			obj_crest_price.SetActive(false);
		}
		else
		{
			txt_crest_des1.gameObject.SetActive(true);
			txt_crest_des2.gameObject.SetActive(false);
			obj_crest_price.SetActive(true);
		}
		
		txt_crest_des1.text = wcontext.msg;
		txt_crest_des2.text = wcontext.msg;
		txt_crest_price.text = wcontext.price.ToString();
		txt_Message.gameObject.SetActive(false);
		txt_Ok.text = I2.Loc.LocalizationManager.GetTranslation("GoToRecharge",true,0,true,false,null,null);
        btn_centerOK.SetActive(false);
        btn_Cancel.SetActive(true);
        btn_OK.SetActive(true);
        btn_Close.SetActive(false);
        promotion_icon.gameObject.SetActive(false);
	}

    void ShowOKCancel()
    {


    }



    /// <summary>
    /// The popup is closed before the callbacks run; the Lua function is disposed after its single
    /// call.
    /// </summary>
    public void OnClickOK()
    {
        FEPOPWINMgr.ClosePOPWIN(wcontext, null);
        if (OK != null)
        {
            OK();
        }
        if (lua_Ok != null)
        {
            lua_Ok.Call();
            lua_Ok.Dispose();
            lua_Ok = null;
        }

        PlayTween();
    }


    public void OnClickCancel()
    {
        FEPOPWINMgr.ClosePOPWIN(wcontext, null);
        if (Cancel != null)
        {
            Cancel();
        }
        PlayTween();
    }

    public void OnclickClose()
    {
        FEPOPWINMgr.ClosePOPWIN(wcontext, null);
        if (ClickClose != null)
        {
            ClickClose();
        }

        PlayTween();
    }

    void PlayTween()
    {
		CommonFunc.HOTweenRestartById("BackPopWinOut",null);
		CommonFunc.HOTweenRestartById("BackPopWinColOut",null);
    }

}
