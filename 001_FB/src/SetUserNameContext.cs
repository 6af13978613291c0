public class SetUserNameContext : WUIContext
{
    public SetUserNameContext() : base("assets/fblobby/res/prefab/popwin/popwini/SetUserName.prefab", new string[] { "FBGame_Title/POP", "FBGame_Main/POP" })
    {
    }
}
