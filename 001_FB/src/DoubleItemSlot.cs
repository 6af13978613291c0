/*
 * Shows one double-bonus icon and reports presses on it. The sprite path is built from the integer
 * value of the DoubleType. Pointer down passes that type and this slot's transform to the callback
 * given in SetData. Pointer up fires the event set in the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
public class DoubleItemSlot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public Image doubleItemIcon;
    public UnityEvent onclickUpEvent;
    private DoubleProperty.DoubleItemData data;
    private Action<DoubleProperty.DoubleType, Transform> doubleType;
    public void SetData(DoubleProperty.DoubleItemData _data, Action<DoubleProperty.DoubleType, Transform> _doubleType) {
        data = _data;
        doubleType = _doubleType;
        UpdateUI();
    }
    private void UpdateUI() {
        doubleItemIcon.sprite = AssetBundleLoader.LoadSprite(
                    string.Format("assets/fbshare/images/rewardicon/icon_double{0}.png", (int)data.DoubleType)
        );
    }
    /// <summary>
    /// The transform is passed so that the receiver can place its info panel beside this icon,
    /// using the icon's local x.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        if (doubleType != null) {
            doubleType(data.DoubleType, transform);
        }
    }
    public void OnPointerUp(PointerEventData eventData) {
        if (onclickUpEvent != null)
            onclickUpEvent.Invoke();
    }
}
