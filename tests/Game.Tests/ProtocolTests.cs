using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FB;
using FB.Network;
using UnityEngine;
using Xunit;

[Collection("Unity")]
public class ProtocolTests
{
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

    // TcpMessenger against a server on 127.0.0.1: the raw login line, "loginsucc", SkyCallBack on
    // 20000, LoginReq answered by LoginRes, then a packet sent once connected; every step framed
    // by Packet and read back by PacketReader's thread.
    [Fact]
    public void TcpMessengerLogsInAndFramesPackets()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        PlayerPrefs.SetString("NewGameServerIP", "127.0.0.1");
        PlayerPrefs.SetInt("NewGameServerPort", ((IPEndPoint)listener.LocalEndpoint).Port);
        FBLobby2Game.GameMode mode = FBLobby2Game.Instance.gameMode;
        uint peerID = Message.Channel.peerID, userCharID = Character.userCharID;
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.MULTI_1ON1;
        GameObject gameManager = Singleton<GameManager>.Instance == null ? new GameObject("GameManager", typeof(GameManager)) : null;
        string login = null;
        Packet req = null, sent = null;
        var server = new Thread(() =>
        {
            NetworkStream s = listener.AcceptTcpClient().GetStream();
            login = System.Text.Encoding.ASCII.GetString(ReadFrame(s));
            var writer = new PacketWriter(s);
            writer.RawWrite(new byte[] { 0, 9, (byte)'l', (byte)'o', (byte)'g', (byte)'i', (byte)'n', (byte)'s', (byte)'u', (byte)'c', (byte)'c' });
            writer.Write(PacketID.SKYCALLBACK, 20000, new SkyCallBack { skycallback = true });
            byte[] frame = ReadFrame(s);
            req = Packet.Decode(frame, 0, frame.Length);
            writer.Write(PacketID.LOGINRES, 0, new LoginRes { result = LoginRes.ID.SUCCESS, peerid = 3, charid = 12 });
            frame = ReadFrame(s);
            sent = Packet.Decode(frame, 0, frame.Length);
        });
        server.Start();

        var messenger = new GameObject("TcpMessenger").AddComponent<TcpMessenger>();
        for (int i = 0; i < 500 && !messenger.IsConnected(); i++) { PlayerLoop.Tick(); Thread.Sleep(5); }
        bool connected = messenger.IsConnected();
        uint loggedPeerID = Message.Channel.peerID;
        if (connected)
            messenger.Send(Message.Channel.THIS_GAME_CLIENT, new LogOut { clientId = 3, reason = 2 });
        bool answered = server.Join(5000);
        FBLobby2Game.Instance.gameMode = mode;
        Message.Channel.peerID = peerID;
        Character.userCharID = userCharID;
        UnityEngine.Object.Destroy(messenger.gameObject);
        if (gameManager != null) UnityEngine.Object.Destroy(gameManager);
        PlayerLoop.Tick();
        listener.Stop();

        Assert.True(connected, messenger.statusLog);
        Assert.StartsWith("login ", login);
        Assert.Equal(PacketID.LOGINREQ, (PacketID)req.messageID);
        Assert.Equal(FB.GameMode.MULTI_1ON1, ((LoginReq)req.message).gameMode);
        Assert.Equal(3u, loggedPeerID);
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

    // The lobby saves the hand-off before it loads the game scene; the match reads it back.
    [Fact]
    public void LobbyHandOffSurvivesSaveAndLoad()
    {
        var lobby = new FBLobby2Game { gameMode = FBLobby2Game.GameMode.SINGLE_2ON2 };
        var info = new FBLobby2Game.CharacterInfo { nickName = "user", type = FBLobby2Game.CharacterType.AI_ORIGINAL, stat = new FBLobby2Game.StatData { near = 3f } };
        info.skillinfos.Add(new FBLobby2Game.SkillDetailInfo { id = 9, level = 2 });
        lobby.characters.Add(info);
        lobby.Save();

        var back = (FBLobby2Game)FBLobby2Game.Load(typeof(FBLobby2Game), FBLobby2Game.path);
        Assert.Equal(FB.GameMode.SINGLE_2ON2, (FB.GameMode)back.gameMode);
        var got = Assert.Single(back.characters);
        Assert.Equal(FBLobby2Game.CharacterType.AI_ORIGINAL, got.type);
        Assert.Equal(3f, got.stat.near);
        Assert.Equal(9u, got.skillinfos[0].id);
    }
}
