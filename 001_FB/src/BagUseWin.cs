/*
 * Shows a popup for using a chosen amount of one backpack item. Open copies the item and the two
 * server callbacks from the context and reads the owned amount from the user's backpack list. The
 * plus, minus and max buttons keep the chosen amount between 1 and that count, and OK sends it to
 * the server.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Carries the item and its callbacks into the window; Open reads these fields, so they must be set
/// before the popup opens.
/// </summary>
public class BagUseWinContext : WUIContext
{

    public BagUseWinContext()
        : base("assets/fblobby/res/prefab/popwin/popwinii/BagUseWin.prefab",new string[]{"FBGame_Main/POP"})
    {

    }
    public BackPackData data;
    public CHSocket.CallBackData action;
    public CHSocket.CallAfterFun actionAfter;
}
public class BagUseWin : FEWINUIBehaviour {

    BagUseWinContext bcontext; //上下文
    /// <summary>
    /// Owned amount read in Open; the upper limit for usenum.
    /// </summary>
    int count;
    public FEBackpackItem item;
    public Text txt_name;
    public Text txt_num;
    public Text txt_useNum;

    public  BackPackData data;
    public  CHSocket.CallBackData action;
    public CHSocket.CallAfterFun actionAfter;

    /// <summary>
    /// Amount to use; reset to 1 each time the object is enabled, so a reopened window starts from
    /// 1.
    /// </summary>
    private int usenum = 1;

    private void OnEnable()
    {
        usenum = 1;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void Open()
    {
        base.Open();
       CommonFunc.HOTweenRestartById("BagUseWinIn",null);
	   CommonFunc.HOTweenRestartById("BagUseWinColIn",null);
        bcontext = (BagUseWinContext)context;
        data = bcontext.data;
        action = bcontext.action;
        actionAfter = bcontext.actionAfter;
        // The owned amount comes from the live backpack list by id rather than from data, so the
        // label shows what is currently held.
        count = UsersDataManager.instance.backpackList.Find(x => x.id == data.id).RewardValue;
        UpdateUI();
    }
    void UpdateUI()
    {
        item.SetData(data);
        txt_name.text = data.name;
        txt_num.text = string.Format("拥有    {0}", count);
        // With five owned and one chosen, the label reads "1/5".
        SetSellNum(usenum, count);
    }
    void SetSellNum(int _init, int _count)
    {
        txt_useNum.text = string.Format("{0}/{1}", _init, _count);
    }
    
    //点击加按钮
    public void OnClickRightAdd()
    {
        if (usenum < count)
        {
            usenum ++;
            SetSellNum(usenum, count);
        }
    }
    //点击减按钮
    public void OnClickLeftMinus()
    {
        if (usenum > 1)
        {
            usenum --;
            SetSellNum(usenum, count);
        }
    }
    //最大数量
    public void OnClickMax()
    {
        // Jumps straight to the owned amount; with count 5 the label becomes "5/5".
        usenum = count;
        SetSellNum(usenum, count);
    }

    //确认
    public void OnClickOK()
    {
        // Sends the chosen amount; the reply is handled by the action and actionAfter taken from
        // the context.
        HttpModule.instance.UseBackpackReward(UsersDataManager.instance.playUserData.sid, data.id, usenum, null,action, actionAfter);
    }
    //取消
    public void OnClickCancel()
    {
		CommonFunc.HOTweenRestartById("BagUseWinOut",null);
		CommonFunc.HOTweenRestartById("BagUseWinColOut",null);
        FEPOPWINMgr.ClosePOPWIN(context, null);
    }

}
