/*
 * Holds one mail's header, body, timestamp and read and reward flags as ints, plus the received
 * rewards, which start as an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// 邮件
/// </summary>
public class MailData
{
    public int mailID;
    public string title;
    public string sender;
    public string msg;
    public long dt;
    public int read;
    public int hasReward;
    public int received;
    public List<RewardData> receivedRewards = new List<RewardData>();
}
