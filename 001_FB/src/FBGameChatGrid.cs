/*
 * Stacks chat rows downward inside this object's RectTransform. MaxHeight is a running y cursor.
 * Each Add places a row at MaxHeight minus space, lowers the cursor by the row height plus space,
 * and SetHeight resizes the container to -MaxHeight. The list overload also records where the
 * batch started and how much height it added.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class FBGameChatGrid : MonoBehaviour {
    /// <summary>
    /// 包含聊天UI
    /// </summary>
    public List<RectTransform> childList;

    /// <summary>
    /// 每次添加的开始child的Index
    /// </summary>
    public int StartIndex;

    /// <summary>
    /// 顶部高度
    /// </summary>
    public float MaxHeight;

    /// <summary>
    /// 新添加进去的高度
    /// </summary>
    public float newAddHeight;

    /// <summary>
    /// Gap placed above each row, in the same units as sizeDelta.
    /// </summary>
    public float space;

    private static LuaFunction m_Hook_Add = null;
    private static LuaFunction m_Fix_Add = null;
    private static LuaFunction m_Hook_Add_1 = null;
    private static LuaFunction m_Fix_Add_1 = null;
    private static LuaFunction m_Hook_SetHeight = null;
    private static LuaFunction m_Fix_SetHeight = null;

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="child"></param>
    public void Add(GameObject child)
    {
        if (m_Hook_Add != null)
        {
            m_Hook_Add.Call(new object[] { this, child });
            return;
        }
        if (m_Fix_Add != null)
        {
            m_Fix_Add.Call(new object[] { this, child });
        }
        if(null == childList)
        {
            childList = new List<RectTransform>();
        }
        RectTransform rt = child.GetComponent<RectTransform>();
        child.transform.SetParent(this.gameObject.transform);
        child.transform.localPosition = new Vector3(0, MaxHeight - space, 0);
        child.transform.localScale = Vector3.one;
        childList.Add(rt);
        // With space 5, MaxHeight 0 and rows 40 and 60 high, the rows sit at y -5 and -50, and
        // MaxHeight ends at -110.
        MaxHeight -= rt.sizeDelta.y + space;
        SetHeight(rt);
    }

    /// <summary>
    /// 在尾部添加
    /// </summary>
    /// <param name="childlist"></param>
    public void Add(List<GameObject> childlist)
    {
        if (m_Hook_Add_1 != null)
        {
            m_Hook_Add_1.Call(new object[] { this, childlist });
            return;
        }
        if (m_Fix_Add_1 != null)
        {
            m_Fix_Add_1.Call(new object[] { this, childlist });
        }
        // Set to the index of the last row already present, so 4 when five rows exist. childList
        // must already exist here, unlike in the single-row Add, which creates it.
        StartIndex = childList.Count - 1;
        float lastHeight = MaxHeight;
        for(int i = 0;i < childlist.Count;i++)
        {
            Add(childlist[i]);
        }
        // The result is negative: it is how far the batch moved the cursor down, so -100 for two
        // 45-unit steps.
        newAddHeight = MaxHeight - lastHeight;
    }

    private void SetHeight(RectTransform rt)
    {
        if (m_Hook_SetHeight != null)
        {
            m_Hook_SetHeight.Call(new object[] { this, rt });
            return;
        }
        if (m_Fix_SetHeight != null)
        {
            m_Fix_SetHeight.Call(new object[] { this, rt });
        }
        // The container height becomes the used depth, 110 in the example above. An x of 0 in
        // sizeDelta equals the parent width only when the horizontal anchors stretch.
        this.GetComponent<RectTransform>().sizeDelta = new Vector2(0, -MaxHeight);
    }
    

}
