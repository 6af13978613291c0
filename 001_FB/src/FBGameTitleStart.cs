/*
 * Drives the title screen's startup. Awake writes version and channel settings into
 * PublicGameData, and Start fetches the login-server list from the channel server. The response is
 * parsed into shared static data (server list, function tags, notice, flags) and into a
 * BaseServerInfo kept in bsi. After the first parse, resources are initialized through
 * GameManager, a logo animation plays, and then the title panel is pushed with bsi. While the
 * object is enabled, a background loop fetches the same endpoint again every 10 seconds once the
 * first login is done, and re-parses it without entering the load path again. A repair path clears
 * the UI and asset bundles, then runs resource initialization again and times it for a syslog
 * report.
 */
using FB.Engine;
using Holoville.HOTween;
using LitJson;
using LuaFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FBGameTitleStart : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; DoRepair reaches Repair through it.
    /// </summary>
    public static FBGameTitleStart instance;
    public int svnNum;
    public bool isOpenLogoShow;
    public bool isGuideTest;
    public LoadView loadView;
    public LogoHoTween logoHotween;
    public GameObject obj_loadText;
    public GameObject obj_character;
    public Text txt_ver;
    public GameObject aiTrainingObj;
    public GameTitlePopWin popWin;

    /// <summary>
    /// Replaced with a new object on every parse, including the periodic refreshes; the title
    /// context keeps whichever instance existed when it was pushed.
    /// </summary>
    private BaseServerInfo bsi;
    /// <summary>
    /// Holds the refresh loop so OnDisable can stop it; null while the object is disabled.
    /// </summary>
    private Coroutine getServerCoroutine;
    /// <summary>
    /// Invoked after each successful parse, on the first fetch and on every refresh.
    /// </summary>
    private Action refreshCallBack;

    /// <summary>
    /// Falls back to the built-in default when the PlayerPrefs key has never been saved.
    /// </summary>
    public string ChannelServer
    {
        get { return PlayerPrefs.GetString("ChannelServer", "127.0.0.1:8080"); }
    }

    /// <summary>
    /// Runs before OnEnable and Start, so instance and the PublicGameData version fields are set
    /// before any fetch reads CurrentVersion.
    /// </summary>
    void Awake()
    {
        SdkU3dExternalMgr.InitSDK();
        instance = this;
        popWin.OnClose();
        MatchManager.SetIsActived(false);
        GameBaseDataInit();
        Utile.SetActiveFalse(obj_character);
    }

    void OnDestroy()
    {
        instance = null;
    }

    private void Start()
    {
        PublicGameData.firstGetServerList = true;
        BaseGameStart();
    }

    /// <summary>
    /// Each enable starts a fresh refresh loop and OnDisable stops it, so toggling the object does
    /// not leave two loops running.
    /// </summary>
    private void OnEnable()
    {
        if (!UISceneMgr.isEmpty)
        {
            UISceneMgr.instance.DestroySelef();
        }

        getServerCoroutine = StartCoroutine(RefreshServerList());
    }

    private void OnDisable()
    {
        if (getServerCoroutine != null)
        {
            StopCoroutine(getServerCoroutine);
            getServerCoroutine = null;
        }
    }

    /// <summary>
    /// SvnNumber gets the same game version string as CurrentVersion. The label shows the engine
    /// version, a dash, then the game version, so E and G give E-G.
    /// </summary>
    private void GameBaseDataInit()
    {
        PublicGameData.isOpenLogoShow = isOpenLogoShow;
        PublicGameData.ChannelServer = ChannelServer;
        PublicGameData.CurrentVersion = PatchMgr.Inst.GameVersion;
        PublicGameData.SvnNumber = PublicGameData.CurrentVersion;
        txt_ver.text = string.Format("{0}-{1}", PatchMgr.Inst.EngineVersion, PublicGameData.CurrentVersion);
    }

    void BaseGameStart()
    {
        StartCoroutine(GetServerList());
    }

    /// <summary>
    /// Both steps run from the response callback. ParseServreList catches its own exceptions, so
    /// after malformed JSON the error popup is shown and DealWithInfo still starts the load path.
    /// </summary>
    IEnumerator GetServerList()
    {
        yield return PublicGameData.GetFromChannelServer("/login_server", text =>
        {
            ParseServreList(text);
            DealWithInfo();
        }, new string[] { "client_version", PublicGameData.CurrentVersion, "mode", PatchMgr.Inst.GetChannelName() });
    }

    /// <summary>
    /// Shared by the first fetch and the periodic refresh. Each key is applied only when present,
    /// so an absent key leaves the earlier value in PublicGameData; bsi, the function-tag list and
    /// openShare are reset on every call.
    /// </summary>
    private void ParseServreList(string text)
    {
        Debug.Log(text);
        try
        {
            bsi = new BaseServerInfo();

            JsonData data = JsonMapper.ToObject(text);
            if (data != null)
            {
                if (CommonFunc.CheckJsonDataHasKey(data, "research_url"))
                {
                    string researchURLs = CommonFunc.ParseStringFromJsonData(data, "research_url");
                    if (!string.IsNullOrEmpty(researchURLs))
                    {
                        // Cleared only when a non-empty value arrives. With a semicolon the value
                        // is split and empty pieces are dropped, so a;b; yields two entries;
                        // without one, the whole string becomes a single entry.
                        PublicGameData.ResearchUrls.Clear();
                        if (researchURLs.Contains(";"))
                        {
                            string[] researchURLArr = researchURLs.Split(';');
                            if (researchURLArr.Length > 0)
                            {
                                for (int i = 0; i < researchURLArr.Length; i++)
                                {
                                    if (!string.IsNullOrEmpty(researchURLArr[i]) && researchURLArr[i] != null)
                                    {
                                        PublicGameData.ResearchUrls.Add(researchURLArr[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            PublicGameData.ResearchUrls.Add(researchURLs);
                        }
                    }
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "game_server_list"))
                {
                    // When this key is missing, the server list from an earlier parse stays in
                    // place.
                    JsonData gameSeverList = data["game_server_list"];
                    ParseGameServerList(gameSeverList);
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "funcList"))
                {
                    JsonData tag_data = data["funcList"];
                    bsi.tagList = ParseTag(tag_data);
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "notice"))
                {
                    string notice = CommonFunc.ParseStringFromJsonData(data, "notice");
                    notice = CommonFunc.ReadStringHandle(notice);
                    PublicGameData.notice = CommonFunc.ReadTabHandle(notice);
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "openactive"))
                {
                    PublicGameData.isOpenActivityCode = CommonFunc.ParseIntFromString(data, "openactive");
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "selfip"))
                {
                    bsi.self_ip = CommonFunc.ParseStringFromJsonData(data, "selfip");
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "openSDK"))
                {
                    PublicGameData.isOpenSDK = CommonFunc.ParseIntFromString(data, "openSDK");
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "isGuild"))
                {
                    // True only for the exact value 1; the key read is isGuild.
                    PublicGameData.isGuide = CommonFunc.ParseIntFromString(data, "isGuild") == 1;
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "open_share"))
                {
                }

                if (CommonFunc.CheckJsonDataHasKey(data, "open_friend"))
                {
                    UsersDataManager.openFriend = CommonFunc.ParseIntFromString(data, "open_friend") == 1;
                }
            }

            // Forced off after every parse, whatever the response contained.
            UsersDataManager.openShare = false;

            // Replaces the shared tag list rather than appending to it, so tags the server stops
            // sending disappear on refresh.
            CommonData.FunTag.Clear();
            CommonData.FunTag.AddRange(bsi.tagList);
            // In-game debug logging is turned on when the InGameLog tag is absent and turned off
            // when it is present.
            GlobalConfigureManager.OPEN_DEBUG_LOG = !CommonData.FindFunTag(FunTag.InGameLog);
            Debug.Log("tag count ==> " + CommonData.FunTag.Count);

            // Must run after ParseGameServerList and after bsi.self_ip is set, since the whitelist
            // check reads both.
            HideServer();

            if (refreshCallBack != null)
            {
                refreshCallBack();
            }
        }
        catch (Exception ex)
        {
            // Any failure in the block lands here and refreshCallBack is skipped; the popup gets
            // this gameObject and the name GetBaseServerInfo.
            Debug.Log("json parse err:" + ex);
            popWin.ShowOk(I2.Loc.LocalizationManager.GetTranslation("start_json_data_error"), gameObject, "GetBaseServerInfo", null);
        }
    }

    public void SetRefreshCallBack(Action callback)
    {
        refreshCallBack = callback;
    }

    /// <summary>
    /// Yields one frame at a time while isFirstLoginGame is true. After that, each pass waits 10
    /// seconds and starts a fetch without waiting for it, so a fetch slower than 10 seconds
    /// overlaps the next one; those fetch coroutines are separate from getServerCoroutine.
    /// </summary>
    private IEnumerator RefreshServerList()
    {
        while (true)
        {
            if (!PublicDataManager.isFirstLoginGame)
            {
                yield return new WaitForSeconds(10f);
                StartCoroutine(UpdateServerList());
            }
            yield return null;
        }
    }

    /// <summary>
    /// Unlike GetServerList, this only re-parses and does not enter the resource load path again.
    /// </summary>
    private IEnumerator UpdateServerList()
    {
        yield return PublicGameData.GetFromChannelServer("/login_server", ParseServreList,
            new string[] { "client_version", PublicGameData.CurrentVersion, "mode", PatchMgr.Inst.GetChannelName() });
    }

    /// <summary>
    /// Returns null when data is null; otherwise returns one int per entry that has a tag key. A
    /// tag that fails to parse becomes 0, so 12 gives 12 and x gives 0.
    /// </summary>
    List<int> ParseTag(JsonData data)
    {
        List<int> tagList = null;

        if (data != null)
        {
            tagList = new List<int>();
            for (int i = 0; i < data.Count; i++)
            {
                JsonData subData = data[i];

                if (CommonFunc.CheckJsonDataHasKey(subData, "tag"))
                {
                    string tagStr = CommonFunc.ParseStringFromJsonData(subData, "tag");
                    int tag = 0;
                    int.TryParse(tagStr, out tag);
                    tagList.Add(tag);
                }
            }
        }

        return tagList;
    }

    void ParseGameServerList(JsonData data)
    {
        // Cleared before filling, so the list holds exactly this response's entries, in order.
        PublicGameData.gameServerDataList.Clear();

        if (data != null)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // Fields absent from an entry keep GameServerData's defaults.
                GameServerData gsData = new GameServerData();

                JsonData subData = data[i];
                if (CommonFunc.CheckJsonDataHasKey(subData, "id"))
                {
                    gsData.id = CommonFunc.ParseIntFromString(subData, "id");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "name"))
                {
                    gsData.name = CommonFunc.ParseStringFromJsonData(subData, "name");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "out_game_ip"))
                {
                    gsData.out_game_ip = CommonFunc.ParseStringFromJsonData(subData, "out_game_ip");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "http_port"))
                {
                    gsData.http_port = CommonFunc.ParseIntFromString(subData, "http_port");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "in_game_ip"))
                {
                    gsData.in_game_ip = CommonFunc.ParseStringFromJsonData(subData, "in_game_ip");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "in_game_port"))
                {
                    gsData.in_game_port = CommonFunc.ParseIntFromString(subData, "in_game_port");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "in_game_http_port"))
                {
                    gsData.in_game_http_port = CommonFunc.ParseIntFromString(subData, "in_game_http_port");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "status"))
                {
                    // Cast straight to the enum, so a value with no matching member is kept as a
                    // raw number.
                    gsData.serverStatus = (GameServerStatus)CommonFunc.ParseIntFromString(subData, "status");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "maintain_notice"))
                {
                    gsData.maintain_notice = CommonFunc.ParseStringFromJsonData(subData, "maintain_notice");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "maintain_white_ip"))
                {
                    gsData.maintain_white_ip = CommonFunc.ParseStringFromJsonData(subData, "maintain_white_ip");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "maintain_white_account"))
                {
                    gsData.maintain_white_account = CommonFunc.ParseStringFromJsonData(subData, "maintain_white_account");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "hide_white_ip"))
                {
                    gsData.hide_white_ip = CommonFunc.ParseStringFromJsonData(subData, "hide_white_ip");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "hide_white_account"))
                {
                    gsData.hide_white_account = CommonFunc.ParseStringFromJsonData(subData, "hide_white_account");
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "recommend"))
                {
                    // Recommended only when the value is exactly 1.
                    gsData.recemmend = CommonFunc.ParseIntFromString(subData, "recommend") == 1;
                }

                if (CommonFunc.CheckJsonDataHasKey(subData, "disable_reg_notice"))
                {
                    gsData.disable_reg_notice = CommonFunc.ParseStringFromJsonData(subData, "disable_reg_notice");
                }

                PublicGameData.gameServerDataList.Add(gsData);
            }
        }
    }

    /// <summary>
    /// The chain ends in _ExtraGoin; each link only forwards to the next.
    /// </summary>
    void DealWithInfo()
    {
        LoadResouseOrInitSDK();
    }

    public void LoadResouseOrInitSDK()
    {
        LoadResourse();
    }

    void LoadResourse()
    {
        _ExtraGoin();
    }

    void _ExtraGoin()
    {
        // OnResourceInited is handed OpenLoginPanel, which starts the logo effect and then pushes
        // the title panel.
        GameManager gameManager = AppFacade.Instance.GetManager<GameManager>("GameManager");

        ShowLoadView();
        AppFacade.Instance.SendMessageCommand("ReadyGoIntoGame", I2.Loc.LocalizationManager.GetTranslation("Default_Prepare_Enter"));
        AppFacade.Instance.SendMessageCommand("UnpackedProgressValue", 1f);
        gameManager.OnResourceInited(OpenLoginPanel);
    }

    /// <summary>
    /// updateTime is stamped first so RepairUpdateSuccess can time the whole repair. UI contexts
    /// are cleared before bundles are unloaded, and the re-init waits in StartToRepair.
    /// </summary>
    public void Repair()
    {
        PublicDataManager.instance.updateTime = DateTime.Now;
        string repairText = I2.Loc.LocalizationManager.GetTranslation("Default_Repair");
        AppFacade.Instance.SendMessageCommand("UpdateMessage", repairText);
        ShowLoadView();
        UIContextMgr.ClearAll();
        AssetBundleLoader.UnloadAllAssetBundles(false);
        StartCoroutine(StartToRepair());
    }

    IEnumerator StartToRepair()
    {
        //Yield to wait for the loading prefab is destroy
        yield return Yielders.EndOfFrame;
        //Yield to wait for the assetbundle is unload
        yield return Yielders.EndOfFrame;
        //Yield to wait for the assetbundle in memory is destroy
        yield return Yielders.EndOfFrame;
        RepairUpdateSuccess();
    }

    /// <summary>
    /// Elapsed seconds are rounded to an int: 5.456 becomes 5 and is reported, while anything under
    /// 0.5 rounds to 0 and skips the syslog call. Start and end times are sent as stamps from
    /// Utile.DateTimeToStamp.
    /// </summary>
    void RepairUpdateSuccess()
    {
        GameManager gameManager = AppFacade.Instance.GetManager<GameManager>("GameManager");

        DateTime dtDate = DateTime.Now;
        PublicDataManager.instance.use_time = dtDate - PublicDataManager.instance.updateTime;
        //syslog用的"开始时间，比如1441180304"
        string start_time = Utile.DateTimeToStamp(PublicDataManager.instance.updateTime).ToString();
        //syslog用的"耗时，比如5.456"
        string use_time = Mathf.RoundToInt((float)PublicDataManager.instance.use_time.TotalSeconds).ToString();

        AppFacade.Instance.SendMessageCommand("ReadyGoIntoGame", I2.Loc.LocalizationManager.GetTranslation("Default_Prepare_Enter"));
        AppFacade.Instance.SendMessageCommand("UnpackedProgressValue", 1f);
        gameManager.OnResourceRepairInited(OpenLoginPanel);

        if (int.Parse(use_time) != 0)
        {
            HttpModule.instance.Update_ForSyslog(start_time, "1", Utile.DateTimeToStamp(dtDate).ToString(), use_time, null, null, null);
        }
    }

    public void ShowLoadView()
    {
        Utile.SetActiveTrue(loadView.gameObject);
    }

    public void HideLoadView()
    {
        Utile.SetActiveFalse(loadView.gameObject);
    }

    public void InitSDK()
    {

    }

    public void InitSDKCallback()
    {
        LoadResourse();
    }

    void OpenLoginPanel()
    {
        PlayLogoEffect();
    }

    void OpenGameLoginPanel()
    {
        // Passes the bsi reference current at this moment; later refreshes create new objects and
        // do not update the context's one.
        UIContextMgr.Push(new FBGame_TitleContext(bsi), null);
    }

    void CloseLoginPanel()
    {
    }

    public void CancelLoad()
    {
        ApplicationQuit();
    }

    public void ApplicationQuit()
    {
        Application.Quit();
    }

    public void AddRapairBtnEvent()
    {
    }

    /// <summary>
    /// The popup gets this gameObject and the method name DoRepair.
    /// </summary>
    public void OnClickRepair()
    {
        FEPOPWindowUI.instance.ShowOkCancel("是否修复客户端", gameObject, "DoRepair");
    }

    /// <summary>
    /// The object is reactivated before Repair because Unity does not start coroutines on an
    /// inactive GameObject. isRepair is set only after Repair has begun.
    /// </summary>
    public void DoRepair()
    {
        gameObject.SetActive(true);

        // Destroys the FBGame_Title instance before the UI context and popup stacks are cleared.
        Destroy(FBGame_Title.instance.gameObject);
        UIContextMgr.Clear();
        FEPOPWINMgr.Clear();

        instance.Repair();

        PublicGameData.isRepair = true;
    }

    public void PlayLogoEffect()
    {
        StartCoroutine(StartEffect());
    }

    /// <summary>
    /// Waits for two frame ends and half a second, shows the character and plays the logo tweens by
    /// id, then waits 1.7 seconds for them before pushing the title panel, about 2.2 seconds in
    /// all.
    /// </summary>
    IEnumerator StartEffect()
    {
        yield return Yielders.EndOfFrame;
        yield return Yielders.EndOfFrame;
        yield return Yielders.Get(0.5f);

        Utile.SetActiveTrue(obj_character);
        logoHotween.Play();

        HOTween.Play("logo");
        HOTween.Play("sliderGo");
        HOTween.Play("sliderFillGo");

        Utile.SetActiveFalse(obj_loadText);

        //等待动画播放结束
        yield return Yielders.Get(1.7f);

        OpenGameLoginPanel();
    }

    /// <summary>
    /// Sets up a local single 1-on-1 match on localhost with two fixed characters at level 30: id
    /// 17 as the user on team 0 and id 14 as AI on team 1, each with eight skill ids and one rune
    /// id. characters is cleared first so repeated clicks do not stack entries.
    /// </summary>
    public void OnClickAIEnter()
    {
        Debug.Log("[AI Training Enter]");

        FBLobby2Game.Instance.ip = "localhost";
        FBLobby2Game.Instance.port = 0;
        FBLobby2Game.Instance.networkKey = PublicMatchData.Match_Room_Guid;
        FBLobby2Game.Instance.gameMode = FBLobby2Game.GameMode.SINGLE_1ON1;
        FBLobby2Game.Instance.deepAI = (uint)PublicMatchData.deepAI;
        FBLobby2Game.Instance.characters.Clear();
        PublicDataManager.instance.ResetPlayer();


        int lv = 30;
        CharacterData charData = CharacterDataManager.instance.GetCharacterDataByID(17);
        FBLobby2Game.CharacterInfo info1 = new FBLobby2Game.CharacterInfo();
        info1.model = 17;
        info1.characterid = 17;
        info1.skin_index = 1;
        info1.nickName = "查理斯";
        info1.height = (uint)charData.height;
        info1.type = FBLobby2Game.CharacterType.USER_ORIGINAL;
        info1.uid = 100112011; //user_id
        info1.team = 0;
        List<uint> skillId1 = new List<uint>();
        skillId1.Add(227);
        skillId1.Add(307);
        skillId1.Add(301);
        skillId1.Add(308);
        skillId1.Add(505);
        skillId1.Add(304);
        skillId1.Add(20003);
        skillId1.Add(38);
        List<uint> runeId1 = new List<uint>();
        runeId1.Add(10002);
        // Fills info1 from the character's position, level, skills and rune; info1 is passed by
        // ref so the method can fill it.
        HeroDataManager.LoadProperties(CharacterDataManager.instance.GetCharacterPositionByID(17), ref info1, 17, lv, skillId1, runeId1, false, 1);
        FBLobby2Game.Instance.characters.Add(info1);


        CharacterData charData2 = CharacterDataManager.instance.GetCharacterDataByID(14);
        FBLobby2Game.CharacterInfo info2 = new FBLobby2Game.CharacterInfo();
        info2.model = 14;
        info2.characterid = 14;
        info2.skin_index = 1;
        info2.nickName = "维克托";
        info2.height = (uint)charData2.height;
        info2.type = FBLobby2Game.CharacterType.AI_ORIGINAL;
        info2.uid = 100112012; //user_id
        info2.team = 1;
        List<uint> skillId2 = new List<uint>();
        skillId2.Add(301);
        skillId2.Add(210);
        skillId2.Add(505);
        skillId2.Add(308);
        skillId2.Add(201);
        skillId2.Add(209);
        skillId2.Add(20003);
        skillId2.Add(38);
        List<uint> runeId2 = new List<uint>();
        runeId2.Add(10114);
        HeroDataManager.LoadProperties(CharacterDataManager.instance.GetCharacterPositionByID(14), ref info2, 14, lv, skillId2, runeId2, false, 1);
        FBLobby2Game.Instance.characters.Add(info2);

        // Saves the configured lobby data once both characters are added.
        Utile.LobbyGameDataSave(0);
    }

    #region Hide server
    /// <summary>
    /// True when the self IP from the last response appears in hide_white_ip, or when the SDK user
    /// id appears in hide_white_account; a null entry is never whitelisted.
    /// </summary>
    bool IsHideWhiteIp(GameServerData gsd)
    {
        if (gsd == null)
        {
            return false;
        }

        bool isVIP = CheckWhite(bsi.self_ip, gsd.hide_white_ip);

        if (isVIP)
        {            
            return true;
        }

        isVIP = CheckWhite(UsersDataManager.sdkUID, gsd.hide_white_account);

        if (isVIP)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// white is a comma-separated list compared by exact, case-sensitive equality with no trimming,
    /// so u2 matches u1,u2 but not u1, u2. An empty self or an empty list always fails.
    /// </summary>
    private bool CheckWhite(string self, string white)
    {
        if (string.IsNullOrEmpty(self))
        {
            return false;
        }

        if (string.IsNullOrEmpty(white))
        {
            return false;
        }

        string[] arr = white.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            string tmp = arr[i];
            if (self.Equals(tmp))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Walks backwards so removing an entry never shifts one not yet visited: with three servers
    /// and index 1 removed, index 0 is still checked. Only Hide entries whose client is not
    /// whitelisted are dropped.
    /// </summary>
    public void HideServer()
    {
        int length = PublicGameData.gameServerDataList.Count;

        for (int i = length - 1; i >= 0; i--)
        {
            GameServerData gsd = PublicGameData.gameServerDataList[i];
            if (gsd.serverStatus == GameServerStatus.Hide)
            {
                if (!IsHideWhiteIp(gsd))
                {
                    PublicGameData.gameServerDataList.Remove(gsd);
                }
            }
        }
    }
    #endregion

}
