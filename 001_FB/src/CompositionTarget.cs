/*
 * Forwards pointer and drag events from a UI button to a shared CompositionSystem, passing the
 * button's RectTransform along with Unity's event data. Start and each handler first check a
 * static Lua function: when the m_Hook_ one is set it receives the call and the C# body is
 * skipped; otherwise the m_Fix_ one, if set, runs before the C# body. Start caches the
 * RectTransform and dims the button by clearing selected. The system property must be assigned
 * from outside before events arrive, or each event only logs an error.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using LuaInterface;

public class CompositionTarget : MonoBehaviour , IBeginDragHandler , IDragHandler , IEndDragHandler , IPointerDownHandler , IPointerUpHandler
{
    public CompositionSystem system { get; set; }
	public CompositionTarget.ButtonType buttonType;

    /// <summary>
    /// Byte-sized kind of control this target stands for; Count follows the last member, so its
    /// value, 8, is the number of kinds.
    /// </summary>
    public enum ButtonType : byte
    {
        // 传球
        pass,
        // 射门
        shoot,
        // 背身
        postup,
        // 过人
        dribble,
        // 星技
        fever,
        // 聊天
        chat,
        // 摇杆
        joyStick,
        // 伙伴
        controlChange,

        Count
    }

    /// <summary>
    /// Static, so one Lua function per method applies to every CompositionTarget instance at once.
    /// </summary>
    private static LuaFunction m_Hook_Start = null;
    private static LuaFunction m_Fix_Start;
    private static LuaFunction m_Hook_OnBeginDrag;
    private static LuaFunction m_Fix_OnBeginDrag;
    private static LuaFunction m_Hook_OnDrag;
    private static LuaFunction m_Fix_OnDrag;
    private static LuaFunction m_Hook_OnEndDrag;
    private static LuaFunction m_Fix_OnEndDrag;
    private static LuaFunction m_Hook_OnPointerDown;
    private static LuaFunction m_Fix_OnPointerDown;
    private static LuaFunction m_Hook_OnPointerUp;
    private static LuaFunction m_Fix_OnPointerUp;
    private static LuaFunction m_Hook_LogSystemNullError;
    private static LuaFunction m_Fix_LogSystemNullError;

    private RectTransform rectTransform;
    private void Start()
    {
        if (m_Hook_Start != null)
        {
            m_Hook_Start.Call(new object[] { this });
            return;
        }
        if (m_Fix_Start != null)
            m_Fix_Start.Call(new object[] { this });

        // Every event handler hands this cached RectTransform to the system; it and the dimmed
        // look below are set only when no Start hook is present.
        rectTransform = GetComponent<RectTransform>();
        selected = false;
    }

	/// <summary>
	/// Starts true so the first assignment of false in Start differs and repaints the images; the
	/// setter ignores writes of the current value.
	/// </summary>
	private bool _selected = true;
	public bool selected
	{
		get
		{
			return _selected;
		}
		set
		{
			if( value==_selected )
                return;
		
			_selected = value;
            // Unselected images get a dark grey a quarter of the way from black to white, giving
            // RGB 0.25 with alpha 1.
            Color color = _selected ? Color.white : Color.Lerp(Color.black, Color.white, 0.25f);

            // Covers this object's own Image and those of its active children, so every graphic of
            // the button gets the same tint.
            var images = GetComponentsInChildren<Image>();
            for( int i = 0, imax = images.Length; i < imax; ++i )
                images[i].color = color;
		}
	}

    #region interface

    public void OnBeginDrag(PointerEventData data)
    {
        if (m_Hook_OnBeginDrag != null)
        {
            m_Hook_OnBeginDrag.Call(new object[] { this, data });
            return;
        }
        if (m_Fix_OnBeginDrag != null)
            m_Fix_OnBeginDrag.Call(new object[] { this, data });

        // A missing system is logged rather than thrown, so the drag is simply dropped.
        if (system)
            system.OnDragBegan(rectTransform, data);
        else
            LogSystemNullError();
    }

    public void OnDrag(PointerEventData data)
    {
        if (m_Hook_OnDrag != null)
        {
            m_Hook_OnDrag.Call(new object[] { this, data });
            return;
        }
        if (m_Fix_OnDrag != null)
            m_Fix_OnDrag.Call(new object[] { this, data });

        if (system)
            system.OnDragMoved(rectTransform, data);
        else
            LogSystemNullError();
    }

	public void OnEndDrag(PointerEventData data)
    {
        if (m_Hook_OnEndDrag != null)
        {
            m_Hook_OnEndDrag.Call(new object[] { this, data });
            return;
        }
        if (m_Fix_OnEndDrag != null)
            m_Fix_OnEndDrag.Call(new object[] { this, data });

        if (system)
            system.OnDragEnded(rectTransform, data);
        else
            LogSystemNullError();
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (m_Hook_OnPointerDown != null)
        {
            m_Hook_OnPointerDown.Call(new object[] { this, data });
            return;
        }
        if (m_Fix_OnPointerDown != null)
            m_Fix_OnPointerDown.Call(new object[] { this, data });

        if (system)
            system.OnPointerDown(rectTransform, data);
        else
            LogSystemNullError();

    }

    public void OnPointerUp(PointerEventData data)
    {
        if (m_Hook_OnPointerUp != null)
        {
            m_Hook_OnPointerUp.Call(new object[] { this, data });
            return;
        }
        if (m_Fix_OnPointerUp != null)
            m_Fix_OnPointerUp.Call(new object[] { this, data });

        if (system)
            system.OnPointerUp(rectTransform, data);
        else
            LogSystemNullError();

    }

    /// <summary>
    /// Uses the same hook dispatch as the handlers, so Lua can take over or precede the error log.
    /// </summary>
    private void LogSystemNullError()
    {
        if (m_Hook_LogSystemNullError != null)
        {
            m_Hook_LogSystemNullError.Call(new object[] { this });
            return;
        }
        if (m_Fix_LogSystemNullError != null)
            m_Fix_LogSystemNullError.Call(new object[] { this });

        Debug.LogError("Composition system is null.");
    }

    #endregion
}
