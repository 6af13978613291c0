/*
 * Turns CSV text into AIAttributeData records kept in one lazily created shared instance, and
 * finds a record by id and difficulty flag. ReadAIAttributeData hands the text to ReadAIAttribute,
 * which skips the header row and appends one record per data row to aiAttributeList.
 * GetAttributeListByID then scans that list in order. Records are only ever added, never cleared,
 * so reading the same text twice leaves duplicates and a lookup returns the earliest loaded match.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security;
using UnityEngine;
using CsvFile;

public class AIAttributeCSVReader
{
    /// <summary>
    /// Backing field for instance; it is created on first access, with no locking around the check.
    /// </summary>
    private static AIAttributeCSVReader instance_;
    /// <summary>
    /// Grows with every ReadAIAttributeData call and keeps row order, which decides which of two
    /// equal id and hard pairs a lookup finds.
    /// </summary>
    private List<AIAttributeData> aiAttributeList = new List<AIAttributeData>();

    public static AIAttributeCSVReader instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new AIAttributeCSVReader();
            }
            return instance_;
        }
    }

    public void ReadAIAttributeData(string text)
    {
        this.ReadAIAttribute(text);
    }
    private void ReadAIAttribute(string csv)
    {
        // The text is encoded with the platform default encoding and wrapped in a memory stream,
        // because CsvFileReader reads from a stream.
        byte[] bytes = System.Text.Encoding.Default.GetBytes(csv);
        MemoryStream ms = new MemoryStream(bytes);
        TextWriter writer = new StreamWriter(ms);
        writer.Write(csv);

        ms.Seek(0, SeekOrigin.Begin);
        using (CsvFileReader reader = new CsvFileReader(ms, EmptyLineBehavior.NoColumns))
        {
            // One list is reused for every row; ReadRow refills it each time.
            List<string> row = new List<string>();
            // First row is column names.
            reader.ReadRow(row);

            // Each row needs at least 28 integer columns. int.Parse throws FormatException on
            // non-numeric text, and the list indexer throws ArgumentOutOfRangeException on a short
            // row; either ends the read, with earlier rows already added.
            while (reader.ReadRow(row))
            {
                AIAttributeData aiAttribute = new AIAttributeData();
                //ID
                aiAttribute.id = int.Parse(row[0]);
                //下边线掩护
                aiAttribute.screen = int.Parse(row[1]);
                // steal
                aiAttribute.steal = int.Parse(row[2]);
                // block
                aiAttribute.block = int.Parse(row[3]);
                // threePoint
                aiAttribute.threePoint = int.Parse(row[4]);
                // shootFake
                aiAttribute.shootFake = int.Parse(row[5]);
                // boxout
                aiAttribute.boxout = int.Parse(row[6]);
                // defFaceup
                aiAttribute.defFaceup = int.Parse(row[7]);
                // defStance
                aiAttribute.defStance = int.Parse(row[8]);
                // defPostSpin
                aiAttribute.defPostSpin = int.Parse(row[9]);
                // dodge
                aiAttribute.dodge = int.Parse(row[10]);
                // dribble
                aiAttribute.dribble = int.Parse(row[11]);
                // 三分线掩护
                aiAttribute.threeLineMoving = int.Parse(row[12]);
                // 贴身逼抢
                aiAttribute.mark = int.Parse(row[13]);
                // 篮板
                aiAttribute.rebound = int.Parse(row[14]);
                // 中投
                aiAttribute.middleShoot = int.Parse(row[15]);
                // 投篮
                aiAttribute.insideShoot = int.Parse(row[16]);
                //放弃防守
                aiAttribute.noMark = int.Parse(row[17]);
                // 支援
                aiAttribute.helpTeam = int.Parse(row[18]);
                // 待机
                aiAttribute.idle = int.Parse(row[19]);
                // 扣篮
                aiAttribute.insideDunk = int.Parse(row[20]);
                // 保护篮筐
                aiAttribute.keepArea = int.Parse(row[21]);
                // 上篮
                aiAttribute.layup = int.Parse(row[22]);
                // 拿球
                aiAttribute.pickup = int.Parse(row[23]);
                // 低位单打
                aiAttribute.postup = int.Parse(row[24]);
                // 球请求
                aiAttribute.passRequest = int.Parse(row[25]);
                // 传球
                aiAttribute.pass = int.Parse(row[26]);
                //是否是高难度数据
                aiAttribute.hard = int.Parse(row[27]);

                aiAttributeList.Add(aiAttribute);
            }
        }
    }
    /// <summary>
    /// Both id and hard must match. With rows (id 5, hard 0) and (id 5, hard 1),
    /// GetAttributeListByID(5) returns the second row and GetAttributeListByID(5, 0) returns the
    /// first.
    /// </summary>
    public AIAttributeData GetAttributeListByID(int id, int hard = 1)
    {
        for (int i = 0; i < aiAttributeList.Count; i++)
        {
            AIAttributeData data = aiAttributeList[i];
            if (data != null && data.id == id && data.hard == hard)
            {
                return data;
            }
        }
        // Null when nothing matches, including when no CSV has been read yet.
        return null;
    }
}
