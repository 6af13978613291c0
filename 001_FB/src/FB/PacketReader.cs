using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FB.Network
{
    /// <summary>
    /// Cuts received bytes into packets (see Packet) and queues them until Read or PopAll takes
    /// them. Over TCP a background thread feeds it from the stream, and the first frame is the
    /// server's plain answer to the raw login; over ENet the messenger pushes each datagram.
    /// </summary>
    public class PacketReader
    {
        public static bool loginSuccess;

        public int totalBytes;
        public int totalPackets;

        ThreadSafeStopwatch watch;
        Action onReadFail;
        bool waitLoginAnswer;
        byte[] buffer = new byte[4096];
        int length;
        List<Packet> queue = new List<Packet>();

        public PacketReader(ThreadSafeStopwatch watch)
        {
            this.watch = watch;
        }

        public PacketReader(Stream stream, ThreadSafeStopwatch watch, Action onReadFail)
        {
            this.watch = watch;
            this.onReadFail = onReadFail;
            waitLoginAnswer = true;
            loginSuccess = false;
            Thread thread = new Thread(() => ReadLoop(stream));
            thread.IsBackground = true;
            thread.Start();
        }

        void ReadLoop(Stream stream)
        {
            byte[] chunk = new byte[4096];
            try
            {
                int n;
                while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
                    PushData(chunk, 0, n);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (IOException e) when (e.InnerException is SocketException se
                && (se.SocketErrorCode == SocketError.OperationAborted || se.SocketErrorCode == SocketError.Interrupted))
            {
                // The messenger closed the socket itself (Close, reconnect): not a read failure.
                return;
            }
            catch (Exception)
            {
            }
            if (onReadFail != null)
                onReadFail();
        }

        public void PushData(byte[] data, int offset, int count)
        {
            lock (queue)
            {
                if (length + count > buffer.Length)
                    Array.Resize(ref buffer, Math.Max(buffer.Length * 2, length + count));
                Buffer.BlockCopy(data, offset, buffer, length, count);
                length += count;
                totalBytes += count;
                int start = 0;
                try
                {
                    while (length - start >= Packet.SIZE_LENGTH)
                    {
                        int size = (buffer[start] << 8) | buffer[start + 1];
                        if (length - start - Packet.SIZE_LENGTH < size)
                            break;
                        int body = start + Packet.SIZE_LENGTH;
                        start = body + size;
                        if (waitLoginAnswer)
                        {
                            waitLoginAnswer = false;
                            loginSuccess = Encoding.ASCII.GetString(buffer, body, size) == "loginsucc";
                            if (!loginSuccess && onReadFail != null)
                                onReadFail();
                            continue;
                        }
                        Packet packet = Packet.Decode(buffer, body, size);
                        if (packet == null)
                            continue;
                        packet.time = watch.ElapsedSeconds();
                        queue.Add(packet);
                        totalPackets++;
                    }
                }
                finally
                {
                    // A frame that fails to decode is consumed all the same; the next push goes on after it.
                    length -= start;
                    Buffer.BlockCopy(buffer, start, buffer, 0, length);
                }
            }
        }

        /// <summary>
        /// Takes the oldest queued packet with this channel and id, or returns null.
        /// </summary>
        public Packet Read(uint channel, PacketID packetID)
        {
            lock (queue)
            {
                int index = queue.FindIndex(p => p.channel == channel && p.messageID == (ushort)packetID);
                if (index < 0)
                    return null;
                Packet packet = queue[index];
                queue.RemoveAt(index);
                return packet;
            }
        }

        public T Read<T>(uint channel, PacketID packetID) where T : class
        {
            Packet packet = Read(channel, packetID);
            return packet == null ? null : packet.ToObj<T>();
        }

        public void PopAll(List<Packet> pool)
        {
            lock (queue)
            {
                pool.AddRange(queue);
                queue.Clear();
            }
        }
    }
}
