/*
 * SendPaper is a panel for messaging one friend. ShowPaperInfo stores the target and clears both
 * inputs. OnSendPaper posts the title and content with the user's sid, but only when both are
 * non-empty, and the reply callback reads "ifsendsuccess" before closing and clearing the panel.
 * GuideRewardData holds a step, a status and a reward list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using I2.Loc;

public class SendPaper:MonoBehaviour
{
	public InputField titleInput;
	public InputField contentInput;

	FriendData data;
	public void ShowPaperInfo(FriendData data_)
	{
		gameObject.SetActive(true);
		data = data_;
		UpdateUI();
	}

	void UpdateUI()
	{
		titleInput.text = string.Empty;
		contentInput.text = string.Empty;
	}

	public void OnSendPaper()
	{
		if(string.IsNullOrEmpty(titleInput.text) || string.IsNullOrEmpty(contentInput.text))
			return;
		
		HttpModule.instance.SendPaper (UsersDataManager.instance.playUserData.sid, data.uid, titleInput.text, contentInput.text, null,new CHSocket.CallBackData (OnSuccessSendPaper));
	}

	void OnSuccessSendPaper(string content)
	{
        // True when the panel was destroyed before the reply arrived.
        if (this == null)
        {
            return;
        }
		JsonReader reader = new JsonReader(content);
		int result = -1;
		while (reader.Read())
		{
			if (JsonUtil.IsPropertyToken(reader) && JsonUtil.IsPropertyName(reader, "ifsendsuccess"))
				result = JsonUtil.GetValueInt(reader);
		}

		OnClose ();
	}

	public void OnClose()
	{
		UpdateUI();
		gameObject.SetActive(false);
	}
}
public class GuideRewardData
{
	public int step;
	public int status;
	public List<RewardData> Rewards;
}
