/*
 * Popup component whose HideUI only deactivates its own GameObject rather than destroying it.
 */
using UnityEngine;

/// <summary>
/// 练习赛/匹配准备界面里的技能详情浮窗
/// </summary>
public class SkillDetailWin : MonoBehaviour
{
    public void HideUI()
    {
        gameObject.SetActive(false);
    }
}
