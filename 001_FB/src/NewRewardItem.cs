/*
 * Fills a reward slot from a RewardData and reacts to presses on it. SetData attaches a pooled
 * icon effect under the effect transform and lets the base RewardItem fill its widgets. It then
 * writes count and name text whose form depends on the reward type, resolving ITEM rewards through
 * the backpack table and crests through a Lua config call. The data and EnumRewardType given there
 * are kept in fields that OnPointerDown and ShowTipUIByRewardType read later, so a press does
 * nothing useful before SetData has run. OnPointerUp closes the tooltip, and OnDisable returns the
 * effect to the pool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewRewardItem:RewardItem,IPointerDownHandler,IPointerUpHandler
{
    /// <summary>
    /// When true, a press first invokes clickEvent, and CHARACTER or SKIN rewards with param 0 open
    /// the character screen; when false, a press only shows the reward tip.
    /// </summary>
    public bool isShowClickEvent = false;
    /// <summary>
    /// Chosen by the caller of SetData and stored in rewardType, which ShowTipUIByRewardType
    /// switches on.
    /// </summary>
    public enum EnumRewardType
    {
        None,
        ActivityType,
        ShowType,
        NewRewardType,
    }
    /// <summary>
    /// Count and name each have two text widgets. Every SetData path activates whichever of them
    /// are assigned before writing, so a slot left hidden by earlier use becomes visible again.
    /// </summary>
    public UnityEngine.UI.Text RewardCountOutlineLabel;
    public UnityEngine.UI.Text RewardCountMeshUGUILabel;
    public UnityEngine.UI.Text RewardNameOutlineLabel;
    public UnityEngine.UI.Text RewardNameMeshUGUILabel;
    
    public Image img_Tag;
    /// <summary>
    /// Parent under which SetData finds or spawns the icon effect; when null, no effect is created
    /// and obj_effect keeps whatever it held.
    /// </summary>
    public Transform effect;
    [HideInInspector]
    public UnityEngine.Events.UnityEvent clickEvent;
    /// <summary>
    /// Last data given to SetData; while it is null, presses neither invoke clickEvent nor show a
    /// tip.
    /// </summary>
    private RewardData reward;
    private bool isClick;
    private EnumRewardType rewardType;

    /// <summary>
    /// Effect instance that SetData shows or hides and that OnDisable hands back to the pool.
    /// </summary>
    private GameObject obj_effect;

    /// <summary>
    /// Static, so one Lua function serves every instance. When the hook is set it replaces the
    /// whole press handling; the fix function instead runs first and the C# handling then
    /// continues.
    /// </summary>
    private static LuaInterface.LuaFunction m_Fix_OnPointerDown;
    private static LuaInterface.LuaFunction m_Hook_OnPointerDown = null;

    /// <summary>
    /// Order matters here: the effect is prepared, the base overload fills the slot, generic count
    /// and name text is written, and then one branch per reward type overwrites what that type
    /// shows differently. Any label a branch never assigns keeps the generic text.
    /// </summary>
    public void SetData(RewardData data, EnumRewardType type = EnumRewardType.None, int scale = 45, bool ShowEffect = true)
    {
        if (effect != null)
        {
            // Reuses an effect already placed as a child named FX_Reward_Icon; otherwise one is
            // taken from the object pool under effect.
            if (effect.Find("FX_Reward_Icon") != null)
            {
                obj_effect = effect.Find("FX_Reward_Icon").gameObject;
            }
            else
            {
                GameObject game = AssetBundleLoader.LoadPrefab("assets/fbshare/ui_effect/prefab/FX_Reward_Icon.prefab");
                obj_effect = SingletonMono<ObjectPool>.Instance.Spawn(game, effect);
                // If the pool gives nothing back, a fresh copy is instantiated and parented by
                // hand, with zero local position and unit scale so it sits on the slot.
                if (obj_effect == null)
                {
                    obj_effect = UnityEngine.Object.Instantiate(AssetBundleLoader.LoadPrefab("assets/fbshare/ui_effect/prefab/FX_Reward_Icon.prefab"));
                    obj_effect.transform.SetParent(effect);
                    obj_effect.transform.localPosition = Vector3.zero;
                    obj_effect.transform.localScale = Vector3.one;
                }
            }
        }
        if (obj_effect != null)
        {
            // Applied on every call, including to a reused effect, so passing ShowEffect false
            // hides one left visible earlier.
            obj_effect.SetActive(ShowEffect);
        }
        // Stored before the base call so the press handlers see the same data that is displayed.
        reward = data;
        // The base RewardItem overload runs before everything below, so any label or sprite
        // written afterwards replaces what it set.
        SetData(data, false, null);
        if (RewardBox != null)
            RewardBox.transform.localScale = Vector3.one;
        rewardType = type;
        isClick = true;

        if (RewardCountMeshUGUILabel != null)
        {
            if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                RewardCountMeshUGUILabel.gameObject.SetActive(true);
            // N0 gives a whole number with the current culture's group separators; for example,
            // RewardValue 12500 shows as "x 12,500" in an English culture.
            RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
        }

        if (RewardCountOutlineLabel != null)
        {
            if (!RewardCountOutlineLabel.gameObject.activeSelf)
                RewardCountOutlineLabel.gameObject.SetActive(true);
            RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
        }

        if (RewardCountLabel != null)
        {
            RewardCountLabel.text = string.Format("x {0:N0}", reward.RewardValue);
        }

        if (RewardNameMeshUGUILabel != null)
        {
            if (!RewardNameMeshUGUILabel.gameObject.activeSelf)
                RewardNameMeshUGUILabel.gameObject.SetActive(true);
            // Default name from the data. The type branches below replace it for characters,
            // skins, resolved items, titles, month cards and crests.
            RewardNameMeshUGUILabel.text = data.Name;
        }

        if (RewardNameOutlineLabel != null)
        {
            if (!RewardNameOutlineLabel.gameObject.activeSelf)
                RewardNameOutlineLabel.gameObject.SetActive(true);
            RewardNameOutlineLabel.text = data.Name;
        }


        if (img_Tag != null)
        {
            // Hidden first so the tag only appears if SetRewardTag shows it for this data.
            img_Tag.gameObject.SetActive(false);
            data.SetRewardTag(img_Tag);
        }
        // CHARACTER and SKIN leave RewardCountLabel with the count written above and change only
        // the mesh and outline labels and the head icon.
        if (reward.RewardType == REWARDTYPE.CHARACTER)
        {
            if (RewardCountMeshUGUILabel != null)
            {
                if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                    RewardCountMeshUGUILabel.gameObject.SetActive(true);
                RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardCountOutlineLabel != null)
            {
                if (!RewardCountOutlineLabel.gameObject.activeSelf)
                    RewardCountOutlineLabel.gameObject.SetActive(true);
                RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardNameMeshUGUILabel != null)
            {
                if (!RewardNameMeshUGUILabel.gameObject.activeSelf)
                    RewardNameMeshUGUILabel.gameObject.SetActive(true);
                // The name comes from the localization key "playername_" plus the reward key; for
                // example, RewardKey 7 looks up "playername_7".
                RewardNameMeshUGUILabel.text = I2.Loc.LocalizationManager.GetTranslation("playername_" + reward.RewardKey);
            }
            if (RewardNameOutlineLabel != null)
            {
                if (!RewardNameOutlineLabel.gameObject.activeSelf)
                    RewardNameOutlineLabel.gameObject.SetActive(true);
                RewardNameOutlineLabel.text = I2.Loc.LocalizationManager.GetTranslation("playername_" + reward.RewardKey);
            }
            // The head icon uses the id of the skin whose playerID equals the reward key and whose
            // skinIndex is 1, not the key itself.
            if (RewardCharacter != null)
                RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", CharacterDataManager.skinList.Find(one => one.playerID == reward.RewardKey && one.skinIndex == 1).id));
        }
        else if (reward.RewardType == REWARDTYPE.SKIN)
        {
            if (RewardCountMeshUGUILabel != null)
            {
                if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                    RewardCountMeshUGUILabel.gameObject.SetActive(true);
                RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardCountOutlineLabel != null)
            {
                if (!RewardCountOutlineLabel.gameObject.activeSelf)
                    RewardCountOutlineLabel.gameObject.SetActive(true);
                RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardNameMeshUGUILabel != null)
            {
                if (!RewardNameMeshUGUILabel.gameObject.activeSelf)
                    RewardNameMeshUGUILabel.gameObject.SetActive(true);
                RewardNameMeshUGUILabel.text = I2.Loc.LocalizationManager.GetTranslation("skinname_" + reward.RewardKey);
            }
            if (RewardNameOutlineLabel != null)
            {
                if (!RewardNameOutlineLabel.gameObject.activeSelf)
                    RewardNameOutlineLabel.gameObject.SetActive(true);
                RewardNameOutlineLabel.text = I2.Loc.LocalizationManager.GetTranslation("skinname_" + reward.RewardKey);
            }
            // Unlike CHARACTER, the skin key is used directly as the icon number in the Player_
            // sprite path.
            if (RewardCharacter != null)
                RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", reward.RewardKey));
        }
        else if (data.RewardType == REWARDTYPE.ITEM)
        {
            // ITEM rewards are resolved through the backpack table; with no entry, the generic
            // text written above stays.
            BackPackData araReward = PublicGameData.GetBackpackDataByID(data.RewardKey);
            if (araReward != null)
            {
                StringJoiner name = string.Empty;
                // The backpack entry's own type decides the icon and name, following the CHARACTER
                // and SKIN rules but with the entry's key.
                if (araReward.RewardType == REWARDTYPE.CHARACTER)
                {
                    int id = CharacterDataManager.skinList.Find(one => one.playerID == araReward.RewardKey && one.skinIndex == 1).id;
                    RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", id));
                    name = I2.Loc.LocalizationManager.GetTranslation("playername_" + araReward.RewardKey);
                }
                else if (araReward.RewardType == REWARDTYPE.SKIN)
                {
                    RewardCharacter.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", araReward.RewardKey));
                    name = I2.Loc.LocalizationManager.GetTranslation("skinname_" + araReward.RewardKey);
                }
                else
                {
                    // Any other entry type shows the entry's icon in RewardBox and keeps the outer
                    // reward's own Name.
                    RewardBox.sprite = AssetBundleLoader.LoadSprite(araReward.icon);
                    name = reward.Name;
                }
                if (RewardCountMeshUGUILabel != null)
                {
                    if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                        RewardCountMeshUGUILabel.gameObject.SetActive(true);
                    // Counts here still come from the outer reward's RewardValue, not from the
                    // backpack entry.
                    RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", data.RewardValue);
                }
                if (RewardCountOutlineLabel != null)
                {
                    if (!RewardCountOutlineLabel.gameObject.activeSelf)
                        RewardCountOutlineLabel.gameObject.SetActive(true);
                    RewardCountOutlineLabel.text = string.Format("x {0:N0}", data.RewardValue);
                }
                if (RewardNameMeshUGUILabel != null)
                {
                    if (!RewardNameMeshUGUILabel.gameObject.activeSelf)
                        RewardNameMeshUGUILabel.gameObject.SetActive(true);
                    RewardNameMeshUGUILabel.text = name;
                }
                if (RewardNameOutlineLabel != null)
                {
                    if (!RewardNameOutlineLabel.gameObject.activeSelf)
                        RewardNameOutlineLabel.gameObject.SetActive(true);
                    RewardNameOutlineLabel.text = name;
                }
                if (RewardCountLabel != null)
                {
                    if (!RewardCountLabel.gameObject.activeSelf)
                        RewardCountLabel.gameObject.SetActive(true);
                    RewardCountLabel.text = string.Format("x {0:N0}", data.RewardValue);
                }
            }
        }
        else if (reward.RewardType == REWARDTYPE.RechargeCard)
        {
            // A zero value shows the LuckDraw translation in all three count labels instead of "x
            // 0"; the name labels keep data.Name.
            if (reward.RewardValue != 0)
            {
                if (RewardCountMeshUGUILabel != null)
                {
                    if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                        RewardCountMeshUGUILabel.gameObject.SetActive(true);
                    RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
                }
                if (RewardCountOutlineLabel != null)
                {
                    if (!RewardCountOutlineLabel.gameObject.activeSelf)
                        RewardCountOutlineLabel.gameObject.SetActive(true);
                    RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
                }
                if (RewardCountLabel != null)
                {
                    RewardCountLabel.text = string.Format("x {0:N0}", reward.RewardValue);
                }
            }
            else
            {
                if (RewardCountMeshUGUILabel != null)
                {
                    if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                        RewardCountMeshUGUILabel.gameObject.SetActive(true);
                    RewardCountMeshUGUILabel.text = I2.Loc.LocalizationManager.GetTranslation("LuckDraw");
                }
                if (RewardCountOutlineLabel != null)
                {
                    if (!RewardCountOutlineLabel.gameObject.activeSelf)
                        RewardCountOutlineLabel.gameObject.SetActive(true);
                    RewardCountOutlineLabel.text = I2.Loc.LocalizationManager.GetTranslation("LuckDraw");
                }
                if (RewardCountLabel != null)
                {
                    RewardCountLabel.text = I2.Loc.LocalizationManager.GetTranslation("LuckDraw");
                }
            }
        }
        else if (reward.RewardType == REWARDTYPE.GTitle)
        {
            // Titles keep the count only in the mesh and outline count labels; RewardCountLabel
            // gets the Gtitle translation, as the name labels do.
            if (RewardCountMeshUGUILabel != null)
            {
                if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                    RewardCountMeshUGUILabel.gameObject.SetActive(true);
                RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardCountOutlineLabel != null)
            {
                if (!RewardCountOutlineLabel.gameObject.activeSelf)
                    RewardCountOutlineLabel.gameObject.SetActive(true);
                RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardNameMeshUGUILabel != null)
            {
                if (!RewardNameMeshUGUILabel.gameObject.activeSelf)
                    RewardNameMeshUGUILabel.gameObject.SetActive(true);
                RewardNameMeshUGUILabel.text = I2.Loc.LocalizationManager.GetTranslation("Gtitle");
            }
            if (RewardNameOutlineLabel != null)
            {
                if (!RewardNameOutlineLabel.gameObject.activeSelf)
                    RewardNameOutlineLabel.gameObject.SetActive(true);
                RewardNameOutlineLabel.text = I2.Loc.LocalizationManager.GetTranslation("Gtitle");
            }
            if (RewardCountLabel != null)
            {
                if (!RewardCountLabel.gameObject.activeSelf)
                    RewardCountLabel.gameObject.SetActive(true);
                RewardCountLabel.text = I2.Loc.LocalizationManager.GetTranslation("Gtitle");
            }
        }
        else if (reward.RewardType == REWARDTYPE.MonthCard)
        {
            if (RewardCountMeshUGUILabel != null)
            {
                if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                    RewardCountMeshUGUILabel.gameObject.SetActive(true);
                RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardCountOutlineLabel != null)
            {
                if (!RewardCountOutlineLabel.gameObject.activeSelf)
                    RewardCountOutlineLabel.gameObject.SetActive(true);
                RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardNameMeshUGUILabel != null)
            {
                if (!RewardNameMeshUGUILabel.gameObject.activeSelf)
                    RewardNameMeshUGUILabel.gameObject.SetActive(true);
                // The key is "MonthCard" plus the reward key with no separator; for example,
                // RewardKey 2 looks up "MonthCard2".
                RewardNameMeshUGUILabel.text = I2.Loc.LocalizationManager.GetTranslation("MonthCard" + data.RewardKey);
            }
            if (RewardNameOutlineLabel != null)
            {
                if (!RewardNameOutlineLabel.gameObject.activeSelf)
                    RewardNameOutlineLabel.gameObject.SetActive(true);
                RewardNameOutlineLabel.text = I2.Loc.LocalizationManager.GetTranslation("MonthCard" + data.RewardKey);
            }
            if (RewardCountLabel != null)
            {
                if (!RewardCountLabel.gameObject.activeSelf)
                    RewardCountLabel.gameObject.SetActive(true);
                RewardCountLabel.text = I2.Loc.LocalizationManager.GetTranslation("MonthCard" + data.RewardKey);
            }
        }
        else if (reward.RewardType == REWARDTYPE.Crest)
        {
            if (RewardCountMeshUGUILabel != null)
            {
                if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                    RewardCountMeshUGUILabel.gameObject.SetActive(true);
                RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardCountOutlineLabel != null)
            {
                if (!RewardCountOutlineLabel.gameObject.activeSelf)
                    RewardCountOutlineLabel.gameObject.SetActive(true);
                RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }

            // Calls the Lua function GetCrestDataFromConfigById in HandleDataCommonCtrl with the
            // crest key and takes its first return value as a table. That table's name field is a
            // localization key used for both name labels and for RewardCountLabel.
            LuaInterface.LuaTable crestData = LuaFramework.Util.CallMethod("HandleDataCommonCtrl", "GetCrestDataFromConfigById", new object[] { reward.RewardKey })[0] as LuaInterface.LuaTable;

            if (RewardNameMeshUGUILabel != null)
            {
                if (!RewardNameMeshUGUILabel.gameObject.activeSelf)
                    RewardNameMeshUGUILabel.gameObject.SetActive(true);
                RewardNameMeshUGUILabel.text = I2.Loc.LocalizationManager.GetTranslation(crestData["name"].ToString());
            }
            if (RewardNameOutlineLabel != null)
            {
                if (!RewardNameOutlineLabel.gameObject.activeSelf)
                    RewardNameOutlineLabel.gameObject.SetActive(true);
                RewardNameOutlineLabel.text = I2.Loc.LocalizationManager.GetTranslation(crestData["name"].ToString());
            }
            if (RewardCountLabel != null)
            {
                if (!RewardCountLabel.gameObject.activeSelf)
                    RewardCountLabel.gameObject.SetActive(true);
                RewardCountLabel.text = I2.Loc.LocalizationManager.GetTranslation(crestData["name"].ToString());
            }
        }
        else
        {
            // Remaining types keep data.Name from above and show the count in all three count
            // labels.
            if (RewardCountMeshUGUILabel != null)
            {
                if (!RewardCountMeshUGUILabel.gameObject.activeSelf)
                    RewardCountMeshUGUILabel.gameObject.SetActive(true);
                RewardCountMeshUGUILabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardCountOutlineLabel != null)
            {
                if (!RewardCountOutlineLabel.gameObject.activeSelf)
                    RewardCountOutlineLabel.gameObject.SetActive(true);
                RewardCountOutlineLabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
            if (RewardNameMeshUGUILabel != null && !RewardNameMeshUGUILabel.gameObject.activeSelf)
                RewardNameMeshUGUILabel.gameObject.SetActive(true);
            if (RewardNameOutlineLabel != null && !RewardNameOutlineLabel.gameObject.activeSelf)
                RewardNameOutlineLabel.gameObject.SetActive(true);
            if (RewardCountLabel != null)
            {
                if (!RewardCountLabel.gameObject.activeSelf)
                    RewardCountLabel.gameObject.SetActive(true);
                RewardCountLabel.text = string.Format("x {0:N0}", reward.RewardValue);
            }
        }
    }

    /// <summary>
    /// Handling runs on pointer down rather than on click; OnPointerUp later closes the
    /// UGUIToolTip.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // A set hook takes over completely and returns before any C# handling.
        if (m_Hook_OnPointerDown != null)
        {
            m_Hook_OnPointerDown.Call(new object[] { this, eventData });
            return;
        }
        // A set fix function runs first, and handling then continues below.
        if (m_Fix_OnPointerDown != null)
        {
            m_Fix_OnPointerDown.Call(new object[] { this, eventData });
        }
        if (isShowClickEvent)
        {
            // With no data from SetData, the press is ignored in this path.
            if (reward == null)
                return;
            if (clickEvent != null)
            {
                // Listeners run before any navigation or tip for the reward.
                clickEvent.Invoke();
            }
            if (reward.RewardType == REWARDTYPE.CHARACTER)
            {
                // Both flags are set before either outcome, so they are raised even when a tip is
                // shown instead of the character screen.
                PublicDataManager.IsClickSlotEnterMyCharacter = true;
                PublicDataManager.IsShowActivity = true;
                // param 0 opens the character screen for the reward key; any other value only
                // shows a tip.
                if (reward.param == 0)
                    UIContextMgr.Push(new FEGameMyCharacterContext(reward.RewardKey), null, null);
                else
                    ShowTipUIByRewardType(reward.RewardType, eventData);
            }
            else if (reward.RewardType == REWARDTYPE.SKIN)
            {
                PublicDataManager.IsClickSlotEnterMyCharacter = true;
                PublicDataManager.IsShowActivity = true;
                if (reward.param == 0)
                    UIContextMgr.Push(new FEGameMyCharacterContext(reward.RewardKey), null, null);
                else
                    ShowTipUIByRewardType(reward.RewardType, eventData);
            }
            else if (reward.RewardType == REWARDTYPE.ITEM)
            {
                // An ITEM reward with no backpack entry shows the tip for the reward itself.
                BackPackData araReward = PublicGameData.GetBackpackDataByID(reward.RewardKey);
                if (araReward == null)
                    ShowTipUIByRewardType(reward.RewardType, eventData);
                else if (araReward.RewardType == REWARDTYPE.CHARACTER)
                {
                    // A backpack entry of type CHARACTER follows the same param rule with the
                    // entry's own key and param. Other entry types, SKIN included, only show a
                    // tip.
                    PublicDataManager.IsClickSlotEnterMyCharacter = true;
                    PublicDataManager.IsShowActivity = true;
                    if (araReward.param == 0)
                        UIContextMgr.Push(new FEGameMyCharacterContext(araReward.RewardKey), null, null);
                    else
                        ShowTipUIByRewardType(araReward.RewardType, eventData);
                }
                else
                {
                    ShowTipUIByRewardType(araReward.RewardType, eventData);
                }
            }
            else
            {
                ShowTipUIByRewardType(reward.RewardType, eventData);
            }
        }
        else if (reward != null)
        {
            // Without isShowClickEvent, a press only shows the tip, and only once SetData has
            // stored data.
            ShowTipUIByRewardType(reward.RewardType, eventData);
        }
    }

    /// <summary>
    /// Each case of the switch on the stored rewardType makes the same Utile.ShowRewardTip call
    /// with this transform, the stored reward and the press event.
    /// </summary>
    private void ShowTipUIByRewardType(REWARDTYPE type, PointerEventData eventData)
    {
        switch (rewardType)
        {
            case EnumRewardType.ActivityType:
                Utile.ShowRewardTip(transform, reward, eventData);
                break;
            case EnumRewardType.ShowType:
                Utile.ShowRewardTip(transform, reward, eventData);
                break;
            case EnumRewardType.NewRewardType:
                Utile.ShowRewardTip(transform, reward, eventData);
                break;
            default:
                Utile.ShowRewardTip(transform, reward, eventData);
                break;
        }
        
    }



    void OnDisable()
    {
        // Skipped while the application quits, so the pool singleton is not called during
        // shutdown.
        if (AppFacade.IsQuitting) return;
        // Returns the effect to the pool each time the slot is disabled; the next SetData looks it
        // up or spawns it again when effect is set.
        SingletonMono<ObjectPool>.Instance.Recycle(obj_effect);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Closes the UGUIToolTip singleton when the press is released, whatever the press did.
        UGUIToolTip.Instance.OnClose();
    }
    public void SetGray()
    {
        // Applies the shared WhiteBlackMaterial from UsersDataManager to the five images; SetNomal
        // undoes it.
        RewardCharacter.material = UsersDataManager.instance.WhiteBlackMaterial;
        RewardBox.material = UsersDataManager.instance.WhiteBlackMaterial;
        RewardDefault.material = UsersDataManager.instance.WhiteBlackMaterial;
        trainBookPosImg.material = UsersDataManager.instance.WhiteBlackMaterial;
        img_Tag.material = UsersDataManager.instance.WhiteBlackMaterial;
    }
    public void SetNomal()
    {
        // A null material makes each Graphic fall back to its default material, which undoes
        // SetGray.
        RewardCharacter.material = null;
        RewardBox.material = null;
        RewardDefault.material = null;
        trainBookPosImg.material = null;
        img_Tag.material = null;
    }
}
