/*
 * Parses a JSON backpack reply and applies it to the player's data. The backpack list is emptied,
 * then rebuilt from the "item_list" entries. Balances are overwritten from "coin" and
 * "token_money", the shared reward list from "rewards", and non-zero month-card values go to Lua.
 * Items become entries only if their id exists in PublicGameData.bpdataList, so that table (filled
 * by FEBackpackLocalData.LoadData) must be loaded first. Counts above 999 are split into several
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class FEBackpackContxt : UIContext
{
    public FEBackpackContxt() :
        base(48, "assets/fblobby/res/prefab/functionpanel/gameloadpreui/backpack.prefab", new string[] { "FBGame_Main/BP" }, 0f, null) { }

    /// <summary>
    /// Backing field for backpack; the property below can be set from outside, but its getter is
    /// private, so only this class reads it.
    /// </summary>
    FEBackpack _backpack;
    public FEBackpack backpack
    {
        private get
        {
            return _backpack;
        }
        set
        {
            _backpack = value;
        }
    }

    /// <summary>
    /// Static list shared by all callers; it is only cleared and refilled when a reply contains a
    /// "rewards" property, so other replies leave the previous rewards in place.
    /// </summary>
    static public List<RewardData> rewardDataList = new List<RewardData>();
    public static void ParseBackpack(string text) {
        Debug.Log(" --------- " + text);
        LitJson.JsonReader reader=new LitJson.JsonReader(text);
        List<RewardData> tmpRewardsList=new List<RewardData>();
        int tmpid = 0, tmpnum = 0;
        //清空背包
        UsersDataManager.instance.backpackList.Clear();
        // Reads the reply token by token; the first array-end token reached at this level ends
        // parsing.
        while (reader.Read())
        {
            if (JsonUtil.IsArrayEndToken(reader))
                break;
            // Object start and end tokens at this level carry nothing and are skipped.
            if (JsonUtil.IsObjectEndToken(reader)) { }
            else if (JsonUtil.IsObjectStartToken(reader)) { }
            else if (JsonUtil.IsPropertyToken(reader))
            {
                //使用 背包兑换 item_list
                if (JsonUtil.IsPropertyName(reader, "item_list"))
                {                   
                    while (reader.Read())
                    {
                        if (JsonUtil.IsArrayEndToken(reader))
                            break;
                        // An object end means one item's fields have been read, so the item is
                        // built now from the latest id and num. These two are not reset between
                        // objects, so an object without one of them reuses the previous value.
                        if (JsonUtil.IsObjectEndToken(reader))
                        {
							//Add backpack item here
							BackPackData tmpbpdata = PublicGameData.bpdataList.Find(x => x.id == tmpid);
							// Ids with no match in the item table are dropped without an entry.
							if(tmpbpdata!=null)
							{
                                //每种类型只能叠加999
                                if (tmpnum > 999)
                                {
                                    List<BackPackData> tmp = new List<BackPackData>();
                                    tmpbpdata.RewardValue = 999;
                                    // Number of extra stacks after the first full one, e.g. num
                                    // 2500 gives ceil(2.5025)-1 = 2, so stacks of 999, 999 and
                                    // 2500-999*2 = 502; num 1000 gives one extra stack of 1.
                                    int max=Mathf.CeilToInt((float)tmpnum / 999)-1;
                                    for (int i=0;i<max;i++) {
                                        BackPackData tmpbpdatabf = tmpbpdata.Clone();
                                        if ((max - 1) == i){
                                            tmpbpdatabf.RewardValue = tmpnum-999*(i+1);
                                        }else{
                                            tmpbpdatabf.RewardValue = 999;
                                        }
                                        tmp.Add(tmpbpdatabf);
                                    }
                                    // The first stack is added before the extra stacks, so a split
                                    // item's entries stay together in order.
                                    UsersDataManager.instance.backpackList.Add(tmpbpdata);
                                    UsersDataManager.instance.backpackList.AddRange(tmp);
                                    
                                }
                                else {
                                    tmpbpdata.RewardValue = tmpnum;
                                    UsersDataManager.instance.backpackList.Add(tmpbpdata);
                                }
							}
                        }
                        else if (JsonUtil.IsPropertyToken(reader))
                        {
                            if (JsonUtil.IsPropertyName(reader, "id"))
                            {
                                tmpid = JsonUtil.GetValueInt(reader);
                            }
                            else if (JsonUtil.IsPropertyName(reader, "num"))
                            {
                                tmpnum = JsonUtil.GetValueInt(reader);
                            }
                        }
                    }
                }
                //使用 背包兑换 rewards
                else if (JsonUtil.IsPropertyName(reader, "rewards"))
                {
                    rewardDataList.Clear();
                    // The rewards parser reads from the same reader, so it consumes this
                    // property's value before the loop continues.
                    RewardData.GetRewardsListToUsersData(reader, out tmpRewardsList);
                    rewardDataList.AddRange(tmpRewardsList);
                }
                else if (JsonUtil.IsPropertyName(reader, "coin"))
                {
                    UsersDataManager.instance.playUserData.coin=JsonUtil.GetValueInt(reader);
                }
                else if (JsonUtil.IsPropertyName(reader, "token_money"))
                {
                    UsersDataManager.instance.playUserData.gamecoin=JsonUtil.GetValueInt(reader);
                }
                else if (JsonUtil.IsPropertyName(reader, "advance_month_dt"))
                {
                    // The value is parsed as a long and throws if it is not numeric; zero means
                    // nothing to report, so Lua is only called for non-zero values.
                    long tmpdt =long.Parse(JsonUtil.GetValue(reader));                    
                    if (tmpdt != 0)
                    {                        
                        LuaFramework.Util.CallMethod("Game", "EventSendMessage", "MonthCard_BigBuySuccess", tmpdt);
                    }
                }
                else if (JsonUtil.IsPropertyName(reader, "common_month_dt"))
                {
                    long tmpdt = long.Parse(JsonUtil.GetValue(reader));
                    if (tmpdt != 0)
                    {
                        // The small card goes to "SocketGetMessage", while the big card above goes
                        // to "EventSendMessage".
                        LuaFramework.Util.CallMethod("Game", "SocketGetMessage", "MonthCard_SmallBuySuccess",tmpdt);
                    }
                }
            }
        }
        Debug.Log(UsersDataManager.instance.backpackList.Count+" ??? ");
    }
   

    public static void PaseUseBackpackItemData(string info) { 
    
    }
    private void GetBackpackAfter() {
    
    }

    /// <summary>
    /// Instance entry point that just forwards to the static parser.
    /// </summary>
    public void SParseBackpack(string text) {
            ParseBackpack(text);
    }
}
