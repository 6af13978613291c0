using System;
using System.IO;
using System.Text;
using ProtoBuf;

namespace FB.Network
{
    /// <summary>
    /// One message on the wire: a 2-byte big-endian size of what follows, then the header (2-byte
    /// message id and 4-byte channel, both big-endian), then the protobuf-net body. The TCP raw
    /// login line uses the same size prefix with a plain ASCII body.
    /// </summary>
    public class Packet
    {
        public const int SIZE_LENGTH = 2;
        public const int HEADER_LENGTH = 6;

        public ushort messageID;
        public uint channel;
        public IExtensible message;
        public byte[] body;
        public double time;

        public Packet(ushort messageID, int channel, IExtensible message)
        {
            this.messageID = messageID;
            this.channel = (uint)channel;
            this.message = message;
        }

        public Packet(ushort messageID, uint channel, byte[] body)
        {
            this.messageID = messageID;
            this.channel = channel;
            this.body = body;
        }

        public static byte[] StringToByte(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// withSize false leaves out the 2-byte size, for a transport that keeps message bounds.
        /// A frame larger than 65535 bytes cannot be sized and gives null.
        /// </summary>
        public static byte[] Encode(PacketID packetID, uint channel, IExtensible message, bool withSize)
        {
            MemoryStream body = new MemoryStream();
            Serializer.NonGeneric.Serialize(body, message);
            int size = HEADER_LENGTH + (int)body.Length;
            if (size > ushort.MaxValue)
                return null;
            MemoryStream ms = new MemoryStream();
            if (withSize)
            {
                ms.WriteByte((byte)(size >> 8));
                ms.WriteByte((byte)size);
            }
            ms.WriteByte((byte)((ushort)packetID >> 8));
            ms.WriteByte((byte)packetID);
            for (int shift = 24; shift >= 0; shift -= 8)
                ms.WriteByte((byte)(channel >> shift));
            body.WriteTo(ms);
            return ms.ToArray();
        }

        /// <summary>
        /// Reads one frame without its size prefix. The body is decoded at once when the message
        /// id names a known type, so readers of packet.message find it filled.
        /// </summary>
        public static Packet Decode(byte[] data, int offset, int count)
        {
            if (count < HEADER_LENGTH)
                return null;
            ushort id = (ushort)((data[offset] << 8) | data[offset + 1]);
            uint channel = (uint)((data[offset + 2] << 24) | (data[offset + 3] << 16) | (data[offset + 4] << 8) | data[offset + 5]);
            byte[] body = new byte[count - HEADER_LENGTH];
            Buffer.BlockCopy(data, offset + HEADER_LENGTH, body, 0, body.Length);
            Packet packet = new Packet(id, channel, body);
            Type type = Message.ToType((PacketID)id);
            if (type != null)
                packet.ToObj(type);
            return packet;
        }

        public T ToObj<T>() where T : class
        {
            return ToObj(typeof(T)) as T;
        }

        public object ToObj(Type type)
        {
            if (message == null && body != null)
                message = (IExtensible)Serializer.NonGeneric.Deserialize(type, new MemoryStream(body));
            return message;
        }
    }
}
