/*
 * Shows one character's row in the skill popup: portrait, nickname, position icon and up to eight
 * skill slots. Initialize adds slots in a fixed order: active skills, then fever styles, then
 * equipped passives. Each slot is cloned from the template object, and the template is destroyed
 * once all slots exist.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace FB
{
    public class UIObserverPopupSkillElement : MonoBehaviour
    {

        private Dictionary<uint, UIObserverPopupSkillSlot> popupSkillElementDictionary = new Dictionary<uint, UIObserverPopupSkillSlot>();

        private const string POSITION_PATH = "Assets/FBGame/Res/UIResources/PositionIcons/position_{0}.png";

        private const string SKILL_PATH = "Assets/FBLobby/Res/UnpackedImages/SkillIcon/Skill_{0}.png";
        private const int MAX_SLOT = 8;

        public Image characterImage;
        public Text nickNameText;
        public Image positionImage;

        public GameObject original;
        public Transform parent;

        public Image targetImage;

        public void Initialize(Character character)
        {
            characterImage.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", 1000 + character.table.id));
            nickNameText.text = character.nickName;
            positionImage.sprite = AssetBundleLoader.LoadSprite(string.Format(POSITION_PATH, character.gamePosition.ToString()));

            // Related skills are skipped, so only skills with isRelated false get a slot.
            for (int i = 0; i < character.skillList.Count; i++)
            {
                var skillData = character.skillList[i];
                if (skillData.isRelated) continue;

                InstantiateSkillSlot(skillData.id, skillData.level);
            }

            // Fever styles are added without a level, so they use the fever-style display of the
            // slot.
            for (int i = 0; i < character.feverStyleList.Count; i++)
            {
                uint skillID = character.feverStyleList[i];
                InstantiateSkillSlot(skillID);
            }

            for (int i = 0; i < character.skill.equippedPassiveSkills.Count; i++)
            {
                uint skillID = character.skill.equippedPassiveSkills[i];
                // The passive ID 20000 is skipped entirely.
                if (skillID == 20000) continue;

                // A passive ID above 20000 carries its level as the amount above 20000, so 20003
                // gives level 3. An ID below 20000 gets level 1.
                uint skillLevel = skillID > 20000 ? skillID - 20000 : 1;
                InstantiateSkillSlot(skillID, skillLevel);
            }

            // The template is destroyed only after every slot is created. Any later
            // InstantiateSkillSlot call would find it null and create nothing.
            Destroy(original);
            original = null;

            SetTargetImage(character);

        }

        public void SetTargetImage(Character character)
        {
            if (GameManager.Instance.m_bMyObserverMode)
            {
                bool value = false;
                if (character == GameManager.Instance.ui.observer.mainObseverCharacter)
                {
                    value = true;
                }
                targetImage.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// The cap counts only tracked slots, so at most 8 are kept and any further skills are
        /// dropped. A skill ID that is already tracked makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private void InstantiateSkillSlot(uint skillID, uint skillLevel = 0)
        {

            if (popupSkillElementDictionary.Count >= MAX_SLOT) return;

            if (original != null)
            {
                GameObject go = GameObject.Instantiate(original) as GameObject;
                UIObserverPopupSkillSlot skillSlot = go.GetComponent<UIObserverPopupSkillSlot>();
                if (skillSlot != null)
                {
                    popupSkillElementDictionary.Add(skillID, skillSlot);
                    // If the icon sprite fails to load, the slot is still tracked and parented but
                    // is never initialized.
                    Sprite sprite = AssetBundleLoader.LoadAsset<Sprite>(string.Format(SKILL_PATH, skillID));
                    if (sprite != null)
                    {
                        // A level above 0 selects the level-marker display. Level 0, the default,
                        // selects the fever-style display.
                        if (skillLevel > 0)
                        {
                            skillSlot.Initialize(sprite, skillID, skillLevel);
                        } else
                        {
                            skillSlot.Initialize(sprite, skillID);
                        }
                    }
                }

                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
            }

        }

    }
}
