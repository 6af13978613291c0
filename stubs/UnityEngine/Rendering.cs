// Stand-in for the Unity engine (cameras, canvases, renderers, lightmaps): values set are kept, nothing is drawn; camera projections are plain math.

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, Nothing = 4 }
	public enum DepthTextureMode { None = 0 }
	public enum RenderingPath { UsePlayerSettings = -1, Forward }
	public enum TextAnchor { MiddleCenter }
	public enum LightmapsMode { NonDirectional }

	public class Camera : Behaviour
	{
		// The first enabled camera tagged MainCamera.
		public static Camera main { get { return System.Array.Find(FindObjectsOfType<Camera>(), c => c.gameObject.CompareTag("MainCamera")); } }
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public RenderTexture targetTexture { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public DepthTextureMode depthTextureMode { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		float aspect { get { return pixelHeight == 0 ? 1 : (float)pixelWidth / pixelHeight; } }
		public void Render() { }

		float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.InverseTransformPoint(position);
			float h = HalfHeight(c.z);
			if (h == 0) return new Vector3(0.5f, 0.5f, c.z);
			return new Vector3(c.x / (h * aspect) * 0.5f + 0.5f, c.y / h * 0.5f + 0.5f, c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			return transform.TransformPoint(new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1));
			return new Ray(near, far - near);
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public bool overrideSorting { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[1];
		public bool enabled { get; set; } = true;
		/// <summary>
		/// This gives the stored material itself, unlike Unity, whose material getter gives this
		/// renderer its own copy the first time it is used.
		/// </summary>
		public Material material { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
		/// <summary>
		/// Only the array is copied and the Material objects are shared, unlike Unity, which hands
		/// back copies that belong to this renderer.
		/// </summary>
		public Material[] materials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; } }
		public int sortingOrder { get; set; }
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		// No skinning: the pose is the mesh as it was imported.
		public void BakeMesh(Mesh mesh)
		{
			mesh.Clear();
			if (sharedMesh == null) return;
			// Only vertices and triangles are copied, so normals, UVs and other channels stay
			// cleared, unlike Unity's bake.
			mesh.vertices = (Vector3[])sharedMesh.vertices.Clone();
			mesh.triangles = (int[])sharedMesh.triangles.Clone();
		}
	}
	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[0];
		public bool useWorldSpace { get; set; } = true;

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
		public int positionCount { get { return m_Positions.Length; } set { System.Array.Resize(ref m_Positions, value); } }
		public void SetVertexCount(int count) { positionCount = count; }
		/// <summary>
		/// Both colours are ignored, while Unity's call sets the line's start and end colours.
		/// </summary>
		public void SetColors(Color start, Color end) { }
	}
	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public void Clear() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	public class LightmapData
	{
		public Texture2D lightmapLight { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
		public static LightmapsMode lightmapsMode { get; set; }
	}
}
