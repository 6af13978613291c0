// Stand-in for HOTween's path plugin (PlugVector3Path) and its path component (HOPath): a Vector3 property
// moved along waypoints, straight or curved (Catmull-Rom), optionally turning its transform along the path.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		internal abstract void Init(object current, bool relative);
		internal abstract void Apply(Tweener tween, float t, Action<object> set);
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path : Core.ABSTweenPlugin
	{
		readonly Vector3[] m_Points;
		readonly bool m_Relative;
		readonly PathType m_PathType;
		Vector3[] m_Path;
		bool m_Orient;

		public PlugVector3Path(Vector3[] p_path, bool p_isRelative, PathType p_type)
		{
			m_Points = p_path;
			m_Relative = p_isRelative;
			m_PathType = p_type;
		}

		public PlugVector3Path OrientToPath()
		{
			m_Orient = true;
			return this;
		}

		/// <summary>
		/// The lock axis is ignored here, so this acts like OrientToPath(); HOTween's version keeps
		/// the rotation on that axis fixed.
		/// </summary>
		public PlugVector3Path OrientToPath(Axis p_lockRotationAxis)
		{
			return OrientToPath();
		}

		internal override void Init(object current, bool relative)
		{
			Vector3 start = (Vector3)current;
			List<Vector3> path = new List<Vector3> { start };
			foreach (Vector3 p in m_Points)
				path.Add(m_Relative || relative ? start + p : p);
			m_Path = path.ToArray();
		}

		internal override void Apply(Tweener tween, float t, Action<object> set)
		{
			Vector3 pos = Point(t);
			set(pos);
			Transform tr = tween.target as Transform;
			if (m_Orient && tr != null)
			{
				Vector3 ahead = Point(Mathf.Min(t + 0.01f, 1f)) - pos;
				if (ahead.sqrMagnitude > 1e-8f) tr.rotation = Quaternion.LookRotation(ahead);
			}
		}

		Vector3 Point(float t)
		{
			int segments = m_Path.Length - 1;
			if (segments < 1) return m_Path[0];
			float s = Mathf.Clamp01(t) * segments;
			int i = Math.Min((int)s, segments - 1);
			float u = s - i;
			if (m_PathType == PathType.Linear) return Vector3.LerpUnclamped(m_Path[i], m_Path[i + 1], u);
			Vector3 p0 = m_Path[Math.Max(i - 1, 0)], p1 = m_Path[i], p2 = m_Path[i + 1], p3 = m_Path[Math.Min(i + 2, segments)];
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u * u + (3f * p1 - p0 - 3f * p2 + p3) * u * u * u);
		}
	}
}

namespace Holoville.HOTween.Path
{
	/// <summary>A path drawn in the editor: its waypoints, in world space.</summary>
	public class HOPath : MonoBehaviour
	{
		public List<Vector3> nodes = new List<Vector3>();
		public PathType pathType = PathType.Curved;

		public PlugVector3Path MakePlugVector3Path()
		{
			return new PlugVector3Path(nodes.ToArray(), false, pathType);
		}
	}
}
