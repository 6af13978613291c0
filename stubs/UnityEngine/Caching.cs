// Stand-in for the Unity engine: Caching, the asset bundle cache (bundles are read from disk as they are).
namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static bool enabled { get; set; } = true;
	}
}
