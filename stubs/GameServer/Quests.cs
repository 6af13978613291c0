// Stand-in game server, the quests: the server's daily and weekly quests, each with its goal and activity points; the
// progress is the account's (Account.quests: quest id → progress, which played matches raise).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LocalServers;

public partial class GameServer
{
	// id, type (1 daily, 2 weekly), goal, activity points, name
	static readonly object[][] s_Quests =
	{
		new object[] { 101, 1, 3, 20, "Play 3 matches" },
		new object[] { 102, 1, 1, 10, "Win a match" },
		new object[] { 201, 2, 10, 50, "Win 10 matches this week" },
	};

	/// <summary>GetQuestInfo: the quests with the caller's progress, and the activity points of the finished ones</summary>
	[Tag(2031)]
	object GetQuestInfo(Session session, JObject args)
	{
		Account a = Me(session, args);
		JArray list = new JArray();
		int points = 0;
		foreach (object[] q in s_Quests)
		{
			int id = (int)q[0], goal = (int)q[2], done;
			a.quests.TryGetValue(id, out done);
			done = Math.Min(Math.Max(done, 0), goal);
			points += done == goal ? (int)q[3] : 0;
			list.Add(new JObject
			{
				["id"] = id, ["name"] = (string)q[4], ["des"] = (string)q[4], ["type"] = (int)q[1], ["schedul"] = done, ["cond_value"] = goal,
				["complete"] = done == goal ? 1 : 0, ["getreward"] = 0, ["point"] = (int)q[3],
			});
		}
		return new JObject { ["quest_list"] = list, ["active_point"] = points };
	}
}
