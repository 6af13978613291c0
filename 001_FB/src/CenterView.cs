using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 横向分页的 ScrollRect，GotoPage 把第 index 页移到中间
/// </summary>
public class CenterView : MonoBehaviour
{
    public ScrollRect scrollRect;
    int pageCount;

    public void ReInit()
    {
        pageCount = 0;
        foreach (Transform t in scrollRect.content)
        {
            if (t.gameObject.activeSelf) pageCount++;
        }
    }

    public void GotoPage(int index)
    {
        ReInit();
        scrollRect.normalizedPosition = new Vector2(pageCount > 1 ? Mathf.Clamp01((float)index / (pageCount - 1)) : 0f, scrollRect.verticalNormalizedPosition);
    }
}
