namespace FB
{
    /// <summary>Channels of the host's requests.</summary>
    public static class MsgEvent
    {
        public const uint ShootCancel = 11000u;
    }
}
