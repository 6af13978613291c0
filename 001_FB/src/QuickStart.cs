/*
 * Sets up a local match from teams and skills picked in the Unity inspector. On Start the
 * component starts the framework and Lua manager, loads the local text and table bundles into
 * PublicDataManager, and picks one default-skin SkinData per roster slot. It then turns each pick
 * into an FBLobby2Game.CharacterInfo: home characters first (team 0), then away characters (team
 * 1), all appended to FBLobby2Game.Instance.characters. Inspector skills are mapped through
 * GetSkillID and the skillConfig rows into server skill ids, levels and categories inside
 * LoadProperties. LobbyGameDataSave then sets the stage, saves, tears down lobby managers and
 * loads the game-entry scene, so it must run after both team builders.
 */
using System.Collections.Generic;
using FB;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;
using LuaFramework;

/// <summary>
/// Unity component that reads its inspector fields once in Start; everything else is static helpers
/// or methods called from Start.
/// </summary>
public class QuickStart : MonoBehaviour
{
    /// <summary>
    /// Serializable so Unity can edit it in the inspector; one entry per roster slot, where index i
    /// of a team array fills slot i.
    /// </summary>
    [Serializable]
    public class CharacterPair
    {
        /// <summary>
        /// Its numeric value is a player id, compared directly with SkinData.playerID when picking
        /// a skin.
        /// </summary>
        public Character character;
        /// <summary>
        /// Each pair becomes one client skill id through GetSkillID, so an entry here must match a
        /// row of skillConfig for the lookups in LoadProperties to succeed.
        /// </summary>
        public SkillPair[] skills;
    }

    /// <summary>
    /// Inspector pair of a skill and its level; the two combine into one client skill id.
    /// </summary>
    [Serializable]
    public class SkillPair
    {
        /// <summary>
        /// Base client id of the skill; leveled skills occupy five consecutive ids starting here.
        /// </summary>
        public Skill skill;
        /// <summary>
        /// Clamped to 1..5 by GetSkillID, so 0 acts as 1 and 9 acts as 5.
        /// </summary>
        public int level;
    }

    /// <summary>
    /// Selects how many slots Start fills and which FBLobby2Game.GameMode is written.
    /// </summary>
    public enum GameMode
    {
        /// <summary>
        /// Start maps this to SINGLE_1ON1 with one slot per side.
        /// </summary>
        _1v1 = 0,
        /// <summary>
        /// Start maps this to SINGLE_2ON2 with two slots per side.
        /// </summary>
        _2v2 = 1,
        /// <summary>
        /// Start maps this to SINGLE_3ON3; it is also the fallback of the else branch, so any value
        /// that is not train, _1v1 or _2v2 gets three slots.
        /// </summary>
        _3v3 = 2,
        /// <summary>
        /// Start maps this to TRAINING and builds a single home character with no away side.
        /// </summary>
        train = 3
    };
    /// <summary>
    /// Read once in Start; changing it after Start has no effect on the match already saved.
    /// </summary>
    public GameMode gameMode;

    /// <summary>
    /// Slots beyond this array's length fall back to the default character and get no inspector
    /// skills.
    /// </summary>
    public CharacterPair[] homeTeam;
    /// <summary>
    /// Only its characters are read; the skills of away entries are not used anywhere in this
    /// class.
    /// </summary>
    public CharacterPair[] awayTeam;

    /// <summary>
    /// Members are player ids, not positions, so their order in the enum carries no meaning.
    /// </summary>
    public enum Character
    {
        /// <summary>
        /// Used by Start as the default character for any slot the team arrays do not fill.
        /// </summary>
        基恩 = 2,
        杰森 = 4,
        亚历克斯 = 5,
        威利 = 8,
        玛丽 = 11,
        杰西 = 12,
        尼尔 = 13,
        维克多 = 14,
        查理斯 = 17,
        斯蒂文杨 = 18,
        /// <summary>
        /// Declared out of numeric order; lookups compare values only, so this does not matter.
        /// </summary>
        希尔瓦 = 16,
        艾拉 = 21,
        雷蒙 = 23,
        阿尔曼多 = 25,
        布莱尼 = 27,
        王依 = 28,
        安吉拉 = 29,
        约瑟夫 = 30,
        维兹 = 33,
        巴尔迪莫 = 34,
        李玲 = 35,
        蒂娜 = 36,
        伊莉娜 = 37,
        艾力克 = 38,

    }

    /// <summary>
    /// Values are client skill ids that are keys of the first column of skillConfig.
    /// </summary>
    public enum Skill
    {
        /// <summary>
        /// Leveled skill: skillConfig holds five rows, for ids 120001 to 120005, whose third column
        /// is level 1 to 5 and whose fourth column is 1.
        /// </summary>
        卡位 = 120001,
        防守姿势 = 127001,
        背打后撤 = 133001,
        虚晃背打转身 = 134001,
        补扣 = 104001,
        自由灌篮 = 131001,
        篮下扣篮 = 128001,
        抛投上篮 = 116001,
        补篮 = 103001,
        背打后仰投篮 = 101001,
        勾手投篮 = 105001,
        左右换手上篮 = 108001,
        急停跳投 = 110001,
        突破上篮 = 115001,
        闪电投篮 = 109001,
        横向漂移投篮 = 111001,
        后仰中投 = 126001,
        后仰3分球 = 130001,
        集中3分球 = 129001,
        换手变向突破 = 107001,
        鱼跃扑球 = 121001,
        向后运球 = 113001,
        突破后撤 = 112001,
        分球 = 102001,
        篮板传球 = 132001,
        冲抢 = 119001,
        侧向盖帽 = 118001,
        指定传球 = 136001,
        假上篮真传 = 117001,
        跳投假动作 = 114001,
        棒球式传球 = 135001,
        超级传球 = 137001,
        /// <summary>
        /// Its rows map to server group 20002, which is at least 20000, so LoadProperties files it
        /// under passives; its category column is 1000, so it is added neither to skillinfos nor to
        /// feverStyles.
        /// </summary>
        干扰 = 122001,
        /// <summary>
        /// From here to 街舞突破 each skill has a single skillConfig row with level 5 and category 2,
        /// so only the base id itself matches; GetSkillID with level 1 gives that id.
        /// </summary>
        背身双手扣篮 = 201005,
        单手大力补扣 = 202005,
        胯下换手扣篮 = 203005,
        科比扣篮 = 204005,
        单手投篮 = 205005,
        小鸟跳投 = 206005,
        转身3分球 = 207005,
        自抛自扣 = 208005,
        _360旋转上篮 = 209005,
        快速上篮_篮下_ = 210005,
        快速上篮 = 211005,
        快速投篮 = 212005,
        单手背身灌篮 = 213005,
        背身换手灌篮 = 214005,
        单手灌篮 = 215005,
        超级战斧灌篮 = 216005,
        风车灌篮 = 217005,
        乔丹扣篮 = 218005,
        隐秘投篮 = 219005,
        铅球式投篮 = 220005,
        拳击投篮 = 221005,
        金鸡独立投篮 = 222005,
        小勾手 = 223005,
        低手挑篮 = 224005,
        拜佛突破 = 225005,
        街舞突破 = 226005,
        /// <summary>
        /// From here on each skill has a single row with level 1 and category 0, which
        /// LoadProperties puts into skills but into neither skillinfos nor feverStyles.
        /// </summary>
        击地空接灌篮 = 300001,
        天勾 = 300002,
        螺旋跳投 = 300003,
        快速后撤跳投 = 300004,
        胜利之吻 = 300005,
        暴力卡位 = 300006,
        灵动救球_弃用_ = 300007,
        盖帽抓球 = 300008,
        抢断抓球 = 300009,
        魅影旋风上篮_弃用_ = 300010,
        突破侧向后撤_弃用_ = 300011,
        强力篮板 = 300012,
        天才上篮 = 300013,
        灵性3分球_弃用_ = 300014,
        炫影暴扣_弃用_ = 300015,
        神算3分 = 300016,
        灵犀3分 = 300017,
        欢迎来到烈火市 = 300018,
		魅影转身 = 300019,
		曼巴之吻 = 300020,
        虚幻舞步 = 300021,
        排球大帽 = 300022,
        雷霆之扣 = 300023,
        拦截抓球 = 300024,
		无球空切 = 300025,
        绝杀传球 = 300026,
        转身投篮 = 300027,
        金刚灌篮 = 300028,
        背身过人 = 300029,

    }
    // 客户端技能Id和服务器端技能类型，技能等级对应表
    static List<uint[]> skillConfig = new List<uint[]>() {
                            // 客户端技能Id， 服务器端技能类型, 服务器端技能等级
                            new uint[] { (uint)Skill.卡位,  18, 1,1 },
                            new uint[] { (uint)Skill.卡位 + 1, 18, 2,1 },
                            new uint[] { (uint)Skill.卡位 + 2, 18, 3 ,1},
                            new uint[] { (uint)Skill.卡位 + 3, 18, 4 ,1},
                            new uint[] { (uint)Skill.卡位 + 4, 18, 5 ,1}, 
                         
                            new uint[] { (uint)Skill.防守姿势,  38, 1 ,1},
                            new uint[] { (uint)Skill.防守姿势 + 1, 38, 2 ,1},
                            new uint[] { (uint)Skill.防守姿势 + 2, 38, 3 ,1},
                            new uint[] { (uint)Skill.防守姿势 + 3, 38, 4 ,1},
                            new uint[] { (uint)Skill.防守姿势 + 4,  38, 5 ,1},

                            new uint[] { (uint)Skill.背打后撤, 40, 1 ,1},
                            new uint[] { (uint)Skill.背打后撤 + 1, 40, 2,1 },
                            new uint[] { (uint)Skill.背打后撤 + 2, 40, 3 ,1},
                            new uint[] { (uint)Skill.背打后撤 + 3, 40, 4 ,1},
                            new uint[] { (uint)Skill.背打后撤 + 4, 40, 5 ,1},

                            new uint[] { (uint)Skill.虚晃背打转身, 41, 1 ,1},
                            new uint[] { (uint)Skill.虚晃背打转身 + 1, 41, 2,1 },
                            new uint[] { (uint)Skill.虚晃背打转身 + 2, 41, 3,1 },
                            new uint[] { (uint)Skill.虚晃背打转身 + 3, 41, 4,1 },
                            new uint[] { (uint)Skill.虚晃背打转身 + 4, 41, 5,1 },

                            new uint[] { (uint)Skill.补扣, 103, 1,1},
                            new uint[] { (uint)Skill.补扣 + 1, 103, 2,1 },
                            new uint[] { (uint)Skill.补扣 + 2, 103, 3 ,1},
                            new uint[] { (uint)Skill.补扣 + 3, 103, 4 ,1},
                            new uint[] { (uint)Skill.补扣 + 4, 103, 5,1, },

                            new uint[] { (uint)Skill.自由灌篮, 105, 1,1},
                            new uint[] { (uint)Skill.自由灌篮 + 1, 105, 2,1 },
                            new uint[] { (uint)Skill.自由灌篮 + 2, 105, 3 ,1},
                            new uint[] { (uint)Skill.自由灌篮 + 3, 105, 4 ,1},
                            new uint[] { (uint)Skill.自由灌篮 + 4, 105, 5 ,1},

                            new uint[] { (uint)Skill.篮下扣篮, 107, 1,1},
                            new uint[] { (uint)Skill.篮下扣篮 + 1, 107, 2,1 },
                            new uint[] { (uint)Skill.篮下扣篮 + 2, 107, 3 ,1},
                            new uint[] { (uint)Skill.篮下扣篮 + 3, 107, 4 ,1},
                            new uint[] { (uint)Skill.篮下扣篮 + 4, 107, 5 ,1},

                            new uint[] { (uint)Skill.抛投上篮, 201, 1,1},
                            new uint[] { (uint)Skill.抛投上篮 + 1, 201, 2,1 },
                            new uint[] { (uint)Skill.抛投上篮 + 2, 201, 3 ,1},
                            new uint[] { (uint)Skill.抛投上篮 + 3, 201, 4 ,1},
                            new uint[] { (uint)Skill.抛投上篮 + 4, 201, 5 ,1},
                            
                            new uint[] { (uint)Skill.补篮, 202, 1,1},
                            new uint[] { (uint)Skill.补篮 + 1, 202, 2 ,1},
                            new uint[] { (uint)Skill.补篮 + 2, 202, 3 ,1},
                            new uint[] { (uint)Skill.补篮 + 3, 202, 4 ,1},
                            new uint[] { (uint)Skill.补篮 + 4, 202, 5 ,1},

                            new uint[] { (uint)Skill.背打后仰投篮, 203, 1,1},
                            new uint[] { (uint)Skill.背打后仰投篮 + 1, 203, 2 ,1},
                            new uint[] { (uint)Skill.背打后仰投篮 + 2, 203, 3,1 },
                            new uint[] { (uint)Skill.背打后仰投篮 + 3, 203, 4,1 },
                            new uint[] { (uint)Skill.背打后仰投篮 + 4, 203, 5 ,1},

                            new uint[] { (uint)Skill.勾手投篮, 205, 1 ,1},
                            new uint[] { (uint)Skill.勾手投篮 + 1, 205, 2 ,1},
                            new uint[] { (uint)Skill.勾手投篮 + 2, 205, 3 ,1},
                            new uint[] { (uint)Skill.勾手投篮 + 3, 205, 4 ,1},
                            new uint[] { (uint)Skill.勾手投篮 + 4, 205, 5 ,1},

                            new uint[] { (uint)Skill.左右换手上篮, 207, 1 ,1},
                            new uint[] { (uint)Skill.左右换手上篮 + 1, 207, 2 ,1},
                            new uint[] { (uint)Skill.左右换手上篮 + 2, 207, 3 ,1},
                            new uint[] { (uint)Skill.左右换手上篮 + 3, 207, 4 ,1},
                            new uint[] { (uint)Skill.左右换手上篮 + 4, 207, 5 ,1},

                            new uint[] { (uint)Skill.急停跳投, 209, 1,1},
                            new uint[] { (uint)Skill.急停跳投 + 1, 209, 2,1 },
                            new uint[] { (uint)Skill.急停跳投 + 2, 209, 3 ,1},
                            new uint[] { (uint)Skill.急停跳投 + 3, 209, 4,1 },
                            new uint[] { (uint)Skill.急停跳投 + 4, 209, 5 ,1 },

                            new uint[] { (uint)Skill.突破上篮, 210, 1,1 },
                            new uint[] { (uint)Skill.突破上篮 + 1, 210, 2 ,1},
                            new uint[] { (uint)Skill.突破上篮 + 2, 210, 3,1 },
                            new uint[] { (uint)Skill.突破上篮 + 3, 210, 4 ,1},
                            new uint[] { (uint)Skill.突破上篮 + 4, 210, 5 ,1},

                            new uint[] { (uint)Skill.闪电投篮, 211, 1 ,1},
                            new uint[] { (uint)Skill.闪电投篮 + 1, 211, 2 ,1},
                            new uint[] { (uint)Skill.闪电投篮 + 2, 211, 3,1 },
                            new uint[] { (uint)Skill.闪电投篮 + 3, 211, 4 ,1},
                            new uint[] { (uint)Skill.闪电投篮 + 4, 211, 5 ,1},

                            new uint[] { (uint)Skill.横向漂移投篮, 212, 1 ,1},
                            new uint[] { (uint)Skill.横向漂移投篮 + 1, 212, 2,1 },
                            new uint[] { (uint)Skill.横向漂移投篮 + 2, 212, 3,1 },
                            new uint[] { (uint)Skill.横向漂移投篮 + 3, 212, 4 ,1},
                            new uint[] { (uint)Skill.横向漂移投篮 + 4, 212, 5 ,1},
                            
                            new uint[] { (uint)Skill.后仰中投, 217, 1 ,1},
                            new uint[] { (uint)Skill.后仰中投 + 1, 217, 2 ,1},
                            new uint[] { (uint)Skill.后仰中投 + 2, 217, 3 ,1},
                            new uint[] { (uint)Skill.后仰中投 + 3, 217, 4,1 },
                            new uint[] { (uint)Skill.后仰中投 + 4, 217, 5 ,1},

                            new uint[] { (uint)Skill.后仰3分球, 222, 1,1 },
                            new uint[] { (uint)Skill.后仰3分球 + 1, 222, 2 ,1},
                            new uint[] { (uint)Skill.后仰3分球 + 2, 222, 3 ,1},
                            new uint[] { (uint)Skill.后仰3分球 + 3, 222, 4,1 },
                            new uint[] { (uint)Skill.后仰3分球 + 4, 222, 5,1, },

                            new uint[] { (uint)Skill.集中3分球, 227, 1 ,1},
                            new uint[] { (uint)Skill.集中3分球 + 1, 227, 2,1 },
                            new uint[] { (uint)Skill.集中3分球 + 2, 227, 3 ,1},
                            new uint[] { (uint)Skill.集中3分球 + 3, 227, 4,1 },
                            new uint[] { (uint)Skill.集中3分球 + 4, 227, 5 ,1} ,

                            
                            new uint[] { (uint)Skill.换手变向突破, 301, 1 ,1},
                            new uint[] { (uint)Skill.换手变向突破 + 1, 301, 2 ,1},
                            new uint[] { (uint)Skill.换手变向突破 + 2, 301, 3 ,1},
                            new uint[] { (uint)Skill.换手变向突破 + 3, 301, 4 ,1},
                            new uint[] { (uint)Skill.换手变向突破 + 4, 301, 5 ,1},

                            
                            new uint[] { (uint)Skill.鱼跃扑球, 304, 1 ,1},
                            new uint[] { (uint)Skill.鱼跃扑球 + 1, 304, 2,1 },
                            new uint[] { (uint)Skill.鱼跃扑球 + 2, 304, 3 ,1},
                            new uint[] { (uint)Skill.鱼跃扑球 + 3, 304, 4 ,1},
                            new uint[] { (uint)Skill.鱼跃扑球 + 4, 304, 5 ,1 } ,

                            new uint[] { (uint)Skill.向后运球, 307, 1,1},
                            new uint[] { (uint)Skill.向后运球 + 1, 307, 2,1 },
                            new uint[] { (uint)Skill.向后运球 + 2, 307, 3 ,1},
                            new uint[] { (uint)Skill.向后运球 + 3, 307, 4 ,1},
                            new uint[] { (uint)Skill.向后运球 + 4, 307, 5 ,1} ,

                            new uint[] { (uint)Skill.突破后撤, 308, 1 ,1},
                            new uint[] { (uint)Skill.突破后撤 + 1, 308, 2 ,1},
                            new uint[] { (uint)Skill.突破后撤 + 2, 308, 3,1 },
                            new uint[] { (uint)Skill.突破后撤 + 3, 308, 4 ,1},
                            new uint[] { (uint)Skill.突破后撤 + 4, 308, 5 ,1 },

                            new uint[] { (uint)Skill.分球, 401, 1 ,1},
                            new uint[] { (uint)Skill.分球 + 1, 401, 2 ,1},
                            new uint[] { (uint)Skill.分球 + 2, 401, 3 ,1},
                            new uint[] { (uint)Skill.分球 + 3, 401, 4,1 },
                            new uint[] { (uint)Skill.分球 + 4, 401, 5 ,1 },

                            new uint[] { (uint)Skill.篮板传球, 404, 1,1},
                            new uint[] { (uint)Skill.篮板传球 + 1, 404, 2 ,1},
                            new uint[] { (uint)Skill.篮板传球 + 2, 404, 3,1 },
                            new uint[] { (uint)Skill.篮板传球 + 3, 404, 4 ,1},
                            new uint[] { (uint)Skill.篮板传球 + 4, 404, 5 ,1},

                            new uint[] { (uint)Skill.冲抢, 505, 1,1},
                            new uint[] { (uint)Skill.冲抢 + 1, 505, 2,1 },
                            new uint[] { (uint)Skill.冲抢 + 2, 505, 3 ,1},
                            new uint[] { (uint)Skill.冲抢 + 3, 505, 4,1 },
                            new uint[] { (uint)Skill.冲抢 + 4, 505, 5 ,1 } ,

                            new uint[] { (uint)Skill.侧向盖帽, 603, 1,1},
                            new uint[] { (uint)Skill.侧向盖帽 + 1, 603, 2 ,1},
                            new uint[] { (uint)Skill.侧向盖帽 + 2, 603, 3,1 },
                            new uint[] { (uint)Skill.侧向盖帽 + 3, 603, 4 ,1},
                            new uint[] { (uint)Skill.侧向盖帽 + 4, 603, 5 ,1} ,

                            new uint[] { (uint)Skill.指定传球, 701, 1,1 },
                            new uint[] { (uint)Skill.指定传球 + 1, 701, 2 ,1},
                            new uint[] { (uint)Skill.指定传球 + 2, 701, 3 ,1},
                            new uint[] { (uint)Skill.指定传球 + 3, 701, 4,1 },
                            new uint[] { (uint)Skill.指定传球 + 4, 701, 5 ,1} ,

                            new uint[] { (uint)Skill.假上篮真传, 703, 1,1},
                            new uint[] { (uint)Skill.假上篮真传 + 1, 703, 2,1 },
                            new uint[] { (uint)Skill.假上篮真传 + 2, 703, 3,1 },
                            new uint[] { (uint)Skill.假上篮真传 + 3, 703, 4,1 },
                            new uint[] { (uint)Skill.假上篮真传 + 4, 703, 5 ,1 } ,

                            new uint[] { (uint)Skill.跳投假动作, 704, 1 ,1},
                            new uint[] { (uint)Skill.跳投假动作 + 1, 704, 2 ,1},
                            new uint[] { (uint)Skill.跳投假动作 + 2, 704, 3,1 },
                            new uint[] { (uint)Skill.跳投假动作 + 3, 704, 4 ,1},
                            new uint[] { (uint)Skill.跳投假动作 + 4, 704, 5 ,1} ,

                            new uint[] { (uint)Skill.棒球式传球, 705, 1,1},
                            new uint[] { (uint)Skill.棒球式传球 + 1, 705, 2,1 },
                            new uint[] { (uint)Skill.棒球式传球 + 2, 705, 3 ,1},
                            new uint[] { (uint)Skill.棒球式传球 + 3, 705, 4,1 },
                            new uint[] { (uint)Skill.棒球式传球 + 4, 705, 5 ,1} ,

                            new uint[] { (uint)Skill.超级传球, 709, 1 ,1},
                            new uint[] { (uint)Skill.超级传球 + 1, 709, 2,1 },
                            new uint[] { (uint)Skill.超级传球 + 2, 709, 3 ,1},
                            new uint[] { (uint)Skill.超级传球 + 3, 709, 4 ,1},
                            new uint[] { (uint)Skill.超级传球 + 4, 709, 5 ,1 } ,
                           
                           new uint[] { (uint)Skill.干扰,  20002, 1,1000 },
                            new uint[] { (uint)Skill.干扰 + 1, 20002, 2,1000 },
                            new uint[] { (uint)Skill.干扰 + 2, 20002, 3 ,1000},
                            new uint[] { (uint)Skill.干扰 + 3, 20002, 4 ,1000},
                            new uint[] { (uint)Skill.干扰 + 4, 20002, 5 ,1000},

                            
                            new uint[] { (uint)Skill.背身双手扣篮, 10101, 5, 2 },
                            new uint[] { (uint)Skill.单手大力补扣, 10301, 5, 2 },
                            new uint[] { (uint)Skill.胯下换手扣篮, 10111, 5, 2 },
                            new uint[] { (uint)Skill.科比扣篮, 10110, 5, 2 },
                            new uint[] { (uint)Skill.单手投篮, 10003, 5, 2 },
                            new uint[] { (uint)Skill.小鸟跳投, 10002, 5, 2 },
                            new uint[] { (uint)Skill.转身3分球, 10004, 5, 2 },
                            new uint[] { (uint)Skill.自抛自扣, 10112, 5, 2 },
                            new uint[] { (uint)Skill._360旋转上篮, 10402, 5, 2 },
                            new uint[] { (uint)Skill.快速上篮_篮下_, 10401, 5, 2 },
                            new uint[] { (uint)Skill.快速上篮, 10403, 5, 2 },
                            new uint[] { (uint)Skill.快速投篮, 10010, 5, 2 },
                            new uint[] { (uint)Skill.单手背身灌篮, 10103, 5, 2 },
                            new uint[] { (uint)Skill.背身换手灌篮, 10113, 5, 2 },
                            new uint[] { (uint)Skill.单手灌篮, 10102, 5, 2 },
                            new uint[] { (uint)Skill.超级战斧灌篮, 10114, 5, 2 },
                            new uint[] { (uint)Skill.风车灌篮, 10115, 5, 2 },
                            new uint[] { (uint)Skill.乔丹扣篮, 10201, 5, 2 },
                            new uint[] { (uint)Skill.隐秘投篮, 10005, 5, 2 },
                            new uint[] { (uint)Skill.铅球式投篮, 10006, 5, 2 },
                            new uint[] { (uint)Skill.拳击投篮, 10007, 5, 2 },
                            new uint[] { (uint)Skill.金鸡独立投篮, 10008, 5, 2 },
                            new uint[] { (uint)Skill.小勾手, 10009, 5, 2 },
                            new uint[] { (uint)Skill.低手挑篮, 10404, 5, 2 },
                            new uint[] { (uint)Skill.街舞突破, 10601, 5, 2 },
                            new uint[] { (uint)Skill.拜佛突破, 10600, 5, 2 },

                            new uint[] { (uint)Skill.击地空接灌篮, 108, 1, 0},
                            new uint[] { (uint)Skill.天勾, 208, 1, 0},
                            new uint[] { (uint)Skill.螺旋跳投, 213, 1, 0},
                            new uint[] { (uint)Skill.快速后撤跳投,214, 1, 0},
                            new uint[] { (uint)Skill.胜利之吻,215, 1, 0},
                            new uint[] { (uint)Skill.暴力卡位,312, 1, 0},
                            new uint[] { (uint)Skill.灵动救球_弃用_, 313, 1, 0},
                            new uint[] { (uint)Skill.盖帽抓球, 602, 1, 0},
                            new uint[] { (uint)Skill.抢断抓球,501, 1, 0},
                            new uint[] { (uint)Skill.魅影旋风上篮_弃用_,504, 1, 0},
                            new uint[] { (uint)Skill.突破侧向后撤_弃用_,309, 1, 0},
                            new uint[] { (uint)Skill.强力篮板, 402, 1, 0},
                            new uint[] { (uint)Skill.天才上篮,106, 1, 0},
                            new uint[] { (uint)Skill.灵性3分球_弃用_, 1215, 1, 0},
                            new uint[] { (uint)Skill.炫影暴扣_弃用_, 1216, 1, 0},
                            new uint[] { (uint)Skill.神算3分, 225, 1, 0},
                            new uint[] { (uint)Skill.灵犀3分, 223, 1, 0},
                            new uint[] { (uint)Skill.欢迎来到烈火市, 224, 1, 0},
                            new uint[] { (uint)Skill.魅影转身, 324, 1, 0},
                            new uint[] { (uint)Skill.曼巴之吻, 109, 1, 0},
                            new uint[] { (uint)Skill.虚幻舞步, 218, 1, 0},
                            new uint[] { (uint)Skill.排球大帽, 605, 1, 0},
                            new uint[] { (uint)Skill.雷霆之扣, 110, 1, 0},
                            new uint[] { (uint)Skill.拦截抓球, 506, 1, 0},
                            new uint[] { (uint)Skill.无球空切, 328, 1, 0},
                            new uint[] { (uint)Skill.绝杀传球, 710, 1, 0},
                            new uint[] { (uint)Skill.转身投篮, 228, 1, 0},
                            new uint[] { (uint)Skill.金刚灌篮, 111, 1, 0},
                            new uint[] { (uint)Skill.背身过人, 329, 1, 0},
                            };

    // 临时技能配置, 客户端技能Id，服务器技能类型Id
    static List<uint[]> skillConfigPre = new List<uint[]>() {

        new uint[]{ (uint)Skill.背打后仰投篮, 203, 1,1},
        new uint[]{  (uint)Skill.背打后仰投篮 + 1, 203, 2,1},
        new uint[]{  (uint)Skill.背打后仰投篮 + 2,203, 3,1},
        new uint[]{  (uint)Skill.背打后仰投篮 + 3,203, 4,1},
        new uint[]{  (uint)Skill.背打后仰投篮 + 4,203, 5,1},

        new uint[]{ (uint)Skill.分球, 401, 1,1},
        new uint[]{  (uint)Skill.分球+1 ,401, 2,1},
        new uint[]{  (uint)Skill.分球+ 2,401, 3,1},
        new uint[]{  (uint)Skill.分球 + 3,401, 4,1},
        new uint[]{  (uint)Skill.分球 + 4,401, 5,1},

        new uint[]{ (uint)Skill.补篮, 202, 1,1},
        new uint[]{  (uint)Skill.补篮+1, 202, 2,1},
        new uint[]{  (uint)Skill.补篮+ 2, 202, 3,1},
        new uint[]{  (uint)Skill.补篮 + 3, 202, 4,1},
        new uint[]{  (uint)Skill.补篮 + 4, 202, 5,1},

        new uint[]{ (uint)Skill.补扣, 103, 1,1},
        new uint[]{  (uint)Skill.补扣 + 1, 103, 2,1},
        new uint[]{  (uint)Skill.补扣 + 2,103, 3,1},
        new uint[]{  (uint)Skill.补扣 + 3,103, 4,1},
        new uint[]{  (uint)Skill.补扣 + 4,103, 5,1},

        new uint[]{ (uint)Skill.勾手投篮, 205, 1,1},
        new uint[]{  (uint)Skill.勾手投篮 + 1, 205, 2,1},
        new uint[]{  (uint)Skill.勾手投篮 + 2,205, 3,1},
        new uint[]{  (uint)Skill.勾手投篮 + 3,205, 4,1},
        new uint[]{  (uint)Skill.勾手投篮 + 4,205, 5,1},

        new uint[]{ (uint)Skill.换手变向突破, 301, 1,1},
        new uint[]{  (uint)Skill.换手变向突破+1,301, 2,1},
        new uint[]{  (uint)Skill.换手变向突破 + 2,301, 3,1},
        new uint[]{  (uint)Skill.换手变向突破 + 3,301, 4,1},
        new uint[]{  (uint)Skill.换手变向突破 + 4,301, 5,1},

        new uint[]{ (uint)Skill.左右换手上篮, 207, 1,1},
        new uint[]{  (uint)Skill.左右换手上篮+1, 207, 2,1},
        new uint[]{  (uint)Skill.左右换手上篮+ 2, 207, 3,1},
        new uint[]{  (uint)Skill.左右换手上篮 + 3, 207, 4,1},
        new uint[]{  (uint)Skill.左右换手上篮 + 4, 207, 5,1},

        new uint[]{ (uint)Skill.闪电投篮, 211, 1,1},
        new uint[]{  (uint)Skill.闪电投篮+1, 211, 2,1},
        new uint[]{ (uint) Skill.闪电投篮+ 2, 211, 3,1},
        new uint[]{  (uint)Skill.闪电投篮 + 3,211, 4,1},
        new uint[]{  (uint)Skill.闪电投篮 + 4,211, 5,1},

        new uint[]{ (uint)Skill.急停跳投, 209, 1,1},
        new uint[]{  (uint)Skill.急停跳投+1, 209, 2,1},
        new uint[]{  (uint)Skill.急停跳投 + 2, 209, 3,1},
        new uint[]{  (uint)Skill.急停跳投 + 3, 209, 4,1},
        new uint[]{  (uint)Skill.急停跳投 + 4, 209, 5,1},

        new uint[]{ (uint)Skill.横向漂移投篮, 212, 1,1},
        new uint[]{  (uint)Skill.横向漂移投篮+ 1,212, 2,1},
        new uint[]{  (uint)Skill.横向漂移投篮+ 2,212, 3,1},
        new uint[]{  (uint)Skill.横向漂移投篮 + 3,212, 4,1},
        new uint[]{  (uint)Skill.横向漂移投篮 + 4,212, 5,1},

        new uint[]{ (uint)Skill.突破后撤, 308, 1,1},
        new uint[]{  (uint)Skill.突破后撤+1,308, 2,1},
        new uint[]{  (uint)Skill.突破后撤 + 2,308, 3,1},
        new uint[]{  (uint)Skill.突破后撤 + 3,308, 4,1},
        new uint[]{  (uint)Skill.突破后撤 + 4,308, 5,1},

        new uint[]{ (uint)Skill.向后运球, 307, 1,1},
        new uint[]{  (uint)Skill.向后运球+1,307, 2,1},
        new uint[]{  (uint)Skill.向后运球 + 2,307, 3,1},
        new uint[]{  (uint)Skill.向后运球 + 3,307, 4,1},
        new uint[]{  (uint)Skill.向后运球 + 4,307, 5,1},

        new uint[]{ (uint)Skill.跳投假动作, 704, 1,1},
        new uint[]{  (uint)Skill.跳投假动作+1, 704, 2,1},
        new uint[]{  (uint)Skill.跳投假动作 + 2, 704, 3,1},
        new uint[]{ (uint) Skill.跳投假动作 + 3, 704, 4,1},
        new uint[]{  (uint) Skill.跳投假动作 + 4, 704, 5,1},

        new uint[]{ (uint)Skill.突破上篮, 210, 1,1},
        new uint[]{  (uint)Skill.突破上篮 + 1, 210, 2,1},
        new uint[]{  (uint)Skill.突破上篮 + 2,210, 3,1},
        new uint[]{  (uint)Skill.突破上篮 + 3,210, 4,1},
        new uint[]{  (uint)Skill.突破上篮 + 4,210, 5,1},

        new uint[]{ (uint)Skill.抛投上篮, 201, 1,1},
        new uint[]{  (uint)Skill.抛投上篮+1,201, 2,1},
        new uint[]{  (uint)Skill.抛投上篮+ 2, 201, 3,1},
        new uint[]{  (uint)Skill.抛投上篮 + 3,201, 4,1},
        new uint[]{  (uint)Skill.抛投上篮 + 4, 201, 5,1},

        new uint[]{ (uint)Skill.假上篮真传, 703, 1,1},
        new uint[]{  (uint)Skill.假上篮真传+1, 703, 2,1},
        new uint[]{  (uint)Skill.假上篮真传+2,703, 3,1},
        new uint[]{  (uint)Skill.假上篮真传+3,703, 4,1},
        new uint[]{  (uint)Skill.假上篮真传+4,703, 5,1},

        new uint[]{ (uint)Skill.侧向盖帽, 603, 1,1},
        new uint[]{  (uint)Skill.侧向盖帽 +1, 603, 2,1},
        new uint[]{  (uint)Skill.侧向盖帽 + 2,603, 3,1},
        new uint[]{  (uint)Skill.侧向盖帽 + 3,603, 4,1},
        new uint[]{  (uint)Skill.侧向盖帽 + 4,603, 5,1},

        new uint[]{ (uint)Skill.冲抢, 505, 1,1},
        new uint[]{  (uint)Skill.冲抢+1 ,505, 2,1},
        new uint[]{  (uint)Skill.冲抢 + 2, 505, 3,1},
        new uint[]{  (uint)Skill.冲抢 + 3, 505, 4,1},
        new uint[]{  (uint)Skill.冲抢 + 4, 505, 5,1},

        new uint[]{ (uint)Skill.卡位, 18, 1,1},
        new uint[]{  (uint)Skill.卡位+1, 18, 2,1},
        new uint[]{  (uint)Skill.卡位 + 2,18, 3,1},
        new uint[]{  (uint)Skill.卡位+3, 18, 4,1},
        new uint[]{  (uint)Skill.卡位 + 4, 18, 5,1},

        new uint[]{ (uint)Skill.鱼跃扑球, 304, 1,1},
        new uint[]{  (uint)Skill.鱼跃扑球+1, 304, 2,1},
        new uint[]{  (uint)Skill.鱼跃扑球+ 2, 304, 3,1},
        new uint[]{  (uint)Skill.鱼跃扑球 + 3, 304, 4,1},
        new uint[]{  (uint)Skill.鱼跃扑球 + 4, 304, 5,1},

        new uint[]{ (uint)Skill.干扰,  20002, 1, 1000 },
        new uint[]{  (uint)Skill.干扰 + 1000, 20002, 2, 1000 },
        new uint[]{  (uint)Skill.干扰 + 2000, 20002, 3, 1000 },
        new uint[]{ (uint)Skill.干扰 + 3000, 20002, 4 ,1000 },

        new uint[]{ (uint)Skill.后仰中投, 217, 1,1},
        new uint[]{  (uint)Skill.后仰中投+1, 217, 2,1},
        new uint[]{  (uint)Skill.后仰中投+ 2, 217, 3,1},
        new uint[]{  (uint)Skill.后仰中投 + 3, 217, 4,1},
        new uint[]{  (uint)Skill.后仰中投 + 4, 217, 5,1},

        new uint[]{ (uint)Skill.防守姿势, 38, 1,1},
        new uint[]{  (uint)Skill.防守姿势+1, 38, 2,1},
        new uint[]{  (uint)Skill.防守姿势+ 2, 38, 3,1},
        new uint[]{  (uint)Skill.防守姿势 + 3, 38, 4,1},
        new uint[]{  (uint)Skill.防守姿势 + 4, 38, 5,1},

        new uint[]{ (uint)Skill.篮下扣篮, 107, 1,1},
        new uint[]{  (uint)Skill.篮下扣篮+1, 107, 2,1},
        new uint[]{  (uint)Skill.篮下扣篮+ 2, 107, 3,1},
        new uint[]{  (uint)Skill.篮下扣篮 + 3, 107, 4,1},
        new uint[]{  (uint)Skill.篮下扣篮 + 4, 107, 5,1},

        new uint[]{ (uint)Skill.集中3分球, 227, 1,1},
        new uint[]{  (uint)Skill.集中3分球+1, 227, 2,1},
        new uint[]{  (uint)Skill.集中3分球+ 2, 227, 3,1},
        new uint[]{  (uint)Skill.集中3分球 + 3, 227, 4,1},
        new uint[]{  (uint)Skill.集中3分球 + 4, 227, 5,1},

        new uint[]{ (uint)Skill.后仰3分球, 222, 1,1},
        new uint[]{  (uint)Skill.后仰3分球+1, 222, 2,1},
        new uint[]{  (uint)Skill.后仰3分球+ 2, 222, 3,1},
        new uint[]{  (uint)Skill.后仰3分球 + 3, 222, 4,1},
        new uint[]{  (uint)Skill.后仰3分球 + 4, 222, 5,1},

        new uint[]{ (uint)Skill.自由灌篮, 105, 1,1},
        new uint[]{  (uint)Skill.自由灌篮 + 1, 105, 2,1},
        new uint[]{  (uint)Skill.自由灌篮 + 2,105, 3,1},
        new uint[]{  (uint)Skill.自由灌篮 + 3,105, 4,1},
        new uint[]{  (uint)Skill.自由灌篮 + 4,105, 5,1},

        new uint[]{ (uint)Skill.背身双手扣篮, 10101, 5, 2 },
        new uint[]{ (uint)Skill.单手大力补扣, 10301, 5, 2 },
        new uint[]{ (uint)Skill.胯下换手扣篮, 10111, 5, 2 },
        
        new uint[]{ (uint)Skill.科比扣篮, 10110, 5, 2 },
        new uint[]{ (uint)Skill.单手投篮, 10003, 5, 2 },
        new uint[]{ (uint)Skill.小鸟跳投, 10002, 5, 2 },

        new uint[]{ (uint)Skill.转身3分球, 10004, 5, 2 },
        new uint[]{ (uint)Skill.自抛自扣, 10112, 5, 2 },
        new uint[]{ (uint)Skill._360旋转上篮, 10402, 5, 2 },

        new uint[]{ (uint)Skill.快速上篮_篮下_, 10401, 5, 2 },
        new uint[]{ (uint)Skill.快速上篮, 10403, 5, 2 },
        new uint[]{ (uint)Skill.快速投篮, 10010, 5, 2 },

        new uint[]{ (uint)Skill.单手背身灌篮, 10103, 5, 2 },
        new uint[]{ (uint)Skill.背身换手灌篮, 10113, 5, 2 },
        new uint[]{ (uint)Skill.单手灌篮, 10102, 5, 2 },
        new uint[]{ (uint)Skill.超级战斧灌篮, 10114, 5, 2 },
        new uint[]{ (uint)Skill.风车灌篮, 10115, 5, 2 },
        new uint[]{ (uint)Skill.乔丹扣篮, 10201, 5, 2 },
        
        new uint[]{ (uint)Skill.击地空接灌篮, 108, 1, 0 },
        new uint[]{ (uint)Skill.天勾, 208, 1, 0 },
        new uint[]{ (uint)Skill.螺旋跳投, 213, 1, 0 },
        new uint[]{ (uint)Skill.快速后撤跳投,214, 1, 0 },
        new uint[]{ (uint)Skill.胜利之吻,215, 1, 0 },
        new uint[]{ (uint)Skill.暴力卡位,312, 1, 0 },
        new uint[]{ (uint)Skill.灵动救球_弃用_, 313, 1, 0},
        new uint[]{ (uint)Skill.盖帽抓球, 602, 1, 0},
        new uint[]{ (uint)Skill.抢断抓球,501, 1, 0},
        new uint[]{ (uint)Skill.魅影旋风上篮_弃用_,504, 1, 0},
        new uint[]{ (uint)Skill.突破侧向后撤_弃用_,309, 1, 0},
        new uint[]{ (uint)Skill.强力篮板, 402, 1, 0},
        new uint[]{ (uint)Skill.天才上篮,106, 1, 0},
        new uint[]{ (uint)Skill.灵性3分球_弃用_, 1215, 1, 0},
        new uint[]{ (uint)Skill.炫影暴扣_弃用_, 1216, 1, 0},
        new uint[]{ (uint)Skill.神算3分, 225, 1, 0},
        new uint[]{ (uint)Skill.灵犀3分, 223, 1, 0},
        new uint[]{ (uint)Skill.欢迎来到烈火市, 224, 1, 0},
        new uint[]{ (uint)Skill.魅影转身, 324, 1, 0},
        new uint[]{ (uint)Skill.曼巴之吻, 109, 1, 0},
        new uint[]{ (uint)Skill.虚幻舞步, 218, 1, 0},
        new uint[]{ (uint)Skill.排球大帽, 605, 1, 0},
        new uint[]{ (uint)Skill.雷霆之扣, 110, 1, 0},
        new uint[]{ (uint)Skill.拦截抓球, 506, 1, 0},
        new uint[]{ (uint)Skill.无球空切, 328, 1, 0},
        new uint[]{ (uint)Skill.绝杀传球, 710, 1, 0},
        new uint[]{ (uint)Skill.转身投篮, 228, 1, 0},
        new uint[]{ (uint)Skill.金刚灌篮, 111, 1, 0},
        new uint[]{ (uint)Skill.背身过人, 329, 1, 0},
        
    };

    /// <summary>
    /// Returns the second column, the server skill group, of the skillConfig row whose first column
    /// equals id.
    /// </summary>
    static uint SkillGroupByID(uint id)
    {
        // List.Find scans in order and returns the first match, or null when none matches; the
        // indexing on the next line then throws a NullReferenceException.
        uint[] groupId = skillConfig.Find(delegate(uint[] x) { return (x[0] == id); });
        return groupId[1];
    }
    /// <summary>
    /// Same lookup as SkillGroupByID but returns the third column, the server-side level.
    /// </summary>
    static uint SkillLevelByID(uint id)
    {
        uint[] groupId = skillConfig.Find(delegate(uint[] x) { return (x[0] == id); });
        return groupId[2];
    }
    /// <summary>
    /// Same lookup but returns the fourth column, the category that LoadProperties switches on: 1
    /// goes to skillinfos, 2 goes to feverStyles, and any other value, such as 0 or 1000, goes to
    /// neither.
    /// </summary>
    static uint SkillTypeByID(uint id)
    {
        uint[] groupId = skillConfig.Find(delegate(uint[] x) { return (x[0] == id); });
        return groupId[3];
    }
    
    // Use this for initialization
    void Start()
    {
        // Start runs every step in sequence: framework startup, loading text and tables, roster
        // selection, building character info, and finally the scene switch in LobbyGameDataSave.
        AppFacade.Instance.StartUp();   //启动MVC框架

        //这个unity后门实例化一定要在AppFacade.Instance.StartUp()方法代码之后。

        LuaScriptMgr luaMgr = LuaScriptMgr.Instance;
        luaMgr.Start();

        //载入text
        AssetBundleLoader.LoadTextAssetAll("assets/fblobby/text/text", (objs) =>
        {
            // With an empty result no data manager is loaded, but the bundle is still unloaded
            // below.
            if (objs.Length > 0)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    // Each object is expected to be a TextAsset; any other type makes the as cast
                    // give null, and t.name then throws.
                    TextAsset t = objs[i] as TextAsset;
                    // Keys are lowercased, so later lookups in LocalTextData need lowercase names.
                    PublicDataManager.LocalTextData.AddOrReplace(t.name.ToLower(), t);
                }

                // These loaders run only after every asset of the bundle has been put into
                // LocalTextData.
                UserProData.instance.Load();
                ExpDataManager.instance.LoadData();
                RewardInfoManager.instance.LoadRewardBoxData();
                DivisionDataManager.instance.LoadDivisionData();

            }
            // Runs whether or not any asset was found.
            AssetBundleLoader.UnloadAsset("text", false);
        });

        //载入table
        AssetBundleLoader.LoadTextAssetAll("assets/fblobby/text/tables", (objs) =>
        {
            // Same pattern as the text bundle, but it fills LocalTableData and then runs the
            // table-driven loaders.
            if (objs.Length > 0)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    TextAsset t = objs[i] as TextAsset;
                    PublicDataManager.LocalTableData.AddOrReplace(t.name.ToLower(), t);
                }

                // CharacterDataManager is loaded from the tables; the skin lookups further down in
                // Start read CharacterDataManager.skinList, so they depend on that list already
                // being filled when they run.
                CharacterDataManager.instance.LoadData();
                FEBackpackLocalData.LoadData();
                HeroDataManager.instance.Load();
                FEGamePlayerAccessoryLocalData.LoadData();
                PlayerAttributeDataMgr.instance.LoadPlayerAttribute();
                CSVReadManager.instance.LoadData();

            }
            // Unloads the table bundle under the name "table" once its callback has finished.
            AssetBundleLoader.UnloadAsset("table", false);
        });

        FE.LocalizationManager.BuildLanguageTableData();   //语言数据设置

        // Example: a 2v2 match with a one-entry homeTeam uses homeTeam[0].character for slot 0 and
        // this id (2) for slot 1.
        int defaultID = (int)QuickStart.Character.基恩;

        List<SkinData> myself_list = new List<SkinData>();
        List<SkinData> aiself_list = new List<SkinData>();

        // Training fills only myself_list; aiself_list stays empty, so no team-1 characters are
        // created.
        if (gameMode == GameMode.train)
        {
            FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.TRAINING;

            if (homeTeam.Length > 0)
            {
                // Only the first home entry is read; further entries are ignored in training.
                // Every lookup in Start asks for skinIndex 1, the default skin.
                myself_list.Add(CharacterDataManager.skinList.Find(delegate(SkinData x) { return x.skinIndex == 1 && x.playerID == (int)homeTeam[0].character; }));
            }
            else
            {
                // If no skin matches, Find returns null and that null is added to the list; the
                // later reads of playerID then throw.
                myself_list.Add(CharacterDataManager.skinList.Find(delegate(SkinData x) { return x.skinIndex == 1 && x.playerID == defaultID; }));
            }

        }
        else
        {
            // Slots per side; each side gets exactly count characters whatever the team array
            // lengths are.
            int count = 0;

            if (gameMode  == GameMode._1v1)
            {
                count = 1;
                FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
            }
            else if(gameMode == GameMode._2v2)
            {
                count = 2;
                FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_2ON2;
            }
            else
            {
                count = 3;
                FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_3ON3;
            }

            // Each iteration fills one home slot and one away slot, so both lists end with count
            // entries in matching order.
            for (int i = 0; i < count; i++)
            {
                // Falls back to the default character when homeTeam is shorter than count.
                int id = i < homeTeam.Length ? (int)homeTeam[i].character : defaultID;
                // Find runs the delegate immediately, so reusing id for the away lookup below does
                // not change this result.
                myself_list.Add(CharacterDataManager.skinList.Find(delegate(SkinData x) { return x.skinIndex == 1 && x.playerID == id; }));

                id = i < awayTeam.Length ? (int)awayTeam[i].character : defaultID;
                aiself_list.Add(CharacterDataManager.skinList.Find(delegate(SkinData x) { return x.skinIndex == 1 && x.playerID == id; }));
            }
        }

        // Called before any CharacterInfo is added by the two methods below.
        Utile.LobbyGameComputerDataSaveReady();

        // Home characters must be added before away ones, so FBLobby2Game.Instance.characters
        // lists team 0 first; mentor id 0 marks a non-mentor match.
        LobbyGameDataAddComputerMyself(myself_list, homeTeam, 0);
        // Passes an empty equip list; the AI builder does not read it.
        LobbyGameDataAddComputerAISelf(aiself_list, new List<PlayerEquipSkill>());

        // No stage id is passed, so LobbyGameDataSave picks a random stage.
        LobbyGameDataSave();
    }

    /// <summary>
    /// Finalizes the match: the stage is set and saved before the lobby's singletons are torn down,
    /// and the scene load comes last.
    /// </summary>
    internal static void LobbyGameDataSave(uint _stageID = 0)
    {
        // 0 means none chosen: for example LobbyGameDataSave() takes
        // PublicGameData.GetRandGameStage(), while LobbyGameDataSave(7) uses stage 7.
        FBLobby2Game.Instance.stage = (_stageID == 0) ? (uint)PublicGameData.GetRandGameStage() : _stageID;
        // Marks the saved data as a new match rather than a replay.
        FBLobby2Game.Instance.replay = false;
        // Saved after characters, mode and stage are all set, so everything built above is in
        // place before it is stored.
        FBLobby2Game.Instance.Save();

        // Deactivated before teardown and the scene change.
        MatchManager.SetIsActived(false);

        #region 清空列表数据
        // Tears down lobby managers and caches before the scene swap; the order within this block
        // does not feed any later step here.
        SingletonMono<AudioManager>.Instance.OnDestroyMgr();
        Localization.Destroy();
        LoadingUI.Instance.DestroySelf();
        LuaFramework.PoolManager poolMgr = AppFacade.Instance.GetManager<LuaFramework.PoolManager>("PoolManager");
        // The pool manager is fetched by name from AppFacade, so StartUp must have run first, as
        // it does in Start.
        poolMgr.Clear();
        UsersDataManager.instance.ClearFriendRecentlyMsg();
        FEPOPWINMgr.Clear();

        CharacterView.ClearAll();
        // Last teardown step before the scene load.
        ObjectPool.Instance.DestroyAll();
        #endregion

        // Single mode replaces every loaded scene, including the one holding this component.
        UISceneMgr.instance.LoadSceneWithBundlePath("assets/fblobby/scene/gameTempGoInGame", "gameTempGoInGame", LoadSceneMode.Single);
    }

    /// <summary>
    /// Fills one CharacterInfo in place: level, stats from the attribute tables, skills (from the
    /// inspector list for a user character, or from the temporary equipped tables for an AI
    /// character), then AI action probabilities.
    /// </summary>
    public static void LoadProperties(string position, ref FBLobby2Game.CharacterInfo charater, int playerid, int heroLevel = 1, List<uint> commonSkillList = null, List<uint> fancySkillList = null, bool ifAI = false, int AIhard = 1)
    {
        // heroLevel is stored as given, even when the stat lookup below falls back to the initial
        // attributes.
        charater.level = (uint)heroLevel;
        // A fresh StatData replaces any earlier stats on this CharacterInfo.
        charater.stat = new FBLobby2Game.StatData();

        // Loads the attribute table for this player, which the dictionary read on the next line
        // depends on.
        PlayerAttributeDataMgr.instance.LoadPlayerAttribute(playerid);
        // Example: heroLevel 5 with key 5 present uses that level's row; heroLevel 1, or a level
        // with no key, uses initialPlayerAttributeData.
        PlayerAttributeData playerAttributeData = heroLevel > 1 && PlayerAttributeDataMgr.instance.playerAttributeDic.ContainsKey(heroLevel) ? PlayerAttributeDataMgr.instance.playerAttributeDic[heroLevel] : PlayerAttributeDataMgr.instance.initialPlayerAttributeData;
        // Copies each attribute field to the matching stat field one to one; no scaling is
        // applied.
        charater.stat.dunknLayup = playerAttributeData.dunk;
        charater.stat.near = playerAttributeData.layInShot;
        charater.stat.middle = playerAttributeData.perimeterShot;
        charater.stat.threepoint = playerAttributeData.threepointShot;
        charater.stat.steal = playerAttributeData.steal;
        charater.stat.block = playerAttributeData.block;
        charater.stat.rebound = playerAttributeData.rebound;
        charater.stat.power = playerAttributeData.body;
        charater.stat.dribble = playerAttributeData.dribble;
        charater.stat.pass = playerAttributeData.pass;
        charater.stat.jump = playerAttributeData.jump;
        charater.stat.run = playerAttributeData.speed;
        charater.stat.feverGauge = playerAttributeData.spirit;
        charater.stat.feverRecovery = playerAttributeData.consume;

        // A user character (ifAI false) takes skills from commonSkillList; an AI character takes
        // them from SkillDataManager keyed by position, and the two list arguments are not read
        // for it.
        if (!ifAI)
        {
            // When null, skills, passives and feverStyles keep whatever the passed CharacterInfo
            // already held.
            if(commonSkillList != null)
            {
                // A new list is made here, so fever styles of a user character come only from
                // category 2 rows of commonSkillList.
                charater.feverStyles = new List<uint>();

                List<uint> skillIds = new List<uint>();
                List<uint> passiveSkillIds = new List<uint>();

                // Each id goes through three linear scans of skillConfig, one per column.
                for (int i = 0; i < commonSkillList.Count; i++)
                {
                    // Every id in commonSkillList must be a key of skillConfig or the lookup
                    // throws.
                    uint skillId = SkillGroupByID(commonSkillList[i]);
                    uint skillLevel = SkillLevelByID(commonSkillList[i]);
                    uint skillType = SkillTypeByID(commonSkillList[i]);

                    // Group ids of 20000 and above are passive: for example client id 122002 maps
                    // to group 20002 level 2 and goes to passives, not skills.
                    if (skillId >= 20000)
                    {
                        passiveSkillIds.Add(skillId);
                    }
                    else
                    {
                        // Everything else goes to skills, including category 2 rows: client id
                        // 201005 gives group 10101, which lands in skills here and in feverStyles
                        // below.
                        skillIds.Add(skillId);
                    }

                    // A new detail object is built each iteration, but it is only kept when the
                    // category is 1.
                    FBLobby2Game.SkillDetailInfo skillInf = new FBLobby2Game.SkillDetailInfo();

                    skillInf.id = skillId;
                    skillInf.level = skillLevel;

                    // Example: client id 120003 gives group 18, level 3 and category 1, so {18, 3}
                    // is appended to skillinfos, which is never cleared here and so keeps any
                    // earlier entries.
                    if (skillType == 1)
                    {
                        charater.skillinfos.Add(skillInf);
                    }
                    else if (skillType == 2)
                    {
                        // The server group id, not the client id, is stored as the fever style.
                        charater.feverStyles.Add(skillId);
                    }
                }

                // Both lists replace earlier values, so repeated calls do not accumulate skills or
                // passives.
                charater.skills = skillIds;
                charater.passives = passiveSkillIds;
            }
        }
        else
        {
            // position comes from the character data; with no entry for that key the AI keeps its
            // existing skills.
            if (SkillDataManager.instance.tempEquippedSkillDatas.ContainsKey(position))
            {
                charater.skills = new List<uint>();
                List<int> skillDatas = SkillDataManager.instance.tempEquippedSkillDatas[position];

                // These ids are added as they are, without the skillConfig translation used for
                // user characters.
                foreach (var skill in skillDatas)
                {
                    charater.skills.Add((uint)skill);

                    FBLobby2Game.SkillDetailInfo skillInf = new FBLobby2Game.SkillDetailInfo();
                    skillInf.id = (uint)skill;
                    // AI skill details always carry level 0, unlike the table level used for user
                    // characters.
                    skillInf.level = 0;

                    charater.skillinfos.Add(skillInf);
                }
            }

            // Fever styles are handled the same way, from a separate dictionary with the same
            // position key.
            if (SkillDataManager.instance.tempEquippedFeverStyleDatas.ContainsKey(position))
            {
                charater.feverStyles = new List<uint>();
                List<int> skillDatas = SkillDataManager.instance.tempEquippedFeverStyleDatas[position];

                foreach (var skill in skillDatas)
                {
                    charater.feverStyles.Add((uint)skill);
                }
            }
        }

        // Runs for user and AI characters alike; a null result leaves aiProb as it was.
        AIAttributeData aiData = AIAttributeCSVReader.instance.GetAttributeListByID(playerid, AIhard);
        if (aiData != null)
        {
            // A new object is built so no earlier probabilities carry over; every field is then
            // copied one to one from the CSV row.
            charater.aiProb = new FBLobby2Game.AIActionProb();

            charater.aiProb.screen = aiData.screen;
            charater.aiProb.steal = aiData.steal;
            charater.aiProb.block = aiData.block;
            charater.aiProb.threePoint = aiData.threePoint;
            charater.aiProb.shootFake = aiData.shootFake;
            charater.aiProb.boxout = aiData.boxout;
            charater.aiProb.defFaceup = aiData.defFaceup;
            charater.aiProb.defStance = aiData.defStance;
            charater.aiProb.defPostSpin = aiData.defPostSpin;
            charater.aiProb.dodge = aiData.dodge;
            charater.aiProb.dribble = aiData.dribble;
            charater.aiProb.threeLineMoving = aiData.threeLineMoving;
            charater.aiProb.mark = aiData.mark;
            charater.aiProb.rebound = aiData.rebound;
            charater.aiProb.middleShoot = aiData.middleShoot;
            charater.aiProb.insideShoot = aiData.insideShoot;
            charater.aiProb.noMark = aiData.noMark;
            charater.aiProb.helpTeam = aiData.helpTeam;
            charater.aiProb.idle = aiData.idle;
            charater.aiProb.insideDunk = aiData.insideDunk;
            charater.aiProb.keepArea = aiData.keepArea;
            charater.aiProb.layup = aiData.layup;
            charater.aiProb.postup = aiData.postup;
            charater.aiProb.passRequest = aiData.passRequest;
            charater.aiProb.pass = aiData.pass;
            charater.aiProb.pickup = aiData.pickup;
        }
    }

    /// <summary>
    /// 添加本方电脑玩家
    /// </summary>
    /// <param name="myself_list">本方电脑玩家列表</param>
    /// <param name="mentorid">导师id，0为匹配或训练赛</param>
    public void LobbyGameDataAddComputerMyself(List<SkinData> myself_list, CharacterPair[] homeTeam, int mentorid = 0)
    {
        // Builds team 0: slot 0 is the user character and later slots are AI teammates of the
        // user.
        for (int c = 0; c < myself_list.Count; c++)
        {
            CharacterData gameCharacterData = CharacterDataManager.instance.GetCharacterDataByID(myself_list[c].playerID);
            // Looks up the user's owned player by character id; null means the user does not own
            // this character.
            CharacterData gamePlayerData = UsersDataManager.instance.GetPlayerById(gameCharacterData.characterID);
            // Owned characters use their own level; otherwise the account level stands in.
            int heroLevel = gamePlayerData != null ? gamePlayerData.level : UsersDataManager.instance.playUserData.level;
            FBLobby2Game.CharacterInfo charater = new FBLobby2Game.CharacterInfo();
            charater.mentoid = (uint)mentorid;
            uint model = (uint)myself_list[c].model;
            charater.model = model;
            charater.characterid = (uint)myself_list[c].playerID;
            charater.skin_index = (uint)myself_list[c].skinIndex;

            // Slot 0 takes the account name; slot c takes the training-machine name with index c -
            // 1, so the first teammate uses index 0.
            charater.nickName = (c == 0 ? UsersDataManager.instance.playUserData.userName : CharacterDataManager.instance.GetTrainingMachineName(myself_list[c].playerID, c - 1));

            charater.height = (uint)gameCharacterData.height;
            if (c == 0)
            {
                // Only slot 0 is the user-controlled character.
                charater.type = FBLobby2Game.CharacterType.USER_ORIGINAL;
            }
            else
            {
                charater.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
            }
            // Every home character carries the account uid, teammates included.
            charater.uid = (uint)UsersDataManager.instance.playUserData.uid;
            // Team 0 is the home side; the AI builder writes team 1.
            charater.team = 0;

            // 负载属性
            LoadProperties(CharacterDataManager.instance.GetCharacterPositionByID(myself_list[c].playerID), ref charater, myself_list[c].playerID, heroLevel,
                c < homeTeam.Length ? new List<uint>(Array.ConvertAll<SkillPair,uint>(homeTeam[c].skills, p => (uint)GetSkillID(p.skill, p.level))) : 
                null, 
                gamePlayerData != null ? gamePlayerData.equipFancySkills : null,
                c != 0,
                1);

            // Every home character receives all current crests; the list is cleared only after the
            // loop.
            for (int i = 0; i < CommonData.c_crestlist.Count; i++)
            {
                charater.runes.Add(CommonData.c_crestlist[i]);
            }

            // Skin bonuses apply to the user character alone.
            if (c == 0)
            {

                //皮肤属性和对应加成影响
             
                SkinData skinData = CharacterDataManager.skinList.Find(delegate(SkinData x) { return x.id == myself_list[c].id; });
                // Skins with skinIndex 1 get no bonus; Start only picks skinIndex 1, so this
                // branch does not run when called from Start.
                if (skinData != null && skinData.skinIndex != 1)
                {
                    int index = 0;
                    // attr selects a 1-based entry: attr 3 with five entries gives index 2, while
                    // attr 0 or one past the list length falls back to index 0.
                    if (skinData.attr >= 1 && skinData.attr <= myself_list[0].skinAddAttributeList.Count)
                    {
                        index = skinData.attr - 1;
                    }
                     SkinAddAttributeData skinAttr = myself_list[0].skinAddAttributeList[index];
                    if(skinAttr != null)
                    {
                        HeroDataManager.AddSkinProperty(ref charater, skinAttr);
                    }
                }
            }
            
            FBLobby2Game.Instance.characters.Add(charater);
        }

        // Cleared so crests are not applied again to characters added by a later call.
        CommonData.c_crestlist.Clear();

        //大厅 玩家界面上的人物模型
        if (myself_list.Count > 0)
        {
            // Records up to three home player ids for the lobby model display, with 0 for each
            // empty slot.
            PublicDataManager.instance.battlePlayer1 = myself_list[0].playerID;
        }
        else
        {
            PublicDataManager.instance.battlePlayer1 = 0;
        }

        if (myself_list.Count > 1)
        {
            PublicDataManager.instance.battlePlayer2 = myself_list[1].playerID;
        }
        else
        {
            PublicDataManager.instance.battlePlayer2 = 0;
        }

        if (myself_list.Count > 2)
        {
            PublicDataManager.instance.battlePlayer3 = myself_list[2].playerID;
        }
        else
        {
            PublicDataManager.instance.battlePlayer3 = 0;
        }
    }


    /// <summary>
    /// 添加AI自己方玩家
    /// </summary>
    /// <param name="aiself_list"></param>
    void LobbyGameDataAddComputerAISelf(List<SkinData> aiself_list, List<PlayerEquipSkill> playerEquipSkillList)
    {
        //构造电脑玩家的基本状态数据

        for (int c = 0; c < aiself_list.Count; c++)
        {
            // Builds team 1 from aiself_list; called after the home builder so away characters
            // follow in the character list.
            CharacterData gameCharacterData = CharacterDataManager.instance.GetCharacterDataByID(aiself_list[c].playerID);

            // 根据玩法场景获得AI类型
            int model = aiself_list[c].model;

            // The AI config is chosen by the mode's name, the current scene id and the skin model;
            // its level becomes the hero level.
            FB.BehaviacConfigItem config = FB.BehaviacConfig.instance.GetAIData(FBLobby2Game.Instance.gameMode.ToString(),
                                                                            CommonData.scenceID, model, 0);
            
            // config is used without a null check, so GetAIData must return an item for this mode,
            // scene and model.
            int heroLevel = config.level;


            List<uint> skills = null;
            List<uint> styles = null;

            // Converts each SkillPair of the homeTeam entry at the same index through GetSkillID,
            // or gives null past its length; with ifAI true, LoadProperties takes AI skills from
            // the temporary equipped tables instead.
            skills = c < homeTeam.Length ? new List<uint>(Array.ConvertAll<SkillPair, uint>(homeTeam[c].skills, p => (uint)GetSkillID(p.skill, p.level))) : null;

            // 负载属性
            FBLobby2Game.CharacterInfo charater = new FBLobby2Game.CharacterInfo();
            charater.model = (uint)aiself_list[c].model;
            charater.characterid = (uint)aiself_list[c].playerID;
            charater.skin_index = (uint)aiself_list[c].skinIndex;
            charater.height = (uint)gameCharacterData.height;
            // Away characters are named after their skin, not the account.
            charater.nickName = aiself_list[c].skinName;
            charater.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
            // Team 1 is the away side.
            charater.team = 1;

            // ifAI true selects the temporary equipped skill path, and AI difficulty 1 is passed
            // as in the home builder.
            LoadProperties(gameCharacterData.position, ref charater, aiself_list[c].playerID, heroLevel,
                skills, styles, true,1);

            FBLobby2Game.Instance.characters.Add(charater);
        }

        // Runs after the loop because GetAIData above reads scenceID; story modes restore the
        // story scene id, and everything else resets it to 0.
        if (CommonData.storyGameMode != FBLobby2Game.StoryGameMode.GAME_MODE_NODE)
        {
            CommonData.scenceID = CommonData.storyScenceID;
        }
        else
        {
            CommonData.scenceID = 0;
        }

        // Clears the three stored enemy ids after the away roster has been built.
        UsersDataManager.enemyId1 = 0;
        UsersDataManager.enemyId2 = 0;
        UsersDataManager.enemyId3 = 0;
    }

    /// <summary>
    /// Maps an inspector skill and level to a client skill id by offset from the base value.
    /// </summary>
    int GetSkillID(Skill skill, int level)
    {
        // Example: 卡位 at level 3 gives 120001 + 3 - 1 = 120003, the row for server group 18 level
        // 3; level 0 gives 120001 and level 7 gives 120005.
        return (int)skill + Mathf.Clamp(level, 1, 5) - 1;
    }
}
