/*
 * Loads the global.csv table of float settings from an asset bundle into a list of Row objects and
 * answers lookups that match one column against an exact float value. Every public accessor except
 * IsLoaded first calls StaticLoad, which reads the asset and runs Load only while isLoaded is
 * false, so the first access of any kind pays for the load. Load parses the CSV with CsvParser,
 * skips the first grid row and any row whose first cell starts with '#', and fills the seventy Row
 * fields by column position. Each column has a Find and a FindAll lookup, each backed by its own
 * dictionary keyed by the searched value, and Load empties all of these dictionaries so no answer
 * from an earlier table survives a reload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using C2TPro;

/// <summary>
/// All state is static, so a single table is shared by every caller in the process; there is no
/// instance to create, and the data lives until the next Load replaces it.
/// </summary>
public static class GlobalTable
{
    // ==============================
    // Settings
    // ==============================
    public const string PATH = "assets/fbgame/res/tables/global.csv";

    // ==============================
    // Row model
    // ==============================
    public class Row
    {
        /// <summary>
        /// Row holds one data line of the CSV as seventy floats, each filled by Load from the
        /// column whose index equals the field's position; this first field takes column 0, the
        /// same cell Load tests for a leading '#'.
        /// </summary>
        public float interfereRadius;  
        /// <summary>
        /// Filled from column 1 of the data row.
        /// </summary>
        public float interfereAngle;  
        /// <summary>
        /// Filled from column 2; searched by the threepointLineoutPenalty Find and FindAll pair.
        /// </summary>
        public float threepointLineoutPenalty;  
        /// <summary>
        /// Filled from column 3. Load reads it independently of maxhandRadious in column 4, so
        /// nothing here keeps the minimum at or below the maximum.
        /// </summary>
        public float minhandRadious;  
        /// <summary>
        /// Filled from column 4, right after its min partner in column 3.
        /// </summary>
        public float maxhandRadious;  
        /// <summary>
        /// Filled from column 5; no ordering against maxjumpScale is checked when loading.
        /// </summary>
        public float minjumpScale;  
        /// <summary>
        /// Filled from column 6.
        /// </summary>
        public float maxjumpScale;  
        /// <summary>
        /// Filled from column 7; paired by name with column 8, but loaded with no cross-check.
        /// </summary>
        public float minblockVelocity;  
        /// <summary>
        /// Filled from column 8.
        /// </summary>
        public float maxblockVelocity;  
        /// <summary>
        /// Filled from column 9.
        /// </summary>
        public float feverGaugeIncreaseRate;  
        /// <summary>
        /// Filled from column 10.
        /// </summary>
        public float feverRecoveryRate;  
        /// <summary>
        /// Filled from column 11.
        /// </summary>
        public float onemanallyopMultiply;  
        /// <summary>
        /// Filled from column 12.
        /// </summary>
        public float tapdunkMultiply;  
        /// <summary>
        /// Filled from column 13.
        /// </summary>
        public float blockncatchMultiply;  
        /// <summary>
        /// Filled from column 14.
        /// </summary>
        public float chipoutMultiply;  
        /// <summary>
        /// Filled from column 15.
        /// </summary>
        public float stealncatchMultiply;  
        /// <summary>
        /// Filled from column 16.
        /// </summary>
        public float anklebreakAngle;  
        /// <summary>
        /// Filled from column 17.
        /// </summary>
        public float anklebreakRadius;  
        /// <summary>
        /// Filled from column 18.
        /// </summary>
        public float powerReboundCollision;  
        /// <summary>
        /// Filled from column 19.
        /// </summary>
        public float powerReboundMultiply;  
        /// <summary>
        /// Filled from column 20; its max partner comes from column 21 with no check between them.
        /// </summary>
        public float minBlockHandRadious;  
        /// <summary>
        /// Filled from column 21.
        /// </summary>
        public float maxBlockHandRadious;  
        /// <summary>
        /// Filled from column 22.
        /// </summary>
        public float defenseSteal;  
        /// <summary>
        /// Filled from column 23.
        /// </summary>
        public float defenseStealCross;  
        /// <summary>
        /// Filled from column 24.
        /// </summary>
        public float feverDefensestealRadius;  
        /// <summary>
        /// Filled from column 25.
        /// </summary>
        public float feverDefensestealAngle;  
        /// <summary>
        /// Filled from column 26.
        /// </summary>
        public float blockTimeBefore;  
        /// <summary>
        /// Filled from column 27.
        /// </summary>
        public float blockTimeAfter;  
        /// <summary>
        /// Filled from column 28.
        /// </summary>
        public float postObstuct;  
        /// <summary>
        /// Filled from column 29.
        /// </summary>
        public float divingHandRadius;  
        /// <summary>
        /// Filled from column 30.
        /// </summary>
        public float smashVelocity;  
        /// <summary>
        /// Filled from column 31.
        /// </summary>
        public float freethrowInside;  
        /// <summary>
        /// Filled from column 32.
        /// </summary>
        public float freethrowOutside;  
        /// <summary>
        /// Filled from column 33.
        /// </summary>
        public float powerBoxoutRange;  
        /// <summary>
        /// Filled from column 34.
        /// </summary>
        public float powerBoxoutAngle;  
        /// <summary>
        /// Filled from column 35; nothing keeps it at or below powerBoxoutMax in column 36.
        /// </summary>
        public float powerBoxoutMin;  
        /// <summary>
        /// Filled from column 36.
        /// </summary>
        public float powerBoxoutMax;  
        /// <summary>
        /// Filled from column 37.
        /// </summary>
        public float autointerceptrange;  
        /// <summary>
        /// Filled from column 38.
        /// </summary>
        public float nicepassRange;  
        /// <summary>
        /// Filled from column 39.
        /// </summary>
        public float nicepassDistance;  
        /// <summary>
        /// Filled from column 40.
        /// </summary>
        public float nicepassSecond;  
        /// <summary>
        /// Filled from column 41.
        /// </summary>
        public float nicepassInvoke;  
        /// <summary>
        /// Filled from column 42.
        /// </summary>
        public float reboundSelect;  
        /// <summary>
        /// Filled from column 43.
        /// </summary>
        public float keepHighDuration;  
        /// <summary>
        /// Filled from column 44.
        /// </summary>
        public float forwardLatency;  
        /// <summary>
        /// Filled from column 45.
        /// </summary>
        public float driveinArea;  
        /// <summary>
        /// Filled from column 46.
        /// </summary>
        public float driveinAngle;  
        /// <summary>
        /// Filled from column 47.
        /// </summary>
        public float crashNomal;  
        /// <summary>
        /// Filled from column 48.
        /// </summary>
        public float crashDef;  
        /// <summary>
        /// Filled from column 49.
        /// </summary>
        public float obstructionRadius;  
        /// <summary>
        /// Filled from column 50.
        /// </summary>
        public float obstructionAngle;  
        /// <summary>
        /// Filled from column 51; driveinCooltimeMin is read separately from column 53.
        /// </summary>
        public float driveinCooltime;  
        /// <summary>
        /// Filled from column 52.
        /// </summary>
        public float screenTime;  
        /// <summary>
        /// Filled from column 53.
        /// </summary>
        public float driveinCooltimeMin;  
        /// <summary>
        /// Filled from column 54.
        /// </summary>
        public float wideopenDistance;  
        /// <summary>
        /// Filled from column 55.
        /// </summary>
        public float wideopenAngle;  
        /// <summary>
        /// Filled from column 56.
        /// </summary>
        public float wideopen_abs;  
        /// <summary>
        /// Filled from column 57.
        /// </summary>
        public float wideopen_per;  
        /// <summary>
        /// Filled from column 58.
        /// </summary>
        public float shootfakePenalty;  
        /// <summary>
        /// Filled from column 59.
        /// </summary>
        public float Chipout_Bonus_PER;  
        /// <summary>
        /// Filled from column 60.
        /// </summary>
        public float Chipout_Bonus_ABS;  
        /// <summary>
        /// Filled from column 61; the Good, Nice and Perfect time fields occupy columns 61 to 63 in
        /// that order.
        /// </summary>
        public float FeverChargeShotGoodTime;  
        /// <summary>
        /// Filled from column 62.
        /// </summary>
        public float FeverChargeShotNiceTime;  
        /// <summary>
        /// Filled from column 63.
        /// </summary>
        public float FeverChargeShotPerfectTime;  
        /// <summary>
        /// Filled from column 64; the three percent fields follow in columns 64 to 66.
        /// </summary>
        public float FeverChargeShotGoodPercent;  
        /// <summary>
        /// Filled from column 65.
        /// </summary>
        public float FeverChargeShotNicePercent;  
        /// <summary>
        /// Filled from column 66.
        /// </summary>
        public float FeverChargeShotPerfectPercent;  
        /// <summary>
        /// Filled from column 67.
        /// </summary>
        public float FeverChargeShotSpeed;  
        /// <summary>
        /// Filled from column 68.
        /// </summary>
        public float BoxOutInterval;  
        /// <summary>
        /// Filled from column 69, the last column Load reads; any cells after it are ignored.
        /// </summary>
        public float BoxOutPower;  
    }

    // ==============================
    // Internal storage
    // ==============================
    private static List<Row> rowList = new List<Row>();
    /// <summary>
    /// Set only at the very end of Load, after every row has parsed; if parsing throws, it stays
    /// false and the next accessor call goes through StaticLoad again, whose Load first clears the
    /// rows left from the failed attempt.
    /// </summary>
    private static bool isLoaded = false;

    // --------------------------------
    // Is Loaded?
    // --------------------------------
    public static bool IsLoaded()
    {
        // Reports the flag without loading, unlike every other public accessor here; it is false
        // until some Load call has run to completion.
        return isLoaded;
    }

    // --------------------------------
    // Get list (Load if needed)
    // --------------------------------
    public static List<Row> GetRowList()
    {
        // Returns the live list that every Find and FindAll scans, not a copy; rows added or
        // removed through it change later uncached scans, while answers already in the caches stay
        // as they were until the next Load.
        StaticLoad();
        return rowList;
    }
  
    // ==============================
    // CSV Load
    // ==============================
    public static void Load(string csv)
    {
        // Clearing in place keeps the same List object, so a reference obtained earlier from
        // GetRowList sees the new rows after a reload instead of the old ones.
        rowList.Clear();
        // Every Find and FindAll cache is emptied before parsing, because each holds a cached row,
        // a cached null for a miss, or a cached match list built from the previous rowList;
        // leaving one out would let that lookup keep returning rows from the old table.
        Find_interfereRadius_Cache.Clear();
        FindAll_interfereRadius_Cache.Clear();
        Find_interfereAngle_Cache.Clear();
        FindAll_interfereAngle_Cache.Clear();
        Find_threepointLineoutPenalty_Cache.Clear();
        FindAll_threepointLineoutPenalty_Cache.Clear();
        Find_minhandRadious_Cache.Clear();
        FindAll_minhandRadious_Cache.Clear();
        Find_maxhandRadious_Cache.Clear();
        FindAll_maxhandRadious_Cache.Clear();
        Find_minjumpScale_Cache.Clear();
        FindAll_minjumpScale_Cache.Clear();
        Find_maxjumpScale_Cache.Clear();
        FindAll_maxjumpScale_Cache.Clear();
        Find_minblockVelocity_Cache.Clear();
        FindAll_minblockVelocity_Cache.Clear();
        Find_maxblockVelocity_Cache.Clear();
        FindAll_maxblockVelocity_Cache.Clear();
        Find_feverGaugeIncreaseRate_Cache.Clear();
        FindAll_feverGaugeIncreaseRate_Cache.Clear();
        Find_feverRecoveryRate_Cache.Clear();
        FindAll_feverRecoveryRate_Cache.Clear();
        Find_onemanallyopMultiply_Cache.Clear();
        FindAll_onemanallyopMultiply_Cache.Clear();
        Find_tapdunkMultiply_Cache.Clear();
        FindAll_tapdunkMultiply_Cache.Clear();
        Find_blockncatchMultiply_Cache.Clear();
        FindAll_blockncatchMultiply_Cache.Clear();
        Find_chipoutMultiply_Cache.Clear();
        FindAll_chipoutMultiply_Cache.Clear();
        Find_stealncatchMultiply_Cache.Clear();
        FindAll_stealncatchMultiply_Cache.Clear();
        Find_anklebreakAngle_Cache.Clear();
        FindAll_anklebreakAngle_Cache.Clear();
        Find_anklebreakRadius_Cache.Clear();
        FindAll_anklebreakRadius_Cache.Clear();
        Find_powerReboundCollision_Cache.Clear();
        FindAll_powerReboundCollision_Cache.Clear();
        Find_powerReboundMultiply_Cache.Clear();
        FindAll_powerReboundMultiply_Cache.Clear();
        Find_minBlockHandRadious_Cache.Clear();
        FindAll_minBlockHandRadious_Cache.Clear();
        Find_maxBlockHandRadious_Cache.Clear();
        FindAll_maxBlockHandRadious_Cache.Clear();
        Find_defenseSteal_Cache.Clear();
        FindAll_defenseSteal_Cache.Clear();
        Find_defenseStealCross_Cache.Clear();
        FindAll_defenseStealCross_Cache.Clear();
        Find_feverDefensestealRadius_Cache.Clear();
        FindAll_feverDefensestealRadius_Cache.Clear();
        Find_feverDefensestealAngle_Cache.Clear();
        FindAll_feverDefensestealAngle_Cache.Clear();
        Find_blockTimeBefore_Cache.Clear();
        FindAll_blockTimeBefore_Cache.Clear();
        Find_blockTimeAfter_Cache.Clear();
        FindAll_blockTimeAfter_Cache.Clear();
        Find_postObstuct_Cache.Clear();
        FindAll_postObstuct_Cache.Clear();
        Find_divingHandRadius_Cache.Clear();
        FindAll_divingHandRadius_Cache.Clear();
        Find_smashVelocity_Cache.Clear();
        FindAll_smashVelocity_Cache.Clear();
        Find_freethrowInside_Cache.Clear();
        FindAll_freethrowInside_Cache.Clear();
        Find_freethrowOutside_Cache.Clear();
        FindAll_freethrowOutside_Cache.Clear();
        Find_powerBoxoutRange_Cache.Clear();
        FindAll_powerBoxoutRange_Cache.Clear();
        Find_powerBoxoutAngle_Cache.Clear();
        FindAll_powerBoxoutAngle_Cache.Clear();
        Find_powerBoxoutMin_Cache.Clear();
        FindAll_powerBoxoutMin_Cache.Clear();
        Find_powerBoxoutMax_Cache.Clear();
        FindAll_powerBoxoutMax_Cache.Clear();
        Find_autointerceptrange_Cache.Clear();
        FindAll_autointerceptrange_Cache.Clear();
        Find_nicepassRange_Cache.Clear();
        FindAll_nicepassRange_Cache.Clear();
        Find_nicepassDistance_Cache.Clear();
        FindAll_nicepassDistance_Cache.Clear();
        Find_nicepassSecond_Cache.Clear();
        FindAll_nicepassSecond_Cache.Clear();
        Find_nicepassInvoke_Cache.Clear();
        FindAll_nicepassInvoke_Cache.Clear();
        Find_reboundSelect_Cache.Clear();
        FindAll_reboundSelect_Cache.Clear();
        Find_keepHighDuration_Cache.Clear();
        FindAll_keepHighDuration_Cache.Clear();
        Find_forwardLatency_Cache.Clear();
        FindAll_forwardLatency_Cache.Clear();
        Find_driveinArea_Cache.Clear();
        FindAll_driveinArea_Cache.Clear();
        Find_driveinAngle_Cache.Clear();
        FindAll_driveinAngle_Cache.Clear();
        Find_crashNomal_Cache.Clear();
        FindAll_crashNomal_Cache.Clear();
        Find_crashDef_Cache.Clear();
        FindAll_crashDef_Cache.Clear();
        Find_obstructionRadius_Cache.Clear();
        FindAll_obstructionRadius_Cache.Clear();
        Find_obstructionAngle_Cache.Clear();
        FindAll_obstructionAngle_Cache.Clear();
        Find_driveinCooltime_Cache.Clear();
        FindAll_driveinCooltime_Cache.Clear();
        Find_screenTime_Cache.Clear();
        FindAll_screenTime_Cache.Clear();
        Find_driveinCooltimeMin_Cache.Clear();
        FindAll_driveinCooltimeMin_Cache.Clear();
        Find_wideopenDistance_Cache.Clear();
        FindAll_wideopenDistance_Cache.Clear();
        Find_wideopenAngle_Cache.Clear();
        FindAll_wideopenAngle_Cache.Clear();
        Find_wideopen_abs_Cache.Clear();
        FindAll_wideopen_abs_Cache.Clear();
        Find_wideopen_per_Cache.Clear();
        FindAll_wideopen_per_Cache.Clear();
        Find_shootfakePenalty_Cache.Clear();
        FindAll_shootfakePenalty_Cache.Clear();
        Find_Chipout_Bonus_PER_Cache.Clear();
        FindAll_Chipout_Bonus_PER_Cache.Clear();
        Find_Chipout_Bonus_ABS_Cache.Clear();
        FindAll_Chipout_Bonus_ABS_Cache.Clear();
        Find_FeverChargeShotGoodTime_Cache.Clear();
        FindAll_FeverChargeShotGoodTime_Cache.Clear();
        Find_FeverChargeShotNiceTime_Cache.Clear();
        FindAll_FeverChargeShotNiceTime_Cache.Clear();
        Find_FeverChargeShotPerfectTime_Cache.Clear();
        FindAll_FeverChargeShotPerfectTime_Cache.Clear();
        Find_FeverChargeShotGoodPercent_Cache.Clear();
        FindAll_FeverChargeShotGoodPercent_Cache.Clear();
        Find_FeverChargeShotNicePercent_Cache.Clear();
        FindAll_FeverChargeShotNicePercent_Cache.Clear();
        Find_FeverChargeShotPerfectPercent_Cache.Clear();
        FindAll_FeverChargeShotPerfectPercent_Cache.Clear();
        Find_FeverChargeShotSpeed_Cache.Clear();
        FindAll_FeverChargeShotSpeed_Cache.Clear();
        Find_BoxOutInterval_Cache.Clear();
        FindAll_BoxOutInterval_Cache.Clear();
        Find_BoxOutPower_Cache.Clear();
        FindAll_BoxOutPower_Cache.Clear();

        // CsvParser returns one string array per CSV line; grid[0] is treated as the header and
        // never becomes a Row, whatever it contains.
        string[][] grid = CsvParser.Parse(csv);
        for (int i = 1; i < grid.Length; i++)
        {
            // Skip comment lines
            if (grid[i][0].StartsWith("#"))
            {
                // A row whose first cell starts with '#' is dropped before any Row is built, so it
                // takes no index in rowList and no lookup can return it; a '#' in any other cell
                // does not skip the row.
                continue;
            }

            // A fresh Row per data line; every lookup hands out these same objects, so a caller
            // that writes to a returned Row changes the table for everyone, while the caches stay
            // keyed by the old value.
            Row row = new Row();
            // A blank cell loads as 0.0f rather than failing, so Find_interfereRadius(0f) also
            // matches rows whose cell was left empty. Non-numeric text makes Convert.ToSingle
            // throw FormatException. Parsing uses the invariant culture, so the file uses '.' as the
            // decimal separator on every device.
            row.interfereRadius = (string.IsNullOrEmpty(grid[i][0]) ? 0.0f : Convert.ToSingle(grid[i][0], CultureInfo.InvariantCulture));
            // Each assignment reads a fixed column index, here 1, so the column order of the file
            // must follow the field order of Row; a column inserted in the file shifts every later
            // value into the wrong field without any error.
            row.interfereAngle = (string.IsNullOrEmpty(grid[i][1]) ? 0.0f : Convert.ToSingle(grid[i][1], CultureInfo.InvariantCulture));
            row.threepointLineoutPenalty = (string.IsNullOrEmpty(grid[i][2]) ? 0.0f : Convert.ToSingle(grid[i][2], CultureInfo.InvariantCulture));
            row.minhandRadious = (string.IsNullOrEmpty(grid[i][3]) ? 0.0f : Convert.ToSingle(grid[i][3], CultureInfo.InvariantCulture));
            row.maxhandRadious = (string.IsNullOrEmpty(grid[i][4]) ? 0.0f : Convert.ToSingle(grid[i][4], CultureInfo.InvariantCulture));
            row.minjumpScale = (string.IsNullOrEmpty(grid[i][5]) ? 0.0f : Convert.ToSingle(grid[i][5], CultureInfo.InvariantCulture));
            row.maxjumpScale = (string.IsNullOrEmpty(grid[i][6]) ? 0.0f : Convert.ToSingle(grid[i][6], CultureInfo.InvariantCulture));
            row.minblockVelocity = (string.IsNullOrEmpty(grid[i][7]) ? 0.0f : Convert.ToSingle(grid[i][7], CultureInfo.InvariantCulture));
            row.maxblockVelocity = (string.IsNullOrEmpty(grid[i][8]) ? 0.0f : Convert.ToSingle(grid[i][8], CultureInfo.InvariantCulture));
            row.feverGaugeIncreaseRate = (string.IsNullOrEmpty(grid[i][9]) ? 0.0f : Convert.ToSingle(grid[i][9], CultureInfo.InvariantCulture));
            row.feverRecoveryRate = (string.IsNullOrEmpty(grid[i][10]) ? 0.0f : Convert.ToSingle(grid[i][10], CultureInfo.InvariantCulture));
            row.onemanallyopMultiply = (string.IsNullOrEmpty(grid[i][11]) ? 0.0f : Convert.ToSingle(grid[i][11], CultureInfo.InvariantCulture));
            row.tapdunkMultiply = (string.IsNullOrEmpty(grid[i][12]) ? 0.0f : Convert.ToSingle(grid[i][12], CultureInfo.InvariantCulture));
            row.blockncatchMultiply = (string.IsNullOrEmpty(grid[i][13]) ? 0.0f : Convert.ToSingle(grid[i][13], CultureInfo.InvariantCulture));
            // Only an empty cell takes the 0.0f branch; a cell holding just a space is not empty,
            // so it reaches Convert.ToSingle and throws FormatException, while spaces around a
            // number are accepted by the float parsing.
            row.chipoutMultiply = (string.IsNullOrEmpty(grid[i][14]) ? 0.0f : Convert.ToSingle(grid[i][14], CultureInfo.InvariantCulture));
            row.stealncatchMultiply = (string.IsNullOrEmpty(grid[i][15]) ? 0.0f : Convert.ToSingle(grid[i][15], CultureInfo.InvariantCulture));
            row.anklebreakAngle = (string.IsNullOrEmpty(grid[i][16]) ? 0.0f : Convert.ToSingle(grid[i][16], CultureInfo.InvariantCulture));
            row.anklebreakRadius = (string.IsNullOrEmpty(grid[i][17]) ? 0.0f : Convert.ToSingle(grid[i][17], CultureInfo.InvariantCulture));
            row.powerReboundCollision = (string.IsNullOrEmpty(grid[i][18]) ? 0.0f : Convert.ToSingle(grid[i][18], CultureInfo.InvariantCulture));
            row.powerReboundMultiply = (string.IsNullOrEmpty(grid[i][19]) ? 0.0f : Convert.ToSingle(grid[i][19], CultureInfo.InvariantCulture));
            row.minBlockHandRadious = (string.IsNullOrEmpty(grid[i][20]) ? 0.0f : Convert.ToSingle(grid[i][20], CultureInfo.InvariantCulture));
            row.maxBlockHandRadious = (string.IsNullOrEmpty(grid[i][21]) ? 0.0f : Convert.ToSingle(grid[i][21], CultureInfo.InvariantCulture));
            row.defenseSteal = (string.IsNullOrEmpty(grid[i][22]) ? 0.0f : Convert.ToSingle(grid[i][22], CultureInfo.InvariantCulture));
            row.defenseStealCross = (string.IsNullOrEmpty(grid[i][23]) ? 0.0f : Convert.ToSingle(grid[i][23], CultureInfo.InvariantCulture));
            // Exponent notation is accepted by the float parsing, so a cell of 1e2 loads as 100
            // and a cell of 3.0 loads the same float as 3.
            row.feverDefensestealRadius = (string.IsNullOrEmpty(grid[i][24]) ? 0.0f : Convert.ToSingle(grid[i][24], CultureInfo.InvariantCulture));
            row.feverDefensestealAngle = (string.IsNullOrEmpty(grid[i][25]) ? 0.0f : Convert.ToSingle(grid[i][25], CultureInfo.InvariantCulture));
            row.blockTimeBefore = (string.IsNullOrEmpty(grid[i][26]) ? 0.0f : Convert.ToSingle(grid[i][26], CultureInfo.InvariantCulture));
            row.blockTimeAfter = (string.IsNullOrEmpty(grid[i][27]) ? 0.0f : Convert.ToSingle(grid[i][27], CultureInfo.InvariantCulture));
            row.postObstuct = (string.IsNullOrEmpty(grid[i][28]) ? 0.0f : Convert.ToSingle(grid[i][28], CultureInfo.InvariantCulture));
            row.divingHandRadius = (string.IsNullOrEmpty(grid[i][29]) ? 0.0f : Convert.ToSingle(grid[i][29], CultureInfo.InvariantCulture));
            row.smashVelocity = (string.IsNullOrEmpty(grid[i][30]) ? 0.0f : Convert.ToSingle(grid[i][30], CultureInfo.InvariantCulture));
            row.freethrowInside = (string.IsNullOrEmpty(grid[i][31]) ? 0.0f : Convert.ToSingle(grid[i][31], CultureInfo.InvariantCulture));
            row.freethrowOutside = (string.IsNullOrEmpty(grid[i][32]) ? 0.0f : Convert.ToSingle(grid[i][32], CultureInfo.InvariantCulture));
            row.powerBoxoutRange = (string.IsNullOrEmpty(grid[i][33]) ? 0.0f : Convert.ToSingle(grid[i][33], CultureInfo.InvariantCulture));
            row.powerBoxoutAngle = (string.IsNullOrEmpty(grid[i][34]) ? 0.0f : Convert.ToSingle(grid[i][34], CultureInfo.InvariantCulture));
            row.powerBoxoutMin = (string.IsNullOrEmpty(grid[i][35]) ? 0.0f : Convert.ToSingle(grid[i][35], CultureInfo.InvariantCulture));
            row.powerBoxoutMax = (string.IsNullOrEmpty(grid[i][36]) ? 0.0f : Convert.ToSingle(grid[i][36], CultureInfo.InvariantCulture));
            row.autointerceptrange = (string.IsNullOrEmpty(grid[i][37]) ? 0.0f : Convert.ToSingle(grid[i][37], CultureInfo.InvariantCulture));
            row.nicepassRange = (string.IsNullOrEmpty(grid[i][38]) ? 0.0f : Convert.ToSingle(grid[i][38], CultureInfo.InvariantCulture));
            row.nicepassDistance = (string.IsNullOrEmpty(grid[i][39]) ? 0.0f : Convert.ToSingle(grid[i][39], CultureInfo.InvariantCulture));
            row.nicepassSecond = (string.IsNullOrEmpty(grid[i][40]) ? 0.0f : Convert.ToSingle(grid[i][40], CultureInfo.InvariantCulture));
            row.nicepassInvoke = (string.IsNullOrEmpty(grid[i][41]) ? 0.0f : Convert.ToSingle(grid[i][41], CultureInfo.InvariantCulture));
            row.reboundSelect = (string.IsNullOrEmpty(grid[i][42]) ? 0.0f : Convert.ToSingle(grid[i][42], CultureInfo.InvariantCulture));
            row.keepHighDuration = (string.IsNullOrEmpty(grid[i][43]) ? 0.0f : Convert.ToSingle(grid[i][43], CultureInfo.InvariantCulture));
            // Negative numbers parse as written, so a cell of -2 matches a later Find for -2f in
            // this column.
            row.forwardLatency = (string.IsNullOrEmpty(grid[i][44]) ? 0.0f : Convert.ToSingle(grid[i][44], CultureInfo.InvariantCulture));
            row.driveinArea = (string.IsNullOrEmpty(grid[i][45]) ? 0.0f : Convert.ToSingle(grid[i][45], CultureInfo.InvariantCulture));
            row.driveinAngle = (string.IsNullOrEmpty(grid[i][46]) ? 0.0f : Convert.ToSingle(grid[i][46], CultureInfo.InvariantCulture));
            row.crashNomal = (string.IsNullOrEmpty(grid[i][47]) ? 0.0f : Convert.ToSingle(grid[i][47], CultureInfo.InvariantCulture));
            row.crashDef = (string.IsNullOrEmpty(grid[i][48]) ? 0.0f : Convert.ToSingle(grid[i][48], CultureInfo.InvariantCulture));
            row.obstructionRadius = (string.IsNullOrEmpty(grid[i][49]) ? 0.0f : Convert.ToSingle(grid[i][49], CultureInfo.InvariantCulture));
            row.obstructionAngle = (string.IsNullOrEmpty(grid[i][50]) ? 0.0f : Convert.ToSingle(grid[i][50], CultureInfo.InvariantCulture));
            row.driveinCooltime = (string.IsNullOrEmpty(grid[i][51]) ? 0.0f : Convert.ToSingle(grid[i][51], CultureInfo.InvariantCulture));
            row.screenTime = (string.IsNullOrEmpty(grid[i][52]) ? 0.0f : Convert.ToSingle(grid[i][52], CultureInfo.InvariantCulture));
            row.driveinCooltimeMin = (string.IsNullOrEmpty(grid[i][53]) ? 0.0f : Convert.ToSingle(grid[i][53], CultureInfo.InvariantCulture));
            row.wideopenDistance = (string.IsNullOrEmpty(grid[i][54]) ? 0.0f : Convert.ToSingle(grid[i][54], CultureInfo.InvariantCulture));
            row.wideopenAngle = (string.IsNullOrEmpty(grid[i][55]) ? 0.0f : Convert.ToSingle(grid[i][55], CultureInfo.InvariantCulture));
            row.wideopen_abs = (string.IsNullOrEmpty(grid[i][56]) ? 0.0f : Convert.ToSingle(grid[i][56], CultureInfo.InvariantCulture));
            row.wideopen_per = (string.IsNullOrEmpty(grid[i][57]) ? 0.0f : Convert.ToSingle(grid[i][57], CultureInfo.InvariantCulture));
            row.shootfakePenalty = (string.IsNullOrEmpty(grid[i][58]) ? 0.0f : Convert.ToSingle(grid[i][58], CultureInfo.InvariantCulture));
            row.Chipout_Bonus_PER = (string.IsNullOrEmpty(grid[i][59]) ? 0.0f : Convert.ToSingle(grid[i][59], CultureInfo.InvariantCulture));
            row.Chipout_Bonus_ABS = (string.IsNullOrEmpty(grid[i][60]) ? 0.0f : Convert.ToSingle(grid[i][60], CultureInfo.InvariantCulture));
            row.FeverChargeShotGoodTime = (string.IsNullOrEmpty(grid[i][61]) ? 0.0f : Convert.ToSingle(grid[i][61], CultureInfo.InvariantCulture));
            row.FeverChargeShotNiceTime = (string.IsNullOrEmpty(grid[i][62]) ? 0.0f : Convert.ToSingle(grid[i][62], CultureInfo.InvariantCulture));
            row.FeverChargeShotPerfectTime = (string.IsNullOrEmpty(grid[i][63]) ? 0.0f : Convert.ToSingle(grid[i][63], CultureInfo.InvariantCulture));
            row.FeverChargeShotGoodPercent = (string.IsNullOrEmpty(grid[i][64]) ? 0.0f : Convert.ToSingle(grid[i][64], CultureInfo.InvariantCulture));
            row.FeverChargeShotNicePercent = (string.IsNullOrEmpty(grid[i][65]) ? 0.0f : Convert.ToSingle(grid[i][65], CultureInfo.InvariantCulture));
            row.FeverChargeShotPerfectPercent = (string.IsNullOrEmpty(grid[i][66]) ? 0.0f : Convert.ToSingle(grid[i][66], CultureInfo.InvariantCulture));
            row.FeverChargeShotSpeed = (string.IsNullOrEmpty(grid[i][67]) ? 0.0f : Convert.ToSingle(grid[i][67], CultureInfo.InvariantCulture));
            row.BoxOutInterval = (string.IsNullOrEmpty(grid[i][68]) ? 0.0f : Convert.ToSingle(grid[i][68], CultureInfo.InvariantCulture));
            // Column 69 is the last cell read; a data row with fewer than 70 cells makes this
            // indexing throw IndexOutOfRangeException and stops the load with isLoaded still
            // false.
            row.BoxOutPower = (string.IsNullOrEmpty(grid[i][69]) ? 0.0f : Convert.ToSingle(grid[i][69], CultureInfo.InvariantCulture));
            // Rows are appended in file order, which is what makes every Find return the earliest
            // matching line and every FindAll list its matches top to bottom.
            rowList.Add(row);
        }

        // Load sets this even when called directly with text, so a later StaticLoad will not
        // replace that table with the asset at PATH.
        isLoaded = true;
    }

    // --------------------------------
    // Static loader
    // --------------------------------
    public static void StaticLoad()
    {
        // Only the flag is checked, so once a table is loaded the asset is not read again in this
        // process, and calling Load directly beforehand means the asset bundle is never touched.
        if (isLoaded == false)
        {
            TextAsset txt = AssetBundleLoader.LoadAsset<TextAsset>(PATH);
            // The first call of NumRows, GetAt, GetRowList or any Find or FindAll lands here, so
            // that one call pays for reading and parsing the whole table.
            Load(txt.text);
        }
    }

    /// <summary>
    /// Find cache for column 0: key is the exact float a caller searched for, value is the first
    /// matching Row or null when none matched, so a repeated miss is also answered without a scan.
    /// Each distinct value searched adds an entry that stays until the next Load.
    /// </summary>
    private static Dictionary<float, Row> Find_interfereRadius_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 0; each key maps to the one List instance handed to every caller
    /// with that key, empty when nothing matched.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_interfereRadius_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 1, filled only by Find_interfereAngle.
    /// </summary>
    private static Dictionary<float, Row> Find_interfereAngle_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 1; independent of the Find cache above, so a FindAll call never
    /// fills it.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_interfereAngle_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 2; misses are stored as null entries.
    /// </summary>
    private static Dictionary<float, Row> Find_threepointLineoutPenalty_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 2.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_threepointLineoutPenalty_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 3.
    /// </summary>
    private static Dictionary<float, Row> Find_minhandRadious_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 3; a cached empty list means the value was searched and no row
    /// matched.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_minhandRadious_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 4.
    /// </summary>
    private static Dictionary<float, Row> Find_maxhandRadious_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 4.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_maxhandRadious_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 5.
    /// </summary>
    private static Dictionary<float, Row> Find_minjumpScale_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 5.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_minjumpScale_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 6.
    /// </summary>
    private static Dictionary<float, Row> Find_maxjumpScale_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 6.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_maxjumpScale_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 7.
    /// </summary>
    private static Dictionary<float, Row> Find_minblockVelocity_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 7.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_minblockVelocity_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 8.
    /// </summary>
    private static Dictionary<float, Row> Find_maxblockVelocity_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 8.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_maxblockVelocity_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 9; its entries live until Load clears them.
    /// </summary>
    private static Dictionary<float, Row> Find_feverGaugeIncreaseRate_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 9.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_feverGaugeIncreaseRate_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 10.
    /// </summary>
    private static Dictionary<float, Row> Find_feverRecoveryRate_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 10.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_feverRecoveryRate_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 11.
    /// </summary>
    private static Dictionary<float, Row> Find_onemanallyopMultiply_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 11.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_onemanallyopMultiply_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 12.
    /// </summary>
    private static Dictionary<float, Row> Find_tapdunkMultiply_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 12.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_tapdunkMultiply_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 13.
    /// </summary>
    private static Dictionary<float, Row> Find_blockncatchMultiply_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 13.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_blockncatchMultiply_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 14.
    /// </summary>
    private static Dictionary<float, Row> Find_chipoutMultiply_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 14.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_chipoutMultiply_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 15.
    /// </summary>
    private static Dictionary<float, Row> Find_stealncatchMultiply_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 15.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_stealncatchMultiply_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 16.
    /// </summary>
    private static Dictionary<float, Row> Find_anklebreakAngle_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 16.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_anklebreakAngle_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 17.
    /// </summary>
    private static Dictionary<float, Row> Find_anklebreakRadius_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 17.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_anklebreakRadius_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 18.
    /// </summary>
    private static Dictionary<float, Row> Find_powerReboundCollision_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 18.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_powerReboundCollision_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 19.
    /// </summary>
    private static Dictionary<float, Row> Find_powerReboundMultiply_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 19.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_powerReboundMultiply_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 20.
    /// </summary>
    private static Dictionary<float, Row> Find_minBlockHandRadious_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 20.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_minBlockHandRadious_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 21.
    /// </summary>
    private static Dictionary<float, Row> Find_maxBlockHandRadious_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 21.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_maxBlockHandRadious_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 22.
    /// </summary>
    private static Dictionary<float, Row> Find_defenseSteal_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 22.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_defenseSteal_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 23.
    /// </summary>
    private static Dictionary<float, Row> Find_defenseStealCross_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 23.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_defenseStealCross_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 24.
    /// </summary>
    private static Dictionary<float, Row> Find_feverDefensestealRadius_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 24.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_feverDefensestealRadius_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 25.
    /// </summary>
    private static Dictionary<float, Row> Find_feverDefensestealAngle_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 25.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_feverDefensestealAngle_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 26.
    /// </summary>
    private static Dictionary<float, Row> Find_blockTimeBefore_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 26.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_blockTimeBefore_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 27.
    /// </summary>
    private static Dictionary<float, Row> Find_blockTimeAfter_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 27.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_blockTimeAfter_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 28.
    /// </summary>
    private static Dictionary<float, Row> Find_postObstuct_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 28.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_postObstuct_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 29.
    /// </summary>
    private static Dictionary<float, Row> Find_divingHandRadius_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 29.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_divingHandRadius_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 30.
    /// </summary>
    private static Dictionary<float, Row> Find_smashVelocity_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 30.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_smashVelocity_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 31.
    /// </summary>
    private static Dictionary<float, Row> Find_freethrowInside_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 31.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_freethrowInside_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 32.
    /// </summary>
    private static Dictionary<float, Row> Find_freethrowOutside_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 32.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_freethrowOutside_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 33.
    /// </summary>
    private static Dictionary<float, Row> Find_powerBoxoutRange_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 33.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_powerBoxoutRange_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 34.
    /// </summary>
    private static Dictionary<float, Row> Find_powerBoxoutAngle_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 34.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_powerBoxoutAngle_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 35.
    /// </summary>
    private static Dictionary<float, Row> Find_powerBoxoutMin_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 35.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_powerBoxoutMin_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 36.
    /// </summary>
    private static Dictionary<float, Row> Find_powerBoxoutMax_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 36.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_powerBoxoutMax_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 37.
    /// </summary>
    private static Dictionary<float, Row> Find_autointerceptrange_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 37.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_autointerceptrange_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 38.
    /// </summary>
    private static Dictionary<float, Row> Find_nicepassRange_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 38.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_nicepassRange_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 39.
    /// </summary>
    private static Dictionary<float, Row> Find_nicepassDistance_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 39.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_nicepassDistance_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 40.
    /// </summary>
    private static Dictionary<float, Row> Find_nicepassSecond_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 40.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_nicepassSecond_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 41.
    /// </summary>
    private static Dictionary<float, Row> Find_nicepassInvoke_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 41.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_nicepassInvoke_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 42.
    /// </summary>
    private static Dictionary<float, Row> Find_reboundSelect_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 42.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_reboundSelect_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 43.
    /// </summary>
    private static Dictionary<float, Row> Find_keepHighDuration_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 43.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_keepHighDuration_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 44.
    /// </summary>
    private static Dictionary<float, Row> Find_forwardLatency_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 44.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_forwardLatency_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 45.
    /// </summary>
    private static Dictionary<float, Row> Find_driveinArea_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 45.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_driveinArea_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 46.
    /// </summary>
    private static Dictionary<float, Row> Find_driveinAngle_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 46.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_driveinAngle_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 47.
    /// </summary>
    private static Dictionary<float, Row> Find_crashNomal_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 47.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_crashNomal_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 48.
    /// </summary>
    private static Dictionary<float, Row> Find_crashDef_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 48.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_crashDef_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 49.
    /// </summary>
    private static Dictionary<float, Row> Find_obstructionRadius_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 49.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_obstructionRadius_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 50.
    /// </summary>
    private static Dictionary<float, Row> Find_obstructionAngle_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 50.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_obstructionAngle_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 51.
    /// </summary>
    private static Dictionary<float, Row> Find_driveinCooltime_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 51.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_driveinCooltime_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 52.
    /// </summary>
    private static Dictionary<float, Row> Find_screenTime_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 52.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_screenTime_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 53.
    /// </summary>
    private static Dictionary<float, Row> Find_driveinCooltimeMin_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 53.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_driveinCooltimeMin_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 54.
    /// </summary>
    private static Dictionary<float, Row> Find_wideopenDistance_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 54.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_wideopenDistance_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 55.
    /// </summary>
    private static Dictionary<float, Row> Find_wideopenAngle_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 55.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_wideopenAngle_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 56.
    /// </summary>
    private static Dictionary<float, Row> Find_wideopen_abs_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 56.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_wideopen_abs_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 57.
    /// </summary>
    private static Dictionary<float, Row> Find_wideopen_per_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 57.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_wideopen_per_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 58.
    /// </summary>
    private static Dictionary<float, Row> Find_shootfakePenalty_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 58.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_shootfakePenalty_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 59.
    /// </summary>
    private static Dictionary<float, Row> Find_Chipout_Bonus_PER_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 59.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_Chipout_Bonus_PER_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 60.
    /// </summary>
    private static Dictionary<float, Row> Find_Chipout_Bonus_ABS_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 60.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_Chipout_Bonus_ABS_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 61.
    /// </summary>
    private static Dictionary<float, Row> Find_FeverChargeShotGoodTime_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 61.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_FeverChargeShotGoodTime_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 62.
    /// </summary>
    private static Dictionary<float, Row> Find_FeverChargeShotNiceTime_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 62.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_FeverChargeShotNiceTime_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 63.
    /// </summary>
    private static Dictionary<float, Row> Find_FeverChargeShotPerfectTime_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 63.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_FeverChargeShotPerfectTime_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 64.
    /// </summary>
    private static Dictionary<float, Row> Find_FeverChargeShotGoodPercent_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 64.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_FeverChargeShotGoodPercent_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 65.
    /// </summary>
    private static Dictionary<float, Row> Find_FeverChargeShotNicePercent_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 65.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_FeverChargeShotNicePercent_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 66.
    /// </summary>
    private static Dictionary<float, Row> Find_FeverChargeShotPerfectPercent_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 66.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_FeverChargeShotPerfectPercent_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 67.
    /// </summary>
    private static Dictionary<float, Row> Find_FeverChargeShotSpeed_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 67.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_FeverChargeShotSpeed_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 68.
    /// </summary>
    private static Dictionary<float, Row> Find_BoxOutInterval_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 68.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_BoxOutInterval_Cache = new Dictionary<float, List<Row>>();

    /// <summary>
    /// Find cache for column 69, the last column.
    /// </summary>
    private static Dictionary<float, Row> Find_BoxOutPower_Cache = new Dictionary<float, Row>();

    /// <summary>
    /// FindAll cache for column 69; like every cache here it is emptied at the start of each Load.
    /// </summary>
    private static Dictionary<float, List<Row>> FindAll_BoxOutPower_Cache = new Dictionary<float, List<Row>>();

    // -----------------------
    // Public API
    // -----------------------
    public static int NumRows()
    {
        StaticLoad();
        // Counts data rows only, after the header and '#' rows are dropped; 0 when the CSV holds
        // just a header.
        return rowList.Count;
    }

    /// <summary>
    /// Position i counts loaded data rows in file order, the same order Find and FindAll scan.
    /// </summary>
    public static Row GetAt(int i)
    {
        StaticLoad();
        // Only indices at or past the end turn into null, so i must be non-negative. Example: with
        // 3 rows, GetAt(2) returns the last row and GetAt(3) returns null.
        if (rowList.Count <= i)
        {
            return null;
        }
        return rowList[i];
    }

    // =======================
    // Find Methods
    // =======================
    
    public static Row Find_interfereRadius(float find)
    {
        // Every lookup starts by making sure the table is loaded, so it can be called before
        // anything else without a separate setup step.
        StaticLoad();
        Row ret = null;
        // A hit returns the stored answer, which may be a cached null from an earlier miss; only a
        // key never searched before falls through to the scan.
        if (!Find_interfereRadius_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                // Matching uses exact float equality. A cell of 3 and a cell of 3.0 both load as
                // 3f and match, but a value computed at run time can differ from the stored one in
                // its last bit and then misses.
                if (row.interfereRadius == find)
                {
                    ret = row;
                    // Stopping at the first hit makes the earliest matching data line win.
                    // Example: rows holding 1.5, 2 and 1.5 in column 0 make
                    // Find_interfereRadius(1.5f) return the first of them every time.
                    break;
                }
            }
            // Add cannot meet a duplicate key because TryGetValue just failed for this key; ret is
            // null here when no row matched, so the miss is remembered too.
            Find_interfereRadius_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// Returns every row whose column 0 equals find, in file order. Example: rows holding 1.5, 2
    /// and 1.5 give a two-row list for 1.5f and an empty list, never null, for 4f.
    /// </summary>
    public static List<Row> FindAll_interfereRadius(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_interfereRadius_Cache.TryGetValue(find, out retList))
        {
            // A new list is built only on a cache miss; after that the same list object goes to
            // every caller passing this value, so adding to or removing from it changes what later
            // callers get.
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.interfereRadius == find)
                {
                    retList.Add(row);
                }
            }
            // Stored before returning so the scan over rowList runs at most once per distinct
            // value between loads.
            FindAll_interfereRadius_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// Scans column 1 for the first exact match. Example: with no row holding 90 in that column,
    /// Find_interfereAngle(90f) scans once, caches null and answers null from then on without
    /// scanning.
    /// </summary>
    public static Row Find_interfereAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_interfereAngle_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.interfereAngle == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_interfereAngle_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// Collects all rows whose column 1 equals find; the list is shared through the cache rather
    /// than copied per call.
    /// </summary>
    public static List<Row> FindAll_interfereAngle(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_interfereAngle_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.interfereAngle == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_interfereAngle_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 2. A row whose cell there was blank holds 0, so
    /// Find_threepointLineoutPenalty(0f) returns the first such row, which may be one whose cell
    /// was simply left empty.
    /// </summary>
    public static Row Find_threepointLineoutPenalty(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_threepointLineoutPenalty_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.threepointLineoutPenalty == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_threepointLineoutPenalty_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 2, in file order; an empty result is cached as an empty list.
    /// </summary>
    public static List<Row> FindAll_threepointLineoutPenalty(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_threepointLineoutPenalty_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.threepointLineoutPenalty == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_threepointLineoutPenalty_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First row whose column 3 equals find. Example: with rows holding 0.4, 0.6 and 0.4, the
    /// answer for 0.4f is the first row, and the third row can only be reached through FindAll or
    /// GetAt.
    /// </summary>
    public static Row Find_minhandRadious(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_minhandRadious_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minhandRadious == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_minhandRadious_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// Every row whose column 3 equals find; for the rows 0.4, 0.6, 0.4 the 0.4f list holds the
    /// first and third rows.
    /// </summary>
    public static List<Row> FindAll_minhandRadious(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_minhandRadious_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minhandRadious == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_minhandRadious_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 4. The answer is cached per value, so the first call with a
    /// value costs a scan of all rows and repeats cost one dictionary lookup.
    /// </summary>
    public static Row Find_maxhandRadious(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_maxhandRadious_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxhandRadious == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_maxhandRadious_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All rows whose column 4 equals find, returned as the cached shared list.
    /// </summary>
    public static List<Row> FindAll_maxhandRadious(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_maxhandRadious_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxhandRadious == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_maxhandRadious_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 5. Its cache is separate from the FindAll cache below, so a
    /// value already searched with FindAll still costs one scan here.
    /// </summary>
    public static Row Find_minjumpScale(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_minjumpScale_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minjumpScale == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_minjumpScale_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All rows whose column 5 equals find, in the order they appear in the file.
    /// </summary>
    public static List<Row> FindAll_minjumpScale(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_minjumpScale_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minjumpScale == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_minjumpScale_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 6; returns null when rowList is empty, and caches that null.
    /// </summary>
    public static Row Find_maxjumpScale(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_maxjumpScale_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxjumpScale == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_maxjumpScale_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All rows whose column 6 equals find; with no rows loaded this is an empty list.
    /// </summary>
    public static List<Row> FindAll_maxjumpScale(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_maxjumpScale_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxjumpScale == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_maxjumpScale_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 7. A cell of 1e2 loads as 100, so Find_minblockVelocity(100f)
    /// finds that row even though the file spells the number differently.
    /// </summary>
    public static Row Find_minblockVelocity(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_minblockVelocity_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minblockVelocity == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_minblockVelocity_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 7; each distinct searched value keeps its list until the next
    /// Load.
    /// </summary>
    public static List<Row> FindAll_minblockVelocity(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_minblockVelocity_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minblockVelocity == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_minblockVelocity_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 8; the returned Row is the shared table object, not a copy.
    /// </summary>
    public static Row Find_maxblockVelocity(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_maxblockVelocity_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxblockVelocity == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_maxblockVelocity_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 8.
    /// </summary>
    public static List<Row> FindAll_maxblockVelocity(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_maxblockVelocity_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxblockVelocity == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_maxblockVelocity_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First row whose column 9 equals find. Example: rows holding 2, 2 and 3 make
    /// Find_feverGaugeIncreaseRate(2f) return the first row and Find_feverGaugeIncreaseRate(5f)
    /// return null.
    /// </summary>
    public static Row Find_feverGaugeIncreaseRate(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_feverGaugeIncreaseRate_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverGaugeIncreaseRate == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_feverGaugeIncreaseRate_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All rows whose column 9 equals find; for rows 2, 2 and 3 the 2f list has two entries.
    /// </summary>
    public static List<Row> FindAll_feverGaugeIncreaseRate(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_feverGaugeIncreaseRate_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverGaugeIncreaseRate == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_feverGaugeIncreaseRate_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 10; misses are cached as null just like hits.
    /// </summary>
    public static Row Find_feverRecoveryRate(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_feverRecoveryRate_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverRecoveryRate == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_feverRecoveryRate_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 10, in file order.
    /// </summary>
    public static List<Row> FindAll_feverRecoveryRate(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_feverRecoveryRate_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverRecoveryRate == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_feverRecoveryRate_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 11. A negative cell such as -1 loads as -1f and is found by
    /// Find_onemanallyopMultiply(-1f).
    /// </summary>
    public static Row Find_onemanallyopMultiply(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_onemanallyopMultiply_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.onemanallyopMultiply == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_onemanallyopMultiply_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 11; callers that want to filter further should copy the list
    /// rather than change the shared one.
    /// </summary>
    public static List<Row> FindAll_onemanallyopMultiply(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_onemanallyopMultiply_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.onemanallyopMultiply == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_onemanallyopMultiply_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 12; later rows with the same value are never returned by this
    /// method.
    /// </summary>
    public static Row Find_tapdunkMultiply(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_tapdunkMultiply_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.tapdunkMultiply == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_tapdunkMultiply_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 12.
    /// </summary>
    public static List<Row> FindAll_tapdunkMultiply(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_tapdunkMultiply_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.tapdunkMultiply == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_tapdunkMultiply_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 13; the result stays the same until Load runs again, even if the
    /// Row objects are edited in between.
    /// </summary>
    public static Row Find_blockncatchMultiply(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_blockncatchMultiply_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.blockncatchMultiply == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_blockncatchMultiply_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 13.
    /// </summary>
    public static List<Row> FindAll_blockncatchMultiply(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_blockncatchMultiply_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.blockncatchMultiply == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_blockncatchMultiply_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 14. A blank cell loads as 0 here as in every column, so
    /// searching 0f can return a row whose cell was left empty.
    /// </summary>
    public static Row Find_chipoutMultiply(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_chipoutMultiply_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.chipoutMultiply == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_chipoutMultiply_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 14, empty list when none.
    /// </summary>
    public static List<Row> FindAll_chipoutMultiply(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_chipoutMultiply_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.chipoutMultiply == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_chipoutMultiply_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 15.
    /// </summary>
    public static Row Find_stealncatchMultiply(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_stealncatchMultiply_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.stealncatchMultiply == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_stealncatchMultiply_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 15, in file order.
    /// </summary>
    public static List<Row> FindAll_stealncatchMultiply(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_stealncatchMultiply_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.stealncatchMultiply == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_stealncatchMultiply_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 16. Example: with rows holding 30, 45 and 45,
    /// Find_anklebreakAngle(45f) returns the second row, the earliest one with 45.
    /// </summary>
    public static Row Find_anklebreakAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_anklebreakAngle_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.anklebreakAngle == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_anklebreakAngle_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 16; for rows 30, 45 and 45 the 45f list holds the second and
    /// third rows.
    /// </summary>
    public static List<Row> FindAll_anklebreakAngle(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_anklebreakAngle_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.anklebreakAngle == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_anklebreakAngle_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 17; each call first runs StaticLoad, which returns at once after
    /// the table is loaded.
    /// </summary>
    public static Row Find_anklebreakRadius(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_anklebreakRadius_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.anklebreakRadius == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_anklebreakRadius_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 17.
    /// </summary>
    public static List<Row> FindAll_anklebreakRadius(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_anklebreakRadius_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.anklebreakRadius == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_anklebreakRadius_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 18; a miss caches null so the same failed search does not scan
    /// again.
    /// </summary>
    public static Row Find_powerReboundCollision(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_powerReboundCollision_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerReboundCollision == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_powerReboundCollision_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 18.
    /// </summary>
    public static List<Row> FindAll_powerReboundCollision(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_powerReboundCollision_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerReboundCollision == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_powerReboundCollision_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 19.
    /// </summary>
    public static Row Find_powerReboundMultiply(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_powerReboundMultiply_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerReboundMultiply == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_powerReboundMultiply_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 19, shared through the cache.
    /// </summary>
    public static List<Row> FindAll_powerReboundMultiply(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_powerReboundMultiply_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerReboundMultiply == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_powerReboundMultiply_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 20; 0.5f matches a cell written as 0.5 or .5, since both parse
    /// to the same float.
    /// </summary>
    public static Row Find_minBlockHandRadious(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_minBlockHandRadious_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minBlockHandRadious == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_minBlockHandRadious_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 20.
    /// </summary>
    public static List<Row> FindAll_minBlockHandRadious(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_minBlockHandRadious_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.minBlockHandRadious == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_minBlockHandRadious_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 21.
    /// </summary>
    public static Row Find_maxBlockHandRadious(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_maxBlockHandRadious_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxBlockHandRadious == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_maxBlockHandRadious_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 21, empty when none match.
    /// </summary>
    public static List<Row> FindAll_maxBlockHandRadious(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_maxBlockHandRadious_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.maxBlockHandRadious == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_maxBlockHandRadious_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 22. Example: with three rows where none holds 7,
    /// Find_defenseSteal(7f) compares all three, caches null and returns null.
    /// </summary>
    public static Row Find_defenseSteal(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_defenseSteal_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.defenseSteal == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_defenseSteal_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 22.
    /// </summary>
    public static List<Row> FindAll_defenseSteal(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_defenseSteal_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.defenseSteal == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_defenseSteal_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 23.
    /// </summary>
    public static Row Find_defenseStealCross(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_defenseStealCross_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.defenseStealCross == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_defenseStealCross_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 23, listed top to bottom as in the file.
    /// </summary>
    public static List<Row> FindAll_defenseStealCross(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_defenseStealCross_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.defenseStealCross == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_defenseStealCross_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 24; the cache entry is tied to this column only, so the same
    /// value searched in another column is looked up afresh.
    /// </summary>
    public static Row Find_feverDefensestealRadius(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_feverDefensestealRadius_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverDefensestealRadius == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_feverDefensestealRadius_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 24.
    /// </summary>
    public static List<Row> FindAll_feverDefensestealRadius(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_feverDefensestealRadius_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverDefensestealRadius == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_feverDefensestealRadius_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 25.
    /// </summary>
    public static Row Find_feverDefensestealAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_feverDefensestealAngle_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverDefensestealAngle == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_feverDefensestealAngle_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 25.
    /// </summary>
    public static List<Row> FindAll_feverDefensestealAngle(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_feverDefensestealAngle_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.feverDefensestealAngle == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_feverDefensestealAngle_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 26. Example: rows holding 0.1, 0.2 and 0.1 make
    /// Find_blockTimeBefore(0.1f) return the first row, since 0.1 in the file and 0.1f in code
    /// round to the same float.
    /// </summary>
    public static Row Find_blockTimeBefore(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_blockTimeBefore_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.blockTimeBefore == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_blockTimeBefore_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 26.
    /// </summary>
    public static List<Row> FindAll_blockTimeBefore(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_blockTimeBefore_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.blockTimeBefore == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_blockTimeBefore_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 27.
    /// </summary>
    public static Row Find_blockTimeAfter(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_blockTimeAfter_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.blockTimeAfter == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_blockTimeAfter_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 27; the list object is reused across calls with the same value.
    /// </summary>
    public static List<Row> FindAll_blockTimeAfter(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_blockTimeAfter_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.blockTimeAfter == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_blockTimeAfter_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 28.
    /// </summary>
    public static Row Find_postObstuct(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_postObstuct_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.postObstuct == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_postObstuct_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 28.
    /// </summary>
    public static List<Row> FindAll_postObstuct(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_postObstuct_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.postObstuct == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_postObstuct_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 29; with the table empty, every value returns null.
    /// </summary>
    public static Row Find_divingHandRadius(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_divingHandRadius_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.divingHandRadius == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_divingHandRadius_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 29.
    /// </summary>
    public static List<Row> FindAll_divingHandRadius(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_divingHandRadius_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.divingHandRadius == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_divingHandRadius_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 30.
    /// </summary>
    public static Row Find_smashVelocity(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_smashVelocity_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.smashVelocity == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_smashVelocity_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 30, in file order.
    /// </summary>
    public static List<Row> FindAll_smashVelocity(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_smashVelocity_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.smashVelocity == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_smashVelocity_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 31. Its cache and the one for column 32 are filled separately,
    /// so each column's searches cost one scan per new value.
    /// </summary>
    public static Row Find_freethrowInside(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_freethrowInside_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.freethrowInside == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_freethrowInside_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 31.
    /// </summary>
    public static List<Row> FindAll_freethrowInside(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_freethrowInside_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.freethrowInside == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_freethrowInside_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 32.
    /// </summary>
    public static Row Find_freethrowOutside(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_freethrowOutside_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.freethrowOutside == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_freethrowOutside_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 32.
    /// </summary>
    public static List<Row> FindAll_freethrowOutside(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_freethrowOutside_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.freethrowOutside == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_freethrowOutside_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 33.
    /// </summary>
    public static Row Find_powerBoxoutRange(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_powerBoxoutRange_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutRange == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_powerBoxoutRange_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 33; rows later edited through a returned reference stay in this
    /// list under their old value.
    /// </summary>
    public static List<Row> FindAll_powerBoxoutRange(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_powerBoxoutRange_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutRange == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_powerBoxoutRange_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 34.
    /// </summary>
    public static Row Find_powerBoxoutAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_powerBoxoutAngle_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutAngle == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_powerBoxoutAngle_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 34.
    /// </summary>
    public static List<Row> FindAll_powerBoxoutAngle(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_powerBoxoutAngle_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutAngle == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_powerBoxoutAngle_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 35. Example: rows holding 1, 2 and 1 give the first row for 1f
    /// and the second for 2f.
    /// </summary>
    public static Row Find_powerBoxoutMin(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_powerBoxoutMin_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutMin == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_powerBoxoutMin_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 35; for rows 1, 2 and 1 the 1f list has two rows.
    /// </summary>
    public static List<Row> FindAll_powerBoxoutMin(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_powerBoxoutMin_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutMin == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_powerBoxoutMin_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 36.
    /// </summary>
    public static Row Find_powerBoxoutMax(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_powerBoxoutMax_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutMax == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_powerBoxoutMax_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 36.
    /// </summary>
    public static List<Row> FindAll_powerBoxoutMax(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_powerBoxoutMax_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.powerBoxoutMax == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_powerBoxoutMax_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 37; the answer is the row object itself, so it can be compared
    /// by reference with rows from GetAt.
    /// </summary>
    public static Row Find_autointerceptrange(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_autointerceptrange_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.autointerceptrange == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_autointerceptrange_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 37.
    /// </summary>
    public static List<Row> FindAll_autointerceptrange(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_autointerceptrange_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.autointerceptrange == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_autointerceptrange_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 38.
    /// </summary>
    public static Row Find_nicepassRange(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_nicepassRange_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassRange == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_nicepassRange_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 38, empty list when none.
    /// </summary>
    public static List<Row> FindAll_nicepassRange(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_nicepassRange_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassRange == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_nicepassRange_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 39.
    /// </summary>
    public static Row Find_nicepassDistance(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_nicepassDistance_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassDistance == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_nicepassDistance_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 39.
    /// </summary>
    public static List<Row> FindAll_nicepassDistance(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_nicepassDistance_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassDistance == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_nicepassDistance_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 40. A cell of 2 and a cell of 2.00 load as the same float, so
    /// either is found by Find_nicepassSecond(2f).
    /// </summary>
    public static Row Find_nicepassSecond(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_nicepassSecond_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassSecond == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_nicepassSecond_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 40.
    /// </summary>
    public static List<Row> FindAll_nicepassSecond(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_nicepassSecond_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassSecond == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_nicepassSecond_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 41.
    /// </summary>
    public static Row Find_nicepassInvoke(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_nicepassInvoke_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassInvoke == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_nicepassInvoke_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 41.
    /// </summary>
    public static List<Row> FindAll_nicepassInvoke(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_nicepassInvoke_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.nicepassInvoke == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_nicepassInvoke_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 42; a row dropped for a leading '#' in column 0 is never a
    /// candidate, whatever it holds here.
    /// </summary>
    public static Row Find_reboundSelect(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_reboundSelect_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.reboundSelect == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_reboundSelect_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 42; '#' rows never appear in the list.
    /// </summary>
    public static List<Row> FindAll_reboundSelect(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_reboundSelect_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.reboundSelect == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_reboundSelect_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 43.
    /// </summary>
    public static Row Find_keepHighDuration(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_keepHighDuration_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.keepHighDuration == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_keepHighDuration_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 43.
    /// </summary>
    public static List<Row> FindAll_keepHighDuration(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_keepHighDuration_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.keepHighDuration == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_keepHighDuration_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 44.
    /// </summary>
    public static Row Find_forwardLatency(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_forwardLatency_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.forwardLatency == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_forwardLatency_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 44, in file order.
    /// </summary>
    public static List<Row> FindAll_forwardLatency(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_forwardLatency_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.forwardLatency == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_forwardLatency_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 45. Example: a table with one row holding 4 returns that row for
    /// 4f and null for 4.5f, and both answers are cached.
    /// </summary>
    public static Row Find_driveinArea(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_driveinArea_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinArea == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_driveinArea_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 45.
    /// </summary>
    public static List<Row> FindAll_driveinArea(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_driveinArea_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinArea == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_driveinArea_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 46.
    /// </summary>
    public static Row Find_driveinAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_driveinAngle_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinAngle == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_driveinAngle_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 46.
    /// </summary>
    public static List<Row> FindAll_driveinAngle(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_driveinAngle_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinAngle == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_driveinAngle_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 47.
    /// </summary>
    public static Row Find_crashNomal(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_crashNomal_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.crashNomal == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_crashNomal_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 47; the shared list survives until Load clears the cache.
    /// </summary>
    public static List<Row> FindAll_crashNomal(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_crashNomal_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.crashNomal == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_crashNomal_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 48.
    /// </summary>
    public static Row Find_crashDef(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_crashDef_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.crashDef == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_crashDef_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 48.
    /// </summary>
    public static List<Row> FindAll_crashDef(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_crashDef_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.crashDef == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_crashDef_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 49; a first search scans every row when nothing matches.
    /// </summary>
    public static Row Find_obstructionRadius(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_obstructionRadius_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.obstructionRadius == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_obstructionRadius_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 49.
    /// </summary>
    public static List<Row> FindAll_obstructionRadius(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_obstructionRadius_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.obstructionRadius == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_obstructionRadius_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 50.
    /// </summary>
    public static Row Find_obstructionAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_obstructionAngle_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.obstructionAngle == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_obstructionAngle_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 50.
    /// </summary>
    public static List<Row> FindAll_obstructionAngle(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_obstructionAngle_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.obstructionAngle == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_obstructionAngle_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 51. Example: rows holding 5, 3 and 5 make
    /// Find_driveinCooltime(5f) return the first row; the third is returned only by FindAll.
    /// </summary>
    public static Row Find_driveinCooltime(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_driveinCooltime_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinCooltime == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_driveinCooltime_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 51; for rows 5, 3 and 5 the 5f list holds the first and third
    /// rows.
    /// </summary>
    public static List<Row> FindAll_driveinCooltime(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_driveinCooltime_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinCooltime == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_driveinCooltime_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 52.
    /// </summary>
    public static Row Find_screenTime(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_screenTime_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.screenTime == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_screenTime_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 52.
    /// </summary>
    public static List<Row> FindAll_screenTime(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_screenTime_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.screenTime == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_screenTime_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 53; this column is searched on its own, with no link to column
    /// 51.
    /// </summary>
    public static Row Find_driveinCooltimeMin(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_driveinCooltimeMin_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinCooltimeMin == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_driveinCooltimeMin_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 53.
    /// </summary>
    public static List<Row> FindAll_driveinCooltimeMin(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_driveinCooltimeMin_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.driveinCooltimeMin == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_driveinCooltimeMin_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 54.
    /// </summary>
    public static Row Find_wideopenDistance(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_wideopenDistance_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopenDistance == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_wideopenDistance_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 54, empty when none.
    /// </summary>
    public static List<Row> FindAll_wideopenDistance(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_wideopenDistance_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopenDistance == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_wideopenDistance_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 55.
    /// </summary>
    public static Row Find_wideopenAngle(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_wideopenAngle_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopenAngle == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_wideopenAngle_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 55.
    /// </summary>
    public static List<Row> FindAll_wideopenAngle(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_wideopenAngle_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopenAngle == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_wideopenAngle_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 56. A blank cell here loads as 0, so Find_wideopen_abs(0f) can
    /// return a row that simply had no value in this column.
    /// </summary>
    public static Row Find_wideopen_abs(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_wideopen_abs_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopen_abs == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_wideopen_abs_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 56.
    /// </summary>
    public static List<Row> FindAll_wideopen_abs(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_wideopen_abs_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopen_abs == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_wideopen_abs_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 57.
    /// </summary>
    public static Row Find_wideopen_per(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_wideopen_per_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopen_per == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_wideopen_per_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 57.
    /// </summary>
    public static List<Row> FindAll_wideopen_per(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_wideopen_per_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.wideopen_per == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_wideopen_per_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 58.
    /// </summary>
    public static Row Find_shootfakePenalty(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_shootfakePenalty_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.shootfakePenalty == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_shootfakePenalty_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 58, in file order.
    /// </summary>
    public static List<Row> FindAll_shootfakePenalty(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_shootfakePenalty_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.shootfakePenalty == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_shootfakePenalty_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 59. Example: with a single row holding 10,
    /// Find_Chipout_Bonus_PER(10f) returns it and every other value returns null.
    /// </summary>
    public static Row Find_Chipout_Bonus_PER(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_Chipout_Bonus_PER_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Chipout_Bonus_PER == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_Chipout_Bonus_PER_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 59.
    /// </summary>
    public static List<Row> FindAll_Chipout_Bonus_PER(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_Chipout_Bonus_PER_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Chipout_Bonus_PER == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_Chipout_Bonus_PER_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 60.
    /// </summary>
    public static Row Find_Chipout_Bonus_ABS(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_Chipout_Bonus_ABS_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Chipout_Bonus_ABS == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_Chipout_Bonus_ABS_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 60.
    /// </summary>
    public static List<Row> FindAll_Chipout_Bonus_ABS(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_Chipout_Bonus_ABS_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.Chipout_Bonus_ABS == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_Chipout_Bonus_ABS_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 61; like every Find, it runs StaticLoad first, so it works even
    /// as the first call into the table.
    /// </summary>
    public static Row Find_FeverChargeShotGoodTime(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_FeverChargeShotGoodTime_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotGoodTime == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_FeverChargeShotGoodTime_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 61.
    /// </summary>
    public static List<Row> FindAll_FeverChargeShotGoodTime(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_FeverChargeShotGoodTime_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotGoodTime == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_FeverChargeShotGoodTime_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 62.
    /// </summary>
    public static Row Find_FeverChargeShotNiceTime(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_FeverChargeShotNiceTime_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotNiceTime == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_FeverChargeShotNiceTime_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 62.
    /// </summary>
    public static List<Row> FindAll_FeverChargeShotNiceTime(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_FeverChargeShotNiceTime_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotNiceTime == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_FeverChargeShotNiceTime_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 63.
    /// </summary>
    public static Row Find_FeverChargeShotPerfectTime(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_FeverChargeShotPerfectTime_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotPerfectTime == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_FeverChargeShotPerfectTime_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 63.
    /// </summary>
    public static List<Row> FindAll_FeverChargeShotPerfectTime(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_FeverChargeShotPerfectTime_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotPerfectTime == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_FeverChargeShotPerfectTime_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 64. Example: rows holding 50, 80 and 50 make
    /// Find_FeverChargeShotGoodPercent(50f) return the first row.
    /// </summary>
    public static Row Find_FeverChargeShotGoodPercent(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_FeverChargeShotGoodPercent_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotGoodPercent == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_FeverChargeShotGoodPercent_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 64; for rows 50, 80 and 50 the 50f list has two entries.
    /// </summary>
    public static List<Row> FindAll_FeverChargeShotGoodPercent(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_FeverChargeShotGoodPercent_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotGoodPercent == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_FeverChargeShotGoodPercent_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 65.
    /// </summary>
    public static Row Find_FeverChargeShotNicePercent(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_FeverChargeShotNicePercent_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotNicePercent == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_FeverChargeShotNicePercent_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 65.
    /// </summary>
    public static List<Row> FindAll_FeverChargeShotNicePercent(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_FeverChargeShotNicePercent_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotNicePercent == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_FeverChargeShotNicePercent_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 66.
    /// </summary>
    public static Row Find_FeverChargeShotPerfectPercent(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_FeverChargeShotPerfectPercent_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotPerfectPercent == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_FeverChargeShotPerfectPercent_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 66.
    /// </summary>
    public static List<Row> FindAll_FeverChargeShotPerfectPercent(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_FeverChargeShotPerfectPercent_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotPerfectPercent == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_FeverChargeShotPerfectPercent_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 67; its cached answer is dropped only by the next Load.
    /// </summary>
    public static Row Find_FeverChargeShotSpeed(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_FeverChargeShotSpeed_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotSpeed == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_FeverChargeShotSpeed_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 67.
    /// </summary>
    public static List<Row> FindAll_FeverChargeShotSpeed(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_FeverChargeShotSpeed_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.FeverChargeShotSpeed == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_FeverChargeShotSpeed_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 68.
    /// </summary>
    public static Row Find_BoxOutInterval(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_BoxOutInterval_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.BoxOutInterval == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_BoxOutInterval_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 68, shared with every caller passing the same value.
    /// </summary>
    public static List<Row> FindAll_BoxOutInterval(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_BoxOutInterval_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.BoxOutInterval == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_BoxOutInterval_Cache.Add(find, retList);
        }
        return retList;
    }
    
    /// <summary>
    /// First exact match in column 69, the last column Load reads. Example: rows holding 1 and 1
    /// return the first row for 1f, and a search for 2f scans both, caches null and returns null.
    /// </summary>
    public static Row Find_BoxOutPower(float find)
    {
        StaticLoad();
        Row ret = null;
        if (!Find_BoxOutPower_Cache.TryGetValue(find, out ret))
        {
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.BoxOutPower == find)
                {
                    ret = row;
                    break;
                }
            }
            Find_BoxOutPower_Cache.Add(find, ret);
        }
        return ret;
    }
    
    /// <summary>
    /// All exact matches in column 69; an empty list comes back when nothing matches, and that same
    /// list is reused for later calls with this value until Load clears the cache.
    /// </summary>
    public static List<Row> FindAll_BoxOutPower(float find)
    {
        StaticLoad();
        List<Row> retList = null;
        if (!FindAll_BoxOutPower_Cache.TryGetValue(find, out retList))
        {
            retList = new List<Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                Row row = rowList[i];
                if (row.BoxOutPower == find)
                {
                    retList.Add(row);
                }
            }
            FindAll_BoxOutPower_Cache.Add(find, retList);
        }
        return retList;
    }
}
