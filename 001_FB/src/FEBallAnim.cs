/*
 * Ball animation for lobby skill previews, with its own preview type enum and a lookup through
 * FEAnimManager.
 */
using FB;
using UnityEngine;

/// <summary>
/// 技能预览（大厅）用的篮球动画，按预览类型查找（FEAnimManager 加载）
/// </summary>
public class FEBallAnim : BallAnimation
{
    public new enum Type
    {
        RANGE_SHOOT,
        DUNK,
        LAYUP,
        REBOUND,
        CHIPOUT,
        PASS_CHEST,
        PASS_ALLEYOOP,
    }

    public new Type type;

    /// <summary>
    /// 预览场景的篮筐不在比赛球场的位置：把录制的轨迹在地面上平移到 rim 下再计算
    /// </summary>
    public Vector3 GetShootBallPosition(float time, Vector3 _startPosition, Vector3 rim)
    {
        // Only the horizontal offset is applied, e.g. rim (2,3,5) and shootArcCenter (0,3.05,1)
        // give offset (2,0,4), subtracted from the start and added back to the result.
        Vector3 offset = rim - shootArcCenter;
        offset.y = 0f;
        return GetShootBallPosition(time, _startPosition - offset) + offset;
    }

    public static FEBallAnim Find(Type type, bool goalIn, float goalInPercent)
    {
        return FEAnimManager.instance.FindBallAnim(type, goalIn, goalInPercent);
    }
}
