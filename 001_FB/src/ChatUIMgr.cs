/*
 * Holds one static linked list shared by all emoji chat cells.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChatUIMgr
{
    public static LinkedList<EmojiChatUI> emojiList = new LinkedList<EmojiChatUI>();
}
