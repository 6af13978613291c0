/*
 * Loads a per-level attribute table for players and turns one player's rows into a level-indexed
 * map with per-level gains. LoadPlayerAttribute() must run first to fill the private table from
 * PublicDataManager.LocalTableData. LoadPlayerAttribute(playerID) then seeds level 1 from
 * CharacterDataManager's character data and walks that player's rows in level order. Both
 * playerAttributeDic and initialPlayerAttributeData are rebuilt on every per-player call, so they
 * describe only the last player loaded.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 球员成长属性表（ch_player_attribute：每个球员每一级的属性）。LoadPlayerAttribute() 读表，
/// LoadPlayerAttribute(id) 取出该球员各级属性到 playerAttributeDic，1级属性为球员表的初始属性
/// </summary>
public class PlayerAttributeDataMgr : SingletonNoMono<PlayerAttributeDataMgr>
{
    public const string TableName = "ch_player_attribute";
    public Dictionary<int, PlayerAttributeData> playerAttributeDic = new Dictionary<int, PlayerAttributeData>();
    public PlayerAttributeData initialPlayerAttributeData = new PlayerAttributeData();
    /// <summary>
    /// Rows grouped by player id, in the order they appear in the JSON; sorting by level happens
    /// later, one player at a time.
    /// </summary>
    readonly Dictionary<int, List<PlayerAttributeData>> table = new Dictionary<int, List<PlayerAttributeData>>();

    public void LoadPlayerAttribute()
    {
        // Cleared first so a reload replaces rows rather than appending them; if the table asset
        // is missing, the method returns with the table left empty.
        table.Clear();
        TextAsset text;
        if (!PublicDataManager.LocalTableData.TryGetValue(TableName, out text) || text == null)
        {
            Debug.Log("PlayerAttributeDataMgr: no table " + TableName);
            return;
        }
        JsonData rows = JsonMapper.ToObject(text.text);
        for (int i = 0; i < rows.Count; i++)
        {
            PlayerAttributeData d = new PlayerAttributeData();
            d.uid = CommonFunc.ParseIntFromString(rows[i], "playerid");
            d.level = CommonFunc.ParseIntFromString(rows[i], "level");
            d.dunk = CommonFunc.ParseFloatFromString(rows[i], "dunk");
            d.layInShot = CommonFunc.ParseFloatFromString(rows[i], "lay in shot");
            d.perimeterShot = CommonFunc.ParseFloatFromString(rows[i], "perimeter shot");
            d.threepointShot = CommonFunc.ParseFloatFromString(rows[i], "three-point shot");
            d.steal = CommonFunc.ParseFloatFromString(rows[i], "steal");
            d.block = CommonFunc.ParseFloatFromString(rows[i], "block");
            d.rebound = CommonFunc.ParseFloatFromString(rows[i], "rebound");
            d.body = CommonFunc.ParseFloatFromString(rows[i], "body");
            d.dribble = CommonFunc.ParseFloatFromString(rows[i], "dribble");
            d.pass = CommonFunc.ParseFloatFromString(rows[i], "pass");
            d.jump = CommonFunc.ParseFloatFromString(rows[i], "jump");
            d.speed = CommonFunc.ParseFloatFromString(rows[i], "speed");
            d.spirit = CommonFunc.ParseFloatFromString(rows[i], "spirit");
            d.consume = CommonFunc.ParseFloatFromString(rows[i], "consume");
            // A player's first row creates its list; later rows with the same id are appended to
            // it.
            if (!table.ContainsKey(d.uid)) table[d.uid] = new List<PlayerAttributeData>();
            table[d.uid].Add(d);
        }
    }

    public void LoadPlayerAttribute(int playerID)
    {
        playerAttributeDic.Clear();
        CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(playerID);
        // A new object is made on each call, so references kept from an earlier call still point
        // at the old player's start values.
        PlayerAttributeData prev = initialPlayerAttributeData = new PlayerAttributeData();
        prev.uid = playerID;
        prev.level = 1;
        // Without character data, the level-1 stats stay whatever a new PlayerAttributeData holds.
        // consume is never copied from the character, so the first row's consumeAdd is measured
        // against the new object's consume.
        if (cd != null)
        {
            prev.dunk = cd.dunk; prev.layInShot = cd.layInShot; prev.perimeterShot = cd.perimeterShot;
            prev.threepointShot = cd.threepointShot; prev.steal = cd.steal; prev.block = cd.block;
            prev.rebound = cd.rebound; prev.body = cd.body; prev.dribble = cd.dribble; prev.pass = cd.pass;
            prev.jump = cd.jump; prev.speed = cd.speed; prev.spirit = cd.spirit;
        }
        List<PlayerAttributeData> rows;
        // A player with no rows leaves playerAttributeDic empty, though initialPlayerAttributeData
        // is still set.
        if (!table.TryGetValue(playerID, out rows)) return;
        // Sorts the cached list in place, so later calls for the same player find it already
        // ordered by level.
        rows.Sort((a, b) => a.level.CompareTo(b.level));
        foreach (PlayerAttributeData d in rows)
        {
            // Each gain is this row minus the previous row, or minus the level-1 start values for
            // the first row. With a start dunk of 60 and rows at 63 and 67, the gains are 3 and
            // then 4.
            PlayerAttributeData.AddAttributeData add = d.addAttributeData;
            add.dunkAdd = d.dunk - prev.dunk; add.layInShotAdd = d.layInShot - prev.layInShot;
            add.perimeterShotAdd = d.perimeterShot - prev.perimeterShot; add.threepointShotAdd = d.threepointShot - prev.threepointShot;
            add.stealAdd = d.steal - prev.steal; add.blockAdd = d.block - prev.block; add.reboundAdd = d.rebound - prev.rebound;
            add.bodyAdd = d.body - prev.body; add.dribbleAdd = d.dribble - prev.dribble; add.passAdd = d.pass - prev.pass;
            add.jumpAdd = d.jump - prev.jump; add.speedAdd = d.speed - prev.speed; add.spiritAdd = d.spirit - prev.spirit;
            add.consumeAdd = d.consume - prev.consume;
            // Keyed by level; if two rows share a level, the one processed last stays in the map,
            // but both still feed the running difference.
            playerAttributeDic[d.level] = d;
            prev = d;
        }
    }
}
