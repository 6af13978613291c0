/// <summary>
/// Names of the lobby's match messages that views register for (RegisterMessage) and that are
/// passed on to Lua. FB.Messenger is the match's network facade, a different class.
/// </summary>
public static class Messenger
{
    public const string Match_invalid_content = "Match_invalid_content";
    public const string Match_marquee_contxt = "Match_marquee_contxt";
    public const string Match_3V3Slot_Panel_SetPlayerConnect = "Match_3V3Slot_Panel_SetPlayerConnect";
    public const string Match_3V3Slot_Panel_SetPlayerSlot = "Match_3V3Slot_Panel_SetPlayerSlot";
}
