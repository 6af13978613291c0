using UnityEngine;

/// <summary>
/// 资料卡上的更换头像框入口（FriendBaseInfo.changeHead）
/// </summary>
public class ChangeUserHeadFrame : MonoBehaviour
{
}
