/*
 * Shows one reward entry in the UI. SetData stores a RewardData, can read a "doubleActivity" flag
 * from an optional Hashtable, and then calls UpdateUI to redraw the item. UpdateUI first hides
 * every optional child through SetAllObjActive, then switches on the reward type. That switch
 * picks which image and label to reveal, which sprite path to load through AssetBundleLoader, and
 * what count or name text to show. It also stores a description in the des property, which callers
 * can read once SetData returns; the static GetRewardNameByRewardData gives a similar name lookup
 * without an instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using I2.Loc;

/// <summary>
/// Component on a reward prefab whose public fields are scene references. Many uses check them for
/// null first, so a prefab can leave some of them unassigned.
/// </summary>
public class RewardItem : MonoBehaviour
{
    /// <summary>
    /// Head-icon image used by CHARACTER and SKIN rewards, and by backpack ITEM entries that
    /// resolve to a character or a skin.
    /// </summary>
    public Image RewardCharacter;
    /// <summary>
    /// General icon image; most of the reward cases load their sprite into this one.
    /// </summary>
    public Image RewardBox;
    public GameObject fragmentObj;
    /// <summary>
    /// Placeholder image revealed only by the default branch, for reward types the switch has no
    /// case for.
    /// </summary>
    public Image RewardDefault;

    /// <summary>
    /// Count or name label, written as "x N" or, when showName is set, as the reward name, a
    /// newline and "X N".
    /// </summary>
    public Text RewardCountLabel;
    /// <summary>
    /// In the shown code only EXPBOOK rewards write to this label, and SetAllObjActive never hides
    /// it.
    /// </summary>
    public Text RewardName;
    public Image TrainBook;

    public GameObject BG;
    /// <summary>
    /// Title image used by GTitle rewards in place of RewardBox.
    /// </summary>
    public Image GTitleImg;
    /// <summary>
    /// Quality frame shown by SkillCard and SkillFrag rewards; its sprite is chosen from the skill
    /// level.
    /// </summary>
    public Image SkillQualityImg;
    public GameObject SkillFragImg;
    /// <summary>
    /// SetAllObjActive only ever switches this object off, whatever value it is given.
    /// </summary>
    public GameObject rewardAchieveNameObj;
    /// <summary>
    /// Assist panel. The ASSIST case turns it on and passes the data to rewardAsset;
    /// SetAllObjActive leaves it alone, and only the DOUBLE_EXP, DOUBLE_COIN and BOX cases switch
    /// it off again.
    /// </summary>
    public GameObject obj_assist;
    public RewardAssist rewardAsset;
    /// <summary>
    /// The reward currently displayed; each SetData replaces it and GetData returns it.
    /// </summary>
    private RewardData Data;
    /// <summary>
    /// Backing field of des.
    /// </summary>
    private string rewardDes;

    public GameObject doubleObj;
    /// <summary>
    /// Set only from the "doubleActivity" table entry, so it keeps its last value when a later
    /// SetData passes no table or no such key.
    /// </summary>
    private bool doubleActivityOpenFlag = false;
    public Image trainBookPosImg;
    public Text crestLevelLabel;

    /// <summary>
    /// UpdateUI writes this per reward type. Cases that do not assign it, such as RUNE, BOX,
    /// HeadFrame, Head, ITEM, GTitle and the default, leave the text from the previous SetData in
    /// place.
    /// </summary>
    public string des
    {
        get
        {
            return rewardDes;
        }
        set
        {
            rewardDes = value;
        }
    }

    public RewardData GetData()
    {
        return Data;
    }

    /// <summary>
    /// The table is read before UpdateUI so the flag reflects this call, and Data must be stored
    /// first because UpdateUI reads nothing else.
    /// </summary>
    public void SetData(RewardData data, bool showName = false, Hashtable table = null)
    {
        Data = data;
        if (table != null)
        {
            if (table.ContainsKey("doubleActivity"))
            {
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces,
                // and throws FormatException for anything else, so the table value's ToString must
                // give one of those.
                doubleActivityOpenFlag = bool.Parse(table["doubleActivity"].ToString());
            }
        }
        // Redraws at once; nothing else refreshes the item when the RewardData object changes
        // later.
        UpdateUI(showName);
    }

    /// <summary>
    /// Everything is hidden first, so a reused item shows only the parts the current type turns
    /// back on. With null Data it returns with all of them hidden, BG included.
    /// </summary>
    private void UpdateUI(bool showName = false)
    {
        SetAllObjActive(false);
        if (Data == null)
        {
            return;
        }

        if (BG != null)
        {
            // SetAllObjActive hides BG and this shows it again for any non-null reward, so even
            // types that show nothing else keep their background.
            BG.SetActive(true);
        }

        switch (Data.RewardType)
        {
            case REWARDTYPE.COIN:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/goldMoneyIcon_01.png");

                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    // With showName the label has two lines. For example, a coin reward of 500
                    // gives the COIN name, a newline and "X 500"; without showName it is just "x
                    // 500".
                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }

                }

                // Currency-type rewards share this fixed description text.
                des = "可以用来购买游戏商品";
                break;
            case REWARDTYPE.SkillPoint:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);

                    // Utile.SetSkillPoint chooses the sprite for RewardBox, so no path is built
                    // here.
                    Utile.SetSkillPoint(RewardBox);
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }

                }

                des = "可以用来购买技能";
                break;
            case REWARDTYPE.CHARACTER:

                if (RewardCharacter != null)
                {
                    RewardCharacter.gameObject.SetActive(true);

                    try
                    {
                        // Looks up the player's skin whose skinIndex is 1 and puts its id into the
                        // head-icon path. If no skin matches, Find returns null and reading id
                        // throws; the empty catch swallows that, and the image stays visible with
                        // whatever sprite it already had.
                        RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", CharacterDataManager.skinList.Find(one => one.playerID == Data.RewardKey && one.skinIndex == 1).id));
                    }
                    catch (Exception e)
                    {
                    }

                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    // Character rewards show only the localized name, never a count.
                    RewardCountLabel.text = GetRewardNameByType(Data);
                }

                // Character rewards clear the description instead of keeping the previous one.
                des = string.Empty;
                break;
            case REWARDTYPE.SKIN:

                if (RewardCharacter != null)
                {
                    RewardCharacter.gameObject.SetActive(true);
                    // Here the key itself is the skin id in the icon path; no lookup in the skin
                    // list is needed.
                    RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", Data.RewardKey));
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    RewardCountLabel.text = GetRewardNameByType(Data);
                }

                // A param of 0 picks the fixed text. Any other value is treated as a duration,
                // formatted by TimeManager.GetShortTime and added to the description.
                if (Data.param == 0)
                {
                    des = "永久";
                }
                else
                {
                    des = "可使用:" + TimeManager.GetShortTime(Data.param);
                }
                break;

            case REWARDTYPE.CASH:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/diamondMoneyIcon_01.png");
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }

                }

                des = "可以用来购买游戏商品";
                break;
            case REWARDTYPE.GameCoin:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/GameCoin.png");
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }

                }

                des = "可以用来购买游戏商品";
                break;
            case REWARDTYPE.RUNE:

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    // RuneDataManager gives the rune type for the key, and LoadRuneIcon turns type
                    // 1, 2 or 3 into a file name. Any other type gives an empty name, so the path
                    // ends in "runeicon/.png".
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/runeicon/" + LoadRuneIcon(RuneDataManager.instance.GetRuneTypeByID(Data.RewardKey)) + ".png", true);
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }

                }
                // RUNE sets no description, so des keeps the previous value.
                break;
            case REWARDTYPE.NAMECARD:

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/unpackedimages/toolicon/Shop_Icon_Name_0.png");
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        // Without showName, the name-card label puts the SHOPINFO18 translation in
                        // front of the count, unlike the other count-based types.
                        RewardCountLabel.text = LocalizationManager.GetTranslation("SHOPINFO18") + " x " + Data.RewardValue.ToString();
                    }

                }

                des = "可以用来修改名称";
                break;

            case REWARDTYPE.EXPBOOK:

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    // Icon files are numbered from zero while keys start at 1, so key 2 loads
                    // Player_Exp_Icon_1.png.
                    RewardBox.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/toolicon/Player_Exp_Icon_{0}.png", Data.RewardKey - 1));
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    // Only keys 1, 2 and 3 are handled; any other key leaves both the label text
                    // and des as they were.
                    if (Data.RewardKey == 1)
                    {
                        // With showName these rewards show only the processed name, without the
                        // count.
                        if (showName)
                        {
                            RewardCountLabel.text = string.Format(CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO20")));
                        }
                        else
                        {
                            RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                        }

                        des = "可以给球员增加少量经验值";
                    }
                    else if (Data.RewardKey == 2)
                    {
                        if (showName)
                        {
                            RewardCountLabel.text = string.Format(CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO21")));
                        }
                        else
                        {
                            RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                        }

                        des = "可以给球员增加较多经验值";
                    }
                    else if (Data.RewardKey == 3)
                    {
                        if (showName)
                        {
                            RewardCountLabel.text = string.Format(CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO22")));
                        }
                        else
                        {
                            RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                        }

                        des = "可以给球员增加大量经验值";
                    }

                }

                // RewardName gets the raw translation, while the count label above passes it
                // through CommonFunc.ReadStringHandle first.
                if (RewardName != null)
                {
                    if (Data.RewardKey == 1)
                    {
                        RewardName.text = LocalizationManager.GetTranslation("SHOPINFO20");
                    }
                    else if (Data.RewardKey == 2)
                    {
                        RewardName.text = LocalizationManager.GetTranslation("SHOPINFO21");
                    }
                    else if (Data.RewardKey == 3)
                    {
                        RewardName.text = LocalizationManager.GetTranslation("SHOPINFO22");
                    }
                }

                break;

            case REWARDTYPE.ASSIST:
                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }
                // Assist rewards clear the description, and the detail display is left to the
                // assist panel.
                des = string.Empty;
                // obj_assist is used here without a null check, so prefabs that can receive ASSIST
                // rewards need it assigned; rewardAsset then gets the same RewardData.
                obj_assist.SetActive(true);
                rewardAsset.SetData(Data);
                break;
            case REWARDTYPE.DOUBLE_EXP:
                obj_assist.SetActive(false);

                // RewardKey selects the card kind. The TIME value treats param as a duration for
                // the description, and the COUNT value treats it as a number of uses. Any other
                // key sets neither label text nor des.
                if (Data.RewardKey == (int)DOUBLE_EXP_USE_TYPE.TIME)
                {
                    if (RewardCountLabel != null)
                    {
                        RewardCountLabel.text = "双倍经验卡(时间)";
                    }
                    des = string.Format("在{0}时间内可以获得双倍经验", TimeManager.GetShortTime(Data.param));
                }
                else if (Data.RewardKey == (int)DOUBLE_EXP_USE_TYPE.COUNT)
                {
                    if (RewardCountLabel != null)
                    {
                        RewardCountLabel.text = "双倍经验卡(次数)";
                    }
                    // For example, a COUNT card with param 5 puts 5 into the description's
                    // placeholder, without time formatting.
                    des = string.Format("在{0}次数内可以获得双倍经验", Data.param);
                }

                // The icon path is fixed for every double-experience card; the key changes only
                // the text.
                RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/unpackedimages/toolicon/Shop_Icon_Exp_0.png", true);

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                }

                break;
            case REWARDTYPE.DOUBLE_COIN:

                obj_assist.SetActive(false);
                // Same layout as DOUBLE_EXP, with keys compared against DOUBLE_COIN_USE_TYPE.
                if (Data.RewardKey == (int)DOUBLE_COIN_USE_TYPE.TIME)
                {
                    if (RewardCountLabel != null)
                    {
                        RewardCountLabel.text = "双倍烈火币卡(时间)";
                    }
                    des = string.Format("在{0}时间内可以获得双倍烈火币", TimeManager.GetShortTime(Data.param));
                }
                else if (Data.RewardKey == (int)DOUBLE_COIN_USE_TYPE.COUNT)
                {
                    if (RewardCountLabel != null)
                    {
                        RewardCountLabel.text = "双倍烈火币卡(次数)";
                    }
                    des = string.Format("在{0}次数内可以获得双倍烈火币", Data.param);
                }

                // CommonData.isAssetLoad chooses between two LoadSprite overloads: one is handed
                // RewardBox to fill, and the other returns a sprite that is assigned here.
                if (CommonData.isAssetLoad)
                {
                    AssetBundleLoader.LoadSprite("assets/fblobby/res/unpackedimages/toolicon/Shop_Icon_Coin_0.png", RewardBox);
                }
                else
                {
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/unpackedimages/toolicon/Shop_Icon_Coin_0.png", true);
                }

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                }

                break;
            case REWARDTYPE.BOX:

                obj_assist.SetActive(false);
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                }

                if (CommonData.isAssetLoad)
                {
                    // The box entry is looked up by the reward type as an int plus the key. Its
                    // icon string with ".png" appended becomes the path, so the icon field must
                    // hold a path without an extension.
                    AssetBundleLoader.LoadSprite(RewardInfoManager.instance.GetRewardBOX((int)Data.RewardType, Data.RewardKey).icon + ".png", RewardBox);
                }
                else
                {
                    RewardBox.sprite = AssetBundleLoader.LoadSprite(RewardInfoManager.instance.GetRewardBOX((int)Data.RewardType, Data.RewardKey).icon + ".png", true);
                }
                break;
            case REWARDTYPE.HeadFrame:
                // The key goes straight into the file name, so key 7 loads frame_7.png; no count
                // label is shown for frames.
                AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/headframe/frame_{0}.png", Data.RewardKey), RewardBox);

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                }

                break;
            case REWARDTYPE.Head:

                // The key is the file name in the usericon folder, with no label.
                AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/usericon/{0}.png", Data.RewardKey), RewardBox);

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                }

                break;
            case REWARDTYPE.RechargeCard:

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                }

                if (RewardBox != null)
                {
                    AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/rewardicon/RechargeCard_{0}.png", Data.RewardKey), RewardBox);
                }

                if (RewardCountLabel != null)
                {
                    // Key 0 shows a fixed text with no amount. Any other key fills the placeholder
                    // in the GameLvRewardInfo6 translation with RewardValue.
                    if (Data.RewardKey != 0)
                    {
                        RewardCountLabel.text = string.Format(LocalizationManager.GetTranslation("GameLvRewardInfo6"), Data.RewardValue);
                    }
                    else
                    {
                        RewardCountLabel.text = "抽奖";
                    }
                }

                break;
            case REWARDTYPE.Crest:
                // Calls the Lua function GetCrestIconPath on "Game" with the key and uses the
                // first returned value as the sprite path. The call comes before the null checks,
                // so it runs even when neither RewardBox nor the label exists.
                string str = LuaFramework.Util.CallMethod("Game", "GetCrestIconPath", Data.RewardKey)[0].ToString();

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                }


                if (RewardBox != null)
                {
                    AssetBundleLoader.LoadSprite(str, RewardBox);
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                    if (showName)
                    {
                        // With showName, the second line shows the crest's Lua name from
                        // GetCrestLuaName instead of the count.
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + LuaFramework.Util.CallMethod("Game", "GetCrestLuaName", Data.RewardKey)[0].ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }

                des = "徽章";
                break;
            // These three types show nothing beyond the background turned on above, and they leave
            // des unchanged.
            case REWARDTYPE.ZenvalorReward_1:
            case REWARDTYPE.ZenvalorReward_2:
            case REWARDTYPE.ZenvalorReward_3:
                {
                    break;
                }

            case REWARDTYPE.ITEM:

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);
                }

                // The key is a backpack id, and the backpack entry's own reward type decides the
                // display. When no entry exists, only the empty count label is shown.
                var backData = PublicGameData.GetBackpackDataByID(Data.RewardKey);

                if (backData != null)
                {
                    // Collects the label text in the branches below and is written to the label
                    // once at the end.
                    StringJoiner labelText = string.Empty;

                    // Characters and skins show their head icon and localized name. Every other
                    // backpack type shows its icon with the count taken from the outer Data's
                    // RewardValue.
                    if (backData.RewardType == REWARDTYPE.CHARACTER)
                    {
                        //防止服务器配置出错， 这条球员的碎片都是皮肤id=1的配置在服务器里
                        //替换为相应的皮肤碎片
                        if (RewardCharacter != null && !RewardCharacter.gameObject.activeSelf)
                        {
                            RewardCharacter.gameObject.SetActive(true);
                        }

                        // Uses the same skinIndex 1 lookup as the CHARACTER case, but keyed by the
                        // backpack entry's RewardKey; here it is not inside a try block.
                        var skindata = CharacterDataManager.skinList.Find(one => one.playerID == backData.RewardKey && one.skinIndex == 1).id;
                        RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", skindata));
                        labelText = LocalizationManager.GetTranslation("playername_" + backData.RewardKey);
                    }
                    else if (backData.RewardType == REWARDTYPE.SKIN)
                    {
                        if (RewardCharacter != null && !RewardCharacter.gameObject.activeSelf)
                        {
                            RewardCharacter.gameObject.SetActive(true);
                        }

                        RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", backData.RewardKey));
                        labelText = LocalizationManager.GetTranslation("skinname_" + backData.RewardKey);
                    }
                    else
                    {
                        if (RewardBox != null)
                        {
                            RewardBox.gameObject.SetActive(true);
                        }

                        // backData.icon is used as a full asset path. If the first load returns
                        // null, the same path is tried once more before the label is set.
                        RewardBox.sprite = AssetBundleLoader.LoadSprite(backData.icon);

                        if (RewardBox.sprite == null)
                        {
                            RewardBox.sprite = AssetBundleLoader.LoadSprite(backData.icon);
                        }

                        labelText = Data.RewardValue.ToString();
                    }


                    if (RewardCountLabel != null)
                    {
                        // Written only when a backpack entry was found; otherwise the label keeps
                        // its earlier text.
                        RewardCountLabel.text = labelText;
                    }
                }

                break;
            case REWARDTYPE.TrainBook:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite(LoadRewardIcon(Data.RewardType), true);
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }

                // TrainBook is the only type that gets this description.
                des = "可以用来特训";
                break;
            case REWARDTYPE.PlayerFrag:

                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/common/button/pieceIcon_00.png", LoadRewardIcon(Data.RewardType)), true);
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }

                des = "球员碎片";
                break;
            case REWARDTYPE.SkinFrag:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    // Skin fragments use a fixed icon path with no key in it, unlike player
                    // fragments whose path is built through string.Format.
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/common/button/pieceIcon_01.png");
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }

                des = "皮肤碎片";
                break;
            case REWARDTYPE.Active:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    // Activity points use a fixed icon; GetRewardNameByType supplies a fixed name
                    // for them when showName is set.
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/activeIcon_00.png");
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }

                des = "活跃度";
                break;
            case REWARDTYPE.USEREXP:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/common/button/expIcon.png");
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }

                des = "玩家经验";
                break;
            case REWARDTYPE.iPhoneX:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    RewardBox.sprite = AssetBundleLoader.LoadSprite("assets/fblobby/res/images/event/ui_Test activity_jp_05_1.png");
                }
                // Shows only a fixed image, with no label and no description change.
                break;
            case REWARDTYPE.JingDongCard:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    // The key is placed after "x" in the file name, so key 50 loads x50.png.
                    RewardBox.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/event/JingDongECard/x{0}.png", Data.RewardKey));
                }
                break;
            case REWARDTYPE.GTitle:
                // Titles draw into GTitleImg while RewardBox stays hidden.
                if (GTitleImg != null)
                {
                    GTitleImg.gameObject.SetActive(true);
                    GTitleImg.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/gtitle/gtitle_{0}.png", Data.RewardKey));
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }
                break;
            case REWARDTYPE.SkillCard:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);

                    // LuaUtil.SkillGroupById turns the card id into a skill group that names the
                    // icon. If that sprite is missing (Unity's null test on sp), skill_0.png is
                    // loaded instead.
                    UInt32 skillGroup = LuaUtil.SkillGroupById((UInt32)Data.RewardKey);
                    Sprite sp = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/skill_{0}.png", skillGroup));
                    if (!sp)
                    {
                        sp = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/skill_{0}.png", 0));
                    }
                    RewardBox.sprite = sp;
                }

                if (SkillQualityImg != null)
                {
                    SkillQualityImg.gameObject.SetActive(true);
                    // The level sits between "0" and "1" in the frame name, so level 3 gives
                    // ui_skill_frame_031.png.
                    int lvl = (int)LuaUtil.SkillLevelById((UInt32)Data.RewardKey);
                    SkillQualityImg.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/skill/ui_skill_frame_0{0}1.png", lvl));
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }
                break;
            case REWARDTYPE.SkillFrag:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);

                    // Fragment icons use the file name LuaUtil returns for the fragment; if that
                    // load fails, the fallback is the file named 0.png.
                    string skillIcon = LuaUtil.SkillFragRelativeSkillIcon(Data.RewardKey);
                    Sprite sp = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/{0}.png", skillIcon));
                    if (!sp)
                    {
                        sp = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/unpackedimages/skillicon/{0}.png", 0));
                    }
                    RewardBox.sprite = sp;
                }

                if (SkillFragImg != null)
                {
                    // The fragment marker is the only difference from a SkillCard display apart
                    // from the icon source.
                    SkillFragImg.SetActive(true);
                }

                if (SkillQualityImg != null)
                {
                    SkillQualityImg.gameObject.SetActive(true);
                    // The frame follows the level of the skill the fragment belongs to, found
                    // through SkillFragRelativeSkill.
                    int lvl = (int)LuaUtil.SkillLevelById((UInt32)LuaUtil.SkillFragRelativeSkill(Data.RewardKey));
                    SkillQualityImg.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fblobby/res/images/skill/ui_skill_frame_0{0}1.png", lvl));
                }

                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }
                break;
            case REWARDTYPE.MonthCard:
                if (RewardBox != null)
                {
                    RewardBox.gameObject.SetActive(true);
                    // The key is prefixed with 0 in the file name, so key 2 loads
                    // ui_icon_Skilltank_02.png.
                    RewardBox.sprite = AssetBundleLoader.LoadSprite(string.Format("Assets/FBLobby/Res/Images/MonthCard/ui_icon_Skilltank_0{0}.png", Data.RewardKey));
                }


                if (RewardCountLabel != null)
                {
                    RewardCountLabel.gameObject.SetActive(true);

                    if (showName)
                    {
                        RewardCountLabel.text = GetRewardNameByType(Data) + "\nX " + Data.RewardValue.ToString();
                    }
                    else
                    {
                        RewardCountLabel.text = "x " + Data.RewardValue.ToString();
                    }
                }

                break;
            default:
                // Types with no case show only the RewardDefault placeholder next to the
                // background, and keep the previous des.
                if (RewardDefault != null)
                {
                    RewardDefault.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Uses the first object of a loaded batch as RewardBox's sprite. An empty array changes
    /// nothing, and a first object that is not a Sprite sets the sprite to null through the as
    /// cast.
    /// </summary>
    private void LoadDoubleEXP(UnityEngine.Object[] objs)
    {
        if (objs.Length == 0)
        {
            return;
        }

        if (RewardBox != null)
        {
            RewardBox.sprite = objs[0] as Sprite;
        }
    }

    /// <summary>
    /// Shows or hides every optional child at once. Long-press handlers on RewardCharacter and
    /// RewardBox are switched off for either value, so code that wants them must enable them after
    /// SetData. obj_assist and RewardName are not handled here.
    /// </summary>
    private void SetAllObjActive(bool value)
    {
        if (RewardCharacter != null)
        {
            LongPressOrClickForLua longPress = RewardCharacter.GetComponent<LongPressOrClickForLua>();
            if (longPress != null && longPress.enabled)
            {
                longPress.enabled = false;
            }
            RewardCharacter.gameObject.SetActive(value);
        }

        if (RewardBox != null)
        {
            LongPressOrClickForLua longPress = RewardBox.GetComponent<LongPressOrClickForLua>();
            if (longPress != null && longPress.enabled)
            {
                longPress.enabled = false;
            }
            RewardBox.gameObject.SetActive(value);
        }

        if (fragmentObj != null)
        {
            // fragmentObj is already a GameObject; its gameObject property returns the same
            // object.
            fragmentObj.gameObject.SetActive(value);
        }

        if (RewardDefault != null)
        {
            RewardDefault.gameObject.SetActive(value);
        }

        if (RewardCountLabel != null)
        {
            RewardCountLabel.gameObject.SetActive(value);
        }

        if (RewardDefault != null)
        {
            RewardDefault.gameObject.SetActive(value);
        }

        if (null != doubleObj)
        {
            doubleObj.SetActive(value);
        }

        if (null != trainBookPosImg)
        {
            trainBookPosImg.gameObject.SetActive(value);
        }

        if (TrainBook != null)
        {
            TrainBook.gameObject.SetActive(value);
        }

        if (GTitleImg != null)
        {
            GTitleImg.gameObject.SetActive(value);
        }

        if (BG != null)
        {
            BG.SetActive(value);
        }

        if (SkillQualityImg != null)
        {
            SkillQualityImg.gameObject.SetActive(value);
        }

        if (rewardAchieveNameObj != null)
        {
            // Only ever turned off, whatever value is passed, so nothing in this component shows
            // it again.
            if (rewardAchieveNameObj.activeSelf)
            {
                rewardAchieveNameObj.SetActive(false);
            }
        }


        if (SkillFragImg != null)
        {
            SkillFragImg.SetActive(value);
        }

    }

    /// <summary>
    /// Maps a reward type to an icon file name without folder or extension. TrainBook, Active and
    /// every type not listed give an empty string.
    /// </summary>
    private string LoadRewardIcon(REWARDTYPE type)
    {
        string str = string.Empty;

        switch (type)
        {
            case REWARDTYPE.CASH:
                str = "diamondMoneyIcon_01";
                break;
            case REWARDTYPE.GameCoin:
                str = "GameCoin";
                break;
            case REWARDTYPE.COIN:
                str = "goldMoneyIcon_01";
                break;
            case REWARDTYPE.NAMECARD:
                str = "Shop_Icon_Name_0";
                break;
            case REWARDTYPE.EXPBOOK:
                str = "Player_Exp_Icon_";
                break;
            case REWARDTYPE.TrainBook:
                break;
            case REWARDTYPE.Active:
                str = string.Empty;
                break;
            case REWARDTYPE.PlayerFrag:
                str = "Icon_Box_0";
                break;
            case REWARDTYPE.SkinFrag:
                str = "Icon_Box_0";
                break;
        }


        return str;
    }

    /// <summary>
    /// Maps rune types 1, 2 and 3 to their icon names; any other type returns an empty string.
    /// </summary>
    private string LoadRuneIcon(int type)
    {
        string str = string.Empty;
        switch (type)
        {
            case 1:
                str = "f_03";
                break;
            case 2:
                str = "f_04";
                break;
            case 3:
                str = "f_05";
                break;
        }
        return str;
    }

    /// <summary>
    /// Localized display name per type, used by UpdateUI for the two-line labels. Listed types with
    /// an empty case and all unlisted types return an empty string, so such a label then starts
    /// with a newline.
    /// </summary>
    public string GetRewardNameByType(RewardData data)
    {
        string str = string.Empty;
        switch (data.RewardType)
        {
            case REWARDTYPE.NONE:
                break;
            case REWARDTYPE.COIN:
                str = LocalizationManager.GetTranslation("SHOPINFO3");
                break;
            // Names come from translation keys built from a prefix and the key, so key 12 looks up
            // "playername_12".
            case REWARDTYPE.CHARACTER:
                str = LocalizationManager.GetTranslation("playername_" + data.RewardKey);
                break;
            case REWARDTYPE.SKIN:
                str = LocalizationManager.GetTranslation("skinname_" + data.RewardKey);
                break;
            case REWARDTYPE.RUNE:
                break;
            case REWARDTYPE.BOX:
                break;
            case REWARDTYPE.CASH:
                str = LocalizationManager.GetTranslation("SHOPINFO4");
                break;
            case REWARDTYPE.GameCoin:
                str = LocalizationManager.GetTranslation("SHOPINFO34");
                break;
            case REWARDTYPE.COACH:
                // Coach names append the key without an underscore, so key 4 looks up
                // "COACHNAME4".
                str = LocalizationManager.GetTranslation("COACHNAME" + data.RewardKey);
                break;
            case REWARDTYPE.COACHFRAG:
                break;
            case REWARDTYPE.ASSIST:
                break;
            case REWARDTYPE.CHALLENGECOIN:
                break;
            case REWARDTYPE.NAMECARD:
                break;
            case REWARDTYPE.Active:
                str = "任务活跃点";
                break;
            case REWARDTYPE.DOUBLE_COIN:
                str = "双倍烈火币卡";
                break;
            case REWARDTYPE.DOUBLE_EXP:
                str = "双倍经验卡";
                break;
            case REWARDTYPE.Crest:
                str = "徽章";
                break;
            case REWARDTYPE.EXPBOOK:
                // Only EXPBOOK keys 1 to 3 have names; any other key gives an empty string.
                if (data.RewardKey == 1)
                {
                    str = CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO20"));
                }
                else if (data.RewardKey == 2)
                {
                    str = CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO21"));
                }
                else if (data.RewardKey == 3)
                {
                    str = CommonFunc.ReadStringHandle(LocalizationManager.GetTranslation("SHOPINFO22"));
                }

                break;
            case REWARDTYPE.JingDongCard:
                str = "京东卡";
                break;
            case REWARDTYPE.iPhoneX:
                str = "iPhoneX";
                break;
            case REWARDTYPE.GTitle:
                str = LocalizationManager.GetTranslation("Gtitle");
                break;
            case REWARDTYPE.MonthCard:
                // Month cards take their name from a description key, so key 2 looks up
                // "MonthCardDesc2".
                str = LocalizationManager.GetTranslation("MonthCardDesc" + data.RewardKey);
                break;
            default:
                break;
        }

        return str;
    }

    /// <summary>
    /// Static counterpart that needs no component but covers fewer types. Active, Crest, EXPBOOK,
    /// GTitle, MonthCard and the other types outside its cases give an empty string.
    /// </summary>
    public static string GetRewardNameByRewardData(RewardData data)
    {
        string str = string.Empty;
        switch (data.RewardType)
        {
            case REWARDTYPE.NONE:
                break;
            case REWARDTYPE.COIN:
                str = LocalizationManager.GetTranslation("SHOPINFO3");
                break;
            case REWARDTYPE.CHARACTER:
                str = LocalizationManager.GetTranslation("playername_" + data.RewardKey);
                break;
            case REWARDTYPE.SKIN:
                // Only the key modulo 1000 names the skin: key 12003 looks up "skinname_3", while
                // the instance method would use "skinname_12003".
                str = LocalizationManager.GetTranslation("skinname_" + data.RewardKey % 1000);
                break;
            case REWARDTYPE.RUNE:
                break;
            case REWARDTYPE.BOX:
                break;
            case REWARDTYPE.CASH:
                str = LocalizationManager.GetTranslation("SHOPINFO4");
                break;
            case REWARDTYPE.GameCoin:
                str = LocalizationManager.GetTranslation("SHOPINFO34");
                break;
            case REWARDTYPE.COACH:
                str = LocalizationManager.GetTranslation("COACHNAME" + data.RewardKey);
                break;
            case REWARDTYPE.COACHFRAG:
                break;
            case REWARDTYPE.ASSIST:
                break;
            case REWARDTYPE.CHALLENGECOIN:
                break;
            case REWARDTYPE.NAMECARD:
                break;
            case REWARDTYPE.Active:
                break;
            case REWARDTYPE.DOUBLE_COIN:
                str = "双倍烈火币卡";
                break;
            case REWARDTYPE.DOUBLE_EXP:
                str = "双倍经验卡";
                break;
            default:
                break;
        }

        return str;
    }

    public void OnLongPress()
    {
    }

    public void OnPressUp()
    {
    }
}
