//----------------------
//  Auto Generated
//----------------------
using System;
using System.Collections.Generic;

/// <summary>
/// Lazily loads a CSV table into a static row list and offers lookups by each column. Each row
/// holds a behaviour name, two integer codes and a probability. StaticLoad pulls the CSV text from
/// the asset bundle the first time any query runs. Load parses it, skipping the header and any row
/// starting with '#', and clears all eight caches. Find_* returns the first row in file order whose
/// column equals the value, FindAll_* returns all such rows, and both keep the answer for each
/// value until the next Load.
/// </summary>
public static class PhysicsPresetBinderTable
{
public const string PATH = "assets/fbgame/res/tables/physicspresetbinder.csv";
public class Row
{
public string CharacterBehaviour;
public int Type;
public int PhysicsPreset;
public float Probability;
}
static List<Row> rowList = new List<Row>();
static bool isLoaded = false;
public static bool IsLoaded(){ return isLoaded; }
/// <summary>
/// The list is handed out directly, so edits made through it affect all later lookups.
/// </summary>
public static List<Row> GetRowList() { StaticLoad();  return rowList;}
public static void Load(string csv) { 
rowList.Clear();
Find_CharacterBehaviour_Cache.Clear();
FindAll_CharacterBehaviour_Cache.Clear();
Find_Type_Cache.Clear();
FindAll_Type_Cache.Clear();
Find_PhysicsPreset_Cache.Clear();
FindAll_PhysicsPreset_Cache.Clear();
Find_Probability_Cache.Clear();
FindAll_Probability_Cache.Clear();
var data = C2TPro.CsvParser.Parse(csv);
// Index 0 is the header row.
for(int i = 1; i < data.Length; ++i){
// The first cell here is the CharacterBehaviour text. Rows must have at least four cells.
if(data[i][0].StartsWith("#")) continue;
// Convert.ToInt32 throws on text that is not a whole number, such as "1.5", and on values beyond
// int range. A blank cell becomes 0.
Row row = new Row();
//CharacterBehaviour
row.CharacterBehaviour = data[i][0];
//Type
row.Type = string.IsNullOrEmpty(data[i][1]) ? default(int) : Convert.ToInt32(data[i][1]);
//PhysicsPreset
row.PhysicsPreset = string.IsNullOrEmpty(data[i][2]) ? default(int) : Convert.ToInt32(data[i][2]);
//Probability
row.Probability = string.IsNullOrEmpty(data[i][3]) ? default(float) : Convert.ToSingle(data[i][3], System.Globalization.CultureInfo.InvariantCulture);
rowList.Add(row);
}
// This flag is reached only when the whole file parsed, so a failed parse is retried on the next
// query.
isLoaded = true;
}
public static void StaticLoad() { if( !isLoaded ) Load(AssetBundleLoader.LoadAsset<UnityEngine.TextAsset>(PATH).text);}
public static int NumRows() { StaticLoad();  return rowList.Count;}
/// <summary>
/// Returns null for an index at or past the end. A negative index throws.
/// </summary>
public static Row GetAt(int i) { StaticLoad(); if(rowList.Count <= i) return null;  return rowList[i];}

/// <summary>
/// Stores null for values that matched nothing, so repeated misses cost no scan.
/// </summary>
static Dictionary<string,Row> Find_CharacterBehaviour_Cache = new Dictionary<string,Row>();

/// <summary>
/// A null find throws from the dictionary lookup before the list is scanned.
/// </summary>
public static Row Find_CharacterBehaviour( string find ) 
{
StaticLoad();
Row result = null;
if( !Find_CharacterBehaviour_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
// String == compares ordinally and is case-sensitive, so the text must match the CSV cell exactly.
if( row.CharacterBehaviour == find ) { result = row; break; }
}
Find_CharacterBehaviour_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<string,List<Row>> FindAll_CharacterBehaviour_Cache = new Dictionary<string,List<Row>>();

public static List<Row> FindAll_CharacterBehaviour( string find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_CharacterBehaviour_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.CharacterBehaviour == find ) result.Add(row);
}FindAll_CharacterBehaviour_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<int,Row> Find_Type_Cache = new Dictionary<int,Row>();

public static Row Find_Type( int find ) 
{
StaticLoad();
Row result = null;
if( !Find_Type_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.Type == find ) { result = row; break; }
}
Find_Type_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<int,List<Row>> FindAll_Type_Cache = new Dictionary<int,List<Row>>();

public static List<Row> FindAll_Type( int find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_Type_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.Type == find ) result.Add(row);
}FindAll_Type_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<int,Row> Find_PhysicsPreset_Cache = new Dictionary<int,Row>();

public static Row Find_PhysicsPreset( int find ) 
{
StaticLoad();
Row result = null;
if( !Find_PhysicsPreset_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.PhysicsPreset == find ) { result = row; break; }
}
Find_PhysicsPreset_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<int,List<Row>> FindAll_PhysicsPreset_Cache = new Dictionary<int,List<Row>>();

public static List<Row> FindAll_PhysicsPreset( int find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_PhysicsPreset_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.PhysicsPreset == find ) result.Add(row);
}FindAll_PhysicsPreset_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,Row> Find_Probability_Cache = new Dictionary<float,Row>();

/// <summary>
/// Matches by exact float equality. A value read from the same CSV text compares equal, but a value
/// computed at run time may not.
/// </summary>
public static Row Find_Probability( float find ) 
{
StaticLoad();
Row result = null;
if( !Find_Probability_Cache.TryGetValue( find , out result ) ) { 
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.Probability == find ) { result = row; break; }
}
Find_Probability_Cache.Add( find , result ); 
}
return result;
}

static Dictionary<float,List<Row>> FindAll_Probability_Cache = new Dictionary<float,List<Row>>();

public static List<Row> FindAll_Probability( float find ) 
{
StaticLoad();
List<Row> result = null;
if( !FindAll_Probability_Cache.TryGetValue( find , out result ) ) { 
result = new List<Row>();
for( int i = 0; i < rowList.Count; ++i ){
Row row = rowList[i];
if( row.Probability == find ) result.Add(row);
}FindAll_Probability_Cache.Add( find , result ); 
}
return result;
}
}
