/*
 * One objective marker whose image reflects an achievement state. UpdateProgress stores the state,
 * and UpdateUI then swaps mainImage's sprite to the default, fail or complete sprite. Every method
 * first consults a static Lua hook that can replace its body, or a fix that runs before it.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    public class UIBasicTrainingTaskItem : MonoBehaviour
    {
        /// <summary>
        /// None is the enum's default value, so the achievement field holds it until UpdateProgress
        /// first runs.
        /// </summary>
        public enum Achievement
        {
            None,
            Fail,
            Success
        }

        private Achievement achievement;

        public Image mainImage;
        public Sprite defaultSprite;
        public Sprite failSprite;
        public Sprite completeSprite;

        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize = null;
        private static LuaFunction m_Hook_UpdateProgress = null;
        private static LuaFunction m_Fix_UpdateProgress = null;
        private static LuaFunction m_Hook_UpdateUI = null;
        private static LuaFunction m_Fix_UpdateUI = null;


        public bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                // The hook's first return value is converted with Convert.ToBoolean; without a
                // hook the method always returns true.
                return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }
            else
            {
                if (m_Fix_Initialize != null)
                {
                    m_Fix_Initialize.Call(this);
                }
            }

            return true;
        }


        public void UpdateProgress(Achievement achievement)
        {
            if (m_Hook_UpdateProgress != null)
            {
                m_Hook_UpdateProgress.Call(this, achievement);
                return;
            }
            else
            {
                if (m_Fix_UpdateProgress != null)
                {
                    m_Fix_UpdateProgress.Call(this, achievement);
                }
            }

            // UpdateUI reads the stored field rather than the argument, so the field is set before
            // the redraw.
            this.achievement = achievement;
            UpdateUI();
        }

        private void UpdateUI()
        {
            if (m_Hook_UpdateUI != null)
            {
                m_Hook_UpdateUI.Call(this);
                return;
            }
            else
            {
                if (m_Fix_UpdateUI != null)
                {
                    m_Fix_UpdateUI.Call(this);
                }
            }

            // Each defined state maps to one sprite, and a value outside the enum leaves the
            // current sprite in place.
            switch (achievement)
            {
                case Achievement.None:
                    mainImage.sprite = defaultSprite;
                    break;
                case Achievement.Fail:
                    mainImage.sprite = failSprite;
                    break;
                case Achievement.Success:
                    mainImage.sprite = completeSprite;
                    break;
                default:
                    break;
            }
        }
    }
}
