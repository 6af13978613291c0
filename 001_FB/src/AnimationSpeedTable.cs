/*
 * Keeps a two-column CSV table of names and float speeds in a static list. The list fills itself
 * from an asset bundle the first time a row accessor runs, or from text passed straight to Load.
 * Load empties the row list and all four lookup caches before parsing, so a reload cannot return
 * results cached from earlier text. Each Find or FindAll scans the list once per distinct key and
 * then answers later calls from its own dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//===============================================//
// description . animationSpeed 테이블
//            <br/> 사용할 때 AnimationSpeed 오브젝트를 인스턴스화(new) 해서 사용.
// create date . 2016-06-14 17:41:17
//===============================================//
public static class AnimationSpeedTable
{
    /// <summary>
    /// StaticLoad passes this path to AssetBundleLoader.LoadAsset. Load never reads it, so CSV text
    /// can be fed to Load directly.
    /// </summary>
    public const string PATH = "assets/fbgame/res/tables/animationspeed.csv";

    /// <summary>
    /// Rows in CSV order, shared by every lookup. GetRowList returns this same instance, so edits
    /// made through it change what later scans see, but caches that are already filled are not
    /// updated.
    /// </summary>
    static List<Row> rowList = new List<Row>();
    public class Row
    {
        public string name;
        
        public float speed;
    }

    /// <summary>
    /// Set only after the parse loop completes, so an exception mid-parse leaves it false and the
    /// next accessor reloads from scratch.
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
        Find_name_Cache.Clear();
        FindAll_name_Cache.Clear();
        Find_speed_Cache.Clear();
        FindAll_speed_Cache.Clear();

        string[][] map = C2TPro.CsvParser.Parse(csv);
        // Starts at 1 because row 0 is the header. Each kept row must have at least two cells.
        for(int i = 1; i < map.Length; ++i)
        {
            if (map[i][0].StartsWith("#"))
                continue;

            Row tempRow = new Row();
            
            tempRow.name = map[i][0];
            
            // An empty speed cell becomes 0. Other text goes through Convert.ToSingle, which uses
            // the invariant culture and throws FormatException on non-numbers.
            tempRow.speed = (string.IsNullOrEmpty(map[i][1])) ? 0f : Convert.ToSingle(map[i][1], System.Globalization.CultureInfo.InvariantCulture);

            rowList.Add(tempRow);
        }
        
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

        // Past the end returns null, e.g. GetAt(5) on a five-row table. A negative i goes on to
        // the List indexer, which throws ArgumentOutOfRangeException.
        if (rowList.Count <= i)
            return null;

        return rowList[i];
    }


    static Dictionary<string, Row> Find_name_Cache = new Dictionary<string, Row>();
    public static Row Find_name(string find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // A miss is cached as null too, so an absent name is scanned only once. A null name throws
        // from the dictionary.
        if(!Find_name_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.name == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_name_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<string, List<Row>> FindAll_name_Cache = new Dictionary<string, List<Row>>();
    public static List<Row> FindAll_name(string find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        // Later calls with the same name get this same list instance. It is empty rather than null
        // when nothing matches, and it keeps file order.
        if(!FindAll_name_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.name == find)
                {
                    value.Add(search);
                }
            }

            FindAll_name_Cache.Add(find, value);
        }

        return value;
    }
    
    static Dictionary<float, Row> Find_speed_Cache = new Dictionary<float, Row>();
    public static Row Find_speed(float find)
    {    
        StaticLoad();
        
        Row value = null;
        
        // Matches by exact float equality. Because a blank speed loads as 0, Find_speed(0f) can
        // return a row whose speed cell was empty.
        if(!Find_speed_Cache.TryGetValue(find, out value))
        {
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.speed == find)
                {
                    value = search;
                    break;
                }
            }
            
            Find_speed_Cache.Add(find, value);
        }
        
        return value;
    }
    
    static Dictionary<float, List<Row>> FindAll_speed_Cache = new Dictionary<float, List<Row>>();
    public static List<Row> FindAll_speed(float find)
    {
        StaticLoad();
        
        List<Row> value = null;
        
        if(!FindAll_speed_Cache.TryGetValue(find, out value))
        {
            value = new List<Row>();
        
            for(int i=0; i<rowList.Count; ++i)
            {
                Row search = rowList[i];
                if(search.speed == find)
                {
                    value.Add(search);
                }
            }

            FindAll_speed_Cache.Add(find, value);
        }

        return value;
    }
}
