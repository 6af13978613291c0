/*
 * Loads per-position hero CSV tables for the positions C, PF, PG, SF and SG and serves them by
 * HeroType. Load clears the stores and then requests each CSV. Each callback parses the same text
 * twice: once into a HeroDataLevelTable in heroDatas, and once into a list of HeroData rows in
 * dic. Results exist only after those callbacks have run; GetLevelHeroAttributeDictionary then
 * builds level-keyed views from dic. The static helpers fill a CharacterInfo from player attribute
 * data, skill lists, AI probability data, and rune or skin bonuses; the bonus helpers need the
 * stats that LoadProperties creates.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using static FBLobby2Game;
using System;
using LuaFramework;
public class HeroDataManager
{


    /// <summary>
    /// Holds one table per type; _LoadHeroData uses Add, so loading a type that is already present
    /// throws until Load or ClearAll empties the map.
    /// </summary>
    public Dictionary<HeroDataManager.HeroType, HeroDataLevelTable> heroDatas = new Dictionary<HeroDataManager.HeroType, HeroDataLevelTable>();
    bool isLoaded;

    //heroDatas by type
    Dictionary<HeroDataManager.HeroType, List<HeroData>> dic = new Dictionary<HeroDataManager.HeroType, List<HeroData>>();
    /// <summary>
    /// Replaced on each GetLevelHeroAttributeDictionary call and holds only the most recent result.
    /// </summary>
    Dictionary<int, HeroData> heroLevelAttributeDictionary;



    public static HeroDataManager instance
    {
        get
        {
            // Created on first read and the same object reused on every later read.
            if (instance_ == null)
            {
                instance_ = new HeroDataManager();
            }
            return instance_;
        }
    }

    public HeroDataManager()
    {
    }

    private static HeroDataManager instance_ = null;
    public void Init()
    {

    }

    //load by sync
    void _LoadHeroData(HeroDataManager.HeroType type, TextAsset info)
    {
        // The text is re-encoded into a MemoryStream because the CSV reader takes a stream rather
        // than a string.
        var stream = new MemoryStream();
        TextWriter tw = new StreamWriter(stream);
        tw.Write(info.text);
        // Flush moves the writer's buffered characters into the stream; without it the stream
        // could still be empty when the reader starts.
        tw.Flush();
        // Rewinds to the first byte, since writing left the position at the end.
        stream.Seek(0, SeekOrigin.Begin);
        using (var reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
        {
            var table = new HeroDataLevelTable();
            table.Load(reader);
            // Add throws ArgumentException if this type already has a table.
            heroDatas.Add(type, table);
        }
    }


    void LoadHeroData(HeroDataManager.HeroType type, string file)
    {
        // Synchronous version; when the asset cannot be found, LoadAsset returns null and
        // info.text throws.
        TextAsset info = AssetBundleLoader.LoadAsset<TextAsset>(file);
        var stream = new MemoryStream();
        TextWriter tw = new StreamWriter(stream);
        tw.Write(info.text);
        tw.Flush();
        stream.Seek(0, SeekOrigin.Begin);
        using (var reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
        {
            var table = new HeroDataLevelTable();
            table.Load(reader);
            heroDatas.Add(type, table);
        }
    }

    void _LoadLevelHeroAttribute(HeroDataManager.HeroType type, TextAsset csv)
    {
        var stream = new MemoryStream();
        TextWriter tw = new StreamWriter(stream);
        tw.Write(csv.text);
        tw.Flush();
        stream.Seek(0, SeekOrigin.Begin);
        using (var reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
        {
            GetHeroLevelAttribute(reader, type);
        }
    }

    /// <summary>
    /// This and the four callbacks below match Action&lt;Object[]&gt; and build only the per-level
    /// row list for one type. They read the first object only and ignore an empty array.
    /// </summary>
    void LoadLevelHeroAtrributC(UnityEngine.Object[] objs)
    {
        if (objs.Length > 0)
        {
            TextAsset info = objs[0] as TextAsset;

            _LoadLevelHeroAttribute(HeroType.C, info);
        }
    }
    void LoadLevelHeroAtrributPF(UnityEngine.Object[] objs)
    {
        if (objs.Length > 0)
        {
            TextAsset info = objs[0] as TextAsset;

            _LoadLevelHeroAttribute(HeroType.PF, info);
        }
    }

    void LoadLevelHeroAtrributSF(UnityEngine.Object[] objs)
    {
        if (objs.Length > 0)
        {
            TextAsset info = objs[0] as TextAsset;

            _LoadLevelHeroAttribute(HeroType.SF, info);
        }
    }

    void LoadLevelHeroAtrributPG(UnityEngine.Object[] objs)
    {
        if (objs.Length > 0)
        {
            TextAsset info = objs[0] as TextAsset;

            _LoadLevelHeroAttribute(HeroType.PG, info);
        }
    }

    void LoadLevelHeroAtrributSG(UnityEngine.Object[] objs)
    {
        if (objs.Length > 0)
        {
            TextAsset info = objs[0] as TextAsset;

            _LoadLevelHeroAttribute(HeroType.SG, info);
        }
    }


    void LoadLevelHeroAttribute(HeroDataManager.HeroType type, string file)
    {
        // Synchronous version of the row-list load; a missing asset makes info null and info.text
        // throws.
        TextAsset info = AssetBundleLoader.LoadAsset<TextAsset>(file);

        var stream = new MemoryStream();
        TextWriter tw = new StreamWriter(stream);
        tw.Write(info.text);
        tw.Flush();
        stream.Seek(0, SeekOrigin.Begin);
        using (var reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
        {
            GetHeroLevelAttribute(reader, type);
        }
    }

    public void Load()
    {
        // Both maps are emptied first. heroDatas.Add would throw on an existing type, and
        // GetHeroLevelAttribute would keep the old list, so a reload without clearing would fail
        // or serve stale rows.
        heroDatas.Clear();
        dic.Clear();

        // load level attrribute files
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/herodata_c.csv", LoadC);
        // When the file name, such as "herodata_pf", is in a local text or table dictionary, the
        // callback runs before this call returns. Otherwise timing depends on ResourceManager.
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/herodata_pf.csv", LoadPF);
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/herodata_pg.csv", LoadPG);
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/herodata_sf.csv", LoadSF);
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/herodata_sg.csv", LoadSG);
    }

    public void ClearAll()
    {
        // Resets the maps and the flag without starting a reload; callers must call Load again
        // before any lookup.
        heroDatas.Clear();
        dic.Clear();
        isLoaded = false;
    }

    void LoadC(UnityEngine.Object[] objs)
    {

        if (objs.Length > 0)
        {
            TextAsset info = objs[0] as TextAsset;

            // The same TextAsset feeds both parsers, and each builds its own stream. If the table
            // Add throws, the row list for this type is not built.
            _LoadHeroData(HeroType.C, info);

            _LoadLevelHeroAttribute(HeroType.C, info);
        }
    }
    void LoadPF(UnityEngine.Object[] objs)
    {

        if (objs.Length > 0)
        {

            TextAsset info = objs[0] as TextAsset;

            _LoadHeroData(HeroType.PF, info);

            _LoadLevelHeroAttribute(HeroType.PF, info);
        }
    }

    void LoadPG(UnityEngine.Object[] objs)
    {

        if (objs.Length > 0)
        {

            TextAsset info = objs[0] as TextAsset;

            _LoadHeroData(HeroType.PG, info);

            _LoadLevelHeroAttribute(HeroType.PG, info);
        }
    }

    void LoadSF(UnityEngine.Object[] objs)
    {

        if (objs.Length > 0)
        {

            TextAsset info = objs[0] as TextAsset;

            _LoadHeroData(HeroType.SF, info);

            _LoadLevelHeroAttribute(HeroType.SF, info);
        }
    }

    void LoadSG(UnityEngine.Object[] objs)
    {

        if (objs.Length > 0)
        {

            TextAsset info = objs[0] as TextAsset;

            _LoadHeroData(HeroType.SG, info);

            _LoadLevelHeroAttribute(HeroType.SG, info);
        }
    }

    public HeroDataLevelTable getHeroDataLevelTable(HeroDataManager.HeroType type)
    {
        // Returns null for a type whose callback has not run yet.
        if (heroDatas.ContainsKey(type))
            return heroDatas[type];

        return null;
    }

    public Dictionary<int, HeroData> GetLevelHeroAttributeDictionary(HeroDataManager.HeroType type)
    {
        // A fresh dictionary is built on every call. An unknown type gives an empty one. Two rows
        // with the same level make Add throw. Example: rows with levels 1, 2 and 3 become keys 1,
        // 2 and 3.
        heroLevelAttributeDictionary = new Dictionary<int, HeroData>();

        List<HeroData> datas = new List<HeroData>();

        if (dic.ContainsKey(type))
        {
            datas = dic[type];
        }

        for (int i = 0; i < datas.Count; i++)
        {
            heroLevelAttributeDictionary.Add(datas[i].level, datas[i]);
        }

        return heroLevelAttributeDictionary;
    }
    public enum HeroType
    {
        C,
        PF,
        SF,
        PG,
        SG,
    }

    public static void LoadProperties(string position, ref CharacterInfo charater, int playerid,
                                      int heroLevel = 1, List<uint> commonSkillList = null,
                                      List<uint> fancySkillList = null, bool ifAI = false, int AIhard = 1)
    {
        // The stats always start from a new StatData, so rune and skin bonuses added earlier are
        // discarded.
        charater.level = (uint)heroLevel;
        charater.stat = new StatData();

        //player may not have attribute files
        SingletonNoMono<PlayerAttributeDataMgr>.instance.LoadPlayerAttribute(playerid);

        // Per-level data is used only when heroLevel is above 1 and that level exists. Example:
        // level 1 uses the initial data; level 5 uses row 5 if present and the initial data
        // otherwise.
        var playerAttribute = heroLevel > 1 && SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic.ContainsKey(heroLevel)
            ? SingletonNoMono<PlayerAttributeDataMgr>.instance.playerAttributeDic[heroLevel]
            : SingletonNoMono<PlayerAttributeDataMgr>.instance.initialPlayerAttributeData;

        charater.stat.dunknLayup = playerAttribute.dunk;
        charater.stat.near = playerAttribute.layInShot;
        charater.stat.middle = playerAttribute.perimeterShot;
        charater.stat.threepoint = playerAttribute.threepointShot;
        charater.stat.steal = playerAttribute.steal;
        charater.stat.block = playerAttribute.block;
        charater.stat.rebound = playerAttribute.rebound;
        charater.stat.power = playerAttribute.body;
        charater.stat.dribble = playerAttribute.dribble;
        charater.stat.pass = playerAttribute.pass;
        charater.stat.jump = playerAttribute.jump;
        charater.stat.run = playerAttribute.speed;
        charater.stat.feverGauge = playerAttribute.spirit;
        charater.stat.feverRecovery = playerAttribute.consume;


        if (!ifAI)
        {
            // With a null list the skill fields are left as they were. Otherwise skills and
            // passives are replaced, while skillinfos is appended to and must already exist.
            if (commonSkillList != null)
            {
                charater.feverStyles = new List<uint>();
                var skills = new List<uint>();
                var passives = new List<uint>();

                for (int i = 0; i < commonSkillList.Count; i++)
                {
                    var skillid = LuaUtil.SkillGroupById(commonSkillList[i]);
                    var lv = LuaUtil.SkillLevelById(commonSkillList[i]);
                    var skilltype = LuaUtil.SkillTypeById(commonSkillList[i]);

                    // Example: an id whose group decodes to 20005 at level 3 with type 1 goes into
                    // passives and adds skillinfo {20005, 3}. Types other than 1 and 2 reach only
                    // skills or passives.
                    if (skillid >= 20000)
                    {
                        passives.Add(skillid);
                    }
                    else
                    {
                        skills.Add(skillid);
                    }
                    var skillInfo = new SkillDetailInfo();
                    skillInfo.id = skillid;
                    skillInfo.level = lv;

                    if (skilltype == 1)
                        charater.skillinfos.Add(skillInfo);
                    else if (skilltype == 2)
                        charater.feverStyles.Add(skillid);
                }
                charater.skills = skills;
                charater.passives = passives;
            }
        }
        else
        {
            //ai
            if (SkillDataManager.instance.tempEquippedSkillDatas.ContainsKey(position))
            {
                charater.skills = new List<uint>();
                var passives = new List<uint>();
                var skillList = SkillDataManager.instance.tempEquippedSkillDatas[position];
                foreach (var id in skillList)
                {
                    var sid = (uint)id;
                    if (sid >= 20000)
                    {
                        passives.Add(sid);
                    }
                    else
                    {
                        var skillinfo = new SkillDetailInfo();
                        skillinfo.id = (uint)id;
                        skillinfo.level = 1;
                        charater.skills.Add(sid);
                        charater.skillinfos.Add(skillinfo);
                    }
                }
                charater.passives = passives;
            }

            if (SkillDataManager.instance.tempEquippedFeverStyleDatas.ContainsKey(position))
            {
                charater.feverStyles = new List<uint>();
                var feverStlyeList = SkillDataManager.instance.tempEquippedFeverStyleDatas[position];
                foreach (var id in feverStlyeList)
                {
                    charater.feverStyles.Add((uint)id);
                }
            }
        }

        //AI
        AIAttributeData AIData = AIAttributeCSVReader.instance.GetAttributeListByID(playerid, AIhard);
        // The probabilities are set for both AI and player characters whenever data exists for
        // this player id and difficulty; otherwise aiProb keeps its previous value.
        if (AIData != null)
        {
            charater.aiProb = new AIActionProb();
            charater.aiProb.screen = AIData.screen;
            charater.aiProb.steal = AIData.steal;
            charater.aiProb.block = AIData.block;
            charater.aiProb.threePoint = AIData.threePoint;
            charater.aiProb.shootFake = AIData.shootFake;
            charater.aiProb.boxout = AIData.boxout;
            charater.aiProb.defFaceup = AIData.defFaceup;
            charater.aiProb.defStance = AIData.defStance;
            charater.aiProb.defPostSpin = AIData.defPostSpin;
            charater.aiProb.dodge = AIData.dodge;
            charater.aiProb.dribble = AIData.dribble;
            charater.aiProb.threeLineMoving = AIData.threeLineMoving;
            charater.aiProb.mark = AIData.mark;
            charater.aiProb.rebound = AIData.rebound;
            charater.aiProb.middleShoot = AIData.middleShoot;
            charater.aiProb.insideShoot = AIData.insideShoot;
            charater.aiProb.noMark = AIData.noMark;
            charater.aiProb.helpTeam = AIData.helpTeam;
            charater.aiProb.idle = AIData.idle;
            charater.aiProb.insideDunk = AIData.insideDunk;
            charater.aiProb.keepArea = AIData.keepArea;
            charater.aiProb.layup = AIData.layup;
            charater.aiProb.postup = AIData.postup;
            charater.aiProb.passRequest = AIData.passRequest;
            charater.aiProb.pass = AIData.pass;
            charater.aiProb.pickup = AIData.pickup;
        }
    }



    public static void AddCrestProperty(ref CharacterInfo charater, RuneDetailInfo data)
    {
        // Ids 1 to 12 map in order onto the first twelve stats that LoadProperties copies. Any
        // other id changes nothing, so feverGauge and feverRecovery cannot be raised here.
        // Example: id 4 with value 10 adds 10 to threepoint.
        switch (data.id)
        {
            case 1:
                charater.stat.dunknLayup += data.value;
                break;
            case 2:
                charater.stat.near += data.value;
                break;
            case 3:
                charater.stat.middle += data.value;
                break;
            case 4:
                charater.stat.threepoint += data.value;
                break;
            case 5:
                charater.stat.steal += data.value;
                break;
            case 6:
                charater.stat.block += data.value;
                break;
            case 7:
                charater.stat.rebound += data.value;
                break;
            case 8:
                charater.stat.power += data.value;
                break;
            case 9:
                charater.stat.dribble += data.value;
                break;
            case 10:
                charater.stat.pass += data.value;
                break;
            case 11:
                charater.stat.jump += data.value;
                break;
            case 12:
                charater.stat.run += data.value;
                break;
        }
    }
    public static void AddSkinProperty(ref CharacterInfo charater, SkinAddAttributeData data)
    {
        // Same mapping as AddCrestProperty, keyed on data.type instead of an id.
        switch (data.type)
        {
            case 1:
                charater.stat.dunknLayup += data.value;
                break;
            case 2:
                charater.stat.near += data.value;
                break;
            case 3:
                charater.stat.middle += data.value;
                break;
            case 4:
                charater.stat.threepoint += data.value;
                break;
            case 5:
                charater.stat.steal += data.value;
                break;
            case 6:
                charater.stat.block += data.value;
                break;
            case 7:
                charater.stat.rebound += data.value;
                break;
            case 8:
                charater.stat.power += data.value;
                break;
            case 9:
                charater.stat.dribble += data.value;
                break;
            case 10:
                charater.stat.pass += data.value;
                break;
            case 11:
                charater.stat.jump += data.value;
                break;
            case 12:
                charater.stat.run += data.value;
                break;
        }
    }
    void GetHeroLevelAttribute(CsvFile.CsvFileReader reader, HeroDataManager.HeroType type)
    {

        List<String> rows = new List<string>();
        //skip the first four rows
        reader.ReadRow(rows);
        // The results of these four reads are ignored. A file with four rows or fewer leaves the
        // loop below with no rows, and an empty list is cached.
        reader.ReadRow(rows);
        reader.ReadRow(rows);
        reader.ReadRow(rows);
        var list = new List<HeroData>();
        while (reader.ReadRow(rows))
        {
            var data = new HeroData();
            // The same rows list is refilled on each read and passed to every new HeroData.
            data.SetAttribute(rows);
            list.Add(data);
        }

        //cache it
        if (!dic.ContainsKey(type))
        {
            dic.Add(type, list);
        }
    }
}
