/// <summary>
/// Codes nest by a factor of 1000: a child code is its parent code times 1000 plus its item number,
/// e.g. gameenterbackpack 2007001 = 2007 * 1000 + 1.
/// </summary>
public enum LastOperationType
{
	/**顶层界面 1001开头**/
	gamemain = 1001,//游戏主界面
	gamemycharacter = 2001,//我的球员
	gametrain = 2002,//训练
	gameonetrainingmode = 2003,//单人练习赛模式
	gametwotrainingmode = 2004,//双人练习赛模式
	gamethreetrainingmode = 2005,//三人练习赛模式
	gamereplay = 2006,//再次赛事
	gamebackpack = 2007,//背包
	gamerookiemode = 2008,//新手专区
	gameladdertournamentmain = 2009,//天梯赛主界面
	gameoperationexplain = 2010,//操作说明
	gamesetting = 2011,//设置
	gamefriend = 2012,//好友
	gamemail = 2013,//邮件
	gameuserinfo = 2014,//个人信息
	gameactivity = 2015,//活动商城
	gamerank=2016,//排行榜
	gameskill=3001,//技能

	gameattribute = 3002,//属性

	gameteammatch =3003,//组队



	/****二级界面 1001001开头****/
	gamemycharacterreturn = 1001001,//我的球员返回
	gametrainreturn = 1001002,//训练界面返回
	gameonetrainreturn = 1001003,//单人练习赛返回
	gametwotrainreturn = 1001004,//双人练习赛返回
	gamethreetrainreturn = 1001005,//三人练习赛返回
	gamereplayreturn = 1001006,//再次赛事返回
	gamebackpackreturn = 1001007,//背包返回
	gamerookiemodereturn = 1001008,//新手专区返回
	gameladderreturn = 1001009,//天梯赛返回
	gameoperationexplainreturn = 1001010,//操作说明返回
	gamesettingreturn = 1001011,//设置返回
	gamefriendreturn = 1001012,//好友返回
	gamemailreturn = 1001013,//邮件返回
	/// <summary>
	/// Up to 1001013 the last digits match a top-level code (gamemailreturn 1001013, gamemail
	/// 2013); from here on they no longer line up.
	/// </summary>
	gamerechargereturn = 1001014,//充值点击返回
	gamegoldreturn = 1001015,//金币点击返回
	gameuserinforeturn = 1001016,//个人信息返回
	gameactivityreturn = 1001017,//活动商城返回
	gamerankreturn = 1001018,//排行榜返回
	gamebadnetreturn = 1001019,//网络延迟返回
	gameresultreturn = 1001020,


	/****三级界面2001001开头****/
	//我的球员三级
	gameentermycharacter = 2001001,//进入球员界面
	gameskillreturn = 2001002,//技能返回
	gameattributereturn = 2001003,//属性返回
	gameskilltrainreturn = 2001004,//技能训练返回
	gameplayerinforeturn = 2001005,//球员信息返回
	gameopenupgrade = 2001006,//打开升级
	gameusesmallmedicine = 2001007,//使用小药
	gameusemiddlemedicine = 2001008,//使用中药
	gameusebigmedicine = 2001009,//使用大药
	gamecloseupgrade = 2001010,//关闭升级
	gameswitchskin = 2001011,//切换皮肤
	gameswitchplayer = 2001012,//切换球员



	//训练界面
	gameentertrain = 2002001,//进入训练
	gamemoveoperation = 2002002,//移动操作说明
	gameshootoperation = 2002003,//射门操作说明
	gameburstoperation = 2002004,//爆发操作说明


	//单人模式练习赛
	gameenteronetrain = 2003001,//进入单个练习赛
	gameselectplayerone = 2003002,//余选择球员
	gameselectopponentc = 2003003,//选择对手C
	gameselectopponentpf = 2003004,//选择对手PF
	gameselectopponentsf = 2003005,//选择对手SF
	gameselectopponentsg = 2003006,//选择对手SG
	gameselectopponentpg = 2003007,//选择对手PG


	//双人模式练习赛
	gameentertwotrain = 2004001,//进入双人练习赛
	gameselectplayertwo = 2004002,//双人选择球员
	gamereadytwo = 2004003,//匹配中


	//三人模式练习赛
	gameenterthreetrain = 2005001,//进入单个练习赛
	gameselectplayerthree = 2005002,//余选择球员
	gamereadythree = 2005003,//match

	//回放
	gameenterreplay = 2006001,//进入回放
	gameplaymyvideo = 2006002,//播放我的视频
	gameclickfriendvideo = 2006003,//点击好友视频
	gameplayfriendvideo = 2006004,//播放好友视频
	gameclickstarvideo = 2006005,//点击精彩视频
	gameplaystarvideo = 2006006,//播放精彩视频

	

	//背包
	gameenterbackpack = 2007001,//进入背包
	gameclickitemtab = 2007002,//点击道具标签
	gameclickexperiencetab = 2007003,//点击经验卡标签
	gameuseitem = 2007004,//使用道具



	//新手专区
	gameenterrookiemode = 2008001,//进入新手专区
	gameclickthreemultymode = 2008002,//点击三人模式表情
	gameclicktwomultymode = 2008003,//点击双人模式
	gameclickonesinglemode = 2008004,//点击单人一对一模式
	gameclickthreesinglemode = 2008005,//点击单人三对三模式

	//天梯排行榜
	gameenterladder = 2009001,//进入天梯
	gameclicksinglestart = 2009002,//单人排位赛开始
	gameclickrecentmatch = 2009003,//点击最近比赛
	gameclickseasonmark = 2009004,//点击赛季评分
	gameclickseasonreward = 2009005,//点击赛季奖励
	gamerecentmatchreturn = 2009006,//最近比赛返回
	gameseasonmarkreturn = 2009007,//赛季评分返回
	gameseasonrewardreturn = 2009008,//赛季奖励返回




	//操作说明
	gameenteroperationexpain = 2010001,//进入操作说明
	/// <summary>
	/// These suffixes count the click codes in order, not the item clicked: gamefourteenthclick is
	/// 2010007.
	/// </summary>
	gamefirstclick = 2010002,//第一项点击
	gamethirdclick = 2010003,//第三项点击
	gamefifthclick = 2010004,//第5项
	gameseventhclick = 2010005,//第7项
	gametenthclcik = 2010006,//第10项
	gamefourteenthclick = 2010007,//第14项

	gameentersetting = 2011001,//进入设置

	gameenterfriend = 2012001,//进入好友
	gameclickgamefrient = 2012002,//点击游戏好友
	gameclickapplylist = 2012003,//点击申请列表
	gameapprovalfriend = 2012004,//同意好友
	gamerefusefriend = 2012005,//拒绝好友
	gameapplyfriend = 2012006,//申请好友



	gameentermail = 2013001,//进入邮件
	gameclickfriendmail = 2013002,//点击好友邮件
	gamereceiveall = 2013003,//一键领取
	gamereceivemailreward = 2013004,//领取邮件内物品
	gamedeletemail = 2013005,//删除邮件


	gameenteruserinfo = 2014001,//进入个人信息


	gameenteractivity = 2015001,//进入活动
	gamereceiveactivityreward = 2015002,//领取活动中的金币


	gameenterrank = 2016001,//进入排行榜
	gamedragrank = 2016002,//拖动排行榜



	//技能三级界面

	gameenterskill = 3001001,//进入技能界面
	gameunlockskill = 3001002,//解锁元技能
	gameskillswitchplayer = 3001003,//切换球员
	gameclickswitchcommonskill = 3001004,//切换攻击性技能
	gameclickswitchfencyskill = 3001005,//切换被动性技能



	//属性三级界面
	gameenterattribute = 3002001,//进入属性界面




	gameenterteammatch=3003001,//进入组队主界面

	gameinvitefriend = 3003002,

	gameinviteclubfriend = 3003003,

	gamestartmatch = 3003004,

	gamecancelmatch = 3003005,

}
