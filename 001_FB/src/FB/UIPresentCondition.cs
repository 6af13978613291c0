/*
 * Shows a panel of the player's running stats, one row per label, with a row tinted by
 * highlightColor when its value went up since the last update. Initialze must run first: it builds
 * the rows from the item template, records the template's text colors, then hides the panel and
 * shows the combined button. UpdateCondition gets the player result once through the
 * PresentConditionManager on the GameManager UI, and then copies eight fields into rows 0 to 7 on
 * each call. SetPanelActive switches between the panel and the combined button, and SetButtonDown
 * sets a flag that stops the panel from being hidden. Every public method can be replaced or
 * preceded by a Lua function in a static field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{
    public class UIPresentCondition : MonoBehaviour
    {
        /// <summary>
        /// One displayed row: its label Text, its value Text, and the turn stamp that
        /// SetHighlightText compares with the current turn.
        /// </summary>
        struct ConditionStruct
        {
            public Text key;
            public Text value;
            public uint turn;
        }

        [Header("Components")]
        public GameObject leftPanel;
        public GameObject rightPanel;
        public GameObject item;
        public GameObject entire;
        public Button combinedButton;

        [Header("Data")]
        public string[] labels;

        /// <summary>
        /// Captured from the template row in CreateItem and restored whenever a row is not
        /// highlighted.
        /// </summary>
        private Color defaultKeyColor;
        private Color defaultValueColor;
        public Color highlightColor;

        /// <summary>
        /// Indexed in parallel with labels and resultValues, so all three must have the same
        /// length.
        /// </summary>
        ConditionStruct[] conditions;
        uint[] resultValues;
        PresentConditionManager presentConditionManager;
        /// <summary>
        /// Fetched on the first UpdateCondition that reaches it and kept afterwards, so later
        /// updates read the same result object.
        /// </summary>
        FBLobby2Game.PlayerResult playerResult;

        bool isInitialized = false;
        /// <summary>
        /// While true, SetPanelActive ignores requests to hide the panel.
        /// </summary>
        bool isButtonDown = false;

        private static LuaFunction m_Hook_Initialze = null;
        private static LuaFunction m_Fix_Initialze;
        private static LuaFunction m_Hook_CreateItem;
        private static LuaFunction m_Fix_CreateItem;
        private static LuaFunction m_Hook_UpdateCondition;
        private static LuaFunction m_Fix_UpdateCondition;
        private static LuaFunction m_Hook_SetPanelActive;
        private static LuaFunction m_Fix_SetPanelActive;
        private static LuaFunction m_Hook_SetHighlightText;
        private static LuaFunction m_Fix_SetHighlightText;
        private static LuaFunction m_Hook_SetButtonDown;
        private static LuaFunction m_Fix_SetButtonDown;

        uint currentTurn
        {
            get
            {
                return Singleton<GameManager>.Instance.state.turn;
            }
        }

        /// <summary>
        /// UpdateCondition, SetPanelActive and SetHighlightText do nothing until this has set
        /// isInitialized. Without a hook it always returns true.
        /// </summary>
        public bool Initialze()
        {
            if (m_Hook_Initialze != null)
            {
                return Convert.ToBoolean(m_Hook_Initialze.Call(new object[] { this })[0]);
            }
            if (m_Fix_Initialze != null)
            {
                m_Fix_Initialze.Call(new object[] { this });
            }

            CreateItem();

            this.isInitialized = true;


            // Sized to labels, yet UpdateCondition writes indexes 0 to 7 directly, so labels needs
            // at least eight entries.
            resultValues = new uint[labels.Length];
            for (int i = 0; i < resultValues.Length; ++i)
            {
                resultValues[i] = 0;
            }

            // The panel starts hidden with the combined button shown, the same pairing that
            // SetPanelActive(false) produces.
            this.gameObject.SetActive(false);
            this.combinedButton.gameObject.SetActive(true);

            return isInitialized;
        }

        void CreateItem()
        {
            if (m_Hook_CreateItem != null)
            {
                m_Hook_CreateItem.Call(new object[] { this });
                return;
            }
            if (m_Fix_CreateItem != null)
            {
                m_Fix_CreateItem.Call(new object[] { this });
            }
            // The template item becomes row 0. Its first two Text children, in
            // GetComponentsInChildren order, are taken as the label and the value.
            conditions = new ConditionStruct[labels.Length];
            Text[] texts = this.item.GetComponentsInChildren<Text>();
            texts[0].text = Localization.Localize(labels[0]);
            texts[1].text = "0";
            conditions[0].key = texts[0];
            conditions[0].value = texts[1];
            conditions[0].turn = 0;
            // The colors are read from the template before any highlighting, so they are the true
            // defaults.
            defaultKeyColor = texts[0].color;
            defaultValueColor = texts[1].color;

            for (int index = 1; index < labels.Length; ++index)
            {
                GameObject item = GameObject.Instantiate(this.item);
                GameObject panel = leftPanel;
                // Splits the rows by half the label count. With 8 labels, 8 / 2 = 4, so clones 1
                // to 3 go under leftPanel and clones 4 to 7 under rightPanel.
                if (index >= labels.Length / 2)
                {
                    panel = rightPanel;
                }

                item.transform.SetParent(panel.transform);
                item.transform.Reset();

                texts = item.GetComponentsInChildren<Text>();
                texts[0].text = Localization.Localize(labels[index]);
                texts[1].text = "0";
                conditions[index].key = texts[0];
                conditions[index].value = texts[1];
                conditions[index].turn = 0;
            }
        }

        public void UpdateCondition()
        {
            if (m_Hook_UpdateCondition != null)
            {
                m_Hook_UpdateCondition.Call(new object[] { this });
                return;
            }
            if (m_Fix_UpdateCondition != null)
            {
                m_Fix_UpdateCondition.Call(new object[] { this });
            }
            if (!isInitialized)
            {
                return;
            }

            if (GameModeHelper.isNotMainMode)
            {
                return;
            }

            // Resolved lazily because the GameManager UI may not be ready when Initialze runs.
            if (presentConditionManager == null)
            {
                presentConditionManager = Singleton<GameManager>.Instance.ui.commons.presentCondition;
            }
            if (playerResult == null)
            {
                playerResult = presentConditionManager.GetUserResult();
            }

            // These fixed slots set the meaning of the label order: slot 0 is score, 1 rebound, 2
            // steal, and so on through 7 assist.
            resultValues[0] = playerResult.score;
            resultValues[1] = playerResult.rebound;
            resultValues[2] = playerResult.steal;
            resultValues[3] = playerResult.threepoints;
            resultValues[4] = playerResult.block;
            resultValues[5] = playerResult.loose;
            resultValues[6] = playerResult.points;
            resultValues[7] = playerResult.assist;


            for (int i = 0; i < resultValues.Length; ++i)
            {
                string text = resultValues[i].ToString();
                Color keycolor;
                Color valuecolor;
                // Compares the new value with the number still shown in the row, which is the
                // previous update's value. If the row shows "12" and the score is now 14, the row
                // is highlighted; if the score is still 12, the row gets the default colors.
                if (resultValues[i] > int.Parse(conditions[i].value.text))
                {
                    keycolor = highlightColor;
                    valuecolor = highlightColor;
                }
                else
                {
                    keycolor = defaultKeyColor;
                    valuecolor = defaultValueColor;
                }
                if (conditions[i].key.color != keycolor)
                {
                    conditions[i].key.color = keycolor;
                }
                if (conditions[i].value.color != valuecolor)
                {
                    conditions[i].value.color = valuecolor;
                }
                conditions[i].value.text = text;
                // Every row gets the current turn on every update, so SetHighlightText only resets
                // rows that have not been updated since the turn changed.
                conditions[i].turn = currentTurn;

                if (conditions[i].turn != currentTurn)
                {
                    if (conditions[i].key.color != defaultKeyColor)
                    {
                        conditions[i].key.color = defaultKeyColor;
                    }
                    if (conditions[i].value.color != defaultValueColor)
                    {
                        conditions[i].value.color = defaultValueColor;
                    }
                }
            }
        }

        public void SetPanelActive(bool value)
        {
            if (m_Hook_SetPanelActive != null)
            {
                m_Hook_SetPanelActive.Call(new object[] { this, value });
                return;
            }
            if (m_Fix_SetPanelActive != null)
            {
                m_Fix_SetPanelActive.Call(new object[] { this, value });
            }
            if (GameModeHelper.isNotMainMode || !isInitialized)
            {
                return;
            }

            // The panel is never toggled while observing another player.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                return;
            }

            // The panel is shown only if it is hidden, and hidden only if it is shown and the
            // button is not held down. The combined button always takes the opposite state.
            if ((value && !this.gameObject.activeSelf)
                || (!value && this.gameObject.activeSelf && !isButtonDown))
            {
                this.gameObject.SetActive(value);
                this.combinedButton.gameObject.SetActive(!value);
            }

        }

        /// <summary>
        /// Turns rows back to the default colors once their turn stamp is older than the current
        /// GameManager turn, which clears highlights from earlier turns.
        /// </summary>
        public void SetHighlightText()
        {
            if (m_Hook_SetHighlightText != null)
            {
                m_Hook_SetHighlightText.Call(new object[] { this });
                return;
            }
            if (m_Fix_SetHighlightText != null)
            {
                m_Fix_SetHighlightText.Call(new object[] { this });
            }
            if (!this.isInitialized)
            {
                return;
            }

            for (int i = 0; i < resultValues.Length; ++i)
            {
                if (conditions[i].turn != currentTurn)
                {
                    conditions[i].key.color = defaultKeyColor;
                    conditions[i].value.color = defaultValueColor;
                }
            }
        }

        public void SetButtonDown(bool value)
        {
            if (m_Hook_SetButtonDown != null)
            {
                m_Hook_SetButtonDown.Call(new object[] { this, value });
                return;
            }
            if (m_Fix_SetButtonDown != null)
            {
                m_Fix_SetButtonDown.Call(new object[] { this, value });
            }
            if (GameModeHelper.isNotMainMode)
            {
                return;
            }

            // Read by SetPanelActive. Outside the main mode the flag is left unchanged.
            this.isButtonDown = value;
        }
    }
}
