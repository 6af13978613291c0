/*
 * Describes the club icon picker popup: a fixed prefab under FBGame_Main/POP, plus a selected icon
 * name and an optional OK callback read by the window. The parameterless constructor leaves both
 * null.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameChangeClubIconContext : WUIContext
{
    public GameChangeClubIconContext()
        : base("assets/fblobby/res/prefab/popwin/popwiniii/ChangeClubIconPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
    }

    public GameChangeClubIconContext(string selectName, CHSocket.CallBackData _okCall = null)
        : base("assets/fblobby/res/prefab/popwin/popwiniii/ChangeClubIconPanel.prefab", new string[] { "FBGame_Main/POP" })
    {
        SelectIconName = selectName;
        okCall = _okCall;
    }

    public string SelectIconName;
    public CHSocket.CallBackData okCall;
}
