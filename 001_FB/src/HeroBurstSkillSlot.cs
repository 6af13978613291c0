/*
 * Shows a character's burst skill name and an energy gauge.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeroBurstSkillSlot : MonoBehaviour {
    public Image burstSkillIcon;
    public Text burstSkillName;
    public Image burstCostEnergyImage;
    private CharacterData data;
    public void SetData(CharacterData data_) {
        data = data_;
        UpdateUI();
    }
    private void UpdateUI() {
        burstSkillName.text = data.burstSkill;
        // Integer Random.Range excludes 5, so the level is 1 to 4; for example 3 gives a fill of
        // 0.75.
        int costEnergyLevel = Random.Range(1, 5);
        burstCostEnergyImage.fillAmount = costEnergyLevel / 4.0f;
    }
}
