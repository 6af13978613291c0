using UnityEngine;

/// <summary>
/// 长按/点击交给 Lua 处理的奖励图标；RewardItem 按奖励类型启用或停用
/// </summary>
public class LongPressOrClickForLua : MonoBehaviour
{
}
