/*
 * Plain data holders for the club screens: club summary, join applications, members, management
 * log entries and club notices. None of them has methods; their fields are filled and read by
 * other code.
 */
using System.Collections.Generic;
using UnityEngine;


public class ClubData
{
    public int id;

    //社团名
    public string name;

    public string notice;

    public string createName;

    public int level; //就是seasondivision

    public int status;

    public string icon;

    public int memembers;

    public int ifApply;

    /// <summary>
    /// Starts as an empty list rather than null, so members can be added straight away.
    /// </summary>
    public List<MememberData> clubMememberList = new List<MememberData>();

    public int createUID;
    public int applyNum;

    public int rankStage;
    public int exitGuild; //10天内退社限制  0~ 可,1~不可 
}

public class ApplyData
{
    public int uid;

    public int level;

    public string name;

    public string applyID;

    public int power;

    public string icon;

    public int frame;

    public int rank_stage;
    public long pre_online_seconds;
}

public class MememberData
{
    public int uid;

    public string name;

    public int level;

    public int rank_stage;

    public int credit;

    public int frame;

    public long pre_online_seconds;

    public int power;

    public int icon;

    public int onlineStatus;
}

public class ManageLogData
{
    //夺取权限时间
    public long mTime; //Value == TimeStamp

    //类型
    public int type;

    public int power;
    public int cash;

    public string name;

    public string operatorName;

    public int param; //60为被踢人
}

public class ClubNoticeData
{
    public int guildId;
    public string guildName;
    public ClubNoticeType type;
    public int noticeType;
}
