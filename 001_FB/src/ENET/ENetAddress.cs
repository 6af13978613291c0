using System.Runtime.InteropServices;

namespace ENET
{
	/// <summary>
	/// The native ENetAddress: host in network byte order, port in host byte order.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct ENetAddress
	{
		public uint host;

		public ushort port;
	}
}
