/*
 * A Dropdown where clicking or submitting opens the list and cancelling closes it. Pointer clicks
 * and list destruction are also forwarded by name to luaTarget when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class FBGameDropDown : Dropdown
{
    public LuaTarget luaTarget;
    protected override void Awake()
    {
        base.Awake();
    }

    protected override GameObject CreateDropdownList(GameObject template)
    {
        return base.CreateDropdownList(template);
    }
    protected override DropdownItem CreateItem(DropdownItem itemTemplate)
    {
        return Instantiate(itemTemplate) as DropdownItem;
    }
    protected override void DestroyDropdownList(GameObject dropdownList)
    {
        base.DestroyDropdownList(dropdownList);
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("DestroyDropdownList", this);
        }
    }
    protected override void DestroyBlocker(GameObject blocker)
    {
        base.DestroyBlocker(blocker);
    }
    public override void OnSubmit(BaseEventData eventData)
    {
        this.Show();
    }
    public override void OnPointerClick(PointerEventData eventData)
    {
        this.Show();
        // Called after Show, so the Lua side runs with the list already opened.
        if (luaTarget)
        {
            luaTarget.InvokeLuaMethod("OnPointerClick", this);
        }
    }
    public override void OnCancel(BaseEventData eventData)
    {
        this.Hide();
    }
}
