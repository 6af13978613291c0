using UnityEngine.Profiling;

/// <summary>Named profiler sections around the UI's costly steps.</summary>
public static class ProfilerSample
{
    public static void BeginSample(string name)
    {
        Profiler.BeginSample(name);
    }

    public static void EndSample()
    {
        Profiler.EndSample();
    }
}
