/*
 * Shows one rune slot of type 1 to 3, with lock, add, background and rune-icon images. SetData
 * stores the slot data and type. UpdateUI clears the rune, shows the add marker once the player's
 * level reaches the slot's level, and loads the type's sprites. SetRuneData then lays an equipped
 * rune on top. A click routes by state: an unlocked slot with a rune opens RuneInfo, an unlocked
 * empty slot records its position and type in FBGameRune and opens the list for RightRuneSlot to
 * equip from, and a locked slot shows its open level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// 符文槽物体脚本
/// </summary>
public class RuneSlot : MonoBehaviour, IPointerClickHandler {

    //锁物体
    public Image lockImage;

    //符文图标
    public Image runeIcon;

    //加号物体
    public GameObject addObj;

    //符文背景图；
    public Image runeBGimg;

    private RuneSlotData data;
    private int curType;
    private RuneData runeData;

    public void SetData(RuneSlotData data_ ,int type) {

        data = data_;
        curType = type;
        UpdateUI();
    }

    //更新UI
    public void UpdateUI() {
        SetDataEmpty();
        // Unlocks when the player's level is at least the slot level; for example, player level 12
        // against slot level 10 hides the lock and shows the add marker.
        if (UsersDataManager.instance.playUserData.level >= data.level) {
            lockImage.gameObject.SetActive(false);
            addObj.SetActive(true);
        }
        SetRuneBg(curType);
    }
    //设置符文背景
    public void SetRuneBg(int curtype){

        // Sprite names are chosen from the curType field; a type outside 1 to 3 leaves both names
        // empty.
        string icon_bg_name = string.Empty;

        string lock_icon_name = string.Empty;

        switch (curType) {
            case 1:
                {
                    icon_bg_name = "f_080";
                    lock_icon_name = "f_060";
                }
                break;
            case 2:
                {
                    icon_bg_name = "f_082";
                    lock_icon_name = "f_061";
                }
                break;
            case 3:
                {
                    icon_bg_name = "f_081";
                    lock_icon_name = "f_062";
                }
                break;
        }

        runeBGimg.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/runeicon/" + icon_bg_name + ".png", true);
        lockImage.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/runeicon/" + lock_icon_name + ".png");
    }

    public void SetRuneData(RuneData runeData_) {
        runeData = runeData_;
        // A null rune leaves the slot as SetDataEmpty left it.
        if (runeData != null) {
            runeIcon.gameObject.SetActive(true);
            // The add marker and the rune icon are shown one at a time.
            addObj.SetActive(false);

            string frame_name = string.Empty;
            switch(runeData.type){
                case 1:
                    frame_name = "f_03";
                break;
                case 2:
                    frame_name = "f_04";
                break;
                case 3:
                    frame_name = "f_05";
                break;
            }

            runeIcon.overrideSprite = AssetBundleLoader.LoadSprite("assets/fblobby/res2/images/runeicon/" + frame_name + ".png");

        } 
    }

    public void SetDataEmpty() {
        runeIcon.gameObject.SetActive(false);
        addObj.SetActive(false);
        runeData = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {

        // Uses the same level test as UpdateUI, so clicks match what is drawn.
        if (UsersDataManager.instance.playUserData.level >= data.level) {
            if (runeData != null) {
                FBGameRune.instance.runeInfo.SetData(runeData, this);
            } else {
                // Position and type are stored before ShowRuneList runs; RightRuneSlot later reads
                // curRunePosition to equip there.
                FBGameRune.instance.curRunePosition = data.pos;
                FBGameRune.instance.curRuneType = curType;
                FBGameRune.instance.ShowRuneList();
                FBGameRune.instance.runeListObj.SetActive(true);
                FBGameRune.instance.runeInfo.gameObject.SetActive(false);
            }

        } else {
            // The level shown comes from RuneDataManager's open lists for this type and position,
            // and is 0 when no entry matches.
            FEPOPWindowUI.instance.ShowOk(string.Format(I2.Loc.LocalizationManager.GetTranslation("RUNEINFO1"), 
                RuneDataManager.instance.GetNextSlotOpenLevel(curType,data.pos)), base.gameObject);
        }
    }

    /// <summary>
    /// Exposes the slot data given to SetData.
    /// </summary>
    public RuneSlotData GetData() {
        return data;
    }
}
