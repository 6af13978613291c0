/*
 * Plain record of one quest's state and rewards, sortable by its claim value.
 */
using System;
using System.Collections.Generic;

public class QuestData : IComparable
{
	/// <summary>
	/// Orders by getreward alone, ascending, so an entry with 0 sorts before one with 1; no other
	/// field affects the order.
	/// </summary>
	public int CompareTo(object other)
	{
		QuestData questData = other as QuestData;
		if (this.getreward > questData.getreward)
		{
			return 1;
		}
		if (this.getreward == questData.getreward)
		{
			return 0;
		}
		return -1;
	}

	public int questID;

	public string name;

	public string desc;

	public int schedul;

	public int cond_value;

	public int complete;

	public int getreward;

	public int point;

	public int questType;

	public int dailyType;

	public int needLevel;

	public int needHero;

	public long time;

	public List<RewardData> rewardList;
}
