/*
 * Mail panel. It holds the mail list, filters it by the current type into the scrolling list, and
 * derives the button states and the lobby red dot from the read and reward flags. A mail counts as
 * collected when it has no reward or its reward has been received, and the filters, buttons and
 * red dot all rest on that rule. The selected mail is kept in the static CurMailID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件界面：mailList 为服务器的邮件（由 Lua 的 GetMailInfo 填入），按类型（0 全部，1 有附件，2 无附件）显示在列表中
/// </summary>
public class FBGameMail : FEUIBehaviour
{
    public static FBGameMail instance;
    /// <summary>当前选中的邮件，-1 为未选中</summary>
    public static int CurMailID = -1;

    public ScrollableAreaController mailController;
    public MailPanelInfo mailPanelInfo;
    public GameObject noSelectEmptyObj;
    public GameObject emptyObj;
    public Button receiveAllBtn;
    public Button deleteReadBtn;
    public List<MailData> mailList = new List<MailData>();
    public int curMailType;

    public override void UIAwake()
    {
        base.UIAwake();
        instance = this;
    }

    public MailData GetMailByID(int mailID)
    {
        return mailList.Find(x => x.mailID == mailID);
    }

    public bool IsReadMail(int mailID)
    {
        MailData mail = GetMailByID(mailID);
        return mail != null && mail.read != 0;
    }

    public bool IsReceivedMailReward(int mailID)
    {
        MailData mail = GetMailByID(mailID);
        // A hasReward of 0 means there is nothing to collect, so such mail counts as received. An
        // unknown ID returns false.
        return mail != null && (mail.hasReward == 0 || mail.received != 0);
    }

    public void UpdateMailListByType(int type)
    {
        curMailType = type;
        UpdateMailSlots(true);
    }

    /// <summary>
    /// keepPosition 为 false 时列表回到顶部
    /// </summary>
    public void UpdateMailSlots(bool keepPosition)
    {
        // Type 0 keeps all mail. Otherwise the test compares type 1 with hasReward 1, so type 1
        // keeps mail whose hasReward is 1, and type 2 keeps every mail whose hasReward is not 1.
        List<MailData> list = mailList.FindAll(x => curMailType == 0 || (curMailType == 1) == (x.hasReward == 1));
        emptyObj.SetActive(list.Count == 0);
        noSelectEmptyObj.SetActive(GetMailByID(CurMailID) == null);
        mailPanelInfo.gameObject.SetActive(GetMailByID(CurMailID) != null);
        mailController.InitializeWithData(list, () =>
        {
            // A normalized position of 1 is the top of a vertical ScrollRect.
            if (!keepPosition) mailController.ScrollRect.verticalNormalizedPosition = 1;
        });
        // Buttons are judged against the whole mail list, not the filtered one.
        UpdateBtnStatus(mailList);
    }

    public void UpdateMailAcceptStatus(int mailID)
    {
        MailData mail = GetMailByID(mailID);
        // An unknown ID changes no mail, but the list and buttons are still refreshed.
        if (mail != null) mail.received = 1;
        mailController.NotifyCell(0);
        UpdateBtnStatus(mailList);
    }

    /// <summary>
    /// 一键领取：有未领取的附件时可用；删除已读：有已读且无未领附件的邮件时可用
    /// </summary>
    public void UpdateBtnStatus(List<MailData> list)
    {
        receiveAllBtn.interactable = list.Exists(x => !IsReceivedMailReward(x.mailID));
        deleteReadBtn.interactable = list.Exists(x => x.read != 0 && IsReceivedMailReward(x.mailID));
    }

    /// <summary>
    /// 大厅邮件按钮的红点：还有未读或未领取的邮件
    /// </summary>
    public void UpdateMainNew()
    {
        bool hasNew = mailList.Exists(x => x.read == 0 || !IsReceivedMailReward(x.mailID));
        AppFacade.Instance.SendMessageCommand(hasNew ? "TopMain_MailNewShow" : "TopMain_MailNewHide");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clears the static only if it still points at this panel, so a newer panel's reference is
        // kept.
        if (instance == this) instance = null;
    }
}
