// Stand-in for the Point of the A* path finder library (cell coordinates) that AIControlUtil builds.
namespace Algorithms
{
	public struct Point
	{
		public int X;
		public int Y;

		public Point(int x, int y)
		{
			X = x;
			Y = y;
		}
	}
}
