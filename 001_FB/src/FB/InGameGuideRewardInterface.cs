using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// The in-game guide's step rewards, as the lobby loaded them (UsersDataManager.GuideRewardDic):
    /// what a step gives, whether it was received, and claiming it; and the tutorial's log record.
    /// </summary>
    public static class InGameGuideRewardInterface
    {
        public static List<RewardData> GetRewardByStep(int step)
        {
            GuideRewardData data;
            return UsersDataManager.instance.GuideRewardDic.TryGetValue(step, out data) ? data.Rewards : null;
        }

        /// <summary>True once the step's reward was received (status 1).</summary>
        public static bool IfReceiveRewardByStep(int step)
        {
            GuideRewardData data;
            return UsersDataManager.instance.GuideRewardDic.TryGetValue(step, out data) && data.status == 1;
        }

        public static void AddRewardByStep(int step)
        {
            UsersDataManager.instance.FinishGuideInGame(step);
        }

        /// <summary>The tutorial's progress record for the server's log (Tutorial_ForSyslog).</summary>
        public static void SendTutorialSysLog(string beginLevel, string seconds, string level, string finished, string name)
        {
            HttpModule.instance.CommonAccess(FuncNetTag.Tutorial_ForSyslog.ToString(), new { beginLevel, seconds, level, finished, name }, null, null);
        }
    }
}
