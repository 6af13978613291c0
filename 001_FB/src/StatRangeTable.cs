using System.Collections.Generic;
using UnityEngine;

public static class StatRangeTable {
public const string PATH = "assets/fbgame/res/tables/statrange.csv";
 
    static List<StatRangeTable.Row> rowList = new List<StatRangeTable.Row>();
    static bool isLoaded = false;
    public static bool IsLoaded()
    {
        return isLoaded;
    }
    
    public static List<StatRangeTable.Row> GetRowList() 
    {
        StatRangeTable.StaticLoad();
        return rowList;
    }
    
    static Dictionary<string, StatRangeTable.Row> Find_id_Cache = new Dictionary<string, StatRangeTable.Row>();
    static Dictionary<string, List<StatRangeTable.Row>> FindAll_id_Cache = new Dictionary<string, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_mindunknlayup_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_mindunknlayup_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxdunknlayup_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxdunknlayup_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minnear_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minnear_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxnear_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxnear_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minmiddle_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minmiddle_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxmiddle_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxmiddle_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minthreepoint_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minthreepoint_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxthreepoint_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxthreepoint_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minsteal_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minsteal_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxsteal_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxsteal_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minblock_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minblock_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxblock_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxblock_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minrebound_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minrebound_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxrebound_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxrebound_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minpower_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minpower_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxpower_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxpower_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_mindribble_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_mindribble_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxdribble_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxdribble_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minpass_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minpass_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxpass_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxpass_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minjump_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minjump_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxjump_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxjump_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minrun_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minrun_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxrun_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxrun_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minfevergauge_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minfevergauge_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxfevergauge_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxfevergauge_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_minfeverrecovery_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_minfeverrecovery_Cache = new Dictionary<float, List<StatRangeTable.Row>>();
    static Dictionary<float, StatRangeTable.Row> Find_maxfeverrecovery_Cache = new Dictionary<float, StatRangeTable.Row>();
    static Dictionary<float, List<StatRangeTable.Row>> FindAll_maxfeverrecovery_Cache = new Dictionary<float, List<StatRangeTable.Row>>();

        public class Row {
            
            //DO NOT EDIT THIS FILE. IT IS GENERATED!
            
            public string id;
            public float mindunknlayup;
            public float maxdunknlayup;
            public float minnear;
            public float maxnear;
            public float minmiddle;
            public float maxmiddle;
            public float minthreepoint;
            public float maxthreepoint;
            public float minsteal;
            public float maxsteal;
            public float minblock;
            public float maxblock;
            public float minrebound;
            public float maxrebound;
            public float minpower;
            public float maxpower;
            public float mindribble;
            public float maxdribble;
            public float minpass;
            public float maxpass;
            public float minjump;
            public float maxjump;
            public float minrun;
            public float maxrun;
            public float minfevergauge;
            public float maxfevergauge;
            public float minfeverrecovery;
            public float maxfeverrecovery;
        }
        public static void Load(string csv) {
            //DO NOT EDIT THIS FILE. IT IS GENERATED!
            
			rowList.Clear();
			Find_id_Cache.Clear();
			FindAll_id_Cache.Clear();
			Find_mindunknlayup_Cache.Clear();
			FindAll_mindunknlayup_Cache.Clear();
			Find_maxdunknlayup_Cache.Clear();
			FindAll_maxdunknlayup_Cache.Clear();
			Find_minnear_Cache.Clear();
			FindAll_minnear_Cache.Clear();
			Find_maxnear_Cache.Clear();
			FindAll_maxnear_Cache.Clear();
			Find_minmiddle_Cache.Clear();
			FindAll_minmiddle_Cache.Clear();
			Find_maxmiddle_Cache.Clear();
			FindAll_maxmiddle_Cache.Clear();
			Find_minthreepoint_Cache.Clear();
			FindAll_minthreepoint_Cache.Clear();
			Find_maxthreepoint_Cache.Clear();
			FindAll_maxthreepoint_Cache.Clear();
			Find_minsteal_Cache.Clear();
			FindAll_minsteal_Cache.Clear();
			Find_maxsteal_Cache.Clear();
			FindAll_maxsteal_Cache.Clear();
			Find_minblock_Cache.Clear();
			FindAll_minblock_Cache.Clear();
			Find_maxblock_Cache.Clear();
			FindAll_maxblock_Cache.Clear();
			Find_minrebound_Cache.Clear();
			FindAll_minrebound_Cache.Clear();
			Find_maxrebound_Cache.Clear();
			FindAll_maxrebound_Cache.Clear();
			Find_minpower_Cache.Clear();
			FindAll_minpower_Cache.Clear();
			Find_maxpower_Cache.Clear();
			FindAll_maxpower_Cache.Clear();
			Find_mindribble_Cache.Clear();
			FindAll_mindribble_Cache.Clear();
			Find_maxdribble_Cache.Clear();
			FindAll_maxdribble_Cache.Clear();
			Find_minpass_Cache.Clear();
			FindAll_minpass_Cache.Clear();
			Find_maxpass_Cache.Clear();
			FindAll_maxpass_Cache.Clear();
			Find_minjump_Cache.Clear();
			FindAll_minjump_Cache.Clear();
			Find_maxjump_Cache.Clear();
			FindAll_maxjump_Cache.Clear();
			Find_minrun_Cache.Clear();
			FindAll_minrun_Cache.Clear();
			Find_maxrun_Cache.Clear();
			FindAll_maxrun_Cache.Clear();
			Find_minfevergauge_Cache.Clear();
			FindAll_minfevergauge_Cache.Clear();
			Find_maxfevergauge_Cache.Clear();
			FindAll_maxfevergauge_Cache.Clear();
			Find_minfeverrecovery_Cache.Clear();
			FindAll_minfeverrecovery_Cache.Clear();
			Find_maxfeverrecovery_Cache.Clear();
			FindAll_maxfeverrecovery_Cache.Clear();
			
			string[][] grid = C2TPro.CsvParser.Parse(csv);
			for(int i = 1 ; i < grid.Length ; i++) {
				
				if (grid[i][0].StartsWith("#")) continue;
				
				Row row = new Row();
				
				row.id = grid[i][0];
				row.mindunknlayup = string.IsNullOrEmpty(grid[i][1]) ? 0 : System.Convert.ToSingle(grid[i][1], System.Globalization.CultureInfo.InvariantCulture);
				row.maxdunknlayup = string.IsNullOrEmpty(grid[i][2]) ? 0 : System.Convert.ToSingle(grid[i][2], System.Globalization.CultureInfo.InvariantCulture);
				row.minnear = string.IsNullOrEmpty(grid[i][3]) ? 0 : System.Convert.ToSingle(grid[i][3], System.Globalization.CultureInfo.InvariantCulture);
				row.maxnear = string.IsNullOrEmpty(grid[i][4]) ? 0 : System.Convert.ToSingle(grid[i][4], System.Globalization.CultureInfo.InvariantCulture);
				row.minmiddle = string.IsNullOrEmpty(grid[i][5]) ? 0 : System.Convert.ToSingle(grid[i][5], System.Globalization.CultureInfo.InvariantCulture);
				row.maxmiddle = string.IsNullOrEmpty(grid[i][6]) ? 0 : System.Convert.ToSingle(grid[i][6], System.Globalization.CultureInfo.InvariantCulture);
				row.minthreepoint = string.IsNullOrEmpty(grid[i][7]) ? 0 : System.Convert.ToSingle(grid[i][7], System.Globalization.CultureInfo.InvariantCulture);
				row.maxthreepoint = string.IsNullOrEmpty(grid[i][8]) ? 0 : System.Convert.ToSingle(grid[i][8], System.Globalization.CultureInfo.InvariantCulture);
				row.minsteal = string.IsNullOrEmpty(grid[i][9]) ? 0 : System.Convert.ToSingle(grid[i][9], System.Globalization.CultureInfo.InvariantCulture);
				row.maxsteal = string.IsNullOrEmpty(grid[i][10]) ? 0 : System.Convert.ToSingle(grid[i][10], System.Globalization.CultureInfo.InvariantCulture);
				row.minblock = string.IsNullOrEmpty(grid[i][11]) ? 0 : System.Convert.ToSingle(grid[i][11], System.Globalization.CultureInfo.InvariantCulture);
				row.maxblock = string.IsNullOrEmpty(grid[i][12]) ? 0 : System.Convert.ToSingle(grid[i][12], System.Globalization.CultureInfo.InvariantCulture);
				row.minrebound = string.IsNullOrEmpty(grid[i][13]) ? 0 : System.Convert.ToSingle(grid[i][13], System.Globalization.CultureInfo.InvariantCulture);
				row.maxrebound = string.IsNullOrEmpty(grid[i][14]) ? 0 : System.Convert.ToSingle(grid[i][14], System.Globalization.CultureInfo.InvariantCulture);
				row.minpower = string.IsNullOrEmpty(grid[i][15]) ? 0 : System.Convert.ToSingle(grid[i][15], System.Globalization.CultureInfo.InvariantCulture);
				row.maxpower = string.IsNullOrEmpty(grid[i][16]) ? 0 : System.Convert.ToSingle(grid[i][16], System.Globalization.CultureInfo.InvariantCulture);
				row.mindribble = string.IsNullOrEmpty(grid[i][17]) ? 0 : System.Convert.ToSingle(grid[i][17], System.Globalization.CultureInfo.InvariantCulture);
				row.maxdribble = string.IsNullOrEmpty(grid[i][18]) ? 0 : System.Convert.ToSingle(grid[i][18], System.Globalization.CultureInfo.InvariantCulture);
				row.minpass = string.IsNullOrEmpty(grid[i][19]) ? 0 : System.Convert.ToSingle(grid[i][19], System.Globalization.CultureInfo.InvariantCulture);
				row.maxpass = string.IsNullOrEmpty(grid[i][20]) ? 0 : System.Convert.ToSingle(grid[i][20], System.Globalization.CultureInfo.InvariantCulture);
				row.minjump = string.IsNullOrEmpty(grid[i][21]) ? 0 : System.Convert.ToSingle(grid[i][21], System.Globalization.CultureInfo.InvariantCulture);
				row.maxjump = string.IsNullOrEmpty(grid[i][22]) ? 0 : System.Convert.ToSingle(grid[i][22], System.Globalization.CultureInfo.InvariantCulture);
				row.minrun = string.IsNullOrEmpty(grid[i][23]) ? 0 : System.Convert.ToSingle(grid[i][23], System.Globalization.CultureInfo.InvariantCulture);
				row.maxrun = string.IsNullOrEmpty(grid[i][24]) ? 0 : System.Convert.ToSingle(grid[i][24], System.Globalization.CultureInfo.InvariantCulture);
				row.minfevergauge = string.IsNullOrEmpty(grid[i][25]) ? 0 : System.Convert.ToSingle(grid[i][25], System.Globalization.CultureInfo.InvariantCulture);
				row.maxfevergauge = string.IsNullOrEmpty(grid[i][26]) ? 0 : System.Convert.ToSingle(grid[i][26], System.Globalization.CultureInfo.InvariantCulture);
				row.minfeverrecovery = string.IsNullOrEmpty(grid[i][27]) ? 0 : System.Convert.ToSingle(grid[i][27], System.Globalization.CultureInfo.InvariantCulture);
				row.maxfeverrecovery = string.IsNullOrEmpty(grid[i][28]) ? 0 : System.Convert.ToSingle(grid[i][28], System.Globalization.CultureInfo.InvariantCulture);
				
				rowList.Add(row);
			}
			isLoaded = true;
        }
        public static void StaticLoad() {
            if (!isLoaded) {
                Load(AssetBundleLoader.LoadAsset<TextAsset>(PATH).text);
            }
        }
        public static int NumRows() {
            StatRangeTable.StaticLoad();
            return rowList.Count;
        }
        public static StatRangeTable.Row GetAt(int i) {
            StatRangeTable.StaticLoad();
            // return null if index is out of bounds
            if (rowList.Count <= i) return null;
            return rowList[i];
        }
    
        public static StatRangeTable.Row Find_id(string find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_id_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.id == find) {
						value = row;
						break;
					}
				}
				Find_id_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_id(string find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_id_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.id == find) {
						value.Add(row);
					}
				}
				FindAll_id_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_mindunknlayup(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_mindunknlayup_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.mindunknlayup == find) {
						value = row;
						break;
					}
				}
				Find_mindunknlayup_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_mindunknlayup(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_mindunknlayup_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.mindunknlayup == find) {
						value.Add(row);
					}
				}
				FindAll_mindunknlayup_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxdunknlayup(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxdunknlayup_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxdunknlayup == find) {
						value = row;
						break;
					}
				}
				Find_maxdunknlayup_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxdunknlayup(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxdunknlayup_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxdunknlayup == find) {
						value.Add(row);
					}
				}
				FindAll_maxdunknlayup_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minnear(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minnear_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minnear == find) {
						value = row;
						break;
					}
				}
				Find_minnear_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minnear(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minnear_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minnear == find) {
						value.Add(row);
					}
				}
				FindAll_minnear_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxnear(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxnear_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxnear == find) {
						value = row;
						break;
					}
				}
				Find_maxnear_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxnear(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxnear_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxnear == find) {
						value.Add(row);
					}
				}
				FindAll_maxnear_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minmiddle(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minmiddle_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minmiddle == find) {
						value = row;
						break;
					}
				}
				Find_minmiddle_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minmiddle(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minmiddle_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minmiddle == find) {
						value.Add(row);
					}
				}
				FindAll_minmiddle_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxmiddle(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxmiddle_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxmiddle == find) {
						value = row;
						break;
					}
				}
				Find_maxmiddle_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxmiddle(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxmiddle_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxmiddle == find) {
						value.Add(row);
					}
				}
				FindAll_maxmiddle_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minthreepoint(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minthreepoint_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minthreepoint == find) {
						value = row;
						break;
					}
				}
				Find_minthreepoint_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minthreepoint(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minthreepoint_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minthreepoint == find) {
						value.Add(row);
					}
				}
				FindAll_minthreepoint_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxthreepoint(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxthreepoint_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxthreepoint == find) {
						value = row;
						break;
					}
				}
				Find_maxthreepoint_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxthreepoint(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxthreepoint_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxthreepoint == find) {
						value.Add(row);
					}
				}
				FindAll_maxthreepoint_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minsteal(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minsteal_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minsteal == find) {
						value = row;
						break;
					}
				}
				Find_minsteal_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minsteal(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minsteal_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minsteal == find) {
						value.Add(row);
					}
				}
				FindAll_minsteal_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxsteal(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxsteal_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxsteal == find) {
						value = row;
						break;
					}
				}
				Find_maxsteal_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxsteal(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxsteal_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxsteal == find) {
						value.Add(row);
					}
				}
				FindAll_maxsteal_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minblock(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minblock_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minblock == find) {
						value = row;
						break;
					}
				}
				Find_minblock_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minblock(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minblock_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minblock == find) {
						value.Add(row);
					}
				}
				FindAll_minblock_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxblock(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxblock_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxblock == find) {
						value = row;
						break;
					}
				}
				Find_maxblock_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxblock(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxblock_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxblock == find) {
						value.Add(row);
					}
				}
				FindAll_maxblock_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minrebound(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minrebound_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minrebound == find) {
						value = row;
						break;
					}
				}
				Find_minrebound_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minrebound(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minrebound_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minrebound == find) {
						value.Add(row);
					}
				}
				FindAll_minrebound_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxrebound(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxrebound_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxrebound == find) {
						value = row;
						break;
					}
				}
				Find_maxrebound_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxrebound(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxrebound_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxrebound == find) {
						value.Add(row);
					}
				}
				FindAll_maxrebound_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minpower(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minpower_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minpower == find) {
						value = row;
						break;
					}
				}
				Find_minpower_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minpower(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minpower_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minpower == find) {
						value.Add(row);
					}
				}
				FindAll_minpower_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxpower(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxpower_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxpower == find) {
						value = row;
						break;
					}
				}
				Find_maxpower_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxpower(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxpower_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxpower == find) {
						value.Add(row);
					}
				}
				FindAll_maxpower_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_mindribble(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_mindribble_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.mindribble == find) {
						value = row;
						break;
					}
				}
				Find_mindribble_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_mindribble(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_mindribble_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.mindribble == find) {
						value.Add(row);
					}
				}
				FindAll_mindribble_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxdribble(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxdribble_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxdribble == find) {
						value = row;
						break;
					}
				}
				Find_maxdribble_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxdribble(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxdribble_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxdribble == find) {
						value.Add(row);
					}
				}
				FindAll_maxdribble_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minpass(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minpass_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minpass == find) {
						value = row;
						break;
					}
				}
				Find_minpass_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minpass(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minpass_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minpass == find) {
						value.Add(row);
					}
				}
				FindAll_minpass_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxpass(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxpass_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxpass == find) {
						value = row;
						break;
					}
				}
				Find_maxpass_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxpass(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxpass_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxpass == find) {
						value.Add(row);
					}
				}
				FindAll_maxpass_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minjump(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minjump_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minjump == find) {
						value = row;
						break;
					}
				}
				Find_minjump_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minjump(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minjump_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minjump == find) {
						value.Add(row);
					}
				}
				FindAll_minjump_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxjump(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxjump_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxjump == find) {
						value = row;
						break;
					}
				}
				Find_maxjump_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxjump(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxjump_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxjump == find) {
						value.Add(row);
					}
				}
				FindAll_maxjump_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minrun(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minrun_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minrun == find) {
						value = row;
						break;
					}
				}
				Find_minrun_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minrun(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minrun_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minrun == find) {
						value.Add(row);
					}
				}
				FindAll_minrun_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxrun(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxrun_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxrun == find) {
						value = row;
						break;
					}
				}
				Find_maxrun_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxrun(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxrun_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxrun == find) {
						value.Add(row);
					}
				}
				FindAll_maxrun_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minfevergauge(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minfevergauge_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minfevergauge == find) {
						value = row;
						break;
					}
				}
				Find_minfevergauge_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minfevergauge(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minfevergauge_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minfevergauge == find) {
						value.Add(row);
					}
				}
				FindAll_minfevergauge_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxfevergauge(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxfevergauge_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxfevergauge == find) {
						value = row;
						break;
					}
				}
				Find_maxfevergauge_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxfevergauge(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxfevergauge_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxfevergauge == find) {
						value.Add(row);
					}
				}
				FindAll_maxfevergauge_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_minfeverrecovery(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_minfeverrecovery_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minfeverrecovery == find) {
						value = row;
						break;
					}
				}
				Find_minfeverrecovery_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_minfeverrecovery(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_minfeverrecovery_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.minfeverrecovery == find) {
						value.Add(row);
					}
				}
				FindAll_minfeverrecovery_Cache.Add(find, value);
			}
			return value;
        }
    
        public static StatRangeTable.Row Find_maxfeverrecovery(float find) {
            StatRangeTable.StaticLoad();
			
			Row value = null;
			
			if (!Find_maxfeverrecovery_Cache.TryGetValue(find, out value)) {
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxfeverrecovery == find) {
						value = row;
						break;
					}
				}
				Find_maxfeverrecovery_Cache.Add(find, value);
			}
			return value;
        }
        public static List<StatRangeTable.Row> FindAll_maxfeverrecovery(float find) {
            StatRangeTable.StaticLoad();
			
			List<Row> value = null;
			
			if (!FindAll_maxfeverrecovery_Cache.TryGetValue(find, out value)) {
				value = new List<Row>();
				for (int i = 0; i < rowList.Count; i++) {
					Row row = rowList [i];
					if (row.maxfeverrecovery == find) {
						value.Add(row);
					}
				}
				FindAll_maxfeverrecovery_Cache.Add(find, value);
			}
			return value;
        }
    
}
