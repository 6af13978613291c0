/*
 * Interface whose implementers send strings and heartbeats, close, and report connection state.
 */
using UnityEngine;

public interface ICHMessenger
{
    void Close();
    void OnDisconnect();
    bool IsConnected();
    void SendMsg(string message);

    void SendHeartBeat();
}
