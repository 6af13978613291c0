using System;
using System.Collections;
using System.Collections.Generic;
using FB.Network;

namespace FB
{
    /// <summary>
    /// Static entry to the messenger that MessengerManager holds for the current mode.
    /// </summary>
    public static class Messenger
    {
        public static float m_fLatency;

        static IMessenger current { get { return MessengerManager.Instance.current; } }

        public static bool IsConnected()
        {
            return current != null && current.IsConnected();
        }

        public static void Send<T>(uint channel, T obj) where T : class
        {
            current.Send<T>(channel, obj);
        }

        public static T Receive<T>(uint channel) where T : class
        {
            return current.Receive<T>(channel);
        }

        /// <summary>
        /// A coroutine that waits until a T arrives on the channel and hands it to res.
        /// </summary>
        public static IEnumerator Receive<T>(uint channel, Action<T> res) where T : class
        {
            T obj;
            while ((obj = Receive<T>(channel)) == null)
                yield return null;
            res(obj);
        }

        public static void Subscribe(uint channel)
        {
            current.Subscribe(channel);
        }

        public static void ReadAll(List<Packet> pool)
        {
            current.ReadAll(pool);
        }
    }
}
