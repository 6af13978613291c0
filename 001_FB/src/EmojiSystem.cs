/*
 * Animates the emoji cells of the FBChatText on the same GameObject. Once that text has drawn its
 * emojis, every sixteenth Update call advances each cell's frameTicker, wraps it past the last
 * frame name, and assigns the matching sprite from EmojiMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LuaInterface;

public class EmojiSystem : MonoBehaviour
{

    int count = 0;
    FBChatText chatText;

    private static LuaFunction m_Hook_Update = null;
    private static LuaFunction m_Fix_Update = null;

    void Awake()
    {
        chatText = this.GetComponent<FBChatText>();
    }
    public void Update()
    {
        if (m_Hook_Update != null)
        {
            m_Hook_Update.Call(new object[] { this });
            return;
        }
        if (m_Fix_Update != null)
        {
            m_Fix_Update.Call(new object[] { this });
        }
        if(this.chatText != null)
        {
            if (this.chatText.hasDrawnEmoji)
            {
                // count climbs from 1 and resets on reaching 16, so frames change once per 16
                // Update calls, which is about 3.75 times a second at 60 fps.
                count++;
                if (count < 16)
                {
                    return;
                }
                count = 0;

                foreach(EmojiChatUI eui in chatText.drawEmojiList)
                {
                    EmojiMgr.EmojiInfo info = eui.eInfo;
                    if (info != null)
                    {
                        eui.frameTicker++;

                        // With 4 frame names the ticker goes 1, 2, 3, then 4 wraps back to 0.
                        if (eui.frameTicker >= info.frameNames.Count)
                        {
                            eui.frameTicker = 0;
                        }
                        eui.emoji_image.sprite = EmojiMgr.GetSprite(info.id, info.frameNames[eui.frameTicker]);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("EmojiSystem:emojiInfo is null");
                    }
                }
                
            }
        }
        
    }

}
