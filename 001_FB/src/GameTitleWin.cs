/// <summary>
/// Gives the game title popup its prefab and POP parent; its behaviour adds nothing.
/// </summary>
public class GameTitleWinContext :WUIContext
{
    public GameTitleWinContext() : base("assets/fblobby/res/prefab/popwin/popwiniii/GameTitleWin.prefab", new string[] { "FBGame_Main/POP" }) { }

}

public class GameTitleWin :FEWINUIBehaviour
{
}
