// The match server (stand-in for the game's match server, in_game_protocol TCP or ENET): a process of its own
// (--match-server PORT), since the first commit's referee (Host, BallServer, HostBallBehaviour) reads GameManager,
// CharacterManager and the process-wide Messenger. It accepts the clients' TCP connections and, on the same port,
// their ENet peers (as ENetConnection frames them: "handshake" on connect, then a reliable packet on channel 0 a frame,
// the raw login line unsized). Both carry the same Packet frames (the raw login line answered "loginsucc", SkyCallBack,
// LoginReq/LoginRes). It passes each packet to the peers that subscribed its channel, answers pings with its game
// time, and runs the room: the first login names the mode, stage and key;
// once the room's players are in (a room the game server made, of that key, comes on standard input: its seats; else
// the peers MakeRawLoginReq counts), it reports everyone's loading (LoadingStates), hands out the CharacterInfos (the
// room's seats, or the players, then AI characters up to GameModeHelper's count) and starts play when all are ready.
// The referee runs in a headless Game scene of this process, whose own messenger is a TcpMessenger logged in here as
// the room's observer: the Host's GameStates and BallStates go out through it like any peer's.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ENET;
using FB;
using FB.Network;
using UnityEngine;

public class MatchServer
{
	class Peer
	{
		public TcpClient tcp;
		public PacketWriter writer;
		public IntPtr enet;
		public uint peerID;
		public uint charID;
		public bool observer;
		public LoginReq login;
		public HashSet<uint> channels = new HashSet<uint>();
		public uint progress;
		public bool ready;
	}

	readonly TcpListener m_Listener;
	readonly IntPtr m_ENet;
	readonly IntPtr m_Event = Marshal.AllocHGlobal(Marshal.SizeOf<ENetEvent>());
	/// <summary>The ENet peers by their native peer, from their raw login on</summary>
	readonly Dictionary<IntPtr, Peer> m_ENetPeers = new Dictionary<IntPtr, Peer>();
	readonly List<Peer> m_Peers = new List<Peer>();
	readonly Queue<Action> m_Inbox = new Queue<Action>();
	uint m_NextPeer = 1;
	LoginReq m_Room;
	/// <summary>The game server's rooms by guid: their characters by seat</summary>
	readonly Dictionary<string, List<CharacterInfo>> m_Rooms = new Dictionary<string, List<CharacterInfo>>();
	CharacterInfos m_Infos;
	Host m_Host;
	GameBehaviour.ID m_Shown;
	bool m_Sent;
	bool m_Started;

	public MatchServer(int port)
	{
		m_Listener = new TcpListener(IPAddress.Loopback, port);
		m_Listener.Start();
		Thread accept = new Thread(Accept);
		accept.IsBackground = true;
		accept.Start();
		Console.WriteLine("match server: TCP on 127.0.0.1:" + port);
		// The ENet host, as ENetConnection makes its own (one channel, the range coder), bound to the port.
		ENetWrapper.enet_initialize();
		IntPtr address = Marshal.AllocHGlobal(Marshal.SizeOf<ENetAddress>());
		Marshal.StructureToPtr(new ENetAddress { port = (ushort)port }, address, false);
		ENetWrapper.enet_address_set_host(address, "127.0.0.1");
		m_ENet = ENetWrapper.enet_host_create(address, new IntPtr(32), new IntPtr(1), 0, 0);
		Marshal.FreeHGlobal(address);
		ENetWrapper.enet_host_compress_with_range_coder(m_ENet, 0);
		Console.WriteLine("match server: ENet on 127.0.0.1:" + port);
	}

	public static int Run(int port, int frames)
	{
		PlayerLoop.realTime = true;
		Program.RegisterScenes();
		// The framework's managers (resources, Lua), as the title starts them (the scripts' game module once a room fills).
		AppFacade.Instance.StartUp();
		LuaScriptMgr.Instance.Start();
		MatchServer server = new MatchServer(port);
		Thread rooms = new Thread(() =>
		{
			for (string line; (line = Console.In.ReadLine()) != null;)
			{
				LocalServers.Room room = Newtonsoft.Json.JsonConvert.DeserializeObject<LocalServers.Room>(line);
				server.Post(() => server.m_Rooms[room.guid] = room.seats.ConvertAll(s => new CharacterInfo { charID = (uint)room.seats.IndexOf(s) + 1,
					temp_uid = (uint)room.seats.IndexOf(s) + 1, uid = (uint)s.uid, model = (uint)s.model, team = (uint)s.team, nickName = s.nickName, type = (CharacterType)s.type }));
			}
		});
		rooms.IsBackground = true;
		rooms.Start();
		// The referee's client connects here. (PlayerPrefs.txt is the user's too: written only when it differs.)
		if (PlayerPrefs.GetString("NewGameServerIP") != "127.0.0.1" || PlayerPrefs.GetInt("NewGameServerPort") != port)
		{
			PlayerPrefs.SetString("NewGameServerIP", "127.0.0.1");
			PlayerPrefs.SetInt("NewGameServerPort", port);
		}
		PublicGameData.InGameProtocol = "TCP";
		for (int frame = 0; frame < frames && !PlayerLoop.quitting; frame++)
		{
			PlayerLoop.Run(1);
			server.Pump();
		}
		return 0;
	}

	// The start runs the match server beside the other servers, as a process of this program; its lines that
	// say what the server does are shown, and the rooms the game server makes go to it.
	public static Process Launch(int port)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(MatchServer).Assembly.Location + "\" --match-server " + port) { RedirectStandardOutput = true, RedirectStandardInput = true };
		Process process = Process.Start(info);
		LocalServers.GameServer.RoomMade += room => process.StandardInput.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(room));
		process.OutputDataReceived += (s, e) =>
		{
			if (e.Data != null && e.Data.StartsWith("match server:"))
			{
				Console.WriteLine(e.Data);
			}
		};
		process.BeginOutputReadLine();
		return process;
	}

	void Accept()
	{
		while (true)
		{
			TcpClient tcp = m_Listener.AcceptTcpClient();
			Peer peer = new Peer { tcp = tcp, writer = new PacketWriter(tcp.GetStream()) };
			Thread read = new Thread(() => Read(peer));
			read.IsBackground = true;
			read.Start();
		}
	}

	// Frames of a 2-byte size: the first is the raw login line, the others packets.
	void Read(Peer peer)
	{
		Stream stream = peer.tcp.GetStream();
		byte[] size = new byte[Packet.SIZE_LENGTH];
		bool first = true;
		try
		{
			while (Fill(stream, size))
			{
				byte[] body = new byte[(size[0] << 8) | size[1]];
				if (!Fill(stream, body))
				{
					break;
				}
				if (first)
				{
					first = false;
					string line = Encoding.ASCII.GetString(body);
					Post(() => RawLogin(peer, line));
					continue;
				}
				Packet packet = Packet.Decode(body, 0, body.Length);
				if (packet != null)
				{
					Post(() => Handle(peer, packet));
				}
			}
		}
		catch (IOException)
		{
		}
		Post(() => m_Peers.Remove(peer));
	}

	static bool Fill(Stream stream, byte[] buffer)
	{
		for (int read = 0, n; read < buffer.Length; read += n)
		{
			if ((n = stream.Read(buffer, read, buffer.Length - read)) <= 0)
			{
				return false;
			}
		}
		return true;
	}

	void Post(Action action)
	{
		lock (m_Inbox)
		{
			m_Inbox.Enqueue(action);
		}
	}

	void Send<T>(Peer peer, uint channel, T message) where T : class, ProtoBuf.IExtensible
	{
		Write(peer, Packet.Encode(Message.ToID<T>(), channel, message, true));
	}

	// A frame to a peer: on its socket, or as ENetConnection.Send sends it (one reliable packet on channel 0).
	static void Write(Peer peer, byte[] frame)
	{
		if (peer.enet == IntPtr.Zero)
		{
			try
			{
				peer.writer.RawWrite(frame);
			}
			catch (IOException)
			{
			}
			return;
		}
		IntPtr data = Marshal.AllocHGlobal(frame.Length);
		Marshal.Copy(frame, 0, data, frame.Length);
		ENetWrapper.enet_peer_send(peer.enet, 0, ENetWrapper.enet_packet_create(data, new IntPtr(frame.Length), 1u));
		Marshal.FreeHGlobal(data);
	}

	void RawLogin(Peer peer, string line)
	{
		Console.WriteLine("match server: " + line);
		bool ok = line.StartsWith("login ");
		byte[] answer = Packet.StringToByte(ok ? "loginsucc" : "loginfail");
		Write(peer, peer.enet != IntPtr.Zero ? answer : Size(answer));
		if (ok)
		{
			// (On 20000: the client looks on channel 0 only once, at the moment the login answer arrives.)
			Send(peer, 20000, new SkyCallBack());
		}
	}

	static byte[] Size(byte[] body)
	{
		byte[] framed = new byte[body.Length + 2];
		framed[0] = (byte)(body.Length >> 8);
		framed[1] = (byte)body.Length;
		Buffer.BlockCopy(body, 0, framed, 2, body.Length);
		return framed;
	}

	// Runs on the frame loop: the ENet peers' events, the peers' packets, then the room and the referee.
	void Pump()
	{
		while (ENetWrapper.enet_host_service(m_ENet, m_Event, 0) > 0)
		{
			ENetEvent ev = Marshal.PtrToStructure<ENetEvent>(m_Event);
			Peer peer;
			if (ev.type == ENetEventType.ENET_EVENT_TYPE_CONNECT)
			{
				Write(new Peer { enet = ev.peer }, Packet.StringToByte(ENetConnection.handshake));
			}
			else if (ev.type == ENetEventType.ENET_EVENT_TYPE_DISCONNECT && m_ENetPeers.Remove(ev.peer, out peer))
			{
				m_Peers.Remove(peer);
			}
			else if (ev.type == ENetEventType.ENET_EVENT_TYPE_RECEIVE)
			{
				ENetPacket packet = Marshal.PtrToStructure<ENetPacket>(ev.packet);
				byte[] data = new byte[(int)packet.dataLength];
				Marshal.Copy(packet.data, data, 0, data.Length);
				ENetWrapper.enet_packet_destroy(ev.packet);
				if (!m_ENetPeers.TryGetValue(ev.peer, out peer))
				{
					RawLogin(m_ENetPeers[ev.peer] = new Peer { enet = ev.peer }, Encoding.ASCII.GetString(data));
				}
				else if (Packet.Decode(data, Packet.SIZE_LENGTH, data.Length - Packet.SIZE_LENGTH) is Packet decoded)
				{
					Handle(peer, decoded);
				}
			}
		}
		while (true)
		{
			Action action;
			lock (m_Inbox)
			{
				if (m_Inbox.Count == 0)
				{
					break;
				}
				action = m_Inbox.Dequeue();
			}
			action();
		}
		if (m_Room != null && m_Host == null && Singleton<GameManager>.Instance != null && FB.Messenger.IsConnected())
		{
			// The referee, as HostController starts it for single play.
			m_Host = new Host(false);
			Singleton<GameManager>.Instance.StartCoroutine(m_Host.Start(m_Room.gameMode));
		}
		if (m_Host != null && FB.Messenger.IsConnected())
		{
			m_Host.Update(GameTime.local);
			if (m_Host.state.behaviour != m_Shown)
			{
				m_Shown = m_Host.state.behaviour;
				Console.WriteLine("match server: the referee's game state " + m_Shown);
			}
		}
		ENetWrapper.enet_host_flush(m_ENet);
	}

	void Handle(Peer peer, Packet packet)
	{
		switch ((PacketID)packet.messageID)
		{
			case PacketID.LOGINREQ:
				Login(peer, (LoginReq)packet.message);
				return;
			case PacketID.SUBSCRIBECHANNEL:
				peer.channels.Add(((SubscribeChannel)packet.message).channel);
				return;
			case PacketID.PING:
				FB.Ping ping = (FB.Ping)packet.message;
				ping.serverTime = GameTime.local;
				Send(peer, packet.channel, ping);
				return;
			case PacketID.LOADINGCOMPLETE:
				peer.progress = ((LoadingComplete)packet.message).progress;
				Loading();
				return;
			case PacketID.C2SREADY2PLAY:
				peer.ready = true;
				Loading();
				return;
		}
		// Any other packet goes to the peers that subscribed its channel (the sender too, as the loopback does).
		foreach (Peer to in m_Peers.ToArray())
		{
			if (to.channels.Contains(packet.channel) && to.login != null)
			{
				Write(to, Packet.Encode((PacketID)packet.messageID, packet.channel, packet.message, true));
			}
		}
	}

	void Login(Peer peer, LoginReq req)
	{
		peer.login = req;
		// The referee's own client is this process's TcpMessenger.
		TcpMessenger own = MessengerManager.Instance.current as TcpMessenger;
		peer.observer = own != null && own.tcp != null && peer.tcp != null && own.tcp.Client.LocalEndPoint.Equals(peer.tcp.Client.RemoteEndPoint);
		peer.peerID = m_NextPeer++;
		m_Peers.Add(peer);
		List<CharacterInfo> seats;
		if (!peer.observer)
		{
			peer.charID = m_Rooms.TryGetValue(req.networkKey ?? "", out seats) ? seats.Find(s => s.uid == req.uid).charID : (uint)m_Peers.FindAll(p => !p.observer).Count;
		}
		Console.WriteLine("match server: " + (peer.observer ? "referee" : "player " + req.nickName) + " logged in, peer " + peer.peerID + ", mode " + req.gameMode + ", key " + req.networkKey);
		Send(peer, 0, new LoginRes { result = LoginRes.ID.SUCCESS, peerid = peer.peerID, charid = peer.charID });
		if (m_Room == null && !peer.observer)
		{
			// The room's mode, stage and key come with its first player.
			m_Room = req;
			FBLobby2Game.Instance.gameMode = (FBLobby2Game.GameMode)req.gameMode;
			FBLobby2Game.Instance.stage = (uint)req.stage;
			FBLobby2Game.Instance.networkKey = req.networkKey;
		}
		List<Peer> players = m_Peers.FindAll(p => !p.observer);
		if (m_Infos == null && players.Count == Players())
		{
			Seat(players);
		}
	}

	// The room is full: the game server's room's seats, or the players first, on alternate teams, then AI characters
	// into the seats GameModeHelper counts; models by id from 0, as the debug lobby offers them. The referee's Game
	// scene loads with these characters as a lobby hands them over; its client looks on from the first player's side
	// (the loading screen and the scoreboard look for the user among them).
	void Seat(List<Peer> players)
	{
		m_Infos = new CharacterInfos();
		FBLobby2Game.Instance.characters.Clear();
		List<CharacterInfo> seats;
		int count = m_Rooms.TryGetValue(m_Room.networkKey ?? "", out seats) ? 0 : GameModeHelper.GetCharacterCount();
		seats = seats ?? new List<CharacterInfo>();
		int[] teams = new int[2];
		for (int seat = 0; seat < count; seat++)
		{
			int team = seat < players.Count ? seat % 2 : (teams[0] <= teams[1] ? 0 : 1);
			teams[team]++;
			Peer player = seat < players.Count ? players[seat] : null;
			seats.Add(new CharacterInfo
			{
				charID = (uint)(seat + 1), temp_uid = (uint)(seat + 1), uid = player != null ? (uint)player.login.uid : 5000u + (uint)seat,
				model = (uint)seat, team = (uint)team, nickName = player != null ? player.login.nickName : "AI " + (seat + 1),
				type = player != null ? CharacterType.USER_REMOTE : CharacterType.AI_REMOTE,
			});
		}
		foreach (CharacterInfo info in seats)
		{
			m_Infos.charInfos.Add(info);
			FBLobby2Game.Instance.characters.Add(new FBLobby2Game.CharacterInfo { uid = info.uid, model = info.model, team = info.team, nickName = info.nickName,
				type = info.type == CharacterType.USER_REMOTE ? FBLobby2Game.CharacterType.USER_REMOTE : FBLobby2Game.CharacterType.AI_ORIGINAL });
		}
		UsersDataManager.instance.playUserData.uid = (int)m_Infos.charInfos[0].uid;
		// The scripts came with the clients' patch (PersistentData/fbgame/lua) by now.
		LuaScriptMgr.Instance.DoFile("Logic/Game");
		UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
	}

	// The players the room waits for: the game server's room's, else the mode's, as the client counts them for its raw login.
	int Players()
	{
		List<CharacterInfo> seats;
		if (m_Rooms.TryGetValue(m_Room.networkKey ?? "", out seats))
		{
			return seats.FindAll(s => s.type == CharacterType.USER_REMOTE).Count;
		}
		switch (m_Room.gameMode)
		{
			case FB.GameMode.MULTI_2ON2:
			case FB.GameMode.MULTI_3ON3_AI2:
				return 4;
			case FB.GameMode.MULTI_3ON3_AI0:
				return 6;
			default:
				return 2;
		}
	}

	// A peer's own channel (Message.Channel.THIS_GAME_CLIENT on its side).
	static uint Own(Peer p)
	{
		return 1000u + p.peerID;
	}

	void Loading()
	{
		List<Peer> players = m_Peers.FindAll(p => !p.observer && p.login != null);
		if (m_Room == null || m_Host == null || players.Count < Players() || !m_Peers.Exists(p => p.observer))
		{
			return;
		}
		LoadingStates states = new LoadingStates();
		foreach (Peer p in m_Peers)
		{
			states.loadingState.Add(new LoadingState { charID = p.charID, nickName = p.login.nickName, progress = p.progress });
		}
		foreach (Peer p in m_Peers)
		{
			Send(p, Own(p), states);
		}
		if (!m_Sent && m_Peers.TrueForAll(p => p.progress >= 80))
		{
			m_Sent = true;
			m_Host.OnGameStartCmd(m_Infos);
			foreach (Peer p in m_Peers)
			{
				// Each peer's own character is its USER_ORIGINAL; the referee's client runs the AI.
				CharacterInfos mine = ProtoBuf.Serializer.DeepClone(m_Infos);
				foreach (CharacterInfo info in mine.charInfos)
				{
					if (info.charID == p.charID)
					{
						info.type = CharacterType.USER_ORIGINAL;
					}
					else if (p.observer && info.type == CharacterType.AI_REMOTE)
					{
						info.type = CharacterType.AI_ORIGINAL;
					}
				}
				Send(p, Own(p), mine);
			}
		}
		if (!m_Started && m_Peers.TrueForAll(p => p.ready && p.progress == 100))
		{
			m_Started = true;
			Console.WriteLine("match server: all " + m_Peers.Count + " peers loaded, play");
			foreach (Peer p in m_Peers)
			{
				Send(p, Own(p), new C2SReady2Play { data = 0 });
			}
			m_Host.OnResoureLoaded();
		}
	}
}
