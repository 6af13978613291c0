// Stand-in for the Unity engine: UnityEngine.Profiling.Profiler, reporting the managed heap.
using System;

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static bool enabled { get; set; }
		public static bool enableBinaryLog { get; set; }
		public static string logFile { get; set; } = "";
		public static uint GetTotalAllocatedMemory() { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); }
		public static uint GetTotalReservedMemory() { return (uint)Math.Min(uint.MaxValue, GC.GetGCMemoryInfo().HeapSizeBytes); }
		public static uint GetTotalUnusedReservedMemory() { return GetTotalReservedMemory() - Math.Min(GetTotalReservedMemory(), GetTotalAllocatedMemory()); }
		/// <summary>
		/// These record nothing, unlike Unity, whose samples show up in the profiler.
		/// </summary>
		public static void BeginSample(string name) { }
		public static void EndSample() { }
	}
}
