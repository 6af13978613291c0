/*
 * Behaviour for the in-game chat popup window. Open casts the shared context to
 * FBGameChatWindowContext and calls the bound Lua script's Open method. The open and close
 * animations each replay two named tweens after the base behaviour runs.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class FBGameChatWindow : FEWINUIBehaviour
{
    FBGameChatWindowContext wcontext;
    //input
    public InputField chatInput;
    public GameObject obj_world;
    //lefttime
    public Text txt_chat_lefttime;
    public Image img_chat_leftIcon;
    public Image img_chat_inputBG;

    /// <summary>
    /// 等待下一条的时间限制
    /// </summary>
    public const long int_wait_chatTime = 5;
    //正在等待下条消息
    public bool isWaitChat = false;

    //绑定的lua脚本
    public LuaTarget target;

    private void OnEnable()
    {

    }

    public override void Open()
    {
        base.Open();
        // The as cast yields null if the context is of another type, so wcontext can be null.
        wcontext = context as FBGameChatWindowContext;
        target.InvokeLuaMethod("Open", new object[0]);
    }

    public override void Close()
    {
        base.Close();
    }

    public override void PlayOpenAni()
    {
        base.PlayOpenAni();
        // Tweens are looked up by these string ids, so each id must match one configured on a
        // tween.
        CommonFunc.HOTweenRestartById("chatwindowin", null, null, null, null);
        CommonFunc.HOTweenRestartById("chatwindowcolin", null, null, null, null);
    }

    public override void PlayCloseAni()
    {
        base.PlayCloseAni();
        CommonFunc.HOTweenRestartById("chatwindowout", null, null, null, null);
        CommonFunc.HOTweenRestartById("chatwindowcolout", null, null, null, null);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }


}
