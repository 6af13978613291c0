/// <summary>
/// Declares the game announcement popup context with its prefab and layer path.
/// </summary>
public class FE_GameAnnounceContext : WUIContext
{
    public FE_GameAnnounceContext() : base("assets/fblobby/res/prefab/popwin/popwini/GameAnnounce.prefab", new string[] { "Client/WIN" })
    {
    }
}
