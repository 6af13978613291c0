/*
 * Peer contract: take raw byte messages, handle removal, send, disconnect, process decoded
 * packets.
 */
namespace FreeNet
{
    public interface IPeer
    {
        void on_message(Const<byte[]> buffer);
        void on_removed();
        void send(PacketBufferWrapper msg);
        void disconnect();
        void process_user_operation(FB.Network.Packet msg);
    }
}
