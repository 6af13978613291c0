/// <summary>
/// 双倍经验卡：按时长或按场次
/// </summary>
public enum DOUBLE_EXP_USE_TYPE
{
    TIME = 1,
    COUNT = 2,
}
