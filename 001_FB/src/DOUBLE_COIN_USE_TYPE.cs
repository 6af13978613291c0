/// <summary>
/// 双倍金币卡：按时长或按场次
/// </summary>
public enum DOUBLE_COIN_USE_TYPE
{
    TIME = 1,
    COUNT = 2,
}
