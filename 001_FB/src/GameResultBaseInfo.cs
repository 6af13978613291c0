/*
 * Drives the match result screen: it writes each score as two digits, plays a win or loss effect
 * and sound, places hero slots so the local player's side fills the first slots, and toggles the
 * back, next and share buttons. All values come from FE_GameResult.instance's result loader, and
 * both ShowBaseInfo and the multi-user level reply lead into UpdateUI. Sharing runs UpdateShareUI,
 * then a full-screen capture, then a share popup; an End_Share message later restores the buttons
 * through EndShare. GameResultEvaluate is the rating popup that hero slots open through
 * ShowResultEvaluate, and it keeps one step callback and one good callback until it closes.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class GameResultBaseInfo : View {
    public GameResultHeroSlot[] GameResultHeroSlots;
    public Text HomeScore1;
    public Text HomeScore2;
    public Text AwayScore1;
    public Text AwayScore2;
    public Transform resultTran;
    public GameObject resultinfo;
    public GameObject resultpanel;
    public GameObject obj_btn1;
    public GameObject obj_backBtn;
    public GameObject obj_saveBtn;
    public GameObject obj_nextBtn;
    public GameResultEvaluate resultEvaluate;
    private int HomeScore;
    private int AwayScore;
    private List<MutilUsersLevelData> usersDataList;
    private GameObject obj_DownNumTip;
    private bool isGoNext = false;
    public static int left_time = 15;

    /// <summary>
    /// Builds a fresh list on each read, so Awake and OnDestroy pass equal but distinct lists, each
    /// naming only the End_Share message.
    /// </summary>
    private List<string> MessageList
    {
        get { return new List<string>() { "End_Share"}; }
    }

    #region Photo Share
    public GameObject obj_shareBtn;
    public GameObject obj_share;
    public Image img_userIcon;
    public Image img_userFrame;
    public RawImage img_qrcode;
    public Text txt_userName;

    /// <summary>
    /// Parses the multi-user level reply into usersDataList and then redraws the view.
    /// </summary>
    void OnSuccesssGetMultilInfo(string content)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // reply that arrives after this view is destroyed is dropped here.
        if (this == null)
        {
            return;
        }
        // The list is replaced rather than appended to, so each reply fully defines the levels
        // that GetMutilLvelDataByUID can find.
        usersDataList = new List<MutilUsersLevelData>();
        JsonReader jsonReader = new JsonReader(content);

        while (jsonReader.Read())
        {
            // The first property token starts the inner scan, which reads on until the end of the
            // array that follows it.
            if (JsonUtil.IsPropertyToken(jsonReader))
            {
                MutilUsersLevelData user = null;
                while (jsonReader.Read())
                {
                    if (JsonUtil.IsArrayEndToken(jsonReader))
                    {
                        break;
                    }
                    // An object start opens a new record and an object end appends it. For
                    // example, [{"uid":5,"playerid":2,"level":3}] yields one entry with those
                    // three values, and other property names are ignored.
                    if (JsonUtil.IsObjectStartToken(jsonReader))
                    {
                        user = new MutilUsersLevelData();
                        continue;
                    }
                    if (JsonUtil.IsObjectEndToken(jsonReader))
                    {
                        usersDataList.Add(user);
                        continue;
                    }
                    if (JsonUtil.IsPropertyToken(jsonReader))
                    {
                        if (JsonUtil.IsPropertyName(jsonReader, "uid"))
                        {
                            user.uid = JsonUtil.GetValueInt(jsonReader);
                            continue;
                        }
                        if (JsonUtil.IsPropertyName(jsonReader, "playerid"))
                        {
                            user.playerID = JsonUtil.GetValueInt(jsonReader);
                            continue;
                        }
                        if (JsonUtil.IsPropertyName(jsonReader, "level"))
                        {
                            user.level = JsonUtil.GetValueInt(jsonReader);
                            continue;
                        }
                    }
                }
            }
        }

        UpdateUI();
    }

    /// <summary>
    /// Maps the character id to a player id, then scans usersDataList for the entry whose uid and
    /// player id both match and returns its level, or 0 when none matches. It reads the list filled
    /// by OnSuccesssGetMultilInfo, so that reply must be parsed first.
    /// </summary>
    public int GetMutilLvelDataByUID(int uid, int charID)
    {
        int playerID = CharacterDataManager.instance.GetPlayerIdByModelId(charID);
        for (int i = 0; i < usersDataList.Count; i++)
        {
            MutilUsersLevelData tmpUser = usersDataList[i];
            if (tmpUser.uid == uid && tmpUser.playerID == playerID)
            {
                return tmpUser.level;
            }
        }
        return 0;
    }

    /// <summary>
    /// Starts the fade-in and fade-out tweens together; only the fade-in's completion callback
    /// shows the hero info on the normal result view.
    /// </summary>
    public void OnNext()
    {
        CommonFunc.HOTweenRestartById("GameResultFadeIn", null, null, () => {
            FE_GameResult.instance.normalResult.OnShowHeroInfo();
        }, this);

        CommonFunc.HOTweenRestartById("GameResultFadeOut", null, null, null);
    }

    public override void OnMessage(IMessage message)
    {
        base.OnMessage(message);

        var name = message.Name;
        var body = message.Body;
        switch (name)
        {
            case "End_Share":
                // The body is unboxed as bool, so a message carrying any other body type throws
                // InvalidCastException.
                EndShare((bool)body);
                break;
        }
    }

    private void Awake()
    {
        // Caches the ResultPanel/Text child that Guide_StopNextStep later hides. Find returns null
        // if the path is missing, and reading .gameObject would then throw.
        obj_DownNumTip = transform.Find("ResultPanel/Text").gameObject;
        // Routes GoodBattleNotice match messages to OnSuccessThumbUp.
        CHFuncSocket.instance.AddMatchSocketMsg(CHFuncSocket.MatchStatusKey.GoodBattleNotice, null, OnSuccessThumbUp, null);
        // Removing before registering keeps this view listed at most once for End_Share.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
    }

    

    private void OnDestroy()
    {
        RemoveMessage(this, MessageList);
    }

    /// <summary>
    /// Activates the view and its panels, restarts the entry tween and redraws. The share button
    /// shows only when FindFunTag reports false for Function_Share.
    /// </summary>
    public void ShowBaseInfo(params object[] _params)
    {
        gameObject.SetActive(true);
        resultinfo.SetActive(true);
        resultpanel.SetActive(true);
        CommonFunc.HOTweenRestartById("GameResultIn", null, null, null);

        obj_shareBtn.SetActive(!CommonData.FindFunTag(FunTag.Function_Share));
        UpdateUI();
    }

    /// <summary>
    /// Rebuilds the whole display from the loader. It runs from ShowBaseInfo and again when level
    /// data arrives, and each run loads and instantiates another effect and plays a clip.
    /// </summary>
    private void UpdateUI()
    {
        HomeScore = FE_GameResult.instance.ResultDataLoader.homeScore;
        AwayScore = FE_GameResult.instance.ResultDataLoader.awayScore;

        #region 更新比分
        // Each score fills two digit texts: 7 becomes 0 and 7, and 12 becomes 1 and 2. A score of
        // three or more characters leaves both texts as they were.
        string scoer0 = HomeScore.ToString();
        if (scoer0.Length == 1)
        {
            HomeScore1.text = "0";
            HomeScore2.text = scoer0;
        }
        else if (scoer0.Length == 2)
        {
            HomeScore1.text = scoer0[0].ToString();
            HomeScore2.text = scoer0[1].ToString();
        }

        string scoer1 = AwayScore.ToString();
        if (scoer1.Length == 1)
        {
            AwayScore1.text = "0";
            AwayScore2.text = scoer1;
        }
        else if (scoer1.Length == 2)
        {
            AwayScore1.text = scoer1[0].ToString();
            AwayScore2.text = scoer1[1].ToString();
        }
        #endregion
        #region 显示胜负特效
        string path = string.Empty;
        // Only a result of 1 counts as a win; every other value takes the failed effect and the
        // BattleLose clip.
        if (FE_GameResult.instance.ResultDataLoader.GetGameResult() == 1)
        {
            path = "assets/fblobby/res/effect/Result_Win.prefab";
            SingletonMono<AudioManager>.Instance.PlayClip("BattleWin");
        }            
        else
        {
            path = "assets/fblobby/res/effect/Result_Failed.prefab";
            SingletonMono<AudioManager>.Instance.PlayClip("BattleLose");
        }

        // The prefab loads asynchronously. The callback parents the first loaded object under
        // resultTran at unit scale and zero local position, and does nothing when nothing loaded.
        AssetBundleLoader.LoadPrefab(path, (objs) => {
            if (objs != null && objs.Length > 0)
            {
                GameObject effectObj = Instantiate(objs[0]) as GameObject;
                effectObj.transform.SetParent(resultTran);
                effectObj.transform.localScale = Vector3.one;
                effectObj.transform.localPosition = Vector3.zero;
            }
        });
        #endregion
        #region Show hero result info and navigation buttons
        ShowHeroResultInfo();
        // The back button and obj_btn1 are never shown together; canBack picks which one is
        // visible.
        obj_backBtn.SetActive(FE_GameResult.instance.ResultDataLoader.canBack);
        obj_btn1.SetActive(!FE_GameResult.instance.ResultDataLoader.canBack);
        #endregion

        // Resets the share state, so the share overlay starts hidden and the next button starts
        // visible.
        EndShare(false);
        obj_saveBtn.gameObject.SetActive(false);

    }
    /// <summary>
    /// Hides every slot first, so no slot from an earlier layout stays visible, then fills slots by
    /// hero count (1, 2, 4 or 6); any other count leaves every slot hidden. Each filled slot
    /// receives ShowResultEvaluate and IsMyTeam as callbacks.
    /// </summary>
    void ShowHeroResultInfo()
    {
        for (int i = 0; i < GameResultHeroSlots.Length; i++)
        {
            if (GameResultHeroSlots[i].gameObject.activeSelf)
            {
                GameResultHeroSlots[i].gameObject.SetActive(false);
            }
        }
        // With one hero, the local player's hero goes to slot 0 and anyone else's goes to slot 3.
        if (FE_GameResult.instance.resultDataLoader.Herolist.Count == 1)
        {
            GameResultHeroSlot.GameResultHeroSlotData item = FE_GameResult.instance.resultDataLoader.Herolist[0];
            if (item != null)
            {
                if (item.uid == UsersDataManager.instance.playUserData.uid)
                {
                    GameResultHeroSlots[0].gameObject.SetActive(true);
                    GameResultHeroSlots[0].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                }
                else
                {
                    GameResultHeroSlots[3].gameObject.SetActive(true);
                    GameResultHeroSlots[3].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                }
            }
        }
        else if (FE_GameResult.instance.resultDataLoader.Herolist.Count == 2)
        {
            GameResultHeroSlot.GameResultHeroSlotData item1 = FE_GameResult.instance.resultDataLoader.Herolist[0];
            GameResultHeroSlot.GameResultHeroSlotData item2 = FE_GameResult.instance.resultDataLoader.Herolist[1];
            if (item1 != null && item2 != null)
            {
                GameResultHeroSlots[0].gameObject.SetActive(true);
                GameResultHeroSlots[3].gameObject.SetActive(true);
                // With two heroes, the local player's hero takes slot 0 and the other takes slot
                // 3, whichever order the list holds them in.
                if (item1.uid == UsersDataManager.instance.playUserData.uid && item2.uid != UsersDataManager.instance.playUserData.uid)
                {
                    GameResultHeroSlots[0].SetData(item1, false, null, ShowResultEvaluate, IsMyTeam);
                    GameResultHeroSlots[3].SetData(item2, false, null, ShowResultEvaluate, IsMyTeam);
                }
                else if (item1.uid != UsersDataManager.instance.playUserData.uid && item2.uid == UsersDataManager.instance.playUserData.uid)
                {
                    GameResultHeroSlots[0].SetData(item2, false, null, ShowResultEvaluate, IsMyTeam);
                    GameResultHeroSlots[3].SetData(item1, false, null, ShowResultEvaluate, IsMyTeam);
                }
            }
        }
        //六星的6个位置全都用，如果我是红队（0-2）则保持顺序不变，
        //如果我在蓝队，那么GameResultHeroSlots中的0位和3位对换位置 1 / 4 ,2 / 5
        else if (FE_GameResult.instance.resultDataLoader.Herolist.Count == 6)
        {
            //标记我在第几个位置
            int index = -1;
            // Finds the local player's position in the list. If the player is absent, index stays
            // -1 and no slot is filled.
            for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
            {
                GameResultHeroSlot.GameResultHeroSlotData item = FE_GameResult.instance.resultDataLoader.Herolist[i];
                if (item.uid == UsersDataManager.instance.playUserData.uid)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                if (index < 3)
                {
                    for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
                    {
                        GameResultHeroSlot.GameResultHeroSlotData item = FE_GameResult.instance.resultDataLoader.Herolist[i];
                        GameResultHeroSlots[i].gameObject.SetActive(true);
                        GameResultHeroSlots[i].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                    }
                }
                else
                {
                    // For a player at index 3 to 5, 'left' collects entries 3 to 5 and 'right'
                    // collects 0 to 2, so the merged order 3,4,5,0,1,2 fills slots 0 to 5.
                    List<GameResultHeroSlot.GameResultHeroSlotData> left = new List<GameResultHeroSlot.GameResultHeroSlotData>();
                    List<GameResultHeroSlot.GameResultHeroSlotData> right = new List<GameResultHeroSlot.GameResultHeroSlotData>();
                    for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
                    {
                        if (i < 3)
                        {
                            right.Add(FE_GameResult.instance.resultDataLoader.Herolist[i]);
                        }
                        else
                        {
                            left.Add(FE_GameResult.instance.resultDataLoader.Herolist[i]);
                        }
                    }
                    left.AddRange(right);
                    for (int i = 0; i < left.Count; i++)
                    {
                        GameResultHeroSlot.GameResultHeroSlotData item = left[i];
                        GameResultHeroSlots[i].gameObject.SetActive(true);
                        GameResultHeroSlots[i].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                    }
                    left = null;
                    right = null;
                }
            }
        }
        //4星的4个位置全都用，如果我是红队（0-1）则保持顺序不变，
        //如果我在蓝队，那么GameResultHeroSlots中的跳过2，变成 0,1,3,4
        else if (FE_GameResult.instance.resultDataLoader.Herolist.Count == 4)
        {
            //标记我在第几个位置
            int index = -1;
            for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
            {
                GameResultHeroSlot.GameResultHeroSlotData item = FE_GameResult.instance.resultDataLoader.Herolist[i];
                if (item.uid == UsersDataManager.instance.playUserData.uid)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                if (index < 2)
                {
                    // Entries 0 and 1 take slots 0 and 1, while entries 2 and 3 shift by one into
                    // slots 3 and 4, leaving slot 2 hidden.
                    for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
                    {
                        GameResultHeroSlot.GameResultHeroSlotData item = FE_GameResult.instance.resultDataLoader.Herolist[i];
                        if (i < 2)
                        {
                            GameResultHeroSlots[i].gameObject.SetActive(true);
                            GameResultHeroSlots[i].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                        }
                        else
                        {
                            GameResultHeroSlots[i + 1].gameObject.SetActive(true);
                            GameResultHeroSlots[i + 1].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                        }
                    }
                }
                else
                {
                    // For a player at index 2 or 3, the merged order 2,3,0,1 goes into slots 0, 1,
                    // 3 and 4.
                    List<GameResultHeroSlot.GameResultHeroSlotData> left = new List<GameResultHeroSlot.GameResultHeroSlotData>();
                    List<GameResultHeroSlot.GameResultHeroSlotData> right = new List<GameResultHeroSlot.GameResultHeroSlotData>();
                    for (int i = 0; i < FE_GameResult.instance.resultDataLoader.Herolist.Count; i++)
                    {
                        if (i < 2)
                        {
                            right.Add(FE_GameResult.instance.resultDataLoader.Herolist[i]);
                        }
                        else
                        {
                            left.Add(FE_GameResult.instance.resultDataLoader.Herolist[i]);
                        }
                    }
                    left.AddRange(right);
                    for (int i = 0; i < left.Count; i++)
                    {
                        GameResultHeroSlot.GameResultHeroSlotData item = left[i];
                        if (i < 2)
                        {
                            GameResultHeroSlots[i].gameObject.SetActive(true);
                            GameResultHeroSlots[i].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                        }
                        else
                        {
                            GameResultHeroSlots[i + 1].gameObject.SetActive(true);
                            GameResultHeroSlots[i + 1].SetData(item, false, null, ShowResultEvaluate, IsMyTeam);
                        }
                    }
                    left = null;
                    right = null;
                }
            }
        }

    }
    #endregion

    private void OnEnable()
    {
    }

    #region 点赞成功牌子显示。已开启Battle_Notice这个kset才会有返回
    /// <summary>
    /// Reads detail.name from the first element of the reply and shows the localized ThumbUp text,
    /// formatted with that name, as a floating effect with a 0.5 argument. Nothing shows when the
    /// name is empty, the view is inactive or the effect pool is missing.
    /// </summary>
    private void OnSuccessThumbUp(string content)
    {
        //已开启Battle_Notice这个kset才会有返回
        try
        {
            JsonData jsonData = JsonMapper.ToObject(content);
            if (CommonFunc.CheckJsonDataHasKey(jsonData[0], "detail"))
            {
                JsonData detailData = CommonFunc.ParseJsonData(jsonData[0], "detail");
                if (CommonFunc.CheckJsonDataHasKey(detailData, "name"))
                {
                    string headTypeName = CommonFunc.ParseStringFromJsonData(detailData, "name");
                    if (!string.IsNullOrEmpty(headTypeName) && gameObject.activeSelf && FEGameMainUIStart.Instance != null && FEGameMainUIStart.Instance.EffectPool != null)
                    {
                        FEGameMainUIStart.Instance.EffectPool.OnClickShowFloatingEffect(
                            string.Format(I2.Loc.LocalizationManager.GetTranslation("ThumbUp"), headTypeName),
                            0.5f);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Any parse or lookup failure in the reply is logged here instead of being thrown to
            // the socket caller.
            Debug.Log("GoodBattleNotice exception: " + e.Message);
        }
    }

    #endregion

    #region 评价部分

    #region 多人赛英雄点赞 

    /// <summary>
    /// Each hero slot calls this to open the rating popup, passing its transform, an offset and its
    /// callbacks. It does nothing when resultEvaluate is unassigned.
    /// </summary>
    public void ShowResultEvaluate(Transform root, float offset, Action step, Action good)
    {
        if (resultEvaluate != null)
        {
            resultEvaluate.ShowEvaluate(root, offset, step, good);
        }
    }

    /// <summary>
    /// Compares the team field of the local player's hero entry with that of the entry whose uid
    /// matches. A null or empty hero list throws.
    /// </summary>
    public bool IsMyTeam(int uid)
    {
        var heroes = FE_GameResult.instance.resultDataLoader.Herolist;
        if (heroes == null || heroes.Count <= 0)
        {
            throw new Exception("GameResult datas is wrong!");
        }
        var data = heroes.Find((one) => one.uid == UsersDataManager.instance.playUserData.uid);
        var team = data.team;
        var other_data = heroes.Find((one) => one.uid == uid);
        var others_team = other_data.team;
        return team == others_team;
    }
    #endregion

    #endregion
    /// <summary>
    /// 点击叉关掉父界面Back界面
    /// </summary>
    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 停止下一步方法
    /// </summary>
    public void Guide_StopNextStep()
    {
        Debug.Log(" ------------------ 执行了？");
        isGoNext = true;
        obj_DownNumTip.SetActive(false);
    }
    #region Photo Share
    public void OnShare()
    {
        //截分享呈现的区域
        UpdateShareUI();
        // UpdateShareUI must run before the capture so the shot holds the share overlay without
        // the buttons; the rect spans the whole screen.
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        // The capture is written to Shot4Share.jpg under persistentDataPath, and the completion
        // callback opens the share popup on that same path.
        StartCoroutine(CommonFunc.CaptureByRect(Application.persistentDataPath + "/Shot4Share.jpg",
            CommonFunc.CreateTexture2D(rect), rect, () =>
            {
                FEPOPWINMgr.ShowPOPWin(new ShareWinContext(Application.persistentDataPath + "/Shot4Share.jpg"));
           
            }));
    }

    /// <summary>
    /// Hides the share, save and next buttons, then fills the overlay with the local user's icon,
    /// head frame, a generated QR code and name before showing it.
    /// </summary>
    void UpdateShareUI()
    {
        obj_shareBtn.SetActive(false);
        obj_saveBtn.SetActive(false);
        obj_nextBtn.SetActive(false);
        img_userIcon.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", UsersDataManager.instance.GetHeadIconID(UsersDataManager.instance.headID)));
        CommonFunc.LoadHeadFrame(img_userFrame, UsersDataManager.instance.headFrame);
        img_qrcode.texture = CommonFunc.CreateQRCode();
        txt_userName.text = UsersDataManager.instance.playUserData.userName;
        //显示share信息
        obj_share.SetActive(true);
    }

    /// <summary>
    /// Undoes UpdateShareUI: it hides the overlay, restores the share button under the same
    /// Function_Share rule as ShowBaseInfo, and shows the next button.
    /// </summary>
    void EndShare(bool isSuccess)
    {
        obj_share.SetActive(false);
        obj_shareBtn.SetActive(!CommonData.FindFunTag(FunTag.Function_Share));
        obj_nextBtn.SetActive(true);
    }
    #endregion
#region 是（弹窗弹出之后按回退能回来） Back
    /// <summary>
    /// Plays the fade-in tween and pops the current UI context once the tween completes.
    /// </summary>
    public void OnClickBack()
    {
        CommonFunc.HOTweenRestartById("GameResultFadeIn", null, null, () =>
        {
            UIContextMgr.Pop();
        }, this);
    }
    #endregion


    /// <summary>
    /// One record of the multi-user level reply; GetMutilLvelDataByUID matches records on uid and
    /// playerID.
    /// </summary>
    public class MutilUsersLevelData
    {
        public int uid;
        public int playerID;
        public int level;
    }
}

#region 评价组件
/// <summary>
/// Rating popup shared by all hero slots; showing it again replaces the stored callbacks.
/// </summary>
public class GameResultEvaluate : MonoBehaviour
{
    private Action stepCall = null;
    private Action goodCall = null;
    public void ShowEvaluate(Transform root, float offset, Action _stepCall = null, Action _goodCall = null)
    {
        stepCall = _stepCall;
        goodCall = _goodCall;
        transform.SetAsLastSibling();
        // SetAsLastSibling draws the popup above its siblings. The x position is fixed at 274 and
        // y follows the slot: a root y of -120 with an offset of 40 gives -80.
        transform.localPosition = new Vector3(274f, root.localPosition.y + offset, 0f);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs the stored callback, if any, then closes. Closing clears both callbacks, so one showing
    /// fires at most one of them.
    /// </summary>
    public void OnStep()
    {
        if (stepCall != null)
        {
            stepCall();
        }
        OnClose();
    }

    public void OnGood()
    {
        if (goodCall != null)
        {
            goodCall();
        }
        OnClose();
    }

    public void OnClose()
    {
        if (stepCall != null)
        {
            stepCall = null;
        }
        if (goodCall != null)
        {
            goodCall = null;
        }
        gameObject.SetActive(false);
    }
}
#endregion
