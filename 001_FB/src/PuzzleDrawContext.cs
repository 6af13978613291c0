/// <summary>
/// Opens the PuzzleDraw popup prefab under "FBGame_Main/POP", carrying no extra data.
/// </summary>
public class PuzzleDrawContext : WUIContext
{
    public PuzzleDrawContext() : base("assets/fblobby/res/prefab/popwin/popwiniii/PuzzleDraw.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
}
