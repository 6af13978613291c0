/*
 * Fixed-layout acknowledgement command for native interop: a command header followed by received
 * sequence, sent-time and reliable-command counters.
 */
using System.Runtime.InteropServices;

namespace ENET
{
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public class ENetProtocolAcknowledge
	{
		public ENetProtocolCommandHeader header;

		public ushort receivedReliableSequenceNumber;

		public ushort receivedSentTime;

		public uint receivedReliableCommandsCount;

		public uint peerSentReliableCommandsCount;
	}
}
