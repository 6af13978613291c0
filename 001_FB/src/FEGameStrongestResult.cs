/*
 * Shows the result screen after a ranking match between two players. UpdateUI takes both players'
 * result data, puts the local user's data on the home side, and fills in scores, portraits, names
 * and the four stat bars. Ranks are a separate step: SetGameStrongestRank reads the ranks, uids,
 * pos, coin and first-win fields, which the caller must assign first. SetRank compares the new
 * rank with the previous rank stored in UsersDataManager for the chosen position. setHomeRank
 * records the direction in riseType and SetEnemyRanking then reads it, so the home side must be
 * set first. SetRank also writes the earned coins back to the local user's data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain result record whose fields come in pairs, suffix 1 for one player and suffix 2 for the
/// other, plus one shared pos.
/// </summary>
public class StrongestResultData
{
    public int pos;
    public int uid1;
    public int rank1;
    public int first_win1;
    public int pos_coin1;
    public int get_pos_coin1;
    public int uid2;
    public int rank2;
    public int first_win2;
    public int pos_coin2;
    public int get_pos_coin2;
}

/// <summary>
/// 打榜结算页
/// </summary>
public class FE_GameStrongestResultContext : UIContext
{
    /// <summary>
    /// Both constructors pass the same arguments to UIContext; the second accepts two slot data
    /// objects but neither stores nor forwards them.
    /// </summary>
    public FE_GameStrongestResultContext():base(
		14,
		"assets/fblobby/res/prefab/functionpanel/gameresult/gameStrongestResult.prefab",
		new string[]{"FE_GameResult/WIN"},
		0.5f
		){}
    
    /// <summary>
    /// 本局结果，主队数据
    /// </summary>
    public FE_GameStrongestResultContext(GameResultHeroSlot.GameResultHeroSlotData _homeData, GameResultHeroSlot.GameResultHeroSlotData _enemyData):base(
		14,
		"assets/fblobby/res/prefab/functionpanel/gameresult/gameStrongestResult.prefab",
		new string[]{"FE_GameResult/WIN"},
		0.5f
		){}
}

/// <summary>
/// 打榜结算页
/// </summary>
public class FE_GameStrongestResult : FEUIBehaviour
{
    /// <summary>
    /// 主队头像
    /// </summary>
    public Image img_home_head;

    /// <summary>
    /// 主队排名(红色)
    /// </summary>
    public Text txt_home_preRank;

    /// <summary>
    /// 主队排名
    /// </summary>
    public Text txt_home_preRank1;

    /// <summary>
    /// 主队排名
    /// </summary>
    public Text txt_home_preRank2;

    /// <summary>
    /// 主队排名(绿色)
    /// </summary>
    public Text txt_home_nowWinRank;

    /// <summary>
    /// 主队排名(红色)
    /// </summary>
    public Text txt_home_nowFailedRank;

    /// <summary>
    /// 主队分数
    /// </summary>
    public Text txt_home_score;

    /// <summary>
    /// 主队玩家名称
    /// </summary>
    public Text txt_home_playerName;

    /// <summary>
    /// 主队角色名称
    /// </summary>
    public Text txt_home_characterName;

    /// <summary>
    /// 客队头像
    /// </summary>
    public Image img_enemy_head;

    /// <summary>
    /// 客队排名
    /// </summary>
    public Text txt_enemy_preRank;

    /// <summary>
    /// 客队排名
    /// </summary>
    public Text txt_enemy_nowWinRank;

    /// <summary>
    /// 客队排名
    /// </summary>
    public Text txt_enemy_nowFailedRank;

    /// <summary>
    /// 客队分数
    /// </summary>
    public Text txt_enemy_score;

    /// <summary>
    /// 客队玩家名称
    /// </summary>
    public Text txt_enemy_playerName;

    /// <summary>
    /// 客队角色名称
    /// </summary>
    public Text txt_enemy_characterName;

    /// <summary>
    /// 排名上升/下降
    /// </summary>
    public Text txt_rank_title;

    /// <summary>
    /// 赢了
    /// </summary>
    public Text txt_rank_win_flag;

    /// <summary>
    /// 是否获得首胜
    /// </summary>
    public GameObject obj_isGetFirst;

    /// <summary>
    /// These hidden rank and uid fields, together with pos and the coin fields below, are the
    /// inputs SetGameStrongestRank reads, so they must be assigned before it is called.
    /// </summary>
    [HideInInspector]
    public int int_home_rank;

    [HideInInspector]
    public int int_enemy_rank;

    /// <summary>
    /// SetRank compares this with the local user's uid to decide whether the suffix-1 or suffix-2
    /// coin and first-win fields apply.
    /// </summary>
    [HideInInspector]
    public int int_home_uid;

    [HideInInspector]
    public int int_enemy_uid;

    ////第N种方式 id
    [HideInInspector]
    public int pos;

    /// <summary>
    /// UpdateUI stores these as given, before any home/enemy swap.
    /// </summary>
    private GameResultHeroSlot.GameResultHeroSlotData homeData;
    private GameResultHeroSlot.GameResultHeroSlotData enemyData;

    private int homeScore;
    private int enemyScore;
    /// <summary>
    /// setHomeRank sets this to 2 when the rank number dropped (shown as a rise), 1 when it grew
    /// and 3 when unchanged; it stays 0 until setHomeRank runs, and SetEnemyRanking treats 0 like
    /// unchanged.
    /// </summary>
    private int riseType;

    /// <summary>
    /// HideInInspector covers only isFirst1, so the five fields after it still show in the
    /// Inspector; a value of 1 in isFirst1 or isFirst2 makes SetRank split the first-win bonus out
    /// of the coin text.
    /// </summary>
    [HideInInspector]
    public int isFirst1;
    public int isFirst2;
    public int coin1;
    public int coin2;
    public int origin_coin1;
    public int origin_coin2;

    /// <summary>
    /// Whichever slot's uid matches the local user becomes the home side; if neither matches, the
    /// enemy slot is shown as home. Both heads are activated only after their sprites are set.
    /// </summary>
    public void UpdateUI(GameResultHeroSlot.GameResultHeroSlotData _homeData, GameResultHeroSlot.GameResultHeroSlotData _enemyData)
    {
        this.homeData = _homeData;
        this.enemyData = _enemyData;
        if (homeData.uid == UsersDataManager.instance.playUserData.uid)
        {
            SetScore(this.homeData.total_score, this.enemyData.total_score);
            SetHomeHead(this.homeData.charID);
            SetEnemyHead(this.enemyData.charID);
            SetHomeName(homeData.playerName);
            SetEnemyName(enemyData.playerName);
            SetHomeCharacterName(CharacterDataManager.instance.GetName(homeData.charID));
            SetEnemyCharacterName(CharacterDataManager.instance.GetName(enemyData.charID));
            SetTechnicalAnasys(homeData, enemyData);
        }
        else
        {
            SetScore(this.enemyData.total_score, this.homeData.total_score);
            SetHomeHead(this.enemyData.charID);
            SetEnemyHead(this.homeData.charID);
            SetHomeCharacterName(CharacterDataManager.instance.GetName(enemyData.charID));
            SetEnemyCharacterName(CharacterDataManager.instance.GetName(homeData.charID));
            SetHomeName(this.enemyData.playerName);
            SetEnemyName(homeData.playerName);
            SetTechnicalAnasys(enemyData, homeData);
        }
        img_home_head.gameObject.SetActive(true);
        img_enemy_head.gameObject.SetActive(true);
    }

    public void SetHomeHead(int iconID)
    {
        // GetIDByLastID converts the character id before it is formatted into the portrait path;
        // SetEnemyHead uses the same path pattern.
        img_home_head.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/charactericon/Portraits_{0}.png", CharacterDataManager.instance.GetIDByLastID(iconID)));
    }

    public void SetHomeName(string name)
    {
        // Names are wrapped in square brackets, so abc is shown as [abc].
        txt_home_playerName.text = string.Format("[{0}]", name);
    }

    public void SetEnemyName(string name)
    {
        txt_enemy_playerName.text = string.Format("[{0}]", name);
    }

    public void SetHomeCharacterName(string name)
    {
        txt_home_characterName.text = name;
    }

    public void SetEnemyCharacterName(string name)
    {
        txt_enemy_characterName.text = name;
    }

    public void SetEnemyHead(int iconID)
    {
        img_enemy_head.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/charactericon/Portraits_{0}.png", CharacterDataManager.instance.GetIDByLastID(iconID)));
    }

    /// <summary>
    /// Entry point for the rank section; int_home_rank, int_enemy_rank, int_home_uid, pos and the
    /// coin fields must already hold this match's values.
    /// </summary>
    public void SetGameStrongestRank()
    {
        SetRank(int_home_rank, int_enemy_rank);
    }

    /// <summary>
    /// Picks the stored previous rank for the position selected in CommonData and compares it with
    /// nowRank to set the title; for None or any other value the title text is left unchanged.
    /// </summary>
    void IsSetRankRise(FBLobby2Game.SelectPro select, int nowRank)
    {
        if (select == FBLobby2Game.SelectPro.C)
        {
            SetTextRankTitle(UsersDataManager.strongestRank__C, nowRank);
        }
        else if (select == FBLobby2Game.SelectPro.PF)
        {
            SetTextRankTitle(UsersDataManager.strongestRank__PF, nowRank);
        }
        else if (select == FBLobby2Game.SelectPro.SF)
        {
            SetTextRankTitle(UsersDataManager.strongestRank__SF, nowRank);
        }
        else if (select == FBLobby2Game.SelectPro.PG)
        {
            SetTextRankTitle(UsersDataManager.strongestRank__PG, nowRank);
        }
        else if (select == FBLobby2Game.SelectPro.SG)
        {
            SetTextRankTitle(UsersDataManager.strongestRank__SG, nowRank);
        }
        select = FBLobby2Game.SelectPro.None;
    }

    /// <summary>
    /// Matches setHomeRank, which labels preRank greater than nowRank as a rise: 5 to 3 picks
    /// SAMEPROINF19, 3 to 5 picks SAMEPROINF20, and equal ranks pick SAMEPROINF21.
    /// </summary>
    void SetTextRankTitle(int preRank, int nowRank)
    {
        if (preRank == nowRank)
        {
            txt_rank_title.text = I2.Loc.LocalizationManager.GetTranslation("SAMEPROINF21");
        }
        else if (preRank > nowRank)
        {
            txt_rank_title.text = I2.Loc.LocalizationManager.GetTranslation("SAMEPROINF19");
        }
        else if (preRank < nowRank)
        {
            txt_rank_title.text = I2.Loc.LocalizationManager.GetTranslation("SAMEPROINF20");
        }
    }

    /// <summary>
    /// 设置排名
    /// </summary>
    void SetRank(int homeRank, int enemyRank)
    {
        // int_home_uid, not the stored slot data, decides which side is the local user; the local
        // user's rank is passed on as the home rank either way.
        if (UsersDataManager.instance.playUserData.uid == int_home_uid)
        {
            Debug.Log(UsersDataManager.strongestRank__PF + " ---->> " + homeRank + " --->>>" + CommonData.gameSelectPro);
            // Must run before SetEnemyRanking, because it sets riseType, which SetEnemyRanking
            // reads.
            SetHomeRanking(homeRank);
            // Passes the local user's rank as the previous value and the other player's rank as
            // the new one.
            SetEnemyRanking(homeRank, enemyRank);
            IsSetRankRise(CommonData.gameSelectPro, homeRank);
            // Overwrites the local user's challengeCoin with the coin value for their side.
            UsersDataManager.instance.playUserData.challengeCoin = coin1;
            // With a first win, the total leaves out the bonus and the bonus is shown on its own:
            // origin_coin1 120 with firstGameRewardNum 20 shows 100 and (+20).
            if (isFirst1 == 1)
            {
                txt_count_point.text = (origin_coin1 - PublicGameData.firstGameRewardNum).ToString();
                txt_first_point.gameObject.SetActive(true);
                txt_first_point.text = "(+" + PublicGameData.firstGameRewardNum + ")";
            }
            else
            {
                txt_count_point.text = origin_coin1.ToString();
                txt_first_point.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log("第二种：" + UsersDataManager.strongestRank__PF + " ---->> " + homeRank + " --->>>" + CommonData.gameSelectPro);
            SetHomeRanking(enemyRank);
            SetEnemyRanking(enemyRank, homeRank);
            IsSetRankRise(CommonData.gameSelectPro, enemyRank);
            UsersDataManager.instance.playUserData.challengeCoin = coin2;
            if (isFirst2 == 1)
            {
                txt_count_point.text = (origin_coin2 - PublicGameData.firstGameRewardNum).ToString();
                txt_first_point.gameObject.SetActive(true);
                txt_first_point.text = "(+" + PublicGameData.firstGameRewardNum + ")";
            }
            else
            {
                txt_count_point.text = origin_coin2.ToString();
                txt_first_point.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置主队排名
    /// </summary>
    /// <param name="nowHomeRank"></param>
    public void SetHomeRanking(int nowHomeRank)
    {
        // pos 1 to 5 selects the stored previous rank for C, PF, SF, PG and SG; any other pos
        // skips setHomeRank, so riseType and the home rank texts keep their earlier values.
        if (pos == 1)
        {
            setHomeRank(UsersDataManager.strongestRank__C, nowHomeRank);
        }
        else if (pos == 2)
        {
            setHomeRank(UsersDataManager.strongestRank__PF, nowHomeRank);
        }
        else if (pos == 3)
        {
            setHomeRank(UsersDataManager.strongestRank__SF, nowHomeRank);
        }
        else if (pos == 4)
        {
            setHomeRank(UsersDataManager.strongestRank__PG, nowHomeRank);
        }
        else if (pos == 5)
        {
            setHomeRank(UsersDataManager.strongestRank__SG, nowHomeRank);
        }
    }

    /// <summary>
    /// 设置客队排名
    /// </summary>
    public void SetEnemyRanking(int preRank,int NowRank)
    {
        // Shows the opposite direction to the home side. After a home rise (2) the new rank goes
        // to the failed text, and after a home drop (1) it goes to the win text. Otherwise only
        // NowRank is shown, in the previous-rank slot.
        if (riseType == 2)
        {
            txt_enemy_preRank.text = preRank.ToString();
            txt_enemy_nowWinRank.gameObject.SetActive(false);
            txt_enemy_nowFailedRank.gameObject.SetActive(true);
            txt_enemy_nowFailedRank.text = NowRank.ToString();
        }
        else if (riseType == 1)
        {
            txt_enemy_preRank.text = preRank.ToString();
            txt_enemy_nowWinRank.gameObject.SetActive(true);
            txt_enemy_nowFailedRank.gameObject.SetActive(false);
            txt_enemy_nowWinRank.text = NowRank.ToString();
        }
        else
        {
            txt_enemy_preRank.text = NowRank.ToString();
            txt_enemy_nowWinRank.gameObject.SetActive(false);
            txt_enemy_nowFailedRank.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the home rank texts with a 名 suffix and a state label. For example, 8 to 5 shows 8名
    /// and green 5名 with 排名 上升 (rank rise) and sets riseType 2. The extra previous-rank text is
    /// shown only when the rank is unchanged.
    /// </summary>
    public void setHomeRank(int preHomeRank, int nowHomeRank)
    {
        if (preHomeRank > nowHomeRank)
        {
            string str = preHomeRank.ToString() + "名";
            // The chained assignment gives both previous-rank texts the same string.
            txt_home_preRank1.text = txt_home_preRank.text = str;
            txt_home_nowWinRank.gameObject.SetActive(true);
            txt_home_nowFailedRank.gameObject.SetActive(false);
            txt_home_nowWinRank.text = nowHomeRank.ToString() + "名";
            txt_Rank_state.text = "<color=#98FE00>排名\n上升</color>";
            txt_Rank_state.gameObject.SetActive(true);
            txt_home_preRank2.gameObject.SetActive(false);
            riseType = 2;
        }
        else if (preHomeRank < nowHomeRank)
        {
            string str = preHomeRank.ToString() + "名";
            txt_home_preRank1.text = txt_home_preRank.text = str;
            txt_home_nowWinRank.gameObject.SetActive(false);
            txt_home_nowFailedRank.gameObject.SetActive(true);
            txt_home_nowFailedRank.text = nowHomeRank.ToString() + "名";
            txt_Rank_state.text = "<color=red>排名\n下降</Color>";
            txt_Rank_state.gameObject.SetActive(true);
            txt_home_preRank2.gameObject.SetActive(false);
            riseType = 1;
        }
        else
        {
            string str = preHomeRank.ToString() + "名";
            txt_home_preRank1.text = txt_home_preRank.text = str;
            txt_home_nowWinRank.gameObject.SetActive(false);
            txt_home_nowFailedRank.gameObject.SetActive(false);
            txt_Rank_state.text = "排名\n不变";
            txt_Rank_state.gameObject.SetActive(true);
            txt_home_preRank2.gameObject.SetActive(true);
            txt_home_preRank2.text = preHomeRank.ToString() + "名";
            riseType = 3;
        }
    }

    /// <summary>
    /// Same three-way choice as SetEnemyRanking, but driven by the two ranks directly instead of
    /// riseType; a smaller new number goes to the failed text.
    /// </summary>
    public void setEnemyRank(int preEnemyRank, int nowEnemyRank)
    {
        if (preEnemyRank > nowEnemyRank)
        {
            txt_enemy_preRank.text = preEnemyRank.ToString();
            txt_enemy_nowWinRank.gameObject.SetActive(false);
            txt_enemy_nowFailedRank.gameObject.SetActive(true);
            txt_enemy_nowFailedRank.text = nowEnemyRank.ToString();
        }
        else if (preEnemyRank < nowEnemyRank)
        {
            txt_enemy_preRank.text = preEnemyRank.ToString();
            txt_enemy_nowWinRank.gameObject.SetActive(true);
            txt_enemy_nowFailedRank.gameObject.SetActive(false);
            txt_enemy_nowWinRank.text = nowEnemyRank.ToString();
        }
        else
        {
            txt_enemy_preRank.text = preEnemyRank.ToString();
            txt_enemy_nowWinRank.gameObject.SetActive(false);
            txt_enemy_nowFailedRank.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The first argument is the home score; a tie clears the win/lose caption but still shows the
    /// win image.
    /// </summary>
    public void SetScore(int home_score, int enemy_score)
    {
        txt_home_score.text = home_score.ToString();
        txt_enemy_score.text = enemy_score.ToString();
        if (home_score > enemy_score)
        {
            txt_rank_win_flag.text = I2.Loc.LocalizationManager.GetTranslation("SAMEPROINF26");
            img_Win.gameObject.SetActive(true);
            img_Lose.gameObject.SetActive(false);
        }
        else if (home_score < enemy_score)
        {
            txt_rank_win_flag.text = I2.Loc.LocalizationManager.GetTranslation("SAMEPROINF27");
            img_Win.gameObject.SetActive(false);
            img_Lose.gameObject.SetActive(true);
        }
        else
        {
            txt_rank_win_flag.text = string.Empty;
            img_Win.gameObject.SetActive(true);
            img_Lose.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The comparison is strict, so a tie counts as not a home win.
    /// </summary>
    public bool isHomeWin(int home_score, int enemy_score)
    {
        return home_score > enemy_score;
    }

    public void OnClickReturn()
    {
        // Returns to the gameSameProfessionFight scene with a fade transition.
        UISceneMgr.instance.LoadSceneAsync("gameSameProfessionFight", SceneLoading.LoadingType.FadeInOut);
    }

    /// <summary>
    /// Needs at least four entries, which SetTechnicalAnasys fills in order: score, steals, blocks
    /// and three-pointers.
    /// </summary>
    public GameResultBarVSShow[] gameResultBarVSShow;

    /// <summary>
    /// 设置技术分析
    /// </summary>
    /// <param name="homeData"></param>
    /// <param name="enemyData"></param>
    public void SetTechnicalAnasys(GameResultHeroSlot.GameResultHeroSlotData homeData, GameResultHeroSlot.GameResultHeroSlotData enemyData)
    {
        // When called from UpdateUI with the local user among the two players, this branch runs:
        // the opponent goes to each bar's red side and the local user to the blue side.
        if (homeData.uid == UsersDataManager.instance.playUserData.uid)
        {
            gameResultBarVSShow[0].SetData("比分", enemyData.total_score, homeData.total_score);
            gameResultBarVSShow[1].SetData("抢断", enemyData.steal, homeData.steal);
            gameResultBarVSShow[2].SetData("盖帽", enemyData.block, homeData.block);
            gameResultBarVSShow[3].SetData("三分", enemyData.three_score, homeData.three_score);
        }
        else
        {
            gameResultBarVSShow[0].SetData("比分", homeData.score, enemyData.score);
            gameResultBarVSShow[1].SetData("抢断", homeData.steal, enemyData.steal);
            gameResultBarVSShow[2].SetData("盖帽", homeData.block, enemyData.block);
            gameResultBarVSShow[3].SetData("三分", homeData.three_score, enemyData.three_score);
        }
    }

    /// <summary>
    /// Only SetRank writes these two texts.
    /// </summary>
    public Text txt_count_point;
    public Text txt_first_point;

    public Text txt_Rank_state;

    /// <summary>
    /// Only SetScore toggles these, and it never leaves both on.
    /// </summary>
    public Image img_Win;
    public Image img_Lose;

    /// <summary>
    /// 防止重复点击,一次派发命令两次
    /// </summary>
    /// <param name="obj"></param>
    public void ButtonDisable(Button obj)
    {
        // Only disables the button; nothing in this class turns it back on.
        obj.interactable = false;
    }
}
