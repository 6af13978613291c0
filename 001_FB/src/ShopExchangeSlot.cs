/*
 * Scroll list cell for one exchange entry, drawn from a PlayerFragShop or a SkinFragShop held in
 * dataObject. ConfigureCellData fills in the icons, name and cost, and shows the owned state or
 * the exchange button. The exchange button checks the fragment counts captured during drawing,
 * asks for confirmation, then calls FE_GameShop.instance.FrageShop. The other handlers open
 * detail, character or acquisition screens, based on the same dataObject type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopExchangeSlot : ScrollableCell
{
    public Image iconImg;
    public Image posImg;
    public Text nameText;
    public Image img_fragIcon;
    public Text pieceText;
    /// <summary>
    /// needFrag and ownFrag are captured in UpdateUI and compared in OnClickExchangeBtn. They only
    /// change when the cell is configured again.
    /// </summary>
    private int needFrag;
    private int ownFrag;
    public GameObject exchangeBtn;
    public Text btnTitle;
    public GameObject priceObj;
    public GameObject ownObj;
    public Text txt_ownText;
    public Text txt_ownText2;

    /// <summary>
    /// True only for a skin row whose player is not owned yet. It makes the exchange click do
    /// nothing.
    /// </summary>
    private bool BuyPlayerFlag = false;
    public GameObject obj_CharacterView;
    public GameObject obj_CharacterCatch;
    public override void ConfigureCellData()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (dataObject is PlayerFragShop)
        {
            AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/pieceIcon_00.png", img_fragIcon);
            PlayerFragShop fragShop = dataObject as PlayerFragShop;
            ownFrag = UsersDataManager.instance.playUserData.playerFrag;
            needFrag = fragShop.needFrag;
            pieceText.text = needFrag.ToString();

            int _playerID = fragShop.playerID;
            CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(_playerID);
            // sd is the player's skin with skinIndex 1. Its id picks the icon, and its player id
            // picks the nickname and the translated name.
            SkinData sd = CharacterDataManager.skinList.Find(x => x.playerID == cd.characterID && x.skinIndex == 1);
            nameText.text = string.Format("<color=#ffff00>{0}</color>  {1}", CharacterDataManager.instance.GetCharacterDataByID(sd.playerID).characterNick, I2.Loc.LocalizationManager.GetTranslation("playername_" + sd.playerID));
            AssetBundleLoader.LoadSprite(
                string.Format(
                    "assets/fbshare/images/common/MetalUI/Position_{0}.png",
                    cd.position.ToUpper()), posImg);
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/skinicon/Skin_{0}.png", sd.id), iconImg);

            SkinData skindata = CharacterDataManager.instance.GetSkinDataListByPlayerID(_playerID).Find(x => x.skinIndex == 1);
            // The player counts as owned only if the user has the hero and the base skin's entry
            // is not expired.
            bool b = UsersDataManager.instance.IfHasThisHero(_playerID) && !UsersDataManager.IsSkinOutDate(skindata.id);
            BuyPlayerFlag = false;
            txt_ownText.text = txt_ownText2.text = "已拥有";
            ownObj.SetActive(b);
            obj_CharacterView.SetActive(b);

            btnTitle.text = "兑换";
            btnTitle.alignment = TextAnchor.MiddleCenter;
            btnTitle.fontSize = 26;
            exchangeBtn.GetComponent<Button>().interactable = true;
            // Owned rows show the owned marker and the view button. Unowned rows show the price
            // and the exchange button instead, never both sets.
            priceObj.SetActive(!b);
            exchangeBtn.SetActive(!b);
            obj_CharacterCatch.SetActive(false);
        }
        else if (dataObject is SkinFragShop)
        {
            AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/pieceIcon_01.png", img_fragIcon);
            SkinFragShop fragShop = dataObject as SkinFragShop;
            ownFrag = UsersDataManager.instance.playUserData.skinFrag;
            needFrag = fragShop.needFrag;
            pieceText.text = needFrag.ToString();

            int _skinID = fragShop.skinID;

            int playerid = CharacterDataManager.instance.GetCharacterIDBySkinID(_skinID);
            CharacterData cd = CharacterDataManager.instance.GetCharacterDataByID(playerid);
            SkinData skindata = CharacterDataManager.instance.GetSkinDataByID(_skinID);
            nameText.text = fragShop.SkinName;
            AssetBundleLoader.LoadSprite(
                string.Format(
                    "assets/fbshare/images/common/MetalUI/Position_{0}.png",
                    cd.position.ToUpper()), posImg);
            AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/skinicon/Skin_{0}.png", _skinID), iconImg);
            bool bhero = UsersDataManager.instance.IfHasThisHero(playerid);
            // A skin counts as owned when the user has it and it is not expired. Owning the hero
            // (bhero) is checked separately.
            bool b = UsersDataManager.instance.IsHasSkin(_skinID) && !UsersDataManager.IsSkinOutDate(skindata.id);
            // Resulting states: no hero means the branch below hides the button and price and
            // shows the catch link. Hero plus skin shows owned and view only. Hero without skin
            // shows the button and price.
            exchangeBtn.SetActive(!bhero || !b);
            priceObj.SetActive(bhero && !b);
            ownObj.SetActive(b);
            obj_CharacterView.SetActive(b);

            // This overrides the visibility set above: the catch link replaces the view button,
            // and the owned area is reused to show the "need the player first" text.
            if (!bhero)
            {
                btnTitle.text = "需先获得球员";
                btnTitle.alignment = TextAnchor.MiddleCenter;
                btnTitle.fontSize = 24;
                exchangeBtn.GetComponent<Button>().interactable = false;
                txt_ownText.text = txt_ownText2.text = "需先获得球员";
                ownObj.SetActive(true);
                obj_CharacterCatch.SetActive(true);
                obj_CharacterView.SetActive(false);
                priceObj.SetActive(false);
                exchangeBtn.gameObject.SetActive(false);
            }
            else
            {
                obj_CharacterCatch.SetActive(false);
                btnTitle.text = "兑换";
                btnTitle.fontSize = 26;
                btnTitle.alignment = TextAnchor.MiddleCenter;
                exchangeBtn.GetComponent<Button>().interactable = true;
                if (b)
                {
                    txt_ownText.text = txt_ownText2.text = "已拥有";
                }
            }
            // Set after the branches so it always matches the hero check for skin rows. Player
            // rows reset it to false.
            BuyPlayerFlag = !bhero;
        }
    }

    public void OnClickExchangeBtn()
    {
        if(BuyPlayerFlag)
        {
            return;
        }
        // Uses the counts captured when the cell was drawn. For example, ownFrag 30 and needFrag
        // 50 shows the shortage popup and stops before any confirmation.
        if(ownFrag < needFrag)
        {
            FEPOPWINMgr.ShowPOPWin(new PopBackpackWinWContext(PopBackpackWin.PopBackpackWinType.anounce, "碎片不足", "通知", null));
            return;
        }

        // The two type checks are separate ifs, but a dataObject is only ever one of the types, so
        // at most one confirmation opens.
        if(dataObject is PlayerFragShop)
        {
            FEPOPWindowUI.instance.ShowOkCancel("是否兑换该球员", gameObject, string.Empty, string.Empty, ExChange);
        }
        if (dataObject is SkinFragShop)
        {
            FEPOPWindowUI.instance.ShowOkCancel("是否兑换该皮肤", gameObject, string.Empty, string.Empty, ExChange);
        }
    }

    /// <summary>
    /// Runs only from the confirmation's OK callback. It routes the purchase through
    /// FE_GameShop.instance.FrageShop.
    /// </summary>
    private void ExChange()
    {
        if (dataObject is PlayerFragShop)
        {
            PlayerFragShop fragShop = dataObject as PlayerFragShop;
            FE_GameShop.instance.FrageShop.BuyPlayer(fragShop.playerID);
        }
        else if (dataObject is SkinFragShop)
        {
            SkinFragShop fragShop = dataObject as SkinFragShop;
            FE_GameShop.instance.FrageShop.BuySkin(fragShop.skinID);
        }
    }

    /// <summary>
    /// Passes mode 2 with a player id or mode 3 with a skin id, plus the matching shop info. The
    /// info is null when no reward key matches.
    /// </summary>
    public void OnClickGotoCharacterShopDetail()
    {
        if (dataObject is PlayerFragShop)
        {
            PlayerFragShop fragShop = dataObject as PlayerFragShop;
            ShopPlayerInfo playerInfo = UsersDataManager.playerInfoList.Find(x => x.rewardData.RewardKey == fragShop.playerID);
            UIContextMgr.Push(new FEShopCharacterDetailContext(2, fragShop.playerID, playerInfo));
        }
        else if(dataObject is SkinFragShop)
        {
            SkinFragShop fragShop = dataObject as SkinFragShop;
            ShopSkinInfo skinInfo = UsersDataManager.skinInfoList.Find(x => x.rewardData.RewardKey == fragShop.skinID);
            UIContextMgr.Push(new FEShopCharacterDetailContext(3, fragShop.skinID, skinInfo));
        }
    }

    public void OnClickCharacterView()
    {
        AudioManager.Instance.PlayClip("SceneOpen");
        if (dataObject is PlayerFragShop)
        {
            PlayerFragShop fragShop = dataObject as PlayerFragShop;
            // The same context takes a player id for player rows and a skin id for skin rows.
            UIContextMgr.Push(new FEGameMyCharacterContext(fragShop.playerID));
        }
        else if(dataObject is SkinFragShop)
        {
            SkinFragShop fragShop = dataObject as SkinFragShop;
            UIContextMgr.Push(new FEGameMyCharacterContext(fragShop.skinID));
        }
    }

    /// <summary>
    /// Reached from the catch link, which is only shown on skin rows whose player is not owned. It
    /// looks up the skin, then its character, then that character's shop info. The path value picks
    /// where to send the user. Path 1, any unlisted value, or a missing shop info does nothing.
    /// </summary>
    public void OnClickCharacterCatch()
    {
        SkinFragShop fragShop = dataObject as SkinFragShop;

        SkinData _skinData = CharacterDataManager.skinList.Find(x => x.id == fragShop.skinID);
        CharacterData characterData = CharacterDataManager.characterList.Find(x => x.characterID
            == _skinData.playerID);
        ShopPlayerInfo playerInfo = UsersDataManager.playerInfoList.Find(x => x.rewardData.RewardKey == characterData.characterID);
        if (playerInfo != null)
        {
            switch (playerInfo.gowaytab.path)
            {
                case 0:
                    AudioManager.Instance.PlayClip("SceneOpen");
                    FE_GameShop.instance.ClickTanb1();
                    break;
                case 1:
                    break;
                case 2:
                    AudioManager.Instance.PlayClip("12ButtonClick2");
                    // Path 2 opens the fragment shop with type 1, the player fragment tab.
                    FE_GameShop.instance.FrageShop.Open(1);
                    break;
                case 3:
                    AudioManager.Instance.PlayClip("SceneOpen");
                    Utile.OpenStory();
                    break;
                case 4:
                    AudioManager.Instance.PlayClip("SceneOpen");
                    Utile.GotoFirstCharge();
                    break;
                case 5:
                    AudioManager.Instance.PlayClip("SceneOpen");
                    GameProfitLoginCtrl.ProfitLogin();
                    break;
            }
        }
    }
}
