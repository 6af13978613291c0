/*
 * Holds head and frame records. UserHeadFrameData carries per-player state such as locked and used
 * flags, while LocalFrameData is a row from the headframe CSV table whose display texts come from
 * localization keys built from its type and id. UserHeadFrameDataManager loads that table
 * asynchronously into one static list and exposes it split by type, so its lists are empty until
 * the load callback has run.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using System.IO;
using CsvFile;

public class UserHeadFrameData
{
    public int id;
    public HeadFrameType frameType;
    public bool isLocked;
    public int headType;
    private bool used;

    public bool isUsed 
    {
        get { return used; }
        set
        { 
            used = value;
        }
    }

    public UserHeadFrameData() { }

    /// <summary>
    /// The constructor and SetData assign the same five fields, so an existing instance can be
    /// refilled instead of replaced.
    /// </summary>
    public UserHeadFrameData(int _id, HeadFrameType _frameType, bool _isLocked, int _headType, bool _isUsed)
    {
        this.id = _id;
        this.isLocked = _isLocked;
        this.frameType = _frameType;
        this.headType = _headType;
        this.isUsed = _isUsed;
    }

    public void SetData(int _id, HeadFrameType _frameType, bool _isLocked, int _headType, bool _isUsed)
    {
        this.id = _id;
        this.isLocked = _isLocked;
        this.frameType = _frameType;
        this.headType = _headType;
        this.isUsed = _isUsed;
    }
}
public class LocalFrameData
{
    public HeadFrameType headType;

    public int id;

    /// <summary>
    /// Keys join a type prefix and the id: a Frame with id 5 reads "FrameName_5", a Head with id 5
    /// reads "HeadName_5", and any other type yields an empty string.
    /// </summary>
    public StringJoiner name
    {
        get
        {
            if (headType == HeadFrameType.Head)
                return I2.Loc.LocalizationManager.GetTranslation("HeadName_" + id);
            else if (headType == HeadFrameType.Frame)
                return I2.Loc.LocalizationManager.GetTranslation("FrameName_" + id);
            else
                return string.Empty;
        }
    }
    public StringJoiner desc
    {
        get
        {
            if (headType == HeadFrameType.Head)
                return I2.Loc.LocalizationManager.GetTranslation("HeadDesc_" + id);
            else if (headType == HeadFrameType.Frame)
                return I2.Loc.LocalizationManager.GetTranslation("FrameDesc_" + id);
            else
                return string.Empty;
        }
    }
    /// <summary>
    /// Heads have no condition text; only frames look up "FrameCondition_" plus the id.
    /// </summary>
    public StringJoiner condition
    {
        get
        {
            if (headType == HeadFrameType.Head)
                return string.Empty;
            else if (headType == HeadFrameType.Frame)
                return I2.Loc.LocalizationManager.GetTranslation("FrameCondition_" + id);
            else
                return string.Empty;
        }
    }
}

public class UserHeadFrameDataManager
{
    static List<LocalFrameData> userHeadFrameList = new List<LocalFrameData>();

    public static void LoadHeadFrameData()
    {
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/tables/ch_headframe.csv", (objs) =>
        {
            // An empty or failed load leaves the previous list untouched, since Clear runs only
            // after this check.
            if (objs == null || objs.Length <= 0)
                return;

            userHeadFrameList.Clear();
            LocalFrameData headData = null;
            TextAsset text = objs[0] as TextAsset;
            MemoryStream fileStream = new MemoryStream(text.bytes);
            fileStream.Seek(0, SeekOrigin.Begin);
            using (CsvFileReader reader = new CsvFileReader(fileStream))
            {
                List<string> lis = new List<string>();
                // The first three rows of the table are headers and are read and discarded before
                // the data rows.
                reader.ReadRow(lis);                                                //第一行注释
                reader.ReadRow(lis);                                                //第二行注释
                reader.ReadRow(lis);                                                //第三行注释

                while (reader.ReadRow(lis))        //读取表格行
                {
                    headData = new LocalFrameData();
                    // Column 0 holds the numeric HeadFrameType and column 1 the id; a non-numeric
                    // cell makes int.Parse throw inside the load callback.
                    headData.headType = (HeadFrameType)int.Parse(lis[0].Trim());
                    headData.id = int.Parse(lis[1].Trim());

                    if (!userHeadFrameList.Contains(headData))
                        userHeadFrameList.Add(headData);
                }
            }
        }
        );
    }

    public static List<LocalFrameData> HeadDataList
    {
        get
        {
            // Both lists return null rather than an empty list before the table has loaded, and
            // otherwise build a new filtered list on each access.
            if (userHeadFrameList == null || userHeadFrameList.Count <= 0)
                return null;
            return userHeadFrameList.FindAll((one) => { return one.headType == HeadFrameType.Head; });
        }
    }
    public static List<LocalFrameData> FrameDataList
    {
        get
        {
            if (userHeadFrameList == null || userHeadFrameList.Count <= 0)
                return null;
            return userHeadFrameList.FindAll((one) => { return one.headType == HeadFrameType.Frame; });
        }
    }
}
