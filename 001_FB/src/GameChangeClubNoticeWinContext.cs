/*
 * Carries the text and callbacks for the club notice popup. Every constructor mounts the same
 * prefab under FBGame_Main/POP. The full form stores the notice, an optional cancel Action and an
 * optional OK callback; the shorter form stores the notice and OK with no cancel; the
 * parameterless form leaves all three null.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameChangeClubNoticeWinContext : WUIContext
{
    public GameChangeClubNoticeWinContext()
        : base("assets/fblobby/res/prefab/popwin/popwini/ChangeClubNoticeWin.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
    public GameChangeClubNoticeWinContext(string notice, System.Action _cancel = null, CHSocket.CallBackData _ok = null)
        : base("assets/fblobby/res/prefab/popwin/popwini/ChangeClubNoticeWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        Notice = notice;
        Cancel = _cancel;
        OK = _ok;
    }

    public GameChangeClubNoticeWinContext(string notice, CHSocket.CallBackData _ok = null)
        : base("assets/fblobby/res/prefab/popwin/popwini/ChangeClubNoticeWin.prefab", new string[] { "FBGame_Main/POP" })
    {
        Notice = notice;
        Cancel = null;
        OK = _ok;
    }

    public string Notice;
    public System.Action Cancel;
    public CHSocket.CallBackData OK;
}
