using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using ENET;
using FB;
using UnityEngine;
using Xunit;

// The project's code that runs through the outside libraries: native ENet, Lua hotfix hooks, CSV tables.
[Collection("Unity")]
public class LibrariesTests
{
	static void Send(IntPtr peer, byte[] data)
	{
		IntPtr buf = Marshal.AllocHGlobal(data.Length);
		Marshal.Copy(data, 0, buf, data.Length);
		ENetWrapper.enet_peer_send(peer, 0, ENetWrapper.enet_packet_create(buf, new IntPtr(data.Length), 1u));
		Marshal.FreeHGlobal(buf);
	}

	[Fact]
	public void ENetConnectionHandshakesAndExchangesPacketsWithALocalHost()
	{
		ushort port;
		using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			port = (ushort)((IPEndPoint)probe.Client.LocalEndPoint).Port;
		Assert.Equal(0, ENetWrapper.enet_initialize());
		IntPtr address = Marshal.AllocHGlobal(Marshal.SizeOf<ENetAddress>());
		Marshal.StructureToPtr(new ENetAddress { port = port }, address, false);
		ENetWrapper.enet_address_set_host(address, "127.0.0.1");
		IntPtr server = ENetWrapper.enet_host_create(address, new IntPtr(1), new IntPtr(1), 0, 0);
		IntPtr ev = Marshal.AllocHGlobal(Marshal.SizeOf<ENetEvent>());
		ENetConnection connection = new ENetConnection(false, 0);
		connection.setRemoteAddress("127.0.0.1", port);
		string clientGot = null, serverGot = null;
		connection.onMessage = (data, length, channel) => clientGot = Encoding.ASCII.GetString(data, 0, length);
		IEnumerator run = connection.Connect();
		bool sent = false;
		for (int i = 0; i < 2000 && (serverGot == null || clientGot == null); i++)
		{
			run.MoveNext();
			while (ENetWrapper.enet_host_service(server, ev, 1) > 0)
			{
				ENetEvent e = Marshal.PtrToStructure<ENetEvent>(ev);
				if (e.type == ENetEventType.ENET_EVENT_TYPE_CONNECT)
					Send(e.peer, Encoding.ASCII.GetBytes(ENetConnection.handshake));
				if (e.type == ENetEventType.ENET_EVENT_TYPE_RECEIVE)
				{
					ENetPacket packet = Marshal.PtrToStructure<ENetPacket>(e.packet);
					byte[] data = new byte[(int)packet.dataLength];
					Marshal.Copy(packet.data, data, 0, data.Length);
					serverGot = Encoding.ASCII.GetString(data);
					ENetWrapper.enet_packet_destroy(e.packet);
					Send(e.peer, Encoding.ASCII.GetBytes("pong"));
				}
			}
			if (connection.Connected && !sent)
				sent = connection.Send(Encoding.ASCII.GetBytes("ping"));
		}
		connection.Finallize();
		ENetWrapper.enet_host_destroy(server);
		Marshal.FreeHGlobal(ev);
		Marshal.FreeHGlobal(address);
		Assert.Equal("ping", serverGot);
		Assert.Equal("pong", clientGot);
	}

	[Fact]
	public void LuaHotfixHookReplacesTheMethodItIsSetOn()
	{
		AppFacade.Instance.StartUp();
		PredictPath path = new GameObject("path").AddComponent<PredictPath>();
		LuaScriptMgr.Instance.lua.DoString("luanet.load_assembly('Assembly-CSharp'); PredictPath = luanet.import_type('PredictPath'); PredictPath.m_Hook_GetMaximumHeightTime = function(self) return 2.5 end");
		float hooked = path.GetMaximumHeightTime();
		LuaScriptMgr.Instance.lua.DoString("PredictPath.m_Hook_GetMaximumHeightTime = nil");
		Assert.Equal(2.5f, hooked);
		Assert.Equal(0f, path.GetMaximumHeightTime());
	}

	[Fact]
	public void AIAttributeRowsAreReadFromCsvText()
	{
		string row = string.Join(",", Enumerable.Range(0, 28).Select(i => i == 0 ? "901" : i == 27 ? "1" : i.ToString()));
		AIAttributeCSVReader.instance.ReadAIAttributeData("id,screen\r\n" + row + "\r\n");
		AIAttributeData data = AIAttributeCSVReader.instance.GetAttributeListByID(901);
		Assert.Equal(26, data.pass);
		Assert.Equal(2, data.steal);
	}
}
