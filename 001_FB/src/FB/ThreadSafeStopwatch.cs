using System.Diagnostics;

namespace FB.Network
{
    /// <summary>
    /// A Stopwatch that the frame thread and a reader thread can both read.
    /// </summary>
    public class ThreadSafeStopwatch
    {
        readonly Stopwatch watch = new Stopwatch();

        public void Start()
        {
            lock (watch) watch.Start();
        }

        public double ElapsedSeconds()
        {
            lock (watch) return watch.Elapsed.TotalSeconds;
        }
    }
}
