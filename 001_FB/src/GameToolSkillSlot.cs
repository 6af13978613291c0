/*
 * A scroll-list cell for one skill. It shows the localized name when a translation exists and the
 * raw name otherwise, marks itself when the skill ID is in FB_GameTool.EquipSkillList, and on
 * click passes the skill to FB_GameTool.OnClickSkillEquip.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UnityEngine.EventSystems;

public class GameToolSkillSlot : ScrollableCell, IPointerClickHandler 
{
    public Text skillName;
    public GameObject equipedObj;
    private SkillData data;

    private bool isEquiped;

    public override void ConfigureCellData()
    {
        if (dataObject == null)
            return;
        data = dataObject as SkillData;
        UpdateUI();
    }

    void UpdateUI()
    {
        string key = "SKILLNAME" + data.id;
        if (LocalizationManager.GetTranslation(key) != null)
        {
            skillName.text = LocalizationManager.GetTranslation(key);
        }
        else {
            this.skillName.text = data.name;
        }
        // The mark is set only when the cell is configured, so it shows the equipped set as it was
        // at the last list redraw.
        isEquiped = FB_GameTool.instance.EquipSkillList.ContainsKey(data.id);
        equipedObj.gameObject.SetActive(isEquiped);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        FB_GameTool.instance.OnClickSkillEquip(data);
    }
}
