/*
 * Shows the detail pane for one selected mail and drives its claim and delete requests. SetData
 * stores the mail and rebuilds the pane: InitMailInfo clears both body variants, UpdateUI fills
 * sender, title and either the reward or the no-reward body, and UpdateRewards then picks which
 * action controls are visible. Claim and delete each disable their button, start a three-second
 * re-enable coroutine and send an HTTP request. Their success callbacks change FBGameMail's shared
 * mailList and CurMailID and ask FBGameMail to redraw. Callbacks read the private _Data field, so
 * they act on whatever mail is shown when the reply arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;

public class MailPanelInfo : MonoBehaviour
{
    public Text mailTitle;
    public GameObject HasRewardObj;
    public ScrollRect scroll_mailContent;
    public Text HasRewardMailContentLabel;
    public GameObject NoRewardObj;
    public Text NoRewardMailContentLabel;
    public Text mailSenderName;
    public Button ReceiveBtn;
    public Button DeleteBtn;
    public GameObject RewardObj;
    public GridLayoutGroup uiGrid;
    public MailInfoSlot infoSlot;
    private MailData _Data;

    public void SetData(MailData Data)
    {
        gameObject.SetActive(true);
        // The infoSlot template is hidden; reward rows are produced from it by uiGrid.AddGridChild
        // below.
        infoSlot.gameObject.SetActive(false);
        _Data = Data;
        UpdateUI();
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    private void UpdateUI()
    {
        // Clearing first means a null mail leaves an empty pane with both bodies hidden.
        InitMailInfo();
        if (_Data == null)
        {
            return;
        }
        // A mail is now shown, so FBGameMail's empty-selection placeholder is hidden if it is up.
        if (FBGameMail.instance != null && FBGameMail.instance.noSelectEmptyObj != null && FBGameMail.instance.noSelectEmptyObj.activeSelf)
        {
            FBGameMail.instance.noSelectEmptyObj.SetActive(false);
        }
        mailSenderName.text = _Data.sender;
        mailTitle.text = _Data.title;
        // Only the value 1 takes the reward layout; any other value is treated as a plain mail.
        if (_Data.hasReward == 1)
        {//带奖励

            uiGrid.gameObject.SetActive(true);
            // Each entry of receivedRewards is bound to a slot through the callback, which hands
            // it to MailInfoSlot.SetData.
            uiGrid.AddGridChild(infoSlot.gameObject, _Data.receivedRewards, (info, slot) =>
            {
                slot.SetData(info);
            });

            if (HasRewardObj != null)
            {
                HasRewardObj.SetActive(true);
                ScrollRect rect = HasRewardObj.GetComponentInChildren<ScrollRect>();
                if (rect != null)
                {
                    // 1 is the top of ScrollRect's normalized range, so a newly opened mail starts
                    // scrolled to its beginning.
                    rect.verticalNormalizedPosition = 1f;
                }
            }
            HasRewardMailContentLabel.text = _Data.msg;
            // The label is resized to its preferred height for the new text, keeping its width, so
            // the scroll view can reach the whole message.
            float height = HasRewardMailContentLabel.preferredHeight;
            HasRewardMailContentLabel.rectTransform.sizeDelta = new Vector2(HasRewardMailContentLabel.rectTransform.sizeDelta.x, height);
            scroll_mailContent.verticalNormalizedPosition = 1f;
        }
        else
        {//没带奖励
            uiGrid.gameObject.SetActive(false);
            if (NoRewardObj != null)
            {
                NoRewardObj.SetActive(true);
                ScrollRect rect = NoRewardObj.GetComponentInChildren<ScrollRect>();
                if (rect != null)
                {
                    rect.verticalNormalizedPosition = 1f;
                }
            }
            NoRewardMailContentLabel.text = _Data.msg;
            float height = NoRewardMailContentLabel.preferredHeight;
            NoRewardMailContentLabel.rectTransform.sizeDelta = new Vector2(NoRewardMailContentLabel.rectTransform.sizeDelta.x, height);
        }
        // Runs after the body is filled so the buttons reflect the claim state of this mail.
        UpdateRewards(_Data);
        // Requests a stop of the re-enable delays by name and makes both buttons interactable, so
        // a newly shown mail starts with clickable buttons.
        StopCoroutine("OnSetReceiveBtnDelay");
        StopCoroutine("OnSetDeleteBtnDelay");
        if (!ReceiveBtn.interactable)
        {
            ReceiveBtn.interactable = true;
        }
        if (!DeleteBtn.interactable)
        {
            DeleteBtn.interactable = true;
        }
    }

    /// <summary>
    /// 更新Mail界面的各种奖励显示
    /// </summary>
    /// <param name="mail">Mail.</param>
    private void UpdateRewards(MailData mail)
    {
        // All three controls are hidden first, then one state is shown: an unclaimed reward shows
        // RewardObj and ReceiveBtn, while a claimed reward or a plain mail shows only DeleteBtn.
        if (ReceiveBtn != null && ReceiveBtn.gameObject.activeSelf)
        {
            ReceiveBtn.gameObject.SetActive(false);
        }
        if (RewardObj != null && RewardObj.activeSelf)
        {
            RewardObj.SetActive(false);
        }
        if (DeleteBtn != null && DeleteBtn.gameObject.activeSelf)
        {
            DeleteBtn.gameObject.SetActive(false);
        }
        if (mail.hasReward == 1)
        {//带奖励
            if (FBGameMail.instance.IsReceivedMailReward(mail.mailID))
            {
                RewardObj.SetActive(false);
                DeleteBtn.gameObject.SetActive(true);
            }
            else
            {
                RewardObj.SetActive(true);
                ReceiveBtn.gameObject.SetActive(true);
            }

        }
        else
        {
            DeleteBtn.gameObject.SetActive(true);
        }
    }

    #region 重置Mail界面信息
    /// <summary>
    /// Hides both body variants and blanks both content labels; each reference is null-checked
    /// before use.
    /// </summary>
    public void InitMailInfo()
    {
        if (HasRewardObj != null && HasRewardObj.activeSelf)
        {
            HasRewardObj.SetActive(false);
        }
        if (NoRewardObj != null && NoRewardObj.activeSelf)
        {
            NoRewardObj.SetActive(false);
        }
        if (NoRewardMailContentLabel != null)
        {
            NoRewardMailContentLabel.text = string.Empty;
        }
        if (HasRewardMailContentLabel != null)
        {
            HasRewardMailContentLabel.text = string.Empty;
        }
    }
    #endregion



    /// <summary>
    /// Disables the claim button for three seconds to block repeat taps, then asks the server to
    /// take this mail using the player's session id; only a success callback is passed.
    /// </summary>
    public void OnReceiveMail()
    {
        ReceiveBtn.interactable = false;
        StartCoroutine(OnSetReceiveBtnDelay());

        HttpModule.instance.TakeMail(UsersDataManager.instance.playUserData.sid, _Data.mailID, null, OnSuccessReceiveMail, null, null);

        SceneData.LayoutOperation = 2013004.ToString();
    }

    private void OnSuccessReceiveMail(string content)
    {
        // Stays null unless the reply parses, err_code is 0 and the mail is found in mailList; the
        // reward popup below depends on it.
        MailData claimedMail = null;
        try
        {
            JsonData data = JsonMapper.ToObject(content);

            JsonData detailData = data[0]["detail"];

            int errorCode = int.Parse(detailData["err_code"].ToString());
            string errorMsg = detailData["err_msg"].ToString();
            int coin = int.Parse(detailData["coin"].ToString());
            int cash = int.Parse(detailData["cash"].ToString());
            int mailId = int.Parse(detailData["mail_id"].ToString());
            // A non-zero code returns from the whole method, so none of the refresh below runs; a
            // parse exception instead falls through to the refresh, with no popup.
            if (errorCode != 0)
            {
                Debug.Log("mail claim error is : " + errorCode + " " + errorMsg);
                return;
            }
            for (int i = 0; i < FBGameMail.instance.mailList.Count; i++)
            {
                if (FBGameMail.instance.mailList[i].mailID == mailId)
                {
                    // Marks the local copy as claimed so the refreshes below see the new state
                    // without reloading the list.
                    FBGameMail.instance.mailList[i].received = 1;
                    claimedMail = FBGameMail.instance.mailList[i];
                    break;
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("mail data error is : " + e.ToString());
        }
        TopMain.NotifyTopMainUpdate();
        // The refresh reads the mail currently shown in this panel.
        if (_Data != null)
        {
            UpdateRewards(_Data);
        }

        if (FBGameMail.instance != null)
        {
            // Redraws the list for the current mail type, then the claimed mail's status, then the
            // new-mail indicator.
            FBGameMail.instance.UpdateMailListByType(FBGameMail.instance.curMailType);
            if (claimedMail != null)
            {
                FBGameMail.instance.UpdateMailAcceptStatus(claimedMail.mailID);
            }
            FBGameMail.instance.UpdateMainNew();
        }
        //弹出领取成功奖励对话框
        if (claimedMail != null)
        {
            // Shows the claimed rewards under a localized title, then passes the same list to
            // RewardData.GetRewardDataList.
            Utile.ShowReward(claimedMail.receivedRewards, I2.Loc.LocalizationManager.GetTranslation("TipInfo36"), null);

            RewardData.GetRewardDataList(claimedMail.receivedRewards);
        }
    }

    /// <summary>
    /// Same three-second guard as claiming; the delete request is for the mail currently held in
    /// _Data.
    /// </summary>
    public void OnDelete()
    {
        DeleteBtn.interactable = false;
        StartCoroutine(OnSetDeleteBtnDelay());
        HttpModule.instance.DelMail(UsersDataManager.instance.playUserData.sid, _Data.mailID, null, OnSuccessDelMail, null, null);
    }

    /// <summary>
    /// Removes the deleted mail from FBGameMail's shared list, refreshes the list view and its
    /// buttons, then shows a localized floating notice.
    /// </summary>
    private void OnSuccessDelMail(string content)
    {
        JsonData data = JsonMapper.ToObject(content);

        JsonData detailData = data[0]["detail"];

        int errorCode = CommonFunc.ParseIntFromString(detailData, "err_code");
        string errorMsg = CommonFunc.ParseStringFromJsonData(detailData, "err_msg");
        int mailId = CommonFunc.ParseIntFromString(detailData, "mail_id");

        MailData mail = null;
        // No break, so if the id appeared twice the last match would be the one removed.
        for (int i = 0; i < FBGameMail.instance.mailList.Count; i++)
        {
            if (FBGameMail.instance.mailList[i].mailID == mailId)
            {
                mail = FBGameMail.instance.mailList[i];
            }
        }
        if (mail != null && FBGameMail.instance != null)
        {
            // Resetting CurMailID to -1 clears the shared selection that MailSlot.IsSelected
            // compares against.
            if (FBGameMail.CurMailID == _Data.mailID)
            {
                FBGameMail.CurMailID = -1;
            }
            FBGameMail.instance.mailList.Remove(mail);
            FBGameMail.instance.UpdateMailSlots(false);
            FBGameMail.instance.UpdateBtnStatus(FBGameMail.instance.mailList);
        }
        if (FEGameMainUIStart.Instance != null)
        {
            // The notice is shown whenever the main UI exists, whether or not a matching mail was
            // found.
            FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(I2.Loc.LocalizationManager.GetTranslation("TipInfo19"), 0.5f, 1, false);
        }
    }

    private IEnumerator OnSetReceiveBtnDelay()
    {
        // WaitForSeconds follows Time.timeScale, so the three seconds are game time.
        yield return new WaitForSeconds(3f);
        ReceiveBtn.interactable = true;
    }
    private IEnumerator OnSetDeleteBtnDelay()
    {
        yield return Yielders.Get(3f);
        DeleteBtn.interactable = true;
    }
}
