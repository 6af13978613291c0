/*
 * Helper components for the custom-mode room screen. CustomAddAIInfo lets the player pick a
 * position tab and fills the first empty slot of the chosen team in
 * FE_GameCustomMode.instance.matchSlots with an AI placeholder, recording it in userDataDictionary
 * and asking the room to recheck that team. CustomModeFriendSlot draws a friend row with online
 * state and an invite button that stays hidden for five seconds after a click. CustomModeMatchSlot
 * holds one slot's FriendData and forwards it to Lua. ChangePositionInfo only shows and hides its
 * own object.
 */
using UnityEngine;
using LuaInterface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Holoville.HOTween;
using I2.Loc;

/// <summary>
/// Popup whose accept and cancel handlers both just hide it.
/// </summary>
public class ChangePositionInfo : MonoBehaviour
{

    public Text tipLabel;
    public Text timeLabel;

    public void ShowChangeInfo(CustomModeMatchSlot slot)
    {
        gameObject.SetActive(true);
    }

    public void OnAccept()
    {
        OnClose();
    }

    public void OnCancel()
    {
        OnClose();
    }

    private void OnClose()
    {
        gameObject.SetActive(false);
    }
}

public class CustomAddAIInfo : MonoBehaviour
{
    public TabData[] tabDatas;

    /// <summary>
    /// Team set by ShowAddInfo: 1 fills slots 0 to 2, 2 fills slots from 3 upward; any other value
    /// adds nothing but still rechecks and closes.
    /// </summary>
    int team;
    int tabIndex;
    int addPosition = 0;

    /// <summary>
    /// Must run before a tab click, since AddAI reads team; it resets every tab to the unselected
    /// look.
    /// </summary>
    public void ShowAddInfo(int team_)
    {
        gameObject.SetActive(true);
        team = team_;
        for (int i = 0; i < tabDatas.Length; ++i)
        {
            tabDatas[i].CheckMark.SetActive(false);
            tabDatas[i].BackGround.SetActive(true);
        }
    }

    /// <summary>
    /// Each tab click selects its tab and at once adds an AI for one position: tabs 1 to 5 map to
    /// C, PF, SF, PG and SG.
    /// </summary>
    public void ClickTab1()
    {
        tabIndex = 0;
        SetTab(tabIndex);
        AddAI("C");
    }


    public void ClickTab2()
    {
        tabIndex = 1;
        SetTab(tabIndex);
        AddAI("PF");
    }

    public void ClickTab3()
    {
        tabIndex = 2;
        SetTab(tabIndex);
        AddAI("SF");
    }

    public void ClickTab4()
    {
        tabIndex = 3;
        SetTab(tabIndex);
        AddAI("PG");
    }

    public void ClickTab5()
    {
        tabIndex = 4;
        SetTab(tabIndex);
        AddAI("SG");
    }

    private void AddAI(string position)
    {
        // Slots below this index belong to team 1, the rest of matchSlots to team 2.
        int beginIndex = 3;
        //AI码
        List<CharacterData> AItemp = new List<CharacterData>();
        for (int i = 0; i < CharacterDataManager.characterList.Count; i++)
        {
            CharacterData charTemp = CharacterDataManager.characterList[i];
            if (charTemp.position == position)
            {
                AItemp.Add(charTemp);
            }
        }

        //从第一个开始找
        if (team == 1)
        {
            for (int i = 0; i < beginIndex; i++)
            {
                CustomModeMatchSlot slot = FE_GameCustomMode.instance.matchSlots[i];
                // Only the first empty slot is taken, so a full team gets nothing; the AI has uid
                // 0 and a name such as AI-中锋 for position C.
                if (slot.GetData() == null)
                {
                    FriendData aiData = new FriendData();
                    aiData.uid = 0;
                    aiData.name = "AI-" + GetPositionName(position);
                    slot.SetData(aiData, false);
                    // The key is the slot's own index, not the loop counter; an entry already
                    // stored for that index is left unchanged.
                    if (!FE_GameCustomMode.instance.userDataDictionary.ContainsKey(slot.index))
                    {
                        FE_GameCustomMode.instance.userDataDictionary.Add(slot.index, aiData);
                    }
                    break;
                }
            }
        }
        else if (team == 2)
        {
            for (int i = beginIndex; i < FE_GameCustomMode.instance.matchSlots.Length; i++)
            {
                CustomModeMatchSlot slot = FE_GameCustomMode.instance.matchSlots[i];
                if (slot.GetData() == null)
                {
                    FriendData aiData = new FriendData();
                    aiData.uid = 0;
                    aiData.name = "AI-" + GetPositionName(position);
                    slot.SetData(aiData, false);
                    if (!FE_GameCustomMode.instance.userDataDictionary.ContainsKey(slot.index))
                    {
                        FE_GameCustomMode.instance.userDataDictionary.Add(slot.index, aiData);
                    }
                    break;
                }
            }
        }
        // Runs whether or not a slot was filled, then the popup hides.
        FE_GameCustomMode.instance.CheckTeamByIndex(team);
        OnClose();
    }

    private void SetTab(int index)
    {

        for (int i = 0; i < tabDatas.Length; ++i)
        {
            // Only the tab at index shows its check mark and contents and hides its background;
            // the others do the reverse, with null objects skipped.
            bool ifshow = index == i ? true : false;
            if (tabDatas[i].CheckMark != null)
            {
                tabDatas[i].CheckMark.SetActive(ifshow);
            }
            if (tabDatas[i].BackGround != null)
            {
                tabDatas[i].BackGround.SetActive(!ifshow);
            }
            for (int j = 0; j < tabDatas[i].Contents.Length; ++j)
            {
                if (tabDatas[i].Contents[j] != null)
                {
                    tabDatas[i].Contents[j].SetActive(ifshow);
                }
            }
        }
    }

    private string GetPositionName(string position)
    {
        // Unknown position codes yield an empty name.
        string positionName = string.Empty;
        switch (position)
        {
            case "C":
                positionName = "中锋";
                break;
            case "PF":
                positionName = "大前锋";
                break;
            case "SF":
                positionName = "小前锋";
                break;
            case "PG":
                positionName = "组织后卫";
                break;
            case "SG":
                positionName = "得分后卫";
                break;
        }
        return positionName;
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}

public class CustomModeFriendSlot : MonoBehaviour
{
    //头像
    public Image userIcon;
    //昵称
    public Text userName;

    //段位
    public Text division;

    //在线状态
    public Text onLineTxt;
    //在线状态
    public GameObject onLineObj;
    //离线状态
    public GameObject outLineObj;
    //邀请按钮显示
    public GameObject inviteObj;

    public GameObject refuseObj;
    //绑定的数据
    FriendData friendData;

    /// <summary>
    /// True for five seconds after an invite is sent; while set, status 1 and
    /// SetInviteBtnStatus(true) keep the invite button hidden.
    /// </summary>
    private bool isOnInviting;

    /// <summary>
    /// Recorded by SetData and read only when the invite cooldown ends.
    /// </summary>
    private bool _inteam = false;

    /// <summary>
    /// Binds the friend and redraws; data_ must be non-null because UpdateUI reads its fields.
    /// </summary>
    public void SetData(FriendData data_, bool inteam)
    {
        friendData = data_;
        _inteam = inteam;
        UpdateUI();
    }

    public FriendData GetData()
    {
        return friendData;
    }

    private void UpdateUI()
    {
        // The icon path uses the head icon id that UsersDataManager derives from
        // friendData.iconid.
        AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", UsersDataManager.instance.GetHeadIconID(friendData.iconid)), userIcon);
        userName.text = friendData.name;
        DivisionData dData = DivisionDataManager.instance.GetDivisionDataByStage(friendData.rank_stage);
        division.text = dData != null ? dData.name : string.Empty;
        // The redraw passes false for the in-team flag, so here the invite button depends on
        // isOnInviting alone.
        SetOnlineStatus(friendData.status, false);
    }

    /// <summary>
    /// Status 0 is offline; any other value is online, with 1 showing the invite button unless
    /// inviting or in team, 2 and 3 hiding it, and each setting its own label; other online values
    /// only update the shared online parts.
    /// </summary>
    public void SetOnlineStatus(int type, bool inteam)
    {
        if (friendData == null)
        {
            return;
        }
        switch (type)
        {
            //0不在线
            case 0:
                friendData.isOnline = false;
                //除了自己 别人都灰了
                if (onLineObj.activeSelf)
                {
                    onLineObj.SetActive(false);
                }
                if (division.gameObject.activeSelf)
                {
                    division.gameObject.SetActive(false);
                }

                if (!outLineObj.activeSelf)
                {
                    outLineObj.SetActive(true);
                }
                if (inviteObj.activeSelf)
                {
                    inviteObj.SetActive(false);
                }

                break;
            default:
                friendData.isOnline = true;
                //可以变头像
                if (!onLineObj.activeSelf)
                {
                    onLineObj.SetActive(true);
                }
                // The division text is refreshed only when the label is being reshown after an
                // offline state hid it.
                if (!division.gameObject.activeSelf)
                {
                    division.gameObject.SetActive(true);
                    DivisionData dData = DivisionDataManager.instance.GetDivisionDataByStage(friendData.rank_stage);
                    division.text = dData != null ? dData.name : string.Empty;
                }
                if (outLineObj.activeSelf)
                {
                    outLineObj.SetActive(false);
                }
                //更改按钮是否显示
                switch (type)
                {
                    case 1:
                        bool ifshow = false;
                        if (!isOnInviting)
                        {
                            ifshow = true;
                        }
                        if (inteam)
                        {
                            ifshow = false;
                        }
                        Debug.Log(friendData.uid + " isshow:" + ifshow);
                        inviteObj.SetActive(ifshow);
                        onLineTxt.text = LocalizationManager.GetTranslation("fe_gameLadder_TemaMatch_OnlineState");
                        break;
                    case 2:
                        if (inviteObj.activeSelf)
                        {
                            inviteObj.SetActive(false);
                        }
                        onLineTxt.text = LocalizationManager.GetTranslation("fe_gameLadder_TeamMatch_MatchState");
                        break;
                    case 3:
                        if (inviteObj.activeSelf)
                        {
                            inviteObj.SetActive(false);
                        }
                        onLineTxt.text = LocalizationManager.GetTranslation("fe_gameLadder_TeamMatch_GameState");
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Showing is refused during an invite cooldown; hiding always applies.
    /// </summary>
    public void SetInviteBtnStatus(bool ifshow)
    {
        if (ifshow)
        {
            if (!isOnInviting && !inviteObj.activeSelf)
            {
                inviteObj.SetActive(true);
            }
        }
        else
        {
            if (inviteObj.activeSelf)
            {
                inviteObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Offline friends are ignored; the request sends the friend uid, PublicGameData.teamId and the
    /// room's currentPos.
    /// </summary>
    public void OnInvite()
    {
        Debug.Log("click invite");
        if (friendData.isOnline)
        {
            inviteObj.SetActive(false);
            isOnInviting = true;
            // Started by name, so the five-second wait restores the button and clears
            // isOnInviting.
            StartCoroutine("OnHideInviteButton");
            HttpModule.instance.MatchInviteFriend(friendData.uid, PublicGameData.teamId, 1, FE_GameCustomMode.instance.currentPos, 0, gameObject, string.Empty);
        }
    }

    private IEnumerator OnHideInviteButton()
    {
        yield return new WaitForSeconds(5.0f);

        // A friend marked in team at SetData time keeps the button hidden after the wait.
        if (!_inteam)
        {
            inviteObj.SetActive(true);
        }

        isOnInviting = false;
        StopCoroutine("OnHideButton");
    }

    /// <summary>
    /// Shows the refusal marker and starts a timer that hides it five seconds later.
    /// </summary>
    public void SetRefuse()
    {
        Debug.Log("SetRefuse:" + friendData.uid);
        if (!refuseObj.activeSelf)
        {
            refuseObj.SetActive(true);
        }
        StartCoroutine("OnHideRefuseButton");

    }

    private IEnumerator OnHideRefuseButton()
    {
        yield return new WaitForSeconds(5.0f);
        StopCoroutine("OnHideRefuseButton");
        if (refuseObj.activeSelf)
        {
            refuseObj.SetActive(false);

        }

    }

}

public class CustomModeMatchSlot : MonoBehaviour
{

    /// <summary>
    /// Position in FE_GameCustomMode.instance.matchSlots; CustomAddAIInfo also uses it as the
    /// userDataDictionary key.
    /// </summary>
    public int index;
    FriendData data;
    bool _isMaster;
    public LuaTarget luaTarget;



    /// <summary>
    /// Stores the data and passes it, with the master flag and index, to the Lua SetData method
    /// through luaTarget.
    /// </summary>
    public void SetData(FriendData data_, bool isMaster = false)
    {
        data = data_;
        _isMaster = isMaster;
        luaTarget.InvokeLuaMethod("SetData", data, isMaster, index);
    }


    /// <summary>
    /// A null result marks the slot as empty for CustomAddAIInfo.
    /// </summary>
    public FriendData GetData()
    {
        return data;
    }

    public void CancelTimeMask()
    {
    }
}
