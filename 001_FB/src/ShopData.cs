/*
 * Plain data holders for a shop entry and the payment records it lists; they have no logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopData
{
    public RewardData rewardData;
    public int cash;
    public int coin;
    public string iconName;
    public int id;
    public List<ShopPaymentData> shopPaymentData;
}

public class ShopPaymentData
{
    public int value;
    public int limited;
    public int type;
}
