// Stand-in for the game servers' configuration: the key=value lines of stubs/GameServer/servers.txt, with
// overrides (the start's --server KEY=VALUE). Ports of 0 are replaced by free ports when a server starts.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace LocalServers;

public class ServerSettings
{
	readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

	public ServerSettings(string file)
	{
		foreach (string line in File.ReadAllLines(file))
		{
			Set(line);
		}
	}

	/// <summary>A KEY=VALUE line; comments (#) and blank lines are skipped.</summary>
	public void Set(string line)
	{
		int eq = line.IndexOf('=');
		if (line.StartsWith("#") || eq < 0)
		{
			return;
		}
		m_Values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
	}

	public string this[string key]
	{
		get { string v; return m_Values.TryGetValue(key, out v) ? v : string.Empty; }
		set { m_Values[key] = value; }
	}

	public int Int(string key)
	{
		int v;
		int.TryParse(this[key], out v);
		return v;
	}

	/// <summary>Free ports for every server (a test beside a running start)</summary>
	public ServerSettings AnyPorts()
	{
		foreach (string key in new[] { "CHANNEL_PORT", "SAUTH_PORT" })
		{
			this[key] = "0";
		}
		this["SERVER1_PORTS"] = this["SERVER2_PORTS"] = "0,0,0";
		return this;
	}

	static readonly System.Random s_Random = new System.Random();
	static readonly HashSet<int> s_Given = new HashSet<int>();

	/// <summary>The port, or a free one when the setting is 0: below the system's ephemeral range, which the clients'
	/// own connections take from, and not one given before</summary>
	public static int Port(int port)
	{
		while (port == 0)
		{
			port = s_Random.Next(20000, 32000);
			try
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, port);
				probe.Start();
				probe.Stop();
			}
			catch (SocketException)
			{
				port = 0;
				continue;
			}
			lock (s_Given)
			{
				port = s_Given.Add(port) ? port : 0;
			}
		}
		return port;
	}
}
