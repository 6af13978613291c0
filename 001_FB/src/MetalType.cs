using UnityEngine;

public enum MetalType {
	None = 0,
    Coin = 1,//金幣
    Cash = 2,//鑽石
	/// <summary>
	/// Implicitly 3, matching PaymentType.gameCoin; Coin and Cash match PaymentType too.
	/// </summary>
	GameCoin,//游戏币
}
