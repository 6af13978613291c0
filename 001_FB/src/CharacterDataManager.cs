/*
 * Loads and indexes the game's static character, skin and MVP-rule tables into static collections
 * shared through the single instance. LoadData fills characterList from the Config system, and
 * passes AssetBundleLoader callbacks that rebuild skinList from a CSV table and dicMvpRule from a
 * JSON text asset. Lookups afterwards scan these lists linearly and return the first match. When
 * nothing matches they fall back to null, 0, an empty string or another fixed value. Skin ids,
 * player ids, skin indexes and model ids are tied together through the SkinData rows, so the skin
 * helpers need skinList loaded first. ClearAll empties all three collections, and LoadData must
 * run again before lookups return data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using CsvFile;
using LitJson;

public class CharacterDataManager
{
	/// <summary>
	/// Static, so every caller sees the same list; LoadCharacterData rebuilds it.
	/// </summary>
	public static List<CharacterData> characterList; //角色数据集合
	/// <summary>
	/// Rebuilt from the CSV table each time LoadSkinDataText runs.
	/// </summary>
	public static List<SkinData> skinList;          //换肤数据集合
    /// <summary>
    /// MVP scoring weights, keyed by the position string of each rule entry.
    /// </summary>
    public static Dictionary<string, MvpRuleData> dicMvpRule;
	/// <summary>
	/// Created by the static initializer; the private constructor keeps outside code from making
	/// another instance.
	/// </summary>
	public static CharacterDataManager instance = new CharacterDataManager();
	/// <summary>
	/// When set, LoadSkinDataText hands the loaded objects to this Lua function and skips its own
	/// parsing entirely.
	/// </summary>
	private static LuaInterface.LuaFunction m_Hook_LoadSkinDataText = null;
	/// <summary>
	/// When set, this Lua function is called with the loaded objects first, and the built-in CSV
	/// parsing still runs afterwards.
	/// </summary>
	private static LuaInterface.LuaFunction m_Fix_LoadSkinDataText = null;
	/// <summary>
	/// The collections are only created while both lists are still null, so a second construction
	/// would not discard loaded data.
	/// </summary>
	private CharacterDataManager()
	{
		if (characterList == null && skinList == null) {
			characterList = new List<CharacterData> ();
			skinList = new List<SkinData> ();
            dicMvpRule = new Dictionary<string, MvpRuleData>();
		}
	}
    


    /// <summary>
    /// Character data is read from Config before this returns. Skin and MVP data arrive through the
    /// callbacks passed to AssetBundleLoader, so skinList and dicMvpRule are filled whenever those
    /// callbacks run.
    /// </summary>
    public void LoadData()
    {
        LoadCharacterData();
        LoadSkinData();
        LoadMvpRule();
    }

    //清理战斗场景或游戏退出时的数据
    public void ClearAll()
    {
        characterList.Clear();
        skinList.Clear();
        dicMvpRule.Clear();
    }

    //加载MVP stat计算用的管理数据
    private void LoadMvpRule()
    {
        // Cleared before the request so rules from a previous load don't remain beside the new
        // ones.
        dicMvpRule.Clear();
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_MvpRule.txt", GetMVPText);
    }
    /// <summary>
    /// Expects obj[0] to be a TextAsset holding a JSON array of rule objects. An empty array, or an
    /// object that is not a TextAsset, adds nothing.
    /// </summary>
    public void GetMVPText(UnityEngine.Object[] obj)
    {
        if (obj.Length > 0)
        {
            TextAsset text = obj[0] as TextAsset;
            if (text == null)
            {
                return;
            }
            JsonData data_ = JsonMapper.ToObject(text.text);
            for (int i = 0; i < data_.Count; i++)
            {
                MvpRuleData ruleData = new MvpRuleData();
                // A parse failure is only logged. The partly filled rule is still stored below,
                // with whatever fields were set before the bad value.
                try
                {
                    ruleData.id = float.Parse(data_[i]["id"].ToString());
                    ruleData.pos = data_[i]["position"].ToString();
                    ruleData.rebound = float.Parse(data_[i]["rebound"].ToString());
                    ruleData.score = float.Parse(data_[i]["score"].ToString());
                    ruleData.three_score = float.Parse(data_[i]["three_score"].ToString());
                    ruleData.assists = float.Parse(data_[i]["assists"].ToString());
                    ruleData.block = float.Parse(data_[i]["block"].ToString());
                    ruleData.dribble = float.Parse(data_[i]["dribble"].ToString());
                    ruleData.steal = float.Parse(data_[i]["steal"].ToString());
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.Log("parse ch_MvpRule error:" + e);
                }
                // Keyed by position, so the dictionary holds at most one rule per position string.
                dicMvpRule.AddOrReplace(ruleData.pos, ruleData);
            }
        }
    }
    #region 加载角色数据

    /// <summary>
    /// Previous rows are dropped first. Then, after the CharacterData config group is loaded, one
    /// CharacterData is built for each entry of Config.CharacterData.configs.
    /// </summary>
    void LoadCharacterData()
    {
		characterList.Clear();
		Config.Loader.LoadGroup(Config.Loader.Group.CharacterData);
		foreach(Config.CharacterData config in Config.CharacterData.configs) {
			CharacterData rowData = new CharacterData();
			rowData.characterID = config.id;
            // The display name and nickname come from localization keys built from the id; for
            // example, id 12 gives "playername_12" and "player_nickname_12". The config's own name
            // fields go to englishName and chName.
            rowData.characterName = I2.Loc.LocalizationManager.GetTranslation(string.Format("playername_{0}", config.id));
			rowData.englishName = config.name;
			rowData.chName = config.ch_name;
            rowData.characterNick = I2.Loc.LocalizationManager.GetTranslation(string.Format("player_nickname_{0}", config.id));
			rowData.feature = config.feature;
			rowData.prefab = config.prefab;
			rowData.position = config.position.ToString();
			rowData.animatorPath = config.animator;
			rowData.height = (int)config.height;
			rowData.layup = config.layup;
			rowData.dunk = config.dunk;
			rowData.layInShot = config.layInShot;
			rowData.perimeterShot = config.perimeterShot;
			rowData.threepointShot = config.threePointShot;
			rowData.steal = config.steal;
			rowData.block = config.block;
			rowData.rebound = config.rebound;
			rowData.body = config.body;
			rowData.dribble = config.dribble;
			rowData.pass = config.pass;
			rowData.jump = config.jump;
			rowData.spirit = config.spirit;
			rowData.speed = config.speed;
			rowData.coin = config.coin;
			rowData.cash = config.cash;
			rowData.owned = config.owned;
			rowData.burstSkill = config.feverSkillName;
			rowData.burstID = config.feverSkillID;
			rowData.control = config.control;
			rowData.location = config.location;
			rowData.activityType = (int)(config.activityType);
			rowData.sortIndex = config.sortOrder;
			rowData.sex = config.sex;
            characterList.Add(rowData);
		}
    }

	/// <summary>
	/// Alternative JSON source for characterList: each array entry becomes one CharacterData
	/// appended to the list, which is not cleared first.
	/// </summary>
	void LoadCharacterText(UnityEngine.Object[] obj)
	{
		if (obj.Length > 0 ) {
			TextAsset text = obj [0] as TextAsset;
			if (text == null)
				return;
			Debug.Log ("加载文本信息： " + text.text);
			JsonData data_ = JsonMapper.ToObject(text.text);
			for (int i = 0; i < data_.Count; i++) {
				CharacterData cd = new CharacterData ();
				// If any field fails to parse, the error is logged and the record is still
				// appended with the fields read up to that point.
				try{
					cd.characterID = int.Parse (data_ [i] ["playerID"].ToString ());
					cd.characterName = data_ [i] ["name"].ToString ();
					cd.englishName = data_ [i] ["engName"].ToString ();
					cd.characterNick = data_ [i] ["nickname"].ToString ();
                    cd.feature = data_[i]["feature"].ToString();
					cd.prefab = data_ [i] ["prefab"].ToString ();
					cd.position = data_ [i] ["position"].ToString ();
					cd.animatorPath = data_ [i] ["animator_playerIDle"].ToString ();
					cd.height =int.Parse(data_ [i] ["height"].ToString ());

					cd.layup = float.Parse(data_ [i] ["layup"].ToString ());
					cd.dunk = float.Parse(data_ [i] ["dunk"].ToString ());
					// These stat keys contain spaces and hyphens, so they must match the JSON keys
					// exactly.
					cd.layInShot =float.Parse( data_ [i]["lay in shot"].ToString ());
					cd.perimeterShot =float.Parse( data_ [i]["perimeter shot"].ToString ());
					cd.threepointShot =float.Parse( data_ [i]["three-point shot"].ToString ());
					cd.steal =float.Parse( data_ [i]["steal"].ToString ());
					cd.block =float.Parse( data_ [i]["block"].ToString ());
					cd.rebound =float.Parse( data_ [i]["rebound"].ToString ());
					cd.body =float.Parse( data_ [i]["body"].ToString ());
					cd.dribble =float.Parse( data_ [i]["dribble"].ToString ());
					cd.pass =float.Parse( data_ [i]["pass"].ToString ());
					cd.jump =float.Parse( data_ [i]["jump"].ToString ());
					cd.spirit =float.Parse( data_ [i]["spirit"].ToString ());
					cd.speed =float.Parse( data_ [i]["speed"].ToString ());
					cd.coin =int.Parse( data_ [i]["coin"].ToString ());
					cd.cash =int.Parse( data_ [i]["cash"].ToString ());
					cd.owned =int.Parse( data_ [i]["owned"].ToString ());
					cd.burstSkill =data_ [i]["burstSkill"].ToString ();
					cd.burstID =int.Parse( data_ [i]["fever_skill"].ToString ());	
					cd.control =int.Parse(data_ [i]["control"].ToString ());	
					cd.location =int.Parse(data_ [i]["location"].ToString ());
					cd.activityType = int.Parse(data_ [i]["activity_type"].ToString ());
				}catch(Exception e){
					Debug.Log("parse hero_data error:"+e);
				}
				characterList.Add (cd);
			}
		}
	}
    #endregion


    #region 加载皮肤数据
    /// <summary>
    /// The parsing happens in LoadSkinDataText once AssetBundleLoader delivers the CSV text asset.
    /// </summary>
    void LoadSkinData()
    {
		AssetBundleLoader.LoadTextAsset("text", "assets/fbshare/res/tables/Character.csv", LoadSkinDataText);
	}

    /// <summary>
    /// Builds one SkinPrice per element of a JSON array. A missing key leaves that field at its
    /// default, and a null argument yields an empty list.
    /// </summary>
    public List<SkinPrice> ParseSkinPriceList(JsonData jsonData)
    {
        List<SkinPrice> list = new List<SkinPrice>();
        if (null != jsonData)
        {
            for (int i = 0; i < jsonData.Count; ++i)
            {
                JsonData data = jsonData[i];
                SkinPrice skinPrice = new SkinPrice();
                if (CommonFunc.CheckJsonDataHasKey(data, "type"))
                {
                    skinPrice.type = CommonFunc.ParseIntFromString(data, "type");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "skin_seconds"))
                {
                    skinPrice.time = CommonFunc.ParseLongFromString(data, "skin_seconds");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "price_cash"))
                {
                    skinPrice.cash = CommonFunc.ParseIntFromString(data, "price_cash");
                }
                list.Add(skinPrice);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the playerID of the first skin whose model matches, or 0 when no skin has that
    /// model.
    /// </summary>
    public int GetPlayerIdByModelId(int model)
    {
        int playerid = 0;
        for (int i = 0; i < skinList.Count; ++i)
        {
            if (skinList[i].model == model)
            {
                playerid = skinList[i].playerID;
                break;
            }
        }

        return playerid;
    }

    public CharacterData GetPlayerDataByModelId(int model)
    {
        // With no matching model this looks up character id 0, which returns null unless a
        // character uses that id.
        int playerid = GetPlayerIdByModelId(model);
        return GetCharacterDataByID(playerid);
    }

    void LoadSkinDataText(UnityEngine.Object[] obj)
    {
		// A Lua hook replaces the whole method: it returns here without clearing or rebuilding
		// skinList.
		if (m_Hook_LoadSkinDataText != null)
		{
			m_Hook_LoadSkinDataText.Call(this, obj);
			return;
		}
		if (m_Fix_LoadSkinDataText != null)
		{
			// This call runs before the clear below, so the C# parse still rebuilds skinList after
			// it.
			m_Fix_LoadSkinDataText.Call(this, obj);
		}
        skinList.Clear();
		// An empty result, or an object that is not a TextAsset, leaves skinList empty.
		if (obj.Length > 0)
		{	
            TextAsset text = obj [0] as TextAsset;
			if (text == null)
				return;
			SkinData sd = null;
            MemoryStream stream = new MemoryStream(text.bytes);
            stream.Seek(0, SeekOrigin.Begin);
            using (var reader = new CsvFileReader(stream, EmptyLineBehavior.NoColumns))
            {
                var row = new List<string>();
                // The first row is read and discarded as the header.
                reader.ReadRow(row);
                while (reader.ReadRow(row))
                {
                    // Blank rows, and rows whose column A or B starts with "//", are skipped as
                    // comments.
                    if (row.Count == 0 || row[0].StartsWith("//") || row[1].StartsWith("//"))
                    {
                        continue;
                    }
                    sd = new SkinData();
                    sd.skinAddAttributeList = new List<SkinAddAttributeData>();
                    sd.skinPriceList = new List<SkinPrice>();
                    // Columns are read by fixed position, so the CSV layout must keep this order.
                    // int.Parse on a malformed cell throws out of this method, leaving only the
                    // rows added before it.
                    sd.id =int.Parse(row[9].Trim());      // ==r1c1
                    sd.model =int.Parse(row[0].Trim());      // =建模ID == A列
                    sd.playerID=int.Parse(row[1].Trim());      //==球员id == B列
                    sd.iconID =int.Parse(row[10].Trim());      //=头像iD == K列
                    sd.skinIndex=int.Parse(row[2].Trim());   //=换肤索引 ==C列
                    sd.fbx = row[4].Trim();       //==fbx模型文件==E列
                    sd.skinName= row[16].Trim();     //==中文名称==Q列
                    sd.titleType = row[17].Trim();    //=头衔key ==R列
                    sd.quality = row[18].Trim();      //=品质 == S列
                    sd.playerGetType=int.Parse(row[19].Trim());  //==BOX掉落===T列
                    sd.prefab = row[13].Trim() +".fbx";      //=预制体  ==N列
                    sd.animator = row[14].Trim() +".controller";     //=animator ==O列
                    string skinaddattribute =row[23].Trim();
                    // Entries are separated by '|' and each one is "type;value"; for example,
                    // "3;20|5;10" adds (3,20) and (5,10). An empty cell splits into one empty
                    // entry and adds nothing.
                    string[] skinaddattributes = skinaddattribute.Split('|');
                    for (int j = 0; j < skinaddattributes.Length; j++)
                    {
                        string[] skinaddattribute1 = skinaddattributes[j].Split(';');
                        if (skinaddattribute1.Length >= 2)
                        {
                            SkinAddAttributeData skinaddattributedata = new SkinAddAttributeData();
                            skinaddattributedata.type = int.Parse(skinaddattribute1[0]);
                            skinaddattributedata.value = int.Parse(skinaddattribute1[1]);
                            sd.skinAddAttributeList.Add(skinaddattributedata);
                        }
                    }// =附加属性==X列
                    sd.time_limited = float.Parse(row[21].Trim());   //=到期时间===V列
                    sd.isSkin = int.Parse(row[22].Trim());        //==(MOD)(skin,id)== W列
                    sd.ifHasBall = int.Parse(row[11].Trim());         //==是否有球 == L列
                    sd.hand =int.Parse(row[12].Trim());            //=奖励的球==M列
                    sd.standbackAnimator = row[15].Trim() +".controller";  //==后台Animator==P列
                    sd.fragConverted = int.Parse(row[31].Trim());    //==衣服转碎片==AF列
                    string priceJson = row[20].Trim();    //==价格列表json==U列
                    // Each '|' entry needs at least four ';' parts, and only the first three are
                    // read, as type, seconds and cash; for example, "1;86400;300;0" gives (1,
                    // 86400, 300). Shorter entries are skipped.
                    string[] priceJsons = priceJson.Split('|');    //==价格列表json==U列
					for (int j = 0; j < priceJsons.Length; j++) {
						string[] priceJson1 = priceJsons[j].Split(';');
						if (priceJson1.Length >= 4) {
							SkinPrice sp = new SkinPrice();
							sp.type = int.Parse(priceJson1[0]);
							sp.time = long.Parse(priceJson1[1]);
							sp.cash = int.Parse(priceJson1[2]);
							sd.skinPriceList.Add(sp);
						}
					}
					string attr_defaut_ = row[24].Trim();    //==属性==Y列
					sd.attr_defaut = int.Parse(attr_defaut_);
					string serverCurrency = row[25].Trim();  //==给与游戏币==Z列
					// A cell with a single value gives one part, so attr_currency is set only when
					// the cell holds at least "a;b".
					string[] serverCurrencys = serverCurrency.Split(';');
					if (serverCurrencys.Length > 1)
					{
						sd.attr_currency = new FEGameCurrency(int.Parse(serverCurrencys[0]), int.Parse(serverCurrencys[1]));
					}
					string effectPoseJson = row[26].Trim();
					// Each pose entry with one or two ';' parts becomes an EffectPose, and an
					// entry with more parts adds null. An empty cell still yields one EffectPose
					// built from an empty string.
					string[] effectPoseJsons = effectPoseJson.Split('|');
					sd.effectPoseList = new List<EffectPose>();
					// Only the value 1 sets showUp to true; any other number sets it to false.
					sd.showUp = int.Parse(row[27].Trim()) == 1 ? true : false;  //==是否出现==AB列
					sd.skinRank = int.Parse(row[28].Trim());    //==商城排序==AC列
					sd.audio = row[29].Trim();    //==衣服声音==AD列
					for (int j = 0; j < effectPoseJsons.Length; ++j)
					{
						string[] effectPoseJson1 = effectPoseJsons[j].Split(';');
						EffectPose ep = null;
						if (effectPoseJson1.Length == 1)
							ep = new EffectPose(effectPoseJson1[0]);

						if (effectPoseJson1.Length == 2)
							ep = new EffectPose(effectPoseJson1[0], effectPoseJson1[1]);

						sd.effectPoseList.Add(ep);
					}
					// Skips adding when the list already holds an entry equal to sd under
					// SkinData's equality.
					if (!skinList.Contains(sd))
					{
						skinList.Add(sd);
					}
                }              
            }
		}
    }

 
    /// <summary>
    /// Appends one SkinAddAttributeData per element of the JSON array to the caller's list. Missing
    /// keys keep their defaults, and null adds nothing.
    /// </summary>
    private void ParseSkinAddAttributeData(JsonData jsonData, List<SkinAddAttributeData> list)
    {
        if (null != jsonData)
        {
            for (int i = 0; i < jsonData.Count; ++i)
            {
                JsonData data = jsonData[i];
                SkinAddAttributeData skinPrice = new SkinAddAttributeData();
                if (CommonFunc.CheckJsonDataHasKey(data, "type"))
                {
                    skinPrice.type = CommonFunc.ParseIntFromString(data, "type");
                }
                if (CommonFunc.CheckJsonDataHasKey(data, "value"))
                {
                    skinPrice.value = CommonFunc.ParseIntFromString(data, "value");
                }
                list.Add(skinPrice);
            }
        }
        
    }

    #endregion

	/// <summary>
	/// Linear search that returns the first character with this id, or null.
	/// </summary>
	public CharacterData GetCharacterDataByID (int id){
		for (int i = 0; i < characterList.Count;++i) {
			if(id == characterList[i].characterID){
				return characterList[i];
			}
		}
		return null;
    }
    /// <summary>
    /// Returns an empty string when no character matches.
    /// </summary>
    public string GetCharacterNameByID(int id)
    {
        for (int i = 0; i < characterList.Count; ++i)
        {
            if (id == characterList[i].characterID)
            {
                return characterList[i].characterName;
            }
        }
        return string.Empty;
    }
    //返回训练赛的玩家名
    //如果是新手教学3V3 玩家名给后台训练赛
    public string GetTrainingMachineName(int charid, int index = 0)
    {
        // In GuideMulty3V3 guide mode, the robot's name is used when guide_robots has an entry at
        // index; otherwise the character's own name is returned.
        if (CommonData.guideMode == GuideFightMode.GuideMulty3V3 && PublicGameData.guide_robots.Count > index)
            return PublicGameData.guide_robots[index].name;
        else
            return GetCharacterNameByID(charid);
    }
    /// <summary>
    /// Falls back to "PF" when the id is unknown.
    /// </summary>
    public string GetCharacterPositionByID(int id)
    {
        for(int i=0;i<characterList.Count;++i)
        {
            if(id==characterList[i].characterID)
            {
                return characterList[i].position;
            }
        }
        return "PF";
    }
    /// <summary>
    /// Copies parent's layer onto current, its children and its grandchildren. Objects more than
    /// two levels below current keep their layer.
    /// </summary>
    public void ChangeObjLayer(GameObject parent,GameObject current)
    {	
		current.layer = parent.layer;  
		foreach (Transform child in current.transform)  
		{  
            child.gameObject.layer = parent.layer;  
			foreach (Transform childchild in child.transform)  
			{  
				childchild.gameObject.layer = parent.layer;  
			}  
		}  
	}

    /// <summary>
    /// Matches on the skin's own id, not its model or player id, and returns null when it is
    /// missing.
    /// </summary>
    public SkinData GetSkinDataByID (int id){
		for (int i = 0; i < skinList.Count;++i) {
			if(id == skinList[i].id){
				return skinList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// CharacterID is compared with each skin's playerID; List.Find returns null when no row
	/// matches.
	/// </summary>
	public SkinData GetSkinDataByCharacterIDAndPlayID(int CharacterID,int skinindex)
	{
		return skinList.Find(x=>x.playerID==CharacterID&&x.skinIndex==skinindex);
	}

	/// <summary>
	/// Returns 0 when the skin id is unknown.
	/// </summary>
	public int GetCharacterIDBySkinID(int id){
		for (int i = 0; i < skinList.Count; ++i) {
			if(id == skinList[i].id){
				return skinList[i].playerID;
			}
		}
		return 0;
	}
    public string GetNameByID(int id)
    {
        // Ids above characterCount are treated as skin ids. For example, with characterCount 30,
        // id 31 reads a skin name and id 30 reads a character name.
        if (id > UsersDataManager.instance.characterCount)
        {
            return GetCharacterSkinNameByID(id);
        }
        else
        {
            return GetCharacterNameByID(id);
        }
    }
	/// <summary>
	/// Returns the literal text "null", not an empty string, when no skin matches.
	/// </summary>
	public string GetCharacterSkinNameByID (int id){
		for (int i = 0; i < skinList.Count; ++i) {
			if(id == skinList[i].id){
				return skinList[i].skinName;
			}
		}
		return "null";	
	}
	/// <summary>
	/// Matches on the model column, returning the first such skin or null.
	/// </summary>
	public SkinData GetSkinByMode(int mode){
		for (int i = 0; i < skinList.Count; i++) {
			if(skinList[i].model == mode){
				return skinList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Tries the id as a character id first, then as a skin model id, and returns an empty string
	/// if neither matches.
	/// </summary>
	public string GetName(int id){
		Debug.Log (id);
		CharacterData cd = null;
		SkinData sd = null;
		cd = GetCharacterDataByID (id);
		if (cd == null) {
			sd = GetSkinByMode(id);
			if(sd==null)
				return string.Empty;
			return sd.skinName;
		} else {
			return cd.characterName;
		}
	}
	/// <summary>
	/// Returns the skin id for a player and skin index, or 0 when there is none.
	/// </summary>
	public int GetIDByIDAndIndex(int id,int index){
		for (int i = 0; i < skinList.Count; i++) {
			SkinData sd = skinList[i];
			if(sd.playerID == id && sd.skinIndex == index)
				return sd.id;
		}
		return 0;
	}

	public int GetModelId(int playerid){
		int ret = GetIDByIDAndIndex (playerid, 1);
		// Keeps the last three decimal digits of the index-1 skin id; for example, 101023 gives
		// 23. When there is no such skin the result is 0.
		int modelID = ret % 1000;
		return modelID;
	}
    //球员id 转 皮肤id
    public int GetIDByID(int id)
    {
        // Here id equal to characterCount is treated as a character id, as GetNameByID treats
        // that same value.
        if (id <= UsersDataManager.instance.characterCount)
        {
            // Maps a character id to the id of its skin with index 1, or to 0 when that skin is
            // missing.
            return GetIDByIDAndIndex(id, 1);
        }
        else
        {
            return id;
        }
    }
	/// <summary>
	/// Finds the first skin whose id modulo 1000 equals the argument, the reverse of the step in
	/// GetModelId; for example, 23 matches 101023. Returns 0 when none matches.
	/// </summary>
	public int GetIDByLastID(int id){
		for (int i = 0; i < skinList.Count; i++) {
			SkinData sd = skinList[i];
			if(sd.id%1000 == id)
				return sd.id;
		}
		return 0;
	}
	/// <summary>
	/// Returns 0 when the skin id is unknown.
	/// </summary>
	public int GetIndexBySkinID(int id){
		for (int i = 0; i < skinList.Count; ++i) {
			if(id == skinList[i].id){
				return skinList[i].skinIndex;
			}
		}
		return 0;
	}
	public int GetSkinIdByCharacterId(int id,int index){
		// Throws when no skins are loaded. The caller must also pass a playerID and index pair
		// that exists, since otherwise Find yields null and reading id from it throws.
		if (skinList == null || skinList.Count <= 0)
			throw new System.Exception ("Character data has some errors .");
		return skinList.Find (one => {
			return one.playerID == id && one.skinIndex == index;
		}).id;
	}

	/// <summary>
	/// Defaults to skin index 1, the same index GetFirstSkinData treats as the initial skin.
	/// </summary>
	public int GetSkinIdByCharacterId(int id){
		return GetSkinIdByCharacterId(id, 1);
	}

	/// <summary>
	/// Returns every skin of the player, or an empty list.
	/// </summary>
	public List<SkinData> GetSkinDataListByPlayerID (int playerID){
		return skinList.FindAll (x => x.playerID == playerID);
	}

    /// <summary>
    /// Counts the user's skin ids that resolve to a known skin whose index is not 1. Unknown ids
    /// are ignored.
    /// </summary>
    public int GetSkinCount()
    {
        int count = 0;
        for (int i = 0; i < UsersDataManager.instance.skinList.Count; i++)
        {
            int playerId = UsersDataManager.instance.skinList[i];
            SkinData sData = GetSkinDataByID(playerId);
            if (sData != null && sData.skinIndex != 1)
                count++;
        }
        return count;
    }

    #region criteria
    /// <summary>
    /// True only when the skin exists and the user's playerList holds the character that skin
    /// belongs to.
    /// </summary>
    public bool IsHaveHeroBySkinID(int id)
    {
        SkinData __sd = instance.GetSkinDataByID(id);
        if (null == __sd)
        {
            return false;
        }
        CharacterData __cd = UsersDataManager.instance.playerList.Find(x => x.characterID == __sd.playerID);
        if (null == __cd)
        {
            return false;
        }
        return true;
    }
    //获取初始皮肤
    public SkinData GetFirstSkinData(int characterID)
    {
        for (int i = 0; i < skinList.Count; ++i)
        {
            if (skinList[i].playerID == characterID && skinList[i].skinIndex == 1)
                return skinList[i];
        }
        return null;
    }
    #endregion
}
