/*
 * Shows one skill icon in the observer skill popup, either with the level marker that matches the
 * skill's level or with the fever-style marker. It keeps the skill ID and uses it to build
 * localization keys for the shared tooltip held by the owning skill popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace FB
{
    public class UIObserverPopupSkillSlot : MonoBehaviour
    {

        [Serializable]
        public struct SkillSlotStruct
        {
            public uint level;
            public GameObject gameObject;
        }

        public SkillSlotStruct[] skillSlots;
        public GameObject feverStyle;

        [Header("Skill Icon")]
        public Image skillIconImage;

        private uint skillID;

        [Header("Tool Tip")]
        public RectTransform rectTransform;
        public UIObserverPopupSkill popUpSkill;

        /// <summary>
        /// The format's {0} is filled with the skill ID, so skill 101 with the default format looks
        /// up the key SKILLNAME101.
        /// </summary>
        [Tooltip("로컬라이징 키 포맷을 입력하세요. 예를 들어 localization_{0}을 입력한 후 스킬을 클릭하면 포맷은 localization_스킬 번호입니다.")]
        public string titleFormat = "SKILLNAME{0}";
        public string contentFormat = "SKILLDESC{0}";

        private UGUIToolTip toolTip
        {
            get
            {
                return popUpSkill != null ? popUpSkill.toolTip : null;
            }
        }

        /// <summary>
        /// The fever-style display hides every level marker and shows only the fever marker.
        /// </summary>
        public void Initialize(Sprite sprite, uint id)
        {
            skillID = id;
            skillIconImage.sprite = sprite;
            for (int i = 0; i < skillSlots.Length; i++)
            {
                skillSlots[i].gameObject.SetActive(false);
            }
            feverStyle.SetActive(true);
        }

        /// <summary>
        /// Shows only the markers whose configured level equals the given level. If no entry
        /// matches, all markers stay hidden. The fever marker is hidden.
        /// </summary>
        public void Initialize(Sprite sprite, uint id, uint level)
        {
            skillID = id;
            skillIconImage.sprite = sprite;

            for (int i = 0; i < skillSlots.Length; i++)
            {
                bool value = skillSlots[i].level == level ? true : false;
                skillSlots[i].gameObject.SetActive(value);
            }

            feverStyle.SetActive(false);
        }

        /// <summary>
        /// Shows the localized name and description anchored to this slot's rectTransform. Does
        /// nothing if the owning popup is not set or has no tooltip.
        /// </summary>
        public void ShowToolTip()
        {
            if (toolTip != null)
            {
                toolTip.ShowToolTip(Localization.Localize(string.Format(titleFormat, skillID)), Localization.Localize(string.Format(contentFormat, skillID)), rectTransform);
            }
        }

    }
}
