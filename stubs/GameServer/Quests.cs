// Stand-in game server, the quests: the server's daily and weekly quests, each with its goal, activity points and coin
// reward; the progress is the account's (Account.quests: quest id → progress, which a login and played matches raise).
// A finished quest's reward is claimed once (SubmitQuest), which adds its points to the daily or weekly activity; an
// activity box whose points are reached gives its coin once.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class Account
{
	/// <summary>The activity boxes taken</summary>
	public HashSet<int> questBoxesTaken = new HashSet<int>();
}

public partial class GameServer
{
	// id, type (1 daily, 2 weekly), goal, activity points, coin, name
	static readonly object[][] s_Quests =
	{
		new object[] { Account.LOGIN_QUEST, 1, 1, 10, 100, "Log in today" },
		new object[] { 101, 1, 3, 20, 200, "Play 3 matches" },
		new object[] { 102, 1, 1, 10, 150, "Win a match" },
		new object[] { 201, 2, 10, 50, 500, "Win 10 matches this week" },
	};

	// id, type (1 the daily activity's box, 2 the weekly one's), activity points needed, coin
	static readonly int[][] s_QuestBoxes = { new[] { 1, 1, 10, 100 }, new[] { 2, 2, 50, 500 } };

	/// <summary>The activity points of the quests of a type whose rewards were claimed</summary>
	static int QuestPoints(Account a, int type)
	{
		return s_Quests.Where(q => (int)q[1] == type && a.quests.GetValueOrDefault((int)q[0]) == Account.TAKEN).Sum(q => (int)q[3]);
	}

	JObject Quests(Account a)
	{
		JArray list = new JArray();
		foreach (object[] q in s_Quests)
		{
			int id = (int)q[0], goal = (int)q[2], done;
			a.quests.TryGetValue(id, out done);
			list.Add(new JObject
			{
				["id"] = id, ["name"] = (string)q[5], ["des"] = (string)q[5], ["type"] = (int)q[1], ["schedul"] = done < 0 ? goal : done, ["cond_value"] = goal,
				["complete"] = done < 0 ? 1 : 0, ["getreward"] = done == Account.TAKEN ? 1 : 0, ["point"] = (int)q[3],
				["rewards"] = new JArray(new JObject { ["type"] = 1, ["key"] = 0, ["value"] = (int)q[4] }),
			});
		}
		JArray boxes = new JArray(s_QuestBoxes.Select(b => new JObject
		{
			["id"] = b[0], ["type"] = b[1], ["point"] = b[2], ["getreward"] = a.questBoxesTaken.Contains(b[0]) ? 1 : 0,
			["rewards"] = new JArray(new JObject { ["type"] = 1, ["key"] = 0, ["value"] = b[3] }),
		}));
		return new JObject { ["quest_list"] = list, ["box_list"] = boxes, ["active_point"] = QuestPoints(a, 1), ["week_point"] = QuestPoints(a, 2), ["coin"] = a.coin };
	}

	/// <summary>GetQuestInfo: the quests with the caller's progress, the activity boxes, and the activity points of the claimed quests</summary>
	[Tag(2031)]
	object GetQuestInfo(Session session, JObject args)
	{
		return Quests(Me(session, args));
	}

	/// <summary>SubmitQuest: a finished quest's coin, once; its points go to the activity</summary>
	[Tag(2032)]
	object SubmitQuest(Session session, JObject args)
	{
		Account a = Me(session, args);
		int questId = (int?)args["param"] ?? 0, done;
		object[] quest = s_Quests.FirstOrDefault(q => (int)q[0] == questId);
		a.quests.TryGetValue(questId, out done);
		if (quest == null || done >= 0)
		{
			throw new Refused("quest_not_complete");
		}
		if (done == Account.TAKEN)
		{
			throw new Refused("quest_reward_received");
		}
		a.quests[questId] = Account.TAKEN;
		a.coin += (int)quest[4];
		Console.WriteLine("game server " + id + ": uid " + a.uid + " claimed quest " + questId + " (coin " + a.coin + ")");
		return Quests(a);
	}

	/// <summary>ReceiveActiveBoxReward: the daily activity's box, once its points are reached</summary>
	[Tag(2033)]
	object ReceiveActiveBoxReward(Session session, JObject args)
	{
		return QuestBox(Me(session, args), 1, (int?)args["param"] ?? 0);
	}

	/// <summary>ReceiveWeeklyBoxReward: the weekly activity's box, once its points are reached</summary>
	[Tag(2034)]
	object ReceiveWeeklyBoxReward(Session session, JObject args)
	{
		return QuestBox(Me(session, args), 2, (int?)args["param"] ?? 0);
	}

	JObject QuestBox(Account a, int type, int id)
	{
		int[] box = s_QuestBoxes.FirstOrDefault(b => b[0] == id && b[1] == type);
		if (box == null || QuestPoints(a, type) < box[2] || !a.questBoxesTaken.Add(id))
		{
			throw new Refused("reward_not_ready");
		}
		a.coin += box[3];
		Console.WriteLine("game server " + this.id + ": uid " + a.uid + " took activity box " + id + " (coin " + a.coin + ")");
		return Quests(a);
	}
}
