// Stand-in for the FreeNet socket library types that the game's FreeNet.IPeer names.
namespace FreeNet
{
	/// <summary>A value handed on read-only.</summary>
	public struct Const<T>
	{
		public readonly T Value;

	}

	/// <summary>A packet buffer passed to IPeer.send.</summary>
	public class PacketBufferWrapper
	{
	}
}
