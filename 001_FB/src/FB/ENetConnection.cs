/*
 * Wraps a single ENet client host and one peer, and drives the connection from a Unity coroutine.
 * Init creates the host, DoConnect resolves the address and opens the peer, and Connect runs two
 * polling phases. In the first phase, events move the status through Connecting and HandShaking,
 * and the status becomes Connected once a "handshake" payload arrives. In the second phase,
 * received payloads go to the onMessage callback. Loop is the single place that pulls events from
 * the native host and hands them to whichever dispatcher the current phase supplies. Every status
 * change goes through the status property, which notifies the onStatusChanged listener.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using ENET;

namespace FB {
public class ENetConnection
{
    /// <summary>
    /// Normal progression is None, Connecting, HandShaking, Connected, then Disconnected, and back
    /// to None when the Connect coroutine exits.
    /// </summary>
    public enum Status
    {
        None,
        Connecting,
        HandShaking,
        Connected,
        Disconnected
    }

    /// <summary>
    /// Returning false tells Loop to stop draining events for the current call.
    /// </summary>
    private delegate bool EventDispather(ENetEventType type, byte[] data, int length, byte channelID);
    public delegate void MessageDispatcher(byte[] data, int length, byte channelID);
    public delegate void StatusDispather(Status status);

    private Status _status = Status.None;
    /// <summary>
    /// Static, so enet_initialize is attempted at most once per process, whatever the number of
    /// connections.
    /// </summary>
    private static bool enet_inited = false;

    private bool inited = false;
	private ENetAddress address = new  ENetAddress ();
	private IntPtr host = IntPtr.Zero;
    public static string handshake = "handshake";

    private string hostName = "";
    private ushort port = 0;

    private IntPtr peer = IntPtr.Zero;
    public static uint receiveBufferSize = 16*1024;
    /// <summary>
    /// One buffer is reused for every received packet of up to 16 KiB, so listeners must copy any
    /// bytes they keep after the callback returns.
    /// </summary>
    private byte[] receiveBuffer = new byte[receiveBufferSize];

    private MessageDispatcher _onMessage = null;
    private StatusDispather _onStatusChanged = null;

    private bool useRangeCoder = true;
    private uint rangeCoderCompressFlag;

    public ENetConnection(bool useRangeCoder, uint flag)
    {
        this.useRangeCoder = useRangeCoder;
        this.rangeCoderCompressFlag = flag;
    }

    /// <summary>
    /// The listener fires only on a real change. Setting None also clears the peer handle, so
    /// Disconnect and Send treat the connection as having no peer. Exceptions thrown by the
    /// listener are swallowed.
    /// </summary>
    private Status status
    {
		get {
			return _status;
		}
		set {
            if (_status != value) {
                _status = value;
                if (_status == Status.None) {
                    peer = IntPtr.Zero;
                }
                if (_onStatusChanged != null) {
                    try {
                        _onStatusChanged(value);
                    } catch (Exception e) {}
                }
            }
        }
    }

    public bool Connected {
        get {
            return (status == Status.Connected);
        }
    }

    public bool Disconnected {
        get {
            return (status == Status.Disconnected);
        }
    }

    /// <summary>
    /// The address is marshalled to unmanaged memory because enet_address_set_host writes the
    /// resolved host through a pointer. A non-zero return means resolution failed. The unmanaged
    /// copy is freed once enet_host_connect has consumed it.
    /// </summary>
    private bool DoConnect(string hostName, ushort port, uint channelCount = 1)
    {
        address.port = port;
        IntPtr address_ = Marshal.AllocHGlobal(Marshal.SizeOf(address));
        Marshal.StructureToPtr(address, address_, false);
        int ret = ENetWrapper.enet_address_set_host(address_, hostName);
        if (ret != 0)
        {
            Marshal.FreeHGlobal(address_);
            return false;
        }
        peer = ENetWrapper.enet_host_connect(host, address_, new IntPtr(channelCount), 0);
        Marshal.FreeHGlobal(address_);
        if (peer == IntPtr.Zero)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// While Connected or HandShaking, the disconnect is graceful, and Disconnected is set later by
    /// the DISCONNECT event in Loop. In any other state, the peer is dropped at once and the status
    /// is set directly, unless it is None. The method always returns true.
    /// </summary>
    public bool Disconnect()
    {
        if (peer != IntPtr.Zero) {
            if (status == Status.Connected || status == Status.HandShaking) {
                ENetWrapper.enet_peer_disconnect(peer, 0);
            } else {
                 ENetWrapper.enet_peer_disconnect_now(peer, 0);
                 if (status != Status.None) {
                    status = Status.Disconnected;
                 }
            }
        }
        return true;
    }

    public void setRemoteAddress(string hostName, ushort port)
    {
       this.hostName = hostName;
        this.port = port;
    }

    public MessageDispatcher onMessage
    {
        set {
            _onMessage = value;
        } 
    }

    public StatusDispather onStatusChanged
    {
        set {
            _onStatusChanged = value;
        }
    }

    /// <summary>
    /// Must run as a coroutine. It does nothing if Init fails or the address cannot be resolved.
    /// The coroutine ends with status None after the Connected phase finishes.
    /// </summary>
    public IEnumerator Connect ()
    {
        if (!Init())
        {
            yield break;
        }

        // Waits frame by frame until any earlier Connect run has finished and reset the status to
        // None.
        while (status != Status.None) {
            Disconnect();
            yield return null;
        }

        if (!DoConnect(hostName, port)) 
        {
            yield break;
        }

        status = Status.Connecting;
        // Returning false on NONE or DISCONNECT ends the current Loop call. A CONNECT event only
        // advances from Connecting, so a repeated event does not move the status back.
        EventDispather connectingDispatcher = delegate(ENetEventType type, byte[] data, int length, byte channelID)
        {
            switch (type)
            {
            case ENetEventType.ENET_EVENT_TYPE_CONNECT:
                if (status == Status.Connecting) {
                    status = Status.HandShaking;
                }
                return true;
            case ENetEventType.ENET_EVENT_TYPE_DISCONNECT:
                status = Status.Disconnected;
                return false;
            case ENetEventType.ENET_EVENT_TYPE_NONE:
                return false;
            case ENetEventType.ENET_EVENT_TYPE_RECEIVE:
                // The payload is compared as ASCII text. Any other message received before it is
                // ignored.
                string s = Encoding.ASCII.GetString(data, 0, length);
                if (s == handshake)
                {
                    status = Status.Connected;
                    return false;
                }
                break;
            }
            return true;
        };
        while (status == Status.Connecting || status == Status.HandShaking) {
            yield return null;
            Loop(connectingDispatcher);
        }
        // CONNECT events are ignored here. Receives are forwarded to onMessage, and its exceptions
        // are swallowed so one bad message does not end polling.
        EventDispather connectedDispatcher = delegate(ENetEventType type, byte[] data, int length, byte channelID)
        {
            switch (type)
            {
                case ENetEventType.ENET_EVENT_TYPE_CONNECT:
                    break;
                case ENetEventType.ENET_EVENT_TYPE_DISCONNECT:
                    status = Status.Disconnected;
                    return false;
                case ENetEventType.ENET_EVENT_TYPE_RECEIVE:
                    if (_onMessage != null) {
                        try {
                            _onMessage(data,length, channelID);
                        } catch (Exception e) {
                                    }
                        }
                    break;
                case ENetEventType.ENET_EVENT_TYPE_NONE:
                    return false;
            }
            return true;
        };

        // Services the host twice per frame, once at the frame start and once after rendering,
        // which reduces how long incoming packets wait.
        while (status == Status.Connected) {
            yield return null;
            Loop(connectedDispatcher);

            yield return new WaitForEndOfFrame();
            Loop(connectedDispatcher);
        }
        status = Status.None;
    }

    /// <summary>
    /// Can be called repeatedly. Once a host exists and compression is set up, later calls return
    /// true without creating a new host.
    /// </summary>
    public bool Init ()
    {
        if (!enet_inited)
        {
            int ret = ENetWrapper.enet_initialize();
            enet_inited = true; //enet_initialize 모바일에서 실패함. 일단 무시
        }
        if (inited)
            return true;
        // Creates a client-only host with no bound address, one peer slot and one channel. Zero
        // bandwidth limits mean unlimited in ENet.
        host = ENetWrapper.enet_host_create(IntPtr.Zero, new IntPtr(1), new IntPtr(1), 0, 0);
        if (host == IntPtr.Zero) {
            return false;
        }
        if (useRangeCoder) {
            int ret = ENetWrapper.enet_host_compress_with_range_coder(host, rangeCoderCompressFlag);
            if (ret != 0) {
                return false;
            }
        }
        inited = true;
        return true;
    }

    /// <summary>
    /// Resets inited so the next Init builds a new host. The static enet_inited flag is left as it
    /// is.
    /// </summary>
    public void Finallize ()
    {
        if (peer != IntPtr.Zero) {
             ENetWrapper.enet_peer_disconnect_now(peer, 0);
             peer = IntPtr.Zero;
        }
        if (host != IntPtr.Zero) {
            ENetWrapper.enet_host_destroy(host);
            host = IntPtr.Zero;
            inited = false;
        }
    }

    /// <summary>
    /// The unmanaged event block is allocated on the first Loop call and reused for every later
    /// call.
    /// </summary>
    ENetEvent ev = new ENetEvent ();
    IntPtr evPtr = IntPtr.Zero;
    /// <summary>
    /// Services the host without blocking, which is a zero timeout. It then drains queued events
    /// with enet_host_check_events until none remain or the dispatcher returns false. It returns
    /// false only when the first service call reports no event or an error.
    /// </summary>
    bool Loop(EventDispather dispatcher)
    {
        if (evPtr == IntPtr.Zero) {
            evPtr = Marshal.AllocHGlobal(Marshal.SizeOf(ev));
        }
        int res = 0;
        res = ENetWrapper.enet_host_service(host, evPtr, 0);
        if (res <= 0)
            return false;
        while (res > 0) {
            ev = ((ENetEvent)(Marshal.PtrToStructure(evPtr, typeof(ENetEvent))));
            // An event for a different peer stops the drain for this call.
            if (ev.peer != peer && peer != IntPtr.Zero) {
                break;
            }
            switch (ev.type)
            {
                case ENetEventType.ENET_EVENT_TYPE_RECEIVE:
                    ENetPacket packet = ((ENetPacket)(Marshal.PtrToStructure(ev.packet, typeof(ENetPacket))));
                    byte[] buffer;
                    // For example, a 20000-byte packet exceeds the 16384-byte shared buffer, so it
                    // gets its own array.
                    if ((int)packet.dataLength > receiveBuffer.Length) {
                        buffer = new byte[(int)packet.dataLength];
                    } else {
                        buffer = receiveBuffer;
                    }
                    Marshal.Copy(packet.data, buffer, 0, (int)packet.dataLength);
                    bool ret = dispatcher(ev.type, buffer, (int)packet.dataLength, ev.channelID);
                    // The native packet is released right after dispatch, which is why its bytes
                    // are copied out first.
                    ENetWrapper.enet_packet_destroy(ev.packet);
                    if (!ret) {
                        return true;
                    }
                    break;
                case ENetEventType.ENET_EVENT_TYPE_NONE:
                case ENetEventType.ENET_EVENT_TYPE_CONNECT:
                case ENetEventType.ENET_EVENT_TYPE_DISCONNECT:
                    if (!dispatcher(ev.type, null, 0, 0)) {
                        return true;
                    }
                    break;
            }
            res = ENetWrapper.enet_host_check_events(host, evPtr);
        }
        return true;
    }

    public bool Send(byte[] data, byte channel = 0)
    {
        return Send(data, data.Length, channel);
    }

    /// <summary>
    /// Refuses to send unless Connected with a live peer. The bytes are copied to unmanaged memory
    /// for enet_packet_create, and that memory is freed after the send. It returns true only when
    /// enet_peer_send reports 0.
    /// </summary>
    public bool Send(byte[] data, int length, byte channel = 0)
    {
        if (status != Status.Connected || peer == IntPtr.Zero)
        {
            return false;
        }
        IntPtr output = Marshal.AllocHGlobal(length);
        Marshal.Copy(data, 0, output, length);
        // Flag value 1 is passed unchanged to enet_packet_create.
        IntPtr packet = ENetWrapper.enet_packet_create(output, new IntPtr(length), 1u);
        int ret = ENetWrapper.enet_peer_send(peer, channel, packet);
        Marshal.FreeHGlobal(output);
        return (ret == 0);
    }
}
}
