/*
 * Holds a six-column chat table (an int index, a string key and four flags) in a static list that
 * loads lazily from an asset bundle or from CSV text given to Load. Every row accessor calls
 * StaticLoad first, so callers never need to load it themselves. Load clears the list and all
 * twelve caches before it parses, which keeps earlier answers from surviving a reload. For each
 * column there is a Find, which returns the first row in file order, and a FindAll, which returns
 * every matching row. Each one caches its answer per key until the next Load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//===============================================//
// description . chatting 테이블
//            <br/> 사용할 때 Chatting 오브젝트를 인스턴스화(new) 해서 사용.
// create date . 2016-10-18 20:29:15
//===============================================//
public static class ChattingTable
{
    public const string PATH = "assets/fbgame/res/tables/chatting.csv";

    /// <summary>
    /// Shared, in-place row storage in file order. GetRowList hands out this instance itself, so
    /// callers that change it affect every later scan, while cached answers stay as they were.
    /// </summary>
    static List<Row> rowList = new List<Row>();
    public class Row
    {
        public int index;
        
        public string chattingKey;
        
        public bool team;
        
        public bool isBubbleAnimated;
        
        public bool isListAnimated;
        
        public bool hasSentByUser;
    }

    /// <summary>
    /// Becomes true only once every row has parsed, so a conversion exception leaves the table
    /// unloaded and the next accessor calls Load again.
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
        Find_index_Cache.Clear();
        FindAll_index_Cache.Clear();
        Find_chattingKey_Cache.Clear();
        FindAll_chattingKey_Cache.Clear();
        Find_team_Cache.Clear();
        FindAll_team_Cache.Clear();
        Find_isBubbleAnimated_Cache.Clear();
        FindAll_isBubbleAnimated_Cache.Clear();
        Find_isListAnimated_Cache.Clear();
        FindAll_isListAnimated_Cache.Clear();
        Find_hasSentByUser_Cache.Clear();
        FindAll_hasSentByUser_Cache.Clear();

        string[][] map = C2TPro.CsvParser.Parse(csv);
        // Row 0 is the header and is skipped. Every kept row must have at least six cells, because
        // columns 0 to 5 are read without a length check.
        for(int i = 1; i < map.Length; ++i)
        {
            // This test runs before column 0 is converted to an int, so a line such as "#
            // greetings" never reaches Convert.ToInt32.
            if (map[i][0].StartsWith("#"))
                continue;

            Row tempRow = new Row();
            
            // A blank index becomes 0. Other text goes through Convert.ToInt32 with the current
            // culture and throws FormatException or OverflowException when it is not a valid int.
            tempRow.index = (string.IsNullOrEmpty(map[i][0])) ? 0 : Convert.ToInt32(map[i][0]);
            
            tempRow.chattingKey = map[i][1];
            
            // Convert.ToBoolean accepts "true" or "false" in any letter case, with surrounding
            // spaces, and throws FormatException on anything else, such as "1" or "yes". A blank
            // cell becomes false.
            tempRow.team = (string.IsNullOrEmpty(map[i][2])) ? false : Convert.ToBoolean(map[i][2]);
            
            tempRow.isBubbleAnimated = (string.IsNullOrEmpty(map[i][3])) ? false : Convert.ToBoolean(map[i][3]);
            
            tempRow.isListAnimated = (string.IsNullOrEmpty(map[i][4])) ? false : Convert.ToBoolean(map[i][4]);
            
            tempRow.hasSentByUser = (string.IsNullOrEmpty(map[i][5])) ? false : Convert.ToBoolean(map[i][5]);

            rowList.Add(tempRow);
        }
        
        // Placed after the loop, so a partially parsed table is never reported as loaded.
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

        // Indexes at or beyond the count return null, e.g. GetAt(3) with three rows. A negative i
        // is passed to the List indexer, which throws.
        if (rowList.Count <= i)
            return null;
        
        return rowList[i];
    }


    static Dictionary<int, Row> Find_index_Cache = new Dictionary<int, Row>();
    public static Row Find_index(int find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // Absent indexes are cached as null, so repeated misses cost one dictionary lookup. Since
        // blank index cells load as 0, Find_index(0) can return such a row.
        if(!Find_index_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.index == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_index_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<int, List<Row>> FindAll_index_Cache = new Dictionary<int, List<Row>>();
    public static List<Row> FindAll_index(int find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        // The list built here is stored and returned again for the same index on later calls, so
        // all callers share one instance until the next Load.
        if(!FindAll_index_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.index == find)
                {
                    value.Add(search);
                }
            }

            FindAll_index_Cache.Add(find, value);
        }

        return value;
    }
    
    static Dictionary<string, Row> Find_chattingKey_Cache = new Dictionary<string, Row>();
    public static Row Find_chattingKey(string find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // String keys compare with ordinal, case-sensitive equality, so "Hello" and "hello" are
        // different entries. A null key throws ArgumentNullException from the dictionary.
        if(!Find_chattingKey_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.chattingKey == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_chattingKey_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<string, List<Row>> FindAll_chattingKey_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_chattingKey(string find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        // Empty when no row has this key, never null. Duplicate keys come back in file order.
        if(!FindAll_chattingKey_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.chattingKey == find)
                {
                    value.Add(search);
                }
            }

            FindAll_chattingKey_Cache.Add(find, value);
        }

        return value;
    }
    
    static Dictionary<bool, Row> Find_team_Cache = new Dictionary<bool, Row>();
    public static Row Find_team(bool find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // A bool key gives this cache at most two entries. Find_team(true) returns the first row
        // flagged true, or null if there is none.
        if(!Find_team_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.team == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_team_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<bool, List<Row>> FindAll_team_Cache = new Dictionary<bool, List<Row>>();
    public static List<Row> FindAll_team(bool find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        // FindAll_team(false) also collects rows whose team cell was blank, because Load turns
        // blanks into false.
        if(!FindAll_team_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.team == find)
                {
                    value.Add(search);
                }
            }

            FindAll_team_Cache.Add(find, value);
        }

        return value;
    }
    
    static Dictionary<bool, Row> Find_isBubbleAnimated_Cache = new Dictionary<bool, Row>();
    public static Row Find_isBubbleAnimated(bool find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // Rows with a blank bubble cell were loaded as false, so they count as matches for false
        // here.
        if(!Find_isBubbleAnimated_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.isBubbleAnimated == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_isBubbleAnimated_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<bool, List<Row>> FindAll_isBubbleAnimated_Cache = new Dictionary<bool, List<Row>>();
    public static List<Row> FindAll_isBubbleAnimated(bool find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        // Only two distinct lists can ever be built here, one for true and one for false.
        if(!FindAll_isBubbleAnimated_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.isBubbleAnimated == find)
                {
                    value.Add(search);
                }
            }

            FindAll_isBubbleAnimated_Cache.Add(find, value);
        }

        return value;
    }
    
    static Dictionary<bool, Row> Find_isListAnimated_Cache = new Dictionary<bool, Row>();
    public static Row Find_isListAnimated(bool find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // The scan stops at the first match, so with rows 0 and 2 flagged true,
        // Find_isListAnimated(true) returns row 0.
        if(!Find_isListAnimated_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.isListAnimated == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_isListAnimated_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<bool, List<Row>> FindAll_isListAnimated_Cache = new Dictionary<bool, List<Row>>();
    public static List<Row> FindAll_isListAnimated(bool find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        // The same list instance is returned on every later call with this flag until Load clears
        // the cache.
        if(!FindAll_isListAnimated_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.isListAnimated == find)
                {
                    value.Add(search);
                }
            }

            FindAll_isListAnimated_Cache.Add(find, value);
        }

        return value;
    }
    
    static Dictionary<bool, Row> Find_hasSentByUser_Cache = new Dictionary<bool, Row>();
    public static Row Find_hasSentByUser(bool find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // A miss is stored as null, so when no row has the flag, the scan is not repeated until
        // the next Load.
        if(!Find_hasSentByUser_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.hasSentByUser == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_hasSentByUser_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<bool, List<Row>> FindAll_hasSentByUser_Cache = new Dictionary<bool, List<Row>>();
    public static List<Row> FindAll_hasSentByUser(bool find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        // Rows keep file order within the list. A blank hasSentByUser cell lands in the false
        // list.
        if(!FindAll_hasSentByUser_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.hasSentByUser == find)
                {
                    value.Add(search);
                }
            }

            FindAll_hasSentByUser_Cache.Add(find, value);
        }

        return value;
    }
}
