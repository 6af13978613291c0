/*
 * Wraps one instantiated emoji prefab for a chat line, together with its Image, its parsed emoji
 * data and the index of the animation frame it shows. AddEmoji loads the prefab asynchronously and
 * fills the cell from EmojiMgr. It shows the first frame and adds the cell to the front of
 * ChatUIMgr.emojiList, then passes it to the caller's callback. Each method first checks its
 * static Lua functions: when the hook is set it replaces the C# body, and the other one runs just
 * before that body.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using LuaInterface;

public class EmojiChatUI
{

    public GameObject selfObj;
    public Image emoji_image;
    public EmojiMgr.EmojiInfo eInfo;

    /// <summary>
    /// Index into eInfo.frameNames of the sprite now shown; EmojiSystem advances it and wraps it to
    /// zero.
    /// </summary>
    public int frameTicker;

    private static LuaFunction m_Hook_AddEmoji = null;
    private static LuaFunction m_Fix_AddEmoji = null;
    private static LuaFunction m_Hook_Destroy = null;
    private static LuaFunction m_Fix_Destroy = null;

    public static void AddEmoji(string eId, GameObject parent, Action<EmojiChatUI> func)
    {
        if (m_Hook_AddEmoji != null)
        {
            m_Hook_AddEmoji.Call(new object[] { eId, parent, func });
            return;
        }
        if (m_Fix_AddEmoji != null)
        {
            m_Fix_AddEmoji.Call(new object[] { eId, parent, func });
        }
        AssetBundleLoader.LoadPrefab("Assets/FBLobby/Prefabs/GameChat/Emoji.prefab", delegate (UnityEngine.Object[] objs)
        {
            if (objs != null && objs.Length > 0)
            {
                GameObject prefab = UnityEngine.Object.Instantiate(objs[0]) as GameObject;
                EmojiChatUI newCell = new EmojiChatUI();
                newCell.selfObj = prefab;
                newCell.emoji_image = prefab.GetComponent<Image>();
                newCell.eInfo = EmojiMgr.GetEmojiInfo(eId);
                newCell.emoji_image.sprite = EmojiMgr.GetSprite(newCell.eInfo.id, newCell.eInfo.frameNames[0]);
                newCell.emoji_image.GetComponent<RectTransform>().sizeDelta = new Vector2(newCell.eInfo.size.x, newCell.eInfo.size.y);
                ChatUIMgr.emojiList.AddFirst(newCell);
                func(newCell);
            }
        }, null, false);

    }
    public void Destroy()
    {
        if (m_Hook_Destroy != null)
        {
            m_Hook_Destroy.Call(new object[] { this });
            return;
        }
        if (m_Fix_Destroy != null)
        {
            m_Fix_Destroy.Call(new object[] { this });
        }
        // Only the references are dropped. Destroying selfObj and removing the cell from
        // ChatUIMgr.emojiList are left to the caller, as FBChatText.ClearEmoji does.
        selfObj = null;
        emoji_image = null;
        eInfo = null;
        frameTicker = 0;
    }
}
