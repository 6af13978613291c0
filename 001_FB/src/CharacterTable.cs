/*
 * Loads the character CSV from the asset bundle into a list of typed rows on first use and answers
 * lookups by any of its columns. Every row-reading accessor calls StaticLoad first, so the bundle
 * asset is read only until a Load has completed; Load can also be called directly with CSV text to
 * replace the data. Each column has a Find (first match) and a FindAll (all matches) lookup. Each
 * scans the list once per distinct searched value and keeps the answer, a miss included, in its
 * own dictionary until the next Load clears it. Row adds lazily resolved views of its key fields:
 * a parsed position enum, three stat rows sharing statID, and a fever row looked up by
 * characterid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using C2TPro;

/// <summary>
/// All state is static, so every caller shares one row list and one set of caches. A Load or
/// StaticLoad reached from any code path changes what every later lookup returns.
/// </summary>
public static class CharacterTable
{
    /// <summary>
    /// Used only by StaticLoad, and only while isLoaded is false, so after Load has completed once,
    /// this asset is not read again.
    /// </summary>
    public const string PATH = "assets/fbshare/res/tables/character.csv";

    /// <summary>
    /// One parsed CSV data line. Load fills the public fields in column order. The private fields
    /// further down are memo slots for the derived properties; Load never sets them, so they start
    /// at their defaults on every new Row.
    /// </summary>
    public class Row
    {
        /// <summary>
        /// Fields from id to InGameScale map to CSV cells 0 to 32 by position, not by header name.
        /// Inserting or reordering a column in the file shifts every later field; for example, a
        /// new column at index 5 would put the old bodyShape text into positionStr.
        /// </summary>
        public int id;
        public int characterid;
        public int skin_index;
        public string name;
        public string fbx;
        public string bodyShape;
        public string positionStr;
        public string statID;
        public float height;
        public int skinID;
        public int iconID;
        public int ifHasBall;
        public int hand;
        public string prefab;
        public string animator;
        public string standback_animator;
        public string skinName;
        public int titleType;
        public int qulity;
        public int getType;
        public string price_list;
        public int limit_seconds;
        public int isskin;
        public string attrs;
        public string default_attrs;
        public string attrs_price;
        public string effect;
        public string showup;
        public string skin_rank;
        public string audio;
        public string convert_frag2;
        public string frag_num2;
        public float InGameScale;

        /// <summary>
        /// Holds the last positionStr that was parsed. It starts null, so the first read of
        /// position parses unless positionStr is itself null; in that case position returns the
        /// enum's default value without parsing.
        /// </summary>
        private string _positionStr;
        private FB.Character.GamePosition _position;
        /// <summary>
        /// Derived on demand rather than in Load. Text that names no GamePosition member only
        /// throws when position is first read, not while the table loads.
        /// </summary>
        public FB.Character.GamePosition position
        {
            get
            {
                // Reparses only when positionStr differs from the text parsed last time, so
                // repeated reads cost one string comparison. Assigning a new positionStr to a row
                // is picked up on the next read.
                if (_positionStr != positionStr)
                {
                    // This Enum.Parse overload is case sensitive and throws ArgumentException for
                    // empty or unknown text. It also accepts a numeric string such as "2", which
                    // yields the enum value 2 whether or not a member has that value.
                    _position = (FB.Character.GamePosition)Enum.Parse(typeof(FB.Character.GamePosition), positionStr);
                    _positionStr = positionStr;
                }
                return _position;
            }
        }

        /// <summary>
        /// Key for the three stat rows below. Like _positionStr it starts null, so a null statID
        /// never triggers a lookup and all three rows stay null.
        /// </summary>
        private string _statID;
        private StatTable.Row _legacyStat;
        private BasicStatTable.Row _basicStat;
        private StatRangeTable.Row _statRange;

        /// <summary>
        /// Refreshes all three stat rows together whenever statID differs from the last key, so
        /// they always come from the same statID. Whatever each Find_id returns, null included, is
        /// kept and not asked again until statID changes.
        /// </summary>
        private void loadStat()
        {
            if (_statID != statID)
            {
                _legacyStat = StatTable.Find_id(statID);
                _basicStat = BasicStatTable.Find_id(statID);
                _statRange = StatRangeTable.Find_id(statID);
                _statID = statID;
            }
        }

        /// <summary>
        /// Reads go through loadStat like the other two stat properties. Touching this one also
        /// fills basicStat and statRange for the current statID.
        /// </summary>
        [Obsolete("this data is obsolete, should be discussed with game designer.")]
        public StatTable.Row legacyStat
        {
            get
            {
                loadStat();
                return _legacyStat;
            }
        }

        /// <summary>
        /// Shares loadStat's memo with legacyStat and statRange. Reading any of the three triggers
        /// at most one set of three lookups per statID change.
        /// </summary>
        public BasicStatTable.Row basicStat
        {
            get
            {
                loadStat();
                return _basicStat;
            }
        }

        public StatRangeTable.Row statRange
        {
            get
            {
                loadStat();
                return _statRange;
            }
        }

        /// <summary>
        /// Starts at -1000 so that the first read of fever performs a lookup. The null test in
        /// fever covers a row whose characterid really is -1000.
        /// </summary>
        private int _characterid = -1000;
        private FeverTable.Row _fever;
        /// <summary>
        /// Resolved on read rather than in Load, so Load never calls FeverTable.
        /// </summary>
        public FeverTable.Row fever
        {
            get
            {
                // Looks up again when characterid has changed or no row is held. If
                // FeverTable.Find_characterID answers null for a characterid, the lookup repeats
                // on every read instead of being remembered as the stat rows are.
                if (_characterid != characterid || _fever == null)
                {
                    _fever = FeverTable.Find_characterID(characterid);
                    _characterid = characterid;
                }
                return _fever;
            }
        }
    }

    /// <summary>
    /// Rows in file order, without the header line and without lines whose first cell starts with
    /// #. Every Find lookup returns the earliest matching row in this order.
    /// </summary>
    private static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Set only at the very end of Load. If a cell conversion throws during the first load, it
    /// stays false, so the next accessor calls Load again, and that Load begins by clearing the
    /// partial list.
    /// </summary>
    private static bool isLoaded = false;

    /// <summary>
    /// Only reports state; unlike the other accessors it does not trigger StaticLoad.
    /// </summary>
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// Returns the live list, not a copy. Adding or removing rows through it changes what GetAt and
    /// NumRows see, but answers already cached by the Find and FindAll lookups stay as they were.
    /// </summary>
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    /// <summary>
    /// Load clears rowList and the Find_/FindAll_ caches.
    /// </summary>
    public static void Load(string csv)
    {
        // Clearing happens before parsing so that no answer computed against the old rows survives
        // a reload. Without it, Find_id on reloaded data could still hand back a Row object from
        // the previous text.
        rowList.Clear();
        Find_id_Cache.Clear();
        FindAll_id_Cache.Clear();
        Find_characterid_Cache.Clear();
        FindAll_characterid_Cache.Clear();
        Find_skin_index_Cache.Clear();
        FindAll_skin_index_Cache.Clear();
        Find_name_Cache.Clear();
        FindAll_name_Cache.Clear();
        Find_fbx_Cache.Clear();
        FindAll_fbx_Cache.Clear();
        Find_bodyShape_Cache.Clear();
        FindAll_bodyShape_Cache.Clear();
        Find_positionStr_Cache.Clear();
        FindAll_positionStr_Cache.Clear();
        Find_statID_Cache.Clear();
        FindAll_statID_Cache.Clear();
        Find_height_Cache.Clear();
        FindAll_height_Cache.Clear();
        Find_skinID_Cache.Clear();
        FindAll_skinID_Cache.Clear();
        Find_iconID_Cache.Clear();
        FindAll_iconID_Cache.Clear();
        Find_ifHasBall_Cache.Clear();
        FindAll_ifHasBall_Cache.Clear();
        Find_hand_Cache.Clear();
        FindAll_hand_Cache.Clear();
        Find_prefab_Cache.Clear();
        FindAll_prefab_Cache.Clear();
        Find_animator_Cache.Clear();
        FindAll_animator_Cache.Clear();
        Find_standback_animator_Cache.Clear();
        FindAll_standback_animator_Cache.Clear();
        Find_skinName_Cache.Clear();
        FindAll_skinName_Cache.Clear();
        Find_titleType_Cache.Clear();
        FindAll_titleType_Cache.Clear();
        Find_qulity_Cache.Clear();
        FindAll_qulity_Cache.Clear();
        Find_getType_Cache.Clear();
        FindAll_getType_Cache.Clear();
        Find_price_list_Cache.Clear();
        FindAll_price_list_Cache.Clear();
        Find_limit_seconds_Cache.Clear();
        FindAll_limit_seconds_Cache.Clear();
        Find_isskin_Cache.Clear();
        FindAll_isskin_Cache.Clear();
        Find_attrs_Cache.Clear();
        FindAll_attrs_Cache.Clear();
        Find_default_attrs_Cache.Clear();
        FindAll_default_attrs_Cache.Clear();
        Find_attrs_price_Cache.Clear();
        FindAll_attrs_price_Cache.Clear();
        Find_effect_Cache.Clear();
        FindAll_effect_Cache.Clear();
        Find_showup_Cache.Clear();
        FindAll_showup_Cache.Clear();
        Find_skin_rank_Cache.Clear();
        FindAll_skin_rank_Cache.Clear();
        Find_audio_Cache.Clear();
        FindAll_audio_Cache.Clear();
        Find_convert_frag2_Cache.Clear();
        FindAll_convert_frag2_Cache.Clear();
        Find_frag_num2_Cache.Clear();
        FindAll_frag_num2_Cache.Clear();
        Find_InGameScale_Cache.Clear();
        FindAll_InGameScale_Cache.Clear();

        // The result is indexed as lines, then cells. The loop below starts at 1, so the first
        // line, taken as the header, is never parsed as data.
        string[][] lines = CsvParser.Parse(csv);

        // Each line that is not skipped must have at least 33 cells, indices 0 to 32, or reading a
        // missing cell throws IndexOutOfRangeException. The exception ends Load with rowList
        // holding only the rows parsed before that line.
        for (int line_i = 1; line_i < lines.Length; ++line_i)
        {
            // A line is skipped only when its first cell starts with #, such as "#note". A # in
            // any later cell has no effect, and an empty first cell does not skip the line.
            if (lines[line_i][0].StartsWith("#"))
                continue;
            Row row = new Row();
            // A blank numeric cell becomes 0, so a blank id cannot be told apart from a real 0.
            // Non-numeric text throws FormatException. Convert.ToInt32 parses with the current
            // culture, Convert.ToSingle with the invariant culture.
            row.id = string.IsNullOrEmpty(lines[line_i][0]) ? 0 : Convert.ToInt32(lines[line_i][0]);
            row.characterid = string.IsNullOrEmpty(lines[line_i][1]) ? 0 : Convert.ToInt32(lines[line_i][1]);
            row.skin_index = string.IsNullOrEmpty(lines[line_i][2]) ? 0 : Convert.ToInt32(lines[line_i][2]);
            // Text columns are stored exactly as the parser returns them, with no trimming, so
            // string lookups later compare the raw cell text.
            row.name = lines[line_i][3];
            row.fbx = lines[line_i][4];
            row.bodyShape = lines[line_i][5];
            row.positionStr = lines[line_i][6];
            row.statID = lines[line_i][7];
            // This float parse uses the invariant culture, so "1.85" reads the same under a
            // culture that uses a comma.
            row.height = string.IsNullOrEmpty(lines[line_i][8]) ? 0.0f : Convert.ToSingle(lines[line_i][8], System.Globalization.CultureInfo.InvariantCulture);
            row.skinID = string.IsNullOrEmpty(lines[line_i][9]) ? 0 : Convert.ToInt32(lines[line_i][9]);
            row.iconID = string.IsNullOrEmpty(lines[line_i][10]) ? 0 : Convert.ToInt32(lines[line_i][10]);
            row.ifHasBall = string.IsNullOrEmpty(lines[line_i][11]) ? 0 : Convert.ToInt32(lines[line_i][11]);
            row.hand = string.IsNullOrEmpty(lines[line_i][12]) ? 0 : Convert.ToInt32(lines[line_i][12]);
            row.prefab = lines[line_i][13];
            row.animator = lines[line_i][14];
            row.standback_animator = lines[line_i][15];
            row.skinName = lines[line_i][16];
            row.titleType = string.IsNullOrEmpty(lines[line_i][17]) ? 0 : Convert.ToInt32(lines[line_i][17]);
            row.qulity = string.IsNullOrEmpty(lines[line_i][18]) ? 0 : Convert.ToInt32(lines[line_i][18]);
            row.getType = string.IsNullOrEmpty(lines[line_i][19]) ? 0 : Convert.ToInt32(lines[line_i][19]);
            row.price_list = lines[line_i][20];
            row.limit_seconds = string.IsNullOrEmpty(lines[line_i][21]) ? 0 : Convert.ToInt32(lines[line_i][21]);
            row.isskin = string.IsNullOrEmpty(lines[line_i][22]) ? 0 : Convert.ToInt32(lines[line_i][22]);
            row.attrs = lines[line_i][23];
            row.default_attrs = lines[line_i][24];
            row.attrs_price = lines[line_i][25];
            row.effect = lines[line_i][26];
            row.showup = lines[line_i][27];
            row.skin_rank = lines[line_i][28];
            row.audio = lines[line_i][29];
            row.convert_frag2 = lines[line_i][30];
            row.frag_num2 = lines[line_i][31];
            row.InGameScale = string.IsNullOrEmpty(lines[line_i][32]) ? 0.0f : Convert.ToSingle(lines[line_i][32], System.Globalization.CultureInfo.InvariantCulture);
            // The row is added only after all 33 cells have converted, so a cell that fails to
            // convert never leaves a half-filled row in the list.
            rowList.Add(row);
        }

        isLoaded = true;
    }

    /// <summary>
    /// Lazy entry point used by every row-reading accessor: the first call reads the asset and
    /// parses it, and later calls return at once. A direct call to Load with other CSV text also
    /// marks the table loaded, so StaticLoad will then skip the bundle asset.
    /// </summary>
    public static void StaticLoad()
    {
        if (!isLoaded)
        {
            TextAsset csv = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
            Load(csv.text);
        }
    }

    /// <summary>
    /// Counts data rows only. For example, a file with a header, one # line and 10 data rows gives
    /// 10.
    /// </summary>
    public static int NumRows()
    {
        StaticLoad();
        return rowList.Count;
    }

    /// <summary>
    /// The index is zero-based over data rows. An index at or past the end returns null; for
    /// example, with 10 rows GetAt(10) gives null. A negative index reaches the List indexer and
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public static Row GetAt(int i)
    {
        StaticLoad();
        if (rowList.Count <= i)
            return null;
        return rowList[i];
    }

    /// <summary>
    /// Cache for Find_id, keyed by the searched id. It also stores null for ids with no row, so a
    /// miss is scanned once and then answered from the cache.
    /// </summary>
    static Dictionary<int, Row> Find_id_Cache = new Dictionary<int, Row>();
    /// <summary>
    /// Returns the first row in file order whose id equals find. If two rows share id 12, the one
    /// nearer the top wins, and that answer stays fixed in the cache until the next Load.
    /// </summary>
    public static Row Find_id(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_id_Cache.TryGetValue(find, out result))
        {
            // List.Find scans from the start and returns null when nothing matches. The Add on the
            // next line cannot meet a duplicate key, because TryGetValue has just reported the key
            // absent.
            result = rowList.Find(x => x.id == find);
            Find_id_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Each entry holds the very list that FindAll produced. Every caller asking for the same key
    /// receives that same instance, so adding to or removing from it changes later results for that
    /// key.
    /// </summary>
    static Dictionary<int, List<Row>> FindAll_id_Cache = new Dictionary<int, List<Row>>();
    /// <summary>
    /// Returns an empty list, never null, when no row matches, and that empty list is cached like
    /// any other result.
    /// </summary>
    public static List<Row> FindAll_id(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_id_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.id == find);
            FindAll_id_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// When several rows share a characterid, Find_characterid returns the first in file order and
    /// FindAll_characterid returns all of them in that same order.
    /// </summary>
    static Dictionary<int, Row> Find_characterid_Cache = new Dictionary<int, Row>();
    public static Row Find_characterid(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_characterid_Cache.TryGetValue(find, out result))
        {
            // Blank characterid cells were stored as 0, so searching for 0 also matches rows whose
            // cell was empty.
            result = rowList.Find(x => x.characterid == find);
            Find_characterid_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_characterid_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_characterid(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_characterid_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.characterid == find);
            FindAll_characterid_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, Row> Find_skin_index_Cache = new Dictionary<int, Row>();
    public static Row Find_skin_index(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_skin_index_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.skin_index == find);
            Find_skin_index_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_skin_index_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_skin_index(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_skin_index_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.skin_index == find);
            FindAll_skin_index_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// String-keyed caches reject a null key: Dictionary.TryGetValue throws ArgumentNullException,
    /// so Find_name(null) throws instead of searching.
    /// </summary>
    static Dictionary<string, Row> Find_name_Cache = new Dictionary<string, Row>();
    public static Row Find_name(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_name_Cache.TryGetValue(find, out result))
        {
            // The string == operator is ordinal and case sensitive. "Abc" and "abc" are different
            // keys and get separate cache entries.
            result = rowList.Find(x => x.name == find);
            Find_name_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_name_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_name(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_name_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.name == find);
            FindAll_name_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_fbx_Cache = new Dictionary<string, Row>();
    public static Row Find_fbx(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_fbx_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.fbx == find);
            Find_fbx_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_fbx_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_fbx(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_fbx_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.fbx == find);
            FindAll_fbx_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_bodyShape_Cache = new Dictionary<string, Row>();
    public static Row Find_bodyShape(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_bodyShape_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.bodyShape == find);
            Find_bodyShape_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_bodyShape_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_bodyShape(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_bodyShape_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.bodyShape == find);
            FindAll_bodyShape_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_positionStr_Cache = new Dictionary<string, Row>();
    public static Row Find_positionStr(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_positionStr_Cache.TryGetValue(find, out result))
        {
            // Searches the raw positionStr text, not Row.position. It never runs Enum.Parse, so it
            // also finds rows whose text that parse would reject.
            result = rowList.Find(x => x.positionStr == find);
            Find_positionStr_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_positionStr_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_positionStr(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_positionStr_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.positionStr == find);
            FindAll_positionStr_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_statID_Cache = new Dictionary<string, Row>();
    public static Row Find_statID(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_statID_Cache.TryGetValue(find, out result))
        {
            // Compares the statID string only; nothing here calls the stat tables that
            // Row.loadStat uses.
            result = rowList.Find(x => x.statID == find);
            Find_statID_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_statID_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_statID(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_statID_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.statID == find);
            FindAll_statID_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Float keys compare exactly. Find_height(1.85f) matches a cell of "1.85", but a value reached
    /// by arithmetic can differ in its last bit and miss.
    /// </summary>
    static Dictionary<float, Row> Find_height_Cache = new Dictionary<float, Row>();
    public static Row Find_height(float find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_height_Cache.TryGetValue(find, out result))
        {
            // float.NaN never matches, since NaN == NaN is false. The miss is still stored under
            // the NaN key, and later NaN searches are answered from it.
            result = rowList.Find(x => x.height == find);
            Find_height_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<float, List<Row>> FindAll_height_Cache = new Dictionary<float, List<Row>>();
    public static List<Row> FindAll_height(float find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_height_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.height == find);
            FindAll_height_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Each distinct searched value adds an entry that lives until the next Load, including values
    /// that match nothing. Searching many unused ids keeps growing this cache.
    /// </summary>
    static Dictionary<int, Row> Find_skinID_Cache = new Dictionary<int, Row>();
    public static Row Find_skinID(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_skinID_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.skinID == find);
            Find_skinID_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_skinID_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_skinID(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_skinID_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.skinID == find);
            FindAll_skinID_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, Row> Find_iconID_Cache = new Dictionary<int, Row>();
    public static Row Find_iconID(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_iconID_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.iconID == find);
            Find_iconID_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_iconID_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_iconID(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_iconID_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.iconID == find);
            FindAll_iconID_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// For a column with few distinct values, FindAll returns large shared lists. For example, if
    /// every row holds 0, the cached list for 0 contains every row.
    /// </summary>
    static Dictionary<int, Row> Find_ifHasBall_Cache = new Dictionary<int, Row>();
    public static Row Find_ifHasBall(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_ifHasBall_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.ifHasBall == find);
            Find_ifHasBall_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_ifHasBall_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_ifHasBall(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_ifHasBall_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.ifHasBall == find);
            FindAll_ifHasBall_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, Row> Find_hand_Cache = new Dictionary<int, Row>();
    public static Row Find_hand(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_hand_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.hand == find);
            Find_hand_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_hand_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_hand(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_hand_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.hand == find);
            FindAll_hand_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Empty-string searches are ordinary keys here. They match rows whose cell text is exactly
    /// empty, and the result is cached like any other value.
    /// </summary>
    static Dictionary<string, Row> Find_prefab_Cache = new Dictionary<string, Row>();
    public static Row Find_prefab(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_prefab_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.prefab == find);
            Find_prefab_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_prefab_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_prefab(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_prefab_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.prefab == find);
            FindAll_prefab_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_animator_Cache = new Dictionary<string, Row>();
    public static Row Find_animator(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_animator_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.animator == find);
            Find_animator_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_animator_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_animator(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_animator_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.animator == find);
            FindAll_animator_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_standback_animator_Cache = new Dictionary<string, Row>();
    public static Row Find_standback_animator(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_standback_animator_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.standback_animator == find);
            Find_standback_animator_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_standback_animator_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_standback_animator(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_standback_animator_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.standback_animator == find);
            FindAll_standback_animator_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_skinName_Cache = new Dictionary<string, Row>();
    public static Row Find_skinName(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_skinName_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.skinName == find);
            Find_skinName_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_skinName_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_skinName(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_skinName_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.skinName == find);
            FindAll_skinName_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, Row> Find_titleType_Cache = new Dictionary<int, Row>();
    public static Row Find_titleType(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_titleType_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.titleType == find);
            Find_titleType_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_titleType_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_titleType(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_titleType_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.titleType == find);
            FindAll_titleType_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, Row> Find_qulity_Cache = new Dictionary<int, Row>();
    public static Row Find_qulity(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_qulity_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.qulity == find);
            Find_qulity_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_qulity_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_qulity(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_qulity_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.qulity == find);
            FindAll_qulity_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, Row> Find_getType_Cache = new Dictionary<int, Row>();
    public static Row Find_getType(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_getType_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.getType == find);
            Find_getType_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_getType_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_getType(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_getType_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.getType == find);
            FindAll_getType_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Matches the whole cell text exactly, with no splitting. Searching for only part of a cell's
    /// text returns null.
    /// </summary>
    static Dictionary<string, Row> Find_price_list_Cache = new Dictionary<string, Row>();
    public static Row Find_price_list(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_price_list_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.price_list == find);
            Find_price_list_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_price_list_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_price_list(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_price_list_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.price_list == find);
            FindAll_price_list_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Int lookups match the parsed value, not the cell text. A cell of "007" was converted to 7
    /// and is found by Find_limit_seconds(7).
    /// </summary>
    static Dictionary<int, Row> Find_limit_seconds_Cache = new Dictionary<int, Row>();
    public static Row Find_limit_seconds(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_limit_seconds_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.limit_seconds == find);
            Find_limit_seconds_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_limit_seconds_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_limit_seconds(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_limit_seconds_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.limit_seconds == find);
            FindAll_limit_seconds_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// A cached key reflects the rows present when that value was first searched. Rows added later
    /// through GetRowList are not seen under that key until Load runs again.
    /// </summary>
    static Dictionary<int, Row> Find_isskin_Cache = new Dictionary<int, Row>();
    public static Row Find_isskin(int find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_isskin_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.isskin == find);
            Find_isskin_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<int, List<Row>> FindAll_isskin_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_isskin(int find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_isskin_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.isskin == find);
            FindAll_isskin_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_attrs_Cache = new Dictionary<string, Row>();
    public static Row Find_attrs(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_attrs_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.attrs == find);
            Find_attrs_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_attrs_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_attrs(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_attrs_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.attrs == find);
            FindAll_attrs_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_default_attrs_Cache = new Dictionary<string, Row>();
    public static Row Find_default_attrs(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_default_attrs_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.default_attrs == find);
            Find_default_attrs_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_default_attrs_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_default_attrs(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_default_attrs_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.default_attrs == find);
            FindAll_default_attrs_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_attrs_price_Cache = new Dictionary<string, Row>();
    public static Row Find_attrs_price(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_attrs_price_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.attrs_price == find);
            Find_attrs_price_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_attrs_price_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_attrs_price(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_attrs_price_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.attrs_price == find);
            FindAll_attrs_price_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_effect_Cache = new Dictionary<string, Row>();
    public static Row Find_effect(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_effect_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.effect == find);
            Find_effect_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_effect_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_effect(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_effect_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.effect == find);
            FindAll_effect_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_showup_Cache = new Dictionary<string, Row>();
    public static Row Find_showup(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_showup_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.showup == find);
            Find_showup_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_showup_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_showup(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_showup_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.showup == find);
            FindAll_showup_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_skin_rank_Cache = new Dictionary<string, Row>();
    public static Row Find_skin_rank(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_skin_rank_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.skin_rank == find);
            Find_skin_rank_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_skin_rank_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_skin_rank(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_skin_rank_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.skin_rank == find);
            FindAll_skin_rank_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_audio_Cache = new Dictionary<string, Row>();
    public static Row Find_audio(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_audio_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.audio == find);
            Find_audio_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_audio_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_audio(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_audio_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.audio == find);
            FindAll_audio_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, Row> Find_convert_frag2_Cache = new Dictionary<string, Row>();
    public static Row Find_convert_frag2(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_convert_frag2_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.convert_frag2 == find);
            Find_convert_frag2_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_convert_frag2_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_convert_frag2(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_convert_frag2_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.convert_frag2 == find);
            FindAll_convert_frag2_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Stored as text, not converted to a number, so the search needs the exact cell spelling: "5"
    /// and "05" are different keys.
    /// </summary>
    static Dictionary<string, Row> Find_frag_num2_Cache = new Dictionary<string, Row>();
    public static Row Find_frag_num2(string find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_frag_num2_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.frag_num2 == find);
            Find_frag_num2_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<string, List<Row>> FindAll_frag_num2_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_frag_num2(string find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_frag_num2_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.frag_num2 == find);
            FindAll_frag_num2_Cache.Add(find, result);
        }
        return result;
    }

    /// <summary>
    /// Blank InGameScale cells were stored as 0.0f. Find_InGameScale(0f) therefore returns the
    /// first row whose scale cell was blank or held an explicit zero.
    /// </summary>
    static Dictionary<float, Row> Find_InGameScale_Cache = new Dictionary<float, Row>();
    public static Row Find_InGameScale(float find)
    {
        StaticLoad();
        Row result = null;
        if (!Find_InGameScale_Cache.TryGetValue(find, out result))
        {
            result = rowList.Find(x => x.InGameScale == find);
            Find_InGameScale_Cache.Add(find, result);
        }
        return result;
    }

    static Dictionary<float, List<Row>> FindAll_InGameScale_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns rows in file order, so element 0 of a non-empty result is the same row that
    /// Find_InGameScale returns for the same value.
    /// </summary>
    public static List<Row> FindAll_InGameScale(float find)
    {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_InGameScale_Cache.TryGetValue(find, out result))
        {
            result = rowList.FindAll(x => x.InGameScale == find);
            FindAll_InGameScale_Cache.Add(find, result);
        }
        return result;
    }
}
