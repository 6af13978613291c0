/// <summary>
/// 奖励来源
/// </summary>
public enum GetRewardType
{
	/// <summary>
	/// The rest follow as 2 to 5, and zero has no name.
	/// </summary>
	Buying = 1,//签购
	Activity,//活动
	Duty,//值班
	LevelUp,//升级
	TrainReward,//引导奖励
}
