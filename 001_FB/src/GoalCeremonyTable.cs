/*
 * Loads a seven-column table of three int ids and four strings from CSV into a static row list,
 * either lazily from an asset bundle on first access or from text passed to Load. Row accessors
 * call StaticLoad before touching the list, so the first call of any of them triggers the read.
 * Load wipes the list and every one of the fourteen lookup caches before parsing the new text.
 * Each column gets a Find that returns the first matching row and a FindAll that returns all
 * matches. Both scan the list linearly once per key and then serve repeats from a dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//===============================================//
// description . 골 세레모니 table
//            <br/> 사용할 때 GoalCeremony 오브젝트를 인스턴스화(new) 해서 사용.
// create date . 2015-07-02 17:46:51
//===============================================//
public static class GoalCeremonyTable
{
    /// <summary>
    /// The asset path StaticLoad hands to AssetBundleLoader.LoadAsset. Calling Load with CSV text
    /// bypasses it.
    /// </summary>
    public const string PATH = "assets/fbgame/res/tables/goalceremony.csv";

    /// <summary>
    /// The one list every lookup scans, filled in file order. GetRowList returns it directly, so
    /// outside edits are visible to later scans but not to answers already cached.
    /// </summary>
    static List<Row> rowList = new List<Row>();
    public class Row
    {
        public int idx;

        public int skillID;

        public string AnimationClip;

        public int characterID;

        public string outAnimation_2pt;

        public string outAnimation_3pt;

        public string camera;
    }

    /// <summary>
    /// Only flips to true after the loop finishes, so a failed parse leaves the table marked
    /// unloaded and the next accessor tries again.
    /// </summary>
    static bool isLoaded = false;

    public static bool IsLoaded()
    {
        return isLoaded;
    }
    
    public static List<Row> GetRowList()
    {
        StaticLoad();
        return rowList;
    }

    public static void Load(string csv)
    {
        rowList.Clear();
        Find_idx_Cache.Clear();
        FindAll_idx_Cache.Clear();
        Find_skillID_Cache.Clear();
        FindAll_skillID_Cache.Clear();
        Find_AnimationClip_Cache.Clear();
        FindAll_AnimationClip_Cache.Clear();
        Find_characterID_Cache.Clear();
        FindAll_characterID_Cache.Clear();
        Find_outAnimation_2pt_Cache.Clear();
        FindAll_outAnimation_2pt_Cache.Clear();
        Find_outAnimation_3pt_Cache.Clear();
        FindAll_outAnimation_3pt_Cache.Clear();
        Find_camera_Cache.Clear();
        FindAll_camera_Cache.Clear();

        string[][] map = C2TPro.CsvParser.Parse(csv);
        // Index 0 is skipped as the header. Each kept row needs at least seven cells, because
        // columns 0 to 6 are read directly.
        for(int i = 1; i < map.Length; ++i)
        {
            // Lines whose first cell begins with "#" are dropped before idx is converted, so they
            // never reach Convert.ToInt32.
            if (map[i][0].StartsWith("#"))
                continue;

            Row tempRow = new Row();

            // Blank id cells become 0. Other text is converted with Convert.ToInt32 under the
            // current culture, which throws FormatException on non-digits and OverflowException
            // beyond the int range.
            tempRow.idx = (string.IsNullOrEmpty(map[i][0])) ? 0 : Convert.ToInt32(map[i][0]);

            tempRow.skillID = (string.IsNullOrEmpty(map[i][1])) ? 0 : Convert.ToInt32(map[i][1]);

            // The four string columns are stored exactly as the parser returned them, with no
            // trimming or case change.
            tempRow.AnimationClip = map[i][2];

            tempRow.characterID = (string.IsNullOrEmpty(map[i][3])) ? 0 : Convert.ToInt32(map[i][3]);

            tempRow.outAnimation_2pt = map[i][4];

            tempRow.outAnimation_3pt = map[i][5];

            tempRow.camera = map[i][6];

            rowList.Add(tempRow);
        }

        // Setting this last keeps a table that threw halfway through from counting as loaded.
        isLoaded = true;
    }

    public static void StaticLoad()
    {
        if (!isLoaded)
        {
            Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
        }
    }

    public static int NumRows()
    {
        StaticLoad();

        return rowList.Count;
    }

    public static Row GetAt(int i)
    {
        StaticLoad();

        // Returns null for i at or past the count, e.g. GetAt(7) with seven rows. A negative i
        // reaches the List indexer and throws.
        if (rowList.Count <= i)
            return null;

        return rowList[i];
    }


    static Dictionary<int, Row> Find_idx_Cache = new Dictionary<int, Row>();
    public static Row Find_idx(int find)
    {
        StaticLoad();

        Row value = null;

        // Misses are cached as null. Rows with a blank idx load as 0, so Find_idx(0) can return
        // one of them.
        if (!Find_idx_Cache.TryGetValue(find, out value))
        {
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.idx == find)
                {
                    value = search;
                    break;
                }
            }

            Find_idx_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<int, List<Row>> FindAll_idx_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_idx(int find)
    {
        StaticLoad();

        List<Row> value = null;

        // The new list is stored, so every later call for this idx returns the same instance,
        // empty if nothing matched.
        if (!FindAll_idx_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();

            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.idx == find)
                {
                    value.Add(search);
                }
            }

            FindAll_idx_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<int, Row> Find_skillID_Cache = new Dictionary<int, Row>();
    public static Row Find_skillID(int find)
    {
        StaticLoad();

        Row value = null;

        // When several rows share a skillID, only the first in file order is returned.
        // FindAll_skillID returns them all.
        if (!Find_skillID_Cache.TryGetValue(find, out value))
        {
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.skillID == find)
                {
                    value = search;
                    break;
                }
            }

            Find_skillID_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<int, List<Row>> FindAll_skillID_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_skillID(int find)
    {
        StaticLoad();

        List<Row> value = null;

        // With rows 1 and 4 both holding skillID 20, FindAll_skillID(20) gives [row 1, row 4] and
        // caches that list.
        if (!FindAll_skillID_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();

            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.skillID == find)
                {
                    value.Add(search);
                }
            }

            FindAll_skillID_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, Row> Find_AnimationClip_Cache = new Dictionary<string, Row>();
    public static Row Find_AnimationClip(string find)
    {
        StaticLoad();

        Row value = null;

        // String lookups use ordinal, case-sensitive equality. A null argument throws
        // ArgumentNullException from TryGetValue.
        if (!Find_AnimationClip_Cache.TryGetValue(find, out value))
        {
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.AnimationClip == find)
                {
                    value = search;
                    break;
                }
            }

            Find_AnimationClip_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, List<Row>> FindAll_AnimationClip_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_AnimationClip(string find)
    {
        StaticLoad();

        List<Row> value = null;

        // Never returns null. An unmatched clip name gets an empty list that stays cached until
        // Load runs again.
        if (!FindAll_AnimationClip_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();

            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.AnimationClip == find)
                {
                    value.Add(search);
                }
            }

            FindAll_AnimationClip_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<int, Row> Find_characterID_Cache = new Dictionary<int, Row>();
    public static Row Find_characterID(int find)
    {
        StaticLoad();

        Row value = null;

        // A blank characterID loads as 0, so Find_characterID(0) can return such a row as well as
        // any explicit 0.
        if (!Find_characterID_Cache.TryGetValue(find, out value))
        {
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.characterID == find)
                {
                    value = search;
                    break;
                }
            }

            Find_characterID_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<int, List<Row>> FindAll_characterID_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_characterID(int find)
    {
        StaticLoad();

        List<Row> value = null;

        // Matches keep their CSV order, so the first element here is the row Find_characterID
        // returns for the same id.
        if (!FindAll_characterID_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();

            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.characterID == find)
                {
                    value.Add(search);
                }
            }

            FindAll_characterID_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, Row> Find_outAnimation_2pt_Cache = new Dictionary<string, Row>();
    public static Row Find_outAnimation_2pt(string find)
    {
        StaticLoad();

        Row value = null;

        // The first row whose 2pt animation matches is cached together with its key, and an absent
        // name is cached as null.
        if (!Find_outAnimation_2pt_Cache.TryGetValue(find, out value))
        {
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.outAnimation_2pt == find)
                {
                    value = search;
                    break;
                }
            }

            Find_outAnimation_2pt_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, List<Row>> FindAll_outAnimation_2pt_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_outAnimation_2pt(string find)
    {
        StaticLoad();

        List<Row> value = null;

        // Callers share the returned list, so adding to it changes what every later call for this
        // name receives.
        if (!FindAll_outAnimation_2pt_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();

            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.outAnimation_2pt == find)
                {
                    value.Add(search);
                }
            }

            FindAll_outAnimation_2pt_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, Row> Find_outAnimation_3pt_Cache = new Dictionary<string, Row>();
    public static Row Find_outAnimation_3pt(string find)
    {
        StaticLoad();

        Row value = null;

        // Matching is exact and ordinal, so names that differ only in letter case are looked up
        // separately.
        if (!Find_outAnimation_3pt_Cache.TryGetValue(find, out value))
        {
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.outAnimation_3pt == find)
                {
                    value = search;
                    break;
                }
            }

            Find_outAnimation_3pt_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, List<Row>> FindAll_outAnimation_3pt_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_outAnimation_3pt(string find)
    {
        StaticLoad();

        List<Row> value = null;

        // Each distinct name is scanned once, and later calls return the stored list, which may be
        // empty.
        if (!FindAll_outAnimation_3pt_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();

            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.outAnimation_3pt == find)
                {
                    value.Add(search);
                }
            }

            FindAll_outAnimation_3pt_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, Row> Find_camera_Cache = new Dictionary<string, Row>();
    public static Row Find_camera(string find)
    {
        StaticLoad();

        Row value = null;

        // Each distinct camera string stays cached until the next Load, along with its
        // first matching row or null.
        if (!Find_camera_Cache.TryGetValue(find, out value))
        {
            // The loop breaks on the first hit, so among duplicate camera values the earliest row
            // in the file wins.
            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.camera == find)
                {
                    value = search;
                    break;
                }
            }

            Find_camera_Cache.Add(find, value);
        }

        return value;
    }

    static Dictionary<string, List<Row>> FindAll_camera_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_camera(string find)
    {
        StaticLoad();

        List<Row> value = null;

        // Unlike Find_camera, a miss stores an empty list rather than null, so callers can iterate
        // the result without a null check.
        if (!FindAll_camera_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();

            for (int i = 0; i < rowList.Count; ++i)
            {
                Row search = rowList[i];
                if (search.camera == find)
                {
                    value.Add(search);
                }
            }

            FindAll_camera_Cache.Add(find, value);
        }

        return value;
    }
}
