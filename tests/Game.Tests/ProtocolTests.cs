using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FB;
using FB.Network;
using Xunit;

[Collection("Unity")]
public class ProtocolTests
{
    static T Wait<T>(System.Func<T> read) where T : class
    {
        for (int i = 0; i < 500; i++)
        {
            T t = read();
            if (t != null) return t;
            Thread.Sleep(10);
        }
        return null;
    }

    // The TcpMessenger login sequence over a real socket: "loginsucc" (size-prefixed like the raw
    // login line), then SkyCallBack on channel 20000 and LoginRes on channel 0, read back by PacketReader's thread.
    [Fact]
    public void TcpFramingCarriesTheLogin()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var client = new TcpClient();
        client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        var server = listener.AcceptTcpClient();

        var reader = new PacketReader(client.GetStream(), new ThreadSafeStopwatch(), () => { });
        var serverWriter = new PacketWriter(server.GetStream());
        serverWriter.RawWrite(new byte[] { 0, 9 });
        serverWriter.RawWrite(Packet.StringToByte("loginsucc"));
        serverWriter.Write(PacketID.SKYCALLBACK, 20000, new SkyCallBack { skycallback = true });
        serverWriter.Write(PacketID.LOGINRES, 0, new LoginRes { result = LoginRes.ID.SUCCESS_GAME_RESUME, peerid = 7, charid = 300 });

        Assert.True(Wait(() => PacketReader.loginSuccess ? "" : null) != null);
        Assert.Null(reader.Read<SkyCallBack>(0, PacketID.SKYCALLBACK));
        Assert.True(Wait(() => reader.Read<SkyCallBack>(20000, PacketID.SKYCALLBACK)).skycallback);
        LoginRes res = Wait(() => reader.Read<LoginRes>(0, PacketID.LOGINRES));
        Assert.Equal(LoginRes.ID.SUCCESS_GAME_RESUME, res.result);
        Assert.Equal(300u, res.charid);
        client.Close(); server.Close(); listener.Stop();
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
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_2ON2;
        var info = new FBLobby2Game.CharacterInfo { nickName = "user", type = FBLobby2Game.CharacterType.AI_ORIGINAL, stat = new FBLobby2Game.StatData { near = 3f } };
        info.skillinfos.Add(new FBLobby2Game.SkillDetailInfo { id = 9, level = 2 });
        FBLobby2Game.Instance.characters.Add(info);
        FBLobby2Game.Instance.Save();

        var back = (FBLobby2Game)FBLobby2Game.Load(typeof(FBLobby2Game), FBLobby2Game.path);
        Assert.Equal(FB.GameMode.SINGLE_2ON2, (FB.GameMode)back.gameMode);
        var got = back.characters[back.characters.Count - 1];
        Assert.Equal(FBLobby2Game.CharacterType.AI_ORIGINAL, got.type);
        Assert.Equal(3f, got.stat.near);
        Assert.Equal(9u, got.skillinfos[0].id);
    }
}
