/*
 * Fetches another player's account details over HTTP and turns the JSON reply into a TeamUserData
 * for a caller-supplied callback. GetUserDetailInfo sends the local session id and the target id.
 * It passes OnSuccessGetInfo as the reply handler and wraps the caller's action in a CallAfterFun.
 * OnSuccessGetInfo builds a new TeamUserData in the shared userData field and hands the nested
 * arrays to ParseGetUsualPlayers and ParseMatchGames. The action then receives that field as it
 * stands when its callback runs. When the fetched profile is the local player's, the parse also
 * updates the local player's stored max stage.
 */
using UnityEngine;
using LitJson;
using CHSocket;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton helper. All requests share the one userData field, so overlapping requests read and
/// write the same result.
/// </summary>
public class GameUserInfoTool
{
	/// <summary>
	/// Private so that instances come only through Instance.
	/// </summary>
	private GameUserInfoTool()
    {
    }

    private static GameUserInfoTool _instance = null;

    public static GameUserInfoTool Instance
    {
        // Created lazily on first read, then the same object is returned on every later read.
        get { return _instance ?? (_instance = new GameUserInfoTool()); }
    }	
	
	/// <summary>
	/// Latest parsed profile. Each reply replaces it with a new object. ParseGetUsualPlayers also
	/// writes oftenUsePosition into it, so it must be set before that helper runs.
	/// </summary>
	private TeamUserData userData;
    public void GetUserDetailInfo(int id,Action<TeamUserData> action)
    {
        // The callback hands over userData itself, not a copy made for this request. It is null if
        // no reply has been parsed yet, and it holds an earlier player's data if this reply failed
        // to reach the parse.
        HttpModule.instance.GetUserAccountInfo(UsersDataManager.instance.playUserData.sid,id,null, OnSuccessGetInfo,
                                              new CallAfterFun(()=>{
            if (action != null)
            {
                action(userData);
            }
        }),null);
    }

    #region Hook

    private void OnSuccessGetInfo(String content)
    {
        // A registered hook replaces the whole C# handler: it is called with this object and the
        // raw reply, and nothing below runs.
        if (m_Hook_OnSuccessGetInfo != null)
        {
            m_Hook_OnSuccessGetInfo.Call(this, content);
            return;
        }
        else if (m_Fix_OnSuccessGetInfo != null)
        {
            m_Fix_OnSuccessGetInfo.Call(this, content);
        }
        if (null == this)
        {
            return;
        }
        Debug.Log("&&&&&&&&&&&  OnSuccessGetInfo 结束" + content);
        // Any exception is only logged, for example a reply that is not valid JSON or lacks
        // element 0 or "detail". The fields and lists set before the fault stay in userData.
        try
        {
            // A fresh object means values from a previously viewed player cannot carry over.
            userData = new TeamUserData();
            // The lists are created before parsing, so a reply without the matching keys still
            // gives the caller empty lists rather than null.
            userData.heroList = new List<FrequentHeroData>();
            userData.matchGameList = new List<MatchGameData>();
            userData.recentGameList = new List<MatchGameData>();

            JsonData o = JsonMapper.ToObject(content);
            // The reply is expected to be a JSON array whose first element holds a "detail"
            // object. Every field below is read from that object.
            JsonData data = o[0]["detail"];
            // Every key is optional. A missing key leaves the field at whatever a new TeamUserData
            // holds, so the blocks are independent and their order does not matter.
            if (CommonFunc.CheckJsonDataHasKey(data, "uid"))
            {
                userData.uid = CommonFunc.ParseIntFromString(data, "uid");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "name"))
            {
                userData.name = CommonFunc.ParseStringFromJsonData(data, "name");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "level"))
            {
                userData.level = CommonFunc.ParseIntFromString(data, "level");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "exp"))
            {
                userData.exp = CommonFunc.ParseIntFromString(data, "exp");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "icon"))
            {
                userData.icon = CommonFunc.ParseIntFromString(data, "icon");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "battle_good"))
            {
                userData.goodNum = CommonFunc.ParseIntFromString(data, "battle_good");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "battle_bad"))
            {
                userData.BadNum = CommonFunc.ParseIntFromString(data, "battle_bad");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "friend_num"))
            {
                userData.friendNum = CommonFunc.ParseIntFromString(data, "friend_num");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "player_num"))
            {
                userData.playerNum = CommonFunc.ParseIntFromString(data, "player_num");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "frame"))
            {
                userData.frame = CommonFunc.ParseIntFromString(data, "frame");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "skin_num"))
            {
                userData.skinNum = CommonFunc.ParseIntFromString(data, "skin_num");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "mvp"))
            {
                userData.MVPNum = CommonFunc.ParseIntFromString(data, "mvp");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "credit"))
            {
                userData.credit = CommonFunc.ParseIntFromString(data, "credit");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "pre_online_seconds"))
            {
                userData.pre_online_seconds = CommonFunc.ParseIntFromString(data, "pre_online_seconds");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "usual_player_list"))
            {
                // The array goes to ParseGetUsualPlayers, which fills heroList and also sets
                // oftenUsePosition from the first entry.
                JsonData usual_player_list = data["usual_player_list"];
                ParseGetUsualPlayers(usual_player_list, userData.heroList);
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "stage"))
            {
                userData.rankStage = CommonFunc.ParseIntFromString(data, "stage");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "max_stage"))
            {
                userData.maxStage = CommonFunc.ParseIntFromString(data, "max_stage");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "regular_level"))
            {
                userData.regularLevel = CommonFunc.ParseIntFromString(data, "regular_level");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "max_regular"))
            {
                userData.maxRegular = CommonFunc.ParseIntFromString(data, "max_regular");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "max_3v3_stay_win"))
            {
                userData.max3v3StayWin = CommonFunc.ParseIntFromString(data, "max_3v3_stay_win");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "max_rank_stay_win"))
            {
                userData.maxRankStayWin = CommonFunc.ParseIntFromString(data, "max_rank_stay_win");
            }
            // "match_games" and "recent_match_games" share one parser but fill separate lists,
            // matchGameList and recentGameList.
            if (CommonFunc.CheckJsonDataHasKey(data, "match_games"))
            {
                JsonData match_games = data["match_games"];
                ParseMatchGames(match_games, userData.matchGameList);
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_games"))
            {
                userData.totalGames = CommonFunc.ParseIntFromString(data, "total_games");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_win"))
            {
                userData.totalWin = CommonFunc.ParseIntFromString(data, "total_win");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_lose"))
            {
                userData.totalLose = CommonFunc.ParseIntFromString(data, "total_lose");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_score"))
            {
                userData.totalScore = CommonFunc.ParseIntFromString(data, "total_score");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_three_points"))
            {
                userData.totalThreePoints = CommonFunc.ParseIntFromString(data, "total_three_points");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_backboard"))
            {
                userData.totalBackBoard = CommonFunc.ParseIntFromString(data, "total_backboard");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_block"))
            {
                userData.totalBlock = CommonFunc.ParseIntFromString(data, "total_block");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_assists"))
            {
                userData.totalAssists = CommonFunc.ParseIntFromString(data, "total_assists");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_steals"))
            {
                userData.totalSteals = CommonFunc.ParseIntFromString(data, "total_steals");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "total_floor_ball"))
            {
                userData.totalFloors = CommonFunc.ParseIntFromString(data, "total_floor_ball");
            }

            if (CommonFunc.CheckJsonDataHasKey(data, "guild_name"))
            {
                userData.guildName = CommonFunc.ParseStringFromJsonData(data, "guild_name");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "guild_icon"))
            {
                userData.guildIcon = CommonFunc.ParseStringFromJsonData(data, "guild_icon");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "most_mvp_player"))
            {
                userData.mostMvpPlayer = CommonFunc.ParseIntFromString(data, "most_mvp_player");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "gtitle"))
            {
                userData.gTitle = CommonFunc.ParseIntFromString(data, "gtitle");
            }
            if (CommonFunc.CheckJsonDataHasKey(data, "recent_match_games"))
            {
                JsonData recent_match_games = data["recent_match_games"];
                ParseMatchGames(recent_match_games, userData.recentGameList);
            }
            // "recent_game_datas" is a nested object. Its recent_* counters are looked up inside
            // it, not in "detail".
            if (CommonFunc.CheckJsonDataHasKey(data, "recent_game_datas"))
            {
                JsonData recent_game_datas = data["recent_game_datas"];
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_games"))
                {
                    userData.recentGames = CommonFunc.ParseIntFromString(recent_game_datas, "recent_games");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_win"))
                {
                    userData.recentWin = CommonFunc.ParseIntFromString(recent_game_datas, "recent_win");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_lose"))
                {
                    userData.recentLose = CommonFunc.ParseIntFromString(recent_game_datas, "recent_lose");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_score"))
                {
                    userData.recentScore = CommonFunc.ParseIntFromString(recent_game_datas, "recent_score");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_three_points"))
                {
                    userData.recentThreePoints = CommonFunc.ParseIntFromString(recent_game_datas, "recent_three_points");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_backboard"))
                {
                    userData.recentBackBoard = CommonFunc.ParseIntFromString(recent_game_datas, "recent_backboard");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_block"))
                {
                    userData.recentBlock = CommonFunc.ParseIntFromString(recent_game_datas, "recent_block");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_assists"))
                {
                    userData.recentAssists = CommonFunc.ParseIntFromString(recent_game_datas, "recent_assists");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_steals"))
                {
                    userData.recentSteals = CommonFunc.ParseIntFromString(recent_game_datas, "recent_steals");
                }
                if (CommonFunc.CheckJsonDataHasKey(recent_game_datas, "recent_floor_ball"))
                {
                    userData.recentFloors = CommonFunc.ParseIntFromString(recent_game_datas, "recent_floor_ball");
                }
            }

            // The local player's record is changed only when the fetched uid matches the local
            // uid. Viewing anyone else leaves it alone.
            if (userData.uid == UsersDataManager.instance.playUserData.uid)
            {
                UsersDataManager.instance.playUserData.max_stage = userData.maxStage;
                // If the reported max stage is zero or above the current rank stage, the current
                // stage is used instead. For example, max 0 with stage 5 stores 5, max 8 with
                // stage 5 stores 5, and max 3 with stage 5 keeps 3.
                if (UsersDataManager.instance.playUserData.max_stage > userData.rankStage
                    || UsersDataManager.instance.playUserData.max_stage == 0)
                {
                    UsersDataManager.instance.playUserData.max_stage = userData.rankStage;
                }
            }

        }
        catch (Exception e)
        {
            Debug.LogError("Exception: " + e.Message);
        }
    }


    /// <summary>
    /// Appends one FrequentHeroData per array entry, reading "playerid", "total" and "rate" from
    /// each. It does not clear the list first, and an empty array adds nothing.
    /// </summary>
    public void ParseGetUsualPlayers(JsonData data, List<FrequentHeroData> list)
    {
        FrequentHeroData fd = null;
        for (int i = 0; i < data.Count; i++)
        {
            fd = new FrequentHeroData();
            fd.heroID = CommonFunc.ParseIntFromString(data[i], "playerid");
            fd.total = CommonFunc.ParseIntFromString(data[i], "total");
            fd.rate = CommonFunc.ParseIntFromString(data[i], "rate");
            // Only the first entry sets oftenUsePosition, using the position of that hero's
            // character data.
            if (i == 0)
            {
                CharacterData chardata = CharacterDataManager.instance.GetCharacterDataByID(fd.heroID);
                // An id with no character data leaves oftenUsePosition unchanged.
                if (chardata != null)
                {
                    userData.oftenUsePosition = CharacterDataManager.instance.GetCharacterDataByID(fd.heroID).position;
                }
            }
            list.Add(fd);
        }
    }

    /// <summary>
    /// Appends one MatchGameData per entry, with its "mode", "total" and "win" counts. Existing
    /// items are kept, so the caller supplies a fresh list for each reply.
    /// </summary>
    public void ParseMatchGames(JsonData data, List<MatchGameData> list)
    {
        for (int i = 0; i < data.Count; i++)
        {
            MatchGameData md = new MatchGameData();
            md.mode = CommonFunc.ParseIntFromString(data[i], "mode");
            md.total = CommonFunc.ParseIntFromString(data[i], "total");
            md.win = CommonFunc.ParseIntFromString(data[i], "win");
            list.Add(md);
        }
    }
    #endregion 
    #region Method_OnSuccessGetInfo

    /// <summary>
    /// Static, so they are shared by every instance. They stay null unless assigned from outside,
    /// and while both are null the handler runs only its C# body.
    /// </summary>
    static LuaInterface.LuaFunction m_Hook_OnSuccessGetInfo = null;
    static LuaInterface.LuaFunction m_Fix_OnSuccessGetInfo = null;
    #endregion

}
