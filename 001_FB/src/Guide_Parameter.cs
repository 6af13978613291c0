/// <summary>
/// 好友界面的操作记录编码（与 LastOperationType 同一编码体系）
/// </summary>
public enum Guide_Parameter
{
    OpenFunDefault = 2012001,
    FriendGameFriend = 2012002,
    FriendApply = 2012003,
}
