/// <summary>
/// Opens the SetUserName popup prefab under "Client/WIN" rather than an FBGame_Main path.
/// </summary>
public class SetUserNameContext : WUIContext
{
    public SetUserNameContext() : base("assets/fblobby/res/prefab/popwin/popwini/SetUserName.prefab", new string[] { "Client/WIN" })
    {
    }
}
