/*
 * Shows the tip only when Lua's CheckActivityGoing returns true first; a missing UI root or a
 * non-bool result hides it.
 */
using UnityEngine;

/// <summary>
/// 功能界面上的活动提示（红点），由 Lua 的 GameActivityMgr 判断活动是否进行中
/// </summary>
public class ActivityTip : MonoBehaviour
{
    public void SetActivity(int activityID)
    {
        object[] ret = FEGameMainUIStart.Instance != null ? FEGameMainUIStart.Instance.FunctionLuaCall("CheckActivityGoing", activityID) : null;
        gameObject.SetActive(ret != null && ret.Length > 0 && ret[0] is bool && (bool)ret[0]);
    }
}
