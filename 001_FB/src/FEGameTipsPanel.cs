/*
 * Inspector-serializable tab state. Each TabData shows either its check mark or its background.
 * TabDatas records the selected index and marks only that tab as checked. SetContents runs an
 * optional callback and reports whether the selection stayed the same, while HideAllCheck unchecks
 * every tab without changing the stored index.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

[System.Serializable]
public class TabData {
    public GameObject tab;//tab按钮
    public GameObject BackGround;
    public GameObject CheckMark;
    public GameObject[] Contents;
    /// <summary>
    /// 子项下拉，需要绑定的内容（prefab、gamobject）在热更中
    /// </summary>
    public GameObject Content;

    public void SetCheck(bool isShow) {
        if (CheckMark != null) {
            this.CheckMark.SetActive(isShow);
        }
        if (BackGround != null) {
            // The background is shown exactly when the check mark is hidden, and either object may
            // be left unassigned.
            this.BackGround.SetActive(!isShow);
        }
    }
}

[System.Serializable]
public class TabDatas {
    public TabData[] obj_tab;
    public int tabindex { get; private set; }
    /// <summary>
    /// The index is stored even if it is out of range, in which case every tab ends up unchecked.
    /// The result is true when the index is unchanged, so with tabindex 2, SetContents(2) returns
    /// true and SetContents(0) returns false.
    /// </summary>
    public bool SetContents(int index, System.Action call = null) {
        int prevtabindex = tabindex;
        this.tabindex = index;
        for (int i = 0; i < obj_tab.Length; i++) {
            bool value = index == i ? true : false;
            this.obj_tab[i].SetCheck(value);
        }//end for
        if (call != null) {
            call();
        }
        return prevtabindex == tabindex;
    }

    /// <summary>
    /// 切换tab的时候 全部选中设置为false
    /// </summary>
    public void HideAllCheck() {
        if (obj_tab != null) {
            for (int i = 0; i < obj_tab.Length; i++) {
                var item = obj_tab[i];
                item.SetCheck(false);
            }
        }
    }
}
