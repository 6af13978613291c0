/*
 * Builds and manages the training screen's scrollable skill list and the detail panel for the
 * chosen skill. UpdateItems destroys the previous items and instantiates fresh ones from three
 * template objects: an optional fever item first, then one item per skill that has a
 * training-table row, placed in the normal or fever-style slot. It also reports the learned ids to
 * the training manager. UpdateSkillViewButtons then marks one item selected through GetItem and
 * fills the detail panel, or shows the default description when the id is 0. SetActive and
 * UpdateItems both scroll the list to the top after a short delay. Every method checks static Lua
 * functions: a set m_Hook_ replaces the C# body, and a set m_Fix_ runs before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using LuaFramework;

namespace FB
{
    public class UITrainingSkillView : MonoBehaviour
    {
        [SerializeField]
        private Sprite defalutIcon;
        /// <summary>
        /// Localization keys for the heading and the text shown while no skill is selected.
        /// </summary>
        [SerializeField]
        private string defalutHead;
        [SerializeField]
        private string defalutText;
        [SerializeField]
        private Animator buttonAnimator;

        /// <summary>
        /// Parents for the instantiated items, one per item kind.
        /// </summary>
        [SerializeField]
        private Transform skillViewSlot_fever, skillViewSlot_normal, skillViewSlot_feverStyle;
        /// <summary>
        /// Templates cloned by UpdateItems; they are kept inactive between rebuilds.
        /// </summary>
        [SerializeField]
        private GameObject skillViewItem_fever, skillViewItem_normal, skillViewItem_feverStyle;

        [SerializeField]
        private ScrollRect scrollRect;

        [SerializeField]
        private Text selectedName;
        [SerializeField]
        private Image skillIcon;
        [SerializeField]
        private Text selectedCommand;

        [SerializeField]
        private Image feverIcon;

        /// <summary>
        /// Holds every item created by UpdateItems and AddFeverSkillItem; the items are owned here
        /// and destroyed on the next rebuild.
        /// </summary>
        List<UITrainingSkillItem> items = new List<UITrainingSkillItem>();

        [SerializeField]
        private GameObject descObj;
        [SerializeField]
        private GameObject skillObj;
        [SerializeField]
        private GameObject feverObj;

        /// <summary>
        /// Separator for command strings; only the part before the first '*' is displayed.
        /// </summary>
        char[] seperators = new char[] { '*' };
        
        /// <summary>
        /// Has no C# body of its own, so only the Lua functions can act here.
        /// </summary>
        void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }

            if (m_Fix_Awake != null)
            {
                m_Fix_Awake.Call(this);
            }
        }

        public void SetActive(bool value)
        {
            if (m_Hook_SetActive != null)
            {
                m_Hook_SetActive.Call(this, value);
                return;
            }

            if (m_Fix_SetActive != null)
            {
                m_Fix_SetActive.Call(this, value);
            }

            gameObject.SetActive(value);

            if (value == true)
            {
                // The scroll position is reset only when the view is being shown.
                StartCoroutine(SetVerticalPosition(1.0f, 0.03f));
            }
        }

        public void UpdateSkillViewButtons(int id)
        {
            if (m_Hook_UpdateSkillViewButtons != null)
            {
                m_Hook_UpdateSkillViewButtons.Call(this, id);
                return;
            }

            if (m_Fix_UpdateSkillViewButtons != null)
            {
                m_Fix_UpdateSkillViewButtons.Call(this, id);
            }

            // An id of 0 means that nothing is selected.
            bool isSelected = (id != 0);

            // Every call starts from a blank detail panel with cleared texts.
            HideAll();

            if (isSelected == false)
            {
                if (descObj != null && descObj.activeSelf == false)
                    descObj.SetActive(true);

				selectedName.text = Localization.Localize(defalutHead);
                selectedCommand.text = Localization.Localize(defalutText);

                buttonAnimator.enabled = true;
                // Restarts the button animation from state index 0 while nothing is picked.
                buttonAnimator.Play(0);
            }
            else
            {
                if (skillObj != null && skillObj.activeSelf == false)
                    skillObj.SetActive(true);

                // Deselects every item first so that only one shows as selected.
                foreach (UITrainingSkillItem skillItem in items)
                {
                    skillItem.SetSelected(false);
                }

                // The id must belong to an item in items; otherwise GetItem returns null and the
                // next call throws.
                UITrainingSkillItem item = GetItem(id);
                item.SetSelected(true);

                // The fever skill is recognised by matching the user's current fever skill id, and
                // it gets its own icon panel instead of the shared skill icon.
                bool isFever = (id == (int)Character.user.skill.fever.id);

                if (isFever)
                {
                    if (feverObj != null)
                    {
                        if (feverIcon != null)
                        {
                            feverIcon.overrideSprite = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager")
                                .LoadAsset<Sprite>(string.Format("assets/fblobby/res/unpackedimages/skillIcon/skill_{0}.png", (int)Character.user.skill.fever.id));
                        }

                        if (feverObj.activeSelf == false)
                            feverObj.SetActive(true);
                    }
                }
                else
                {
                    if (skillIcon != null)
                    {
                        if (skillIcon.gameObject.activeSelf == false)
                            skillIcon.gameObject.SetActive(true);
                        // Regular skills reuse the icon sprite the item has already loaded.
                        skillIcon.overrideSprite = item.icon.overrideSprite;
                    }
                }

                selectedName.text = Localization.Localize(item.table.sName);

                // The localized command is split on '*' with empty pieces dropped: "A*B" gives
                // ["A","B"], and only "A" is shown. The string needs at least one non-empty piece,
                // or command[0] throws.
                string[] command = Localization.Localize(item.table.sComand).Split(seperators, StringSplitOptions.RemoveEmptyEntries);

                selectedCommand.text = command[0];
                selectedCommand.color = Color.white;

                // The animator stops once a real skill is shown.
                buttonAnimator.enabled = false;
            }
        }

        public UITrainingSkillItem GetItem(int id)
        {
            if (m_Hook_GetItem != null)
            {
                object[] f = m_Hook_GetItem.Call (this, id);

                UITrainingSkillItem item;

                // Because of the as cast, a Lua result that isn't an item gives null rather than
                // throwing.
                item = f [0] as UITrainingSkillItem;

                return (item);
            }

            if (m_Fix_GetItem != null)
            {
                m_Fix_GetItem.Call(this, id);
            }

            // Returns the first item whose table id matches, or null; the fever item is searched
            // too.
            UITrainingSkillItem x = items.Find(x2 => x2.id == id);
            return x;
        }

        public void UpdateItems(List<SkillData> allSkillList, List<SkillData> learnedSkillList, int feverID)
        {
            if (m_Hook_UpdateItems != null)
            {
                m_Hook_UpdateItems.Call (this, allSkillList, learnedSkillList, feverID);
                return;
            }

            if (m_Fix_UpdateItems != null)
            {
                m_Fix_UpdateItems.Call(this, allSkillList, learnedSkillList, feverID);
            }

            // Items from the previous build are destroyed before the list is cleared.
            foreach (var skillItem in items)
            {
                GameObject.Destroy(skillItem.gameObject);
            }

            items.Clear();

            // The templates are switched on so that clones made by Instantiate start active; they
            // are switched off again once all clones exist.
            skillViewItem_fever.SetActive(true);
            skillViewItem_normal.SetActive(true);
            skillViewItem_feverStyle.SetActive(true);

            List<int> learnedIDs = new List<int>();


            // A feverID of 0 adds no fever item.
            if (feverID != 0)
            {
                AddFeverSkillItem(feverID);
            }

            foreach (SkillData data in allSkillList)
            {
                var skillData = SkillTrainingTable.Find_sIndex(data.id);
                if (skillData == null)
                {
                    // Skills without a training-table row get no item.
                    continue;
                }
                // Fever-style skills use the fever-style template and slot; all others use the
                // normal ones.
                bool isFeverStyleSkill = SkillFeverStyleTable.Find_id(data.id) != null;
                GameObject go = GameObject.Instantiate(isFeverStyleSkill ? skillViewItem_feverStyle : skillViewItem_normal);
                go.transform.SetParent(isFeverStyleSkill ? skillViewSlot_feverStyle : skillViewSlot_normal);
                go.transform.Reset();

                var skillItem = go.GetComponent<UITrainingSkillItem>();

                // A skill counts as learned when learnedSkillList holds an entry with the same id.
                bool isLearned = learnedSkillList.Find(x => x.id == data.id) != null;
                if (isLearned)
                {
                    learnedIDs.Add(data.id);
                }

                skillItem.Initialize(data, skillData, isLearned);
                items.Add(skillItem);
            }

            skillViewItem_fever.SetActive(false);
            skillViewItem_normal.SetActive(false);
            skillViewItem_feverStyle.SetActive(false);

            // Learned ids reach the training manager in the order of allSkillList.
            Singleton<GameManager>.Instance.trainingManager.UpdateLearnedList(learnedIDs);

            // Coroutines can't be started on an inactive object, so the scroll reset is skipped
            // while the view is hidden; SetActive(true) does it later.
            if (!gameObject.activeInHierarchy)
                return;

            StartCoroutine(SetVerticalPosition(1.0f, 0.03f));
        }
		
        public void AddFeverSkillItem(int id)
        {
            if (m_Hook_AddFeverSkillItem != null)
            {
                m_Hook_AddFeverSkillItem.Call(this, id);
                return;
            }

            if (m_Fix_AddFeverSkillItem != null)
            {
                m_Fix_AddFeverSkillItem.Call(this, id);
            }

            // When called from UpdateItems, the fever template is active at this point, so the
            // clone starts active.
            GameObject go = GameObject.Instantiate(skillViewItem_fever);
            go.transform.SetParent(skillViewSlot_fever);
            go.transform.Reset();

            UITrainingSkillItem skillItem = go.GetComponent<UITrainingSkillItem>();
            skillItem.InitializeFeverItem(id);
            items.Add(skillItem);
        }
		
        /// <summary>
        /// Waits time seconds, then sets the list's normalized vertical position.
        /// </summary>
        IEnumerator SetVerticalPosition(float value, float time)
        {
            if (m_Hook_SetVerticalPosition != null)
            {
                m_Hook_SetVerticalPosition.Call(this, value, time);
                yield break;
            }

            if (m_Fix_SetVerticalPosition != null)
            {
                m_Fix_SetVerticalPosition.Call(this, value, time);
            }

            yield return new WaitForSeconds(time);
            // ScrollRect's range runs from 0 at the bottom to 1 at the top, so a value of 1.0
            // shows the start of the list.
            scrollRect.verticalNormalizedPosition = value;
        }
		
        void HideAll()
        {
            if (m_Hook_HideAll != null)
            {
                m_Hook_HideAll.Call(this);
                return;
            }

            if (m_Fix_HideAll != null)
            {
                m_Fix_HideAll.Call(this);
            }

            // Each panel is switched off only if it is active, and the text fields are emptied so
            // that no earlier selection stays visible.
            if (descObj != null && descObj.activeSelf)
            {
                descObj.SetActive(false);
            }

            if (feverObj != null && feverObj.activeSelf)
            {
                feverObj.SetActive(false);
            }

            if (skillObj != null && skillObj.activeSelf)
            {
                skillObj.SetActive(false);
            }

            if (skillIcon != null && skillIcon.gameObject.activeSelf)
            {
                skillIcon.gameObject.SetActive(false);
            }

            if (selectedName != null)
            {
                selectedName.text = string.Empty;
            }

            if (selectedCommand != null)
            {
                selectedCommand.text = string.Empty;
            }
        }

        #region Auto Generated Code

        public UITrainingSkillView() : base() { }

        private static LuaInterface.LuaFunction m_Hook_Awake = null;
        private static LuaInterface.LuaFunction m_Fix_Awake = null;
        private static LuaInterface.LuaFunction m_Hook_SetActive = null;
        private static LuaInterface.LuaFunction m_Fix_SetActive = null;
        private static LuaInterface.LuaFunction m_Hook_UpdateSkillViewButtons = null;
        private static LuaInterface.LuaFunction m_Fix_UpdateSkillViewButtons = null;
        private static LuaInterface.LuaFunction m_Hook_GetItem = null;
        private static LuaInterface.LuaFunction m_Fix_GetItem = null;
        private static LuaInterface.LuaFunction m_Hook_UpdateItems = null;
        private static LuaInterface.LuaFunction m_Fix_UpdateItems = null;
        private static LuaInterface.LuaFunction m_Hook_AddFeverSkillItem = null;
        private static LuaInterface.LuaFunction m_Fix_AddFeverSkillItem = null;
        private static LuaInterface.LuaFunction m_Hook_SetVerticalPosition = null;
        private static LuaInterface.LuaFunction m_Fix_SetVerticalPosition = null;
        private static LuaInterface.LuaFunction m_Hook_HideAll = null;
        private static LuaInterface.LuaFunction m_Fix_HideAll = null;


        #endregion
    }
}
