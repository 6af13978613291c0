/*
 * Rank popup whose content is drawn by Lua: Open passes the message, title and stage to the Lua
 * "Open" method through luatarget, and both buttons only close it through FEPOPWINMgr.
 */
using UnityEngine;
using UnityEngine.UI;


class PopRankWinWContext : WUIContext
{
    public string msg;
    public string title;
	public int stage;

    public PopRankWinWContext(string _msg, string _title,int _stage) :
    base("assets/fblobby/res/prefab/popwin/popwini/RankPopWin.prefab",new string[]{"FBGame_Main/POP"})
    {
        msg = _msg;
		// A null title becomes an empty string, so Lua always gets a string.
		title = _title == null ? string.Empty : _title;
		stage = _stage;
    }

    public PopRankWinWContext() :
    base("assets/fblobby/res/prefab/popwin/popwini/RankPopWin.prefab",new string[]{"FBGame_Main/POP"})
    {
    }

}


public class PopRankWin : FEWINUIBehaviour
{
    public Text txt_Message;
	
	public Text txt_title;

    public Image promotion_icon;
	public Image promotionNum_icon;
    

    PopRankWinWContext wcontext;
	
	public LuaTarget luatarget;
	

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void Open()
    {
        base.Open();



        wcontext = (PopRankWinWContext)context;

		luatarget.InvokeLuaMethod("Open",wcontext.msg,wcontext.title,wcontext.stage);
        
    }
	
	public void OnclickClose()
    {
        FEPOPWINMgr.ClosePOPWIN(wcontext, null);
    }
	
	public void OnClickOK()
	{
		FEPOPWINMgr.ClosePOPWIN(wcontext, null);
	}


}
