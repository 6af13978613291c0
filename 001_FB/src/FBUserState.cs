/*
 * Login states with explicit codes 0 to 3; Login is the default.
 */
using UnityEngine;

#region SDK登陆状态
/// <summary>
/// FB用户登陆状态
/// </summary>
public enum FBUserState
{
    Login=0,
    OnLine=1,
    OnLine_SwithingAcount=2,
    OnLine_Playing=3
}
#endregion
