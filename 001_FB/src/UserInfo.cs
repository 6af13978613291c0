/*
 * Fills the main screen's player name, level and avatar from UsersDataManager, loading the avatar
 * sprite from a path built from headID.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfo : MonoBehaviour
{
    public Text userName;
    public Text userLv;
    public Image userHead;

    public void UpdateUI()
    {
        userName.text = UsersDataManager.instance.playUserData.userName;
        userLv.text = UsersDataManager.instance.playUserData.level.ToString();
        userHead.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + UsersDataManager.instance.headID + ".png", true);
    }
}
