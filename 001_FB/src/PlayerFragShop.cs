/*
 * Catalogue row: a player id and the player fragments needed to exchange for it.
 */
using UnityEngine;

public class PlayerFragShop
{
    public int playerID;
    public int needFrag;
}
