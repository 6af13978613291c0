/*
 * One row of the scrollable mail list. The scroll controller supplies a MailData through
 * dataObject, and ConfigureCellData and NotifyAction redraw the read-state icons, the colored
 * title and date, and the selection mark. Selection is the static FBGameMail.CurMailID, so every
 * row compares against one shared id. Clicking a row selects it, shows it in FBGameMail's detail
 * panel and, if unread, sends a read request whose reply marks the mail read in
 * FBGameMail.mailList and refreshes the row and list. A row can also send a delete request whose
 * reply removes the mail from that list.
 */
using UnityEngine;
using LitJson;

using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MailSlot : ScrollableCell, IPointerClickHandler
{
    public Text TitleLabel;
    public Text TimeLabel;
    public GameObject CheckObj;
    public GameObject NoGiftNoReadObj;
    public GameObject MailAcceptObj;
    public GameObject GiftNoReadObj;
    public GameObject GiftHasReadObj;
    [HideInInspector]
    public bool isClick = false;
    private MailData data;

    #region 开始

    bool IsSelected
    {
        get
        {
            return FBGameMail.CurMailID == data.mailID;
        }
    }

    public override void ConfigureCellData()
    {
        // A cell given no data keeps its previous data and look.
        if (dataObject == null)
        {
            return;
        }
        // The as cast yields null for an object that is not a MailData.
        data = dataObject as MailData;
        UpdateUI();
    }

    public override void NotifyAction()
    {
        base.NotifyAction();
        if (data == null)
        {
            return;
        }
        UpdateUI();
    }

    #endregion

    #region 具体功能实现

    /// <summary>
    /// 更新界面数据
    /// </summary>
    private void UpdateUI()
    {
        UpdateReadStatus();
        if (IsSelected)
        {
            cursorShowOn();
        }
        else
        {
            cursorShowOff();
        }
    }

    /// <summary>
    /// 更新Mail的读取状态并改变显示
    /// </summary>
    public void UpdateReadStatus() 
    {
        // All four state objects are hidden first so only one shows below: unread with gift,
        // unread without gift, read with unclaimed gift, or MailAcceptObj for a claimed gift or a
        // read plain mail.
        if (NoGiftNoReadObj != null && NoGiftNoReadObj.activeSelf)
        {
            NoGiftNoReadObj.SetActive(false);
        }
        if (MailAcceptObj != null && MailAcceptObj.activeSelf)
        {
            MailAcceptObj.SetActive(false);
        }
        if (GiftNoReadObj != null && GiftNoReadObj.activeSelf)
        {
            GiftNoReadObj.SetActive(false);
        }
        if (GiftHasReadObj != null && GiftHasReadObj.activeSelf)
        {
            GiftHasReadObj.SetActive(false);
        }

        string titleColor = string.Empty;
        string dateColor = string.Empty;
        if (!FBGameMail.instance.IsReadMail(data.mailID))
        {//未读
            // Hex colors without the leading #, which the color tags below add; unread mail uses
            // brighter tones than read mail.
            titleColor = "bdfeff";
            dateColor = "ffffff";
            if (data.hasReward == 1)
            {
                GiftNoReadObj.SetActive(true);
            }
            else
            {
                NoGiftNoReadObj.SetActive(true);
            }

        }
        else
        {//已读
            titleColor = "d0d0d0";
            dateColor = "b4b4b4";
            if (data.hasReward == 1)
            {//有奖励
                if (FBGameMail.instance.IsReceivedMailReward(data.mailID))
                {
                    MailAcceptObj.SetActive(true);

                }
                else
                {
                    GiftHasReadObj.SetActive(true);
                }
            }
            else
            {
                MailAcceptObj.SetActive(true);
            }

        }
        // A title that already carries rich-text tags is shown as-is, with no color wrap and no
        // truncation, so its own markup is neither cut nor nested.
        if (data.title.Contains("<color") || data.title.Contains("<b>") ||
          data.title.Contains("<size") || data.title.Contains("<i>"))
        {
            TitleLabel.text = data.title;
        }
        else
        {
            TitleLabel.text = string.Format("<color=#{0}>{1}</color>", titleColor, GetMailTitle(data.title));
        }
        // The timestamp is converted by TimeManager and shown as yyyy.MM.dd, with zero-padded
        // month and day.
        TimeLabel.text = string.Format("<color=#{0}>{1}</color>", dateColor, TimeManager.GetConvertTime(data.dt).ToString("yyyy.MM.dd"));
    }

    /// <summary>
    /// Returns the title unchanged if CommonFunc.CheckStringLength finds it within
    /// PublicDataManager.MailTitleLength; otherwise appends characters one at a time until the
    /// measured length equals the limit, then adds three dots. If the measure counted one per
    /// character and the limit were 5, Welcome back would become Welco...
    /// </summary>
    private string GetMailTitle(string title)
    {
        string str = string.Empty;
        if (CommonFunc.CheckStringLength(title) <= PublicDataManager.MailTitleLength)
        {
            str = data.title;
        }
        else
        {
            char[] chars = title.ToString().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                str += chars[i];
                if (CommonFunc.CheckStringLength(str) == PublicDataManager.MailTitleLength)
                {
                    break;
                }
            }
            str += "...";
        }
        return str;
    }
    /// <summary>
    /// 点击获取邮件
    /// </summary>
    public void OnClickMail()
    {
		SingletonMono<AudioManager>.Instance.PlayClip("ButtonClick");
        // The selection is set before the panel and controller are updated, so IsSelected is
        // already true for this row when cells redraw.
        FBGameMail.CurMailID = data.mailID;
        FBGameMail.instance.mailPanelInfo.SetData(data);
        // Only unread mail triggers the read request; read stays 0 until its reply arrives.
        if (data != null && data.read == 0)
        {
            HttpModule.instance.ReadMail(UsersDataManager.instance.playUserData.sid, data.mailID, null, OnSuccessReadMail, null, null);
        }
        controller.NotifyCell(0);
    }

    /// <summary>
    /// Shows the selection mark and, if the selected mail is still unread, also sends a read
    /// request, so a row redrawn as selected gets marked read too.
    /// </summary>
    public void cursorShowOn()
    {
        if (data != null && data.read == 0)
        {
            HttpModule.instance.ReadMail(UsersDataManager.instance.playUserData.sid, data.mailID, null, OnSuccessReadMail, null, null);
        }

        if (CheckObj != null && !CheckObj.activeSelf)
        {
            CheckObj.SetActive(true);
        }
    }
    /// <summary>
    /// Marks the matching mail read in the shared list; a parse error is only logged, and the row
    /// and list are refreshed either way.
    /// </summary>
    private void OnSuccessReadMail(string content)
    {
        try
        {
            JsonData parent_data = JsonMapper.ToObject(content);

            JsonData detailData = parent_data[0]["detail"];

            int errorCode = int.Parse(detailData["err_code"].ToString());
            string errorMsg = detailData["err_msg"].ToString();
            int mailId = int.Parse(detailData["mail_id"].ToString());
            for (int i = 0; i < FBGameMail.instance.mailList.Count; i++)
            {
                if (FBGameMail.instance.mailList[i].mailID == mailId)
                {
                    FBGameMail.instance.mailList[i].read = 1;
                    break;
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("***** mail error " + e.ToString());
        }
        UpdateReadStatus();
        if (FBGameMail.instance != null)
        {
            FBGameMail.instance.UpdateMainNew();
        }

        if (FBGameMail.instance != null)
        {
            FBGameMail.instance.UpdateMailListByType(FBGameMail.instance.curMailType);
        }
    }
    public void cursorShowOff()
    {
        if (CheckObj != null && CheckObj.activeSelf)
        {
            CheckObj.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClickMail();
    }

    /// <summary>
    /// 点击删除邮件
    /// </summary>
    public void OnDeletMail()
    {
        OnDelete();
    }

    /// <summary>
    /// Deletes this row's mail on the server; the reply removes it from FBGameMail.mailList and
    /// rebuilds the slots.
    /// </summary>
    private void OnDelete()
    {
        HttpModule.instance.DelMail(UsersDataManager.instance.playUserData.sid, data.mailID, null, OnSuccessDelMail, null, null);
    }

    private void OnSuccessDelMail(string content)
    {

        try
        {
            JsonData parent_data = JsonMapper.ToObject(content);
            JsonData detailData = parent_data[0]["detail"];
            int errorCode = int.Parse(detailData["err_code"].ToString());
            string errorMsg = detailData["err_msg"].ToString();
            int mailId = int.Parse(detailData["mail_id"].ToString());
            MailData mail = null;
            // No break, so the last entry with this id is the one removed.
            for (int i = 0; i < FBGameMail.instance.mailList.Count; i++)
            {
                if (FBGameMail.instance.mailList[i].mailID == mailId)
                {
                    mail = FBGameMail.instance.mailList[i];
                }
            }
            if (mail != null)
            {
                // Resetting CurMailID to -1 clears the shared selection when this row was the
                // selected mail.
                if (FBGameMail.CurMailID == data.mailID)
                {
                    FBGameMail.CurMailID = -1;
                }
                FBGameMail.instance.mailList.Remove(mail);
                FBGameMail.instance.UpdateMailSlots(false);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("***** mail error " + e.ToString());
        }
        // The localized notice is shown even when parsing failed or no mail matched.
        if (FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
        {
            FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TipInfo19"), 0.5f, 1, false);
        }
    }

    #endregion

    #region 方法

    public MailData GetData()
    {
        return data;
    }
    #endregion

}
