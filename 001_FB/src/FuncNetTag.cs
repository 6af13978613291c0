/// <summary>
/// Names network message tags with explicit int codes in two ranges that do not overlap. The
/// members from reload = 2000 to GetLuaInfo = 2211 follow declaration order with no gaps. The later
/// block holds codes from 1000 to 1099 listed out of numeric order: CancelMatch = 1018 comes after
/// FourMatchingReady = 1033, and GuildNotice jumps to 1095. That block has holes, such as 1012 to
/// 1017 apart from 1014, so casting such an int gives an unnamed value. Several lines declare more
/// than one member, separated by commas.
/// </summary>
public enum FuncNetTag
{
	//客户端请求

	//热更新部分
	reload = 2000,
	ServerStatus=2001,
	DisableUserReg= 2002,
	log=2003,

    //登录包不同的处理
	GetAutoFuncPort=2004,
    GetUserInfo = 2005,
    register = 2006,
    login = 2007,
    SdkLogin = 2008,
    getUserRelevanceInfo = 2009,
    RelevanceUserRelevanceInfo=2010,
    RelevanceUserAuthCode = 2011,
    AccountLogout = 2012,
    CheckActivityCode = 2013,
    SetUserName = 2014,
    ChangeIcon = 2015,
    ChangeUserName = 2016,
    GetUserGtitleInfo = 2017,
    ChangeGtitle = 2018,
    GetUserHeadFrameInfo = 2019,
    ChangeHeadFrame = 2020,
    BindGuestUser=2021,
    GetQueueInfo = 2022,
    ExitQueue = 2023,
    Load_ForSyslog = 2024,
    Tutorial_ForSyslog = 2025,
    Activation = 2026,
    Update_ForSyslog = 2027,
    LoginUI = 2028,
    WinReward = 2029,
    //战胜玩家
    getWinReward = 2030,
    //任务系统
    GetQuestInfo = 2031, SubmitQuest = 2032, ReceiveActiveBoxReward = 2033, ReceiveWeeklyBoxReward = 2034,
    GetQuestShopItem = 2035, BuyQuestShopItem = 2036,
    //成就系统
    GetAchievementInfo = 2037, SubmitAchievement = 2038, UpgradeAchieve = 2039,
    ChangeAchieveTitle = 2040,
    GetAchieveRank = 2041, 
    LevelRankInfo = 2042,CoinRankInfo = 2043,

    //信件系统
    GetMailInfo = 2044, ReadMail = 2045, TakeMail = 2046, DelMail = 2047,

    //书信系统
    SendPaper = 2048, GetPaperInfo = 2049, ReadPaper = 2050, DelPaper = 2051,
    GetNotice = 2052,
    GetTopMainInfo = 2053,
    SendWorldMsg = 2054,
    Heartbeat = 2055,
    CheckIfTimeOut = 2056,


    GetPlayers = 2057,
    TrainPlayer = 2058,
    BuyPlayer = 2059,
    GetPlayerBattleDetail = 2060,
    GetExpPotion = 2061,
    UseExpPotion = 2062,

    GetSkinInfo = 2063,
    BuyPlayerSkin = 2064,
    UpdatePlayerSkinAttr = 2065,
    ChangePlayerSkin = 2066,
    GetOpponentSkill = 2067,
    MarkPlayer=2068,
    GetPlayerGameInfo = 2069,
    GetAllPlayerGameInfo = 2070,

    GetFriendBaseInfo = 2071,
    GetFriendList = 2072,
    GetFriendApplyInfo = 2073,
    ApplyFriend = 2074,
    ReplyFriendApply = 2075,
    GetPushFriends = 2076,
    DeleteFriend = 2077,

    SearchUser = 2078,

    GetUserDetailInfo = 2079,


    GetMultiUserPlayerInfo = 2080,


    GetUserAccountInfo=2081,
    //每日签到数据
    GetSignInfo = 2082,
    SignUp=2083,
    GetSignUpExtraReward=2084,

    GetRunePageInfo = 2085,
    GetRuneInfo=2086,

    EquipRune = 2087,
    TakeOffRune = 2088,
    BuyRuneSlot = 2089,
    BuyRunePage = 2090,
    ModifyRunePageName=2091,
    CompoundRune = 2092,
    ResolveoundRune=2093,

    GetCrestRunInfo= 2094,
    GetShopInfo = 2095,
    BuyShopItem = 2096,
    GetShopRuneInfo = 2097,
    BuyShopRune = 2098,

    GetRankGameUserInfo=2099,
    GetRankGameStageInfo=2100,
    GetUserRankGames=2101,
    RankGameFriendList=2102,
    BattleEnd = 2103,
    GetSeasonHistory=2104,
    AddBattleByPlayer=2105,
    SetBattleFeedback = 2106,
    GetBattleFeedback = 2107,
    GetBattleInformation = 2108,
    GetUsualPlayers =2109,
    GetBattleResult = 2110,

    GetTotalPayInfo = 2111, GetTotalReward = 2112, 
    GetTotalConsumeCash = 2113,GetTotalConsumeCashReward = 2114,

    GetLoginRewardInfo=2115,
    GetLoginReward = 2116,

    // 获取可播放的广告
    GetAdertising = 2117,

    // 获取可播放的温馨提示
    GetOnclickShow = 2118,

    IssueFeedback=2119,

    GetWinRankList=2120,

    GetLevelActivityInfo=2121,
    ReceiveLevelActivityReward = 2122, 
    GetGuideInfo = 2123,
    ReceiveGuideReward = 2124,
    GameMainInfo = 2125,

    ReceiveResearchReward=2126,

    getLimitLoginRewardsInfo= 2127,
    getLimitLoginRewards= 2128,

    UseGift = 2129,
    GetGameModeActivity = 2130,
    getResearchUserInfo = 2131,
    getFriendInviteInfo= 2132,

    getActivationCode=2133,
    GetLuckDrawInfo = 2134,
    PumpLuckDraw = 2135,

    GetGuildInfoByPage = 2136,
    ApplyGuild = 2137,
    CreateGuild = 2138,
    ChangeMemberPower = 2139,
    ExitGuild = 2140,
    GetGuildApplyInfo = 2141,
    GetGuildInfo=2142,
    GetGuildLogs = 2143,
    ModifyGuildInfo=2144,
    ReplyGuildApply = 2145,
    SearchGuild= 2146,

    //天梯赛
    GetRegularInfo = 2147,
    SetRegularPlayers = 2148, JoinRegularGame = 2149, RegularBattleInfo = 2150,
    RegularEnemyPlayerInfo = 2151,SetRegularResult = 2152,
    RegularFansRankInfo = 2153, YestRegularRankInfo = 2154,

    //技能
    GetAllSkillInfo=2155,GetPlayerSkillInfo = 2156,

    BuySkillSlot=2157,LearnSkill = 2158,EquipOrOffSkill= 2159,
    GetSkillData = 2160,
    GetAIAttributeData = 2161,

    //搭档
    GetCoachInfo = 2162,

    ComposeCoach = 2163,EquipAssistCoach = 2164,
    ComposeAssistCoach=2165,BuyCoach = 2166,
    ChangeCoachByPage = 2167, ModifyCoachPageName = 2168,
    BuyCoachPage = 2169,
    //最强位置
    GetStrongestPosInfo = 2170,
    GetStrongestShopInfo = 2171,
    BuyStrongestShop = 2172,
    GetStrongestPosRank = 2173,
    GetStrongestBattleRecord = 2174,
    SetStrongestBattleResult = 2175,

    //新手养成
    GetAdvanceInfo = 2176,
    GetAdvanceRewardInfo = 2177, GetAdvanceRewardList = 2178,
    SelectInitRole = 2179, UpgradeRole = 2180,
    //剧情模式
    GetStoryInfo = 2181,
    ReceiveStoryStarReward = 2182,
    SetStoryResult = 2183,
    ReadPlot = 2184,

    GetInGameGuideInfo = 2185,
    ReceiveInGameGuideReward = 2186,
    //背包
    GetBagInfo = 2187,
    UseBagItem = 2188,
    SellBagItem = 2189,

    //赛后评价
    GetEvaluationInfo = 2190,
    PraiseEvaluation = 2191,
    SendEvaluation = 2192,

    //mvp排行榜
    GetMVPRankInfo = 2193,
    //天梯积分排行榜
    GetQualifyingRankInfo = 2194,
    //连胜场数排行榜
    GetWinNumRankInfo = 2195,
    //勝率排行
    GetWinRateRankInfo = 2196,

    //充值功能
    GetGoodsList = 2197,
    RequestPaymentOrder = 2198,


    LastOperation = 2199,
	GetPlayerTrainingInfo = 2200,
	GetTrainingBooks = 2201,
	TrainingPlayer = 2202,
	GetFragShopInfo = 2203,
	BuyPlayerUseFrag = 2204,
	BuySkinUseFrag = 2205,
	GetOrnamentInfo = 2206,

	//配饰屋
	TakeOffOrEquipOrnament = 2207,
	//新手充值活动
	GetPayActivityInfo = 2208,
	ReceiveFirstPayReward = 2209,
	GetPayRefundInfo = 2210,
	// 获取lua相关信息
	GetLuaInfo = 2211,


	Matching = 1000,
	MatchingReady = 1001,
	SixMatchingReady = 1002,
	CancelReady = 1003,
	SelectPlayer1v1 = 1004,
	SelectPlayer3v3 = 1005,
	SelectPlayerRank = 1006,
	SelectPlayer3v3ai = 1007,
	GameReady1v1 = 1008,
	GameReady3v3 = 1009,
	GameReadyRank = 1010,
	GameReady3v3ai = 1011,

	SelectPlayerTimeOut = 1014,


	//战网好友收到的推送

	FriendInvitePop = 1020,


	//队伍匹配

	FourMatchingReady = 1033,

	CancelMatch = 1018,
	GetFriendOnlineStatus = 1019,
	FriendReply = 1021,
	FriendInvite = 1022,
	GetTeamList = 1023,
	TeamRank = 1024,
	TeamCancel = 1025,
	GetGuildMemberStatus = 1026,
	ExchangeApply = 1027,

	CancelExchangePos = 1028,

	//队伍匹配
	StartTeamMatch = 1029,
	CheckPlayersNum = 1030,
	GetPlayerSkills = 1031,
	ReplyInvite = 1032,
	FriendStatusChange = 1034,

	GameMainUpdate = 1035,
	LuaScriptUpdate = 1036,

	ContinueTeamMatch = 1037,
	InvalidMatch = 1038,

	BeRemovedTeam = 1039,
	PopTeamMatch = 1040,
	WaitTeamMemberReply = 1041,
	StartTeamRoomGame = 1042,
	CreateGameRoomSuccess = 1043,
	GoodBattleNotice = 1044,
	GuildNotice = 1095,
	PayNotice = 1096,
	TagUpdate = 1097,
	WaitMatch = 1098,
	HeartReply = 1099,

}
