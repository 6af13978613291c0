// Stand-in for the Unity engine (CanvasRenderer, UIVertex): keeps what is set on it; nothing reaches a screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector2 uv0;
		public Vector2 uv1;
		internal static UIVertex simpleVert = new UIVertex { normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1), color = new Color32(255, 255, 255, 255) };
	}

	public class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		readonly List<Material> m_Materials = new List<Material>(), m_PopMaterials = new List<Material>();
		public bool hasRectClipping { get; private set; }
		public bool hasPopInstruction { get; set; }
		public int materialCount { get { return m_Materials.Count; } set { Resize(m_Materials, value); } }
		public int popMaterialCount { get { return m_PopMaterials.Count; } set { Resize(m_PopMaterials, value); } }
		/// <summary>
		/// These are fixed values, because nothing is batched or drawn, whereas Unity reports depth
		/// and movement from its canvas rebuild.
		/// </summary>
		public int relativeDepth { get { return 0; } }
		public int absoluteDepth { get { return 0; } }
		public bool hasMoved { get { return false; } }
		public bool cull { get; set; }
		public Texture texture { get; private set; }
		public Mesh mesh { get; private set; }

		static void Resize(List<Material> list, int count) { while (list.Count < count) list.Add(null); if (list.Count > count) list.RemoveRange(count, list.Count - count); }
		public void SetColor(Color color) { m_Color = color; }
		public Color GetColor() { return m_Color; }
		public float GetAlpha() { return m_Color.a; }
		public void SetAlpha(float alpha) { m_Color.a = alpha; }
		/// <summary>
		/// The rect is ignored and only the flag is kept, so nothing is clipped.
		/// </summary>
		public void EnableRectClipping(Rect rect) { hasRectClipping = true; }
		public void DisableRectClipping() { hasRectClipping = false; }
		public void SetMaterial(Material material, int index) { if (materialCount <= index) materialCount = index + 1; m_Materials[index] = material; }
		public void SetMaterial(Material material, Texture texture) { materialCount = System.Math.Max(materialCount, 1); m_Materials[0] = material; this.texture = texture; }
		public Material GetMaterial() { return GetMaterial(0); }
		public Material GetMaterial(int index) { return index >= 0 && index < m_Materials.Count ? m_Materials[index] : null; }
		public void SetPopMaterial(Material material, int index) { if (popMaterialCount <= index) popMaterialCount = index + 1; m_PopMaterials[index] = material; }
		public Material GetPopMaterial(int index) { return index >= 0 && index < m_PopMaterials.Count ? m_PopMaterials[index] : null; }
		public void SetTexture(Texture texture) { this.texture = texture; }
		/// <summary>
		/// The texture is ignored and not stored, unlike SetTexture.
		/// </summary>
		public void SetAlphaTexture(Texture texture) { }
		public void SetMesh(Mesh mesh) { this.mesh = mesh; }
		public void Clear() { mesh = null; texture = null; m_Materials.Clear(); m_PopMaterials.Clear(); }

		// Splits a triangle list of vertices into parallel streams, one index a vertex.
		public static void SplitUIVertexStreams(List<UIVertex> verts, List<Vector3> positions, List<Color32> colors, List<Vector2> uv0S, List<Vector2> uv1S, List<Vector3> normals, List<Vector4> tangents, List<int> indices)
		{
			positions.Clear(); colors.Clear(); uv0S.Clear(); uv1S.Clear(); normals.Clear(); tangents.Clear(); indices.Clear();
			for (int i = 0; i < verts.Count; i++)
			{
				UIVertex v = verts[i];
				positions.Add(v.position); colors.Add(v.color); uv0S.Add(v.uv0); uv1S.Add(v.uv1); normals.Add(v.normal); tangents.Add(v.tangent); indices.Add(i);
			}
		}

		// Joins parallel streams back into a triangle list of vertices, in index order.
		public static void CreateUIVertexStream(List<UIVertex> verts, List<Vector3> positions, List<Color32> colors, List<Vector2> uv0S, List<Vector2> uv1S, List<Vector3> normals, List<Vector4> tangents, List<int> indices)
		{
			verts.Clear();
			foreach (int i in indices)
				verts.Add(new UIVertex { position = positions[i], color = colors[i], uv0 = uv0S[i], uv1 = uv1S[i], normal = normals[i], tangent = tangents[i] });
		}

		public static void AddUIVertexStream(List<UIVertex> verts, List<Vector3> positions, List<Color32> colors, List<Vector2> uv0S, List<Vector2> uv1S, List<Vector3> normals, List<Vector4> tangents)
		{
			foreach (UIVertex v in verts)
			{
				positions.Add(v.position); colors.Add(v.color); uv0S.Add(v.uv0); uv1S.Add(v.uv1); normals.Add(v.normal); tangents.Add(v.tangent);
			}
		}
	}
}
