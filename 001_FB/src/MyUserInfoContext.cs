/// <summary>
/// Context for the MyUserInfoPanel prefab under FBGame_Main/POP; each constructor loads the same
/// prefab and stores no data, a TeamUserData or a Lua table, leaving the other field null.
/// </summary>
public class MyUserInfoContext:WUIContext {
    public TeamUserData teamUserData;
    public LuaInterface.LuaTable table;

    public MyUserInfoContext():base("assets/fblobby/res/prefab/popwin/popwiniii/MyUserInfoPanel.prefab",new string[]{"FBGame_Main/POP"}){}

    public MyUserInfoContext (TeamUserData _teamUserData):base("assets/fblobby/res/prefab/popwin/popwiniii/MyUserInfoPanel.prefab",new string[]{"FBGame_Main/POP"}) {
        teamUserData = _teamUserData;
    }

    public MyUserInfoContext(LuaInterface.LuaTable _table):base("assets/fblobby/res/prefab/popwin/popwiniii/MyUserInfoPanel.prefab",new string[]{"FBGame_Main/POP"}) {
        table = _table;
    }

}
