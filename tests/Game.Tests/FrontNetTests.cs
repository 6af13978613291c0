/*
 * Tests the lobby's HTTP requests and its func-socket traffic against listeners that the tests
 * open on the loopback address. An HTTP listener on a probed free port answers the request made
 * before the socket opens. A TcpListener accepts the func socket's connection, and ReadFrame and
 * WriteFrame speak its length-prefixed JSON framing from the server's side. RunUntil ticks the
 * player loop until a handler has set its result, and each test closes the func socket at its end.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;

// The lobby's requests and pushes against servers the tests run on 127.0.0.1.
[Collection("Unity")]
public class FrontNetTests
{
    /// <summary>
    /// Its method is named by string in GetAutoFuncPort, and it keeps the reply text so the test
    /// can poll it.
    /// </summary>
    public class Receiver : MonoBehaviour
    {
        public string text;
        public void OnSuccessFuncPort(string t) { text = t; }
    }

    static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            // After 500 frames the test fails instead of waiting forever for a reply that never
            // comes.
            Assert.True(frame < 500, "frame limit");
            PlayerLoop.Tick();
            System.Threading.Thread.Sleep(5);
        }
    }

    // The server side of the framing: 4-byte big-endian length, then UTF-8 JSON.
    static JsonData ReadFrame(NetworkStream s)
    {
        byte[] head = new byte[4];
        // Read can return fewer bytes than asked for, so it loops until all four length bytes are
        // in.
        for (int n = 0; n < 4; ) n += s.Read(head, n, 4 - n);
        // The length is big-endian: the head bytes 0, 0, 1, 2 give 258.
        byte[] body = new byte[(head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]];
        for (int n = 0; n < body.Length; ) n += s.Read(body, n, body.Length - n);
        return JsonMapper.ToObject(Encoding.UTF8.GetString(body));
    }

    static void WriteFrame(NetworkStream s, string text)
    {
        byte[] body = Encoding.UTF8.GetBytes(text);
        // Most significant byte first; the byte cast keeps the low 8 bits of each shift, so a
        // length of 258 is written as 0, 0, 1, 2.
        s.Write(new[] { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length }, 0, 4);
        s.Write(body, 0, body.Length);
    }

    // An HTTP server on a free port of this machine.
    internal static HttpListener Listen(out int port)
    {
        // Port 0 lets the system pick a free port, and the probe is stopped so that HttpListener
        // can bind that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        return http;
    }

    static NetworkStream ConnectFuncSocket()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // AcceptTcpClient blocks until InitConnect's connection arrives; stopping the listener
        // afterwards leaves the accepted connection open.
        CHFuncSocket.instance.InitConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        TcpClient server = listener.AcceptTcpClient();
        listener.Stop();
        return server.GetStream();
    }

    // Before the func socket is open a request goes over HTTP to the chosen server (here GetAutoFuncPort,
    // answered to the object's named method); after, over the socket, where an error reply reaches the
    // failure handler and not the success one.
    [Fact]
    public void RequestCarriesItsCodeAndTheReplyReachesTheNamedHandler()
    {
        int port;
        HttpListener http = FrontNetTests.Listen(out port);
        // The list is replaced by a single server that points at the local listener, and that
        // server is selected, so the HTTP request comes here.
        PublicGameData.gameServerDataList.Clear();
        PublicGameData.gameServerDataList.Add(new GameServerData { id = 1, name = "local", out_game_ip = "127.0.0.1", http_port = port });
        PublicGameData.selectServerID = 1;

        Receiver receiver = new GameObject("title").AddComponent<Receiver>();
        HttpModule.instance.GetAutoFuncPort(receiver.gameObject, "OnSuccessFuncPort");
        // GetContext blocks until the request arrives.
        HttpListenerContext ctx = http.GetContext();
        string body = new System.IO.StreamReader(ctx.Request.InputStream).ReadToEnd();
        Assert.Equal((int)FuncNetTag.GetAutoFuncPort, (int)JsonMapper.ToObject(body)["tag"]);
        byte[] reply = Encoding.UTF8.GetBytes("[{\"detail\":{\"func_port\":9101}}]");
        ctx.Response.OutputStream.Write(reply, 0, reply.Length);
        ctx.Response.Close();
        http.Stop();
        // The reply reaches the receiver only while frames are ticked.
        RunUntil(() => !string.IsNullOrEmpty(receiver.text));
        Assert.True(receiver.text.Contains("9101"), receiver.text);

        NetworkStream server = ConnectFuncSocket();
        string ok = null, failed = null;
        HttpModule.instance.DelMail(5, 42, null, t => ok = t, null, e => failed = e);
        JsonData req = ReadFrame(server);
        Assert.Equal((int)FuncNetTag.DelMail, (int)req["tag"]);
        Assert.Equal(42, (int)req["args"]["mailID"]);
        // The reply echoes the request's id and tag; its data carries an error, which must go to
        // the failure handler as the bare error string.
        WriteFrame(server, "{\"id\":" + req["id"] + ",\"tag\":" + req["tag"] + ",\"data\":[{\"error\":\"mail_not_found\"}]}");
        RunUntil(() => failed != null);
        Assert.Equal("mail_not_found", failed);
        Assert.Null(ok);
        CHFuncSocket.instance.CloseAndDestory();
    }

    // A push (no request id) goes to the handler registered for its code.
    [Fact]
    public void PushReachesTheHandlerOfItsCode()
    {
        NetworkStream server = ConnectFuncSocket();
        string room = null, cancel = null;
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.CreateGameRoomSuccess, null, t => room = t);
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.CancelMatch, null, t => cancel = t);
        // The frame has no id, so it is a push, and only the CreateGameRoomSuccess handler is
        // expected to get it.
        WriteFrame(server, "{\"tag\":1043,\"data\":[{\"detail\":{\"guid\":\"r1\",\"in_game_port\":7000}}]}");
        RunUntil(() => room != null);
        Assert.Contains("r1", room);
        Assert.Null(cancel);
        CHFuncSocket.instance.CloseAndDestory();
    }
}
