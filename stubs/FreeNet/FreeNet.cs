// Stand-in for the FreeNet socket library types that the game's FreeNet.IPeer names.
namespace FreeNet
{
	/// <summary>The read-only wrapper type that IPeer names; no code here reads a value from it.</summary>
	public struct Const<T>
	{
	}

	/// <summary>A packet buffer passed to IPeer.send.</summary>
	public class PacketBufferWrapper
	{
	}
}
