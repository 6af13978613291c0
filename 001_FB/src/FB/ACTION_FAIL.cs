namespace FB
{
    public static class ACTION_FAIL
    {
        public const PendingActionPacket.ActionFailType NONE = PendingActionPacket.ActionFailType.None;
    }
}
