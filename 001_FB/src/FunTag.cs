/*
 * Assigns explicit int tags, mostly grouped so that a head such as Function_Bag = 1400 is followed
 * by its children from 1401 upward. No two members share a value.
 */
using Config;

public enum FunTag
{      
    //游戏功能
    Function_Task= 1001,
    Task_Task = 1002,
    Task_Achievement = 1003,
    Task_Growth = 1004,
    Function_Ranking = 1100,
	Function_Watch=1200,
    Function_Players = 1300,


	

    Function_Bag = 1400,
     Bag_All =1401,
     Bag_Item=1402,
     Bag_ExperienceCard =1403,
     Bag_SkillPiece =1404,
     Bag_PotentialMaterial =1405,
    
    Function_Skill = 1500,
     Skill_Train =1501,
     Skill_Synthesis = 1502,
     Skill_Illustration = 1503,
     Skill_Piece =1504,

    Function_Mentor = 1600,
     
    Function_Crest = 1700,
     Crest_Crest = 1701,
     Crest_Shop = 1702,
     Crest_Draw = 1703,

    Function_Club = 1800,
     Club_MyClub =1801,
     Club_Member = 1802,
     Club_Apply = 1803,
     Club_List = 1804,
   
    
    /// <summary>
    /// From 1900, the run 1901 to 1909 uses Function_ names instead of a shared child prefix such
    /// as Bag_ or Club_.
    /// </summary>
    Function_Spoils =1900,
    Function_FirstPay =1901,
    Function_Carnival =1902,
    Function_Friends = 1903,
    Function_Mail =1904,

    Function_Share =1905,
    Function_ProfitLogin =1906,
    Function_Promotion =1907,
    Function_Fortune = 1908,
    Function_Talk = 1909,
   


    /// <summary>
    /// The Activity tags fill 2001 to 2023 with no gaps. Function_Setting returns to the
    /// head-plus-children scheme at 2100.
    /// </summary>
    Function_Activity = 2001,
     Activity_LoginGift = 2002,                       
     Activity_LevelUpGift = 2003,                       
     Activity_WinRank = 2004,                       
     Activity_TimeLimited = 2005,
     Activity_RechargeRefund = 2006,                       
     Activity_Qualifying = 2007,                       
     Activity_Double = 2008,
     Activity_Qustionnaire = 2009,                       
     Activity_TotalCharge = 2010,
     Activity_Preference = 2011,                       
     Activity_Share = 2012,
     Activity_GiftCode = 2013,
     Activity_Multi2v2 = 2014,
     Activity_Multi3v3 = 2015,
     Activity_Lottery = 2016,
     Activity_InviteFriend = 2017,
	 Activity_Single3v3ai = 2018,
     Activity_GameRank = 2019,
     Activity_TotalConsumption = 2020,
     Activity_LevelFunds = 2021,

     Activity_NewLogin = 2022,
     Activity_Benefit =2023,

	Function_Setting = 2100,
	 Setting_Basic = 2101,
	 Setting_Operate = 2102,
	 Setting_Sound = 2103,
	 Setting_Mobile = 2104,
	 Setting_Gift = 2105,
	 Setting_Question = 2106,

	/// <summary>
	/// The Shop children keep the Function_ prefix, as in Function_HeroShop = 3002, yet still
	/// follow the head-plus-offset numbering.
	/// </summary>
	Function_Shop = 3001,
	 Function_HeroShop = 3002,
	 Function_SkinShop = 3003,		//皮肤商店
	 Function_ToolShop = 3004,		//道具商城
	 Function_FragShop = 3005,		//机密仓库
	 Function_Prerogative = 3006,	//特权商店
	 Function_Mystery = 3007,		//神秘商店
	 Function_Recharge = 3008,		//充值商店
     //新增
	 Function_Recommend=3009,


	Function_Single = 4001,
	 Single_Story = 4002,
	 Single_Teach = 4003,
	 Single_Machine = 4004,

	/// <summary>
	/// Function_Game at 4100 is followed by two sub-heads, 4200 and 4300, whose children start at
	/// 4201 and 4301.
	/// </summary>
	Function_Game=4100,
     Function_MultiPlayer = 4200,
	  Battle_Room = 4201,
	  Battle_1v1 = 4202,
      Battle_2v2 = 4203,
	  Battle_3v3Single = 4204,
      Battle_3v3 = 4205,
     Function_Qualifying = 4300,
	  Qualifying_Single = 4301,
	  Qualifying_Team = 4302,

    InGameLog = 9999,




    #region 旧枚举

    
    /// <summary>
    /// Activity = 0 makes it default(FunTag), so an unset FunTag field reads as Activity.
    /// </summary>
    Activity = 0,

    Activity_Feedback = 6,
    Activity_GameTool = 8,
    Function_Train = 105,
    Function_Challenge = 112,
    Character_Train = 301,
    Character_Skill = 302,
    Character_Data = 303,

    Joy_Room = 313,
    Joy_Profession = 314,
    Joy_League = 315,

     //趣味模式
   
    Function_Joy = 316,
	
    #endregion
}
