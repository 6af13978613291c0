/// <summary>
/// 充值商品
/// </summary>
public class GoodsData
{
    public string pid;
    public string name;
    public float price;
    public int count;
}
