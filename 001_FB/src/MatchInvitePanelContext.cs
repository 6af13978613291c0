/*
 * Describes the invite popup, with its text and the callbacks for the user's answer. The
 * four-argument constructor sets agree and refuse callbacks and lists two parent paths. The
 * three-argument constructor sets a single cancel callback and marks isCancel true.
 */
using System;
using UnityEngine;

public class MatchInvitePanelContext : WUIContext
{
    private const string PopPath = "assets/fblobby/res/prefab/popwin/popwinii/InvitePanel.prefab";

    public string content;
    public string title;
    public Action argeeCall;
    public Action refuseCall;

    public Action cancelCall;
    /// <summary>
    /// Tells which constructor built this object: true means only cancelCall is set, false means
    /// the agree and refuse callbacks are set.
    /// </summary>
    public bool isCancel;

    public MatchInvitePanelContext(string _content, string _title, Action _agreeCall, Action _refuseCall) : base(PopPath, new string[] { "FBGame_Main/POP2", "FE_GameResult/POP2" })
    {
        content = _content;
        argeeCall = _agreeCall;
        refuseCall = _refuseCall;
        title = _title;
        isCancel = false;
    }

    public MatchInvitePanelContext(string _content, string _title, Action _cancel) : base(PopPath, new string[] { "FBGame_Main/POP2" })
    {
        content = _content;
        cancelCall = _cancel;
        title = _title;
        isCancel = true;
    }

    /// <summary>
    /// Sets no text, title or callbacks.
    /// </summary>
    public MatchInvitePanelContext()
        : base(PopPath, new string[] { "FBGame_Main/POP2" })
    {
        isCancel = false;
    }
}
