/*
 * Opens the rename popup through FEPOPWINMgr with a new ChangeNameContext.
 */
using UnityEngine;

/// <summary>
/// 资料卡上的改名入口：打开改名窗口
/// </summary>
public class ChangeUserName : MonoBehaviour
{
    public void ChangeName()
    {
        FEPOPWINMgr.ShowPOPWin(new ChangeNameContext());
    }
}
