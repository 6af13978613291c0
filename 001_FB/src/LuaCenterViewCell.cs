/*
 * A scroll slot whose behaviour comes from a Lua script. Enabling, clicking, data setup, data
 * reads and UI refresh are each forwarded to the attached LuaTarget, mostly under method names set
 * in the inspector. Nothing happens when no target is set, and CompareTo lets slots be sorted by
 * the Lua result.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class LuaCenterViewCell : CenterViewScrollRectSlot, IPointerClickHandler, IComparable
{
    public LuaTarget luaTarget;
    public string clickMethodName = "OnClick";
    public string compareToMethodName = "CompareTo";
    public string initDataMethodName = "InitSlotData";
    public string getDataMethodName = "GetSlotData";

    protected void OnEnable()
    {
        if(luaTarget != null)
        {
            luaTarget.InvokeLuaMethod("OnEnable", this);
        }
    }

    public int CompareTo(object other)
    {

        if(luaTarget != null)
        {
            // The first Lua return value becomes the result; Convert.ToInt32 turns a number such
            // as -1.0 into -1. With no target or no return value, the slot compares as equal (0).
            object[] os = luaTarget.InvokeLuaMethod(compareToMethodName, other);
            if(os!= null && os.Length > 0)
            {         
               return Convert.ToInt32(os[0]);
            }
        }
        return 0;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(luaTarget != null)
        {
            luaTarget.InvokeLuaMethod(clickMethodName, this);
        }
    }

    protected override void InitSlotData(object data)
    {
        if(luaTarget != null)
        {
            luaTarget.InvokeLuaMethod(initDataMethodName, data);
        }
    }

    protected override object GetSlotData()
    {
        if(luaTarget != null)
        {
           // The first return value is the slot's data; null when there is no target or nothing is
           // returned.
           object[] os = luaTarget.InvokeLuaMethod(getDataMethodName);
           if (os != null && os.Length > 0)
           {
               return os[0];
           }
        }
        return null;
    }

    public void UpdateUI()
    {
        if(luaTarget != null)
        {
            // Uses a fixed method name, unlike the configurable ones above.
            luaTarget.InvokeLuaAction("UpdateUI");
        }
    }
}
