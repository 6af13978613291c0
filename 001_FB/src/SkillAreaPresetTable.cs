/*
 * Holds skill area preset rows read from a CSV text asset and answers lookups on them. Every
 * public accessor except IsLoaded first calls StaticLoad, which reads the asset at PATH through
 * AssetBundleLoader and runs Load once. Load can also be called directly to replace the data with
 * other CSV text. Load fills rowList in file order and empties every lookup cache, so results
 * obtained before a reload may point at discarded rows. Each of the sixteen Row fields has a Find
 * method returning the first matching row and a FindAll method returning every match; both scan
 * rowList only when their per-field dictionary has no entry for the searched value.
 */
using UnityEngine;
using System.Collections.Generic;
using C2TPro;

/// <summary>
/// Static table of skill area presets. It loads itself on first access, and every Find cache lives
/// until the next Load.
/// </summary>
public static class SkillAreaPresetTable
{
    /// <summary>
    /// One parsed data line, each field taken from the CSV column at the same position, from index
    /// in column 0 to characterBehaviour in column 15. The same Row object is held by rowList and
    /// by every cache entry that matched it. Changing a field on a returned row is therefore seen
    /// everywhere, while cache entries keyed on the old value keep returning that row until the
    /// next Load.
    /// </summary>
    public class Row
    {
        /// <summary>
        /// Read from column 0, and a blank cell gives 0. Load does not reject duplicates, so
        /// several rows may share a value and Find_index then returns only the first of them.
        /// </summary>
        public int index;
        /// <summary>
        /// minX, maxX, minZ and maxZ come from columns 1 to 4 and are parsed and searched
        /// independently of one another.
        /// </summary>
        public float minX;
        public float maxX;
        public float minZ;
        public float maxZ;
        /// <summary>
        /// Bool columns turn a blank cell into false, so a row whose cell was left empty cannot be
        /// told apart from one that says False.
        /// </summary>
        public bool checkTPL;
        public float distanceFromTPL;
        public bool isInsideTPL;
        public float exceptDistanceFromRim;
        public float permittedDistanceFromRim;
        public float arcBegin;
        public float arcAngle;
        public float minRadius;
        public float maxRadius;
        public bool exclude;
        public string characterBehaviour;
    }

    /// <summary>
    /// Asset path that StaticLoad passes to AssetBundleLoader. It is read only while the table is
    /// not yet loaded.
    /// </summary>
    public const string PATH = "assets/fbgame/res/tables/skillareapreset.csv";
    /// <summary>
    /// Rows in CSV order, with the header and comment rows removed. This order decides which row a
    /// Find method returns when several match, and GetAt indexes straight into it.
    /// </summary>
    private static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Set only at the very end of Load. While it is false, each accessor that calls StaticLoad
    /// tries to read the asset again.
    /// </summary>
    private static bool isLoaded = false;

    /// <summary>
    /// Reports the flag without triggering a load, unlike the other public accessors.
    /// </summary>
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// Returns the table's own list rather than a copy. Adding, removing or reordering its items
    /// changes what NumRows, GetAt and later uncached scans see, while results already in the
    /// caches stay as they were.
    /// </summary>
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    /// <summary>
    /// Replaces the whole table with the rows in csv. The first CSV row is treated as a header, and
    /// each data row needs at least sixteen cells because columns 0 to 15 are read by position. If
    /// a cell fails to convert or a row is short, the exception leaves rowList partly filled, the
    /// caches empty and isLoaded as it was before the call.
    /// </summary>
    public static void Load(string csv)
    {
        // Caches are emptied together with the rows because their entries point at Row objects
        // from the previous data. Leaving one field's cache uncleared would let that field's
        // lookups return rows no longer in rowList.
        rowList.Clear();
        Find_index_Cache.Clear();
        FindAll_index_Cache.Clear();
        Find_minX_Cache.Clear();
        FindAll_minX_Cache.Clear();
        Find_maxX_Cache.Clear();
        FindAll_maxX_Cache.Clear();
        Find_minZ_Cache.Clear();
        FindAll_minZ_Cache.Clear();
        Find_maxZ_Cache.Clear();
        FindAll_maxZ_Cache.Clear();
        Find_checkTPL_Cache.Clear();
        FindAll_checkTPL_Cache.Clear();
        Find_distanceFromTPL_Cache.Clear();
        FindAll_distanceFromTPL_Cache.Clear();
        Find_isInsideTPL_Cache.Clear();
        FindAll_isInsideTPL_Cache.Clear();
        Find_exceptDistanceFromRim_Cache.Clear();
        FindAll_exceptDistanceFromRim_Cache.Clear();
        Find_permittedDistanceFromRim_Cache.Clear();
        FindAll_permittedDistanceFromRim_Cache.Clear();
        Find_arcBegin_Cache.Clear();
        FindAll_arcBegin_Cache.Clear();
        Find_arcAngle_Cache.Clear();
        FindAll_arcAngle_Cache.Clear();
        Find_minRadius_Cache.Clear();
        FindAll_minRadius_Cache.Clear();
        Find_maxRadius_Cache.Clear();
        FindAll_maxRadius_Cache.Clear();
        Find_exclude_Cache.Clear();
        FindAll_exclude_Cache.Clear();
        Find_characterBehaviour_Cache.Clear();
        FindAll_characterBehaviour_Cache.Clear();
        // The result is read as rows of cells, where parsed[i][c] is column c of row i.
        string[][] parsed = CsvParser.Parse(csv);
        // Starting at 1 skips the header row. For a header plus two data lines, parsed.Length is 3
        // and the loop reads i = 1 and 2.
        for (int i = 1; i < parsed.Length; ++i)
        {
            // A row whose first cell begins with # is dropped before any of its cells are
            // converted. A blank first cell does not count as a comment and yields a row with
            // index 0.
            if (parsed[i][0].StartsWith("#"))
                continue; // skip comment

            Row row = new Row();
            // Convert.ToInt32 accepts only whole-number text. A cell such as 3.0 throws
            // FormatException, and a value beyond the int range throws OverflowException.
            row.index = string.IsNullOrEmpty(parsed[i][0]) ? 0 : System.Convert.ToInt32(parsed[i][0]);
            // Floats are parsed with the invariant culture, so a dot is read as the decimal
            // separator whatever the device locale; 1.5 yields 1.5f even where the local separator
            // is a comma. A blank cell becomes 0f, which later looks the same as an explicit 0.
            row.minX = string.IsNullOrEmpty(parsed[i][1]) ? 0f : System.Convert.ToSingle(parsed[i][1], System.Globalization.CultureInfo.InvariantCulture);
            row.maxX = string.IsNullOrEmpty(parsed[i][2]) ? 0f : System.Convert.ToSingle(parsed[i][2], System.Globalization.CultureInfo.InvariantCulture);
            row.minZ = string.IsNullOrEmpty(parsed[i][3]) ? 0f : System.Convert.ToSingle(parsed[i][3], System.Globalization.CultureInfo.InvariantCulture);
            row.maxZ = string.IsNullOrEmpty(parsed[i][4]) ? 0f : System.Convert.ToSingle(parsed[i][4], System.Globalization.CultureInfo.InvariantCulture);
            // Convert.ToBoolean takes True or False in any letter case. Text such as 1, 0 or yes
            // throws FormatException.
            row.checkTPL = string.IsNullOrEmpty(parsed[i][5]) ? false : System.Convert.ToBoolean(parsed[i][5]);
            row.distanceFromTPL = string.IsNullOrEmpty(parsed[i][6]) ? 0f : System.Convert.ToSingle(parsed[i][6], System.Globalization.CultureInfo.InvariantCulture);
            row.isInsideTPL = string.IsNullOrEmpty(parsed[i][7]) ? false : System.Convert.ToBoolean(parsed[i][7]);
            row.exceptDistanceFromRim = string.IsNullOrEmpty(parsed[i][8]) ? 0f : System.Convert.ToSingle(parsed[i][8], System.Globalization.CultureInfo.InvariantCulture);
            row.permittedDistanceFromRim = string.IsNullOrEmpty(parsed[i][9]) ? 0f : System.Convert.ToSingle(parsed[i][9], System.Globalization.CultureInfo.InvariantCulture);
            row.arcBegin = string.IsNullOrEmpty(parsed[i][10]) ? 0f : System.Convert.ToSingle(parsed[i][10], System.Globalization.CultureInfo.InvariantCulture);
            row.arcAngle = string.IsNullOrEmpty(parsed[i][11]) ? 0f : System.Convert.ToSingle(parsed[i][11], System.Globalization.CultureInfo.InvariantCulture);
            row.minRadius = string.IsNullOrEmpty(parsed[i][12]) ? 0f : System.Convert.ToSingle(parsed[i][12], System.Globalization.CultureInfo.InvariantCulture);
            row.maxRadius = string.IsNullOrEmpty(parsed[i][13]) ? 0f : System.Convert.ToSingle(parsed[i][13], System.Globalization.CultureInfo.InvariantCulture);
            row.exclude = string.IsNullOrEmpty(parsed[i][14]) ? false : System.Convert.ToBoolean(parsed[i][14]);
            // Stored exactly as the parser returns it, with no blank-cell default and no trimming,
            // so string lookups must match this text exactly, case included.
            row.characterBehaviour = parsed[i][15];

            rowList.Add(row);
        }
        // Set last so that a first Load aborted by an exception leaves the table marked unloaded,
        // and the next access retries.
        isLoaded = true;
    }

    /// <summary>
    /// Loads the asset only while isLoaded is false; after that it is just a flag check. If Load
    /// was already called directly with other text, StaticLoad keeps that data and does not read
    /// PATH.
    /// </summary>
    public static void StaticLoad()
    {
        if (!isLoaded)
            Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
    }

    /// <summary>
    /// Counts data rows only; the header and rows starting with # are not included.
    /// </summary>
    public static int NumRows()
    {
        StaticLoad();
        return rowList.Count;
    }

    /// <summary>
    /// Returns null when i is at or past the end, as with GetAt(3) on a three-row table. A negative
    /// i is not checked here, so the List indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public static Row GetAt(int i)
    {
        StaticLoad();
        if (rowList.Count <= i)
            return null; 
        
        return rowList[i];
    }

    /// <summary>
    /// Maps each searched index to its first matching row, or to null when none matched. Entries
    /// accumulate for every distinct key searched and are removed only by Load.
    /// </summary>
    static Dictionary<int, Row> Find_index_Cache = new Dictionary<int, Row>();
    /// <summary>
    /// Returns the first row in file order whose index equals find. With index 5 on the second and
    /// seventh rows, Find_index(5) returns the second row on every call until the next Load, while
    /// FindAll_index(5) returns both.
    /// </summary>
    public static Row Find_index(int find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_index_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.index == find)
            {
                ret = item;
                break;
            }
        }
            // Stores the result even when it is null, so the same key is not scanned again until the next Load.
            Find_index_Cache.Add(find, ret);
        }
        return ret;
    }

    /// <summary>
    /// Holds one list per searched index, and the stored list is the same instance that every later
    /// call with that key returns.
    /// </summary>
    static Dictionary<int, List<Row>> FindAll_index_Cache = new Dictionary<int, List<Row>>();
    /// <summary>
    /// Returns every row whose index equals find, in file order, or an empty list rather than null
    /// when none match. Callers receive the cached list itself, so adding or removing items changes
    /// what later calls with the same key get.
    /// </summary>
    public static List<Row> FindAll_index(int find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_index_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.index == find)
                    ret.Add(item);
            }
            // Cached even when empty, so a repeated search for an absent value does no scan.
            FindAll_index_Cache.Add(find, ret);
        }
        return ret;
    }

    /// <summary>
    /// Keyed by exact float value, so 2.5f and 2.50001f are separate entries and separate scans.
    /// </summary>
    static Dictionary<float, Row> Find_minX_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Matches with == and no tolerance, so the argument must be exactly the parsed float; a value
    /// computed at run time may miss a row whose text looked the same. Because blank cells parse to
    /// 0f, Find_minX(0f) also finds rows whose minX cell was empty.
    /// </summary>
    public static Row Find_minX(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_minX_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.minX == find)
            {
                ret = item;
                break;
            }
        }
            Find_minX_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_minX_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// A NaN argument never equals anything under ==, so it yields an empty list, which is still
    /// cached under that key.
    /// </summary>
    public static List<Row> FindAll_minX(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_minX_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.minX == find)
                    ret.Add(item);
            }
            FindAll_minX_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_maxX_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// If two rows have maxX cells reading 4 and 4.0, both parse to 4f, and Find_maxX(4f) returns
    /// whichever comes first in the file.
    /// </summary>
    public static Row Find_maxX(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_maxX_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.maxX == find)
            {
                ret = item;
                break;
            }
        }
            Find_maxX_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_maxX_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// For the same two rows, FindAll_maxX(4f) returns both in file order.
    /// </summary>
    public static List<Row> FindAll_maxX(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_maxX_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.maxX == find)
                    ret.Add(item);
            }
            FindAll_maxX_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_minZ_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Uses the same exact-equality, first-in-file rule on column 3.
    /// </summary>
    public static Row Find_minZ(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_minZ_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.minZ == find)
            {
                ret = item;
                break;
            }
        }
            Find_minZ_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_minZ_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns the matches for column 3 in file order; a blank cell counts as 0f.
    /// </summary>
    public static List<Row> FindAll_minZ(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_minZ_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.minZ == find)
                    ret.Add(item);
            }
            FindAll_minZ_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_maxZ_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Uses the same exact-equality, first-in-file rule on column 4.
    /// </summary>
    public static Row Find_maxZ(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_maxZ_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.maxZ == find)
            {
                ret = item;
                break;
            }
        }
            Find_maxZ_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_maxZ_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns the matches for column 4 in file order.
    /// </summary>
    public static List<Row> FindAll_maxZ(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_maxZ_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.maxZ == find)
                    ret.Add(item);
            }
            FindAll_maxZ_Cache.Add(find, ret);
        }
        return ret;
    }

    /// <summary>
    /// Keyed by bool, so it holds at most two entries.
    /// </summary>
    static Dictionary<bool, Row> Find_checkTPL_Cache = new Dictionary<bool, Row>();
    /// <summary>
    /// Find_checkTPL(false) returns the first row whose column 5 was False or blank, since both
    /// parse to false.
    /// </summary>
    public static Row Find_checkTPL(bool find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_checkTPL_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.checkTPL == find)
            {
                ret = item;
                break;
            }
        }
            Find_checkTPL_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<bool, List<Row>> FindAll_checkTPL_Cache = new Dictionary<bool, List<Row>>();
    /// <summary>
    /// FindAll_checkTPL(true) and FindAll_checkTPL(false) together split rowList, placing every row
    /// in exactly one of the two lists.
    /// </summary>
    public static List<Row> FindAll_checkTPL(bool find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_checkTPL_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.checkTPL == find)
                    ret.Add(item);
            }
            FindAll_checkTPL_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_distanceFromTPL_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// A blank column 6 gives 0f, so searching for 0f cannot tell an unset distance from an
    /// explicit 0.
    /// </summary>
    public static Row Find_distanceFromTPL(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_distanceFromTPL_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.distanceFromTPL == find)
            {
                ret = item;
                break;
            }
        }
            Find_distanceFromTPL_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_distanceFromTPL_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns every row with exactly this column 6 value, in file order.
    /// </summary>
    public static List<Row> FindAll_distanceFromTPL(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_distanceFromTPL_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.distanceFromTPL == find)
                    ret.Add(item);
            }
            FindAll_distanceFromTPL_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<bool, Row> Find_isInsideTPL_Cache = new Dictionary<bool, Row>();
    /// <summary>
    /// A blank column 7 reads as false, so Find_isInsideTPL(false) can return a row whose cell was
    /// empty.
    /// </summary>
    public static Row Find_isInsideTPL(bool find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_isInsideTPL_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.isInsideTPL == find)
            {
                ret = item;
                break;
            }
        }
            Find_isInsideTPL_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<bool, List<Row>> FindAll_isInsideTPL_Cache = new Dictionary<bool, List<Row>>();
    /// <summary>
    /// As with checkTPL, the true and false results together hold every row once.
    /// </summary>
    public static List<Row> FindAll_isInsideTPL(bool find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_isInsideTPL_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.isInsideTPL == find)
                    ret.Add(item);
            }
            FindAll_isInsideTPL_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_exceptDistanceFromRim_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Matches column 8 exactly; a blank cell is found by searching 0f.
    /// </summary>
    public static Row Find_exceptDistanceFromRim(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_exceptDistanceFromRim_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.exceptDistanceFromRim == find)
            {
                ret = item;
                break;
            }
        }
            Find_exceptDistanceFromRim_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_exceptDistanceFromRim_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns every row with exactly this column 8 value, or an empty cached list.
    /// </summary>
    public static List<Row> FindAll_exceptDistanceFromRim(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_exceptDistanceFromRim_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.exceptDistanceFromRim == find)
                    ret.Add(item);
            }
            FindAll_exceptDistanceFromRim_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_permittedDistanceFromRim_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Matches column 9 exactly; a blank cell is found by searching 0f.
    /// </summary>
    public static Row Find_permittedDistanceFromRim(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_permittedDistanceFromRim_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.permittedDistanceFromRim == find)
            {
                ret = item;
                break;
            }
        }
            Find_permittedDistanceFromRim_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_permittedDistanceFromRim_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns every row with exactly this column 9 value, in file order.
    /// </summary>
    public static List<Row> FindAll_permittedDistanceFromRim(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_permittedDistanceFromRim_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.permittedDistanceFromRim == find)
                    ret.Add(item);
            }
            FindAll_permittedDistanceFromRim_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_arcBegin_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Column 10 text such as 90 and 90.0 both parse to 90f, so the same search finds either row.
    /// </summary>
    public static Row Find_arcBegin(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_arcBegin_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.arcBegin == find)
            {
                ret = item;
                break;
            }
        }
            Find_arcBegin_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_arcBegin_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns every row whose arcBegin equals find, in file order.
    /// </summary>
    public static List<Row> FindAll_arcBegin(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_arcBegin_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.arcBegin == find)
                    ret.Add(item);
            }
            FindAll_arcBegin_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_arcAngle_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Matches column 11 exactly, returning the first such row in file order.
    /// </summary>
    public static Row Find_arcAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_arcAngle_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.arcAngle == find)
            {
                ret = item;
                break;
            }
        }
            Find_arcAngle_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_arcAngle_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns every row whose arcAngle equals find, or an empty cached list.
    /// </summary>
    public static List<Row> FindAll_arcAngle(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_arcAngle_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.arcAngle == find)
                    ret.Add(item);
            }
            FindAll_arcAngle_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_minRadius_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Matches column 12 exactly; blank cells are found by searching 0f.
    /// </summary>
    public static Row Find_minRadius(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_minRadius_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.minRadius == find)
            {
                ret = item;
                break;
            }
        }
            Find_minRadius_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_minRadius_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns every row whose minRadius equals find, in file order.
    /// </summary>
    public static List<Row> FindAll_minRadius(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_minRadius_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.minRadius == find)
                    ret.Add(item);
            }
            FindAll_minRadius_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, Row> Find_maxRadius_Cache = new Dictionary<float, Row>();
    /// <summary>
    /// Matches column 13 exactly, returning the first such row in file order.
    /// </summary>
    public static Row Find_maxRadius(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_maxRadius_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.maxRadius == find)
            {
                ret = item;
                break;
            }
        }
            Find_maxRadius_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<Row>> FindAll_maxRadius_Cache = new Dictionary<float, List<Row>>();
    /// <summary>
    /// Returns every row whose maxRadius equals find, or an empty cached list.
    /// </summary>
    public static List<Row> FindAll_maxRadius(float find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_maxRadius_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.maxRadius == find)
                    ret.Add(item);
            }
            FindAll_maxRadius_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<bool, Row> Find_exclude_Cache = new Dictionary<bool, Row>();
    /// <summary>
    /// Find_exclude(true) returns the first row whose column 14 reads True. Find_exclude(false)
    /// also matches rows where that cell was blank.
    /// </summary>
    public static Row Find_exclude(bool find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_exclude_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.exclude == find)
            {
                ret = item;
                break;
            }
        }
            Find_exclude_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<bool, List<Row>> FindAll_exclude_Cache = new Dictionary<bool, List<Row>>();
    /// <summary>
    /// The lists for true and false together hold every row exactly once.
    /// </summary>
    public static List<Row> FindAll_exclude(bool find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_exclude_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.exclude == find)
                    ret.Add(item);
            }
            FindAll_exclude_Cache.Add(find, ret);
        }
        return ret;
    }

    /// <summary>
    /// Keyed by string with the default comparer, so keys are case-sensitive and a null key is
    /// rejected.
    /// </summary>
    static Dictionary<string, Row> Find_characterBehaviour_Cache = new Dictionary<string, Row>();
    /// <summary>
    /// Compares with string ==, which is ordinal and case-sensitive, so Idle and idle are different
    /// searches. Passing null makes TryGetValue throw ArgumentNullException before any scan.
    /// </summary>
    public static Row Find_characterBehaviour(string find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_characterBehaviour_Cache.TryGetValue(find, out ret)) {
        for (int i = 0; i < rowList.Count; ++i)
        {
            Row item = rowList[i];
            if (item.characterBehaviour == find)
            {
                ret = item;
                break;
            }
        }
            Find_characterBehaviour_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<string, List<Row>> FindAll_characterBehaviour_Cache = new Dictionary<string, List<Row>>();
    /// <summary>
    /// A null find also throws here, from TryGetValue. Otherwise this returns every row whose text
    /// equals find exactly, in file order.
    /// </summary>
    public static List<Row> FindAll_characterBehaviour(string find)
    {
        StaticLoad();
        List<Row> ret = null;
        if (!FindAll_characterBehaviour_Cache.TryGetValue(find, out ret)) {
            ret = new List<Row>();
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row item = rowList[i];
                if (item.characterBehaviour == find)
                    ret.Add(item);
            }
            FindAll_characterBehaviour_Cache.Add(find, ret);
        }
        return ret;
    }

}
