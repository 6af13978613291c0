/*
 * StopPlay stops every coroutine on this object and hides each direct child.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 匹配准备界面的弹幕，StopPlay 停止并清空正在飘的弹幕
/// </summary>
public class Danmu_Manager : MonoBehaviour
{
    public void StopPlay()
    {
        StopAllCoroutines();
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(false);
        }
    }
}
