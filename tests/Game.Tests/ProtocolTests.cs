/*
 * Tests the network layer in three ways: TcpMessenger against a server thread inside the test,
 * PacketReader fed a split frame directly, and ENetMessenger against a native ENet host serviced
 * from the test loop. A save and load round trip of the lobby hand-off is also checked. ReadFrame
 * and EnetSend are the server side's helpers. NetSession points the client at the test port and
 * sets the game mode; on dispose it records the peer and character IDs that login set, then
 * restores the global values it found. The messenger tests tick PlayerLoop until IsConnected or a
 * cap, tear down, and only then assert on what each end captured.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System;
using System.Runtime.InteropServices;
using ENET;
using FB;
using FB.Network;
using UnityEngine;
using Xunit;

[Collection("Unity")]
public class ProtocolTests
{
    /// <summary>
    /// Reads one frame: first it fills two bytes as a big-endian length, then it fills a new buffer
    /// of that size and returns it. For example, header {0, 9} gives size 9, and the nine body
    /// bytes are returned. A zero length returns an empty array at once.
    /// </summary>
    static byte[] ReadFrame(NetworkStream s)
    {
        byte[] data = new byte[2];
        for (int got = 0, size = -1; ; )
        {
            got += s.Read(data, got, data.Length - got);
            if (got < data.Length) continue;
            if (size >= 0) return data;
            size = (data[0] << 8) | data[1];
            data = new byte[size];
            got = 0;
        }
    }

    // What a network match needs of the lobby and the scene, put back afterwards for the other tests.
    sealed class NetSession : System.IDisposable
    {
        /// <summary>
        /// These fields are initialised at construction, before the test changes anything, so
        /// Dispose can put the original values back.
        /// </summary>
        readonly FBLobby2Game.GameMode mode = FBLobby2Game.Instance.gameMode;
        readonly uint peerID = Message.Channel.peerID, userCharID = Character.userCharID;
        /// <summary>
        /// A GameManager is created only when none exists, so Dispose destroys only one this
        /// session made.
        /// </summary>
        readonly GameObject gameManager = Singleton<GameManager>.Instance == null ? new GameObject("GameManager", typeof(GameManager)) : null;
        /// <summary>
        /// Filled in by Dispose just before the restore, so asserts after the using block can still
        /// see what login assigned.
        /// </summary>
        public uint loggedPeerID, loggedCharID;

        public NetSession(int port, FBLobby2Game.GameMode multi)
        {
            PlayerPrefs.SetString("NewGameServerIP", "127.0.0.1");
            PlayerPrefs.SetInt("NewGameServerPort", port);
            FBLobby2Game.Instance.gameMode = multi;
        }

        public void Dispose()
        {
            loggedPeerID = Message.Channel.peerID;
            loggedCharID = Character.userCharID;
            FBLobby2Game.Instance.gameMode = mode;
            Message.Channel.peerID = peerID;
            Character.userCharID = userCharID;
            if (gameManager != null) UnityEngine.Object.Destroy(gameManager);
            // Object.Destroy is deferred in Unity, so one tick lets the destroyed objects go
            // before the next test.
            PlayerLoop.Tick();
        }
    }

    // TcpMessenger against a server on 127.0.0.1: the raw login line, "loginsucc", SkyCallBack on
    // 20000, LoginReq answered by LoginRes, then a packet sent once connected; every step framed
    // by Packet and read back by PacketReader's thread.
    [Fact]
    public void TcpMessengerLogsInAndFramesPackets()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string login = null;
        Packet req = null, sent = null;
        var server = new Thread(() =>
        {
            // The server thread's order matches the client's expectations: login line, raw
            // "loginsucc", SkyCallBack on channel 20000, read LoginReq, answer LoginRes with peer
            // 3 and character 12, then read one more packet.
            NetworkStream s = listener.AcceptTcpClient().GetStream();
            login = System.Text.Encoding.ASCII.GetString(ReadFrame(s));
            var writer = new PacketWriter(s);
            // A raw frame built by hand: length {0, 9}, then the nine ASCII bytes of "loginsucc",
            // since this reply is not a Packet.
            writer.RawWrite(new byte[] { 0, 9, (byte)'l', (byte)'o', (byte)'g', (byte)'i', (byte)'n', (byte)'s', (byte)'u', (byte)'c', (byte)'c' });
            writer.Write(PacketID.SKYCALLBACK, 20000, new SkyCallBack { skycallback = true });
            byte[] frame = ReadFrame(s);
            req = Packet.Decode(frame, 0, frame.Length);
            writer.Write(PacketID.LOGINRES, 0, new LoginRes { result = LoginRes.ID.SUCCESS, peerid = 3, charid = 12 });
            frame = ReadFrame(s);
            sent = Packet.Decode(frame, 0, frame.Length);
        });
        server.Start();
        bool connected, answered;
        TcpMessenger messenger;
        var session = new NetSession(((IPEndPoint)listener.LocalEndpoint).Port, FBLobby2Game.GameMode.MULTI_1ON1);
        using (session)
        {
            messenger = new GameObject("TcpMessenger").AddComponent<TcpMessenger>();
            // Up to 500 ticks with 5 ms sleeps for the login exchange to complete.
            for (int i = 0; i < 500 && !messenger.IsConnected(); i++) { PlayerLoop.Tick(); Thread.Sleep(5); }
            connected = messenger.IsConnected();
            if (connected)
                messenger.Send(Message.Channel.THIS_GAME_CLIENT, new LogOut { clientId = 3, reason = 2 });
            answered = server.Join(5000);
            UnityEngine.Object.Destroy(messenger.gameObject);
        }
        listener.Stop();

        Assert.True(connected, messenger.statusLog);
        Assert.StartsWith("login ", login);
        Assert.Equal(FB.GameMode.MULTI_1ON1, ((LoginReq)req.message).gameMode);
        // These read the values NetSession recorded in Dispose, because the restore has already
        // overwritten the globals.
        Assert.Equal(3u, session.loggedPeerID);
        Assert.Equal(12u, session.loggedCharID);
        Assert.True(answered);
        Assert.Equal(1003u, sent.channel);
        Assert.Equal(2u, ((LogOut)sent.message).reason);
    }

    // ENetMessenger pushes each datagram into the reader; a frame split over two pushes still
    // comes out whole, with its message decoded for PacketHandler.
    [Fact]
    public void ENetFramingDecodesForPacketHandler()
    {
        byte[] frame = Packet.Encode(PacketID.LOGINRES, Message.Channel.CHARACTER_SERVER(5), new LoginRes { peerid = 2, charid = 5 }, true);
        var reader = new PacketReader(new ThreadSafeStopwatch());
        // Cutting the frame after three bytes forces PacketReader to hold a partial frame until
        // the second push completes it, yet exactly one packet must come out.
        reader.PushData(frame, 0, 3);
        reader.PushData(frame, 3, frame.Length - 3);
        var pool = new List<Packet>();
        reader.PopAll(pool);
        Packet packet = Assert.Single(pool);
        Assert.Equal(PacketID.LOGINRES, (PacketID)packet.messageID);
        Assert.True(Message.Channel.IS_SERVER(packet.channel));
        Assert.Equal(5u, Message.Channel.CHARACTER_SERVER_TO_CHARID(packet.channel));
        Assert.Equal(2u, ((LoginRes)packet.message).peerid);
    }

    static void EnetSend(IntPtr peer, byte[] data)
    {
        // The bytes are copied to unmanaged memory for enet_packet_create, which copies them into
        // the packet with flag 1 (reliable), so the buffer can be freed right after sending.
        IntPtr buf = Marshal.AllocHGlobal(data.Length);
        Marshal.Copy(data, 0, buf, data.Length);
        ENetWrapper.enet_peer_send(peer, 0, ENetWrapper.enet_packet_create(buf, new IntPtr(data.Length), 1u));
        Marshal.FreeHGlobal(buf);
    }

    // ENetMessenger against an ENet host on 127.0.0.1 (range coder on both ends): handshake, the
    // raw login answered "loginsucc", then SkyCallBack, LoginReq and LoginRes as Packet frames.
    [Fact]
    public void ENetMessengerLogsInOverPacketFrames()
    {
        ushort port;
        // Opening a UDP socket on port 0 finds a free port, which is released when the probe is
        // disposed, before ENet binds it.
        using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            port = (ushort)((IPEndPoint)probe.Client.LocalEndPoint).Port;
        Assert.Equal(0, ENetWrapper.enet_initialize());
        IntPtr address = Marshal.AllocHGlobal(Marshal.SizeOf<ENetAddress>());
        Marshal.StructureToPtr(new ENetAddress { port = port }, address, false);
        ENetWrapper.enet_address_set_host(address, "127.0.0.1");
        // Up to one peer and one channel; bandwidth 0 means unlimited in ENet.
        IntPtr server = ENetWrapper.enet_host_create(address, new IntPtr(1), new IntPtr(1), 0, 0);
        // Compression is turned on to match the client's range coder, or the two ends could not
        // read each other's datagrams.
        ENetWrapper.enet_host_compress_with_range_coder(server, 0);
        IntPtr ev = Marshal.AllocHGlobal(Marshal.SizeOf<ENetEvent>());
        string login = null;
        Packet req = null;
        bool connected;
        ENetMessenger messenger;
        var session = new NetSession(port, FBLobby2Game.GameMode.MULTI_2ON2);
        using (session)
        {
            messenger = new GameObject("ENetMessenger").AddComponent<ENetMessenger>();
            for (int i = 0; i < 2000 && !messenger.IsConnected(); i++)
            {
                PlayerLoop.Tick();
                // Each tick services the host with a 1 ms timeout until no events are left, so one
                // tick can handle several datagrams.
                while (ENetWrapper.enet_host_service(server, ev, 1) > 0)
                {
                    ENetEvent e = Marshal.PtrToStructure<ENetEvent>(ev);
                    if (e.type == ENetEventType.ENET_EVENT_TYPE_CONNECT)
                        EnetSend(e.peer, Packet.StringToByte(ENetConnection.handshake));
                    if (e.type != ENetEventType.ENET_EVENT_TYPE_RECEIVE)
                        continue;
                    // The packet's data is copied out before the packet is destroyed; the copy is
                    // skipped for an empty packet.
                    ENetPacket packet = Marshal.PtrToStructure<ENetPacket>(e.packet);
                    byte[] data = new byte[(int)packet.dataLength];
                    if (data.Length > 0)
                        Marshal.Copy(packet.data, data, 0, data.Length);
                    ENetWrapper.enet_packet_destroy(e.packet);
                    // The first datagram received is the raw login line, answered with raw
                    // "loginsucc" and a SkyCallBack frame; every later datagram is decoded as a
                    // Packet.
                    if (login == null)
                    {
                        login = System.Text.Encoding.ASCII.GetString(data);
                        EnetSend(e.peer, Packet.StringToByte("loginsucc"));
                        EnetSend(e.peer, Packet.Encode(PacketID.SKYCALLBACK, 0, new SkyCallBack(), true));
                        continue;
                    }
                    // Decoding starts past the first Packet.SIZE_LENGTH bytes, which hold the
                    // frame's length prefix.
                    req = Packet.Decode(data, Packet.SIZE_LENGTH, data.Length - Packet.SIZE_LENGTH);
                    EnetSend(e.peer, Packet.Encode(PacketID.LOGINRES, 0, new LoginRes { result = LoginRes.ID.SUCCESS, peerid = 4, charid = 8 }, true));
                }
            }
            connected = messenger.IsConnected();
            messenger.EndConnection();
            UnityEngine.Object.Destroy(messenger.gameObject);
        }
        // The native host, event buffer and address are released only after the messenger has
        // ended its connection and been destroyed.
        ENetWrapper.enet_host_destroy(server);
        Marshal.FreeHGlobal(ev);
        Marshal.FreeHGlobal(address);

        Assert.True(connected, messenger.statusLog);
        Assert.StartsWith("login ", login);
        Assert.Equal(FB.GameMode.MULTI_2ON2, ((LoginReq)req.message).gameMode);
        Assert.Equal(4u, session.loggedPeerID);
        Assert.Equal(8u, session.loggedCharID);
    }

    // The lobby saves the hand-off before it loads the game scene; the match reads it back.
    [Fact]
    public void LobbyHandOffSurvivesSaveAndLoad()
    {
        var lobby = new FBLobby2Game { gameMode = FBLobby2Game.GameMode.SINGLE_2ON2 };
        var info = new FBLobby2Game.CharacterInfo { nickName = "user", type = FBLobby2Game.CharacterType.AI_ORIGINAL, stat = new FBLobby2Game.StatData { near = 3f } };
        info.skillinfos.Add(new FBLobby2Game.SkillDetailInfo { id = 9, level = 2 });
        lobby.characters.Add(info);
        // Save and Load both use FBLobby2Game.path, so the read below gets back what was just
        // written.
        lobby.Save();

        var back = (FBLobby2Game)FBLobby2Game.Load(typeof(FBLobby2Game), FBLobby2Game.path);
        // The lobby's mode enum is cast to FB.GameMode, which relies on the two enums having the
        // same value for SINGLE_2ON2.
        Assert.Equal(FB.GameMode.SINGLE_2ON2, (FB.GameMode)back.gameMode);
        var got = Assert.Single(back.characters);
        Assert.Equal(FBLobby2Game.CharacterType.AI_ORIGINAL, got.type);
        Assert.Equal(3f, got.stat.near);
        Assert.Equal(9u, got.skillinfos[0].id);
    }
}
