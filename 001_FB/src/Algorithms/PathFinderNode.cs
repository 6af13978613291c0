/*
 * A mutable struct of seven public int fields, all of them zero when default-constructed.
 */
namespace Algorithms
{
	[Author("Doe, Jordan")]
	public struct PathFinderNode
	{
		public int F;
		public int G;
		public int H;
		public int X;
		public int Y;
		public int PX;
		public int PY;
	}
}
