/*
 * Holds one pending confirmation at a time. ShowOk stores the receiver, method name and optional
 * callback and shows the panel. OnClickOk hides the panel and then fires both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 标题界面（Lua与大厅管理器加载之前）使用的确认弹窗：点击确定后向 eventReceiver 发送 okMethodName
/// </summary>
public class GameTitlePopWin : MonoBehaviour
{
    public Text msgLabel;
    GameObject eventReceiver_;
    string okMethodName_;
    Action okCallBack;

    public void ShowOk(string msg, GameObject eventReceiver, string okMethodName, Action _okCall = null)
    {
        msgLabel.text = msg;
        eventReceiver_ = eventReceiver;
        okMethodName_ = okMethodName;
        // A later ShowOk replaces the earlier receiver, method name and callback, so only the
        // latest pair fires.
        okCallBack = _okCall;
        gameObject.SetActive(true);
    }

    public void OnClickOk()
    {
        // Hiding first lets a handler that calls ShowOk again leave the panel visible.
        OnClose();
        if (eventReceiver_ != null && !string.IsNullOrEmpty(okMethodName_))
        {
            // DontRequireReceiver raises no error when the receiver lacks the method.
            eventReceiver_.SendMessage(okMethodName_, SendMessageOptions.DontRequireReceiver);
        }
        if (okCallBack != null)
        {
            okCallBack();
        }
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
