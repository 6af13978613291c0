/*
 * Shows a friend's profile panel with two tabs: base info (name, head icon, level and experience
 * bar, rank division, praise and tread counts, credit score, club emblem and frequently used
 * heroes) and battle statistics. Data arrives in one of two ways. The one-argument ShowFriendInfo
 * requests it over HTTP and parses the JSON reply in SuccessGetFriendBaseInfo, while the
 * four-argument overload takes objects that are already parsed. Both paths then call ClickTab1 and
 * UpdateBattleInfoUI, so data, userBaseInfoData, battleInfoData and the static frequentHeroList
 * must be set before those UI methods run. ClickTab2 only refills the statistics labels from
 * battleInfoData.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;


public class FriendBaseInfo : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance. The JSON path clears and refills whatever list
    /// this references, while the four-argument overload replaces the reference with the caller's
    /// list, so a later parse empties that caller's list.
    /// </summary>
    public static List<FrequentHeroData> frequentHeroList = new List<FrequentHeroData>();

	/// <summary>
	/// Indexed the same way as tabIndex; SetTab switches entry 0 or 1 on and all the others off.
	/// </summary>
	public TabData[] tabDatas;
	public Text titleLabel;

    public Text userName;
    public Image userHead;
    public Slider expSlider;
    public Text userDivision;
    public Text userLevel;
    public Text userHeros;
    public Text userHeroSkins;
    public Text userPraise;
    public Text userTread;
    public Image[] clubImages;
    public GameObject clubBG;
    public Text clubName;
    public Text creditScore;

    public Image creditIcon;


	public BattleRecordSlot[] battleRecordSlots;
	public BattleInfoSlot[] battleInfoSlots;


	BattleInfoData battleInfoData;
    BaseInfoData userBaseInfoData;

    public UserHeadChange changeUserHead;


	public FrequentHeroSlot[] frequentHeroSlots;

	public ChangeUserName changeName;
	public ChangeUserHeadFrame changeHead;

    public Image img_credit_num;

    public Image img_division;

    public Image img_season;

    public Text txt_season;

	public Text scoreLabel;
	public Text threePointLabel;
	public Text reboundLabel;
	public Text blockLabel;
	public Text assistLabel;
	public Text stealLabel;
	public Text floorballLabel;

	public Text allGamesLabel;
	public Text winAndLoseLabel;
	public Text sucRateLabel;
	public Image rateImg;

	/// <summary>
	/// The friend being shown. Name, icon id, level and rank_stage are read from here, not from the
	/// server reply.
	/// </summary>
	FriendData data;


	/// <summary>
	/// 0 is base info and 1 is battle statistics; it also builds the title key, e.g. "USERINFO_" +
	/// 1 gives "USERINFO_1".
	/// </summary>
	int tabIndex;

	/// <summary>
	/// Activates the panel and starts the request. The UI is filled only when
	/// SuccessGetFriendBaseInfo runs, so until then the panel keeps whatever it showed before.
	/// </summary>
	public void ShowFriendInfo(FriendData data_)
	{
		gameObject.SetActive(true);
		data = data_;
        //首先请求个人信息

        HttpModule.instance.GetFriendBaseInfo(data_.uid,new CHSocket.CallBackData(SuccessGetFriendBaseInfo));


    }

	/// <summary>
	/// Does not activate the panel itself; ClickTab1 does that.
	/// </summary>
	public void ShowFriendInfo(FriendData _data,BaseInfoData _baseinfodata,BattleInfoData _battleinfodata,List<FrequentHeroData> _frequentHeroList)
	{
		data = _data;
		battleInfoData = _battleinfodata;

        userBaseInfoData = _baseinfodata;
        frequentHeroList = _frequentHeroList;

		ClickTab1();
		UpdateBattleInfoUI();

	}


	/// <summary>
	/// HTTP callback. Unity's overloaded == makes this == null true when the component was
	/// destroyed while the request was pending, and returning then avoids touching destroyed UI.
	/// </summary>
	private void SuccessGetFriendBaseInfo(string text)
	{
        //解析BattleInfoData ，FrequentHeroData，BaseInfoData
        if (this == null)
        {
            return;
        }

        // The reply is an array whose first element holds "detail" with "battle_info" and
        // "base_info". These lines sit outside the try, so their exceptions are not caught here.
        JsonData data = JsonMapper.ToObject(text);
        JsonData infoData = data[0]["detail"];
        // Created before the try, so a parse that stops part-way leaves this partly filled object
        // with the remaining fields at zero, not the previous friend's data.
        battleInfoData = new BattleInfoData();
        JsonData battleData = infoData["battle_info"];
        // Any failing int.Parse ends parsing at that key; the error is logged and the UI is still
        // refreshed below with whatever was assigned.
        try
        {
            battleInfoData.mvpNum = int.Parse(battleData["mvp_num"].ToString());
            battleInfoData.maxDivision = int.Parse(battleData["max_stage"].ToString());
            battleInfoData.maxRegular = int.Parse(battleData["max_regular"].ToString());
            battleInfoData.totalGames = int.Parse(battleData["total_games"].ToString());
            battleInfoData.totalWin = int.Parse(battleData["total_win"].ToString());
            battleInfoData.totalLose = int.Parse(battleData["total_lose"].ToString());
            battleInfoData.totalScore = int.Parse(battleData["total_score"].ToString());
            battleInfoData.total3Points = int.Parse(battleData["total_three_points"].ToString());
            battleInfoData.totalRebound = int.Parse(battleData["total_backboard"].ToString());
            battleInfoData.totalBlock = int.Parse(battleData["total_block"].ToString());
            battleInfoData.totalAssists = int.Parse(battleData["total_assists"].ToString());
            battleInfoData.totalSteal = int.Parse(battleData["total_steals"].ToString());
            battleInfoData.totalFloorball = int.Parse(battleData["total_floor_ball"].ToString());

            // Stored in a static on UsersDataManager rather than in battleInfoData.
            UsersDataManager.Friend_regularLevel = int.Parse(battleData["regular_level"].ToString());

            battleInfoData.matchGameList = new List<MatchGameData>();
        
            JsonData matchGames = battleData["match_games"];
        
            for(int i=0;i<matchGames.Count;i++)
            {
                MatchGameData m = new MatchGameData();
                m.mode = int.Parse(matchGames[i]["mode"].ToString());
                m.total = int.Parse(matchGames[i]["total"].ToString());
                m.win = int.Parse(matchGames[i]["win"].ToString());
                battleInfoData.matchGameList.Add(m);
            }

        
            // Replaced only after the whole battle section parsed; an earlier failure keeps the
            // previous userBaseInfoData.
            userBaseInfoData = new BaseInfoData();
        
            JsonData baseData = infoData["base_info"];


            userBaseInfoData.userPraise = int.Parse(baseData["battle_good"].ToString());
            userBaseInfoData.exp = int.Parse(baseData["exp"].ToString());
            userBaseInfoData.userTread = int.Parse(baseData["battle_bad"].ToString());

            userBaseInfoData.creditScore = int.Parse(baseData["credibility_score"].ToString());

            userBaseInfoData.player_num = int.Parse(baseData["player_num"].ToString());

            // Both kept as strings; an empty value means no club, which UpdateBaseInfoUI checks
            // with IsNullOrEmpty.
            userBaseInfoData.clubName = baseData["guild_name"].ToString();
            
            userBaseInfoData.clubIcon = baseData["icon"].ToString();
            //常用英雄列表
            frequentHeroList.Clear();
            // The shared list was cleared just above, so heroes of a previously shown friend do
            // not remain. Each entry stores hero id, games total and an integer rate.
            JsonData playerList = baseData["player_list"];
            for(int i=0;i<playerList.Count;i++)
            {
                FrequentHeroData h = new FrequentHeroData();

                h.heroID = int.Parse(playerList[i]["playerid"].ToString());
                h.total = int.Parse(playerList[i]["total"].ToString());
                h.rate = int.Parse(playerList[i]["rate"].ToString());

                frequentHeroList.Add(h);
            }
        }
        catch (Exception e)
        {
            Debug.Log("parse ch_MvpRule error:"+e);
        }

        // Runs whether or not parsing succeeded.
        ClickTab1();
        UpdateBattleInfoUI();
       
    }

    public void OnClose()
    {
		gameObject.SetActive(false);
    }

	void UpdateBaseInfoUI()
	{
		userName.text = data.name;
		userHead.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/headicon/" + data.iconid + ".png");


        // Fraction of the way from the current level's threshold to the next one. For example,
        // with thresholds of 1000 for level 5 and 1500 for level 6 and exp 1200, the value is
        // (1200-1000)/(1500-1000) = 0.4.
        expSlider.value = (float)(userBaseInfoData.exp-ExpDataManager.instance.GetUserExpByLevel(data.level))/(float)(ExpDataManager.instance.GetUserExpByLevel(data.level + 1) - ExpDataManager.instance.GetUserExpByLevel(data.level));
        userLevel.text = string.Format(LocalizationManager.GetTranslation("MANAGERINFO15"), data.level.ToString());
        // Reads the static UsersDataManager.stage, not the friend's data.rank_stage.
        if (UsersDataManager.stage == 0)
        {
            img_division.color = new Color(92f / 255f, 92f / 255f, 92f / 255f, 255f / 255f);
        }
        // The unranked text and icon are set first and overwritten below only when rank_stage is
        // non-zero.
        userDivision.text = LocalizationManager.GetTranslation("USERINFO10");
        img_division.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/season/Season_RankIcon_4.png");
        if (data.rank_stage != 0)
        {
            DivisionData divisionData = DivisionDataManager.instance.GetDivisionDataByStage(data.rank_stage);
            userDivision.text = LocalizationManager.GetTranslation("FBGAMECHAT13") + divisionData.name;
            img_division.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/gamerank/Rankmatch_Step_" + divisionData.icon + ".png");
        }



        userHeros.text = userBaseInfoData.player_num.ToString();
        userHeroSkins.text = "0";
        userPraise.text = userBaseInfoData.userPraise.ToString();
        userTread.text = userBaseInfoData.userTread.ToString();

		creditScore.text = userBaseInfoData.creditScore.ToString();

        // Maps the score onto a 0 to 1 fill; for example, 85 gives 0.85.
        img_credit_num.fillAmount = userBaseInfoData.creditScore / 100f;

        UpdateSeason();

        // All emblem layers are hidden and the plain background is shown first. A non-empty icon
        // string then shows the layers and hides the background.
        for (int i = 0; i < clubImages.Length; i++)
        {
            clubImages[i].gameObject.SetActive(false);
        }
        clubBG.SetActive(true);

        if (!string.IsNullOrEmpty(userBaseInfoData.clubIcon))
        {
            for (int i = 0; i < clubImages.Length; i++)
            {
                clubImages[i].gameObject.SetActive(true);
            }
            ShowClubIcon(userBaseInfoData.clubIcon, clubImages);

            clubBG.SetActive(false);
        }
        // Default club text, kept when the club name is empty.
        clubName.text = LocalizationManager.GetTranslation("USERINFO9");
        if (!string.IsNullOrEmpty(userBaseInfoData.clubName))
        {
            clubName.text = userBaseInfoData.clubName;
        }
	}

    public void UpdateSeason() 
    {
    }

    /// <summary>
    /// The icon string is split on '_', and each part is parsed as an int and drawn on clubIcons[i]
    /// as layer type i+1: background, board, then mark. For example, "3_12_105" draws background 3,
    /// board 12 and mark 105. An empty string instead draws index 1 on every layer, though
    /// UpdateBaseInfoUI only calls this with a non-empty string.
    /// </summary>
    private void ShowClubIcon(string icon,Image[] clubIcons)
    {        
        char[] ss = icon.ToCharArray();        
        if (ss.Length > 0)
        {
            string[] s = icon.Split('_');
            for (int i = 0; i < s.Length; i++)
            {
                UpdateClubIcon(int.Parse(s[i]), i + 1, clubIcons[i]);
            }
        }
        else
        {
            for (int i = 0; i < clubIcons.Length; i++)
            {
                UpdateClubIcon(1, i + 1, clubIcons[i]);
            }
        }
    }

    /// <summary>
    /// Zero-pads the index to three digits before loading the sprite. Type 1 with index 7 gives
    /// "0"+"07", i.e. cm_bg_007, and index 12 gives cm_bg_012. Type 3 with index 7 gives
    /// cm_mark_007 and index 45 gives cm_mark_045. Any type other than 1 to 3 leaves the image
    /// unchanged.
    /// </summary>
    public void UpdateClubIcon(int index,int type,Image myClubIcon)
	{
        if (type == 1)
        {   
            string number = string.Empty;            
            string indexStr = index.ToString();
            int l = indexStr.ToString().Length;
            if (l <= 1)
            {
                number = "0" + index;
            }
            else
            {
                number = index.ToString();
            }
            myClubIcon.sprite = AssetBundleLoader.LoadSprite("Images/Club/ClubMark_Bg/cm_bg_0" + number);
        }
        else if (type == 2)
        {
            string number = string.Empty;
            string indexStr = index.ToString();
            int l = indexStr.ToString().Length;
            if (l <= 1)
            {
                number = "0" + index;
            }
            else
            {
                number = index.ToString();
            }
            myClubIcon.sprite = AssetBundleLoader.LoadSprite("Images/Club/ClubMark_Board/cm_board_0" + number);
        }
        else if (type == 3)
        {
            string number = string.Empty;
            string indexStr = index.ToString();
            int l = indexStr.ToString().Length;
            if (l == 1)
            {
                number = "00" + index;
            }
            else if (l == 2)
            {
                number = "0" + index;
            }
            else if (l == 3)
            {
                number = index.ToString();
            }
            myClubIcon.sprite = AssetBundleLoader.LoadSprite("Images/Club/ClubMark_Mark/cm_mark_" + number);
        }
	}

    //更新对战数据信息
    void UpdateBattleInfoUI()
	{
		// Every record slot receives the whole battleInfoData object.
		for(int i=0;i<battleRecordSlots.Length;i++)
		{
			battleRecordSlots[i].UpdateUI(battleInfoData);
		}

		// The first four info slots are reset to modes 1 to 4 with 0/0, so any mode missing from
		// the reply shows zeros. This requires at least four slots.
		for(int i=0;i<4;i++)
		{
			MatchGameData m = new MatchGameData();
			m.mode = i + 1;
			m.win = 0;
			m.total = 0;
			battleInfoSlots[i].SetData(m);
		}

		// Each entry goes to every slot whose index equals its mode; if a mode appears twice, the
		// later entry wins.
		int infoLen = battleInfoData.matchGameList.Count;
		for (int i = 0; i < infoLen; i++)
		{
			MatchGameData m = battleInfoData.matchGameList[i];
			for(int j=0;j<battleInfoSlots.Length;j++)
			{
				if(battleInfoSlots[j].index == m.mode)
				{
					battleInfoSlots[j].SetData(m);
				}
			}
		}
	}

    //常用英雄
    void UpdateFrequentHerosUI()
    {
        // Hides every slot, then shows one slot per hero in list order, so the list must not be
        // longer than the slots array.
        for (int i = 0; i < frequentHeroSlots.Length; i++)
        {
            frequentHeroSlots[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < frequentHeroList.Count; i++)
        {
            frequentHeroSlots[i].gameObject.SetActive(true);
            frequentHeroSlots[i].SetData(frequentHeroList[i]);
        }
    }

    //刷新USERDATA
    void UpdateBattleInfo()
	{
        // Returns without change if tab 2 is opened before any data has arrived.
        if (battleInfoData == null)
        {
            return;
        }
        Debug.Log("battleInfoData ============= " + battleInfoData.totalGames);

		scoreLabel.text = battleInfoData.totalScore == 0 ? "0" : battleInfoData.totalScore.ToString();
		threePointLabel.text = battleInfoData.total3Points == 0 ? "0" : battleInfoData.total3Points.ToString();
		reboundLabel.text = battleInfoData.totalRebound == 0 ? "0" : battleInfoData.totalRebound.ToString();
		blockLabel.text = battleInfoData.totalBlock==0?"0":battleInfoData.totalBlock.ToString();
		assistLabel.text = battleInfoData.totalAssists == 0 ? "0" : battleInfoData.totalAssists.ToString();
		stealLabel.text = battleInfoData.totalSteal == 0 ? "0" : battleInfoData.totalSteal.ToString();
		floorballLabel.text = battleInfoData.totalFloorball == 0 ? "0" : battleInfoData.totalFloorball.ToString();

		allGamesLabel.text = string.Format(LocalizationManager.GetTranslation("USERINFO15"), battleInfoData.totalGames == 0 ? "0" : battleInfoData.totalGames.ToString());

		winAndLoseLabel.text =string.Format(LocalizationManager.GetTranslation("REGULARINFO6"),battleInfoData.totalWin , battleInfoData.totalLose);
		// Zero games gives 0 instead of dividing by zero. For example, 10 wins out of 20 gives
		// 0.5, which shows "50%" and half fills rateImg.
		float winRate = battleInfoData.totalGames == 0 ? 0f : (float)battleInfoData.totalWin / (float)battleInfoData.totalGames;
		sucRateLabel.text = (winRate * 100f).ToString()+"%";
		rateImg.fillAmount = winRate;
	}


	/// <summary>
	/// The selected tab shows its check mark and contents and hides its background; every other tab
	/// gets the reverse. Null check marks, backgrounds and contents are skipped.
	/// </summary>
	void SetTab(int index)
	{
		for (int i = 0; i < tabDatas.Length; i++)
		{
			bool s = index == i ? true : false;
			if (tabDatas[i].CheckMark != null)
			{
				tabDatas[i].CheckMark.SetActive(s);
			}
			if (tabDatas[i].BackGround != null)
			{
				tabDatas[i].BackGround.SetActive(!s);
			}
			for(int j=0;j<tabDatas[i].Contents.Length;j++)
			{
				if (tabDatas[i].Contents[j] != null)
				{
					tabDatas[i].Contents[j].SetActive(s);
				}
			}
		}
	}

	/// <summary>
	/// Activates the panel because the four-argument ShowFriendInfo relies on this call to make it
	/// visible.
	/// </summary>
	public void ClickTab1()
	{
		gameObject.SetActive(true);

		tabIndex = 0;
		SetTab(tabIndex);
		titleLabel.text = LocalizationManager.GetTranslation("USERINFO_"+tabIndex);

        UpdateSeason();
		UpdateBaseInfoUI();
        UpdateFrequentHerosUI();
	}

	/// <summary>
	/// Only the statistics labels are refreshed; base info and heroes keep what ClickTab1 drew.
	/// </summary>
	public void ClickTab2()
	{
		tabIndex = 1;
		SetTab(tabIndex);
		titleLabel.text = LocalizationManager.GetTranslation("USERINFO_"+tabIndex);
		UpdateBattleInfo();
	}


	//改名
	public void ClickChangeName()
	{
		changeName.ChangeName();
	}


	//换头像
	public void ClickChangeHead()
	{
	}


	public void OnChangeHead()
	{
		changeUserHead.ShowUserHead();
	}

    public void CloseObj()
    {
		gameObject.SetActive(false);
    }
}
