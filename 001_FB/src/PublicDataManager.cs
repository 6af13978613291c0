/*
 * Keeps client-wide state in one eagerly created singleton, plus many statics: lineup slots, UI
 * navigation flags, difficulty, weak-network settings and cached TextAssets. One group of methods
 * gathers device and network details for reporting. Most of these pass straight through to
 * SystemInfo, SDKUtility or PushSdk, or return a fixed string, and the wrapped ones turn
 * exceptions into fallback strings. GetRewardInfo builds a localized reward description from the
 * "ActivityRewardInfo" template, using GetStrs to split underscore-joined translations.
 * IsShowWeakNetTip combines CheckTodyOrYesterday, a PlayerPrefs flag, a per-run static and
 * IsWeakNet's ping sample check.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class PublicDataManager
{
	public delegate void ActivityRewardClickEnterDelegate<U, T>(U u, T t);

	public delegate void ActivityRewardClickExitDelegate();

    public delegate void RewardsWindowDelegate();

    /// <summary>
    /// Created once when the class initializes; the private constructor means this is the only
    /// instance.
    /// </summary>
    public static PublicDataManager instance = new PublicDataManager();
    public DateTime updateTime;
    public TimeSpan use_time;
    public DateTime TutorialBeginTime;
    public int TutorialBeginLevel;
    /// <summary>
    /// Starts true for every new run, because the singleton is created fresh each time.
    /// </summary>
    public bool IsApplyBaseInfo = true;
    /// <summary>
    /// -1 marks an empty slot; ResetPlayer puts all three slots back to -1.
    /// </summary>
    public int battlePlayer1 = -1;//第一佣兵
    public int battlePlayer2 = -1;//第二佣兵
    public int battlePlayer3 = -1;//第三佣兵
    public static bool IsEnterSkill = false;//从技能槽进入英雄主页
	public static int skinIndex;
    public int skinid = -1;
	public static int TabIndex = 0;//进入新手任务界面
	public static bool IsUpdateHeroList = true;//是否刷新英雄列表
    public int coach_page = -1;
    public static Dictionary<string, OutEffectData> modleeffects = new Dictionary<string, OutEffectData>();
    public static bool IsLoginAtOtherDevice = false;
    public static int EnterCharID = -1;
    public static int EnterSkinID = -1;

    public static bool IsClickSlotEnterMyCharacter = false;//点击技能槽进入我的英雄;
    public static bool IsRetrunEnterActivity = false;//战斗返回进入活动
    public static bool IsShowActivity = false;
	public static int ActivityTabIndex = -1;//活动索引
    public static bool IsAutoShowActivity = true;//是否自动活动面板
    public static bool IsShowReceiveRewardTip = false;//是否出现领取奖励限制提示
    public static bool isFirstLoginUI = false;        //是否显示过登录UI
    public static bool isFirstLoginGame = true;
    public static bool IsSDKUserHasNewMessage;
    public static long TimedLoginTime;

    /// <summary>
    /// Maximum mail title length, stored as a mutable static rather than a const.
    /// </summary>
    public static int MailTitleLength = 18;//邮件标题长度限制

    /// <summary>
    /// Number of difficulty types; DifficultyLevel and DifficultyLevelTabIndex both default to 0,
    /// meaning no difficulty.
    /// </summary>
    public const int DifficultyType = 3;
    public static int DifficultyLevel = 0;//默认难度，无难度为0
    public static int DifficultyLevelTabIndex = 0;//难度选项默认为无难度

    public const int PlayerEvaluationContent = 32;
    public static long PlayerEvaluationCD = 30;

    public static bool IsMyCharacterToLevelActivity = false;//是否是从我的变身界面进入positionexploreactivity

    public const int RewardShowLimit = 5;//奖励展示上线

    /// <summary>
    /// A ping sample equal to or above this value counts as weak in IsWeakNet.
    /// </summary>
    public const int ValueIsWeakNet = 100;

    /// <summary>
    /// Share of weak samples needed for IsWeakNet to return true; equality counts as weak.
    /// </summary>
    public const float WeakNetRatio = 0.4f;

    /// <summary>
    /// Ping samples read by IsWeakNet; a null list is treated as not weak.
    /// </summary>
    public List<float> WeakNetList;

    /// <summary>
    /// Minimum number of samples before IsWeakNet gives any verdict other than false.
    /// </summary>
    public const int MaxPingLength = 10;

    /// <summary>
    /// Static, so it lasts for one process run; IsShowWeakNetTip sets it the first time it reports
    /// a weak network.
    /// </summary>
    public static bool IsShowWeakNetTipThisRun = false;

    public GameModeBeforeWeakNet GameMode = GameModeBeforeWeakNet.None;

    public enum GameModeBeforeWeakNet
    {
        None,
        BattleMode,
        QualifyingMode,
    }
    //TopMainUI的更新时间间隔s
    public const float TopMainUpdateTime = 60;

    /// <summary>
    /// Returns false while MatchManager.instance is null; otherwise it reads the static
    /// MatchManager.IsMatching.
    /// </summary>
    public static bool IsGameMatching
    {
        get
        {
            if (MatchManager.instance != null)
            {
                return MatchManager.IsMatching;
            }
            return false;
        }
    }

    /// <summary>
    /// Reads a PlayerPrefs int; a missing key reads as 0, so the answer is false until something
    /// stores 1.
    /// </summary>
    public bool IsShowWeakNetTipToday
    {
        get
        {
            return (PlayerPrefs.GetInt("IsShowWeakNetTipToday") == 1);
        }
    }

    /// <summary>
    /// Caches keyed by string, shared by all code because they are static.
    /// </summary>
    public static Dictionary<string, TextAsset> LocalTextData = new Dictionary<string, TextAsset>();
    public static Dictionary<string, TextAsset> LocalTableData = new Dictionary<string, TextAsset>();
    public static Dictionary<string, TextAsset> LocalEmojiData = new Dictionary<string, TextAsset>();
    public static List<string> AllEmojiIDs = new List<string>();

    public float timeBeforeLoad = 0;

    public float timeLoadConsume = 0;

    private PublicDataManager()
    {

    }

    public int curplayerid;//当前主页method展示hero的player_id

    public string player_pos;//阵位，格式为 位置id|阵位重命名，如果位置被锁定，则为id为0，如果位置上没有球员，则id为-1；

    public string player_info;//阵容球员数据 – 在“五人+替补”的顺序下，每个位置上的球员id及customname，示例：” 0|球员1|20004|0|2000101|0|2000201|test|2000301;0|球员2|20005;0…

    public int score;//投篮未投中场数
    public int three_score;//三分未投中场数
    public int total_score;//总上场场数
    public int rebound;//篮板场数
    public int assists;//助攻场数
    public int steal;//抢断场数
    public int block;//盖帽场数
    public int dribble;//带球过人场数
    public int dunk;//暴扣场数

    #region Public

    /// <summary>
    /// Stores 1 under "isfirstTime"; GetFirstTime returns 0 until this has been called on the
    /// device.
    /// </summary>
    public void SetFirstTime()
    {
        PlayerPrefs.SetInt("isfirstTime", 1);//用于跳转普通任务界面
    }
    public int GetFirstTime()
    {
        return PlayerPrefs.GetInt("isfirstTime");
    }
    /// <summary>
    /// Clears only the three battle slots; other lineup fields are left unchanged.
    /// </summary>
    public void ResetPlayer()
    {
        this.battlePlayer1 = -1;
        this.battlePlayer2 = -1;
        this.battlePlayer3 = -1;
    }


    public static string GetCPU_Name()
    {
        return SystemInfo.processorType;
    }
    public static string GetCPU_CoreNum()
    {
        return SystemInfo.processorCount.ToString();
    }
    /// <summary>
    /// SystemInfo reports the frequency in MHz; it is returned as a decimal string.
    /// </summary>
    public static string GetCPU_Frequency()
    {
        return SystemInfo.processorFrequency.ToString();
    }
    public static string GetGPU_Name()
    {
        return SystemInfo.graphicsDeviceName;
    }

    /// <summary>
    /// Always returns the literal "platform".
    /// </summary>
    public static string GetPlatFrom()
    {
        return "platform";
    }

    /// <summary>
    /// ps4 设备cpu 名称
    /// </summary>
    /// <returns></returns>
    public static string GetCpuName()
    {
        // Always empty.
        return string.Empty;
    }

    /// <summary>
    /// IOS，返回：	1.安卓，获取安卓系统API版本和手
    /// 机机型版本  * 2.IOS，获取手机扩写版本和机型
    /// </summary>
    /// <returns></returns>
    public static string GetOS_Name()
    {
        try
        {
            // Any exception from the SDK call is logged and replaced by "os_exception", so callers
            // always receive a string.
            return SDKUtility.GetMobileVersion();
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return "os_exception";
        }

    }
    /// <summary>
    /// ps4 采集：目前不采集
    /// </summary>
    /// <returns></returns>
    public static string GetMac_addr()
    {
        try
        {
            // Wraps GetMacAddress, which has no try of its own; a failure comes back as an empty
            // string instead.
            return GetMacAddress();
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return string.Empty;
        }
    }

    /// <summary>
    /// 获得手机mac地址
    /// </summary>
    /// <returns></returns>
    public static string GetMacAddress()
    {
        // Exceptions from PushSdk propagate from here; use GetMac_addr to get the empty-string
        // fallback.
        return PushSdk.instance.GetMacAddress();
    }
    /// <summary>
    /// 获取唯一的设备标示：ANDROID，读取DEIVER_ID作为UDID;	IOS,读取IDENTIFIERFORVENDOR属
    /// 性，如果IOS6以下返回所有字符长度均为0的32位字符串（00000000000000000000000000000000）。
    /// </summary>
    /// <returns></returns>
    public static string GetUdid()
    {
        // "-" is the fallback when the SDK returns null or empty; the SDK is queried once for the
        // check and again for the value.
        string result = "-";
        if (!string.IsNullOrEmpty(SDKUtility.GetUdid()))
        {
            result = SDKUtility.GetUdid();
        }
        // The value is URL-escaped, so it can be placed in a query string as it is.
        return WWW.EscapeURL(result);
    }
    /// <summary>
    /// android系统、IOS系统，返回：	1.安卓，获取当前手机网络类型，*  2.IOS，获取当前手机网络类型	wifi 网络状态
    /// </summary>
    /// <returns></returns>
    public static string GetNerWorkType()
    {
        // Always "wifi"; the real network type is not queried.
        return "wifi";
    }

    /// <summary>
    /// 获取设备型号，返回：	1.安卓，获取手机型号，*  2.IOS，获取手机型号
    /// </summary>
    /// <returns></returns>
    public static string GetDevice_Model()
    {
        try
        {
            // The model name is URL-escaped; if reading or escaping throws,
            // "devicemodel_exception" is returned instead.
            return WWW.EscapeURL(SystemInfo.deviceModel);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(ex);
            return "devicemodel_exception";
        }
    }

    /// <summary>
    /// 获取设备名
    /// </summary>
    /// <returns></returns>
    public static string GetDevice_Name()
    {
        try
        {
            string deviceName = SystemInfo.deviceName;
            // The name is cleaned by FixInputString first, then escaped, so the escaping applies
            // to the cleaned text.
            deviceName = CommonFunc.FixInputString(deviceName);
            return WWW.EscapeURL(deviceName);
        }
        catch (Exception e)
        {
            Debug.Log(e);

            return "deviceName_exception";
        }
    }
    /// <summary>
    /// 获取渠道号
    /// </summary>
    /// <returns></returns>
    public static string GetChannel()
    {
        string channel = string.Empty;
        // Always returns "android" on every platform.
        channel = "android";
        return channel;
    }

    public static string GetAppChannel()
    {
        string result = "0";
        // Returns "0" unless the SDK switch equals exactly 1.
        if (PublicGameData.isOpenSDK == 1)
        {
            result = GetChannel();
        }
        return result;
    }
    /// <summary>
    /// 获取运营商，返回：	1.安卓，获取手机	SIM 卡类型*  2.IOS，获取手机	SIM 卡类型
    /// </summary>
    /// <returns></returns>
    public static string GetISP()
    {
        // Always empty.
        return string.Empty;
    }

    public static string GetIPv6()
    {
        // The IPv6, IPv4 and net IP getters all pass straight through to PushSdk, with no
        // exception handling.
        return PushSdk.instance.GetIpv6();
    }

    public static string GetIPv4()
    {
        return PushSdk.instance.GetIpv4();
    }

    public static string GetNetIp()
    {
        return PushSdk.instance.GetNetIp();
    }

    public static string GetAccountID()
    {
        return UsersDataManager.sdkUID;
    }

    public static string GetOldAccountID()
    {
        // Always empty.
        return string.Empty;
    }


    /// <summary>
    /// Fills the "ActivityRewardInfo" template with three arguments. An empty string comes back
    /// for: COACH, ASSIST, CHARACTER without ishowChar, ITEM with no backpack entry or a subtype
    /// with no case, and any type not listed.
    /// </summary>
    public string GetRewardInfo(RewardData reward, bool ishowChar = false)
    {
        // At most one case appends to this builder, so the result is either one formatted line or
        // empty.
        System.Text.StringBuilder str = new System.Text.StringBuilder();

        // The template text goes through ReadStringHandle before formatting; every case feeds it
        // three arguments.
        string info = CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("ActivityRewardInfo"));

        switch (reward.RewardType)
        {
            case REWARDTYPE.COIN: //金币
                // GetStrs splits a translation on '_', and [0] and [1] are its first two parts.
                // Each "RewardTypeN" translation used this way must therefore contain at least one
                // underscore.
                str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO3"), GetStrs(LocalizationManager.GetTranslation("RewardType1"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType1"))[1]));
                break;
            case REWARDTYPE.CHARACTER: //英雄
                if (ishowChar)
                {
                    str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO9"), GetStrs(LocalizationManager.GetTranslation("RewardType11"))[1], LocalizationManager.GetTranslation("BattlePlayer")));
                }
                break;
            case REWARDTYPE.SKIN:
                str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO10"), GetStrs(LocalizationManager.GetTranslation("RewardType11"))[1], LocalizationManager.GetTranslation("SHOPINFO10")));
                break;
            case REWARDTYPE.BOX: //抽卡盲盒
                // Takes two characters starting at index 2 of the translation, so that text must
                // be at least four characters long.
                str.Append(string.Format(info, LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO7").Substring(2, 2), GetStrs(LocalizationManager.GetTranslation("RewardType5"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType5"))[1]));
                break;
            case REWARDTYPE.CASH: //钻石
                str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO4"), GetStrs(LocalizationManager.GetTranslation("RewardType6"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType6"))[1]));
                break;
            case REWARDTYPE.GameCoin:
                str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO34"), GetStrs(LocalizationManager.GetTranslation("RewardType31"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType6"))[1]));
                break;
            case REWARDTYPE.COACH://教练
                //奖励过程中不显示教练节目
                break;
            case REWARDTYPE.ASSIST://助教
                //奖励过程中不显示教练节目 
                break;
            case REWARDTYPE.CHALLENGECOIN:
                str.Append(string.Format(info, LocalizationManager.GetTranslation("GameResult_ChallengeMetal"), GetStrs(LocalizationManager.GetTranslation("RewardType10"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType10"))[1]));
                break;
            case REWARDTYPE.NAMECARD: //名牌
                str.Append(string.Format(info, LocalizationManager.GetTranslation("toolsName_2"), GetStrs(LocalizationManager.GetTranslation("RewardType11"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType11"))[1]));
                break;
            case REWARDTYPE.EXPBOOK: //经验书
                str.Append(string.Format(info,
                        LocalizationManager.GetTranslation("SHOPINFO2" + (reward.RewardKey - 1)).Substring(0, 7),
                        GetStrs(LocalizationManager.GetTranslation("RewardType" + 13 + reward.RewardKey))[0],
                        GetStrs(LocalizationManager.GetTranslation("RewardType" + 13 + reward.RewardKey))[1]));
                break;
            case REWARDTYPE.DOUBLE_EXP: //经卡
                str.Append(string.Format(info, LocalizationManager.GetTranslation("DoubleExp"), GetStrs(LocalizationManager.GetTranslation("RewardType14"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType14"))[1]));
                break;
            case REWARDTYPE.DOUBLE_COIN: //币卡
                str.Append(string.Format(info, LocalizationManager.GetTranslation("DoubleCoin"), GetStrs(LocalizationManager.GetTranslation("RewardType15"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType15"))[1]));
                break;
            case REWARDTYPE.RechargeCard:
                str.Append(string.Format(info, LocalizationManager.GetTranslation("ChargeCard"), GetStrs(LocalizationManager.GetTranslation("RewardType99"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType99"))[1]));
                break;
            case REWARDTYPE.Active:
                str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO25"), LocalizationManager.GetTranslation("QuestActiveDes01"), LocalizationManager.GetTranslation("QuestActiveRes01")));
                break;
            case REWARDTYPE.USEREXP:
                str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO26"), LocalizationManager.GetTranslation("UsersEXPDes01"), LocalizationManager.GetTranslation("UsersEXPRes01")));
                break;
            case REWARDTYPE.ITEM:
                // An item with no backpack entry for RewardKey gives the empty string.
                BackPackData data = PublicGameData.GetBackpackDataByID(reward.RewardKey);
                if (data == null)
                {
                    break;
                }
                // Branches on the backpack entry's own type, not on the reward's type; any subtype
                // not listed here appends nothing.
                switch (data.RewardType)
                {
                    case REWARDTYPE.NAMECARD:
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("toolsName_2"), GetStrs(LocalizationManager.GetTranslation("RewardType11"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType11"))[1]));
                        break;
                    case REWARDTYPE.BOX:
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("LADDERTOURNAMENTINFO7").Substring(2, 2), GetStrs(LocalizationManager.GetTranslation("RewardType5"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType5"))[1]));
                        break;
                    case REWARDTYPE.GIFT:
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("toolsName_200"), LocalizationManager.GetTranslation("toolsDes_200"), GetStrs(LocalizationManager.GetTranslation("RewardType5"))[1]));
                        break;
                    case REWARDTYPE.COIN:
                        // The name key uses the reward's RewardKey (the item id), while the
                        // CHARACTER and SKIN branches below use the backpack entry's RewardKey.
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("toolsName_" + reward.RewardKey), GetStrs(LocalizationManager.GetTranslation("RewardType1"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType1"))[1]));
                        break;
                    case REWARDTYPE.ExperienceCard:
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("toolsName_" + reward.RewardKey), LocalizationManager.GetTranslation("GameResult_Exp"), LocalizationManager.GetTranslation("RewardType_Special1")));
                        break;
                    case REWARDTYPE.CASH:
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("SHOPINFO4"), GetStrs(LocalizationManager.GetTranslation("RewardType6"))[0], GetStrs(LocalizationManager.GetTranslation("RewardType6"))[1]));
                        break;
                    case REWARDTYPE.DOUBLE_EXP:
                        string doubleExp = string.Empty;
                        // A time-based card with param 0 gets no prefix. Any other card uses param
                        // formatted through "USERINFO15" as the prefix. The prefix is placed
                        // directly before the "DoubleExp" text.
                        if (data.RewardKey == (int)DOUBLE_EXP_USE_TYPE.TIME)
                        {
                            if (data.param != 0)
                            {
                                doubleExp = TimeManager.GetSingleTime(data.param);
                            }
                        }
                        else
                        {
                            doubleExp = string.Format(LocalizationManager.GetTranslation("USERINFO15"), data.param);
                        }
                        str.Append(string.Format(info, doubleExp + LocalizationManager.GetTranslation("DoubleExp"), LocalizationManager.GetTranslation("RewardType_Special4"),
                            LocalizationManager.GetTranslation("RewardType_Special2")));
                        break;
                    case REWARDTYPE.DOUBLE_COIN:
                        string doubleCoin = string.Empty;
                        // Same prefix rule as the double-exp branch, checked against the coin
                        // card's own TIME value.
                        if (data.RewardKey == (int)DOUBLE_COIN_USE_TYPE.TIME)
                        {
                            if (data.param != 0)
                            {
                                doubleCoin = TimeManager.GetSingleTime(data.param);
                            }
                        }
                        else
                        {
                            doubleCoin = string.Format(LocalizationManager.GetTranslation("USERINFO15"), data.param);
                        }
                        str.Append(string.Format(info, doubleCoin + LocalizationManager.GetTranslation("DoubleCoin"), LocalizationManager.GetTranslation("RewardType_Special5"),
                            LocalizationManager.GetTranslation("RewardType_Special2")));
                        break;
                    case REWARDTYPE.CHARACTER:
                        System.Text.StringBuilder timeInfo = new System.Text.StringBuilder();
                        // A positive param gives a timed label containing the formatted duration;
                        // 0 or a negative value gives the "RewardType_Special6" label instead.
                        if (data.param > 0)
                        {
                            timeInfo.Append(string.Format(LocalizationManager.GetTranslation("RewardType_Special7"), TimeManager.GetSingleTime(data.param)));
                        }
                        else
                        {
                            timeInfo.Append(LocalizationManager.GetTranslation("RewardType_Special6"));
                        }
                        // The character name is looked up by the backpack entry's RewardKey.
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("playername_" + data.RewardKey),
                            timeInfo.ToString(), LocalizationManager.GetTranslation("RewardType_Special1")));
                        break;
                    case REWARDTYPE.SKIN:
                        System.Text.StringBuilder skinTimeInfo = new System.Text.StringBuilder();
                        // Same duration rule as the character branch; the skin name comes from
                        // "skinname_" plus the entry's RewardKey.
                        if (data.param > 0)
                        {
                            skinTimeInfo.Append(string.Format(LocalizationManager.GetTranslation("RewardType_Special7"), TimeManager.GetSingleTime(data.param)));
                        }
                        else
                        {
                            skinTimeInfo.Append(LocalizationManager.GetTranslation("RewardType_Special6"));
                        }
                        str.Append(string.Format(info, LocalizationManager.GetTranslation("skinname_" + data.RewardKey),
                            skinTimeInfo.ToString(), LocalizationManager.GetTranslation("RewardType_Special1")));
                        break;
                }
                break;
        }

        return str.ToString();
    }

    /// <summary>
    /// Splits on '_' again for each index and leaves empty parts as null. For example, "a__b"
    /// yields ["a", null, "b"], and text with no underscore yields a one-element array.
    /// </summary>
    private string[] GetStrs(string str)
    {
        int length = str.Split(new char[] { '_' }).Length;
        string[] strs = new string[length];
        for (int i = 0; i < length; i++)
        {
            if (!string.IsNullOrEmpty(str.Split(new char[] { '_' })[i]))
            {
                strs[i] = str.Split(new char[] { '_' })[i];
            }
        }

        return strs;
    }

    /// <summary>
    /// Counts every sample in the list, not only the latest ten. With ten samples of which four are
    /// 100 or more, 4 / 10 = 0.4 meets the ratio and returns true; with three it returns false.
    /// </summary>
    public bool IsWeakNet()
    {
        if (WeakNetList == null)
        {
            return false;
        }
        if (WeakNetList.Count < MaxPingLength)
        {
            return false;
        }
        int count = 0;
        for (int i = 0; i < WeakNetList.Count; i++)
        {
            float ping = WeakNetList[i];
            if (ping >= PublicDataManager.ValueIsWeakNet)
            {
                count++;
            }
        }
        if (((float)count / (float)WeakNetList.Count) >= WeakNetRatio)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// False means the tip should be shown now, and it is returned only when the network is weak
    /// and no tip has been shown today or during this run. It also sets the per-run flag, so any
    /// later call in the same run returns true.
    /// </summary>
    public bool IsShowWeakNetTip()
    {
        // Runs first so that a flag saved on an earlier day is reset to 0 before
        // IsShowWeakNetTipToday reads it.
        CheckTodyOrYesterday();
        if (IsShowWeakNetTipToday)//当天或者昨天已经弹出警告
        {
            return true;
        }
        if (IsShowWeakNetTipThisRun)//1次运行只弹一次
        {
            return true;
        }

        if (IsWeakNet())
        {
            IsShowWeakNetTipThisRun = true;
            return false;
        }
        else
        {
            return true;
        }
    }

    private void CheckTodyOrYesterday()
    {
        // With no stored time, the daily flag is left exactly as it is.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("SetWeakNetTime")))//时间为空直接返回
        {
            return;
        }
        // The stored string must parse with Convert.ToDateTime under the current culture.
        DateTime setTime = Convert.ToDateTime(PlayerPrefs.GetString("SetWeakNetTime"));
        DateTime nowTime = DateTime.Now;
        // Compares year, then month, then day, as separate checks. A later month clears the flag
        // even when its day number is smaller, while an earlier or equal date leaves the flag
        // unchanged.
        if (nowTime.Year > setTime.Year)
        {
            PlayerPrefs.SetInt("IsShowWeakNetTipToday", 0);
        }
        else if (nowTime.Month > setTime.Month)
        {
            PlayerPrefs.SetInt("IsShowWeakNetTipToday", 0);
        }
        else if (nowTime.Day > setTime.Day)
        {
            PlayerPrefs.SetInt("IsShowWeakNetTipToday", 0);
        }
    }

    public static string GetGameID()
    {
        // Fixed identifier returned on every call; GetSource below works the same way.
        return "lh01";
    }

    public static string GetSource()
    {
        return "zenvalor_p1";
    }
    #endregion 
}
