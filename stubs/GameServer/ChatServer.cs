// Stand-in for the chat server, which is not here: a TCP port on 127.0.0.1 with the func socket's framing. A client's
// frame {"channel":…} (with "team_id" for the team channel) joins that channel; any other frame is a message, sent
// to every client on the sender's channel, the sender too.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public class ChatServer : IDisposable
{
	class Client
	{
		public NetworkStream stream;
		public string channel = "world";
	}

	readonly TcpListener m_Listener;
	readonly List<Client> m_Clients = new List<Client>();

	public ChatServer(int port)
	{
		m_Listener = new TcpListener(IPAddress.Loopback, port);
		m_Listener.Start();
		new Thread(Accept) { IsBackground = true }.Start();
	}

	void Accept()
	{
		while (true)
		{
			TcpClient tcp;
			try { tcp = m_Listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			Client client = new Client { stream = tcp.GetStream() };
			lock (m_Clients) m_Clients.Add(client);
			new Thread(() => Serve(tcp, client)) { IsBackground = true }.Start();
		}
	}

	void Serve(TcpClient tcp, Client client)
	{
		try
		{
			string text;
			while ((text = GameServer.Read(client.stream)) != null)
			{
				JObject frame = JObject.Parse(text);
				if (frame.Count <= 2 && frame["channel"] != null && frame["msg"] == null)
				{
					client.channel = (string)frame["channel"] + (string)frame["team_id"];
					continue;
				}
				lock (m_Clients)
				{
					foreach (Client c in m_Clients)
					{
						if (c.channel == client.channel)
						{
							try { GameServer.Write(c.stream, text); }
							catch (Exception) { }
						}
					}
				}
			}
		}
		catch (Exception) { }
		lock (m_Clients) m_Clients.Remove(client);
		tcp.Close();
	}

	public void Dispose()
	{
		m_Listener.Stop();
		lock (m_Clients)
		{
			foreach (Client c in m_Clients)
			{
				c.stream.Close();
			}
		}
	}
}
