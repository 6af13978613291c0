using LitJson;

/// <summary>
/// An order as the SDK reports it in an OnOrderCheck callback: its id and how far its check has
/// got. A key missing from the data leaves the default (no id, OS_PREPARING).
/// </summary>
public class NtOrderInfo
{
    public string orderId;
    public OrderStatus orderStatus = OrderStatus.OS_PREPARING;

    public static NtOrderInfo FromJsonData(JsonData data)
    {
        NtOrderInfo info = new NtOrderInfo();
        if (data != null && data.IsObject)
        {
            if (data.ContainsKey("orderId") && data["orderId"] != null)
                info.orderId = data["orderId"].ToString();
            if (data.ContainsKey("orderStatus") && data["orderStatus"] != null && data["orderStatus"].IsInt)
                info.orderStatus = (OrderStatus)(int)data["orderStatus"];
        }
        return info;
    }
}
