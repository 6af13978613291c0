/*
 * A head-frame choice cell that loads its sprite from data.id and shows a lock unless the id
 * divided by 4 is below 1. On click it shows its selection mark and writes the id to
 * UsersDataManager.instance.headFrame. Each method defers to a static Lua hook that replaces its
 * body when set, or runs a Lua fix first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HeadSlot : MonoBehaviour, IPointerClickHandler
{
    public Image headIcon;
    public GameObject selectObj;
    public GameObject lockObj;

    private LocalFrameData data;
    private bool isUse = false;

    static LuaInterface.LuaFunction m_Fix_SetData;
    static LuaInterface.LuaFunction m_Hook_UpdateUI;
    static LuaInterface.LuaFunction m_Fix_UpdateUI;
    static LuaInterface.LuaFunction m_Hook_SetSelectFalse;
    static LuaInterface.LuaFunction m_Fix_SetSelectFalse;
    static LuaInterface.LuaFunction m_Hook_OnClick;
    static LuaInterface.LuaFunction m_Fix_OnClick;
    static LuaInterface.LuaFunction m_Hook_OnPointerClick;
    static LuaInterface.LuaFunction m_Fix_OnPointerClick;
    static LuaInterface.LuaFunction m_Hook_SetData = null;
    public void SetData(LocalFrameData data_)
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
            AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headfram/" + data.id + ".png", headIcon);
            // The lock is shown by default and hidden only when the id turns out usable.
            lockObj.SetActive(true);
            isUse = false;
            // Integer division: ids 0 to 3 give 0 and are usable, while id 4 gives 1 and stays
            // locked, so among non-negative ids only 0 to 3 are unlocked.
            if (data.id / 4 < 1)
            {
                isUse = true;
            }
            if (isUse)
            {
                lockObj.SetActive(false);
            }
        }
    }

    public void SetSelectFalse()
    {
        if (m_Hook_SetSelectFalse != null)
        {
            m_Hook_SetSelectFalse.Call(this);
        }
        else
        {
            if (m_Fix_SetSelectFalse != null)
            {
                m_Fix_SetSelectFalse.Call(this);
            }
            selectObj.SetActive(false);
        }
    }

    /// <summary>
    /// OnClick never clears other slots' selectObj; SetSelectFalse is the only shown way to turn it
    /// off.
    /// </summary>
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
            selectObj.SetActive(true);
            UsersDataManager.instance.headFrame = data.id;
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
