/*
 * TeamReadyCustomMode, a View, forwards the actions of the custom-mode team panel to Lua as named
 * Game.EventSendMessage events. Each method sends one event, and OnSuccessExchangePos passes its
 * integer through unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaFramework;
using Holoville.HOTween;

public class TeamReadyCustomMode : View {
    public void ExistCustomMode()
    {
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_ExitCustomMode");
    }

    public void ResetInvitePos()
    {
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_ResetInvitePos");
    }

    public void OnSuccessExchangePos(int ifexchange)
    {
        Util.CallMethod("Game", "EventSendMessage", "TeamReady_ExchangePos", ifexchange);
    }

    public void ApplyCountDown()
    {
         Util.CallMethod("Game", "EventSendMessage", "TeamReady_ApplyCountDown");
    }
}
