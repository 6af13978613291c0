/*
 * Keeps a UI element (a name tag and an AI-control label) positioned over one Character, and shows
 * or hides that label. SetCharacter binds the character, passes it to the name tag and hides the
 * AI label. FixedUpdate then copies the character's position plus offset to this transform on each
 * physics step. Each method first checks two static Lua functions: a set m_Hook_ function runs
 * instead of the C# body, while a set m_Fix_ function runs first and the C# body still follows.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{
    public class UICharacter : MonoBehaviour
    {
        /// <summary>
        /// Null until SetCharacter is called; while it is null, FixedUpdate switches this object
        /// off.
        /// </summary>
        Character character;

        public UINametagPlay nametag;
        public string m_StrShootRate;  //シュート確率のテキスト

        /// <summary>
        /// World-space offset added to the character's position, e.g. (0, 2, 0) places the element
        /// two units above it.
        /// </summary>
        public Vector3 offset = Vector3.zero;

        public Text aiControlText;
        /// <summary>
        /// When false, SetAIControl leaves the label untouched and still reports success.
        /// </summary>
        private bool isShowAIControlHeadup = true;

        void FixedUpdate()
        {
            if (m_Hook_FixedUpdate != null)
            {
                m_Hook_FixedUpdate.Call(this);
                return;
            }

            if (m_Fix_FixedUpdate != null)
            {
                m_Fix_FixedUpdate.Call(this);
            }

            // Deactivating the object also stops FixedUpdate, so it stays hidden until something
            // reactivates it.
            if (character == null)
            {
                gameObject.SetActive(false);
                return;
            }

            Vector3 position = character.transform.position;
            position += offset;
            transform.position = position;
        }
		
        public void SetCharacter(Character _character)
        {
            if(m_Hook_SetCharacter != null)
            {
                m_Hook_SetCharacter.Call(this, _character);
                return;
            }

            if (m_Fix_SetCharacter != null)
            {
                m_Fix_SetCharacter.Call(this, _character);
            }

            character = _character;
            nametag.SetCharacter(character);
            // A newly bound character starts with the AI label hidden.
            SetAIControl(false);
        }
		
        public bool IsChararcter(uint charID)
        {
            if(m_Hook_IsChararcter != null)
            {
                // The first value of the Lua result is converted to bool, and the C# comparison is
                // skipped.
                return Convert.ToBoolean(m_Hook_IsChararcter.Call(this, charID)[0]);
            }

            if (m_Fix_IsChararcter != null)
            {
                m_Fix_IsChararcter.Call(this, charID);
            }

            if (character != null)
            {
                return character.charID == charID;
            }

            return false;
        }
		
        public bool SetAIControl(bool enable)
        {
            if(m_Hook_SetAIControl != null)
            {
                return Convert.ToBoolean(m_Hook_SetAIControl.Call(this, enable)[0]);
            }

            if (m_Fix_SetAIControl != null)
            {
                m_Fix_SetAIControl.Call(this, enable);
            }

            // Returns true without touching the label while the headup is turned off, and false
            // only when no label is assigned.
            if (!isShowAIControlHeadup)
                return true;
            if (aiControlText == null)
                return false;
            // SetActive is called only when the state actually changes.
            if (aiControlText.gameObject.activeSelf != enable)
                aiControlText.gameObject.SetActive(enable);

            return true;

        }

        public void SetShowAIControlHeadup(bool enable)
        {
            if(m_Hook_SetShowAIControlHeadup != null)
            {
                m_Hook_SetShowAIControlHeadup.Call(this, enable);
                return;
            }

            if (m_Fix_SetShowAIControlHeadup != null)
            {
                m_Fix_SetShowAIControlHeadup.Call(this, enable);
            }

            // Only later SetAIControl calls read this flag; a label that is already shown stays
            // shown.
            isShowAIControlHeadup = enable;
        }

        #region Auto Generated Code

        public UICharacter() : base() { }

        private static LuaInterface.LuaFunction m_Hook_FixedUpdate = null;
        private static LuaInterface.LuaFunction m_Fix_FixedUpdate = null;
        private static LuaInterface.LuaFunction m_Hook_SetCharacter = null;
        private static LuaInterface.LuaFunction m_Fix_SetCharacter = null;
        private static LuaInterface.LuaFunction m_Hook_IsChararcter = null;
        private static LuaInterface.LuaFunction m_Fix_IsChararcter = null;
        private static LuaInterface.LuaFunction m_Hook_SetAIControl = null;
        private static LuaInterface.LuaFunction m_Fix_SetAIControl = null;
        private static LuaInterface.LuaFunction m_Hook_SetShowAIControlHeadup = null;
        private static LuaInterface.LuaFunction m_Fix_SetShowAIControlHeadup = null;


        #endregion
    }
}
