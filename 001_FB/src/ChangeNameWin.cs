/*
 * Popup that asks for a new name and sends it either as a page rename or as a user-name change,
 * depending on the context's type. Open picks the title and the localization keys for the error
 * tips by whether the context has a title. OnCheckNameInput keeps the field within a length limit
 * while the user types. OnClickOK rejects an unchanged or empty name with a floating tip,
 * otherwise sends the request and closes. ChangeNameAfter, passed as the after-callback of a user
 * rename, refreshes the top bar and the current UI and lowers the local count of backpack item 2
 * by one.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using I2.Loc;

public class ChangeNameContext : WUIContext
{
    public string title;
    public int type;
    public Action Cancel;
    public Action OK;
    public int page;

    /// <summary>
    /// Short form leaves title empty, so Open uses the default title; type stays 0, so OK takes the
    /// user-name path.
    /// </summary>
    public ChangeNameContext(Action _cancel = null, Action _ok = null)
        : base("assets/fblobby/res/prefab/popwin/popwini/ChangeNameWin.prefab",new string[]{"FBGame_Main/POP"})
    {
        this.Cancel = _cancel;
        this.OK = _ok;
    }

    public ChangeNameContext(string _title,int _type,int _page, Action _cancel = null, Action _ok = null)
        : base("assets/fblobby/res/prefab/popwin/popwini/ChangeNameWin.prefab",new string[]{"FBGame_Main/POP"})
    {
        this.title = _title;
        this.type = _type;
        this.page = _page;
        this.Cancel = _cancel;
        this.OK = _ok;
    }
}
public class ChangeNameWin : FEWINUIBehaviour
{
    ChangeNameContext ccontext;

    public InputField inputField;
    public Text txt_title;
    public Text txt_tip_lable;

    /// <summary>
    /// Keys given to the localization lookup for floating tips; Open overwrites some of them on
    /// each open.
    /// </summary>
    string Str_Name_Same = "BackpackTip1";
    string Str_Name_Error = "InputError4";
    string Str_Name_Check = "checkillChar";
    string Str_Crest_Error = "请输入徽章名字";
    string Str_Crest_Check = "请输入正确的徽章名字";

    string Str_Tip_Name_Lable = "请输入名字";
    string Str_Tip_Achiev_Lable = "请输入徽章名称";

    /// <summary>
    /// Last text accepted by OnCheckNameInput; put back into the field when an edit makes it too
    /// long.
    /// </summary>
    string inputValue = string.Empty; //输入框原来的值

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void Open()
    {
        base.Open();
		CommonFunc.HOTweenRestartById("ChangeNameWinIn",null,()=>{
			CommonFunc.HOTweenRestartById("ChangeNameWinColIn",null);
		});
        ccontext = (ChangeNameContext)context;

        // An empty title selects the default title text; any other title is shown as given and
        // switches the empty-name tip key.
        if (string.IsNullOrEmpty(ccontext.title))
        {
            this.txt_title.text = "修改名字";
            Str_Name_Same = "BackpackTip1";
            Str_Name_Error = "InputError4";
            Str_Name_Check = "checkillChar";
            Str_Tip_Name_Lable = "请输入名字";
        }
        else
        {
            this.txt_title.text = ccontext.title;
            Str_Name_Same = "BackpackTip1";
            Str_Name_Error = "请输入徽章页名字";
            Str_Name_Check = "请输入正确的徽章页名字";
            Str_Tip_Name_Lable = "请输入名字";
        }
        this.inputField.text = string.Empty;
        this.txt_tip_lable.text = Str_Tip_Name_Lable;
    }

    //点击OK按钮
    public void OnClickOK()
    {
        // Checked before the empty check: entering the current user name only shows the "same
        // name" tip and sends nothing.
        if (inputField.text == UsersDataManager.instance.playUserData.userName)
        {
            if (FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation(Str_Name_Same, true, 0, true, false, null, null), 0.5f, 1, false);
            }
            return;
        }

        if (string.IsNullOrEmpty(inputField.text))
        {
            if (FEGameMainUIStart.Instance != null)
            {
                FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation(Str_Name_Error, true, 0, true, false, null, null), 0.5f, 1, false);
            }
            return;
        }
        
        string name = inputField.text;
        // Type 2 renames the page given by ccontext.page; any other type changes the user's name.
        if (ccontext.type == 2)
        {
            HttpModule.instance.ModifyRunePageName(name, ccontext.page,null,null,null,null);
        }
        else
        {
            HttpModule.instance.ChangeUserName(UsersDataManager.instance.playUserData.sid, name, null, UsersDataManager.OnSuccessChangeUserName, ChangeNameAfter);
        }
        // The window closes right after the request is sent, without waiting for the reply; the
        // context's OK runs from the close callback.
        FEPOPWINMgr.ClosePOPWIN(ccontext, () =>
            {
                if (ccontext != null && ccontext.OK != null)
                {
                    ccontext.OK();
                }
            });
        
    }
    //点击cancel按钮
    public void OnClickCancel()
    {
        CommonFunc.HOTweenRestartById("ChangeNameWinOut", null, () =>
        {
            FEPOPWINMgr.ClosePOPWIN(ccontext, () =>
            {
                if (ccontext != null && ccontext.Cancel != null)
                {
                    ccontext.Cancel();
                }
            });
        });
        FEPOPWINMgr.ClosePOPWIN(ccontext, () =>
         {
             if (ccontext != null && ccontext.Cancel != null)
             {
                 ccontext.Cancel();
             }
         });
    }

    void ChangeNameAfter()
    {
        TopMain.NotifyTopMainUpdate();
		// Item id 2 is decremented locally by one; if it is not in the list, nothing changes.
		BackPackData fdata = UsersDataManager.instance.backpackList.Find(x => x.id == 2);
		if (fdata != null) {
			fdata.RewardValue--;
		}
        UIContextMgr.NotifyCurrentUIUpdate();
        if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
        {
            FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("BackpackTip2", true, 0, true, false, null, null), 0.5f, 1, false);
        }
        inputField.text = string.Empty;
    }

    /// <summary>
    /// Length is measured with CommonFunc.CheckStringLength. Input of up to 12 is kept; longer
    /// input is replaced by the last accepted value, so typing a 13th unit puts back the 12-unit
    /// text.
    /// </summary>
    public void OnCheckNameInput()
    {
        if (CommonFunc.CheckStringLength(inputField.text) <= 12)
        {
            inputValue = inputField.text;
        }
        inputField.text = inputValue;
    }
}
