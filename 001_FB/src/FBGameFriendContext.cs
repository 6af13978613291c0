/// <summary>
/// Describes the friend panel to UIContext: the number 29, its prefab path and one path array.
/// </summary>
public class FBGameFriendContext : UIContext
{
    public FBGameFriendContext() :base(29,
        "assets/fblobby/res/prefab/functionpanel/gameloadpreui/GameFriend.prefab",
        new string[] { "FBGame_Main/BP" })
    {
    }
}
