/*
 * Loads AI tuning tables from AI_Behaviac.csv and AIFever.csv into dictionaries on a lazily
 * created singleton, and answers lookups from them. The constructor runs LoadAIDatas, which parses
 * both files and sets isLoaded. configItems stores each row under both its bare game mode and a
 * mode_scene_character_userAI key, so GetAIData can fall back from specific to general entries. A
 * method with a static Lua hook hands all its work to it, while a fix function runs first and the
 * C# body continues.
 */
using LuaInterface;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace FB
{
public class BehaviacConfig
{
    private static LuaFunction m_Hook_LoadAIDatas;
    private static LuaFunction m_Fix_LoadAIDatas;
    private static LuaFunction m_Hook_LoadBehaviacConfigData;
    private static LuaFunction m_Fix_LoadBehaviacConfigData;
    private static LuaFunction m_Hook_LoadAIFeverInfos;
    private static LuaFunction m_Fix_LoadAIFeverInfos;
    private static LuaFunction m_Hook_GetAIData;
    private static LuaFunction m_Fix_GetAIData;
    private static LuaFunction m_Hook_GetAIDataByBehaviacFile;
    private static LuaFunction m_Fix_GetAIDataByBehaviacFile;
    private static LuaFunction m_Hook_GetFeverByModelIndex;
    private static LuaFunction m_Fix_GetFeverByModelIndex;
    private static LuaFunction m_Hook_GetAIData_1;
    private static LuaFunction m_Fix_GetAIData_1;
    /// <summary>
    /// Created on the first read of instance and never reassigned afterward.
    /// </summary>
    private static BehaviacConfig instance_ = null;

    public Dictionary<string, BehaviacConfigItem> configItems = new Dictionary<string, BehaviacConfigItem>();
    public Dictionary<int, AIFeverInfo> feverInfos = new Dictionary<int, AIFeverInfo>();
    /// <summary>
    /// Set only by LoadAIDatas after both tables are parsed; if a hook replaces LoadAIDatas it
    /// stays false, and each GetAIData or GetAIDataByBehaviacFile call then reparses the behaviour
    /// table.
    /// </summary>
    private bool isLoaded;

    private BehaviacConfig()
    {
        // The constructor is private, so this load runs only through the instance property.
        this.LoadAIDatas();
    }

    private void LoadAIDatas()
    {
        if (m_Hook_LoadAIDatas != null)
        {
            m_Hook_LoadAIDatas.Call(new object[] { this });
            return;
        }
        if (m_Fix_LoadAIDatas != null)
        {
            m_Fix_LoadAIDatas.Call(new object[] { this });
        }
        if (!this.isLoaded)
        {
            this.LoadBehaviacConfigData();
            this.LoadAIFeverInfos();
            this.isLoaded = true;
        }
    }

    private void LoadBehaviacConfigData()
    {
        if (m_Hook_LoadBehaviacConfigData != null)
        {
            m_Hook_LoadBehaviacConfigData.Call(new object[] { this });
            return;
        }
        if (m_Fix_LoadBehaviacConfigData != null)
        {
            m_Fix_LoadBehaviacConfigData.Call(new object[] { this });
        }
        // The asset bytes are wrapped in a MemoryStream and read as CSV, with
        // EmptyLineBehavior.NoColumns passed to the reader.
        TextAsset text = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "AI_Behaviac.csv");
        MemoryStream stream = new MemoryStream(text.bytes);
        stream.Seek(0L, SeekOrigin.Begin);
        // The using block disposes the reader, and the stream is closed afterward.
        using (CsvFile.CsvFileReader reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
        {
            this.ParseAIBehaviac(reader);
        }
        stream.Close();
    }

    private void LoadAIFeverInfos()
    {
        if (m_Hook_LoadAIFeverInfos != null)
        {
            m_Hook_LoadAIFeverInfos.Call(new object[] { this });
            return;
        }
        if (m_Fix_LoadAIFeverInfos != null)
        {
            m_Fix_LoadAIFeverInfos.Call(new object[] { this });
        }
        TextAsset text = AssetBundleLoader.LoadTextAsset("Assets/FBShare/Res/Tables/", "AIFever.csv");
        MemoryStream stream = new MemoryStream(text.bytes);
        stream.Seek(0L, SeekOrigin.Begin);
        using (CsvFile.CsvFileReader reader = new CsvFile.CsvFileReader(stream, CsvFile.EmptyLineBehavior.NoColumns))
        {
            this.ParseAIFever(reader);
        }
        stream.Close();
    }

    public void ParseAIBehaviac(CsvFile.CsvFileReader reader)
    {
        // Clearing first means reparsing replaces the entries rather than merging with them.
        this.configItems.Clear();
        List<string> row = new List<string>();
        // The first row is read and discarded as the header.
        reader.ReadRow(row);
        while (reader.ReadRow(row))
        {
            // Each field comes from a fixed column, 0 through 32, so every data row needs at least
            // 33 columns. Integers go through string2int and delays through string2float.
            BehaviacConfigItem item;
            item.gameMode = row[0];
            item.SceneIndex = AIManager.string2int(row[1]);
            // Column 2 is turned into a model id by CharacterDataManager, so CharID, and the keys
            // built from it, hold model ids rather than the raw column value.
            item.CharID = CharacterDataManager.instance.GetModelId(AIManager.string2int(row[2]));
            item.BehaviacFile = row[3];
            item.user_ai = AIManager.string2int(row[4]);
            item.level = AIManager.string2int(row[5]);
            item.ThreePtsShoot_probability = AIManager.string2int(row[6]);
            item.ThreePtsShoot_delay = AIManager.string2float(row[7]);
            item.Layup_probability = AIManager.string2int(row[8]);
            item.Layup_delay = AIManager.string2float(row[9]);
            item.InsideDunk_probability = AIManager.string2int(row[10]);
            item.InsideShot_probability = AIManager.string2int(row[11]);
            item.InsideShot_delay = AIManager.string2float(row[12]);
            item.MiddleShot_probability = AIManager.string2int(row[13]);
            item.MiddleShot_delay = AIManager.string2float(row[14]);
            item.PostUp_probability = AIManager.string2int(row[15]);
            item.ThreeLineMoving_probability = AIManager.string2int(row[0x10]);
            item.Block_probability = AIManager.string2int(row[0x11]);
            item.Block_delay = AIManager.string2float(row[0x12]);
            item.DefStance_probability = AIManager.string2int(row[0x13]);
            item.Steal_probability = AIManager.string2int(row[20]);
            item.Steal_delay = AIManager.string2float(row[0x15]);
            item.Rebound_probability = AIManager.string2int(row[0x16]);
            item.Rebound_delay = AIManager.string2float(row[0x17]);
            item.BoxOut_probability = AIManager.string2int(row[0x18]);
            item.BoxOut_delay = AIManager.string2float(row[0x19]);
            item.Dunk_probability = AIManager.string2int(row[0x1a]);
            item.Dunk_delay = AIManager.string2float(row[0x1b]);
            item.FeverMaxCount = AIManager.string2int(row[0x1c]);
            item.MinScoreUserBeyondAI = AIManager.string2int(row[0x1d]);
            item.NicePassGoalIn = AIManager.string2int(row[0x1e]);
            item.goalIn_probability = AIManager.string2int(row[0x1f]);
            item.maxOwnerBallTime = AIManager.string2int(row[0x20]);

            // Only the first row for a mode is kept under the bare mode key, making it that mode's
            // last fallback.
            if (!this.configItems.ContainsKey(row[0]))
            {
                this.configItems[row[0]] = item;
            }
            // For example, mode X, scene 3, CharID 12 and user_ai 1 give "X_3_12_1"; later rows
            // with the same key are ignored.
            string key = row[0] + "_" + item.SceneIndex + "_" + item.CharID + "_" + item.user_ai;
            if (!this.configItems.ContainsKey(key))
            {
                this.configItems[key] = item;
            }
        }
    }

    public void ParseAIFever(CsvFile.CsvFileReader reader)
    {
        this.feverInfos.Clear();

        List<string> row = new List<string>();
        // The header row is skipped here too.
        reader.ReadRow(row);
        while (reader.ReadRow(row))
        {
            AIFeverInfo info;
            info.charID = AIManager.string2int(row[0]);
            // Column 1 is not read; the fever name comes from column 2.
            info.feverName = row[2];
            // The first row for each charID wins. These keys come straight from column 0, without
            // the model-id conversion used for configItems.
            if (!this.feverInfos.ContainsKey(info.charID))
            {
                this.feverInfos.Add(info.charID, info);
            }
        }
    }

    public BehaviacConfigItem GetAIData(string mode, int sceneID, int charID, int user_ai)
    {
        if (m_Hook_GetAIData != null)
        {
            return (BehaviacConfigItem) m_Hook_GetAIData.Call(new object[] { this, mode, sceneID, charID, user_ai })[0];
        }
        if (m_Fix_GetAIData != null)
        {
            m_Fix_GetAIData.Call(new object[] { this, mode, sceneID, charID, user_ai });
        }
        // Only the behaviour table is reloaded here; feverInfos is left as it is.
        if (!this.isLoaded)
        {
            this.LoadBehaviacConfigData();
        }
        // Lookup order is the exact key, then character 0 for the same mode, scene and user_ai,
        // then the mode alone, then a default item. For ("X", 3, 12, 1) that tries "X_3_12_1",
        // "X_3_0_1", then "X".
        string key = mode + "_" + sceneID + "_" + charID + "_" + user_ai;
        if (this.configItems.ContainsKey(key))
        {
            return this.configItems[key];
        }
        key = mode + "_" + sceneID + "_0_" + user_ai;
        if (this.configItems.ContainsKey(key))
        {
            return this.configItems[key];
        }
        if (this.configItems.ContainsKey(mode))
        {
            return this.configItems[mode];
        }
        return default(BehaviacConfigItem);
    }

    public BehaviacConfigItem GetAIDataByBehaviacFile(string mode, string behaviacFile, int user_ai)
    {
        if (m_Hook_GetAIDataByBehaviacFile != null)
        {
            return (BehaviacConfigItem)m_Hook_GetAIDataByBehaviacFile.Call(new object[] { this, mode, behaviacFile, user_ai })[0];
        }
        if (m_Fix_GetAIDataByBehaviacFile != null)
        {
            m_Fix_GetAIDataByBehaviacFile.Call(new object[] { this, mode, behaviacFile, user_ai });
        }
        if (!this.isLoaded)
        {
            this.LoadBehaviacConfigData();
        }
        // Returns the first matching value the dictionary yields. A row can match through either
        // of its two keys, and the .NET Dictionary does not define its enumeration order.
        foreach (KeyValuePair<string, BehaviacConfigItem> pair in this.configItems)
        {
            if (((pair.Value.gameMode == mode) && (pair.Value.BehaviacFile == behaviacFile)) && (pair.Value.user_ai == user_ai))
            {
                return pair.Value;
            }
        }
        // If nothing matches, the fallback is the row with the named behaviac file, the same mode
        // and the same user_ai.
        foreach (KeyValuePair<string, BehaviacConfigItem> pair2 in this.configItems)
        {
            if (((pair2.Value.gameMode == mode) && (pair2.Value.BehaviacFile == "FB_BT_Character_MONMhard")) && (pair2.Value.user_ai == user_ai))
            {
                return pair2.Value;
            }
        }
        return default(BehaviacConfigItem);
    }

    public CharacterBehaviour.ID GetFeverByModelIndex(int modelIndex)
    {
        if (m_Hook_GetFeverByModelIndex != null)
        {
            return (CharacterBehaviour.ID)m_Hook_GetFeverByModelIndex.Call(new object[] { this, modelIndex })[0];
        }
        if (m_Fix_GetFeverByModelIndex != null)
        {
            m_Fix_GetFeverByModelIndex.Call(new object[] { this, modelIndex });
        }
        // An unknown model index yields None.
        if (!this.feverInfos.ContainsKey(modelIndex))
        {
            return CharacterBehaviour.ID.None;
        }
        // The stored name is compared with the enum names by exact, case-sensitive string match;
        // besides None, only these fifteen behaviours can be returned.
        string str = this.feverInfos[modelIndex].feverName;
        if (CharacterBehaviour.ID.SkyHookShot.ToString() == str)
        {
            return CharacterBehaviour.ID.SkyHookShot;
        }
        if (CharacterBehaviour.ID.BackstepJumpShot.ToString() == str)
        {
            return CharacterBehaviour.ID.BackstepJumpShot;
        }
        if (CharacterBehaviour.ID.DriveinFakeJumpShot.ToString() == str)
        {
            return CharacterBehaviour.ID.DriveinFakeJumpShot;
        }
        if (CharacterBehaviour.ID.StealAndCatch.ToString() == str)
        {
            return CharacterBehaviour.ID.StealAndCatch;
        }
        if (CharacterBehaviour.ID.DivingSmash.ToString() == str)
        {
            return CharacterBehaviour.ID.DivingSmash;
        }
        if (CharacterBehaviour.ID.FeverDoubleClutch.ToString() == str)
        {
            return CharacterBehaviour.ID.FeverDoubleClutch;
        }
        if (CharacterBehaviour.ID.ThreePointFreeThrow.ToString() == str)
        {
            return CharacterBehaviour.ID.ThreePointFreeThrow;
        }
        if (CharacterBehaviour.ID.BackRollTurn.ToString() == str)
        {
            return CharacterBehaviour.ID.BackRollTurn;
        }
        if (CharacterBehaviour.ID.FeverWelcomeToFeverCity.ToString() == str)
        {
            return CharacterBehaviour.ID.FeverWelcomeToFeverCity;
        }
        if (CharacterBehaviour.ID.FeverManualThreepointshot.ToString() == str)
        {
            return CharacterBehaviour.ID.FeverManualThreepointshot;
        }
        if (CharacterBehaviour.ID.FeverWizSpecialDunk.ToString() == str)
        {
            return CharacterBehaviour.ID.FeverWizSpecialDunk;
        }
        if (CharacterBehaviour.ID.FeverDreamShakelayup.ToString() == str)
        {
            return CharacterBehaviour.ID.FeverDreamShakelayup;
        }
        if (CharacterBehaviour.ID.OverdribbleAndDunk.ToString() == str)
        {
            return CharacterBehaviour.ID.OverdribbleAndDunk;
        }
        if (CharacterBehaviour.ID.PowerRebound.ToString() == str)
        {
            return CharacterBehaviour.ID.PowerRebound;
        }
        if (CharacterBehaviour.ID.PowerBoxout.ToString() == str)
        {
            return CharacterBehaviour.ID.PowerBoxout;
        }
        return CharacterBehaviour.ID.None;
    }

    /// <summary>
    /// Unless a hook supplies a result, this overload reads no table and returns a new
    /// default-valued item.
    /// </summary>
    public BehaviacConfigItem GetAIData(string mode, int scenceID, int charID, bool user_ai)
    {
        if (m_Hook_GetAIData_1 != null)
        {
            return (BehaviacConfigItem) m_Hook_GetAIData_1.Call(new object[] { this, mode, scenceID, charID, user_ai })[0];
        }
        if (m_Fix_GetAIData_1 != null)
        {
            m_Fix_GetAIData_1.Call(new object[] { this, mode, scenceID, charID, user_ai });
        }
        return new BehaviacConfigItem();
    }

    /// <summary>
    /// The first access builds the instance and so loads both CSV files.
    /// </summary>
    public static BehaviacConfig instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new BehaviacConfig();
            }
            return instance_;
        }
    }
}
}
