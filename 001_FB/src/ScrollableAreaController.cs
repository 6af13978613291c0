/*
 * Builds a list of cells by cloning cellPrefab under the ScrollRect's content, one per data item,
 * and later tells them to refresh. Each InitializeWithData call throws away the previous cells.
 * NotifyCell walks the current cells from a given index onward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滚动列表：按数据生成 cellPrefab 的格子放到 ScrollRect 的 content 下
/// </summary>
public class ScrollableAreaController : MonoBehaviour
{
    public ScrollableCell cellPrefab;
    readonly List<ScrollableCell> cells = new List<ScrollableCell>();

    public ScrollRect ScrollRect
    {
        // Looks up the ScrollRect on this GameObject on every access, so one must be attached
        // here.
        get { return GetComponent<ScrollRect>(); }
    }

    public RectTransform GetContent()
    {
        return ScrollRect.content;
    }

    /// <summary>
    /// afterInit 在格子生成后调用；objects 原样交给每个格子
    /// </summary>
    public void InitializeWithData(IList datas, Action afterInit = null, Action onEmpty = null, Action onScrollEnd = null, params object[] objects)
    {
        foreach (ScrollableCell c in cells)
        {
            // The null check skips cells already destroyed elsewhere; Destroy is deferred, so old
            // cells linger until the end of the frame.
            if (c != null) Destroy(c.gameObject);
        }
        cells.Clear();
        // The template is hidden so only clones show; clones start inactive and are activated
        // before Init, so ConfigureCellData runs on an active object.
        cellPrefab.gameObject.SetActive(false);
        for (int i = 0; datas != null && i < datas.Count; i++)
        {
            ScrollableCell cell = Instantiate(cellPrefab, GetContent());
            cell.gameObject.SetActive(true);
            cells.Add(cell);
            cell.Init(this, datas[i], i, objects);
        }
        // onEmpty runs before afterInit, and it fires for a null list as well as an empty one.
        if ((datas == null || datas.Count == 0) && onEmpty != null) onEmpty();
        if (afterInit != null) afterInit();
    }

    /// <summary>
    /// 从第 startIndex 个格子起通知刷新
    /// </summary>
    public void NotifyCell(int startIndex)
    {
        // A startIndex at or beyond the cell count refreshes nothing.
        for (int i = startIndex; i < cells.Count; i++)
        {
            if (cells[i] != null) cells[i].NotifyAction();
        }
    }
}
