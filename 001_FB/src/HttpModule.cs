/*
 * Every lobby call goes through one path here: a wrapper method packs its arguments into an
 * anonymous object, picks a FuncNetTag and builds a CallBack, and hands all three to Send. Send
 * chooses the transport at call time, so the same wrapper works before the function socket exists
 * and after it closes. The anonymous object's member names become the JSON keys, so renaming a
 * wrapper parameter changes the key the server receives. Handlers come in two forms: delegates
 * built by On, or a GameObject plus method names built by Named. On the HTTP and no-server paths,
 * every outcome reaches the caller through CallBack.Reply.
 */
using System;
using System.Collections;
using System.Text;
using LitJson;
using UnityEngine;
using CHSocket;

/// <summary>
/// 大厅请求：每个请求带FuncNetTag码和参数。登录拿到功能端口后走CHFuncSocket长连接，
/// 之前（或连接关闭后）以HTTP POST {"tag":码,"sid":登录的sid,"args":{...}} 发到当前游戏服 out_game_ip:http_port/码名。
/// 回复 [{"detail":{...}}] 交给成功处理（委托或物体的方法名），[{"error":"..."}] 或网络错误交给失败处理。
/// 参数只是转发给服务器的值，故为object。
/// </summary>
public class HttpModule : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by the instance getter below; the getter holds the only code here that assigns
    /// it.
    /// </summary>
    static HttpModule s_Instance;
    public static HttpModule instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as null, so a fresh
            // host object is created after the old one is destroyed.
            if (s_Instance == null)
            {
                GameObject go = new GameObject("HttpModule");
                // Keeping the host across scene loads stops running Fetch coroutines from being
                // cut off when the scene changes.
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<HttpModule>();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Builds a delegate-style CallBack. after and fail are optional, so most wrappers pass only
    /// obj and success, and the name fields stay null.
    /// </summary>
    static CallBack On(GameObject obj, CallBackData success, CallAfterFun after = null, CallBackData fail = null)
    {
        return new CallBack { obj = obj, success = success, after = after, fail = fail };
    }

    /// <summary>
    /// Builds a CallBack that names methods on obj instead of holding delegates. failFunc stays
    /// null unless it is given.
    /// </summary>
    static CallBack Named(GameObject obj, string func, string failFunc = null)
    {
        return new CallBack { obj = obj, func = func, failFunc = failFunc };
    }

    /// <summary>
    /// The order of the checks matters. An open socket wins even when a game server is also set.
    /// The no-server reply is made synchronously, so cb runs before Send returns. The HTTP path
    /// answers on a later frame.
    /// </summary>
    void Send(FuncNetTag tag, object args, CallBack cb)
    {
        // Anonymous members serialize by name: new { sid, playerID } becomes
        // {"sid":...,"playerID":...}, and an empty new { } becomes {}. This string is what the
        // socket path sends together with the tag.
        string json = JsonMapper.ToJson(args);
        // IsCreate is tested first, so instance is only touched once a socket exists.
        if (CHFuncSocket.IsCreate() && CHFuncSocket.instance.IsOpen)
            CHFuncSocket.instance.Request(tag, json, cb);
        else if (PublicGameData.currentServer == null)
            cb.Reply(null, "no game server");
        else
        {
            // string.Format writes the enum member's name, so the path is the tag name, not its
            // number. For example FuncNetTag.GetBagInfo posts to /GetBagInfo. Letter case is kept,
            // as in /getLimitLoginRewardsInfo.
            string url = string.Format("http://{0}:{1}/{2}", PublicGameData.currentServer.out_game_ip, PublicGameData.currentServer.http_port, tag);
            // A byte-array body makes WWW send a POST. args is nested as a JSON object, not as a
            // string, and the sid key takes its name from the property access. This branch reads
            // UsersDataManager.instance.playUserData.sid, so playUserData must be non-null
            // whenever a request goes over HTTP.
            StartCoroutine(Fetch(new WWW(url, Encoding.UTF8.GetBytes(JsonMapper.ToJson(new { tag = (int)tag, UsersDataManager.instance.playUserData.sid, args }))), cb));
        }
    }

    /// <summary>
    /// Yielding the WWW resumes the coroutine once the transfer finishes. A non-empty error takes
    /// precedence over any text. On success the raw response text is passed to Reply unparsed.
    /// </summary>
    IEnumerator Fetch(WWW www, CallBack cb)
    {
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) cb.Reply(null, www.error);
        else cb.Reply(www.text);
    }

    /// <summary>直接GET一个地址（如各服的 /GetUserInfo）</summary>
    public void GetNoError(string url, GameObject obj, string func, string failFunc, CallAfterFun before, CallBackData success, CallAfterFun after, CallBackData fail)
    {
        // before runs synchronously, ahead of the request, not when the request completes.
        if (before != null) before();
        // No post data is given, so WWW issues a GET. The CallBack carries both the named and the
        // delegate handlers. A failed fetch still reaches Reply, with the error text.
        StartCoroutine(Fetch(new WWW(url), new CallBack { obj = obj, func = func, failFunc = failFunc, success = success, after = after, fail = fail }));
    }

    public void CommonAccess(string tagName, object param, GameObject obj, CallBackData success)
    {
        // Enum.Parse matches tagName against FuncNetTag member names case-sensitively and also
        // accepts a numeric string. An unknown name throws ArgumentException before anything is
        // sent. param is wrapped, so the server sees args as {"param":...}.
        Send((FuncNetTag)Enum.Parse(typeof(FuncNetTag), tagName), new { param }, On(obj, success));
    }

    // 登录
    public void GetAutoFuncPort(GameObject obj, string func) { Send(FuncNetTag.GetAutoFuncPort, new { }, Named(obj, func)); }
    /// <summary>
    /// Posts tag GetLuaInfo with empty args. before is invoked immediately, and after is stored in
    /// the CallBack.
    /// </summary>
    public void GetPush(CallAfterFun before, GameObject obj, CallBackData success, CallAfterFun after)
    {
        if (before != null) before();
        Send(FuncNetTag.GetLuaInfo, new { }, On(obj, success, after));
    }
    /// <summary>
    /// When the socket is not open this goes over HTTP, and the body still reads playUserData.sid,
    /// so playUserData must already exist even before login. Keys are account, pwd and version.
    /// </summary>
    public void GameLogin(object account, object pwd, object version, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.login, new { account, pwd, version }, On(obj, success, after, fail)); }
    /// <summary>
    /// The five values go out under their parameter names, e.g. enableActivity and devId, with
    /// handlers for success, after and fail.
    /// </summary>
    public void SdkLogin(object sdkUID, object version, object enableActivity, object loginTime, object devId, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.SdkLogin, new { sdkUID, version, enableActivity, loginTime, devId }, On(obj, success, after, fail)); }
    /// <summary>
    /// Sends keys sdkUID and code under tag CheckActivityCode, with all three delegate handlers.
    /// </summary>
    public void CheckActivityCode(object sdkUID, object code, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.CheckActivityCode, new { sdkUID, code }, On(obj, success, after, fail)); }
    /// <summary>
    /// Both handlers default to null, so a bare call sends the logout without any caller-side
    /// handler.
    /// </summary>
    public void AccountLogout(GameObject obj = null, CallBackData success = null) { Send(FuncNetTag.AccountLogout, new { }, On(obj, success)); }
    public void BindGuestUser(object srcGuestUid, object targetUid, GameObject obj, CallBackData success) { Send(FuncNetTag.BindGuestUser, new { srcGuestUid, targetUid }, On(obj, success)); }
    /// <summary>
    /// The tag is getUserRelevanceInfo, with a lowercase g that the HTTP path keeps in the URL. No
    /// handlers are supplied.
    /// </summary>
    public void Identification(object time) { Send(FuncNetTag.getUserRelevanceInfo, new { time }, On(null, null)); }
    /// <summary>
    /// Maps to tag RelevanceUserAuthCode with empty args and no handlers.
    /// </summary>
    public void UserCertification() { Send(FuncNetTag.RelevanceUserAuthCode, new { }, On(null, null)); }
    /// <summary>
    /// Tag and method name match here, unlike LoginUI_ForSyslog below.
    /// </summary>
    public void Load_ForSyslog(object version, object consume, object time, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.Load_ForSyslog, new { version, consume, time }, On(obj, success, after)); }
    /// <summary>
    /// Posts to tag LoginUI, not LoginUI_ForSyslog, with keys version and time.
    /// </summary>
    public void LoginUI_ForSyslog(object version, object time, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.LoginUI, new { version, time }, On(obj, success, after)); }
    /// <summary>
    /// Four keys go out: startTime, type, time and useTime.
    /// </summary>
    public void Update_ForSyslog(object startTime, object type, object time, object useTime, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.Update_ForSyslog, new { startTime, type, time, useTime }, On(obj, success, after)); }

    // 用户
    public void ChangeIcon(object sid, object icon, GameObject obj, CallBackData success) { Send(FuncNetTag.ChangeIcon, new { sid, icon }, On(obj, success)); }
    /// <summary>
    /// sid is passed explicitly, so over HTTP it appears twice: at the top level of the body and
    /// inside args.
    /// </summary>
    public void ChangeUserName(object sid, object name, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.ChangeUserName, new { sid, name }, On(obj, success, after)); }
    public void GameMainInfo(object sid, GameObject obj, CallBackData success) { Send(FuncNetTag.GameMainInfo, new { sid }, On(obj, success)); }
    public void GetTopMainInfo(GameObject obj, CallBackData success) { Send(FuncNetTag.GetTopMainInfo, new { }, On(obj, success)); }
    public void GetUserAccountInfo(object sid, object uid, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.GetUserAccountInfo, new { sid, uid }, On(obj, success, after, fail)); }
    public void UseGift(object sid, object code, GameObject obj, CallBackData success) { Send(FuncNetTag.UseGift, new { sid, code }, On(obj, success)); }
    /// <summary>
    /// The tag starts with a lowercase g (getLimitLoginRewardsInfo), which is the path used over
    /// HTTP.
    /// </summary>
    public void GetLimitLoginRewardsInfo(object sid, GameObject obj, CallBackData success) { Send(FuncNetTag.getLimitLoginRewardsInfo, new { sid }, On(obj, success)); }
    public void GetInGameGuideInfo(object sid, GameObject obj, CallBackData success) { Send(FuncNetTag.GetInGameGuideInfo, new { sid }, On(obj, success)); }
    public void ReceiveInGameGuideReward(object sid, object step, GameObject obj, CallBackData success) { Send(FuncNetTag.ReceiveInGameGuideReward, new { sid, step }, On(obj, success)); }
    /// <summary>
    /// Takes no GameObject, so only the success and after delegates can see the reply.
    /// </summary>
    public void ReceiveGuideReward(object id, CallBackData success, CallAfterFun after) { Send(FuncNetTag.ReceiveGuideReward, new { id }, On(null, success, after)); }
    /// <summary>
    /// The method name differs from the tag: this posts to GetAdvanceInfo with empty args.
    /// </summary>
    public void GetAdvanceTrainningInfo(GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.GetAdvanceInfo, new { }, On(obj, success, after, fail)); }
    /// <summary>
    /// Posts to tag GetAdvanceRewardInfo with the single key section.
    /// </summary>
    public void GetAdvanceTrainningRewardInfo(object section, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.GetAdvanceRewardInfo, new { section }, On(obj, success, after, fail)); }
    /// <summary>
    /// Saving the stages goes to tag UpgradeRole, with keys section, stage1, stage2 and stage3.
    /// </summary>
    public void SetAdvanceTrainningInfo(object section, object stage1, object stage2, object stage3, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.UpgradeRole, new { section, stage1, stage2, stage3 }, On(obj, success, after, fail)); }

    // 球员、技能、符文、背包
    public void GetPlayers(object sid, GameObject obj, CallBackData success, CallAfterFun after = null, CallBackData fail = null) { Send(FuncNetTag.GetPlayers, new { sid }, On(obj, success, after, fail)); }
    public void BuyPlayer(object sid, object buyType, object characterID, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.BuyPlayer, new { sid, buyType, characterID }, On(obj, success, after)); }
    public void MarkPlayer(object sid, object playerID, GameObject obj, CallBackData success, CallAfterFun after = null, CallBackData fail = null) { Send(FuncNetTag.MarkPlayer, new { sid, playerID }, On(obj, success, after, fail)); }
    /// <summary>
    /// The method name drops the "er", but the tag is ChangePlayerSkin. Keys are sid, playerID and
    /// skinID.
    /// </summary>
    public void ChangePlaySkin(object sid, object playerID, object skinID, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.ChangePlayerSkin, new { sid, playerID, skinID }, On(obj, success, after)); }
    public void GetPlayerGameInfo(object sid, object playerID, GameObject obj, CallBackData success) { Send(FuncNetTag.GetPlayerGameInfo, new { sid, playerID }, On(obj, success)); }
    /// <summary>
    /// Sends no sid key. The three lineup values go as player1 to player3 beside enemyId.
    /// </summary>
    public void GetOpponentSkill(object enemyId, object player1, object player2, object player3, GameObject obj, CallBackData success) { Send(FuncNetTag.GetOpponentSkill, new { enemyId, player1, player2, player3 }, On(obj, success)); }
    /// <summary>
    /// Like ReceiveGuideReward, this has no GameObject, so the reply is only seen by the delegates.
    /// </summary>
    public void GetAllSkillInfo(object sid, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetAllSkillInfo, new { sid }, On(null, success, after)); }
    public void GetAIAttributeData(object sid, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetAIAttributeData, new { sid }, On(obj, success, after)); }
    public void GetRuneInfo(object sid, GameObject obj, CallBackData success) { Send(FuncNetTag.GetRuneInfo, new { sid }, On(obj, success)); }
    public void EquipRune(object sid, object insid, object position, GameObject obj, CallBackData success) { Send(FuncNetTag.EquipRune, new { sid, insid, position }, On(obj, success)); }
    public void TakeOffRune(object sid, object insid, GameObject obj, CallBackData success) { Send(FuncNetTag.TakeOffRune, new { sid, insid }, On(obj, success)); }
    public void ModifyRunePageName(object name, object page, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.ModifyRunePageName, new { name, page }, On(obj, success, after, fail)); }
    /// <summary>
    /// Backpack data comes from tag GetBagInfo.
    /// </summary>
    public void GetBackpackData(object sid, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetBagInfo, new { sid }, On(obj, success, after)); }
    /// <summary>
    /// Uses tag UseBagItem, with keys sid, id and num.
    /// </summary>
    public void UseBackpackReward(object sid, object id, object num, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.UseBagItem, new { sid, id, num }, On(obj, success, after)); }

    // 商店、充值
    public void GetShopInfo(object sid, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.GetShopInfo, new { sid }, On(obj, success, after, fail)); }
    public void GetShopRuneInfo(object sid, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.GetShopRuneInfo, new { sid }, On(obj, success, after, fail)); }
    /// <summary>
    /// Seven keys are forwarded as given, including coinType, discount, page and shopVersion. No
    /// fail handler is taken.
    /// </summary>
    public void BuyShopItem(object sid, object id, object num, object coinType, object discount, object page, object shopVersion, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.BuyShopItem, new { sid, id, num, coinType, discount, page, shopVersion }, On(obj, success, after)); }
    public void GetFragShopInfo(GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetFragShopInfo, new { }, On(obj, success, after)); }
    public void BuyPlayerUseFrag(object playerID, GameObject obj, CallBackData success) { Send(FuncNetTag.BuyPlayerUseFrag, new { playerID }, On(obj, success)); }
    public void BuySkinUseFrag(object skinID, GameObject obj, CallBackData success) { Send(FuncNetTag.BuySkinUseFrag, new { skinID }, On(obj, success)); }
    public void GetGoodsList(GameObject obj, CallBackData success) { Send(FuncNetTag.GetGoodsList, new { }, On(obj, success)); }
    /// <summary>
    /// after is optional here, so a call with only pid, obj and success is valid.
    /// </summary>
    public void RequestPaymentOrder(object pid, GameObject obj, CallBackData success, CallAfterFun after = null) { Send(FuncNetTag.RequestPaymentOrder, new { pid }, On(obj, success, after)); }

    // 邮件、书信
    public void ReadMail(object sid, object mailID, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.ReadMail, new { sid, mailID }, On(obj, success, after, fail)); }
    /// <summary>
    /// Uses the same key pair (sid, mailID) as ReadMail and DelMail. Only the tag differs.
    /// </summary>
    public void TakeMail(object sid, object mailID, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.TakeMail, new { sid, mailID }, On(obj, success, after, fail)); }
    public void DelMail(object sid, object mailID, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.DelMail, new { sid, mailID }, On(obj, success, after, fail)); }
    /// <summary>
    /// Sends keys sid, uid, title and content with a success handler only.
    /// </summary>
    public void SendPaper(object sid, object uid, object title, object content, GameObject obj, CallBackData success) { Send(FuncNetTag.SendPaper, new { sid, uid, title, content }, On(obj, success)); }
    public void DelPaper(object sid, object id, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.DelPaper, new { sid, id }, On(obj, success, after, fail)); }

    // 好友
    public void GetFriendList(object sid, GameObject obj, CallBackData success, CallAfterFun after = null) { Send(FuncNetTag.GetFriendList, new { sid }, On(obj, success, after)); }
    /// <summary>
    /// No GameObject or sid: the uid key alone goes out and only success is attached.
    /// </summary>
    public void GetFriendBaseInfo(object uid, CallBackData success) { Send(FuncNetTag.GetFriendBaseInfo, new { uid }, On(null, success)); }
    public void GetFriendApplyInfo(object sid, GameObject obj, CallBackData success) { Send(FuncNetTag.GetFriendApplyInfo, new { sid }, On(obj, success)); }
    public void ApplyFriend(object sid, object param, GameObject obj, CallBackData success, CallAfterFun after = null) { Send(FuncNetTag.ApplyFriend, new { sid, param }, On(obj, success, after)); }
    public void ReplyFriendApply(object sid, object param, object reply, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.ReplyFriendApply, new { sid, param, reply }, On(obj, success, after)); }
    public void GetPushFriends(object sid, GameObject obj, CallBackData success) { Send(FuncNetTag.GetPushFriends, new { sid }, On(obj, success)); }
    /// <summary>
    /// Sends only the name key, with no sid in args.
    /// </summary>
    public void SearchUser(object name, GameObject obj, CallBackData success) { Send(FuncNetTag.SearchUser, new { name }, On(obj, success)); }
    // 在线状态由推送GetFriendOnlineStatus/GetGuildMemberStatus带回
    public void GetFriendOnlineStatus() { Send(FuncNetTag.GetFriendOnlineStatus, new { }, On(null, null)); }
    /// <summary>
    /// The tag is GetGuildMemberStatus. The reply goes to the method named func on obj.
    /// </summary>
    public void GetGuildMemberOnlineStatus(GameObject obj, string func) { Send(FuncNetTag.GetGuildMemberStatus, new { }, Named(obj, func)); }

    // 排行
    public void CoinRankInfo(object sid, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.CoinRankInfo, new { sid }, On(obj, success, after, fail)); }
    /// <summary>
    /// profession is forwarded unchanged. This and the two calls below send no sid in args.
    /// </summary>
    public void GetMVPRankInfo(object profession, GameObject obj, CallBackData success) { Send(FuncNetTag.GetMVPRankInfo, new { profession }, On(obj, success)); }
    public void GetWinNumRankInfo(object profession, GameObject obj, CallBackData success) { Send(FuncNetTag.GetWinNumRankInfo, new { profession }, On(obj, success)); }
    public void GetWinRateRankInfo(object profession, GameObject obj, CallBackData success) { Send(FuncNetTag.GetWinRateRankInfo, new { profession }, On(obj, success)); }
    /// <summary>
    /// Qualifying ranks take no arguments at all, so args is {}.
    /// </summary>
    public void GetQualifyingRankInfo(GameObject obj, CallBackData success) { Send(FuncNetTag.GetQualifyingRankInfo, new { }, On(obj, success)); }

    // 天梯
    public void GetRankGameUserInfo(object sid, GameObject obj, CallBackData success, CallAfterFun after = null, CallBackData fail = null) { Send(FuncNetTag.GetRankGameUserInfo, new { sid }, On(obj, success, after, fail)); }
    /// <summary>
    /// Keys are sid and stage, with all three delegate handlers.
    /// </summary>
    public void GetRankGameStageInfo(object sid, object stage, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.GetRankGameStageInfo, new { sid, stage }, On(obj, success, after, fail)); }
    public void GetUserRankGames(object sid, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetUserRankGames, new { sid }, On(obj, success, after)); }
    public void RankGameFriendList(object sid, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail) { Send(FuncNetTag.RankGameFriendList, new { sid }, On(obj, success, after, fail)); }
    /// <summary>
    /// Empty args. Only success and after are attached.
    /// </summary>
    public void GetSeasonHistory(GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetSeasonHistory, new { }, On(obj, success, after)); }

    // 剧情、比赛结果
    public void GetStoryInfo(GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetStoryInfo, new { }, On(obj, success, after)); }
    public void SetStoryResult(object sid, object section, object storyID, object win, object homeScore, object scoreDiff, object totalScore, object score, object threeScore, object rebound, object block, object steal, object assists, object loose, object dunk, object awayScore, object rank, object playerID, GameObject obj, CallBackData success)
    {
        // All eighteen values go out as same-named keys inside args. This call takes no after or
        // fail handler.
        Send(FuncNetTag.SetStoryResult, new { sid, section, storyID, win, homeScore, scoreDiff, totalScore, score, threeScore, rebound, block, steal, assists, loose, dunk, awayScore, rank, playerID }, On(obj, success));
    }
    public void BattleEnd(object result, object gameMode, object mvpCharacterID, object isMvp, object trainMode, object trainTime, object isStory, object group, CallBackData success, object heroList = null)
    {
        // heroList defaults to null and is still sent, as a JSON null under heroList. Only success
        // is attached, with no GameObject.
        Send(FuncNetTag.BattleEnd, new { result, gameMode, mvpCharacterID, isMvp, trainMode, trainTime, isStory, group, heroList }, On(null, success));
    }
    /// <summary>
    /// The method name differs from the tag: results are fetched from GetBattleResult with keys sid
    /// and networkKey.
    /// </summary>
    public void GetBattleEndInfo(object sid, object networkKey, GameObject obj, CallBackData success, CallAfterFun after) { Send(FuncNetTag.GetBattleResult, new { sid, networkKey }, On(obj, success, after)); }
    /// <summary>
    /// No handlers are supplied, so the caller learns nothing of the reply through this call.
    /// </summary>
    public void SetBattleFeedback(object uid, object type) { Send(FuncNetTag.SetBattleFeedback, new { uid, type }, On(null, null)); }
    public void SetStrongestBattleResult(object uid1, object uid2, object score1, object score2, object pro, object matchIndex, object name1, object name2, object model1, object model2, GameObject obj, CallBackData success, CallAfterFun after, CallBackData fail)
    {
        // The ten values for both sides are sent as uid1/uid2, score1/score2, name1/name2 and
        // model1/model2, plus pro and matchIndex.
        Send(FuncNetTag.SetStrongestBattleResult, new { uid1, uid2, score1, score2, pro, matchIndex, name1, name2, model1, model2 }, On(obj, success, after, fail));
    }

    // 匹配与组队：结果多由CHFuncSocket推送带回
    public void ResetMatchStatus(object status) { Send(FuncNetTag.CancelReady, new { status }, On(null, null)); }
    /// <summary>
    /// Posts to tag SelectPlayer3v3ai with named handlers. failFunc is the method name used on
    /// failure.
    /// </summary>
    public void ThreeSelectPlayer(object sid, object matchIndex, object playerID, object uid, object userName, object level, GameObject obj, string func, string failFunc) { Send(FuncNetTag.SelectPlayer3v3ai, new { sid, matchIndex, playerID, uid, userName, level }, Named(obj, func, failFunc)); }
    /// <summary>
    /// Posts to tag SelectPlayer3v3 with no handlers.
    /// </summary>
    public void ThreeSelectMasterPlayer(object playerID, object skin, object otherParams) { Send(FuncNetTag.SelectPlayer3v3, new { playerID, skin, otherParams }, On(null, null)); }
    /// <summary>
    /// Tag FriendInvite. pos and flag default to null and are still sent as null values. obj and
    /// func also default to null, so Named gets no receiver.
    /// </summary>
    public void MatchInviteFriend(object fuid, object teamId, object type, object pos = null, object flag = null, GameObject obj = null, string func = null) { Send(FuncNetTag.FriendInvite, new { fuid, teamId, type, pos, flag }, Named(obj, func)); }
    /// <summary>
    /// after is passed as null, so fail lands in On's fourth slot.
    /// </summary>
    public void ReplyInvite(object teamId, object fuid, object reply, GameObject obj, CallBackData success, CallBackData fail) { Send(FuncNetTag.ReplyInvite, new { teamId, fuid, reply }, On(obj, success, null, fail)); }
    /// <summary>
    /// Tag GetTeamList with no handlers.
    /// </summary>
    public void GetRankGameTeamInfo(object teamId) { Send(FuncNetTag.GetTeamList, new { teamId }, On(null, null)); }
    /// <summary>
    /// Tag TeamCancel. A null type is still sent, under the key type.
    /// </summary>
    public void ExitRankTeam(object teamId, object type = null, GameObject obj = null, string func = null) { Send(FuncNetTag.TeamCancel, new { teamId, type }, Named(obj, func)); }
    /// <summary>
    /// Tag TeamRank, with keys teamId and pos.
    /// </summary>
    public void ChangeTeamPos(object teamId, object pos, GameObject obj, string func) { Send(FuncNetTag.TeamRank, new { teamId, pos }, Named(obj, func)); }
    /// <summary>
    /// Tag ExchangeApply, with keys teamId and pos.
    /// </summary>
    public void ExchangeTeamPosApply(object teamId, object pos, GameObject obj, string func) { Send(FuncNetTag.ExchangeApply, new { teamId, pos }, Named(obj, func)); }
    /// <summary>
    /// Tag CancelExchangePos, using the same keys as ExchangeTeamPosApply.
    /// </summary>
    public void CancelChangeTeamPos(object teamId, object pos, GameObject obj, string func) { Send(FuncNetTag.CancelExchangePos, new { teamId, pos }, Named(obj, func)); }
    /// <summary>
    /// Tag BeRemovedTeam, where pos selects the member.
    /// </summary>
    public void KickOutTeamMember(object teamId, object pos, GameObject obj, string func) { Send(FuncNetTag.BeRemovedTeam, new { teamId, pos }, Named(obj, func)); }
    /// <summary>
    /// Tag StartTeamRoomGame, with only teamId.
    /// </summary>
    public void StartRoomMatch(object teamId, GameObject obj, string func) { Send(FuncNetTag.StartTeamRoomGame, new { teamId }, Named(obj, func)); }
    /// <summary>
    /// Tag ContinueTeamMatch with networkKey and no handlers.
    /// </summary>
    public void GameEndSetTeamMember(object networkKey) { Send(FuncNetTag.ContinueTeamMatch, new { networkKey }, On(null, null)); }
}
