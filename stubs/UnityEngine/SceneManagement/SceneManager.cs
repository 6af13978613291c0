// Stand-in for the Unity engine: UnityEngine.SceneManagement. Scenes are not files here: the program's start
// registers a builder for each scene name, which makes the objects the scene would hold.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int m_Handle;

		public string name { get { return SceneManager.s_Names.Count > m_Handle && m_Handle > 0 ? SceneManager.s_Names[m_Handle] : ""; } }
		public bool isLoaded { get { return SceneManager.s_Loaded.Contains(m_Handle); } }
		public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
		public GameObject[] GetRootGameObjects()
		{
			int h = m_Handle;
			return GameObject.s_Scene.FindAll(go => go.m_SceneHandle == h && go.transform.parent == null).ToArray();
		}
		public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).m_Handle == m_Handle; }
		public override int GetHashCode() { return m_Handle; }
	}

	public static class SceneManager
	{
		static readonly List<KeyValuePair<string, Action>> s_Builders = new List<KeyValuePair<string, Action>>();
		internal static readonly List<string> s_Names = new List<string> { "" };
		internal static readonly List<int> s_Loaded = new List<int>();
		static int s_Active;
		// The scene that objects made now belong to (the one being built, else the active one).
		internal static int s_Current;

		// Registers the builder of a scene: it makes the scene's objects when the scene loads. The order of registration gives the build index.
		public static void RegisterBuilder(string name, Action build)
		{
			s_Builders.RemoveAll(kv => kv.Key == name);
			s_Builders.Add(new KeyValuePair<string, Action>(name, build));
		}
		internal static int BuildIndex(string name) { return s_Builders.FindIndex(kv => kv.Key == name); }
		internal static bool CanLoad(string name) { return BuildIndex(name) >= 0; }

		public static Scene GetActiveScene() { return new Scene { m_Handle = s_Active }; }
		public static Scene GetSceneByName(string name)
		{
			foreach (int h in s_Loaded) if (s_Names[h] == name) return new Scene { m_Handle = h };
			return new Scene();
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		// The load happens at the end of the frame, as in the engine (at once when no frame loop runs yet: see PlayerLoop).
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (sceneName == null || !CanLoad(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.m_Progress = 0.9f;
			PlayerLoop.EndOfFrame(() => { Load(sceneName, mode); op.Complete(); return true; });
			return op;
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in GameObject.s_Scene.ToArray())
					if (go.transform.parent == null && !go.m_DontDestroy && !go.m_Destroyed) go.DestroyNow();
				foreach (int h in s_Loaded.ToArray()) Unloaded(h);
			}
			int handle = s_Names.Count;
			s_Names.Add(name);
			s_Loaded.Add(handle);
			int before = s_Current;
			s_Current = handle;
			try { s_Builders[BuildIndex(name)].Value(); }
			catch (Exception e) { Debug.LogException(e); }
			if (mode == LoadSceneMode.Single) { s_Active = handle; Time.LevelLoaded(); } else s_Current = before;
		}

		static void Unloaded(int handle)
		{
			s_Loaded.Remove(handle);
		}

		public static bool UnloadScene(string sceneName) { return UnloadScene(GetSceneByName(sceneName)); }
		public static bool UnloadScene(Scene scene)
		{
			if (!scene.isLoaded) return false;
			foreach (GameObject go in scene.GetRootGameObjects()) go.DestroyNow();
			Unloaded(scene.m_Handle);
			return true;
		}
	}
}
