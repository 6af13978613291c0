/// <summary>
/// Shares many codes with Config.RewardType but differs: 9 is ASSIST here and Horn there, and only
/// this enum has 38, 200 and 201. The codes 28 and 37 have no member here.
/// </summary>
public enum REWARDTYPE
{
	NONE =0,
	COIN = 1,
	CHARACTER = 2,
	SKIN = 3,
	RUNE = 4,
	BOX = 5,
	CASH = 6,
	COACH = 7,
	COACHFRAG = 8,
	ASSIST = 9,
	CHALLENGECOIN = 10,
	NAMECARD = 11,
	Active = 12,
	EXPBOOK = 13,
	DOUBLE_EXP =14,
	DOUBLE_COIN=15,
	ExperienceCard=16,
	GIFT = 17,
	TrainBook=18,//训练书
	PlayerFrag=19,
	SkinFrag=20,
	SKILL=21,
	FINISHTRAIN=22,
	TrainBookFrag = 23,
	COACHPAGE = 24,
	RewardRoll=25,
	USEREXP=26,
	CharacterEXP=27,
	HeadFrame = 29,//头像框
	Head = 30,//头像
	GameCoin=31,//重生币
	SkillPoint=32,
	GTitle=33,//头衔
	Crest=34,//徽章
	SkillCard = 35,//技能卡
	SkillFrag = 36,//技能碎片
	MonthCard =38,//月卡
	ITEM = 98,
	RechargeCard = 99,
	ZenvalorReward_1 = 100,//钻石礼包
	ZenvalorReward_2 = 101,//金币礼包
	ZenvalorReward_3 = 102,//球员礼包
	JingDongCard = 200,//京东E卡
	iPhoneX = 201//iPhoneX
}
