/*
 * Plain record for one ranking entry, filled from the uid, name, level, coin and iconid JSON
 * fields.
 */
using UnityEngine;

public class RankHeroData 
{

    public int uid;

    public string name;

    public int level;

    public int coin;

    public int iconid;
}
