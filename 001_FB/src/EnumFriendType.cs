using UnityEngine;

/// <summary>
/// Implicit 0 to 2; GameFriend is what an unset field holds.
/// </summary>
public enum EnumFriendType
{
    /// <summary>
    /// 好友
    /// </summary>
    GameFriend,
    /// <summary>
    /// 申请好友
    /// </summary>
    ApplyFriend,
    /// <summary>
    /// 好友推荐
    /// </summary>
    PushFriend
}
