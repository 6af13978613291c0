using UnityEngine;

public enum OrderStatus
{
    /// <summary>
    /// The SDK stage uses 1-3 and the server stage 4-6, each as checking, success and failure.
    /// </summary>
    OS_PREPARING = 0,            // 正在准备订单
    OS_SDK_CHECKING = 1,         // 正在请求SDK校验请求
    OS_SDK_CHECK_OK = 2,         // SDK校验请求成功
    OS_SDK_CHECK_ERR = 3,        // SDK校验请求失败
    OS_GS_CHECKING = 4,          // GS系统正在检查SDK返回的消息
    OS_GS_CHECK_OK = 5,          // 服务器已经确认有效
    OS_GS_CHECK_ERR = 6,         // 服务器确认字符（串）失效
    OS_WRONG_PRODUCT_ID = 7,     // 充值产品ID错误
}
