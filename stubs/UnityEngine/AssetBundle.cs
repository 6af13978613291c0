// Stand-in for the Unity engine: AssetBundle. A bundle's file is read but not unpacked (the engine's format is not
// known here): its assets are looked up as files by their asset path under the working directory (see Resources.cs),
// else given as blank placeholders. A bundle file that is not there gives a blank bundle. A bundle named after a folder
// (its asset path from "assets/" on, plus ".bd") holds the text files of that folder under the working directory.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_Bundle;
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object[] m_Assets;
		public Object asset { get { return m_Assets.Length > 0 ? m_Assets[0] : null; } }
	}

	public class AssetBundle : Object
	{
		static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();
		string m_Folder;

		public AssetBundle() { }

		public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
		{
			AssetBundle b = new AssetBundle();
			b.name = Path.GetFileNameWithoutExtension(path ?? "");
			if (!File.Exists(path)) b.m_Placeholder = true;
			string[] parts = Path.ChangeExtension(path ?? "", null).Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length && b.m_Folder == null; i++)
			{
				string dir = parts[i].ToLower() == "assets" ? AssetFiles.Resolve(Directory.GetCurrentDirectory(), string.Join("/", parts, i, parts.Length - i)) : null;
				if (dir != null && Directory.Exists(dir)) b.m_Folder = dir;
			}
			s_Loaded.Add(b);
			return b;
		}
		public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0u); }
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
		{
			AssetBundle b = new AssetBundle();
			s_Loaded.Add(b);
			return b;
		}
		static AssetBundleCreateRequest Done(AssetBundle b) { AssetBundleCreateRequest r = new AssetBundleCreateRequest { m_Bundle = b }; r.Complete(); return r; }

		// The start registers what a prefab holds: build gets the blank prefab (not in the scene) and adds the prefab's
		// components to it.
		public static void RegisterBuilder(string assetPath, Action<GameObject> build) { AssetFiles.s_Builders[assetPath] = build; }

		public bool Contains(string name) { return !string.IsNullOrEmpty(name); }

		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		// The same object is given back for the same name and type while the bundle is loaded.
		public Object LoadAsset(string name, Type type)
		{
			if (m_Destroyed) return null;
			string key = type.FullName + ":" + name;
			Object o;
			if (!m_Assets.TryGetValue(key, out o)) m_Assets[key] = o = AssetFiles.Load(Directory.GetCurrentDirectory(), name, type);
			return o;
		}
		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest r = new AssetBundleRequest { m_Assets = new[] { LoadAsset(name, type) } };
			r.Complete();
			return r;
		}
		public T[] LoadAllAssets<T>() where T : Object
		{
			if (m_Folder != null && (typeof(T) == typeof(Object) || typeof(T) == typeof(TextAsset)))
				foreach (string f in Directory.GetFiles(m_Folder)) LoadAsset(f, typeof(T));
			return new List<Object>(m_Assets.Values).FindAll(o => o is T).ConvertAll(o => (T)o).ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_Assets.Values) DestroyImmediate(o);
			m_Assets.Clear();
			s_Loaded.Remove(this);
			m_Destroyed = true;
		}
	}
}
