/*
 * Relays two 3v3 match slot messages from the messaging system to the Lua side, by calling
 * Game.EventSendMessage with the message name and body. The slot registers for these messages in
 * Awake and removes them in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class FEMatch3V3PanelSlot : View
{
    /// <summary>
    /// A new list is built on each access, so registration and removal receive equal but separate
    /// lists.
    /// </summary>
    private List<string> MessageList
    {
        get
        {
            return new List<string>
            {
                Messenger.Match_3V3Slot_Panel_SetPlayerConnect,
                Messenger.Match_3V3Slot_Panel_SetPlayerSlot,
            };
        }
    }
    /// <summary>
    /// Slot position that is sent to Lua with player connect messages; it is set on the component,
    /// not by this code.
    /// </summary>
    public int index;

    void OnDestroy()
    {
        RemoveMessage(this, MessageList);
    }

    void OnEnable() { }

    void Awake()
    {
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }

    public override void OnMessage(IMessage message)
    {
        var name = message.Name;
        var body = message.Body;

        switch (name)
        {
            // The connect body must be an int and the slot body a ReadyUserInfo; any other type
            // makes the cast throw InvalidCastException. Only the connect message carries index.
            case Messenger.Match_3V3Slot_Panel_SetPlayerConnect:
                LuaFramework.Util.CallMethod("Game", "EventSendMessage",
                    new object[] { Messenger.Match_3V3Slot_Panel_SetPlayerConnect, (int)body, index});
                break;

            case Messenger.Match_3V3Slot_Panel_SetPlayerSlot:
                LuaFramework.Util.CallMethod("Game", "EventSendMessage",
                    new object[] { Messenger.Match_3V3Slot_Panel_SetPlayerSlot,
                    (MatchManager.ReadyUserInfo)body });

                break;
        }
    }

}
