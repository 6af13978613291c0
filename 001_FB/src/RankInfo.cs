/*
 * Plain data for one leaderboard row, filled from server JSON and shown by list cells.
 */
using UnityEngine;

public class RankInfo
{
	public int rank;
	public int uid;
	public float num;
	public int level;
	public int icon;
	public string userName;

	public int rankingType;

	public int star;

	public int frame;

	public int vipLevel;
}
