using System.Runtime.InteropServices;

namespace ENET
{
	/// <summary>
	/// Pack = 1 matches the packed native protocol header (4 bytes).
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct ENetProtocolCommandHeader
	{
		public byte command;

		public byte channelID;

		public ushort reliableSequenceNumber;
	}
}
