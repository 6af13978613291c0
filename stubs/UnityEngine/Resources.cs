// Stand-in for the Unity engine: Resources and the lookup of assets. An asset is a real file when one is found at its
// path under the working directory (Resources.Load looks in the folder Resources), letter case aside, with or without
// a text extension; a TextAsset then holds the file's bytes. A prefab whose content the start registered
// (AssetBundle.RegisterBuilder) is built by it; any other asset is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class AssetFiles
	{
		static readonly string[] s_Extensions = { "", ".txt", ".bytes", ".json", ".csv", ".xml", ".lua", ".tsv" };
		internal static readonly Dictionary<string, Action<GameObject>> s_Builders = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);

		// The file at this path under root, matching each part of the path without regard to letter case.
		internal static string Find(string root, string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			foreach (string ext in s_Extensions)
			{
				string p = Resolve(Path.IsPathRooted(path) ? "/" : root, path.TrimStart('/') + ext);
				if (p != null && File.Exists(p)) return p;
			}
			return null;
		}
		internal static string Resolve(string dir, string path)
		{
			foreach (string part in path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string exact = Path.Combine(dir, part);
				if (File.Exists(exact) || Directory.Exists(exact)) { dir = exact; continue; }
				if (!Directory.Exists(dir)) return null;
				string found = null;
				foreach (string e in Directory.EnumerateFileSystemEntries(dir))
					if (string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) { found = e; break; }
				if (found == null) return null;
				dir = found;
			}
			return dir;
		}

		// The asset at path: a TextAsset from a real file, else a blank placeholder named after the path's last part.
		internal static Object Load(string root, string path, Type type)
		{
			if (type == null) type = typeof(Object);
			string file = Find(root, path);
			string name = Path.GetFileNameWithoutExtension(path ?? "");
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file), name);
			Object o = Object.CreatePlaceholder(type == typeof(Object) ? typeof(GameObject) : type, name);
			Action<GameObject> build;
			if (o is GameObject && path != null && s_Builders.TryGetValue(path, out build)) build((GameObject)o);
			return o;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(Directory.GetCurrentDirectory(), "Resources"); } }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		// The same asset is given back for the same path and type, as long as it is not unloaded.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (!s_Loaded.TryGetValue(key, out o) || o == null) s_Loaded[key] = o = AssetFiles.Load(Root, path, systemTypeInstance);
			return o;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		// Every real file in the folder, for text assets; no blank assets are made up for a whole folder.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Root, path ?? "");
			if (Directory.Exists(dir) && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)))
				foreach (string f in Directory.GetFiles(dir))
					list.Add(Load(Path.Combine(path ?? "", Path.GetFileName(f)), systemTypeInstance));
			return list.ToArray();
		}
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(s_Loaded))
				if (ReferenceEquals(kv.Value, assetToUnload)) s_Loaded.Remove(kv.Key);
		}
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}
}
