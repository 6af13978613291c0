/*
 * Turns horizontal drag movement on this UI element into character rotation by passing each drag's
 * x delta to the linked CharacterView.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 改成拖拽后旋转角色
/// </summary>
public class CharacterDragRotate : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerClickHandler
{
    public CharacterView heroView;
    public float rotateAngle_sensitive = 7f;
    private float rotateAngle;//每次旋转角度
    private float lastX = 0;
    public int ID = 0;

    public void OnBeginDrag(PointerEventData eventData)
    {
        lastX = 0;
        rotateAngle = 0;
    }
    public void OnDrag(PointerEventData eventData)
    {

        // Called for every drag event, so the view receives a stream of small deltas rather than
        // one total.
        heroView.OnDragCharacter(eventData.delta.x);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (FBGameInit.instance != null)
        {
           
        }
        
    }
}
