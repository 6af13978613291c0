/*
 * Pages the ScrollRect by turning a page index into a horizontal normalized position; only active
 * children count as pages.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 横向分页的 ScrollRect，GotoPage 把第 index 页移到中间
/// </summary>
public class CenterView : MonoBehaviour
{
    public ScrollRect scrollRect;

    int PageCount
    {
        get
        {
            int count = 0;
            foreach (Transform t in scrollRect.content)
            {
                if (t.gameObject.activeSelf) count++;
            }
            return count;
        }
    }

    /// <summary>
    /// 页面增减后等一帧布局完成再回到第一页
    /// </summary>
    public IEnumerator ReInit()
    {
        yield return Yielders.EndOfFrame;
        GotoPage(0);
    }

    public void GotoPage(int index)
    {
        int count = PageCount;
        // Example: 5 pages and index 2 give 2/4 = 0.5. Out-of-range indexes clamp to the ends, a
        // single page stays at 0, and the vertical position is kept.
        scrollRect.normalizedPosition = new Vector2(count > 1 ? Mathf.Clamp01((float)index / (count - 1)) : 0f, scrollRect.verticalNormalizedPosition);
    }
}
