// Stand-in for the Unity engine (UnityEngine.UI layout): layout values are kept and read the way Unity reads them; children are not moved.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface ILayoutElement
	{
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }
	}

	public class LayoutElement : UIBehaviour, ILayoutElement
	{
		public float minWidth { get; set; } = -1;
		public float preferredWidth { get; set; } = -1;
		public float flexibleWidth { get; set; } = -1;
		public float minHeight { get; set; } = -1;
		public float preferredHeight { get; set; } = -1;
		public float flexibleHeight { get; set; } = -1;
		public int layoutPriority { get; set; } = 1;
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour, ILayoutElement
	{
		/// <summary>
		/// Always 0 or -1 here, whatever the children hold; Unity's groups work these sizes out
		/// from their children's layout values and padding.
		/// </summary>
		public virtual float minWidth { get { return 0; } }
		public virtual float preferredWidth { get { return 0; } }
		public virtual float flexibleWidth { get { return -1; } }
		public virtual float minHeight { get { return 0; } }
		public virtual float preferredHeight { get { return 0; } }
		public virtual float flexibleHeight { get { return -1; } }
		public virtual int layoutPriority { get { return 0; } }
	}

	public class HorizontalLayoutGroup : LayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
		public int constraintCount { get; set; } = 2;
	}

	public static class LayoutUtility
	{
		public static float GetMinSize(RectTransform rect, int axis) { return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect); }
		public static float GetPreferredSize(RectTransform rect, int axis) { return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect); }
		public static float GetFlexibleSize(RectTransform rect, int axis) { return axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect); }
		public static float GetMinWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.minWidth, 0); }
		public static float GetPreferredWidth(RectTransform rect) { return Mathf.Max(GetMinWidth(rect), GetLayoutProperty(rect, e => e.preferredWidth, 0)); }
		public static float GetFlexibleWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleWidth, 0); }
		public static float GetMinHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.minHeight, 0); }
		public static float GetPreferredHeight(RectTransform rect) { return Mathf.Max(GetMinHeight(rect), GetLayoutProperty(rect, e => e.preferredHeight, 0)); }
		public static float GetFlexibleHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleHeight, 0); }
		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
		{
			ILayoutElement source;
			return GetLayoutProperty(rect, property, defaultValue, out source);
		}

		// The highest-priority active element with a non-negative value wins; on a tie the larger value.
		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
		{
			source = null;
			if (rect == null) return 0;
			float value = defaultValue;
			int priority = int.MinValue;
			foreach (ILayoutElement e in rect.GetComponents<ILayoutElement>())
			{
				Behaviour b = e as Behaviour;
				if (b != null && !b.isActiveAndEnabled) continue;
				float v = property(e);
				if (v < 0) continue;
				if (e.layoutPriority > priority || (e.layoutPriority == priority && v > value)) { value = v; priority = e.layoutPriority; source = e; }
			}
			return value;
		}
	}
}
