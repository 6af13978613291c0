/*
 * Describes the invalid-match popup: its prefab path, the FBGame_Main/POP parent path, and the
 * message text to show.
 */
using UnityEngine;

public class MatchInvalidMatchContext : WUIContext
{
    private const string PopPath = "assets/fblobby/res/prefab/popwin/popwinii/InvalidMatch.prefab";

    public string content;

    public MatchInvalidMatchContext(string _content) : base(PopPath, new string[] { "FBGame_Main/POP" })
    {
        content = _content;
    }

    /// <summary>
    /// Leaves content null, and Open then shows that as the text.
    /// </summary>
    public MatchInvalidMatchContext()
        : base(PopPath, new string[] { "FBGame_Main/POP" })
    { }
}
