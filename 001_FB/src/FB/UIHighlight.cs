/*
 * Shows the highlight-replay banner for one section: the character's position icon, portrait,
 * nickname, an MVP icon and localized text for the highlight type, followed by a restarted fade-in
 * animation. Initialize hides the banner and caches the navigation Animator. DelayedUpdateUI shows
 * the banner with navigation hidden, waits, then calls UpdateUI to fill and reveal it. SetUI picks
 * between the return and skip buttons depending on whether a highlight is playing. The Lua hook
 * pairs work as in UIGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

namespace FB {
    public class UIHighlight : MonoBehaviour
    {
        [Header("Component")]
        public Text highlightTypeText;
        public Text userNameText;
        public Image positionImage;
        public Image Portrait;
        public GameObject MvpIcon;

        public GameObject navigation;
        Animator navigationAnimator;

        public GameObject returnBtn;
        public GameObject skipBtn;

        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_SetUI;
        private static LuaFunction m_Fix_SetUI;

        /// <summary>
        /// Hashed once per instance so that UpdateUI can restart the state without a string lookup.
        /// </summary>
        int fadeInAnimHash = Animator.StringToHash("highlightNavigationAni_00");
        [SerializeField]
        public float fadeInDelay = 0.1f;

        public bool Initialize()
        {
            if (m_Hook_Initialize != null)
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
            if (m_Fix_Initialize != null)
                m_Fix_Initialize.Call(new object[] { this });

            this.gameObject.SetActive(false);

            if (navigation != null)
            {
                navigationAnimator = navigation.GetComponent<Animator>();
            }

            return true;
        }

        public void SetUI()
        {
            if (m_Hook_SetUI != null)
            {
                m_Hook_SetUI.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetUI != null)
                m_Fix_SetUI.Call(new object[] { this });

            bool isHighlight = ReplayManager.IsHighlight();

            if (returnBtn != null)
            {
                returnBtn.SetActive(isHighlight == false);
            }

            if (skipBtn != null)
            {
                skipBtn.SetActive(isHighlight == true);
            }
        }

        /// <summary>
        /// Waits fadeInDelay plus addi_delay; for example, 0.1 + 0.5 = 0.6 s before the banner
        /// fills in. Navigation stays hidden during the wait so stale content is not shown.
        /// </summary>
        public void DelayedUpdateUI(ReplayManager.HighlightData.Section section, bool isMvp, float addi_delay )
        {
            if (navigation == null) return;

            this.gameObject.SetActive(true);

            navigation.SetActive(false);
            float delay = this.fadeInDelay + addi_delay;
            this.StartCoroutine( _delayedUpdateUI( section, isMvp, delay ) );
        }

        IEnumerator _delayedUpdateUI( ReplayManager.HighlightData.Section section, bool isMvp, float delay )
        {
            yield return new WaitForSeconds(delay);
            this.UpdateUI(section, isMvp);
        }

        /// <summary>
        /// Returns before revealing navigation if the character is not found, so a banner hidden by
        /// DelayedUpdateUI stays hidden.
        /// </summary>
        public void UpdateUI(ReplayManager.HighlightData.Section section, bool isMvp)
        {
            Character character = Character.GetByID(section.charID);
            if (character == null)
                return;
            if (navigation == null) return;

            if(Singleton<SoundManager>.Instance != null)
                Singleton<SoundManager>.Instance.PlaySFX("RewindEffectSound");

            if (positionImage != null)
            {
                positionImage.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/common/MetalUI/Position_{0}.png", character.table.positionStr));
            }

            if (Portrait != null)
            {
                // The portrait file is named from the table id plus 1000; for example, id 7 loads
                // Player_1007.png.
                Portrait.sprite = AssetBundleLoader.LoadSprite(string.Format("assets/fbshare/images/headicon/Player_{0}.png", 1000 + character.table.id));
            }

            if (userNameText != null)
            {
                userNameText.text = character.nickName;
            }

            if (MvpIcon != null)
            {
                MvpIcon.SetActive(isMvp);
            }

            HighlightTextTable.Row row = HighlightTextTable.Find_enumIndex((int)section.type);
            if (row != null && highlightTypeText != null)
                highlightTypeText.text = Localization.Localize(row.text);

            navigation.SetActive(true);   

            if (navigationAnimator != null)
            {
                navigationAnimator.enabled = true;
                // Playing from layer 0 at normalized time 0 restarts the fade-in on each section,
                // even if it is already playing.
                navigationAnimator.Play(fadeInAnimHash, 0, 0);
            }
        }
    }
}
