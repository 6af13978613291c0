/// <summary>
/// Names the GameProfitLogin popup prefab and the FBGame_Main/POP path for WUIContext.
/// </summary>
public class GameProfitLoginContext : WUIContext
{
    public GameProfitLoginContext() : base("assets/fblobby/res/prefab/popwin/popwiniii/GameProfitLogin.prefab", new string[] { "FBGame_Main/POP" })
    {
    }
}
