/*
 * Shows one guild member in a list: SetData stores a FriendData and UpdateUI draws its head icon,
 * its name and a mask chosen by status. Each method first checks two static Lua functions. A hook,
 * when set, takes over the call and the C# body is skipped. A fix, when set, runs first and then
 * the C# body continues.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class FBGameGuildMemberSlot : MonoBehaviour
{
    public Image img_Head;
    public Text txt_Name;

    //身份
    public Text txt_Identity;
    //筛选面板
    public GameObject obj_Mask;

    FriendData friendData;

    static LuaFunction m_Hook_SetData = null;
    static LuaFunction m_Fix_SetData;
    static LuaFunction m_Hook_UpdateUI;
    static LuaFunction m_Fix_UpdateUI;

    public void SetData(FriendData fd)
    {
        if (m_Hook_SetData != null)
        {
            m_Hook_SetData.Call(this, fd);
            return;
        }
        if (m_Fix_SetData != null)
        {
            m_Fix_SetData.Call(this, fd);
        }
        friendData = fd;
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (m_Hook_UpdateUI != null)
        {
            m_Hook_UpdateUI.Call(this);
            return;
        }
        if (m_Fix_UpdateUI != null)
        {
            m_Fix_UpdateUI.Call(this);
        }
        // friendData must already be set by SetData; the sprite path is built from the member's
        // iconid.
        img_Head.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + friendData.iconid + ".png");
        txt_Name.text = friendData.name;
        txt_Identity.text = string.Empty;
        // Status 0 shows the mask and 1 to 3 hide it; any other value leaves the mask as it was.
        switch (friendData.status)
        {
            case 0:
                obj_Mask.SetActive(true);
                break;
            case 1:
                obj_Mask.SetActive(false);
                break;
            case 2:
                obj_Mask.SetActive(false);

                break;
            case 3:
                obj_Mask.SetActive(false);

                break;
        }
    }
}
