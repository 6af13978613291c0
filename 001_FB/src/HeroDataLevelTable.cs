/*
 * Turns rows of CSV cells into HeroData attribute records. HeroDataLevelTable.Load reads the
 * second row as full-level values and skips the third. It then turns each remaining row into one
 * HeroData entry in heroLevelData. Only the first of those entries uses the consecutive-column
 * layout of FirstRowLoad; every later entry uses the even-column layout of Load. SetAttribute
 * reads a third layout, pairing each base value with an odd-column increment.
 */
using System.Collections.Generic;

public class HeroData
{
    public int level;
    public float dunk; //扣篮
    public float layInShot; //上篮
    public float perimeterShot; //中投
    public float threepointShot; //三分
    public float steal;
    public float block;
    public float rebound;
    public float body;
    public float dribble;
    public float pass;
    public float jump;
    public float speed;
    public float spirit;
    public float consume;

    /// <summary>
    /// Only SetAttribute fills these, and each one comes from the column just before its base
    /// value, e.g. dunkAdd from list[1] and dunk from list[2].
    /// </summary>
    public int levelAdd;
    public float dunkAdd;
    public float layInShotAdd;
    public float perimeterShotAdd;
    public float threepointShotAdd;
    public float stealAdd;
    public float blockAdd;
    public float reboundAdd;
    public float bodyAdd;
    public float dribbleAdd;
    public float passAdd;
    public float jumpAdd;
    public float speedAdd;
    public float spiritAdd;
    public float consumeAdd;

    /// <summary>
    /// Returns 0 for null, empty or unparsable text, because TryParse leaves its out value at 0 on
    /// failure. Parsing uses the invariant culture, so '.' is the decimal separator on every device.
    /// </summary>
    public static float string2float(string str)
    {
        float result = 0;
        // AllowThousands lets "1,250.5" parse to 1250.5, while text such as "abc" fails and leaves
        // result at 0.
        if (!float.TryParse(str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out result))
        {
        }
        return result;
    }
    /// <summary>
    /// Reads 15 consecutive cells, 0 to 14, so a shorter list makes the indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void FirstRowLoad(List<string> list)
    {
        // The cast truncates toward zero, so a cell of "12.9" gives level 12.
        level = (int)string2float(list[0]);
        dunk = string2float(list[1]);
        layInShot = string2float(list[2]);
        perimeterShot = string2float(list[3]);
        threepointShot = string2float(list[4]);
        steal = string2float(list[5]);
        block = string2float(list[6]);
        rebound = string2float(list[7]);
        body = string2float(list[8]);
        dribble = string2float(list[9]);
        pass = string2float(list[10]);
        jump = string2float(list[11]);
        speed = string2float(list[12]);
        spirit = string2float(list[13]);
        consume = string2float(list[14]);
    }
    /// <summary>
    /// Reads only even columns 0, 2, …, 28, so the list needs at least 29 cells and its odd cells
    /// are ignored.
    /// </summary>
    public void Load(List<string> list)
    {
        level = (int)string2float(list[0]);
        dunk = string2float(list[2]);
        layInShot = string2float(list[4]);
        perimeterShot = string2float(list[6]);
        threepointShot = string2float(list[8]);
        steal = string2float(list[10]);
        block = string2float(list[12]);
        rebound = string2float(list[14]);
        body = string2float(list[16]);
        dribble = string2float(list[18]);
        pass = string2float(list[20]);
        jump = string2float(list[22]);
        speed = string2float(list[24]);
        spirit = string2float(list[26]);
        consume = string2float(list[28]);
    }

    /// <summary>
    /// Uses the same even columns as Load for base values and odd columns 1 to 27 for the
    /// increments, so it also needs at least 29 cells.
    /// </summary>
    public void SetAttribute(List<string> list)
    {
        level = (int)string2float(list[0]);
        dunk = string2float(list[2]);
        layInShot = string2float(list[4]);
        perimeterShot = string2float(list[6]);
        threepointShot = string2float(list[8]);
        steal = string2float(list[10]);
        block = string2float(list[12]);
        rebound = string2float(list[14]);
        body = string2float(list[16]);
        dribble = string2float(list[18]);
        pass = string2float(list[20]);
        jump = string2float(list[22]);
        speed = string2float(list[24]);
        spirit = string2float(list[26]);
        consume = string2float(list[28]);

        dunkAdd = string2float(list[1]);
        layInShotAdd = string2float(list[3]);
        perimeterShotAdd = string2float(list[5]);
        threepointShotAdd = string2float(list[7]);
        stealAdd = string2float(list[9]);
        blockAdd = string2float(list[11]);
        reboundAdd = string2float(list[13]);
        bodyAdd = string2float(list[15]);
        dribbleAdd = string2float(list[17]);
        passAdd = string2float(list[19]);
        jumpAdd = string2float(list[21]);
        speedAdd = string2float(list[23]);
        spiritAdd = string2float(list[25]);
        consumeAdd = string2float(list[27]);
    }
}

public class HeroDataLevelTable
{
    /// <summary>
    /// Built from the second row; its level stays 0 because column 0 is never read into it.
    /// </summary>
    public HeroData fullLevelData;
    public HeroData[] heroLevelData;
    public HeroData[] heroLevelAttributeDictionary;

    public void Load(CsvFile.CsvFileReader reader)
    {
        var list = new List<string>();
        // Two reads come before the full-level row is used, and the first row's cells are not
        // referenced on their own.
        reader.ReadRow(list);
        reader.ReadRow(list);

        fullLevelData = new HeroData();
        fullLevelData.dunk = HeroData.string2float(list[1]);
        fullLevelData.layInShot = HeroData.string2float(list[2]);
        fullLevelData.perimeterShot = HeroData.string2float(list[3]);
        fullLevelData.threepointShot = HeroData.string2float(list[4]);
        fullLevelData.steal = HeroData.string2float(list[5]);
        fullLevelData.block = HeroData.string2float(list[6]);
        fullLevelData.rebound = HeroData.string2float(list[7]);
        fullLevelData.body = HeroData.string2float(list[8]);
        fullLevelData.dribble = HeroData.string2float(list[9]);
        fullLevelData.pass = HeroData.string2float(list[10]);
        fullLevelData.jump = HeroData.string2float(list[11]);
        fullLevelData.speed = HeroData.string2float(list[12]);
        fullLevelData.spirit = HeroData.string2float(list[13]);
        fullLevelData.consume = HeroData.string2float(list[14]);

        // This third row is read and not used, so data rows start with the fourth.
        reader.ReadRow(list);

        var tempLevelTable = new List<HeroData>();
        // Stops when ReadRow returns false, so a file with only three rows leaves heroLevelData
        // empty.
        while (reader.ReadRow(list))
        {
            HeroData data = new HeroData();
            // An empty tempLevelTable marks the first data row, which is the only row parsed with
            // FirstRowLoad.
            if (tempLevelTable.Count > 0)
            {
                data.Load(list);
            }
            else
            {
                data.FirstRowLoad(list);
            }

            tempLevelTable.Add(data);
        }
        // The array keeps the file's row order, so index 0 holds the first data row.
        heroLevelData = tempLevelTable.ToArray();

    }
}
