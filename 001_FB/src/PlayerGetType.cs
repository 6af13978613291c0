using UnityEngine;


public enum PlayerGetType
{
	/// <summary>
	/// None takes 0 implicitly, which stays clear of LoginActivity = 1.
	/// </summary>
	None,
	LoginActivity = 1,     //登录活动
	LevelActivity = 2,     //升级活动
	ProfitLogin = 30,
	FirstPay=31,			//首充活动
	Story=50,//剧情模式获得
}
