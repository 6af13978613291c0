/*
 * A Dropdown whose options carry two extra strings (FBOptionData), which are written into each
 * shown item after the list opens. Pointer clicks and submits call Show and then FBShow. Pointer
 * clicks and list destruction are also forwarded by name to luaTarget when one is assigned. Awake
 * binds txt_args and txt_sArgs to fixed child paths.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class FBDropDown : Dropdown
{
    public Text txt_args;
    public Text txt_sArgs;
    public LuaTarget luaTarget;

    protected override void Awake()
    {
        base.Awake();
        // If "page/Text" or "ProjectLabel" is missing, Find returns null and this line throws.
        txt_args = transform.Find("page/Text").GetComponent<Text>();
        txt_sArgs = transform.Find("ProjectLabel").GetComponent<Text>();
        Debug.Log("-=============>>>>  " + txt_args.text);
    }

    protected override GameObject CreateDropdownList(GameObject template) {
        return base.CreateDropdownList(template);
    }
    protected override DropdownItem CreateItem(DropdownItem itemTemplate) {
        return Instantiate(itemTemplate) as DropdownItem;
    }

    public override void OnSubmit(BaseEventData eventData) {
        this.Show();
        FBShow();
    }

    public override void OnPointerClick(PointerEventData eventData) {
        this.Show();
        if (luaTarget) {
            luaTarget.InvokeLuaMethod("OnPointerClick", this);
        }
        FBShow();

    }

    /// <summary>
    /// Runs after Show so the items already exist under this object. Items are matched to options
    /// by order, and items beyond options.Count are left untouched. Every option must be an
    /// FBOptionData or the cast throws. Each item needs "item_args" and "ProjectName" children.
    /// </summary>
    public void FBShow() {
        Debug.Log("Start---1");
        if (this.template) {
            Debug.Log("Start---2");
            DropdownItem[] items = this.gameObject.GetComponentsInChildren<DropdownItem>(false);
            int i = 0;
            foreach (var item in items) {
                Text argment = item.transform.Find("item_args").GetComponent<Text>();
                Text projectName = item.transform.Find("ProjectName").GetComponent<Text>();
                if (i < this.options.Count) {
                    Debug.Log("--->>>> " + ((FBOptionData)options[i]).args);
                    argment.text = ((FBOptionData)options[i]).args;
                    projectName.text = ((FBOptionData)options[i]).sArgs;
                }
                i++;
            }
        }
    }


    /// <summary>
    /// Appends in order and keeps the FBOptionData instances, which FBShow later reads by index.
    /// </summary>
    public void AddOptions(List<FBOptionData> _options) {
        for (int i = 0; i < _options.Count; i++) {
            this.options.Add(_options[i]);
        }

    }

    protected override void DestroyDropdownList(GameObject dropdownList)
    {
        base.DestroyDropdownList(dropdownList);
        // Lua is notified after the base teardown has run.
        if (luaTarget) {
            luaTarget.InvokeLuaMethod("DestroyDropdownList", this);
        }
    }
    protected override void DestroyBlocker(GameObject blocker)
    {
        base.DestroyBlocker(blocker);
    }
    public override void OnCancel(BaseEventData eventData)
    {
        this.Hide();
    }

    /// <summary>
    /// text is the visible label; args goes to item_args and sArgs goes to ProjectName.
    /// </summary>
    [Serializable]
    public class FBOptionData : OptionData {
        public string args;
        public string sArgs;
        public FBOptionData(string text, string args, string _sArgs) {
            this.text = text;
            this.args = args;
            this.sArgs = _sArgs;
        }
    }


    private class FBDropDownItem : DropdownItem {
        [SerializeField]
        public UnityEngine.UI.Text m_args;
        [SerializeField]
        public UnityEngine.UI.Text s_args;
        public Text args {
            get { return m_args; }
            set { m_args = value; }
        }
    }

}
