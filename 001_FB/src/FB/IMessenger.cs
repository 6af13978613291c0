/*
 * Messaging over numbered channels: send and receive typed objects, subscribe, read packets into a
 * caller's list, and register connect or join-failure callbacks.
 */
using System;
using System.Collections.Generic;
using FB.Network;

namespace FB
{
    public interface IMessenger
    {
        bool IsConnected();
        void Send<T>(uint channel, T obj) where T : class;
        T Receive<T>(uint channel) where T : class;
        void Subscribe(uint channel);
        void ReadAll(List<Packet> pool);
        void SetOnConnected(Action onConnected);
        void SetOnJoinFail(Action onJoinFail);
        void EndConnection();
    }
}
