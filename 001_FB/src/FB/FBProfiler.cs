/*
 * Profiling helpers: static methods report memory in whole megabytes and time code with one shared
 * stopwatch. The component waits until the game reaches Jumpball and then records binary profiler
 * logs into numbered files.
 */
using UnityEngine;
using UnityEngine.Profiling;
using System.Collections;
using System.Diagnostics;

namespace FB
{
    public class FBProfiler : MonoBehaviour
    {
        public enum Mode
        {
            REMOTE,
            DEVICE
        }

        public Mode mode = Mode.DEVICE;

        public const int SIZE_KB = 1024;
        public const int SIZE_MB = 1048576; // 1024 * 1024

        /// <summary>
        /// Shared by every caller, so a new Begin call restarts the timing of any measurement
        /// already in progress.
        /// </summary>
        private static Stopwatch timer = new Stopwatch();

        private int _count = 0;

        /// <summary>
        /// Integer division truncates, e.g. 1,572,864 bytes reports as 1MB.
        /// </summary>
        public static string GetMemoryUsageText()
        {
            return string.Format("TotalAllocatedMemory : {0}MB, TotalReservedMemory : {1}MB, TotalUnusedReservedMemory : {2} MB.",
                             Profiler.GetTotalAllocatedMemory() / SIZE_MB,
                             Profiler.GetTotalReservedMemory() / SIZE_MB,
                             Profiler.GetTotalUnusedReservedMemory() / SIZE_MB);
        }

        public static object GetTotalAllocatedMemory()
        {
            return string.Format("{0}MB,",
                             Profiler.GetTotalAllocatedMemory() / SIZE_MB);
        }

        public static void BeginDiagnosticsCodeTime()
        {
            timer.Reset();
            timer.Start();
        }

        public static string EndDiagnosticsCodeTime()
        {
            timer.Stop();
            return string.Format("Code ExcuteTime : {0}ms", timer.ElapsedMilliseconds);
        }

        /// <summary>
        /// Clears the log target, polls each frame until the game state is Jumpball, stops this
        /// component's other coroutines and begins logging from file 0.
        /// </summary>
        private IEnumerator Start()
        {
            Profiler.logFile = string.Empty;
            while (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.Jumpball) yield return null;
            StopAllCoroutines();
            _count = 0;
            StartCoroutine(SaveProfilerData());
        }

        /// <summary>
        /// 쓰레드 고갈까지 프로파일러툴 데이터를 파일로 쌓이게 한다.
        /// 쓰레드가 고갈되면 다음 파일을 생성하여 프로파일러툴 데이터를 쌓으면서 쓰레드 고갈을 방지한다.
        /// </summary>
        private IEnumerator SaveProfilerData()
        {
            while (true)
            {
                // Produces profilerLog0, profilerLog1 and so on under persistentDataPath, each
                // covering about 300 frames.
                var filepath = Application.persistentDataPath + "/profilerLog" + _count;
                Profiler.logFile = filepath;
                Profiler.enableBinaryLog = true;
                Profiler.enabled = true;

                for (int _i = 0; _i < 300; _i++)
                {
                    yield return new WaitForEndOfFrame();
                    // Turns the profiler back on if something disabled it while the current file
                    // was being recorded.
                    if (Profiler.enabled == false)
                    {
                        Profiler.enabled = true;
                    }
                }
                _count++;
            }
        }
    }
}
