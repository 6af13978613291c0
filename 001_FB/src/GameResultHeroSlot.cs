/*
 * Fills one row of the post-game result table for a single player. SetData stores the row's stats
 * and optional callbacks, then UpdateUI does the drawing. It loads the head and position icons and
 * writes each stat through SetLableMax against the match-wide column maxima from
 * FE_GameResult.instance. It also picks an MVP or normal background, decides whether the
 * add-friend and chat buttons appear, and picks an own-player, partner or enemy background. The
 * chat button passes this transform and the OnClickBad/OnClickGood handlers to the owner's
 * afterCall, which positions the chat panel; OnCloseChatPanel puts the panel back where Start
 * found it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using I2.Loc;

public class GameResultHeroSlot : MonoBehaviour
{
	public Text playerName;
	public Text score;
	public Text bankbord;
	public Text assists;
	public Text steal;
	public Text block;
	public Text txt_twoShot;
	public Text threeshot;
	public Text loose;
	public Text grade;
    [SerializeField]
    public Image heroIcon;
    [SerializeField]
    public Image PositionImg;

    public GameObject friendBtn;
	public GameObject chatBtn;
	public GameObject chatPanelObj;
    
	public Image evaluateImg;

	public GameObject myPlayerBG;
	public GameObject myPartnerBG;
	public GameObject enemyBG;
    public GameObject mvpBG;
    public GameObject normalBG;
    
    public Image img_heroICON;

    /// <summary>
    /// Row data from the last SetData call; every click handler reads uid from it, so they rely on
    /// SetData having run first.
    /// </summary>
    private GameResultHeroSlotData data;
	/// <summary>
	/// Only ever incremented in SetLableMax, so it accumulates across repeated SetData calls on the
	/// same slot.
	/// </summary>
	private int maxCount;

	private bool isMechine;
    bool isMyTeam;
	private System.Action callback;
	/// <summary>
	/// Captured in Start and restored by OnCloseChatPanel after afterCall has moved the panel
	/// elsewhere.
	/// </summary>
	private Vector3 beginPos;
	/// <summary>
	/// Receives this slot's transform, a vertical offset, then the bad and good rating handlers, in
	/// that order.
	/// </summary>
	private System.Action<Transform,float,System.Action,System.Action> afterCall;
	/// <summary>
	/// Given a uid, answers whether that player is on the viewer's team; when it is null every row
	/// is drawn as an enemy.
	/// </summary>
	private System.Func<int,bool> checkCall;

	public class Tutorial_ResultData
	{
		public List<string> plays;
		public Tutorial_ResultData(){}
	}

	public class  GameResultHeroSlotData {

		public int uid; // add for add friend
		public int charID;
		public string headIcon;
		public string playerName;
		public int model;       // 模型
		public int score;       // 单双分
		public int three_score; // 三分
		public int total_score; // 总分
		public int rebound; // 篮板
		public int assists; // 助攻
		public int steal;   // 抢断
		public int block;   // 盖帽
		public int dribble; // 带球得分
		public int loose;   // 失误
		public int dunk;   // 扣篮次数
        public double grade; //评分
		public int addexp;  // 增加的经验
		public int level;   // 等级
        public int team;// 队伍 0 己方 1 地方
        public int isMVP;//是否是MVP

		public bool isMechine = true;
        public bool isControl; //是否是被玩家操控的

        public int twoPointTry; //两分命中
        public int threePointTry; //三分命中

        public float attack_evaluation_score;
        public float assort_evaluation_score; //全场
        public float guard_evaluation_score;


    }

	void Start ()
	{
		// Recorded before any chat click can reparent or move the panel, so closing can return it
		// to this spot.
		beginPos = chatPanelObj.transform.localPosition;
	}

	/// <summary>
	/// Only data_ is required. Everything is stored before UpdateUI runs because UpdateUI reads
	/// checkCall and invokes callback.
	/// </summary>
	public void SetData(GameResultHeroSlotData data_,bool isMechine_ = false,System.Action _callback = null,System.Action<Transform,float,System.Action,System.Action> _afterCall = null,System.Func<int,bool> _checkCall = null)
	{
		data = data_;
		isMechine = isMechine_;
		callback = _callback;
		afterCall = _afterCall; 
		checkCall = _checkCall;
		UpdateUI ();
	}

	void UpdateUI()
	{
       
        // The stored charID goes through GetIDByLastID to find the skin; the skin's playerID then
        // finds the character whose position picks the position icon.
        SkinData skin= CharacterDataManager.skinList.Find(x => x.id == CharacterDataManager.instance.GetIDByLastID(data.charID));
        CharacterData character = CharacterDataManager.characterList.Find(
                (CharacterData character1)
               =>(character1.characterID == skin.playerID));

        heroIcon.sprite = AssetBundleLoader.LoadSprite( string.Format("assets/fbshare/images/headicon/Player_{0}.png", skin.id));
        // The score column shows total_score while the two-point column shows data.score; each is
        // compared with the match maximum for its own column.
        SetLableMax (score, data.total_score, FE_GameResult.instance.GetPlayMaxScore ());
        SetLableMax(txt_twoShot, data.score, FE_GameResult.instance.GetPlayMaxTwoScore());
        SetLableMax (threeshot, data.three_score, FE_GameResult.instance.GetPlayMaxThreeScore ());
		SetLableMax (steal, data.steal, FE_GameResult.instance.GetPlayMaxStealScore ());
		SetLableMax (block, data.block, FE_GameResult.instance.GetPlayMaxBlockScore ());
		SetLableMax (bankbord, data.rebound, FE_GameResult.instance.GetPlayMaxReboundScore());
		SetLableMax (assists, data.assists, FE_GameResult.instance.GetPlayMaxAssist ());
		SetLableMax (loose, data.loose, FE_GameResult.instance.GetPlayMaxLoose());
        
        PositionImg.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/MetalUI/Position_{0}.png", character.position.ToUpper()));


        var tmp = (StringJoiner)string.Empty;
        tmp = data.playerName;
        playerName.text = tmp;

        if (grade != null)
        {
            // One decimal place, so a grade of 7.26 shows as "7.3".
            grade.text = data.grade.ToString("0.0");
        }
        // Both backgrounds are hidden first and then the one matching isMVP is shown, so a reused
        // slot does not keep the previous row's look.
        if (mvpBG != null && mvpBG.activeSelf == true)
        {
            mvpBG.SetActive(false);
        }
        if (normalBG != null && normalBG.activeSelf == true)
        {
            normalBG.SetActive(false);
        }

        if (data.isMVP == 1)
        {
            if (mvpBG != null && mvpBG.activeSelf == false)
            {
                mvpBG.SetActive(true);
            }
        }
        else
        {
            if (normalBG != null && normalBG.activeSelf == false)
            {
                normalBG.SetActive(true);
            }
        }

        bool isAddFriendBtn = false;
		bool isChatBtn = false;
        


        // In these two modes both buttons also need isControl, so rows for players not under
        // player control get neither button. In other modes any positive uid other than the
        // viewer's own qualifies.
        if (FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_3ON3_AI4 || FBLobby2Game.Instance.gameMode == FBLobby2Game.GameMode.MULTI_2ON2_AI2)
        {
			isAddFriendBtn = data.uid > 0
				       && !UsersDataManager.instance.IsFriend (data.uid) 
				       && data.uid != UsersDataManager.instance.playUserData.uid
				       && data.isControl;

			isChatBtn =  data.uid > 0 
				     && data.uid != UsersDataManager.instance.playUserData.uid 
				     && data.isControl;
		} 
		else 
        {
			isAddFriendBtn = data.uid > 0 
					       && !UsersDataManager.instance.IsFriend(data.uid) 
					       && data.uid != UsersDataManager.instance.playUserData.uid;

			isChatBtn = data.uid > 0 
				    && data.uid != UsersDataManager.instance.playUserData.uid;
		}

		if(friendBtn != null)
			friendBtn.SetActive (isAddFriendBtn);

		if (chatBtn != null)
			chatBtn.SetActive (isChatBtn);

		// Same reset-then-show pattern as the MVP backgrounds, applied to the team backgrounds.
		if (myPlayerBG != null && myPlayerBG.activeSelf == true)
        {
			myPlayerBG.SetActive (false);
		}
		if (myPartnerBG != null && myPartnerBG.activeSelf == true)
        {
			myPartnerBG.SetActive (false);
		}
		if (enemyBG != null && enemyBG.activeSelf == true)
        {
			enemyBG.SetActive (false);
		}
        // Stored in a field because OnClickChat later uses it to choose the panel offset.
        isMyTeam = checkCall != null && checkCall (data.uid);

		if (isMyTeam)
        {
            // Own row versus partner row is decided by comparing display names, not uids; the two
            // flags are always opposites.
            bool isMyPlayer = data.playerName == UsersDataManager.instance.playUserData.userName;
			bool isMyPartner = data.playerName != UsersDataManager.instance.playUserData.userName;

			if (isMyPlayer && myPlayerBG != null && myPlayerBG.activeSelf == false) {
				myPlayerBG.SetActive (true);
			}
			if (isMyPartner && myPartnerBG != null && myPartnerBG.activeSelf == false) {
				myPartnerBG.SetActive (true);
			}
		} 
		else
        {
			if (enemyBG != null && enemyBG.activeSelf == false) {
				enemyBG.SetActive (true);
			}
		}

        // Runs only after the whole row has been drawn.
        if (callback != null) {
			callback ();
		}
	}

	/// <summary>
	/// Returns early for existing friends. Otherwise it hides the button before sending, so the
	/// request cannot be repeated from this row. For uid 42 the parameter becomes "&amp;fuid=42".
	/// On success a localized floating message appears only if the lobby effect pool exists.
	/// </summary>
	public void OnAddFriend(){
		if (UsersDataManager.instance.IsFriend (data.uid))
			return;
 
		if (friendBtn != null && friendBtn.activeSelf == true) {
			friendBtn.SetActive (false);
		}

		if (data.uid > 0) {

			string param = "&fuid=";
			param += data.uid;

			HttpModule.instance.ApplyFriend(
				UsersDataManager.instance.playUserData.sid,
				param,
				null,
				new CHSocket.CallBackData(
					delegate(string content) {
						if(FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null){
							FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(
								LocalizationManager.GetTranslation ("ADDFRIEND3"));
						}
					}));
		}
	}

	/// <summary>
	/// Shows the first evaluation icon and hides the chat button so the row cannot be rated again.
	/// It then closes the panel and sends GAME_RESULT_ASSIST feedback for this uid.
	/// </summary>
	public void OnClickGood()
    {
        if (evaluateImg != null)
        {
            evaluateImg.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/result/match_gameResult_icon_01.png");
            if (evaluateImg.gameObject.activeSelf == false)
            {
                evaluateImg.gameObject.SetActive(true);
            }
        }

        if (chatBtn != null && chatBtn.activeSelf == true) {
			chatBtn.SetActive (false);
		}

		OnCloseChatPanel ();
		HttpModule.instance.SetBattleFeedback (data.uid, (int)BattleFeedbackType.GAME_RESULT_ASSIST);
	}

	/// <summary>
	/// Mirror of OnClickGood using the second evaluation icon and GAME_RESULT_BOTHER feedback.
	/// </summary>
	public void OnClickBad()
    {
        if (evaluateImg != null)
        {
            evaluateImg.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/result/match_gameResult_icon_02.png");
            if (evaluateImg.gameObject.activeSelf == false)
            {
                evaluateImg.gameObject.SetActive(true);
            }
        }

        if (chatBtn != null && chatBtn.activeSelf == true) {
			chatBtn.SetActive (false);
		}

		OnCloseChatPanel ();
		HttpModule.instance.SetBattleFeedback (data.uid, (int)BattleFeedbackType.GAME_RESULT_BOTHER);
	}

	/// <summary>
	/// Does nothing without afterCall. The offset is 108 for own-team rows and -156 for others; how
	/// it is applied is left to afterCall.
	/// </summary>
	public void OnClickChat()
    {
		if (afterCall != null) {
			float deltaHeight = 0f;
			if(isMyTeam){
				deltaHeight = 108f;
			}else{
				deltaHeight = -156f;
			}
			afterCall (this.transform,deltaHeight, OnClickBad, OnClickGood);
		}
	}

	/// <summary>
	/// Reparents the panel back under this slot, restores its start position, and moves it to the
	/// last sibling so it draws above the slot's other children before hiding it.
	/// </summary>
	public void OnCloseChatPanel()
    {
		if (chatPanelObj != null) {
			chatPanelObj.transform.SetParent (this.transform);
			chatPanelObj.transform.localPosition = beginPos;
			chatPanelObj.transform.SetAsLastSibling ();
			if (chatPanelObj.activeSelf == true) {
				chatPanelObj.SetActive (false);
			}
		}
	}

	/// <summary>
	/// A zero max never highlights, so a column where everyone has 0 stays white. Otherwise a value
	/// equal to max gets the fixed highlight color and its transform is queued on the result
	/// screen's aniEffectList. Ties are all highlighted: two players with 12 rebounds when the max
	/// is 12 both light up.
	/// </summary>
	public void SetLableMax(Text txt, int num, int max)
    {
		if (max != 0)
        {
			if (num == max)
            {
				if (txt != null) {
					txt.text = num.ToString ();
					txt.color = new Color (0f, 0.88235295f, 0.9882353f, 1f);
					if (FE_GameResult.instance != null) {
						maxCount++;
						FE_GameResult.instance.normalResult.ResultHeroInfo.aniEffectList.Add (txt.transform);
					}
				}
			}
            else
            {
				if (txt != null) {
					txt.color = Color.white;
					txt.text = num.ToString ();
				}
			}
		}
        else
        {
            if (txt != null)
            {
                txt.color = Color.white;
                txt.text = num.ToString();
            }
        }
    }

	/// <summary>
	/// Clears afterCall, so the chat button does nothing after re-enabling until SetData supplies a
	/// new one.
	/// </summary>
	void OnDisable(){
		if (afterCall != null) {
			afterCall = null;
		}
		
	}
}
