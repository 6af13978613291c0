// Stand-in for the Unity engine (asset types): each keeps the values set on it; nothing is loaded to a GPU or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderTextureFormat { ARGB32, Default }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Nothing is drawn, so there are no screen pixels to read.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		byte[] m_Encoded;
		// No image codec: the texture keeps the file it was loaded from and gives it back.
		public bool LoadImage(byte[] data) { m_Encoded = data; return data != null && data.Length > 0; }
		public byte[] EncodeToJPG() { return m_Encoded ?? new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; this.format = format; }
		public int depth { get; set; }
		public int antiAliasing { get; set; } = 1;
		public RenderTextureFormat format { get; set; }
		public void Release() { m_Created = false; }
		bool m_Created;
		/// <summary>
		/// A new texture is made on each call, with no pool as in Unity.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
		public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.Release(); }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
		}
	}

	public class Font : Object
	{
		/// <summary>
		/// Never raised in this stub, whereas Unity raises it when a font's texture is rebuilt.
		/// </summary>
		public static event Action<Font> textureRebuilt;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		// There is no shader compiler: a shader is its name, the same object for the same name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name ?? "", out s)) s_Shaders[name ?? ""] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// The copy takes the shader, name, render queue and properties, but not the keywords or
		/// mainTextureOffset, which a copy in Unity keeps as well.
		/// </summary>
		public Material(Material source) { shader = source.shader; name = source.name; renderQueue = source.renderQueue; foreach (var p in source.m_Props) m_Props[p.Key] = p.Value; }
		public Shader shader { get; set; }
		readonly HashSet<string> m_Keywords = new HashSet<string>();
		public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
		public Vector2 mainTextureOffset { get; set; }
		public int renderQueue { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		T Get<T>(string name) { object v; return m_Props.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		bool HasProperty(string name) { return m_Props.ContainsKey(name); }
		public void SetFloat(string name, float value) { m_Props[name] = value; }
		public void SetInt(string name, int value) { m_Props[name] = (float)value; }
		public void SetColor(string name, Color value) { m_Props[name] = value; }
		public Color GetColor(string name) { return HasProperty(name) ? Get<Color>(name) : Color.white; }
		public void SetTexture(string name, Texture value) { m_Props[name] = value; }
		Texture GetTexture(string name) { return Get<Texture>(name); }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
		public bool preloadAudioData { get; set; } = true;
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
	}

	public class PhysicMaterial : Object { }
}
