/*
 * Loads a CSV table of per-clip animation data into a list of rows that the whole process shares,
 * and answers lookups against it. CSV text goes through Load, which turns each data line into a
 * Row holding a name and 34 floats, and stores the rows in the static rowList. Every lookup except
 * IsLoaded first calls StaticLoad. StaticLoad reads the bundled table asset once and does nothing
 * afterwards while isLoaded is true, so callers need no setup call. Load can also be called
 * directly with other text beforehand, and StaticLoad then keeps that data instead of reading the
 * asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using C2TPro;

/// <summary>
/// Because the class is static, there is one table per process, shared by all callers through
/// rowList and isLoaded.
/// </summary>
public static class AnimClipDataTable
{
  /// <summary>
  /// Only Load fills this list, and it clears it first, so a second Load replaces the rows instead
  /// of adding to them. Row order follows the order of data lines in the CSV, and the Find methods
  /// depend on that order.
  /// </summary>
  static List<Row> rowList = new List<Row>();
  /// <summary>
  /// One CSV data line. Fields are filled strictly by column position, not by header names, so
  /// reordering columns in the file assigns values to the wrong fields without any error.
  /// </summary>
  public class Row
  {
    /// <summary>
    /// Taken from column 0 exactly as written. The name lookups compare with C# string ==, which is
    /// ordinal and case-sensitive, so case and spacing must match the file.
    /// </summary>
    public string clipName;
    /// <summary>
    /// Columns 1 to 4 fill cancel, ball_in, ball_out and duration in that order.
    /// </summary>
    public float cancel;
    public float ball_in;
    public float ball_out;
    public float duration;
    /// <summary>
    /// Columns 5 to 14 form the ballin group: root position x, y, z in 5 to 7, root rotation x, y,
    /// z, w in 8 to 11, and hand position x, y, z in 12 to 14. The ballout and end groups use the
    /// same ten-column layout, so column 12 + 10 = 22 is ballout_handPosition_x.
    /// </summary>
    public float ballin_rootPosition_x;
    public float ballin_rootPosition_y;
    public float ballin_rootPosition_z;
    /// <summary>
    /// The four rotation components are kept as separate floats in x, y, z, w column order. Nothing
    /// here normalizes them, so a row with all four cells blank holds 0, 0, 0, 0.
    /// </summary>
    public float ballin_rootRotation_x;
    public float ballin_rootRotation_y;
    public float ballin_rootRotation_z;
    public float ballin_rootRotation_w;
    public float ballin_handPosition_x;
    public float ballin_handPosition_y;
    public float ballin_handPosition_z;
    /// <summary>
    /// The ballout group starts at column 15, so adding 10 to a ballin column gives the matching
    /// ballout column.
    /// </summary>
    public float ballout_rootPosition_x;
    public float ballout_rootPosition_y;
    public float ballout_rootPosition_z;
    public float ballout_rootRotation_x;
    public float ballout_rootRotation_y;
    public float ballout_rootRotation_z;
    public float ballout_rootRotation_w;
    public float ballout_handPosition_x;
    public float ballout_handPosition_y;
    public float ballout_handPosition_z;
    /// <summary>
    /// The end group starts at column 25, ten columns after the ballout group, and its last field
    /// is column 34.
    /// </summary>
    public float end_rootPosition_x;
    public float end_rootPosition_y;
    public float end_rootPosition_z;
    public float end_rootRotation_x;
    public float end_rootRotation_y;
    public float end_rootRotation_z;
    public float end_rootRotation_w;
    public float end_handPosition_x;
    public float end_handPosition_y;
    public float end_handPosition_z;
  };
  /// <summary>
  /// Becomes true only when a Load finishes without throwing. Nothing here sets it back to false.
  /// </summary>
  static bool isLoaded = false;
  /// <summary>
  /// Reports the load state without triggering a load, unlike every other public accessor.
  /// </summary>
  public static bool IsLoaded() { return isLoaded; }
  /// <summary>
  /// Returns the live list, not a copy, so adding, removing or editing rows through it changes what
  /// every later lookup sees.
  /// </summary>
  public static List<Row> GetRowList() { StaticLoad(); return rowList; }
  /// <summary>
  /// Parses CSV text into rows and replaces any previous contents. Calling it before any lookup
  /// supplies table data from somewhere other than the bundled asset.
  /// </summary>
  public static void Load(string csv)
  {
    // Clearing happens before parsing. If parsing throws part way, the list keeps only the rows
    // added before the failing line, and isLoaded keeps its previous value.
    rowList.Clear();
    string[][] grid = C2TPro.CsvParser.Parse(csv);
    // Starting at 1 skips the header line at index 0. A CSV with only a header, or an empty grid,
    // gives an empty list and still marks the table loaded.
    for (int i = 1 ; i < grid.Length ; i++) {
      // Data lines whose first cell begins with "#" are comment lines and produce no row. A "#"
      // elsewhere in the cell does not count.
      if (grid[i][0].StartsWith("#")) { continue; }
      // Each line gets a new Row object, and lookups hand out references to these same objects, so
      // editing a returned row changes the table.
      Row row = new Row();
      // Nothing checks for duplicate names. If two lines share a name, both become rows,
      // Find_clipName returns the earlier one and FindAll_clipName returns both.
      row.clipName = grid[i][0];
      // A blank cell reads as 0. Any other text is parsed with Convert.ToSingle under the invariant
      // culture's number format, and non-numeric text throws. Every row must have at least 35
      // cells (indexes 0 to 34), or indexing past the end throws.
      row.cancel = string.IsNullOrEmpty(grid[i][1]) ? 0 : System.Convert.ToSingle(grid[i][1], System.Globalization.CultureInfo.InvariantCulture);
      // With the invariant culture the decimal point must be ".", and the same file reads the same
      // way on machines set to other locales. For example, "0.25" gives 0.25 and a blank cell
      // gives 0, so a missing value and an explicit zero cannot be told apart afterwards.
      row.ball_in = string.IsNullOrEmpty(grid[i][2]) ? 0 : System.Convert.ToSingle(grid[i][2], System.Globalization.CultureInfo.InvariantCulture);
      row.ball_out = string.IsNullOrEmpty(grid[i][3]) ? 0 : System.Convert.ToSingle(grid[i][3], System.Globalization.CultureInfo.InvariantCulture);
      row.duration = string.IsNullOrEmpty(grid[i][4]) ? 0 : System.Convert.ToSingle(grid[i][4], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_rootPosition_x = string.IsNullOrEmpty(grid[i][5]) ? 0 : System.Convert.ToSingle(grid[i][5], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_rootPosition_y = string.IsNullOrEmpty(grid[i][6]) ? 0 : System.Convert.ToSingle(grid[i][6], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_rootPosition_z = string.IsNullOrEmpty(grid[i][7]) ? 0 : System.Convert.ToSingle(grid[i][7], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_rootRotation_x = string.IsNullOrEmpty(grid[i][8]) ? 0 : System.Convert.ToSingle(grid[i][8], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_rootRotation_y = string.IsNullOrEmpty(grid[i][9]) ? 0 : System.Convert.ToSingle(grid[i][9], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_rootRotation_z = string.IsNullOrEmpty(grid[i][10]) ? 0 : System.Convert.ToSingle(grid[i][10], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_rootRotation_w = string.IsNullOrEmpty(grid[i][11]) ? 0 : System.Convert.ToSingle(grid[i][11], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_handPosition_x = string.IsNullOrEmpty(grid[i][12]) ? 0 : System.Convert.ToSingle(grid[i][12], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_handPosition_y = string.IsNullOrEmpty(grid[i][13]) ? 0 : System.Convert.ToSingle(grid[i][13], System.Globalization.CultureInfo.InvariantCulture);
      row.ballin_handPosition_z = string.IsNullOrEmpty(grid[i][14]) ? 0 : System.Convert.ToSingle(grid[i][14], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_rootPosition_x = string.IsNullOrEmpty(grid[i][15]) ? 0 : System.Convert.ToSingle(grid[i][15], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_rootPosition_y = string.IsNullOrEmpty(grid[i][16]) ? 0 : System.Convert.ToSingle(grid[i][16], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_rootPosition_z = string.IsNullOrEmpty(grid[i][17]) ? 0 : System.Convert.ToSingle(grid[i][17], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_rootRotation_x = string.IsNullOrEmpty(grid[i][18]) ? 0 : System.Convert.ToSingle(grid[i][18], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_rootRotation_y = string.IsNullOrEmpty(grid[i][19]) ? 0 : System.Convert.ToSingle(grid[i][19], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_rootRotation_z = string.IsNullOrEmpty(grid[i][20]) ? 0 : System.Convert.ToSingle(grid[i][20], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_rootRotation_w = string.IsNullOrEmpty(grid[i][21]) ? 0 : System.Convert.ToSingle(grid[i][21], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_handPosition_x = string.IsNullOrEmpty(grid[i][22]) ? 0 : System.Convert.ToSingle(grid[i][22], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_handPosition_y = string.IsNullOrEmpty(grid[i][23]) ? 0 : System.Convert.ToSingle(grid[i][23], System.Globalization.CultureInfo.InvariantCulture);
      row.ballout_handPosition_z = string.IsNullOrEmpty(grid[i][24]) ? 0 : System.Convert.ToSingle(grid[i][24], System.Globalization.CultureInfo.InvariantCulture);
      row.end_rootPosition_x = string.IsNullOrEmpty(grid[i][25]) ? 0 : System.Convert.ToSingle(grid[i][25], System.Globalization.CultureInfo.InvariantCulture);
      row.end_rootPosition_y = string.IsNullOrEmpty(grid[i][26]) ? 0 : System.Convert.ToSingle(grid[i][26], System.Globalization.CultureInfo.InvariantCulture);
      row.end_rootPosition_z = string.IsNullOrEmpty(grid[i][27]) ? 0 : System.Convert.ToSingle(grid[i][27], System.Globalization.CultureInfo.InvariantCulture);
      row.end_rootRotation_x = string.IsNullOrEmpty(grid[i][28]) ? 0 : System.Convert.ToSingle(grid[i][28], System.Globalization.CultureInfo.InvariantCulture);
      row.end_rootRotation_y = string.IsNullOrEmpty(grid[i][29]) ? 0 : System.Convert.ToSingle(grid[i][29], System.Globalization.CultureInfo.InvariantCulture);
      row.end_rootRotation_z = string.IsNullOrEmpty(grid[i][30]) ? 0 : System.Convert.ToSingle(grid[i][30], System.Globalization.CultureInfo.InvariantCulture);
      row.end_rootRotation_w = string.IsNullOrEmpty(grid[i][31]) ? 0 : System.Convert.ToSingle(grid[i][31], System.Globalization.CultureInfo.InvariantCulture);
      row.end_handPosition_x = string.IsNullOrEmpty(grid[i][32]) ? 0 : System.Convert.ToSingle(grid[i][32], System.Globalization.CultureInfo.InvariantCulture);
      row.end_handPosition_y = string.IsNullOrEmpty(grid[i][33]) ? 0 : System.Convert.ToSingle(grid[i][33], System.Globalization.CultureInfo.InvariantCulture);
      row.end_handPosition_z = string.IsNullOrEmpty(grid[i][34]) ? 0 : System.Convert.ToSingle(grid[i][34], System.Globalization.CultureInfo.InvariantCulture);
      // A row is added only after all 35 of its cells have been read, so a line that throws adds
      // nothing for itself.
      rowList.Add(row);
    }
    // Set after the loop, so a table with zero rows still counts as loaded and StaticLoad will not
    // try again.
    isLoaded = true;
  }
  /// <summary>
  /// Lazy loader called at the start of every lookup. The first call reads the asset, and later
  /// calls return at once.
  /// </summary>
  public static void StaticLoad()
  {
    if (isLoaded) { return; }
    // Reads the table from a fixed asset path through AssetBundleLoader, so the path must match
    // where the CSV is packed. If no asset comes back, reading text throws a
    // NullReferenceException before Load runs, isLoaded stays false, and the next lookup tries
    // again.
    TextAsset textAsset = AssetBundleLoader.LoadAsset<TextAsset>("Assets/FBINShare/Res/Tables/AnimClipData.csv");
    Load(textAsset.text);
  }
  /*
   * Utility methods
   */
  public static int NumRows() { StaticLoad(); return rowList.Count; }
  /// <summary>
  /// Returns null when i is at or past the end instead of throwing. With 3 rows, GetAt(2) is the
  /// last row and GetAt(3) is null. A negative i is not caught here, and the list indexer throws
  /// ArgumentOutOfRangeException.
  /// </summary>
  public static AnimClipDataTable.Row GetAt(int i) { StaticLoad(); if (rowList.Count <= i) { return null; }; return rowList[i]; }
  /// <summary>
  /// Scans the rows in order and returns the first one whose name matches, or null. Each call walks
  /// the list, so the cost grows with the row count.
  /// </summary>
  public static AnimClipDataTable.Row Find_clipName(string find) { StaticLoad(); return rowList.Find(x => x.clipName == find); }
  /// <summary>
  /// Returns a new list on each call, which is empty rather than null when nothing matches.
  /// </summary>
  public static List<AnimClipDataTable.Row> FindAll_clipName(string find) { StaticLoad(); return rowList.FindAll(x => x.clipName == find); }
  /// <summary>
  /// The float finders use exact equality, not a tolerance. Find_cancel(0) matches every row whose
  /// cancel cell was blank or parsed to exactly 0, while a value computed at runtime that differs
  /// in its last bit finds nothing.
  /// </summary>
  public static AnimClipDataTable.Row Find_cancel(float find) { StaticLoad(); return rowList.Find(x => x.cancel == find); }
  public static List<AnimClipDataTable.Row> FindAll_cancel(float find) { StaticLoad(); return rowList.FindAll(x => x.cancel == find); }
  public static AnimClipDataTable.Row Find_ball_in(float find) { StaticLoad(); return rowList.Find(x => x.ball_in == find); }
  public static List<AnimClipDataTable.Row> FindAll_ball_in(float find) { StaticLoad(); return rowList.FindAll(x => x.ball_in == find); }
  public static AnimClipDataTable.Row Find_ball_out(float find) { StaticLoad(); return rowList.Find(x => x.ball_out == find); }
  public static List<AnimClipDataTable.Row> FindAll_ball_out(float find) { StaticLoad(); return rowList.FindAll(x => x.ball_out == find); }
  public static AnimClipDataTable.Row Find_duration(float find) { StaticLoad(); return rowList.Find(x => x.duration == find); }
  public static List<AnimClipDataTable.Row> FindAll_duration(float find) { StaticLoad(); return rowList.FindAll(x => x.duration == find); }
  /// <summary>
  /// Each remaining Find_ and FindAll_ pair follows the same pattern for one field. Find returns
  /// the first match in file order or null, and FindAll returns a new list of all matches.
  /// </summary>
  public static AnimClipDataTable.Row Find_ballin_rootPosition_x(float find) { StaticLoad(); return rowList.Find(x => x.ballin_rootPosition_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_rootPosition_x(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_rootPosition_x == find); }
  public static AnimClipDataTable.Row Find_ballin_rootPosition_y(float find) { StaticLoad(); return rowList.Find(x => x.ballin_rootPosition_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_rootPosition_y(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_rootPosition_y == find); }
  public static AnimClipDataTable.Row Find_ballin_rootPosition_z(float find) { StaticLoad(); return rowList.Find(x => x.ballin_rootPosition_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_rootPosition_z(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_rootPosition_z == find); }
  public static AnimClipDataTable.Row Find_ballin_rootRotation_x(float find) { StaticLoad(); return rowList.Find(x => x.ballin_rootRotation_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_rootRotation_x(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_rootRotation_x == find); }
  public static AnimClipDataTable.Row Find_ballin_rootRotation_y(float find) { StaticLoad(); return rowList.Find(x => x.ballin_rootRotation_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_rootRotation_y(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_rootRotation_y == find); }
  public static AnimClipDataTable.Row Find_ballin_rootRotation_z(float find) { StaticLoad(); return rowList.Find(x => x.ballin_rootRotation_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_rootRotation_z(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_rootRotation_z == find); }
  public static AnimClipDataTable.Row Find_ballin_rootRotation_w(float find) { StaticLoad(); return rowList.Find(x => x.ballin_rootRotation_w == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_rootRotation_w(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_rootRotation_w == find); }
  public static AnimClipDataTable.Row Find_ballin_handPosition_x(float find) { StaticLoad(); return rowList.Find(x => x.ballin_handPosition_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_handPosition_x(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_handPosition_x == find); }
  public static AnimClipDataTable.Row Find_ballin_handPosition_y(float find) { StaticLoad(); return rowList.Find(x => x.ballin_handPosition_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_handPosition_y(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_handPosition_y == find); }
  public static AnimClipDataTable.Row Find_ballin_handPosition_z(float find) { StaticLoad(); return rowList.Find(x => x.ballin_handPosition_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballin_handPosition_z(float find) { StaticLoad(); return rowList.FindAll(x => x.ballin_handPosition_z == find); }
  public static AnimClipDataTable.Row Find_ballout_rootPosition_x(float find) { StaticLoad(); return rowList.Find(x => x.ballout_rootPosition_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_rootPosition_x(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_rootPosition_x == find); }
  public static AnimClipDataTable.Row Find_ballout_rootPosition_y(float find) { StaticLoad(); return rowList.Find(x => x.ballout_rootPosition_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_rootPosition_y(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_rootPosition_y == find); }
  public static AnimClipDataTable.Row Find_ballout_rootPosition_z(float find) { StaticLoad(); return rowList.Find(x => x.ballout_rootPosition_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_rootPosition_z(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_rootPosition_z == find); }
  public static AnimClipDataTable.Row Find_ballout_rootRotation_x(float find) { StaticLoad(); return rowList.Find(x => x.ballout_rootRotation_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_rootRotation_x(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_rootRotation_x == find); }
  public static AnimClipDataTable.Row Find_ballout_rootRotation_y(float find) { StaticLoad(); return rowList.Find(x => x.ballout_rootRotation_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_rootRotation_y(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_rootRotation_y == find); }
  public static AnimClipDataTable.Row Find_ballout_rootRotation_z(float find) { StaticLoad(); return rowList.Find(x => x.ballout_rootRotation_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_rootRotation_z(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_rootRotation_z == find); }
  public static AnimClipDataTable.Row Find_ballout_rootRotation_w(float find) { StaticLoad(); return rowList.Find(x => x.ballout_rootRotation_w == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_rootRotation_w(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_rootRotation_w == find); }
  public static AnimClipDataTable.Row Find_ballout_handPosition_x(float find) { StaticLoad(); return rowList.Find(x => x.ballout_handPosition_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_handPosition_x(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_handPosition_x == find); }
  public static AnimClipDataTable.Row Find_ballout_handPosition_y(float find) { StaticLoad(); return rowList.Find(x => x.ballout_handPosition_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_handPosition_y(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_handPosition_y == find); }
  public static AnimClipDataTable.Row Find_ballout_handPosition_z(float find) { StaticLoad(); return rowList.Find(x => x.ballout_handPosition_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_ballout_handPosition_z(float find) { StaticLoad(); return rowList.FindAll(x => x.ballout_handPosition_z == find); }
  /// <summary>
  /// End-group finders. As with the other float finders, searching for NaN finds nothing, because
  /// NaN never equals itself.
  /// </summary>
  public static AnimClipDataTable.Row Find_end_rootPosition_x(float find) { StaticLoad(); return rowList.Find(x => x.end_rootPosition_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_rootPosition_x(float find) { StaticLoad(); return rowList.FindAll(x => x.end_rootPosition_x == find); }
  public static AnimClipDataTable.Row Find_end_rootPosition_y(float find) { StaticLoad(); return rowList.Find(x => x.end_rootPosition_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_rootPosition_y(float find) { StaticLoad(); return rowList.FindAll(x => x.end_rootPosition_y == find); }
  public static AnimClipDataTable.Row Find_end_rootPosition_z(float find) { StaticLoad(); return rowList.Find(x => x.end_rootPosition_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_rootPosition_z(float find) { StaticLoad(); return rowList.FindAll(x => x.end_rootPosition_z == find); }
  public static AnimClipDataTable.Row Find_end_rootRotation_x(float find) { StaticLoad(); return rowList.Find(x => x.end_rootRotation_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_rootRotation_x(float find) { StaticLoad(); return rowList.FindAll(x => x.end_rootRotation_x == find); }
  public static AnimClipDataTable.Row Find_end_rootRotation_y(float find) { StaticLoad(); return rowList.Find(x => x.end_rootRotation_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_rootRotation_y(float find) { StaticLoad(); return rowList.FindAll(x => x.end_rootRotation_y == find); }
  public static AnimClipDataTable.Row Find_end_rootRotation_z(float find) { StaticLoad(); return rowList.Find(x => x.end_rootRotation_z == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_rootRotation_z(float find) { StaticLoad(); return rowList.FindAll(x => x.end_rootRotation_z == find); }
  public static AnimClipDataTable.Row Find_end_rootRotation_w(float find) { StaticLoad(); return rowList.Find(x => x.end_rootRotation_w == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_rootRotation_w(float find) { StaticLoad(); return rowList.FindAll(x => x.end_rootRotation_w == find); }
  public static AnimClipDataTable.Row Find_end_handPosition_x(float find) { StaticLoad(); return rowList.Find(x => x.end_handPosition_x == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_handPosition_x(float find) { StaticLoad(); return rowList.FindAll(x => x.end_handPosition_x == find); }
  public static AnimClipDataTable.Row Find_end_handPosition_y(float find) { StaticLoad(); return rowList.Find(x => x.end_handPosition_y == find); }
  public static List<AnimClipDataTable.Row> FindAll_end_handPosition_y(float find) { StaticLoad(); return rowList.FindAll(x => x.end_handPosition_y == find); }
  public static AnimClipDataTable.Row Find_end_handPosition_z(float find) { StaticLoad(); return rowList.Find(x => x.end_handPosition_z == find); }
  /// <summary>
  /// Last finder pair. A new column needs a Row field, a parse step at the next cell index in Load,
  /// and, if lookups by it are wanted, another pair like this one.
  /// </summary>
  public static List<AnimClipDataTable.Row> FindAll_end_handPosition_z(float find) { StaticLoad(); return rowList.FindAll(x => x.end_handPosition_z == find); }
}
