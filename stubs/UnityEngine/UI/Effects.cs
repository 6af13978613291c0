// Stand-in for the Unity engine (UnityEngine.UI mesh effects): the effects edit the vertex lists they are given.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface IMeshModifier
	{
		void ModifyMesh(Mesh mesh);
		void ModifyMesh(VertexHelper verts);
	}

	public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		/// <summary>
		/// Empty here; Unity's version wraps the mesh in a VertexHelper, calls ModifyMesh on it and
		/// writes the result back.
		/// </summary>
		public virtual void ModifyMesh(Mesh mesh) { }
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1, -1);

		// Puts tinted copies of the vertices, one set an offset, behind the original ones.
		protected void AddCopies(List<UIVertex> verts, params Vector2[] offsets)
		{
			List<UIVertex> original = new List<UIVertex>(verts);
			verts.Clear();
			foreach (Vector2 o in offsets)
				foreach (UIVertex src in original)
				{
					UIVertex v = src;
					v.position += new Vector3(o.x, o.y, 0);
					Color32 c = effectColor;
					c.a = (byte)(c.a * src.color.a / 255);
					v.color = c;
					verts.Add(v);
				}
			verts.AddRange(original);
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			AddCopies(verts, effectDistance);
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}

	public class Outline : Shadow
	{
		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			Vector2 d = effectDistance;
			AddCopies(verts, d, new Vector2(d.x, -d.y), new Vector2(-d.x, d.y), -d);
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}
