//----------------------
//  Auto Generated
//----------------------
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the rows of a CSV table in a static list, which is loaded lazily from an asset bundle on
/// first use, and answers lookups against those rows. Each row holds a float range, a name and a
/// type string. Find_range and FindAll_range pick rows whose range covers a value and whose type
/// string converts to a given FB.BallBehaviour.Type. Every other query calls StaticLoad first, then
/// either reads the list or scans one column of it, keeping the answer in a dictionary for that
/// column. Load rebuilds the list and empties every dictionary, so cached answers always refer to
/// the current rows.
/// </summary>
public static class PassSelectTable
{
public const string PATH = "assets/fbgame/res/tables/passselect.csv";
public class Row
{
public float rangeMin;
public float rangeMax;
public string name;
public string type;
}
static List<Row> rowList = new List<Row>();
static bool isLoaded = false;
/// <summary>
/// Both bounds are inclusive here, and the result is not cached: each call rescans the list and
/// converts every row's type string again. It returns the first match in file order, or null. For a
/// row with range 0 to 10, find 0 and find 10 both match.
/// </summary>
public static Row Find_range( float find, FB.BallBehaviour.Type type ){
StaticLoad();
return rowList.Find( x => 
x.rangeMin <= find && 
find <= x.rangeMax && 
StringExtension.Convert< FB.BallBehaviour.Type >( x.type ) == type 
);
}
/// <summary>
/// Here the lower bound is exclusive: for a row with range 0 to 10, find 10 matches but find 0 does
/// not. A new list is built on every call, and it is empty when nothing matches.
/// </summary>
public static List<Row> FindAll_range( float find, FB.BallBehaviour.Type type ){
StaticLoad();
return rowList.FindAll( x => 
x.rangeMin < find && 
find <= x.rangeMax && 
StringExtension.Convert< FB.BallBehaviour.Type >( x.type ) == type 
);
}
public static bool IsLoaded(){ return isLoaded; }
/// <summary>
/// Returns the live list itself, so any change a caller makes to it is seen by every later query.
/// </summary>
public static List<Row> GetRowList() { StaticLoad();  return rowList;}
public static void Load(string csv) { 
// The caches are emptied together with the rows; otherwise a reload would keep answering from rows
// that no longer exist.
rowList.Clear();
Find_rangeMin_Cache.Clear();
FindAll_rangeMin_Cache.Clear();
Find_rangeMax_Cache.Clear();
FindAll_rangeMax_Cache.Clear();
Find_name_Cache.Clear();
FindAll_name_Cache.Clear();
Find_type_Cache.Clear();
FindAll_type_Cache.Clear();
var data = C2TPro.CsvParser.Parse(csv);
// Starts at 1 because row 0 of the parsed data is the header.
for(int i = 1; i < data.Length; ++i){
// A row whose first cell starts with '#' is skipped. Every other row must have at least four
// cells.
if(data[i][0].StartsWith("#")) continue;
// An empty numeric cell becomes 0. Any other text goes through Convert.ToSingle, which uses the
// invariant culture and throws on text it can't parse.
Row row = new Row();
//rangeMin
row.rangeMin = string.IsNullOrEmpty(data[i][0]) ? default(float) : Convert.ToSingle(data[i][0], System.Globalization.CultureInfo.InvariantCulture);
//rangeMax
row.rangeMax = string.IsNullOrEmpty(data[i][1]) ? default(float) : Convert.ToSingle(data[i][1], System.Globalization.CultureInfo.InvariantCulture);
//name
row.name = data[i][2];
//type
row.type = data[i][3];
rowList.Add(row);
}
// This is set only after every row has parsed. If a conversion throws, isLoaded stays false and
// the next StaticLoad reads the asset again, and that Load clears the partly filled list.
isLoaded = true;
}
/// <summary>
/// Runs Load only while nothing has been loaded yet. After that, calling Load directly is the only
/// way to replace the rows.
/// </summary>
public static void StaticLoad() { if( !isLoaded ) Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(PATH).text);}
public static int NumRows() { StaticLoad();  return rowList.Count;}
/// <summary>
/// An index past the end gives null instead of throwing, but a negative index still throws from the
/// list indexer.
/// </summary>
public static Row GetAt(int i) { StaticLoad(); if(rowList.Count <= i) return null;  return rowList[i];}

/// <summary>
/// Maps each searched value to its first matching row. A miss is stored as null, so repeating a
/// miss also skips the scan.
/// </summary>
static Dictionary<float,Row> Find_rangeMin_Cache = new Dictionary<float,Row>();

public static Row Find_rangeMin( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_rangeMin_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
// Uses exact float equality. A blank cell was stored as 0, so it matches find 0.
if( row.rangeMin == find ) { result = row; break; }
}
Find_rangeMin_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_rangeMin_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_rangeMin( float find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_rangeMin_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
// The list built here is stored in the cache and returned, so every caller asking for the same
// value gets one shared instance.
if( row.rangeMin == find ) result.Add(row);
}FindAll_rangeMin_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,Row> Find_rangeMax_Cache = new Dictionary<float,Row>();

public static Row Find_rangeMax( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_rangeMax_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.rangeMax == find ) { result = row; break; }
}
Find_rangeMax_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_rangeMax_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_rangeMax( float find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_rangeMax_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.rangeMax == find ) result.Add(row);
}FindAll_rangeMax_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<string,Row> Find_name_Cache = new Dictionary<string,Row>();

public static Row Find_name( string find ) 
{
StaticLoad();
Row result = null;
if( !Find_name_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.name == find ) { result = row; break; }
}
Find_name_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<string,List<Row>> FindAll_name_Cache = new Dictionary<string,List<Row>>();

public static List<Row> FindAll_name( string find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_name_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.name == find ) result.Add(row);
}FindAll_name_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<string,Row> Find_type_Cache = new Dictionary<string,Row>();

public static Row Find_type( string find ) 
{
StaticLoad();
Row result = null;
if( !Find_type_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.type == find ) { result = row; break; }
}
Find_type_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<string,List<Row>> FindAll_type_Cache = new Dictionary<string,List<Row>>();

public static List<Row> FindAll_type( string find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_type_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.type == find ) result.Add(row);
}FindAll_type_Cache.Add( find , result ); 
}
return result;
}
}
