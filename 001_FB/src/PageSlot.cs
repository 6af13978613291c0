/*
 * Base class for the slots a PageManager fills. A click plays a sound and hands the slot to its
 * manager, which calls OnSelect on it and OnDisSelset on every other active slot. OnSelect stores
 * the current page and this slot's itemList index on the manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class PageSlot : MonoBehaviour, IPointerClickHandler
{
    public PageManager slotMgr { get; set; }

    public void OnPointerClick(PointerEventData eventData)
    {
        SingletonMono<AudioManager>.Instance.PlayClip("12ButtonClick2", false, null);
        if (slotMgr != null) {
            slotMgr.SlotClickManager(this);
        }
    }
    /// <summary>
    /// Selects without the click sound. Unlike the click path, it has no null check, so slotMgr
    /// must be set.
    /// </summary>
    public virtual void Select() {
        slotMgr.SlotClickManager(this);
    }

    public virtual void OnSelect() {
        slotMgr.SelectPage = slotMgr.pageView.currentPage;
        slotMgr.SelectSlotIndex = slotMgr.GetIndexOfItem(this);
    }

    public virtual void OnDisSelset() {

    }
    public virtual void SetData(PagesData data)
    {
    }
    public virtual void SetData(PagesData data,int param)
    {
    }
    public virtual void SetData(PagesData data, bool param)
    {
    }
    public virtual void SetData(PagesData data, float param)
    {
    }
    public virtual void SetData(PagesData data, double param)
    {
    }
    public virtual void SetData(PagesData data, long param)
    {
    }
    public virtual void SetData(PagesData data, string param)
    {
    }
    public virtual void UpdateUI()
    {

    }
}
