using UnityEngine;
using System;



/// <summary>
/// 额外额奖励数据
/// </summary>
[Serializable]
public class ExtraReward {
	/// <summary>
	/// The constructor sets nothing, so reward stays null until assigned.
	/// </summary>
	public bool isFinished;			// 是否完成
	public int extraTimes;				// 额外奖励倍数
	public RewardData reward;       // 奖励

	public ExtraReward(){}
}
