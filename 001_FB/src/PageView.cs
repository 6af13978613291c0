/*
 * Treats each child of content as a page and moves the scroll rect's horizontal normalized
 * position to the chosen page. The page index is clamped into range first. With scaling on, every
 * page except the current one shrinks to 0.8.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分页滚动（PageManager 使用）：content 下每个子物体为一页
/// </summary>
public class PageView : MonoBehaviour
{
    public RectTransform content;
    public ScrollRect scrollRect;
    bool isScale;
    int page;

    public int currentPage
    {
        get { return page; }
    }

    public void SetIsScale(bool scale)
    {
        isScale = scale;
    }

    public void Init(Action action)
    {
        page = 0;
        ReInit(action);
    }

    public void ReInit(Action action)
    {
        GotoPage(page);
        if (action != null) action();
    }

    public void PrevPage()
    {
        GotoPage(page - 1);
    }

    public void NextPage()
    {
        GotoPage(page + 1);
    }

    public void GotoPage(int index, bool animate = false)
    {
        int count = content.childCount;
        // With no children the upper bound is 0, so the page stays at 0.
        page = Mathf.Clamp(index, 0, Mathf.Max(count - 1, 0));
        // With 5 pages, page 3 gives 3/4 = 0.75; with one page or none the position is 0, which
        // avoids dividing by zero.
        scrollRect.normalizedPosition = new Vector2(count > 1 ? (float)page / (count - 1) : 0f, scrollRect.verticalNormalizedPosition);
        for (int i = 0; i < count; i++)
        {
            content.GetChild(i).localScale = isScale && i != page ? Vector3.one * 0.8f : Vector3.one;
        }
    }
}
