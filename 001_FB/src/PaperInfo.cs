/*
 * Popup that shows one paper message and can delete it on the server. ShowPaper activates the
 * popup, stores the data and fills the title and sender with localized prefixes.
 */
using UnityEngine;

using UnityEngine.UI;

using LitJson;


public class PaperInfo : MonoBehaviour
{
    public Text title;
    public Text content;
    public Button deletBtn;
    public Text senderName;
    private PaperData data;

    public void ShowPaper(PaperData data_)
    {
        gameObject.SetActive(true);
        data = data_;
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (data != null)
        {
            deletBtn.gameObject.SetActive(true);
            title.text = I2.Loc.LocalizationManager.GetTranslation("fe_mailBox_MailTitle") + data.title;
            content.text = data.content;
            senderName.text = I2.Loc.LocalizationManager.GetTranslation("fe_mailBox_MailSender") + data.name;
        }
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    #region 删除邮件

    public void OnDeletPaper()
    {
        // Uses data.id, so ShowPaper must have run first.
        HttpModule.instance.DelPaper(UsersDataManager.instance.playUserData.sid, data.id, null, OnSuccessDelet, null, null);

    }

    private void OnSuccessDelet(string content)
    {
        // Unity's overloaded == makes a destroyed component equal null, so a reply arriving after
        // the popup is gone is ignored.
        if (this == null)
        {
            return;
        }
        JsonReader reader = new JsonReader(content);
        int ifsuccess = -1;
        // Scans every token for a property named ifdelsuccess anywhere in the reply; if it appears
        // more than once, the last value wins.
        while (reader.Read())
        {
            if (JsonUtil.IsPropertyToken(reader))
            {
                if (JsonUtil.IsPropertyName(reader, "ifdelsuccess"))
                {
                    ifsuccess = JsonUtil.GetValueInt(reader);
                }
            }
        }

        // Only 1 counts as success; a missing property leaves -1 and shows the failure message.
        if (ifsuccess == 1)
        {
            FEPOPWindowUI.instance.ShowOk(I2.Loc.LocalizationManager.GetTranslation("fe_mailBox_DeleteSuccess"), gameObject);
        }
        else
        {
            FEPOPWindowUI.instance.ShowOk(I2.Loc.LocalizationManager.GetTranslation("fe_mailBox_DeleteFail"), gameObject);
        }
    }
    #endregion
}
