/*
 * Loads a stat table from a CSV asset into memory and answers lookups on its rows. Every reader
 * first goes through StaticLoad, which fetches the text asset at PATH once and passes it to Load.
 * Load parses each data line into a Row and resets all shared static state: the row list, the two
 * lookup caches kept per column, and the fields behind the named-row properties. Each column has a
 * Find method that returns the first row whose value equals the argument and a FindAll method that
 * returns every such row, both remembered per queried value. The named properties at the end sit
 * on Find_name and keep the row they resolve until the next Load.
 */
using UnityEngine;
using C2TPro;
using System;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so one table is shared by the whole program. A later Load call replaces
/// the data for every caller at once.
/// </summary>
public static class StatSetTable {
    /// <summary>
    /// StaticLoad passes this to AssetBundleLoader.LoadAsset. It plays no part when Load is called
    /// directly with a CSV string.
    /// </summary>
    public const string PATH = "assets/fbgame/res/tables/statset.csv";
    /// <summary>
    /// One parsed data line. StatID is cell 0 and name is cell 1. Each float field after them takes
    /// the next cell in declaration order, ending with maxBlockResistProb_3pt at cell 38. Every
    /// numeric cell left blank in the file loads as 0.
    /// </summary>
    public class Row{
        /// <summary>
        /// Parsed with Convert.ToInt32. A blank cell gives 0, so several rows can share StatID 0,
        /// and Find_StatID(0) returns only the first of them.
        /// </summary>
        public int StatID;
        /// <summary>
        /// Kept as the text the parser returned. The named properties look rows up by this value,
        /// so a row renamed in the CSV makes its property return null.
        /// </summary>
        public string name;
        /// <summary>
        /// Cell 2, the first value parsed with Convert.ToSingle and the invariant culture.
        /// </summary>
        public float min;
        public float max;
        public float growthPerOne;
        public float needShootStat;
        public float needBlockStat;
        public float steal_defProb;
        public float steal_probRevision;
        public float block_rangeGrowth;
        public float block_timeGrowth;
        public float block_probGrowth;
        public float char_height_Multi;
        public float char_height_add;
        public float rebound_RangeGrowth;
        public float pass_defFailProb;
        public float pass_setLongPass;
        public float pass_failPerMeter;
        public float pass_resFail;
        public float pass_defInterceptProb;
        public float intercept_probGrowth;
        public float pass_defRangeGrowth;
        public float nicepass_defInvokeRange;
        public float nicepass_defRemainTime;
        public float nicepass_defShootProb;
        public float nicepass_rangeDecrease;
        public float nicepass_remainTimeGrowth;
        public float nicepass_shootProbGrowth;
        public float nicepass_minDis;
        public float nicepass_maxDis;
        public float run_defspeed;
        public float run_speedGrowth;
        public float defBlockResistProb;
        public float maxBlockResistProb;
        public float blockResistRevision;
        public float maxReboundProb;
        public float reboundRevision;
        public float defDunkBlockResistProb;
        /// <summary>
        /// Cell 38 is the highest index Load reads. Every data line must therefore supply at least
        /// 39 cells, or Load throws IndexOutOfRangeException for that line.
        /// </summary>
        public float maxBlockResistProb_3pt;
    }

    /// <summary>
    /// Only Load writes to this list. GetRowList hands out this same instance, and Load clears and
    /// refills it in place, so a list a caller kept shows the new rows after a reload.
    /// </summary>
    private static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Set to true only at the end of a Load in which every line parsed. If parsing throws partway,
    /// the flag keeps its previous value; when that value is false, the next reader call makes
    /// StaticLoad try again.
    /// </summary>
    private static bool isLoaded = false;
    /// <summary>
    /// Reports the flag without causing a load, unlike every other public reader here.
    /// </summary>
    public static bool IsLoaded(){ return isLoaded; }

    /// <summary>
    /// Returns the internal list itself, not a copy. Rows a caller adds or removes are seen by
    /// GetAt, NumRows and any Find or FindAll call whose value is not cached yet.
    /// </summary>
    public static List<Row> GetRowList() {
        StaticLoad();
        return rowList;
    }

    /// <summary>
    /// Each column has two caches. The Find cache keeps the first match, or null when nothing
    /// matched. The FindAll cache keeps the full list. An entry is filled the first time a value is
    /// queried and is removed when Load runs.
    /// </summary>
    private static Dictionary<int, Row> Find_StatID_Cache = new Dictionary<int, Row>();
    /// <summary>
    /// Int-keyed. A FindAll cache stores the list object it hands out, so the same instance comes
    /// back for a repeated id until Load clears the cache.
    /// </summary>
    private static Dictionary<int, List<Row>> FindAll_StatID_Cache = new Dictionary<int, List<Row>>();

    /// <summary>
    /// String keys use the default comparer, so matching is ordinal and case-sensitive. A
    /// dictionary cannot hold a null key, so Find_name(null) and FindAll_name(null) throw
    /// ArgumentNullException at TryGetValue.
    /// </summary>
    private static Dictionary<string, Row> Find_name_Cache = new Dictionary<string, Row>();
    private static Dictionary<string, List<Row>> FindAll_name_Cache = new Dictionary<string, List<Row>>();

    /// <summary>
    /// From here to the last pair, the caches are keyed by float and match exact values. A query of
    /// 1.5f shares an entry with every earlier 1.5f query but gets its own entry for any value
    /// differing in the last bit.
    /// </summary>
    private static Dictionary<float, Row> Find_min_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_min_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_max_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_max_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_growthPerOne_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_growthPerOne_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_needShootStat_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_needShootStat_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_needBlockStat_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_needBlockStat_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_steal_defProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_steal_defProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_steal_probRevision_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_steal_probRevision_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_block_rangeGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_block_rangeGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_block_timeGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_block_timeGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_block_probGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_block_probGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_char_height_Multi_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_char_height_Multi_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_char_height_add_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_char_height_add_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_rebound_RangeGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_rebound_RangeGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_pass_defFailProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_pass_defFailProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_pass_setLongPass_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_pass_setLongPass_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_pass_failPerMeter_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_pass_failPerMeter_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_pass_resFail_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_pass_resFail_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_pass_defInterceptProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_pass_defInterceptProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_intercept_probGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_intercept_probGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_pass_defRangeGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_pass_defRangeGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_defInvokeRange_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_defInvokeRange_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_defRemainTime_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_defRemainTime_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_defShootProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_defShootProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_rangeDecrease_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_rangeDecrease_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_remainTimeGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_remainTimeGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_shootProbGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_shootProbGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_minDis_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_minDis_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_nicepass_maxDis_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_nicepass_maxDis_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_run_defspeed_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_run_defspeed_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_run_speedGrowth_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_run_speedGrowth_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_defBlockResistProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_defBlockResistProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_maxBlockResistProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_maxBlockResistProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_blockResistRevision_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_blockResistRevision_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_maxReboundProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_maxReboundProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_reboundRevision_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_reboundRevision_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_defDunkBlockResistProb_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_defDunkBlockResistProb_Cache = new Dictionary<float, List<Row>>();

    private static Dictionary<float, Row> Find_maxBlockResistProb_3pt_Cache = new Dictionary<float, Row>();
    private static Dictionary<float, List<Row>> FindAll_maxBlockResistProb_3pt_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Rebuilds the whole table from CSV text. The caches and named-row fields must be emptied here
    /// because they hold Row objects from the previous data that no longer appear in rowList.
    /// </summary>
    public static void Load(string csv) {
        // Cleared in place rather than replaced, so lists handed out earlier by GetRowList stay
        // tied to the live rows.
        rowList.Clear();
        // Every Find and FindAll cache is emptied. Without this, a lookup after a reload would
        // return a row from the old data, or a stored null for a value the new data now contains.
        Find_StatID_Cache.Clear();
        FindAll_StatID_Cache.Clear();
        Find_name_Cache.Clear();
        FindAll_name_Cache.Clear();
        Find_min_Cache.Clear();
        FindAll_min_Cache.Clear();
        Find_max_Cache.Clear();
        FindAll_max_Cache.Clear();
        Find_growthPerOne_Cache.Clear();
        FindAll_growthPerOne_Cache.Clear();
        Find_needShootStat_Cache.Clear();
        FindAll_needShootStat_Cache.Clear();
        Find_needBlockStat_Cache.Clear();
        FindAll_needBlockStat_Cache.Clear();
        Find_steal_defProb_Cache.Clear();
        FindAll_steal_defProb_Cache.Clear();
        Find_steal_probRevision_Cache.Clear();
        FindAll_steal_probRevision_Cache.Clear();
        Find_block_rangeGrowth_Cache.Clear();
        FindAll_block_rangeGrowth_Cache.Clear();
        Find_block_timeGrowth_Cache.Clear();
        FindAll_block_timeGrowth_Cache.Clear();
        Find_block_probGrowth_Cache.Clear();
        FindAll_block_probGrowth_Cache.Clear();
        Find_char_height_Multi_Cache.Clear();
        FindAll_char_height_Multi_Cache.Clear();
        Find_char_height_add_Cache.Clear();
        FindAll_char_height_add_Cache.Clear();
        Find_rebound_RangeGrowth_Cache.Clear();
        FindAll_rebound_RangeGrowth_Cache.Clear();
        Find_pass_defFailProb_Cache.Clear();
        FindAll_pass_defFailProb_Cache.Clear();
        Find_pass_setLongPass_Cache.Clear();
        FindAll_pass_setLongPass_Cache.Clear();
        Find_pass_failPerMeter_Cache.Clear();
        FindAll_pass_failPerMeter_Cache.Clear();
        Find_pass_resFail_Cache.Clear();
        FindAll_pass_resFail_Cache.Clear();
        Find_pass_defInterceptProb_Cache.Clear();
        FindAll_pass_defInterceptProb_Cache.Clear();
        Find_intercept_probGrowth_Cache.Clear();
        FindAll_intercept_probGrowth_Cache.Clear();
        Find_pass_defRangeGrowth_Cache.Clear();
        FindAll_pass_defRangeGrowth_Cache.Clear();
        Find_nicepass_defInvokeRange_Cache.Clear();
        FindAll_nicepass_defInvokeRange_Cache.Clear();
        Find_nicepass_defRemainTime_Cache.Clear();
        FindAll_nicepass_defRemainTime_Cache.Clear();
        Find_nicepass_defShootProb_Cache.Clear();
        FindAll_nicepass_defShootProb_Cache.Clear();
        Find_nicepass_rangeDecrease_Cache.Clear();
        FindAll_nicepass_rangeDecrease_Cache.Clear();
        Find_nicepass_remainTimeGrowth_Cache.Clear();
        FindAll_nicepass_remainTimeGrowth_Cache.Clear();
        Find_nicepass_shootProbGrowth_Cache.Clear();
        FindAll_nicepass_shootProbGrowth_Cache.Clear();
        Find_nicepass_minDis_Cache.Clear();
        FindAll_nicepass_minDis_Cache.Clear();
        Find_nicepass_maxDis_Cache.Clear();
        FindAll_nicepass_maxDis_Cache.Clear();
        Find_run_defspeed_Cache.Clear();
        FindAll_run_defspeed_Cache.Clear();
        Find_run_speedGrowth_Cache.Clear();
        FindAll_run_speedGrowth_Cache.Clear();
        Find_defBlockResistProb_Cache.Clear();
        FindAll_defBlockResistProb_Cache.Clear();
        Find_maxBlockResistProb_Cache.Clear();
        FindAll_maxBlockResistProb_Cache.Clear();
        Find_blockResistRevision_Cache.Clear();
        FindAll_blockResistRevision_Cache.Clear();
        Find_maxReboundProb_Cache.Clear();
        FindAll_maxReboundProb_Cache.Clear();
        Find_reboundRevision_Cache.Clear();
        FindAll_reboundRevision_Cache.Clear();
        Find_defDunkBlockResistProb_Cache.Clear();
        FindAll_defDunkBlockResistProb_Cache.Clear();
        Find_maxBlockResistProb_3pt_Cache.Clear();
        FindAll_maxBlockResistProb_3pt_Cache.Clear();
        // Drops the rows the named properties remembered. Their getters call Find_name only while
        // the field is null, so without this reset they would keep returning rows from the old
        // data.
        _dunknlayup = _near = _middle = _threepoint = _steal = _block = _rebound = _power = _dribble = _pass = _jump = _run = _fevergauge = _feverrecovery = null;
        int rowNum;
        // Each inner array is one CSV line split into cells, and the code below indexes cells 0
        // through 38 directly.
        string[][] grid = CsvParser.Parse(csv);
        // Starts at 1, so the first line of the file is always skipped as a header, whatever it
        // contains. A file with only a header leaves rowList empty but still marks the table as
        // loaded.
        for (rowNum = 1; rowNum < grid.Length; rowNum++) {
            // A first cell starting with '#' marks a comment line, which is skipped before any
            // other cell is read, so it may be short. A line with an empty first cell is not
            // skipped and loads with StatID 0.
            if (grid[rowNum][0].StartsWith("#")) { continue; }
            Row row = new Row();
            // Blank becomes 0. Otherwise Convert.ToInt32 parses the text and throws
            // FormatException on text such as "12a", or OverflowException beyond the int range;
            // either one ends Load with isLoaded unchanged.
            row.StatID = string.IsNullOrEmpty(grid[rowNum][0]) ? 0 : Convert.ToInt32(grid[rowNum][0]);
            // No conversion and no default, unlike the other cells, so the spelling and case in
            // the file are exactly what Find_name and the named properties must match.
            row.name = grid[rowNum][1];
            // Convert.ToSingle parses with the invariant culture. The decimal separator in the
            // file is therefore '.' whatever the device's culture settings.
            row.min = string.IsNullOrEmpty(grid[rowNum][2]) ? 0f : Convert.ToSingle(grid[rowNum][2], System.Globalization.CultureInfo.InvariantCulture);
            // Every float cell from here on follows the same pattern. An empty cell gives 0f, and
            // anything else is parsed, so a cell "2.5" gives 2.5f and a cell "abc" throws
            // FormatException and stops Load.
            row.max = string.IsNullOrEmpty(grid[rowNum][3]) ? 0f : Convert.ToSingle(grid[rowNum][3], System.Globalization.CultureInfo.InvariantCulture);
            row.growthPerOne = string.IsNullOrEmpty(grid[rowNum][4]) ? 0f : Convert.ToSingle(grid[rowNum][4], System.Globalization.CultureInfo.InvariantCulture);
            row.needShootStat = string.IsNullOrEmpty(grid[rowNum][5]) ? 0f : Convert.ToSingle(grid[rowNum][5], System.Globalization.CultureInfo.InvariantCulture);
            row.needBlockStat = string.IsNullOrEmpty(grid[rowNum][6]) ? 0f : Convert.ToSingle(grid[rowNum][6], System.Globalization.CultureInfo.InvariantCulture);
            row.steal_defProb = string.IsNullOrEmpty(grid[rowNum][7]) ? 0f : Convert.ToSingle(grid[rowNum][7], System.Globalization.CultureInfo.InvariantCulture);
            row.steal_probRevision = string.IsNullOrEmpty(grid[rowNum][8]) ? 0f : Convert.ToSingle(grid[rowNum][8], System.Globalization.CultureInfo.InvariantCulture);
            row.block_rangeGrowth = string.IsNullOrEmpty(grid[rowNum][9]) ? 0f : Convert.ToSingle(grid[rowNum][9], System.Globalization.CultureInfo.InvariantCulture);
            row.block_timeGrowth = string.IsNullOrEmpty(grid[rowNum][10]) ? 0f : Convert.ToSingle(grid[rowNum][10], System.Globalization.CultureInfo.InvariantCulture);
            row.block_probGrowth = string.IsNullOrEmpty(grid[rowNum][11]) ? 0f : Convert.ToSingle(grid[rowNum][11], System.Globalization.CultureInfo.InvariantCulture);
            row.char_height_Multi = string.IsNullOrEmpty(grid[rowNum][12]) ? 0f : Convert.ToSingle(grid[rowNum][12], System.Globalization.CultureInfo.InvariantCulture);
            row.char_height_add = string.IsNullOrEmpty(grid[rowNum][13]) ? 0f : Convert.ToSingle(grid[rowNum][13], System.Globalization.CultureInfo.InvariantCulture);
            row.rebound_RangeGrowth = string.IsNullOrEmpty(grid[rowNum][14]) ? 0f : Convert.ToSingle(grid[rowNum][14], System.Globalization.CultureInfo.InvariantCulture);
            row.pass_defFailProb = string.IsNullOrEmpty(grid[rowNum][15]) ? 0f : Convert.ToSingle(grid[rowNum][15], System.Globalization.CultureInfo.InvariantCulture);
            // Cell 16. Its value is stored as parsed with no range check, as for every other cell.
            row.pass_setLongPass = string.IsNullOrEmpty(grid[rowNum][16]) ? 0f : Convert.ToSingle(grid[rowNum][16], System.Globalization.CultureInfo.InvariantCulture);
            row.pass_failPerMeter = string.IsNullOrEmpty(grid[rowNum][17]) ? 0f : Convert.ToSingle(grid[rowNum][17], System.Globalization.CultureInfo.InvariantCulture);
            row.pass_resFail = string.IsNullOrEmpty(grid[rowNum][18]) ? 0f : Convert.ToSingle(grid[rowNum][18], System.Globalization.CultureInfo.InvariantCulture);
            row.pass_defInterceptProb = string.IsNullOrEmpty(grid[rowNum][19]) ? 0f : Convert.ToSingle(grid[rowNum][19], System.Globalization.CultureInfo.InvariantCulture);
            row.intercept_probGrowth = string.IsNullOrEmpty(grid[rowNum][20]) ? 0f : Convert.ToSingle(grid[rowNum][20], System.Globalization.CultureInfo.InvariantCulture);
            row.pass_defRangeGrowth = string.IsNullOrEmpty(grid[rowNum][21]) ? 0f : Convert.ToSingle(grid[rowNum][21], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_defInvokeRange = string.IsNullOrEmpty(grid[rowNum][22]) ? 0f : Convert.ToSingle(grid[rowNum][22], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_defRemainTime = string.IsNullOrEmpty(grid[rowNum][23]) ? 0f : Convert.ToSingle(grid[rowNum][23], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_defShootProb = string.IsNullOrEmpty(grid[rowNum][24]) ? 0f : Convert.ToSingle(grid[rowNum][24], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_rangeDecrease = string.IsNullOrEmpty(grid[rowNum][25]) ? 0f : Convert.ToSingle(grid[rowNum][25], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_remainTimeGrowth = string.IsNullOrEmpty(grid[rowNum][26]) ? 0f : Convert.ToSingle(grid[rowNum][26], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_shootProbGrowth = string.IsNullOrEmpty(grid[rowNum][27]) ? 0f : Convert.ToSingle(grid[rowNum][27], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_minDis = string.IsNullOrEmpty(grid[rowNum][28]) ? 0f : Convert.ToSingle(grid[rowNum][28], System.Globalization.CultureInfo.InvariantCulture);
            row.nicepass_maxDis = string.IsNullOrEmpty(grid[rowNum][29]) ? 0f : Convert.ToSingle(grid[rowNum][29], System.Globalization.CultureInfo.InvariantCulture);
            row.run_defspeed = string.IsNullOrEmpty(grid[rowNum][30]) ? 0f : Convert.ToSingle(grid[rowNum][30], System.Globalization.CultureInfo.InvariantCulture);
            row.run_speedGrowth = string.IsNullOrEmpty(grid[rowNum][31]) ? 0f : Convert.ToSingle(grid[rowNum][31], System.Globalization.CultureInfo.InvariantCulture);
            row.defBlockResistProb = string.IsNullOrEmpty(grid[rowNum][32]) ? 0f : Convert.ToSingle(grid[rowNum][32], System.Globalization.CultureInfo.InvariantCulture);
            row.maxBlockResistProb = string.IsNullOrEmpty(grid[rowNum][33]) ? 0f : Convert.ToSingle(grid[rowNum][33], System.Globalization.CultureInfo.InvariantCulture);
            row.blockResistRevision = string.IsNullOrEmpty(grid[rowNum][34]) ? 0f : Convert.ToSingle(grid[rowNum][34], System.Globalization.CultureInfo.InvariantCulture);
            row.maxReboundProb = string.IsNullOrEmpty(grid[rowNum][35]) ? 0f : Convert.ToSingle(grid[rowNum][35], System.Globalization.CultureInfo.InvariantCulture);
            row.reboundRevision = string.IsNullOrEmpty(grid[rowNum][36]) ? 0f : Convert.ToSingle(grid[rowNum][36], System.Globalization.CultureInfo.InvariantCulture);
            row.defDunkBlockResistProb = string.IsNullOrEmpty(grid[rowNum][37]) ? 0f : Convert.ToSingle(grid[rowNum][37], System.Globalization.CultureInfo.InvariantCulture);
            // Last cell read. Any cells past index 38 on a line are ignored.
            row.maxBlockResistProb_3pt = string.IsNullOrEmpty(grid[rowNum][38]) ? 0f : Convert.ToSingle(grid[rowNum][38], System.Globalization.CultureInfo.InvariantCulture);
            // Rows keep file order, and every Find scans in that order, so when two lines share a
            // value the earlier line is the one Find returns.
            rowList.Add(row);
        }
        // Reached only if every line parsed. A direct Load call also sets this, which stops
        // StaticLoad from fetching the asset later.
        isLoaded = true;
    }

    /// <summary>
    /// Lazy entry point called first by every reader except IsLoaded. After a successful load it is
    /// one flag check; before that, each call fetches the asset at PATH again.
    /// </summary>
    public static void StaticLoad() {
        if (!isLoaded) {
            // The TextAsset's text goes straight to Load, so a parse failure in the asset surfaces
            // as an exception from whichever reader called first.
            Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
        }
    }

    /// <summary>
    /// Counts parsed data rows only. For example, a file with a header, one '#' line and three data
    /// lines gives 3.
    /// </summary>
    public static int NumRows() {
        StaticLoad();
        return rowList.Count;
    }

    /// <summary>
    /// Zero-based over parsed rows, not file lines. Index 0 is the first data line after the header
    /// and any skipped '#' lines.
    /// </summary>
    public static Row GetAt(int i) {
        StaticLoad();
        // An index equal to or past Count returns null instead of throwing. A negative index
        // passes this check, and the list indexer then throws ArgumentOutOfRangeException.
        if (rowList.Count<=i){return null;}
        return rowList[i];
    }

    /// <summary>
    /// Scans rowList in order and stops at the first StatID equal to find. The result is stored
    /// under find whether or not a row was found, so repeat calls skip the scan. For StatIDs 3, 7
    /// and 7, Find_StatID(7) returns the first 7-row.
    /// </summary>
    public static Row Find_StatID(int find) {
        StaticLoad();
        Row row = null;
        // On a miss TryGetValue sets row to null, and that null is also what gets cached when the
        // loop finds nothing.
        if (!Find_StatID_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.StatID == find ) {
                    row = r;
                    break;
                }
            }
            // This branch runs only after TryGetValue reported the key absent, so Add never meets
            // a duplicate key here.
            Find_StatID_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Builds a new list of every matching row in file order and caches it. An id with no match
    /// caches and returns an empty list, never null. For StatIDs 3, 7 and 7, FindAll_StatID(7) has
    /// two elements.
    /// </summary>
    public static List<Row> FindAll_StatID(int find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_StatID_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.StatID == find ) { result.Add(r); }
            }
            // The cached list is the one returned, so changes a caller makes to it are what the
            // next caller for the same id receives.
            FindAll_StatID_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Uses string ==, which is ordinal and case-sensitive: "Steal" does not find a row named
    /// "steal". This method backs all the named properties below.
    /// </summary>
    public static Row Find_name(string find) {
        StaticLoad();
        Row row = null;
        if (!Find_name_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.name == find ) {
                    row = r;
                    break;
                }
            }
            // Caching null matters for the named properties. A name missing from the file costs
            // one scan, and every later call is a single dictionary hit.
            Find_name_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Shows duplicates that Find_name hides. If two lines are both named "pass", Find_name returns
    /// the earlier one and this method returns both.
    /// </summary>
    public static List<Row> FindAll_name(string find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_name_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.name == find ) { result.Add(r); }
            }
            FindAll_name_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Exact equality against cell 2. Because blank cells load as 0f, Find_min(0f) returns the
    /// first row whose cell was empty or held 0.
    /// </summary>
    public static Row Find_min(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_min_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.min == find ) {
                    row = r;
                    break;
                }
            }
            Find_min_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// For min values 0, 10 and 10 and a query of 10f, the result holds the second and third rows
    /// in that order.
    /// </summary>
    public static List<Row> FindAll_min(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_min_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.min == find ) { result.Add(r); }
            }
            FindAll_min_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 3 lookup with exact equality. A value produced by arithmetic can differ from the parsed
    /// cell in its last bits and then match nothing.
    /// </summary>
    public static Row Find_max(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_max_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.max == find ) {
                    row = r;
                    break;
                }
            }
            Find_max_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// The Find and FindAll caches are separate, so an earlier Find_max call for a value does not
    /// spare this method its scan.
    /// </summary>
    public static List<Row> FindAll_max(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_max_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.max == find ) { result.Add(r); }
            }
            FindAll_max_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 4. The first query for a value scans every row; later queries for it are answered from
    /// the cache until Load runs.
    /// </summary>
    public static Row Find_growthPerOne(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_growthPerOne_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.growthPerOne == find ) {
                    row = r;
                    break;
                }
            }
            Find_growthPerOne_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Each distinct value queried adds one cache entry, including values that match no row and so
    /// store an empty list.
    /// </summary>
    public static List<Row> FindAll_growthPerOne(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_growthPerOne_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.growthPerOne == find ) { result.Add(r); }
            }
            FindAll_growthPerOne_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 5. Negative and positive values are distinct keys, so Find_needShootStat(-1f) never
    /// returns a row holding 1.
    /// </summary>
    public static Row Find_needShootStat(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_needShootStat_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.needShootStat == find ) {
                    row = r;
                    break;
                }
            }
            Find_needShootStat_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Matches are added in file order, so index 0 of the result is the row Find_needShootStat
    /// would return for the same value.
    /// </summary>
    public static List<Row> FindAll_needShootStat(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_needShootStat_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.needShootStat == find ) { result.Add(r); }
            }
            FindAll_needShootStat_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 6. Like every reader, it calls StaticLoad first, so it may be the call that triggers
    /// loading the asset.
    /// </summary>
    public static Row Find_needBlockStat(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_needBlockStat_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.needBlockStat == find ) {
                    row = r;
                    break;
                }
            }
            Find_needBlockStat_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Returns the same list object for a repeated value. Sorting it in place reorders what every
    /// later caller for that value sees.
    /// </summary>
    public static List<Row> FindAll_needBlockStat(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_needBlockStat_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.needBlockStat == find ) { result.Add(r); }
            }
            FindAll_needBlockStat_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 7. A miss is cached as null, so asking again for an absent value returns null without
    /// rescanning.
    /// </summary>
    public static Row Find_steal_defProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_steal_defProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.steal_defProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_steal_defProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// If no row matches, the result is an empty list. Callers can iterate it without a null check.
    /// </summary>
    public static List<Row> FindAll_steal_defProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_steal_defProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.steal_defProb == find ) { result.Add(r); }
            }
            FindAll_steal_defProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 8. Only the first match is returned, so a second row with the same value is reachable
    /// only through FindAll or GetAt.
    /// </summary>
    public static Row Find_steal_probRevision(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_steal_probRevision_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.steal_probRevision == find ) {
                    row = r;
                    break;
                }
            }
            Find_steal_probRevision_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// For cell 8 values 0.5, 0 and 0.5 and a query of 0.5f, the result holds rows 0 and 2.
    /// </summary>
    public static List<Row> FindAll_steal_probRevision(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_steal_probRevision_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.steal_probRevision == find ) { result.Add(r); }
            }
            FindAll_steal_probRevision_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 9. A value stored after a reload cannot be served from an old entry, because Load
    /// empties this cache before parsing.
    /// </summary>
    public static Row Find_block_rangeGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_block_rangeGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.block_rangeGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_block_rangeGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Scans all rows every time the value is new, with no early exit, unlike the Find counterpart.
    /// </summary>
    public static List<Row> FindAll_block_rangeGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_block_rangeGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.block_rangeGrowth == find ) { result.Add(r); }
            }
            FindAll_block_rangeGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 10. A blank cell and a cell reading "0" both load as 0f and cannot be told apart by
    /// this lookup.
    /// </summary>
    public static Row Find_block_timeGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_block_timeGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.block_timeGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_block_timeGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Every row whose cell 10 was blank is included in the result for 0f.
    /// </summary>
    public static List<Row> FindAll_block_timeGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_block_timeGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.block_timeGrowth == find ) { result.Add(r); }
            }
            FindAll_block_timeGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 11. The returned Row is the shared object in rowList, so writing to its fields changes
    /// the table for every caller.
    /// </summary>
    public static Row Find_block_probGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_block_probGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.block_probGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_block_probGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// The rows in the list are the same objects as in rowList, not copies.
    /// </summary>
    public static List<Row> FindAll_block_probGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_block_probGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.block_probGrowth == find ) { result.Add(r); }
            }
            FindAll_block_probGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 12. A query for a value absent from the file returns null, so callers must check before
    /// reading fields.
    /// </summary>
    public static Row Find_char_height_Multi(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_char_height_Multi_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.char_height_Multi == find ) {
                    row = r;
                    break;
                }
            }
            Find_char_height_Multi_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Lists are built once per value and then reused. If GetRowList's list is changed afterwards,
    /// this cached result does not update.
    /// </summary>
    public static List<Row> FindAll_char_height_Multi(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_char_height_Multi_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.char_height_Multi == find ) { result.Add(r); }
            }
            FindAll_char_height_Multi_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 13. The scan stops at the first match, so the cost depends on how early in the file
    /// that row sits.
    /// </summary>
    public static Row Find_char_height_add(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_char_height_add_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.char_height_add == find ) {
                    row = r;
                    break;
                }
            }
            Find_char_height_add_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// For cell 13 values 1, 2 and 1, FindAll_char_height_add(1f) returns rows 0 and 2, and a query
    /// of 3f returns an empty list.
    /// </summary>
    public static List<Row> FindAll_char_height_add(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_char_height_add_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.char_height_add == find ) { result.Add(r); }
            }
            FindAll_char_height_add_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 14. The cache entry written here is what Find_rebound_RangeGrowth returns until the
    /// next Load, even if rowList is edited meanwhile.
    /// </summary>
    public static Row Find_rebound_RangeGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_rebound_RangeGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.rebound_RangeGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_rebound_RangeGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// The list is stored before it is returned, so two calls for one value give reference-equal
    /// results.
    /// </summary>
    public static List<Row> FindAll_rebound_RangeGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_rebound_RangeGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.rebound_RangeGrowth == find ) { result.Add(r); }
            }
            FindAll_rebound_RangeGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 15. A row whose cell was blank matches a query of 0f.
    /// </summary>
    public static Row Find_pass_defFailProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_pass_defFailProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_defFailProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_pass_defFailProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Results follow file order. A header line or '#' line never appears, because Load did not
    /// turn those into rows.
    /// </summary>
    public static List<Row> FindAll_pass_defFailProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_pass_defFailProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_defFailProb == find ) { result.Add(r); }
            }
            FindAll_pass_defFailProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 16. An empty result is reported as null here, while FindAll_pass_setLongPass reports it
    /// as an empty list.
    /// </summary>
    public static Row Find_pass_setLongPass(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_pass_setLongPass_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_setLongPass == find ) {
                    row = r;
                    break;
                }
            }
            Find_pass_setLongPass_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// A value with no rows stores an empty list in the cache, so later calls for it skip the scan
    /// too.
    /// </summary>
    public static List<Row> FindAll_pass_setLongPass(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_pass_setLongPass_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_setLongPass == find ) { result.Add(r); }
            }
            FindAll_pass_setLongPass_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 17. The first call with a value costs one pass over rowList, and each later call costs
    /// one dictionary lookup.
    /// </summary>
    public static Row Find_pass_failPerMeter(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_pass_failPerMeter_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_failPerMeter == find ) {
                    row = r;
                    break;
                }
            }
            Find_pass_failPerMeter_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Sharing the returned list means callers that need their own copy must copy it before
    /// changing it.
    /// </summary>
    public static List<Row> FindAll_pass_failPerMeter(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_pass_failPerMeter_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_failPerMeter == find ) { result.Add(r); }
            }
            FindAll_pass_failPerMeter_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 18. Exact match only; there is no tolerance and no nearest-value search.
    /// </summary>
    public static Row Find_pass_resFail(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_pass_resFail_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_resFail == find ) {
                    row = r;
                    break;
                }
            }
            Find_pass_resFail_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// For cell 18 values 0.2, 0.2 and 0.2, every row matches 0.2f, and the result is as long as
    /// NumRows.
    /// </summary>
    public static List<Row> FindAll_pass_resFail(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_pass_resFail_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_resFail == find ) { result.Add(r); }
            }
            FindAll_pass_resFail_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 19. Load clears this cache, so a null remembered for a value before a reload is not
    /// returned afterwards.
    /// </summary>
    public static Row Find_pass_defInterceptProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_pass_defInterceptProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_defInterceptProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_pass_defInterceptProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Cell 19 lookup returning all matches. Each distinct queried value keeps its list alive until
    /// the next Load.
    /// </summary>
    public static List<Row> FindAll_pass_defInterceptProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_pass_defInterceptProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_defInterceptProb == find ) { result.Add(r); }
            }
            FindAll_pass_defInterceptProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 20. Returns the same Row object that GetAt gives for that row's index.
    /// </summary>
    public static Row Find_intercept_probGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_intercept_probGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.intercept_probGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_intercept_probGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Includes all rows equal to the value, in the order they appeared in the file after the
    /// header.
    /// </summary>
    public static List<Row> FindAll_intercept_probGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_intercept_probGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.intercept_probGrowth == find ) { result.Add(r); }
            }
            FindAll_intercept_probGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 21. Queries with 0f find rows left blank in the file as well as rows that held 0.
    /// </summary>
    public static Row Find_pass_defRangeGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_pass_defRangeGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_defRangeGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_pass_defRangeGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// The first call for a value decides the cached list, and later calls return it unchanged.
    /// </summary>
    public static List<Row> FindAll_pass_defRangeGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_pass_defRangeGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.pass_defRangeGrowth == find ) { result.Add(r); }
            }
            FindAll_pass_defRangeGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 22. If no row holds the value, null is stored, and the scan is not repeated for that
    /// value.
    /// </summary>
    public static Row Find_nicepass_defInvokeRange(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_defInvokeRange_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_defInvokeRange == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_defInvokeRange_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// For cell 22 values 4, 6 and 4 and a query of 4f, the result holds rows 0 and 2.
    /// </summary>
    public static List<Row> FindAll_nicepass_defInvokeRange(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_defInvokeRange_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_defInvokeRange == find ) { result.Add(r); }
            }
            FindAll_nicepass_defInvokeRange_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 23. The row returned is the earliest in file order among those holding the value.
    /// </summary>
    public static Row Find_nicepass_defRemainTime(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_defRemainTime_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_defRemainTime == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_defRemainTime_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Builds the list even when it ends up empty, so the result is never null.
    /// </summary>
    public static List<Row> FindAll_nicepass_defRemainTime(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_defRemainTime_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_defRemainTime == find ) { result.Add(r); }
            }
            FindAll_nicepass_defRemainTime_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 24. Any reader call, this one included, may trigger the first load through StaticLoad.
    /// </summary>
    public static Row Find_nicepass_defShootProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_defShootProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_defShootProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_defShootProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// The returned list is owned by the cache, so adding to it makes the next call for that value
    /// return the extra row too.
    /// </summary>
    public static List<Row> FindAll_nicepass_defShootProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_defShootProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_defShootProb == find ) { result.Add(r); }
            }
            FindAll_nicepass_defShootProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 25. A negative query only matches rows that stored the same negative value.
    /// </summary>
    public static Row Find_nicepass_rangeDecrease(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_rangeDecrease_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_rangeDecrease == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_rangeDecrease_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Gives every row with the value, which Find_nicepass_rangeDecrease reduces to the first one.
    /// </summary>
    public static List<Row> FindAll_nicepass_rangeDecrease(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_rangeDecrease_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_rangeDecrease == find ) { result.Add(r); }
            }
            FindAll_nicepass_rangeDecrease_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 26. Results stay cached across calls until Load runs again.
    /// </summary>
    public static Row Find_nicepass_remainTimeGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_remainTimeGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_remainTimeGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_remainTimeGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// A blank cell 26 is counted as 0f, so a query of 0f gathers all such rows.
    /// </summary>
    public static List<Row> FindAll_nicepass_remainTimeGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_remainTimeGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_remainTimeGrowth == find ) { result.Add(r); }
            }
            FindAll_nicepass_remainTimeGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 27. Null means no row holds exactly this value.
    /// </summary>
    public static Row Find_nicepass_shootProbGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_shootProbGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_shootProbGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_shootProbGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Lists are filled in file order, and an unmatched value yields an empty list that is also
    /// cached.
    /// </summary>
    public static List<Row> FindAll_nicepass_shootProbGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_shootProbGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_shootProbGrowth == find ) { result.Add(r); }
            }
            FindAll_nicepass_shootProbGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 28. The first match wins, so reordering lines in the CSV can change which row is
    /// returned.
    /// </summary>
    public static Row Find_nicepass_minDis(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_minDis_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_minDis == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_minDis_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// For cell 28 values 1, 3 and 3 and a query of 3f, the result holds rows 1 and 2.
    /// </summary>
    public static List<Row> FindAll_nicepass_minDis(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_minDis_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_minDis == find ) { result.Add(r); }
            }
            FindAll_nicepass_minDis_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 29. A repeated query returns the cached row even if that row's fields were changed
    /// after it was found.
    /// </summary>
    public static Row Find_nicepass_maxDis(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_nicepass_maxDis_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_maxDis == find ) {
                    row = r;
                    break;
                }
            }
            Find_nicepass_maxDis_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// One scan per new value; the result list is then reused for that value.
    /// </summary>
    public static List<Row> FindAll_nicepass_maxDis(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_nicepass_maxDis_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.nicepass_maxDis == find ) { result.Add(r); }
            }
            FindAll_nicepass_maxDis_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 30. The stored null for an unmatched value is cleared only by Load.
    /// </summary>
    public static Row Find_run_defspeed(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_run_defspeed_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.run_defspeed == find ) {
                    row = r;
                    break;
                }
            }
            Find_run_defspeed_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Result order matches rowList order, which matches the order of data lines in the file.
    /// </summary>
    public static List<Row> FindAll_run_defspeed(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_run_defspeed_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.run_defspeed == find ) { result.Add(r); }
            }
            FindAll_run_defspeed_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 31. Matching compares the parsed float, not the cell text, so "1.0" and "1" in the file
    /// both match 1f.
    /// </summary>
    public static Row Find_run_speedGrowth(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_run_speedGrowth_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.run_speedGrowth == find ) {
                    row = r;
                    break;
                }
            }
            Find_run_speedGrowth_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Because the comparison uses parsed values, lines written as "1.0" and "1" both land in the
    /// result for 1f.
    /// </summary>
    public static List<Row> FindAll_run_speedGrowth(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_run_speedGrowth_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.run_speedGrowth == find ) { result.Add(r); }
            }
            FindAll_run_speedGrowth_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 32. A row is returned only on exact equality with its stored value.
    /// </summary>
    public static Row Find_defBlockResistProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_defBlockResistProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.defBlockResistProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_defBlockResistProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// A query value seen before returns the very same list instance as the first call.
    /// </summary>
    public static List<Row> FindAll_defBlockResistProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_defBlockResistProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.defBlockResistProb == find ) { result.Add(r); }
            }
            FindAll_defBlockResistProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 33. The result may be null, and the null is cached like any other result.
    /// </summary>
    public static Row Find_maxBlockResistProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_maxBlockResistProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.maxBlockResistProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_maxBlockResistProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// For cell 33 values 0, 0 and 5 and a query of 0f, the result holds rows 0 and 1, including
    /// any row whose cell was blank.
    /// </summary>
    public static List<Row> FindAll_maxBlockResistProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_maxBlockResistProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.maxBlockResistProb == find ) { result.Add(r); }
            }
            FindAll_maxBlockResistProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 34. Stops scanning at the first match, so a later duplicate is never returned here.
    /// </summary>
    public static Row Find_blockResistRevision(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_blockResistRevision_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.blockResistRevision == find ) {
                    row = r;
                    break;
                }
            }
            Find_blockResistRevision_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Returns every duplicate that Find_blockResistRevision skips.
    /// </summary>
    public static List<Row> FindAll_blockResistRevision(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_blockResistRevision_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.blockResistRevision == find ) { result.Add(r); }
            }
            FindAll_blockResistRevision_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 35. Holds its result until Load, independent of the FindAll cache for the same column.
    /// </summary>
    public static Row Find_maxReboundProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_maxReboundProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.maxReboundProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_maxReboundProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Empty rather than null when nothing matches, so Count can be read directly.
    /// </summary>
    public static List<Row> FindAll_maxReboundProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_maxReboundProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.maxReboundProb == find ) { result.Add(r); }
            }
            FindAll_maxReboundProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 36. For cell 36 values 2 and 2, Find_reboundRevision(2f) returns row 0 and never row 1.
    /// </summary>
    public static Row Find_reboundRevision(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_reboundRevision_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.reboundRevision == find ) {
                    row = r;
                    break;
                }
            }
            Find_reboundRevision_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Collects rows 0 and 1 in that same example, and the list is reused on later calls.
    /// </summary>
    public static List<Row> FindAll_reboundRevision(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_reboundRevision_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.reboundRevision == find ) { result.Add(r); }
            }
            FindAll_reboundRevision_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 37. A query of 0f also finds a row whose cell was left empty.
    /// </summary>
    public static Row Find_defDunkBlockResistProb(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_defDunkBlockResistProb_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.defDunkBlockResistProb == find ) {
                    row = r;
                    break;
                }
            }
            Find_defDunkBlockResistProb_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// The cached list stays until Load, even if rowList changes through GetRowList in between.
    /// </summary>
    public static List<Row> FindAll_defDunkBlockResistProb(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_defDunkBlockResistProb_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.defDunkBlockResistProb == find ) { result.Add(r); }
            }
            FindAll_defDunkBlockResistProb_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Cell 38, the last column. A line too short to reach this cell stops Load before any lookup
    /// here can run.
    /// </summary>
    public static Row Find_maxBlockResistProb_3pt(float find) {
        StaticLoad();
        Row row = null;
        if (!Find_maxBlockResistProb_3pt_Cache.TryGetValue(find, out row)) {
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.maxBlockResistProb_3pt == find ) {
                    row = r;
                    break;
                }
            }
            Find_maxBlockResistProb_3pt_Cache.Add(find,row);
        }
        return row;
    }

    /// <summary>
    /// Final column lookup. Results follow file order, and a value with no match gives an empty
    /// list.
    /// </summary>
    public static List<Row> FindAll_maxBlockResistProb_3pt(float find) {
        StaticLoad();
        List<Row> result = null;
        if (!FindAll_maxBlockResistProb_3pt_Cache.TryGetValue(find, out result)) {
            result = new List<Row>();
            for(int i=0;i<rowList.Count;i++){
                Row r = rowList[i];
                if ( r.maxBlockResistProb_3pt == find ) { result.Add(r); }
            }
            FindAll_maxBlockResistProb_3pt_Cache.Add(find,result);
        }
        return result;
    }

    /// <summary>
    /// Null means either not yet resolved or no row with this name. In the second case the getter
    /// calls Find_name on every access, and Find_name answers from its cache.
    /// </summary>
    private static Row _dunknlayup = null;
    /// <summary>
    /// Reading this property goes through Find_name and therefore StaticLoad, so it may load the
    /// table. It returns the first row whose name cell is exactly "dunknlayup".
    /// </summary>
    public static Row dunknlayup{ get{
        if ( _dunknlayup == null ) { _dunknlayup = Find_name("dunknlayup"); }
        return _dunknlayup;
    }}

    /// <summary>
    /// Backing field reset to null by Load so the next read finds the row in the new data.
    /// </summary>
    private static Row _near = null;
    /// <summary>
    /// Returns the first row named "near", or null if none exists. The match is case-sensitive.
    /// </summary>
    public static Row near{ get{
        if ( _near == null ) { _near = Find_name("near"); }
        return _near;
    }}

    /// <summary>
    /// Keeps the resolved row until the next Load.
    /// </summary>
    private static Row _middle = null;
    /// <summary>
    /// Resolves once through Find_name("middle"), and later reads return the stored row without a
    /// lookup.
    /// </summary>
    public static Row middle{ get{
        if ( _middle == null ) { _middle = Find_name("middle"); }
        return _middle;
    }}

    /// <summary>
    /// Null until first read, and null again after each Load.
    /// </summary>
    private static Row _threepoint = null;
    /// <summary>
    /// If several lines are named "threepoint", this is the earliest one; others need FindAll_name.
    /// </summary>
    public static Row threepoint{ get{
        if ( _threepoint == null ) { _threepoint = Find_name("threepoint"); }
        return _threepoint;
    }}

    /// <summary>
    /// Reset by Load together with the other named fields.
    /// </summary>
    private static Row _steal = null;
    /// <summary>
    /// Returns the shared Row object, so field changes made through it are seen by every other
    /// reader.
    /// </summary>
    public static Row steal{ get{
        if ( _steal == null ) { _steal = Find_name("steal"); }
        return _steal;
    }}

    /// <summary>
    /// Reset to null whenever the table is reloaded.
    /// </summary>
    private static Row _block = null;
    /// <summary>
    /// A file without a "block" line leaves this property null on every read.
    /// </summary>
    public static Row block{ get{
        if ( _block == null ) { _block = Find_name("block"); }
        return _block;
    }}

    /// <summary>
    /// Stays null while no row with this name exists.
    /// </summary>
    private static Row _rebound = null;
    /// <summary>
    /// First access may trigger the asset load through Find_name and StaticLoad.
    /// </summary>
    public static Row rebound{ get{
        if ( _rebound == null ) { _rebound = Find_name("rebound"); }
        return _rebound;
    }}

    /// <summary>
    /// Reset by Load, like every named field.
    /// </summary>
    private static Row _power = null;
    /// <summary>
    /// Resolved once per load; later reads skip Find_name entirely.
    /// </summary>
    public static Row power{ get{
        if ( _power == null ) { _power = Find_name("power"); }
        return _power;
    }}

    /// <summary>
    /// Backing field for the row named "dribble".
    /// </summary>
    private static Row _dribble = null;
    /// <summary>
    /// Looks up the exact name "dribble", so "Dribble" in the file would not match.
    /// </summary>
    public static Row dribble{ get{
        if ( _dribble == null ) { _dribble = Find_name("dribble"); }
        return _dribble;
    }}

    /// <summary>
    /// Cleared by Load so the property follows reloaded data.
    /// </summary>
    private static Row _pass = null;
    /// <summary>
    /// Same row that Find_name("pass") returns, which is the first line with that name.
    /// </summary>
    public static Row pass{ get{
        if ( _pass == null ) { _pass = Find_name("pass"); }
        return _pass;
    }}

    /// <summary>
    /// Null until resolved or when no such row exists.
    /// </summary>
    private static Row _jump = null;
    /// <summary>
    /// Returns the first row named "jump", remembered after the first successful lookup.
    /// </summary>
    public static Row jump{ get{
        if ( _jump == null ) { _jump = Find_name("jump"); }
        return _jump;
    }}

    /// <summary>
    /// Reset to null by each Load.
    /// </summary>
    private static Row _run = null;
    /// <summary>
    /// Looks up "run" once per load and then reuses the stored row.
    /// </summary>
    public static Row run{ get{
        if ( _run == null ) { _run = Find_name("run"); }
        return _run;
    }}

    /// <summary>
    /// Backing field that Load resets along with the rest.
    /// </summary>
    private static Row _fevergauge = null;
    /// <summary>
    /// Returns the first row named "fevergauge", or null if the file has none.
    /// </summary>
    public static Row fevergauge{ get{
        if ( _fevergauge == null ) { _fevergauge = Find_name("fevergauge"); }
        return _fevergauge;
    }}

    /// <summary>
    /// Reset to null together with the other named fields on every Load.
    /// </summary>
    private static Row _feverrecovery = null;
    /// <summary>
    /// Last named property. Like the others, it calls Find_name only while its field is null.
    /// </summary>
    public static Row feverrecovery{ get{
        if ( _feverrecovery == null ) { _feverrecovery = Find_name("feverrecovery"); }
        return _feverrecovery;
    }}
}
