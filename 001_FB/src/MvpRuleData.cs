using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scoring weights per position; every field, id included, is a float.
/// </summary>
public class MvpRuleData
{
	public float id;
	public string pos;
	public float score;
	public float three_score;//得分数（三分）
	public float steal;//抢断数
	public float block;//盖帽数
	public float rebound;//篮板数
	public float assists;//助攻数
	public float dribble;//运球奖励
}
