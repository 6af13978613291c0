using System;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;

/// <summary>
/// 全局公共数据：大厅各界面共用的状态
/// </summary>
public static partial class PublicGameData
{
    /// <summary>模型ID大于此值的是皮肤</summary>
    public static int PLAYER_NUM = 200;
    /// <summary>离线超过此秒数算不在线</summary>
    public static long UserOffLineSeconds = 300;
    public static long onlineSeconde = 300;
    public static float FootShadowPos = 0.01f;

    public static FBUserState fbUserState;
    public static List<GameMarquee.MarqueeInfo> noticeList = new List<GameMarquee.MarqueeInfo>();
    public static List<TopMain> TopMainList = new List<TopMain>();
    public static TimerInfo NowDtInfo = new TimerInfo("NowDt", null);

    // 比赛模式
    public static bool IsStrongestMode;
    public static bool is3v3RankMode;
    public static bool IsRankTeamMatch;
    public static int RegularEnemyId;
    public static float trainMatchTime;
    public static DateTime matchRemainTime;
    public static int random_chraracterModule;
    public static int SkillCharacterID;
    public static int firstGameRewardNum;

    // 剧情
    public static Dictionary<int, List<Story>> StoryMap = new Dictionary<int, List<Story>>();
    public static List<Story> StoryList = new List<Story>();
    public static List<SStory> StoryFinishedList = new List<SStory>();
    public static Story CurrentOpenedStory;
    public static Story.Story_Stage CurrentOpenedStoryStage;
    public static int isTransfer;

    // 任务、引导、背包、充值
    public static List<QuestData> questDataList = new List<QuestData>();
    public static List<QuestData> DayDataList = new List<QuestData>();
    public static List<QuestData> WeekDataList = new List<QuestData>();
    public static Dictionary<int, List<RewardData>> guideReward = new Dictionary<int, List<RewardData>>();
    public class GuideRobot { public string name; }
    /// <summary>新手引导比赛中的机器人（0、1为己方，2起为对手）</summary>
    public static List<GuideRobot> guide_robots = new List<GuideRobot>();
    public static List<BackPackData> bpdataList = new List<BackPackData>();
    public static List<GoodsData> goodsData = new List<GoodsData>();
    public static bool canClickPayButton = true;
    public static bool onPaySuccessStatus;
    public static string payOrderSerialInfo = string.Empty;
    public static bool isGetOffLineNum;

    static float Aspect { get { return (float)Math.Max(Screen.width, Screen.height) / Math.Max(1, Math.Min(Screen.width, Screen.height)); } }
    /// <summary>4:3屏（iPad）</summary>
    public static bool IfPad { get { return Aspect < 1.4f; } }
    /// <summary>16:10屏</summary>
    public static bool IfHWPad { get { return Mathf.Abs(Aspect - 1.6f) < 0.02f; } }
    /// <summary>5:3屏</summary>
    public static bool IfHWPad2 { get { return Mathf.Abs(Aspect - 5f / 3f) < 0.02f; } }

    public static BackPackData GetBackpackDataByID(int id)
    {
        return bpdataList == null ? null : bpdataList.Find(x => x.id == id);
    }

    /// <summary>随机球场（3、5、6号场）</summary>
    public static int GetRandGameStage()
    {
        int[] stages = { 3, 5, 6 };
        return stages[UnityEngine.Random.Range(0, stages.Length)];
    }

    /// <summary>注销或重新登录时清掉上一次会话的数据</summary>
    public static void Clear()
    {
        teamId = 0;
        isLoginSuccess = false;
        noticeList.Clear();
        StoryMap.Clear();
        StoryFinishedList.Clear();
        questDataList.Clear();
        DayDataList.Clear();
        WeekDataList.Clear();
        goodsData.Clear();
        if (bpdataList != null) bpdataList.Clear();
    }
}
