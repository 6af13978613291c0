/*
 * Shrinks the transform to pressScale on press and sets it back to scale 1 on release, overwriting
 * any other original scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮按下时缩小、抬起时还原
/// </summary>
public class ButtonAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float pressScale = 0.9f;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (enabled) transform.localScale = Vector3.one * pressScale;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Release resets even while disabled, so a button disabled mid-press is not left shrunk.
        transform.localScale = Vector3.one;
    }
}
