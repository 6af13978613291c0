// Stand-in for the Unity engine: Application. The data folders are folders under the working directory.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
	}
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string Folder(string name)
		{
			string p = Path.Combine(Directory.GetCurrentDirectory(), name).Replace('\\', '/');
			Directory.CreateDirectory(p);
			return p;
		}
		public static string dataPath { get { return Folder("Data"); } }
		public static string persistentDataPath { get { return Folder("PersistentData"); } }
		public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
		public static string temporaryCachePath { get { return Folder("TemporaryCache"); } }

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
		/// <summary>
		/// Always true, even when platform names an editor, where Unity gives false outside play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string version { get; set; } = "1.0.0";
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;

		public static event LogCallback logMessageReceived;
		public static event Action quitting;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback l = logMessageReceived;
			if (l != null) l(condition, stackTrace, type);
		}

		// Ends the frame loop after the current frame; each live script hears OnApplicationQuit.
		public static void Quit()
		{
			if (PlayerLoop.s_Quit) return;
			PlayerLoop.s_Quit = true;
			if (quitting != null) quitting();
			foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) b.Call("OnApplicationQuit");
		}
		/// <summary>
		/// exitCode is dropped, while Unity hands it to the process.
		/// </summary>
		public static void Quit(int exitCode) { Quit(); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return SceneManagement.SceneManager.CanLoad(levelName); }
	}
}
