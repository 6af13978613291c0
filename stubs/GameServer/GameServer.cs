// Stand-in for one game server, which is not here (the lobby's HTTP port and func socket on 127.0.0.1): requests are
// POST {"tag":code,"sid":…,"args":{…}} to /<tag name> or frames {"id","tag","args"} on the func socket (4-byte big-endian
// length + UTF-8 JSON, as CHSocket writes), answered [{"detail":{…}}] or [{"error":"…"}]; pushes (codes 1000-1099)
// go out as {"tag","data"} frames. Requests are answered by the methods marked [Tag(code)] of this partial class,
// one file an area (Login.cs, Lobby.cs, Match.cs, …), from the request and the server's small state (State.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LocalServers;

/// <summary>Marks a request handler of the game server: object Handler(Session session, JObject args)</summary>
[AttributeUsage(AttributeTargets.Method)]
public class TagAttribute : Attribute
{
	public readonly int code;
	public TagAttribute(int code) { this.code = code; }
}

/// <summary>Marks what an area does when a func socket closes: void OnLeft(Session session)</summary>
[AttributeUsage(AttributeTargets.Method)]
public class LeftAttribute : Attribute
{
}

/// <summary>Thrown by a handler: the reply is [{"error":…}]</summary>
public class Refused : Exception
{
	public Refused(string error) : base(error) { }
}

/// <summary>Who sent a request: the func socket's connection (pushes go back on it), or an HTTP request (no pushes)</summary>
public class Session
{
	public GameServer server;
	public Account account;
	internal Stream stream;

	public void Push(int code, object detail)
	{
		if (stream != null)
		{
			GameServer.Write(this, new JObject { ["tag"] = code, ["data"] = GameServer.Reply(detail) }.ToString(Newtonsoft.Json.Formatting.None));
		}
	}
}

public partial class GameServer : IDisposable
{
	public readonly GameServers servers;
	public readonly int id;
	public readonly string name;
	public readonly int httpPort, funcPort, chatPort;
	public readonly ServerState state = new ServerState();
	public readonly ChatServer chat;
	readonly HttpListener m_Http = new HttpListener();
	readonly TcpListener m_Func;
	readonly List<Session> m_Sessions = new List<Session>();
	bool m_Closed;

	static readonly Dictionary<int, MethodInfo> s_Handlers = new Dictionary<int, MethodInfo>();
	static readonly List<MethodInfo> s_Left = new List<MethodInfo>();

	static GameServer()
	{
		foreach (MethodInfo m in typeof(GameServer).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			TagAttribute tag = m.GetCustomAttribute<TagAttribute>();
			if (tag != null)
			{
				s_Handlers[tag.code] = m;
			}
			if (m.GetCustomAttribute<LeftAttribute>() != null)
			{
				s_Left.Add(m);
			}
		}
	}

	public GameServer(GameServers servers, int id, string name, int httpPort, int funcPort, int chatPort)
	{
		this.servers = servers;
		this.id = id;
		this.name = name;
		this.httpPort = ServerSettings.Port(httpPort);
		this.funcPort = ServerSettings.Port(funcPort);
		this.chatPort = ServerSettings.Port(chatPort);
		m_Http.Prefixes.Add("http://127.0.0.1:" + this.httpPort + "/");
		m_Http.Start();
		new Thread(ServeHttp) { IsBackground = true }.Start();
		m_Func = new TcpListener(IPAddress.Loopback, this.funcPort);
		m_Func.Start();
		new Thread(ServeFunc) { IsBackground = true }.Start();
		chat = new ChatServer(this.chatPort);
		Seed();
	}

	/// <summary>The sessions of the logged-in accounts on the func socket</summary>
	public IEnumerable<Session> Sessions
	{
		get { lock (m_Sessions) return m_Sessions.ToArray(); }
	}

	public Session SessionOf(Account account)
	{
		foreach (Session s in Sessions)
		{
			if (s.account == account)
			{
				return s;
			}
		}
		return null;
	}

	/// <summary>Sends a push to the account, when it is connected</summary>
	public void Push(Account account, int code, object detail)
	{
		Session s = SessionOf(account);
		if (s != null)
		{
			s.Push(code, detail);
		}
	}

	/// <summary>The data part of a reply: a handler's JArray as it is, else [{"detail":…}]</summary>
	internal static JArray Reply(object detail)
	{
		if (detail is JArray)
		{
			return (JArray)detail;
		}
		return new JArray(new JObject { ["detail"] = detail == null ? new JObject() : JToken.FromObject(detail) });
	}

	/// <summary>Runs the handler of the code; one request at a time over the server's state</summary>
	public JArray Handle(Session session, int code, JObject args)
	{
		MethodInfo m;
		if (!s_Handlers.TryGetValue(code, out m))
		{
			Console.WriteLine("game server " + id + ": no handler for request " + code);
			return new JArray(new JObject { ["error"] = "not_served" });
		}
		Console.WriteLine("game server " + id + ": " + m.Name + (session.account != null ? " from uid " + session.account.uid : ""));
		try
		{
			lock (state)
			{
				return Reply(m.Invoke(this, new object[] { session, args ?? new JObject() }));
			}
		}
		catch (TargetInvocationException e) when (e.InnerException is Refused)
		{
			return new JArray(new JObject { ["error"] = e.InnerException.Message });
		}
	}

	/// <summary>The account of the request's sid (requests over HTTP, or before login on the socket)</summary>
	Account Caller(Session session, JObject args)
	{
		if (session.account != null)
		{
			return session.account;
		}
		string sid = (string)args["sid"];
		return sid == null ? null : state.accounts.Find(a => a.sid == sid);
	}

	/// <summary>The caller's account; a request that needs a login and has none is refused</summary>
	protected Account Me(Session session, JObject args)
	{
		Account a = Caller(session, args);
		if (a == null)
		{
			throw new Refused("session_failed");
		}
		return a;
	}

	void ServeHttp()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = m_Http.GetContext(); }
			catch (Exception) { return; }
			string text;
			try
			{
				text = AnswerHttp(context.Request);
			}
			catch (Exception e)
			{
				Console.WriteLine("game server " + id + ": " + e);
				text = new JArray(new JObject { ["error"] = "server_error" }).ToString(Newtonsoft.Json.Formatting.None);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			try
			{
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
			catch (Exception) { return; } // the server was stopped while it answered
		}
	}

	string AnswerHttp(HttpListenerRequest request)
	{
		Session session = new Session { server = this };
		if (request.Url.AbsolutePath == "/GetUserInfo")
		{
			return GetUserInfo(request.QueryString["sdkuid"]).ToString(Newtonsoft.Json.Formatting.None);
		}
		JObject body = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
		// The login's sid stands for the func socket's session (a request after a failed login closed the socket)
		lock (state) session.account = state.accounts.Find(a => a.sid != null && a.sid == (string)body["sid"]);
		return Handle(session, (int)body["tag"], body["args"] as JObject).ToString(Newtonsoft.Json.Formatting.None);
	}

	void ServeFunc()
	{
		while (true)
		{
			TcpClient client;
			try { client = m_Func.AcceptTcpClient(); }
			catch (Exception) { return; }
			Session session = new Session { server = this, stream = client.GetStream() };
			lock (m_Sessions) m_Sessions.Add(session);
			new Thread(() => ServeSession(client, session)) { IsBackground = true }.Start();
		}
	}

	void ServeSession(TcpClient client, Session session)
	{
		try
		{
			string text;
			while ((text = Read(session.stream)) != null)
			{
				JObject frame = JObject.Parse(text);
				int code = (int)frame["tag"];
				JArray data = Handle(session, code, frame["args"] as JObject);
				Write(session, new JObject { ["id"] = frame["id"], ["tag"] = code, ["data"] = data }.ToString(Newtonsoft.Json.Formatting.None));
			}
		}
		catch (Exception e)
		{
			if (!m_Closed && !(e is IOException))
			{
				Console.WriteLine("game server " + id + ": " + e);
			}
		}
		lock (m_Sessions) m_Sessions.Remove(session);
		lock (state)
		{
			foreach (MethodInfo m in s_Left)
			{
				m.Invoke(this, new object[] { session });
			}
		}
		client.Close();
	}

	/// <summary>One frame: 4-byte big-endian length, UTF-8 JSON; null at the end of the stream</summary>
	public static string Read(Stream stream)
	{
		byte[] head = new byte[4];
		if (!Fill(stream, head))
		{
			return null;
		}
		byte[] body = new byte[(head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]];
		return Fill(stream, body) ? Encoding.UTF8.GetString(body) : null;
	}

	static bool Fill(Stream stream, byte[] buf)
	{
		for (int n = 0, r; n < buf.Length; n += r)
		{
			if ((r = stream.Read(buf, n, buf.Length - n)) <= 0)
			{
				return false;
			}
		}
		return true;
	}

	public static void Write(Stream stream, string text)
	{
		byte[] body = Encoding.UTF8.GetBytes(text);
		byte[] frame = new byte[body.Length + 4];
		frame[0] = (byte)(body.Length >> 24); frame[1] = (byte)(body.Length >> 16); frame[2] = (byte)(body.Length >> 8); frame[3] = (byte)body.Length;
		body.CopyTo(frame, 4);
		stream.Write(frame, 0, frame.Length);
	}

	internal static void Write(Session session, string text)
	{
		try
		{
			lock (session) Write(session.stream, text);
		}
		catch (Exception) { }
	}

	public void Dispose()
	{
		m_Closed = true;
		m_Http.Close();
		m_Func.Stop();
		foreach (Session s in Sessions)
		{
			s.stream.Close();
		}
		chat.Dispose();
	}
}
