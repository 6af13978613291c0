/*
 * Shows one member slot in a team. SetData stores the friend and, for a positive uid, starts an
 * asynchronous detail lookup. That lookup's callback hides EmptyObj, shows InfoObj and passes the
 * loaded TeamUserData on. The kick button appears only for non-master members, and clicks on the
 * local player's own slot return early.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TeamMatchSlot : MonoBehaviour , IPointerClickHandler
{
    public GameObject EmptyObj;
    public GameObject InfoObj;

    private FriendData friendData;
    private TeamUserData userData;

    public GameObject pullBtnObj;

    /// <summary>
    /// A null friend or a uid of 0 or less stores the data but starts no lookup, and the visible
    /// objects and the earlier userData are left as they were.
    /// </summary>
    public void SetData(FriendData heroData_)
    {
        friendData = heroData_;
        if (friendData != null && friendData.uid > 0)
        {
            GetUserInfo();
        }
    }

    private void GetUserInfo()
    {
        GameUserInfoTool.Instance.GetUserDetailInfo(friendData.uid, UserDataGetFinished);
    }

    /// <summary>
    /// A null result still replaces the stored userData but leaves the empty and info objects
    /// unchanged.
    /// </summary>
    private void UserDataGetFinished(TeamUserData userData)
    {
        this.userData = userData;
        if (userData != null)
        {
            EmptyObj.SetActive(false);
            InfoObj.SetActive(true);
            UpdateUI(userData);
        }
    }

    private void UpdateUI(TeamUserData userData)
    {

    }

    /// <summary>
    /// 展示踢人的按钮
    /// </summary>
    /// <param name="flag"></param>
    public void ShowPullBtn(bool flag)
    {
        // With no friend data, the button keeps whatever state it had; otherwise it shows only
        // when flag is true and master is 0.
        if (friendData != null)
        {
            pullBtnObj.SetActive(flag && friendData.master == 0);
        }
    }

    public FriendData GetData()
    {
        return friendData;
    }

    /// <summary>
    /// True for any assigned friend, including one whose uid is 0 or less.
    /// </summary>
    public bool IfHasData()
    {
        if (friendData != null)
        {
            return true;
        }
        return false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (friendData != null && friendData.uid == UsersDataManager.instance.playUserData.uid)
        {
            return;
        }
    }

    public void OnClickAddFriend()
    {
    }

    public void OnClickCheckInfo()
    {
    }

    public void OnClickSetMaster()
    {
    }

    public void OnClickPullPlayer()
    {
    }
}
