using System;
using System.Runtime.InteropServices;

namespace ENET
{
	/// <summary>
	/// The native ENetPacket. size_t fields are IntPtr so their width follows the platform.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct ENetPacket
	{
		public IntPtr referenceCount;

		public uint flags;

		public IntPtr data;

		public IntPtr dataLength;

		public IntPtr freeCallback;

		public IntPtr userData;
	}
}
