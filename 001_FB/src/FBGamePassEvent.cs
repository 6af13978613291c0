/*
 * Lets a UI click pass through to something underneath. On click, every UI object under the
 * pointer is raycast, and the click is forwarded to the first hit, other than the clicked object,
 * whose tag is in TagList. If no hit qualifies, or checking one throws, the object's own
 * current_event runs instead.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class FBGamePassEvent : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    public UnityEvent current_event; //当前对象事件队列

    public List<string> TagList;
    public void OnPointerClick(PointerEventData eventData)//单击事件
    {
        PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }
    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
    {
        List<RaycastResult> results = new List<RaycastResult>();
        // EventSystem returns hits sorted front to back, so the nearest tagged object under this
        // one receives the click.
        EventSystem.current.RaycastAll(data, results);
        GameObject current = data.pointerCurrentRaycast.gameObject;
        bool IfNoActive = false;
        for (int i = 0; i < results.Count; i++)
        {
            try
            {
                if (current != results[i].gameObject)
                {
                    // Only the first matching hit gets the event, and the loop stops there.
                    if (TagList.Contains(results[i].gameObject.tag))
                    {
                        IfNoActive = true;
                        ExecuteEvents.Execute(results[i].gameObject, data, function);
                        break;
                    }
                }
            }
            catch
            {
                // A failure while checking a hit is logged and the loop moves on to the next hit.
                Debug.LogError(string.Format("error: Tag Undefined!"));
                IfNoActive = false;
            }
        }
        if (!IfNoActive)
        {
            current_event.Invoke();
        }
    }
}
