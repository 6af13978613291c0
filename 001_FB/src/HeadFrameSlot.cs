/*
 * A selectable cell for a head or frame item. SetData stores the item and two callbacks, then
 * redraws: the redraw hides the icons and loads a sprite whose path depends on frameType and id.
 * Clicks from the event system go through OnClick to the stored callbacks. Each hookable method
 * first checks a static Lua function: a set m_Hook_ replaces the C# body entirely, while a set
 * m_Fix_ runs before it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using LitJson;
using I2.Loc;

public class HeadFrameSlot : MonoBehaviour, IPointerClickHandler
{
    public Image iconImg;
    public GameObject selectImg;
    public GameObject lockImg;
    public GameObject inUseObj;
    public Image iconTypeImg;

    private UserHeadFrameData data;
    private Action callBack;
    private Action<HeadFrameSlot> showCall;

    static LuaInterface.LuaFunction m_Fix_SetData;
    static LuaInterface.LuaFunction m_Hook_UpdateUI;
    static LuaInterface.LuaFunction m_Fix_UpdateUI;
    static LuaInterface.LuaFunction m_Hook_OnClick;
    static LuaInterface.LuaFunction m_Fix_OnClick;
    static LuaInterface.LuaFunction m_Hook_OnPointerClick;
    static LuaInterface.LuaFunction m_Fix_OnPointerClick;
    static LuaInterface.LuaFunction m_Hook_SetData = null;
    /// <summary>
    /// The Lua hook and fix receive only the slot and the data, not the two callbacks, so when a
    /// hook replaces this body, callBack and showCall are not assigned here.
    /// </summary>
    public void SetData(UserHeadFrameData data_,Action _callBack,Action<HeadFrameSlot> _showCallBack)
    {
        if (m_Hook_SetData != null)
        {
            m_Hook_SetData.Call(this, data_);
        }
        else
        {
            if (m_Fix_SetData != null)
            {
                m_Fix_SetData.Call(this, data_);
            }
            data = data_;
            callBack = _callBack;
            showCall = _showCallBack;
            UpdateUI();
        }
    }
    
    private void UpdateUI()
    {
        if (m_Hook_UpdateUI != null)
        {
            m_Hook_UpdateUI.Call(this);
        }
        else
        {
            if (m_Fix_UpdateUI != null)
            {
                m_Fix_UpdateUI.Call(this);
            }
            // Because everything is hidden first, a Frame with id 0, or a frameType that is
            // neither Frame nor Head, ends with no icon shown.
            HideAll();

            if (data.frameType == HeadFrameType.Frame)
            {
                // Id 0 loads no frame sprite, so the icon stays hidden from HideAll.
                if (data.id != 0)
                {
                    iconImg.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/headframe/frame_{0}.png",data.id));

                    if (iconImg != null && !iconImg.gameObject.activeSelf)
                    {
                        iconImg.gameObject.SetActive(true);
                    }
                }
            }
            else if (data.frameType == HeadFrameType.Head)
            {
                iconImg.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", data.id));
                if (iconImg != null && !iconImg.gameObject.activeSelf)
                    {
                        iconImg.gameObject.SetActive(true);
                    }
            }
            // isLocked is negated here and again inside UpdateLockStatus, so lockImg ends active
            // exactly when data.isLocked is true.
            UpdateUseImg(data.isUsed);
            UpdateLockStatus(!data.isLocked);
        }
    }

    public void UpdateUseImg(bool used)
    {
        if (inUseObj != null)
        {
            inUseObj.SetActive(used);
        }
    }

    public UserHeadFrameData HeadFrameData
    {
        get { return data; }
        set { data = value; }
    }

    /// <summary>
    /// The argument is true for an unlocked item, and lockImg is shown only when it is false.
    /// </summary>
    public void UpdateLockStatus(bool locked)
    {
        if (lockImg != null)
        {
            lockImg.SetActive(!locked);
        }
    }

    private void HideAll()
    {
        if (iconImg != null && iconImg.gameObject.activeSelf)
        {
            iconImg.gameObject.SetActive(false);
        }
        if (iconTypeImg != null && iconTypeImg.gameObject.activeSelf)
        {
            iconTypeImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Selected and Unselected only call SetActive when the state would actually change.
    /// </summary>
    public void Selected()
    {
        if (selectImg != null && !selectImg.activeSelf)
        {
            selectImg.SetActive(true);
        }
    }

    public void Unselected()
    {
        if (selectImg != null && selectImg.activeSelf)
        {
            selectImg.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (m_Hook_OnClick != null)
        {
            m_Hook_OnClick.Call(this);
        }
        else
        {
            if (m_Fix_OnClick != null)
            {
                m_Fix_OnClick.Call(this);
            }
            // selectImg is turned on only when callBack exists and after it has run, so anything
            // callBack does to this slot's selectImg, such as clearing it, is overridden.
            if (callBack != null)
            {
                callBack();
                selectImg.SetActive(true);
            }
            // showCall receives this slot, so the owner can read HeadFrameData from the clicked
            // cell.
            if (showCall != null)
            {
                showCall(this);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_Hook_OnPointerClick != null)
        {
            m_Hook_OnPointerClick.Call(this, eventData);
        }
        else
        {
            if (m_Fix_OnPointerClick != null)
            {
                m_Fix_OnPointerClick.Call(this, eventData);
            }
            OnClick();
        }
    }
}
