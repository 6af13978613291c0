using System;
using System.Runtime.InteropServices;

namespace ENET
{
	/// <summary>
	/// The native ENetEvent filled by enet_host_service. Natural alignment gives the native offsets
	/// on 64-bit: type 0, peer 8, channelID 16, data 20, packet 24 (32 bytes).
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct ENetEvent
	{
		public ENetEventType type;

		public IntPtr peer;

		public byte channelID;

		public uint data;

		public IntPtr packet;
	}
}
