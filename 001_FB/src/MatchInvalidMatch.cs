/*
 * A popup that shows a text message for an invalid match. Open takes the text from its
 * MatchInvalidMatchContext. While the popup is open, a Match_invalid_content message replaces that
 * text. The close button asks FEPOPWINMgr to close this popup's context.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MatchInvalidMatch : FEWINUIBehaviour
{
    #region 属性

    public static MatchInvalidMatch instance;

    /// <summary>
    /// 不足时提示内容
    /// </summary>
    public Text txt_content;

    private MatchInvalidMatchContext wcontext;

    #endregion

    #region mono系统函数

    private List<string> MessageList
    {
        get
        {
            return new List<string>
                {
                    Messenger.Match_invalid_content,
                };
        }
    }

    private void Awake()
    {
        // Static reference to the most recently awakened popup; OnDestroy clears it.
        instance = this;

        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
        RemoveMessage(this, MessageList);
    }
    #endregion

    #region 消息处理
    public override void OnMessage(IMessage message)
    {
        var name = message.Name;
        var body = message.Body;

        switch (name)
        {
            case Messenger.Match_invalid_content:
                // Any body is turned into text with ToString; a null body would throw
                // NullReferenceException.
                SetInvalidContent(body.ToString());
                break;
            default:
                break;
        }
    }
    #endregion

    #region 外部接口

    public override void Open()
    {
        base.Open();

        // The as cast yields null for any other context type, and the next line then throws
        // NullReferenceException.
        wcontext = context as MatchInvalidMatchContext;
        SetInvalidContent(wcontext.content);
    }

    public override void Close()
    {
        base.Close();
    }

    #endregion

    #region 自定义函数
    /// <summary>
    /// 设置提示内容
    /// </summary>
    /// <param name="content"></param>
    private void SetInvalidContent(string content)
    {
        txt_content.text = content;
    }

    #endregion

    #region button事件
    public void OnClickClosePanel()
    {
        // Passes its own context so the manager closes this popup.
        FEPOPWINMgr.ClosePOPWIN(context, null);
    }
    #endregion
}
