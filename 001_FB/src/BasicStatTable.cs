/*
 * Loads a CSV table of stats keyed by an id, once and on first use, and answers lookups on any of
 * the first twenty columns it reads. Every public accessor except IsLoaded and Load first calls
 * StaticLoad, which reads the asset at PATH and hands its text to Load only while isLoaded is
 * false. Load clears the row list and all forty lookup caches, skips the first parsed line and any
 * line whose first cell starts with '#', and turns each other line into a Row. Each Find_ method
 * returns the first matching row and each FindAll_ method every match, and both keep their answer
 * per search value until the next Load.
 */
using System;
using System.Collections.Generic;

public static class BasicStatTable
{
    /// <summary>
    /// One parsed data line: id holds column 0 as text, and the float fields hold columns 1 to 19
    /// in the order they are declared here. Rows are created only by Load, but the fields are
    /// public and writable, so a change made through any returned Row is seen by every later lookup
    /// that returns it.
    /// </summary>
    public class Row
    {
        /// <summary>
        /// Column 0, stored without trimming or case folding, so " A1" and "a1" are distinct from
        /// "A1". Ids are not checked for uniqueness, which is why Find_id returns the first match
        /// and FindAll_id can return several.
        /// </summary>
        public string id;
        /// <summary>
        /// speed through tryDrivein map to columns 1 through 19 in this order, for example
        /// tryThreepoint is column 11 and tryDrivein column 19, and each is 0 when its cell is
        /// empty.
        /// </summary>
        public float speed;
        public float dribblespeed;
        public float defencespeed;
        public float postup;
        public float boxout;
        public float behindpenalty;
        public float mark;
        public float neardunkinvoke;
        public float middledunkinvoke;
        public float fardunkinvoke;
        public float tryThreepoint;
        public float tryTwopoint;
        public float tryRebound;
        public float assist;
        public float trySteal;
        public float tryBlock;
        public float obtainLooseball;
        public float tryPass;
        public float tryDrivein;
    }

    /// <summary>
    /// Only read by StaticLoad, and only while no load has finished, so later calls never go back
    /// to this asset.
    /// </summary>
    public const string PATH = @"assets/fbgame/res/tables/basicstat.csv";

    /// <summary>
    /// Rows in the order they appear in the CSV, minus the header line and '#' lines; that order
    /// decides which row a Find_ method returns when several match.
    /// </summary>
    static List<BasicStatTable.Row> rowList = new List<BasicStatTable.Row>();

    /// <summary>
    /// Set true only after every line has been parsed, and never reset to false in this code.
    /// </summary>
    static bool isLoaded = false;

    /// <summary>
    /// Unlike the other accessors this does not call StaticLoad, so it can report false before any
    /// lookup has run.
    /// </summary>
    public static bool IsLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so adding or removing rows through it changes
    /// NumRows and GetAt at once, while answers already cached by the Find_ and FindAll_ methods
    /// stay as they were.
    /// </summary>
    public static List<BasicStatTable.Row> GetRowList()
    {
        StaticLoad();

        return rowList;
    }

    /// <summary>
    /// Rebuilds the table from CSV text and can be called directly to replace the contents without
    /// going through the asset loader; once it completes, StaticLoad does nothing further.
    /// </summary>
    public static void Load(string csv)
    {
        // Every cache is cleared together with the rows before parsing starts, so no lookup answer
        // computed from the previous contents can be returned afterwards.
        rowList.Clear();
        Find_id_Cache.Clear();
        FindAll_id_Cache.Clear();
        Find_speed_Cache.Clear();
        FindAll_speed_Cache.Clear();
        Find_dribblespeed_Cache.Clear();
        FindAll_dribblespeed_Cache.Clear();
        Find_defencespeed_Cache.Clear();
        FindAll_defencespeed_Cache.Clear();
        Find_postup_Cache.Clear();
        FindAll_postup_Cache.Clear();
        Find_boxout_Cache.Clear();
        FindAll_boxout_Cache.Clear();
        Find_behindpenalty_Cache.Clear();
        FindAll_behindpenalty_Cache.Clear();
        Find_mark_Cache.Clear();
        FindAll_mark_Cache.Clear();
        Find_neardunkinvoke_Cache.Clear();
        FindAll_neardunkinvoke_Cache.Clear();
        Find_middledunkinvoke_Cache.Clear();
        FindAll_middledunkinvoke_Cache.Clear();
        Find_fardunkinvoke_Cache.Clear();
        FindAll_fardunkinvoke_Cache.Clear();
        Find_tryThreepoint_Cache.Clear();
        FindAll_tryThreepoint_Cache.Clear();
        Find_tryTwopoint_Cache.Clear();
        FindAll_tryTwopoint_Cache.Clear();
        Find_tryRebound_Cache.Clear();
        FindAll_tryRebound_Cache.Clear();
        Find_assist_Cache.Clear();
        FindAll_assist_Cache.Clear();
        Find_trySteal_Cache.Clear();
        FindAll_trySteal_Cache.Clear();
        Find_tryBlock_Cache.Clear();
        FindAll_tryBlock_Cache.Clear();
        Find_obtainLooseball_Cache.Clear();
        FindAll_obtainLooseball_Cache.Clear();
        Find_tryPass_Cache.Clear();
        FindAll_tryPass_Cache.Clear();
        Find_tryDrivein_Cache.Clear();
        FindAll_tryDrivein_Cache.Clear();
        // The parsed result is indexed as data[line][cell]; data[0] is treated as a header line
        // and never becomes a Row.
        string[][] data = C2TPro.CsvParser.Parse(csv);

        // Starting at 1 drops the header line; text containing only a header yields zero rows, yet
        // isLoaded still becomes true.
        for (int i = 1; i < data.Length; i++)
        {
            string[] fields = data[i];

            // Lines whose first cell begins with '#' are dropped, so "#note" is skipped while
            // "note#" becomes a row with id "note#".
            if (fields[0].StartsWith("#"))
            {
                //Row head;
                continue;
            }

            // Each kept line must have at least 20 cells, indexes 0 to 19; a shorter line throws
            // IndexOutOfRangeException partway through, and cells past index 19 are ignored.
            BasicStatTable.Row item = new BasicStatTable.Row();

                item.id = fields[0];
                // A blank cell becomes 0, so a lookup such as Find_speed(0) also matches rows
                // whose cell was left empty. Convert.ToSingle parses with the invariant culture and
                // throws FormatException on text it cannot read. Such a throw leaves rowList
                // partly filled and isLoaded false, so the next StaticLoad clears the list and
                // tries again.
                item.speed = string.IsNullOrEmpty(fields[1]) ? 0 : Convert.ToSingle(fields[1], System.Globalization.CultureInfo.InvariantCulture);
                item.dribblespeed = string.IsNullOrEmpty(fields[2]) ? 0 : Convert.ToSingle(fields[2], System.Globalization.CultureInfo.InvariantCulture);
                item.defencespeed = string.IsNullOrEmpty(fields[3]) ? 0 : Convert.ToSingle(fields[3], System.Globalization.CultureInfo.InvariantCulture);
                item.postup = string.IsNullOrEmpty(fields[4]) ? 0 : Convert.ToSingle(fields[4], System.Globalization.CultureInfo.InvariantCulture);
                item.boxout = string.IsNullOrEmpty(fields[5]) ? 0 : Convert.ToSingle(fields[5], System.Globalization.CultureInfo.InvariantCulture);
                item.behindpenalty = string.IsNullOrEmpty(fields[6]) ? 0 : Convert.ToSingle(fields[6], System.Globalization.CultureInfo.InvariantCulture);
                item.mark = string.IsNullOrEmpty(fields[7]) ? 0 : Convert.ToSingle(fields[7], System.Globalization.CultureInfo.InvariantCulture);
                item.neardunkinvoke = string.IsNullOrEmpty(fields[8]) ? 0 : Convert.ToSingle(fields[8], System.Globalization.CultureInfo.InvariantCulture);
                item.middledunkinvoke = string.IsNullOrEmpty(fields[9]) ? 0 : Convert.ToSingle(fields[9], System.Globalization.CultureInfo.InvariantCulture);
                item.fardunkinvoke = string.IsNullOrEmpty(fields[10]) ? 0 : Convert.ToSingle(fields[10], System.Globalization.CultureInfo.InvariantCulture);
                item.tryThreepoint = string.IsNullOrEmpty(fields[11]) ? 0 : Convert.ToSingle(fields[11], System.Globalization.CultureInfo.InvariantCulture);
                item.tryTwopoint = string.IsNullOrEmpty(fields[12]) ? 0 : Convert.ToSingle(fields[12], System.Globalization.CultureInfo.InvariantCulture);
                item.tryRebound = string.IsNullOrEmpty(fields[13]) ? 0 : Convert.ToSingle(fields[13], System.Globalization.CultureInfo.InvariantCulture);
                item.assist = string.IsNullOrEmpty(fields[14]) ? 0 : Convert.ToSingle(fields[14], System.Globalization.CultureInfo.InvariantCulture);
                item.trySteal = string.IsNullOrEmpty(fields[15]) ? 0 : Convert.ToSingle(fields[15], System.Globalization.CultureInfo.InvariantCulture);
                item.tryBlock = string.IsNullOrEmpty(fields[16]) ? 0 : Convert.ToSingle(fields[16], System.Globalization.CultureInfo.InvariantCulture);
                item.obtainLooseball = string.IsNullOrEmpty(fields[17]) ? 0 : Convert.ToSingle(fields[17], System.Globalization.CultureInfo.InvariantCulture);
                item.tryPass = string.IsNullOrEmpty(fields[18]) ? 0 : Convert.ToSingle(fields[18], System.Globalization.CultureInfo.InvariantCulture);
                // Column 19 is the last one read; every float column follows the same rule of
                // blank giving 0 and otherwise invariant-culture parsing.
                item.tryDrivein = string.IsNullOrEmpty(fields[19]) ? 0 : Convert.ToSingle(fields[19], System.Globalization.CultureInfo.InvariantCulture);
            // Appended in file order, so a CSV listing ids B, A, B gives NumRows 3 and
            // Find_id("B") returns the first B.
            rowList.Add(item);
        }
        // Reached only when the whole loop has finished, so an exception from any line leaves this
        // flag untouched.
        isLoaded = true;
    }

    /// <summary>
    /// Lazy loader that every row and lookup accessor calls first; the asset is read only while
    /// isLoaded is false.
    /// </summary>
    public static void StaticLoad()
    {
        if (!isLoaded)
        {
            // The TextAsset's full text is handed to Load, which does all parsing and sets
            // isLoaded on success.
            Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(PATH).text);
        }
    }

    /// <summary>
    /// Counts only rows kept by Load: CSV text with a header, one '#' line and three data lines
    /// gives 3.
    /// </summary>
    public static int NumRows()
    {
        StaticLoad();

        return rowList.Count;
    }

    /// <summary>
    /// With three rows, GetAt(2) returns the third row and GetAt(3) returns null, but a negative i
    /// passes this check and the List indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public static BasicStatTable.Row GetAt(int i)
    {
        StaticLoad();

        if (rowList.Count <= i)
            return null;
        return rowList[i];
    }

    /// <summary>
    /// Maps each searched id to its first matching row, or to null when nothing matched, so misses
    /// are remembered too.
    /// </summary>
    static Dictionary<string, BasicStatTable.Row> Find_id_Cache = new Dictionary<string, BasicStatTable.Row>();

    /// <summary>
    /// The first call for a value scans rowList, and later calls with the same value are answered
    /// from the cache. find must not be null, since Dictionary.TryGetValue throws
    /// ArgumentNullException on a null key.
    /// </summary>
    public static BasicStatTable.Row Find_id(string find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_id_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                // String != is an ordinal, case-sensitive comparison, matching the Dictionary's
                // default string comparer, so "a1" and "A1" are looked up and cached separately.
                if (row.id != find) continue;
                ret = row;
                break;
            }
            // Add cannot meet an existing key here because TryGetValue has just reported it
            // absent; a null ret is stored so a missing id is not scanned for again.
            Find_id_Cache.Add(find, ret);
        }
        return ret;
    }

    /// <summary>
    /// Maps each searched id to the list of all rows with that id, kept until Load clears it.
    /// </summary>
    static Dictionary<string, List<BasicStatTable.Row>> FindAll_id_Cache = new Dictionary<string, List<BasicStatTable.Row>>();

    /// <summary>
    /// Returns an empty list rather than null when nothing matches. The same list instance comes
    /// back on every call for that value, so anything a caller adds to or removes from it shows up
    /// in later results.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_id(string find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_id_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.id != find) continue;
                retList.Add(row);
                
            }
            // The cached list is the one just returned; later edits to rowList do not refresh it
            // until Load runs.
            FindAll_id_Cache.Add(find, retList);
        }
        return retList;
    }

    /// <summary>
    /// Float keys compare by exact value, so 1.5 and 1.50 in the CSV both parse to 1.5f and share
    /// one entry.
    /// </summary>
    static Dictionary<float, BasicStatTable.Row> Find_speed_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// Returns the first row whose speed (column 1) equals find exactly; with speeds 4, 6, 4 in
    /// file order, Find_speed(4) gives the first row.
    /// </summary>
    public static BasicStatTable.Row Find_speed(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_speed_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                // No tolerance is used: a cell of "0.1" matches Find_speed(0.1f) because both
                // round to the same float, but a value computed as 0.3f - 0.2f may differ in the
                // last bit and miss.
                if (row.speed != find) continue;
                ret = row;
                break;
            }
            Find_speed_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_speed_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Collects every row whose speed equals find; with speeds 4, blank, 4, FindAll_speed(4)
    /// returns rows 1 and 3 and FindAll_speed(0) returns row 2.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_speed(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_speed_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.speed != find) continue;
                retList.Add(row);
                
            }
            FindAll_speed_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_dribblespeed_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// Scans dribblespeed (column 2) for the first exact match, and a null result for an absent
    /// value is cached just like a hit.
    /// </summary>
    public static BasicStatTable.Row Find_dribblespeed(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_dribblespeed_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.dribblespeed != find) continue;
                ret = row;
                break;
            }
            Find_dribblespeed_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_dribblespeed_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Builds the list of rows with the given dribblespeed in file order; with values 2, 3, 2 a
    /// call for 2 yields the first and third rows.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_dribblespeed(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_dribblespeed_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.dribblespeed != find) continue;
                retList.Add(row);
                
            }
            FindAll_dribblespeed_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_defencespeed_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First row whose defencespeed (column 3) equals find, or null; repeat calls for the same
    /// value skip the scan until Load runs again.
    /// </summary>
    public static BasicStatTable.Row Find_defencespeed(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_defencespeed_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.defencespeed != find) continue;
                ret = row;
                break;
            }
            Find_defencespeed_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_defencespeed_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// All rows whose defencespeed equals find; a value no row holds gives a cached empty list.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_defencespeed(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_defencespeed_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.defencespeed != find) continue;
                retList.Add(row);
                
            }
            FindAll_defencespeed_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_postup_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// Looks up postup (column 4); when rows hold 7, 7, 9 in that column, Find_postup(7) returns
    /// the first row and ignores the second.
    /// </summary>
    public static BasicStatTable.Row Find_postup(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_postup_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.postup != find) continue;
                ret = row;
                break;
            }
            Find_postup_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_postup_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Every row with the given postup, in CSV order; if rows are added through GetRowList later,
    /// an already cached value does not pick them up.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_postup(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_postup_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.postup != find) continue;
                retList.Add(row);
                
            }
            FindAll_postup_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_boxout_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First exact match on boxout (column 5); searching 0 also finds rows whose boxout cell was
    /// blank.
    /// </summary>
    public static BasicStatTable.Row Find_boxout(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_boxout_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.boxout != find) continue;
                ret = row;
                break;
            }
            Find_boxout_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_boxout_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Rows sharing a boxout value; for example three rows with blank boxout cells are all returned
    /// by FindAll_boxout(0).
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_boxout(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_boxout_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.boxout != find) continue;
                retList.Add(row);
                
            }
            FindAll_boxout_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_behindpenalty_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// Searches behindpenalty (column 6) and stores the first hit, or null, under find.
    /// </summary>
    public static BasicStatTable.Row Find_behindpenalty(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_behindpenalty_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.behindpenalty != find) continue;
                ret = row;
                break;
            }
            Find_behindpenalty_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_behindpenalty_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Collects rows by behindpenalty; with values 1, 2, 1, 1 a call for 1 gives three rows in that
    /// order.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_behindpenalty(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_behindpenalty_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.behindpenalty != find) continue;
                retList.Add(row);
                
            }
            FindAll_behindpenalty_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_mark_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First row whose mark (column 7) equals find; only the first call for a value pays for the
    /// linear scan.
    /// </summary>
    public static BasicStatTable.Row Find_mark(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_mark_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.mark != find) continue;
                ret = row;
                break;
            }
            Find_mark_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_mark_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// All rows with a given mark, each value getting its own cached list that is returned as is.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_mark(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_mark_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.mark != find) continue;
                retList.Add(row);
                
            }
            FindAll_mark_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_neardunkinvoke_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// Matches neardunkinvoke (column 8) exactly; a query of 0.5f finds a row whose cell reads
    /// "0.5" or ".5", since both parse to 0.5f.
    /// </summary>
    public static BasicStatTable.Row Find_neardunkinvoke(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_neardunkinvoke_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.neardunkinvoke != find) continue;
                ret = row;
                break;
            }
            Find_neardunkinvoke_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_neardunkinvoke_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Every row with the requested neardunkinvoke, in file order, or an empty list.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_neardunkinvoke(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_neardunkinvoke_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.neardunkinvoke != find) continue;
                retList.Add(row);
                
            }
            FindAll_neardunkinvoke_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_middledunkinvoke_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First row by middledunkinvoke (column 9); with values 10, 20, 20, a call for 20 returns the
    /// second row.
    /// </summary>
    public static BasicStatTable.Row Find_middledunkinvoke(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_middledunkinvoke_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.middledunkinvoke != find) continue;
                ret = row;
                break;
            }
            Find_middledunkinvoke_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_middledunkinvoke_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// All rows whose middledunkinvoke equals find; the list is created and cached on the first
    /// call for that value.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_middledunkinvoke(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_middledunkinvoke_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.middledunkinvoke != find) continue;
                retList.Add(row);
                
            }
            FindAll_middledunkinvoke_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_fardunkinvoke_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First exact match on fardunkinvoke (column 10), cached together with a null answer for
    /// values absent from the table.
    /// </summary>
    public static BasicStatTable.Row Find_fardunkinvoke(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_fardunkinvoke_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.fardunkinvoke != find) continue;
                ret = row;
                break;
            }
            Find_fardunkinvoke_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_fardunkinvoke_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Rows grouped by fardunkinvoke; with column values 3, 3, 3, FindAll_fardunkinvoke(3) returns
    /// all three.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_fardunkinvoke(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_fardunkinvoke_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.fardunkinvoke != find) continue;
                retList.Add(row);
                
            }
            FindAll_fardunkinvoke_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_tryThreepoint_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// Scans tryThreepoint (column 11) for the first row equal to find.
    /// </summary>
    public static BasicStatTable.Row Find_tryThreepoint(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_tryThreepoint_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.tryThreepoint != find) continue;
                ret = row;
                break;
            }
            Find_tryThreepoint_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_tryThreepoint_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Every row with the given tryThreepoint; a second call for the same value returns the
    /// identical list object.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_tryThreepoint(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_tryThreepoint_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.tryThreepoint != find) continue;
                retList.Add(row);
                
            }
            FindAll_tryThreepoint_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_tryTwopoint_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First match on tryTwopoint (column 12); rows are checked from index 0 upward, so the
    /// earliest line in the CSV wins.
    /// </summary>
    public static BasicStatTable.Row Find_tryTwopoint(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_tryTwopoint_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.tryTwopoint != find) continue;
                ret = row;
                break;
            }
            Find_tryTwopoint_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_tryTwopoint_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// All rows with a given tryTwopoint; with values 8, 5, 8, a call for 5 yields only the second
    /// row.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_tryTwopoint(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_tryTwopoint_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.tryTwopoint != find) continue;
                retList.Add(row);
                
            }
            FindAll_tryTwopoint_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_tryRebound_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First row whose tryRebound (column 13) equals find, or null when none does.
    /// </summary>
    public static BasicStatTable.Row Find_tryRebound(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_tryRebound_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.tryRebound != find) continue;
                ret = row;
                break;
            }
            Find_tryRebound_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_tryRebound_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Every row by tryRebound, built once per distinct search value and reused until the next
    /// Load.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_tryRebound(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_tryRebound_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.tryRebound != find) continue;
                retList.Add(row);
                
            }
            FindAll_tryRebound_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_assist_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First exact match on assist (column 14); for values 0.25, 0.75, Find_assist(0.75f) returns
    /// the second row.
    /// </summary>
    public static BasicStatTable.Row Find_assist(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_assist_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.assist != find) continue;
                ret = row;
                break;
            }
            Find_assist_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_assist_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// All rows whose assist equals find; an empty list signals no match rather than null.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_assist(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_assist_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.assist != find) continue;
                retList.Add(row);
                
            }
            FindAll_assist_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_trySteal_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// Scans trySteal (column 15) and caches the first hit under find.
    /// </summary>
    public static BasicStatTable.Row Find_trySteal(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_trySteal_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.trySteal != find) continue;
                ret = row;
                break;
            }
            Find_trySteal_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_trySteal_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Rows with the requested trySteal in CSV order; '#' lines dropped by Load never appear here.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_trySteal(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_trySteal_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.trySteal != find) continue;
                retList.Add(row);
                
            }
            FindAll_trySteal_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_tryBlock_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First row whose tryBlock (column 16) equals find; a blank tryBlock cell counts as 0 here.
    /// </summary>
    public static BasicStatTable.Row Find_tryBlock(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_tryBlock_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.tryBlock != find) continue;
                ret = row;
                break;
            }
            Find_tryBlock_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_tryBlock_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// All rows sharing a tryBlock value, with each distinct value cached as its own list.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_tryBlock(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_tryBlock_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.tryBlock != find) continue;
                retList.Add(row);
                
            }
            FindAll_tryBlock_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_obtainLooseball_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First exact match on obtainLooseball (column 17), or null; the null is cached too.
    /// </summary>
    public static BasicStatTable.Row Find_obtainLooseball(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_obtainLooseball_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.obtainLooseball != find) continue;
                ret = row;
                break;
            }
            Find_obtainLooseball_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_obtainLooseball_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Every row by obtainLooseball; with values 1, 1, 2, a call for 1 returns the first two rows.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_obtainLooseball(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_obtainLooseball_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.obtainLooseball != find) continue;
                retList.Add(row);
                
            }
            FindAll_obtainLooseball_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_tryPass_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First row whose tryPass (column 18) equals find, found by scanning from the top of the file.
    /// </summary>
    public static BasicStatTable.Row Find_tryPass(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_tryPass_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.tryPass != find) continue;
                ret = row;
                break;
            }
            Find_tryPass_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_tryPass_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// All rows with a given tryPass; the cached list is shared with every later caller for that
    /// value.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_tryPass(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_tryPass_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.tryPass != find) continue;
                retList.Add(row);
                
            }
            FindAll_tryPass_Cache.Add(find, retList);
        }
        return retList;
    }

    static Dictionary<float, BasicStatTable.Row> Find_tryDrivein_Cache = new Dictionary<float, BasicStatTable.Row>();

    /// <summary>
    /// First exact match on tryDrivein (column 19, the last column Load reads).
    /// </summary>
    public static BasicStatTable.Row Find_tryDrivein(float find)
    {
        StaticLoad();

        Row ret = null;
        if (!Find_tryDrivein_Cache.TryGetValue(find, out ret))
        {
            
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];
                
                if (row.tryDrivein != find) continue;
                ret = row;
                break;
            }
            Find_tryDrivein_Cache.Add(find, ret);
        }
        return ret;
    }

    static Dictionary<float, List<BasicStatTable.Row>> FindAll_tryDrivein_Cache = new Dictionary<float, List<BasicStatTable.Row>>();

    /// <summary>
    /// Every row whose tryDrivein equals find; with values 6, 6 and a blank, FindAll_tryDrivein(0)
    /// returns only the row whose cell was blank.
    /// </summary>
    public static List<BasicStatTable.Row> FindAll_tryDrivein(float find)
    {
        StaticLoad();

        List<BasicStatTable.Row> retList = null;
        if (!FindAll_tryDrivein_Cache.TryGetValue(find, out retList))
        {
            retList = new List<BasicStatTable.Row>();
            for (int i = 0; i < rowList.Count; i++)
            {
                BasicStatTable.Row row = rowList[i];

                if (row.tryDrivein != find) continue;
                retList.Add(row);
                
            }
            FindAll_tryDrivein_Cache.Add(find, retList);
        }
        return retList;
    }

}
