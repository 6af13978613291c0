/*
 * Generic interface: Push returns an int, Pop and Peek return a T, and Update takes an int.
 */
namespace Algorithms
{
	[Author("Doe, Jordan")]
	public interface IPriorityQueue<T>
	{
		int Push(T item);
		T Pop();
		T Peek();
		void Update(int i);
	}
}
