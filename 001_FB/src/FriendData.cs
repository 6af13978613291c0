/*
 * Holds one friend's record and orders friend lists. CompareTo puts online friends (status > 0)
 * before offline ones. Among online friends, idle (status 1) comes before busy (status above 1),
 * lower busy statuses come first, and ties go to the higher level. Offline friends sort by smaller
 * pre_online_seconds first, then by higher level.
 */
using UnityEngine;
using System;

public class FriendData : IComparable
{
	public int uid = -1;
	public string name;
	public int level;
	public int iconid;
    public int frame;
	public int rank_stage;
	public long pre_online_seconds = -1;
	public bool isOnline;
	public int status;
	public int pos;
	public int master;

	public int off_line_num;
	//多少人添加了你
	public int new_msg_num;
	//没有读插旗条数
	public int left_message = 0;
	public long last_send_time;

	public EnumFriendType friendType;
	public bool isGetNearly = false;

	public long teamRefuseTime;
	public bool isReady;
	public int vipLevel;
	public int region;

	public bool isGrayAdd  = true;

	/// <summary>
	/// Collapses every busy status to 1 and adds 0.0001 per unread message; for example, status 3
	/// with 2 messages gives 1.0002.
	/// </summary>
	public float weight
	{
		get{
			int m = status;
			if(status>1)
			{
				m = 1;
			}
			return m + 0.0001f*left_message;
		}
	}

	/// <summary>
	/// Copies only identity, level, rank, last-online and region fields, so local state such as
	/// status, left_message and friendType is kept.
	/// </summary>
	public void UpdateServerData(FriendData data)
	{
		uid = data.uid;
		name = data.name;
		level = data.level;
		iconid = data.iconid;
		rank_stage = data.rank_stage;
		pre_online_seconds = data.pre_online_seconds;
        region = data.region;
		//跟data进行替换
	}

	public int LevelSortAbs = 9999;
	public int StageSortAbs = 9999;

	public int CompareTo(object obj)
	{ 
		FriendData friend = obj as FriendData;
		if (friend != null)
		{
			//在线状态的：1、空闲状态,2、比赛中,3、训练模式中
			if(status>0 && friend.status == 0)
			{
				return -1;
			}
			if(status == 0 && friend.status>0)
			{
				return 1;
			}
			if(status>0 && friend.status>0)
			{
				if(status == 1 && friend.status>1)
				{
					return -1;
				}
				if(status>1 && friend.status == 1)
				{
					return 1;
				}
				if(status>1 && friend.status>1)
				{
					if (status.CompareTo(friend.status) != 0)
					{
						return status.CompareTo(friend.status);
					}
					else
					{
						return (-(level.CompareTo(friend.level)));
					}
				}
				else
				{
					//都为空闲状态
					return (-(level.CompareTo(friend.level)));
				}

			}
			else
			{
				if (pre_online_seconds < friend.pre_online_seconds)
				{
					return -1;
				}
				else if (pre_online_seconds > friend.pre_online_seconds)
				{
					return 1;
				}
				else
				{
					return (-(level.CompareTo(friend.level)));
				}
			}
		}
		else
		{
			// Anything that is not a FriendData compares as equal.
			return 0;
		}
	}
}
