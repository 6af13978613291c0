using System.IO;
using ProtoBuf;

namespace FB.Network
{
    /// <summary>
    /// Writes framed packets (see Packet) to a stream, counting what it sent.
    /// </summary>
    public class PacketWriter
    {
        Stream stream;
        public int totalBytes;
        public int totalPackets;

        public PacketWriter(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Writes bytes that already carry their own framing; null writes nothing.
        /// </summary>
        public void RawWrite(byte[] bytes)
        {
            if (bytes == null)
                return;
            lock (this)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                totalBytes += bytes.Length;
                totalPackets++;
            }
        }

        public void Write(PacketID packetID, uint channel, IExtensible message)
        {
            RawWrite(Packet.Encode(packetID, channel, message, true));
        }
    }
}
