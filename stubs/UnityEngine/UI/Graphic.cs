// Stand-in for the Unity engine (UnityEngine.UI graphics): state is kept, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public virtual Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		/// <summary>
		/// Null here; Unity's Graphic gives its white texture.
		/// </summary>
		public virtual Texture mainTexture { get { return null; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
		/// <summary>
		/// Empty here, so nothing is rebuilt; in Unity these mark the graphic dirty for its next
		/// canvas update.
		/// </summary>
		public virtual void SetAllDirty() { }
		public virtual void SetVerticesDirty() { }
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic, ILayoutElement
	{
		protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
		public void FontTextureChanged() { SetVerticesDirty(); }
		// No glyphs are laid out: the preferred size grows with the text as a fixed-width font would.
		public virtual float preferredWidth { get { return (text ?? "").Length * fontSize * 0.5f; } }
		public virtual float preferredHeight { get { return string.IsNullOrEmpty(text) ? 0 : (text.Split('\n').Length) * fontSize; } }
		public virtual float minWidth { get { return 0; } }
		public virtual float minHeight { get { return 0; } }
		public virtual float flexibleWidth { get { return -1; } }
		public virtual float flexibleHeight { get { return -1; } }
		public virtual int layoutPriority { get { return 0; } }
	}

	public class Image : MaskableGraphic, ILayoutElement
	{
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return m_Override ?? sprite; } set { m_Override = value; } }
		Sprite m_Override;
		public float fillAmount { get { return m_Fill; } set { m_Fill = Mathf.Clamp01(value); } }
		float m_Fill = 1f;
		/// <summary>
		/// With no sprite this gives null; Unity falls back to the material's main texture, else
		/// its white texture.
		/// </summary>
		public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
		public virtual float preferredWidth { get { return overrideSprite != null ? overrideSprite.rect.width : 0; } }
		public virtual float preferredHeight { get { return overrideSprite != null ? overrideSprite.rect.height : 0; } }
		public virtual float minWidth { get { return 0; } }
		public virtual float minHeight { get { return 0; } }
		public virtual float flexibleWidth { get { return -1; } }
		public virtual float flexibleHeight { get { return -1; } }
		public virtual int layoutPriority { get { return 0; } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public override Texture mainTexture { get { return texture; } }
	}
}
