// Stand-in for the Unity engine (immediate-mode GUI, gizmos, GL, Graphics, RectTransformUtility): nothing is drawn;
// buttons are never pressed; rectangle math is plain.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
	}

	public class GUIContent
	{
		public static GUIContent none { get; } = new GUIContent();
		public GUIContent() { }
		public string text { get; set; } = "";
	}

	/// <summary>
	/// Width and Height give alike options, since only the number is kept, while Unity's options
	/// also record which dimension they set.
	/// </summary>
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption(float value) { this.value = value; }
		internal readonly float value;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(height); }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
	}

	public static class RectTransformUtility
	{
		// Screen point to the rectangle's local plane, through the camera when one is given (none: screen = world).
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (rect == null) return false;
			Vector3 world = screenPoint;
			if (cam != null)
			{
				Ray ray = cam.ScreenPointToRay(screenPoint);
				Vector3 normal = rect.rotation * Vector3.back;
				float denom = Vector3.Dot(ray.direction, normal);
				if (Mathf.Abs(denom) < 1e-6f) return false;
				world = ray.GetPoint(Vector3.Dot(rect.position - ray.origin, normal) / denom);
			}
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}
