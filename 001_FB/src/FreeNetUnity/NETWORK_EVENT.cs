/*
 * Connection events stored as bytes, numbered 0 to 2, connected being default.
 */
namespace FreeNetUnity
{
    public enum NETWORK_EVENT : byte
    {
        connected = 0,    // 접속 완료.
        disconnected = 1,
        end = 2,
    }
}
