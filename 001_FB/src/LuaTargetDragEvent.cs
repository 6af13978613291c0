/*
 * Relays the EventSystem's begin-drag, drag, end-drag, pointer down, up and exit events to a
 * LuaTarget, passing the PointerEventData on under the handler's own name. Each handler first
 * checks that the target exists and defines that method, so a Lua script only implements the
 * events it needs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LuaTargetDragEvent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public LuaTarget target;
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Checking HasMethod skips the call when the Lua side has no handler; every other handler
        // here repeats this check.
        if (target && target.HasMethod("OnBeginDrag"))
        {
            target.InvokeLuaMethod("OnBeginDrag", eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (target && target.HasMethod("OnDrag"))
        {
            target.InvokeLuaMethod("OnDrag", eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (target && target.HasMethod("OnEndDrag"))
        {
            target.InvokeLuaMethod("OnEndDrag", eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (target && target.HasMethod("OnPointerDown"))
        {
            target.InvokeLuaMethod("OnPointerDown", eventData);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (target && target.HasMethod("OnPointerExit"))
        {
            target.InvokeLuaMethod("OnPointerExit", eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (target && target.HasMethod("OnPointerUp"))
        {
            target.InvokeLuaMethod("OnPointerUp", eventData);
        }
    }
}
