/// <summary>The event group the player entered the match from (30: event match, 1000: guide), set by the lobby.</summary>
public static class EventCenterManager
{
    public static int current_group;
}
