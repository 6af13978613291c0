/*
 * Measures elapsed seconds with the Windows performance counter, read through Kernel32. The static
 * constructor reads the counter frequency once, Start records the current count, and GetTime
 * divides the counts since that start by the frequency. Before Start is called, the start count is
 * zero, so GetTime counts from zero.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Algorithms
{
    public static class HighResolutionTime
    {
        static HighResolutionTime()
        {
            QueryPerformanceFrequency(out mFrequency);
        }

        public static double GetTime()
        {
            long perfcount;
            QueryPerformanceCounter(out perfcount);
            long calcTime = perfcount - mStartCounter;
            // Dividing as doubles keeps the fraction: 3,000,000 counts at 10,000,000 per second
            // gives 0.3 seconds.
            return (double)calcTime / (double)mFrequency;
        }

        /// <summary>
        /// Start the Performance timer.
        /// </summary>
        public static void Start()
        {
            QueryPerformanceCounter(out mStartCounter);
        }

        [DllImport("Kernel32.dll")]
        private static extern System.Boolean QueryPerformanceCounter(
            out long perfcount);

        [DllImport("Kernel32.dll")]
        private static extern System.Boolean QueryPerformanceFrequency(
            out long freq);
        private static long mStartCounter;
        private static long mFrequency;
    }
}
