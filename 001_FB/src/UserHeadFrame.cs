/*
 * Registers the head frame popup: the context ties a message id to its prefab and the
 * "FBGame_Main/BP" parent path, and UserHeadFrame's overrides only forward each lifecycle step to
 * FEUIBehaviour.
 */
using UnityEngine;
using UnityEngine.Events;

class UserHeadFrameContext: UIContext {
    public UserHeadFrameContext() : base((int)FEMessageIDDefine.FEMIDD_BTN_USERPROFILE_HEADFRAME, "assets/fblobby/res/prefab/popwin/popwini/UserHeadFrameWin.prefab", new string[1] { "FBGame_Main/BP" }, 0f, null)
    {

    }
}

public class UserHeadFrame : FEUIBehaviour
{
    public override void Open()
    {
        base.Open();
    }

    public override void Reopen()
    {
        base.Reopen();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void PlayStopAni()
    {
        base.PlayStopAni();
    }

    protected override void PlayOpenAni()
    {
        base.PlayOpenAni();
    }
}
