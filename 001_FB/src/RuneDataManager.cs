/*
 * Holds rune config loaded locally: the per-type lists of slot open levels and the list of base
 * rune definitions. The singleton is built eagerly. Its constructor creates the static lists and
 * asks AssetBundleLoader for ch_rune.txt with GetTextAsset as the callback, and the lists fill
 * when that callback runs. GetTextAsset reads the JSON with a token stream. A top-level property
 * name hands the reader to a list parser, which consumes tokens up to that array's end. Each
 * lookup scans a list from the start and returns 0 or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// 符文相关数据管理
/// </summary>
public class RuneDataManager {
    
    /// <summary>
    /// Created when the class is first used, so the static lists are assigned as soon as any member
    /// is used.
    /// </summary>
    public static RuneDataManager instance = new RuneDataManager();

    public static List<RuneSlotData> atkOpenList;
    public static List<RuneSlotData> defOpenList;
    public static List<RuneSlotData> hpOpenList;
    public static List<RuneBaseData> localRuneList;

    private RuneDataManager() {
        atkOpenList = new List<RuneSlotData>();
        defOpenList = new List<RuneSlotData>();
        hpOpenList = new List<RuneSlotData>();
        localRuneList = new List<RuneBaseData>();
        LoadLocalRuneData();
    }

    /// <summary>
    /// front-end本地加载数据
    /// </summary>
    private void LoadLocalRuneData() {
        // Cleared so the lists hold only what this load parses.
        atkOpenList.Clear();
        defOpenList.Clear();
        hpOpenList.Clear();
        localRuneList.Clear();
        
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_rune.txt", GetTextAsset);        
    }

    private void GetTextAsset(UnityEngine.Object[] objs){
        // An empty result or a non-TextAsset leaves every list empty, and the lookups then return
        // 0 or null.
        if(objs.Length>0){

            UnityEngine.TextAsset textAsset = objs[0] as UnityEngine.TextAsset;

            if (textAsset == null) {
                return;
            }

            JsonReader reader = new JsonReader(textAsset.text);        
            // Each list parser consumes its own ArrayEnd, so this loop continues after a list and
            // stops only at an ArrayEnd it reads itself.
            while (reader.Read()) {
                //array
                if ("ArrayEnd" == reader.Token.ToString())
                    break;

                if ("PropertyName" == reader.Token.ToString()) {
                    if (JsonUtil.IsPropertyName(reader, "atk_open_list")) {
                        //一整个list
                        ParseRuneSlotData(reader, atkOpenList);
                    }
                    else if (JsonUtil.IsPropertyName(reader, "def_open_list")) {
                        //一整个list
                        ParseRuneSlotData(reader, defOpenList);
                    }
                    else if (JsonUtil.IsPropertyName(reader, "hp_open_list")) {
                        //一整个list
                        ParseRuneSlotData(reader, hpOpenList);
                    }
                    else if (JsonUtil.IsPropertyName(reader, "runelist")) {
                        //一整个list
                        ParseRuneBaseData(reader, localRuneList);
                    }
                }
            }
        }
    }    

    //解析符文槽列表
    private void ParseRuneSlotData(JsonReader jsonReader, List<RuneSlotData> list) {

        // A new object is started on ObjectStart and added on ObjectEnd; properties other than pos
        // and level are skipped.
        RuneSlotData slotData = null;

        while (jsonReader.Read()) {
            // Consumes this list's ArrayEnd and returns control to GetTextAsset.
            if ("ArrayEnd" == jsonReader.Token.ToString())
                break;

            if ("ObjectStart" == jsonReader.Token.ToString()) {
                slotData = new RuneSlotData();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString()) {
                list.Add(slotData);
            }
            else if ("PropertyName" == jsonReader.Token.ToString()) {
                if (JsonUtil.IsPropertyName(jsonReader, "pos")) {
                    slotData.pos = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "level")) {
                    slotData.level = JsonUtil.GetValueInt(jsonReader);
                }
            }
        }
    }

    //解析符文基础数据列表
    private void ParseRuneBaseData(JsonReader jsonReader, List<RuneBaseData> list) {

        // Same pattern as ParseRuneSlotData: a new entry on ObjectStart, added on ObjectEnd, with
        // id, name, desc and type copied in.
        RuneBaseData baseData = null;

        while (jsonReader.Read()) {
            if ("ArrayEnd" == jsonReader.Token.ToString())
                break;

            if ("ObjectStart" == jsonReader.Token.ToString()) {
                baseData = new RuneBaseData();
            }
            else if ("ObjectEnd" == jsonReader.Token.ToString()) {
                list.Add(baseData);
            }
            else if ("PropertyName" == jsonReader.Token.ToString()) {
                if (JsonUtil.IsPropertyName(jsonReader, "id")) {
                    baseData.id = JsonUtil.GetValueInt(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "name")) {
                    baseData.name = JsonUtil.GetValue(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "desc")) {
                    baseData.desc = JsonUtil.GetValue(jsonReader);
                }
                else if (JsonUtil.IsPropertyName(jsonReader, "type")) {
                    baseData.type = JsonUtil.GetValueInt(jsonReader);
                }
            }
        }
    }

    //根据list,type 获取下一个槽的开启等级
    public int GetNextSlotOpenLevel(int type, int slot) {

        // A type outside 1 to 3 leaves this empty list in place, so the method returns 0.
        List<RuneSlotData> list = new List<RuneSlotData>();

        switch(type){
            case 1:
                list = atkOpenList;
                break;
            case 2:
                list = defOpenList;
                break;
            case 3:
                list = hpOpenList;
                break;
        }

        // Finds the entry whose pos equals slot; for example, if atkOpenList holds {pos 2, level
        // 10}, GetNextSlotOpenLevel(1, 2) returns 10. No match returns 0.
        for (int i = 0; i < list.Count; i++) {
            if (slot == list[i].pos) {
                return list[i].level;
              
            }
        }

        return 0;
    }

    //通过符文ID，获取符文类型
    /// <summary>
    /// 1.军马，2.熊，3.初雪
    /// </summary>
    public int GetRuneTypeByID(int id) {

        // Returns the type of the first matching entry, or 0 when the id is not loaded.
        for (int i = 0; i < localRuneList.Count; i++) {
            if (localRuneList[i].id == id)
                return localRuneList[i].type;
        }
        return 0;
    }

    //根据ID获取runeBaseData
    public RuneBaseData GetBaseDataByID(int id){

        // Returns null when the id is absent; RuneInfo.UpdateUI reads name and desc from this
        // result.
        for (int i = 0; i < localRuneList.Count; i++) {
            if (localRuneList[i].id == id)
                return localRuneList[i];
        }
        return null;
    }
}
