/*
 * Message id for a shoot cancel, the same number as MsgEvent.ShootCancel.
 */
namespace FB
{
    public enum MsgID : uint
    {
        PLAY_SHOOT_CANCEL = 11000,
    }
}
