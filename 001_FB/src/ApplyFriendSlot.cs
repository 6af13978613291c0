/*
 * A UI row for one pending friend request. SetData stores the request and fills in the name,
 * level, head icon and rank. AgreeAddFriend and RefuseAddFriend send a reply through FBGameFriend,
 * with OnSuccessReply as the callback. Each of the five methods first checks its static Lua
 * fields: a Hook is called with the instance and the method returns, while a Fix is called and the
 * C# body still runs. When the reply arrives, the row updates the pending and friend lists and
 * destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;


public class ApplyFriendSlot : MonoBehaviour
{
    public Text friendName;
    public Text friendLv;
    public Image icon;
    public Image img_rank_icon;
    public Text txt_rank_name;

    private FriendData data;
    /// <summary>
    /// Reply code sent with the request: 0 until a button is pressed, then 1 for agree or 2 for
    /// refuse.
    /// </summary>
    private int curReply=0;

    private static LuaInterface.LuaFunction m_Hook_SetData = null;
    private static LuaInterface.LuaFunction m_Fix_SetData;
    private static LuaInterface.LuaFunction m_Hook_UpdateUI;
    private static LuaInterface.LuaFunction m_Fix_UpdateUI;
    private static LuaInterface.LuaFunction m_Hook_AgreeAddFriend;
    private static LuaInterface.LuaFunction m_Fix_AgreeAddFriend;
    private static LuaInterface.LuaFunction m_Hook_RefuseAddFriend;
    private static LuaInterface.LuaFunction m_Fix_RefuseAddFriend;
    private static LuaInterface.LuaFunction m_Hook_OnSuccessReply;
    private static LuaInterface.LuaFunction m_Fix_OnSuccessReply;

    public void SetData(FriendData data_)
    {
        if (m_Hook_SetData != null)
        {
            m_Hook_SetData.Call(new object[] { this, data_ });
            return;
        }
        if (m_Fix_SetData != null)
        {
            m_Fix_SetData.Call(new object[] { this, data_ });
        }
        // The field must be set before UpdateUI, which reads every displayed value from it.
        data = data_;
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (m_Hook_UpdateUI != null)
        {
            m_Hook_UpdateUI.Call(new object[] { this });
            return;
        }
        if (m_Fix_UpdateUI != null)
        {
            m_Fix_UpdateUI.Call(new object[] { this });
        }
        friendName.text = data.name;
        friendLv.text = "Lv." + data.level.ToString();
        icon.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + data.iconid + ".png");

        DivisionData divisionData = DivisionDataManager.instance.GetDivisionDataByStage(data.rank_stage);
        // An unknown stage hides the rank icon, and txt_rank_name keeps whatever text it already
        // had.
        if (divisionData == null)
        {
            img_rank_icon.gameObject.SetActive(false);//playerinfo数据不存的stage默认成新手不上船
        }
        else
        {
            txt_rank_name.text = divisionData.name;
        }

        // The sprite is assigned even when the icon was hidden above.
        img_rank_icon.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/gamerank/Rankmatch_Step_" + data.rank_stage);
    }

	//点击 同意
    public void AgreeAddFriend()
    {
        if (m_Hook_AgreeAddFriend != null)
        {
            m_Hook_AgreeAddFriend.Call(new object[] { this });
            return;
        }
        if (m_Fix_AgreeAddFriend != null)
        {
            m_Fix_AgreeAddFriend.Call(new object[] { this });
        }
        curReply = 1;
        // The reply parameter is a query-string fragment; a uid of 1234 gives "&fuid=1234".
        string parameter = "&fuid=";
        parameter += data.uid;
        FBGameFriend.instance.HandleReplyFriendApply(parameter, curReply,OnSuccessReply);
    }

    //点击 拒绝
    public void RefuseAddFriend()
    {
        if (m_Hook_RefuseAddFriend != null)
        {
            m_Hook_RefuseAddFriend.Call(new object[] { this });
            return;
        }
        if (m_Fix_RefuseAddFriend != null)
        {
            m_Fix_RefuseAddFriend.Call(new object[] { this });
        }
        curReply = 2;
        string parameter = "&fuid=";
        parameter += data.uid;
        FBGameFriend.instance.HandleReplyFriendApply(parameter, curReply,OnSuccessReply);
    }


    private void OnSuccessReply(string text)
    {
        if (m_Hook_OnSuccessReply != null)
        {
            m_Hook_OnSuccessReply.Call(new object[] { this, text });
            return;
        }
        if (m_Fix_OnSuccessReply != null)
        {
            m_Fix_OnSuccessReply.Call(new object[] { this, text });
        }
        // Unity's overloaded == treats a destroyed component as null, so this stops the work if
        // the row was destroyed before the reply arrived; any Fix has already run by then.
        if (this == null)
            return;

        int uid = 0;
        bool success=false;
        LitJson.JsonReader jsonReader = new LitJson.JsonReader(text);
        // Tokens are scanned until the first ArrayEnd, so properties after that token are never
        // read.
        while (jsonReader.Read())
        {
            if ("ArrayEnd" == jsonReader.Token.ToString())
            {
                break;
            }
            if (("PropertyName" == jsonReader.Token.ToString()))
            {
                if (JsonUtil.IsPropertyName(jsonReader, "uid"))
                {
                    uid = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "success"))//通用的 
                {
                    // Only a value of exactly 1 counts as success, and a reply without the key
                    // stays false.
                    success = JsonUtil.GetValueInt(jsonReader) == 1;
                }
            }
        }

        // The request leaves the pending list whatever the result; the IsFriend check keeps a
        // successful reply from adding the same user to the friend list twice.
        FBGameFriend.instance.applyFriendList.Remove(data);
        if (success && !UsersDataManager.instance.IsFriend(data.uid))
        {
            UsersDataManager.instance.friendList.Add(data);//更新
        }
        Destroy(gameObject);
        
    }
}
