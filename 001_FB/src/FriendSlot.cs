/*
 * PushFriendSlot fills one row with a friend's name, "Lv." level and head icon, loaded by icon id
 * from the asset bundle. AddFriend walks UsersDataManager.instance.friendList and, when an entry
 * has the same uid, shows the ADDFRIEND2 popup and returns. FriendSlot is an empty ScrollableCell
 * subclass.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using I2.Loc;


public class FriendSlot : ScrollableCell
{
}

public class PushFriendSlot:MonoBehaviour
{
	public Text friendName;
	public Text friendLv;

	public Image friendIcon;

    public Text timeLabel;
    public Button mailBtn;
    public Button addBtn;
    public Button checkBtn;
    public Button deletBtn;
    public Button receiveBtn;

	FriendData data;
	public void SetData(FriendData data_)
	{
		data = data_;
		UpdateUI();
	}

	void UpdateUI()
	{
		friendName.text = data.name;
		friendLv.text = "Lv." + data.level.ToString ();
		AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + data.iconid + ".png", friendIcon);
	}

    public void AddFriend()
    {
		for(int i=0;i<UsersDataManager.instance.friendList.Count;i++)
		{
			// Null entries in the friend list are skipped.
			if(UsersDataManager.instance.friendList[i] != null && UsersDataManager.instance.friendList[i].uid == data.uid)
			{
				FEPOPWindowUI.instance.ShowOk (LocalizationManager.GetTranslation ("ADDFRIEND2"), gameObject);
				return;
			}
		}
    }

    void OnSuccessApplyFriend(string text)
    {
		Debug.Log ("&&&&&&&&&&  OnSuccessApplyFriend "+text);
		FEPOPWindowUI.instance.ShowOk(LocalizationManager.GetTranslation("ADDFRIEND1"), gameObject);
    }
}
