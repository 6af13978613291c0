// Stand-in for the game's server side, which is not here: the channel server (HTTP GET /login_server, the list of
// game servers and the global switches), two game servers (GameServer.cs) and the sign-in validation endpoint
// (SignIn.cs), all on 127.0.0.1 with the ports of the settings (servers.txt).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public class GameServers : IDisposable
{
	public readonly ServerSettings settings;
	public readonly int channelPort;
	public readonly List<GameServer> list = new List<GameServer>();
	public readonly SignIn signIn;
	readonly HttpListener m_Channel = new HttpListener();

	public GameServers(ServerSettings settings)
	{
		this.settings = settings;
		for (int i = 1; i <= 2; i++)
		{
			string[] ports = settings["SERVER" + i + "_PORTS"].Split(',');
			list.Add(new GameServer(this, i, "Server " + i, int.Parse(ports[0]), int.Parse(ports[1]), int.Parse(ports[2])));
		}
		signIn = new SignIn(ServerSettings.Port(settings.Int("SAUTH_PORT")));
		channelPort = ServerSettings.Port(settings.Int("CHANNEL_PORT"));
		m_Channel.Prefixes.Add("http://127.0.0.1:" + channelPort + "/");
		m_Channel.Start();
		new Thread(ServeChannel) { IsBackground = true }.Start();
	}

	void ServeChannel()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = m_Channel.GetContext(); }
			catch (Exception) { return; }
			if (context.Request.Url.AbsolutePath == "/login_server")
			{
				byte[] bytes = Encoding.UTF8.GetBytes(LoginServer(context.Request).ToString(Newtonsoft.Json.Formatting.None));
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			else
			{
				context.Response.StatusCode = 404;
			}
			context.Response.Close();
		}
	}

	/// <summary>
	/// GET /login_server?client_version=&amp;mode=: the game servers (server 1 New and recommended, server 2 Hide with its
	/// white list), the feature tags that are off, the notice and the switches; selfip is the caller's address.
	/// </summary>
	JObject LoginServer(HttpListenerRequest request)
	{
		Console.WriteLine("channel server: login_server client_version=" + request.QueryString["client_version"] + " mode=" + request.QueryString["mode"]);
		JArray servers = new JArray();
		foreach (GameServer s in list)
		{
			servers.Add(new JObject
			{
				["id"] = s.id, ["name"] = s.name, ["out_game_ip"] = "127.0.0.1", ["http_port"] = s.httpPort,
				["in_game_ip"] = "127.0.0.1", ["in_game_port"] = settings.Int("MATCH_PORT"),
				["status"] = s.id == 1 ? 1 : 4, ["recommend"] = s.id == 1 ? 1 : 0,
				["hide_white_ip"] = s.id == 1 ? "" : settings["HIDE_WHITE_IP"],
				["maintain_notice"] = s.name + " is under maintenance", ["disable_reg_notice"] = s.name + " takes no new accounts",
			});
		}
		JArray tags = new JArray();
		foreach (string tag in settings["FUNC_OFF"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			tags.Add(new JObject { ["tag"] = tag.Trim() });
		}
		return new JObject
		{
			["game_server_list"] = servers, ["funcList"] = tags, ["notice"] = settings["NOTICE"],
			["openSDK"] = settings.Int("OPEN_SDK"), ["openactive"] = settings.Int("OPEN_ACTIVE"),
			["selfip"] = request.RemoteEndPoint.Address.ToString(), ["isGuild"] = 1, ["open_friend"] = 1,
			["research_url"] = "",
		};
	}

	public GameServer Server(int id)
	{
		return list.Find(s => s.id == id);
	}

	public void Dispose()
	{
		m_Channel.Close();
		signIn.Dispose();
		foreach (GameServer s in list)
		{
			s.Dispose();
		}
	}
}
