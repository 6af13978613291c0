/*
 * Spins target about its Y axis by the pointer's horizontal drag distance on each drag event, with
 * the sign reversed. Without a target it does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RotateOnDrag : MonoBehaviour,
IPointerDownHandler,IPointerUpHandler,IDragHandler{
	public Transform target;

	public void OnPointerDown( PointerEventData data ){
	}

	public void OnPointerUp( PointerEventData data ){
	}

	public void OnDrag( PointerEventData data ){
		if( !target ){ return; }
		target.Rotate (0f, -data.delta.x, 0f);
	}
}
