//----------------------
//  Auto Generated
//----------------------
using System;
using System.Collections.Generic;

/// <summary>
/// Loads a table of five float columns named C, PF, SF, PG and SG from a CSV in the asset bundle,
/// and answers exact-value lookups on any one column. All data lives in static fields: rowList
/// holds the rows, isLoaded gates the lazy load, and ten dictionaries hold the Find and FindAll
/// answers for each column. Every public query except IsLoaded calls StaticLoad first, so the first
/// query of any kind triggers the load. Load can also be called directly with CSV text to replace
/// the rows and empty every cache.
/// </summary>
public static class ReboundGamePositionTable
{
public const string PATH = "assets/fbgame/res/tables/reboundgameposition.csv";
public class Row
{
public float C;
public float PF;
public float SF;
public float PG;
public float SG;
}
static List<Row> rowList = new List<Row>();
static bool isLoaded = false;
public static bool IsLoaded(){ return isLoaded; }
/// <summary>
/// Returns the live list, not a copy.
/// </summary>
public static List<Row> GetRowList() { StaticLoad();  return rowList;}
public static void Load(string csv) { 
rowList.Clear();
// All ten caches must be emptied here; a stale entry would keep pointing at a row from the
// previous load.
Find_C_Cache.Clear();
FindAll_C_Cache.Clear();
Find_PF_Cache.Clear();
FindAll_PF_Cache.Clear();
Find_SF_Cache.Clear();
FindAll_SF_Cache.Clear();
Find_PG_Cache.Clear();
FindAll_PG_Cache.Clear();
Find_SG_Cache.Clear();
FindAll_SG_Cache.Clear();
var data = C2TPro.CsvParser.Parse(csv);
// Skips the header row at index 0.
for(int i = 1; i < data.Length; ++i){
// The first cell is the C value, so a row is skipped when its C text starts with '#'.
if(data[i][0].StartsWith("#")) continue;
// Every column is numeric, so a row whose five cells are blank is still added, as five zeros.
Row row = new Row();
//C
row.C = string.IsNullOrEmpty(data[i][0]) ? default(float) : Convert.ToSingle(data[i][0], System.Globalization.CultureInfo.InvariantCulture);
//PF
row.PF = string.IsNullOrEmpty(data[i][1]) ? default(float) : Convert.ToSingle(data[i][1], System.Globalization.CultureInfo.InvariantCulture);
//SF
row.SF = string.IsNullOrEmpty(data[i][2]) ? default(float) : Convert.ToSingle(data[i][2], System.Globalization.CultureInfo.InvariantCulture);
//PG
row.PG = string.IsNullOrEmpty(data[i][3]) ? default(float) : Convert.ToSingle(data[i][3], System.Globalization.CultureInfo.InvariantCulture);
//SG
row.SG = string.IsNullOrEmpty(data[i][4]) ? default(float) : Convert.ToSingle(data[i][4], System.Globalization.CultureInfo.InvariantCulture);
rowList.Add(row);
}
// Set only after the loop completes, so an exception leaves the table unloaded and a later query
// retries.
isLoaded = true;
}
/// <summary>
/// Loads only the first time. The asset is never read again unless Load is called directly.
/// </summary>
public static void StaticLoad() { if( !isLoaded ) Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(PATH).text);}
public static int NumRows() { StaticLoad();  return rowList.Count;}
/// <summary>
/// Returns null for an index at or past the end, while a negative index throws.
/// </summary>
public static Row GetAt(int i) { StaticLoad(); if(rowList.Count <= i) return null;  return rowList[i];}

/// <summary>
/// One cache per column. Results stay until the next Load.
/// </summary>
static Dictionary<float,Row> Find_C_Cache = new Dictionary<float,Row>();

/// <summary>
/// Scans rows in file order and stops at the first hit. With C values 1, 2, 2, Find_C(2) returns
/// the second row and FindAll_C(2) returns the second and third.
/// </summary>
public static Row Find_C( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_C_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.C == find ) { result = row; break; }
}
// A null result is cached too, so the same miss returns null without rescanning until the next
// Load.
Find_C_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_C_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_C( float find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_C_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
// Exact float comparison: 0 also matches rows whose C cell was blank.
if( row.C == find ) result.Add(row);
}FindAll_C_Cache.Add( find , result ); 
}
// The returned list is the cached instance shared by all callers.
return result;
}

static Dictionary<float,Row> Find_PF_Cache = new Dictionary<float,Row>();

public static Row Find_PF( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_PF_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.PF == find ) { result = row; break; }
}
Find_PF_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_PF_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_PF( float find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_PF_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.PF == find ) result.Add(row);
}FindAll_PF_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,Row> Find_SF_Cache = new Dictionary<float,Row>();

public static Row Find_SF( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_SF_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.SF == find ) { result = row; break; }
}
Find_SF_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_SF_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_SF( float find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_SF_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.SF == find ) result.Add(row);
}FindAll_SF_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,Row> Find_PG_Cache = new Dictionary<float,Row>();

public static Row Find_PG( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_PG_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
// Compares the PG column exactly, using the value parsed from the CSV.
if( row.PG == find ) { result = row; break; }
}
Find_PG_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_PG_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_PG( float find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_PG_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.PG == find ) result.Add(row);
}FindAll_PG_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,Row> Find_SG_Cache = new Dictionary<float,Row>();

public static Row Find_SG( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_SG_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.SG == find ) { result = row; break; }
}
Find_SG_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_SG_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_SG( float find ) 
{
StaticLoad();
List<Row> result = null;
// On a cache miss, the list is built once, stored and then returned; later calls for the same
// value skip the scan.
if( !FindAll_SG_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.SG == find ) result.Add(row);
}FindAll_SG_Cache.Add( find , result ); 
}
return result;
}
}
