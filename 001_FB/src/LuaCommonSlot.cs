/*
 * Connects a scrollable list cell to Lua. The cell's data object becomes luaTable, and the
 * refresh, pointer-click and button-press events each call a Lua method named by a configurable
 * field, passing the cell itself so the Lua side can read its table.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LuaCommonSlot :  ScrollableCell, IPointerClickHandler
{
    public LuaTarget luaTarget;
    public string updateUIMethodName = "OnUpdateUI";
    public string clickMethodName = "OnClick";
    public string buttonMethodName = "OnButtonPress";  //按钮函数名

    public object luaTable { get; private set; }

    public override void ConfigureCellData()
    {
        luaTable = dataObject;
        UpdateUI();
    }

    public override void NotifyAction()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        // A refresh needs both a target and data, and ManualInitLua runs before every refresh
        // call.
        if (null != luaTarget && null != luaTable)
        {
            luaTarget.ManualInitLua();
            luaTarget.InvokeLuaMethod(updateUIMethodName, this);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // An empty method name turns the handler off, and clicks do not require luaTable to be
        // set.
        if(string.IsNullOrEmpty(clickMethodName))
            return;
        if ( luaTarget)
        {
            luaTarget.InvokeLuaMethod(clickMethodName, this);
        }
    }

    public void OnButtonPress()
    {
        if (string.IsNullOrEmpty(buttonMethodName))
            return;
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod(buttonMethodName, this);
        }
    }

}
