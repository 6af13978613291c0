using UnityEngine;

/// <summary>
/// N_GameCoin is 31, the same value as GameCoin in REWARDTYPE and Config.RewardType.
/// </summary>
public enum PaymentType : int
{
    Coin = 1,//金幣
    Cash = 2,//鑽石
	gameCoin = 3,
    RMB = 4,//人民幣
	CharacterFrag=5,//角色机密碎片
	SkinFrag=6,//皮肤机密碎片
	N_GameCoin = 31,//重生币
}
