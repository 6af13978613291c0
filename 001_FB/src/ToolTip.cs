/*
 * Sets the text and local position, then shows the box only for non-empty content and hides it
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励物品说明提示框，显示在点击位置
/// </summary>
public class ToolTip : MonoBehaviour
{
    public Text contentText;

    public void SetToolTip(string content, Vector2 localPoint)
    {
        contentText.text = content;
        transform.localPosition = localPoint;
        gameObject.SetActive(!string.IsNullOrEmpty(content));
    }
}
