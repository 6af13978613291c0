/*
 * Second part of FBGameFriend: refreshes the friend list view from a data list by sorting it,
 * updating the online count and empty marker, then reloading the scroll controller.
 */
using System.Collections.Generic;

/// <summary>
/// 好友界面的列表刷新（FBGameFriend 的另一半）
/// </summary>
public partial class FBGameFriend
{
    /// <summary>
    /// 排序后显示 list，更新在线人数/空列表提示；keepPosition 为 true 时不回到列表顶部
    /// </summary>
    public void UpdateFriendList(List<FriendData> list, bool keepPosition = false)
    {
        // A null list is treated as empty, which shows the empty marker.
        typeList = list ?? new List<FriendData>();
        int max = typeList.Count;
        // SortFriend reports the online count through this callback, which pairs it with the
        // total.
        List<FriendData> sorted = SortFriend(typeList, (online) => UpdateFriendLength(online, max));
        if (emptyObj != null)
        {
            emptyObj.SetActive(max <= 0);
        }
        if (dataController != null && dataController.gameObject.activeSelf)
        {
            dataController.InitializeWithData(sorted, delegate ()
            {
                if (!keepPosition)
                {
                    // Scrolling to normalized 1 puts the list back at its top once the data is in
                    // place.
                    dataController.ScrollRect.verticalNormalizedPosition = 1;
                }
            }, null, null, new object[0]);
        }
    }
}
