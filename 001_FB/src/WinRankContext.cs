/// <summary>
/// A pop-up context that loads the WinRank prefab under FBGame_Main/POP.
/// </summary>
public class WinRankContext : WUIContext
{
    public WinRankContext() : base("assets/fblobby/res/prefab/popwin/popwinii/WinRank.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
}
