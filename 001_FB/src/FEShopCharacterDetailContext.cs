/*
 * Context for the shop character detail screen: it carries a type, an id and the shop entry, and
 * opens its prefab under FBGame_Main/BP with the UIShopCharacterDetail definition.
 */
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.UI;
public class FEShopCharacterDetailContext : UIContext
{
    public int type;
    public int id;
    public ShopBaseInfo shopData;
    public FEShopCharacterDetailContext(int type, int id,ShopBaseInfo _shopData) : base(UIDefinition.UIShopCharacterDetail, "assets/fblobby/res/prefab/functionpanel/gamesecondui/ShopCharacterDetail.prefab", new string[] { "FBGame_Main/BP" })
    {
        this.type = type;
        this.id = id;
        this.shopData = _shopData;
    }
    /// <summary>
    /// The parameterless form leaves type and id at 0 and shopData null.
    /// </summary>
    public FEShopCharacterDetailContext() : base(UIDefinition.UIShopCharacterDetail,"assets/fblobby/res/prefab/functionpanel/gamesecondui/ShopCharacterDetail.prefab",new string[] { "FBGame_Main/BP" }) { }
}
