/*
 * The members are distinct powers of two from 1 to 32, so each one is a single bit.
 */
namespace Algorithms
{
	[Author("Doe, Jordan")]
	public enum PathFinderNodeType
	{
		Start = 1,
		End = 2,
		Open = 4,
		Close = 8,
		Current = 16,
		Path = 32,
	}
}
