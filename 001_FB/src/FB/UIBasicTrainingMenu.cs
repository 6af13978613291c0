/*
 * Builds and drives the scrollable list of basic training entries. CreateMenuItem clones one item
 * per behaviour in the bundle and stores it by behaviour ID, together with its position in the
 * bundle. SetComplete, SetButtonIntractable and ShowArrowNextItem then read the saved progress on
 * the basic training manager. They tick completed items, lock items beyond the current one and
 * move the arrow marker forward. The index field is shared focus state set by SetFocus,
 * GetBasicTrainingItem and ShowArrow, and the scroll position is derived from it. Most methods
 * first consult a static Lua hook that can replace their body, or a fix that runs before it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

namespace FB
{

    public class UIBasicTrainingMenu : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public GameObject menuItemPrefab;
        public Transform menuItemRoot;

        /// <summary>
        /// Items keyed by behaviour ID. SetComplete and ShowArrowNextItem rely on the dictionary's
        /// enumeration order to pair items with progress entries or to find the next item.
        /// </summary>
        private Dictionary<CharacterBehaviour.ID, UIBasicTrainingMenuItem> menuItems;
        /// <summary>
        /// Focused item's position, as stored in UIBasicTrainingMenuItem.index.
        /// </summary>
        private int index;

        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake = null;
        private static LuaFunction m_Hook_SetFocus = null;
        private static LuaFunction m_Fix_SetFocus = null;
        private static LuaFunction m_Hook_LoadMenuItem = null;
        private static LuaFunction m_Fix_LoadMenuItem = null;
        private static LuaFunction m_Hook_SetComplete = null;
        private static LuaFunction m_Fix_SetComplete = null;
        private static LuaFunction m_Hook_SetButtonIntractable = null;
        private static LuaFunction m_Fix_SetButtonIntractable = null;
        private static LuaFunction m_Hook_DisableAllArrow = null;
        private static LuaFunction m_Fix_DisableAllArrow = null;

        public UIBasicTrainingMenu()
        {
            // Created in the constructor so the dictionary exists before Awake or any other call,
            // using the comparer passed here for the enum keys.
            menuItems = new Dictionary<CharacterBehaviour.ID, UIBasicTrainingMenuItem>(new FastEnumIntEqualityComparer<CharacterBehaviour.ID>());
        }
        private float nomalizedPosition
        {
            // Maps the focused index onto ScrollRect's 0 to 1 range, where 1 is the top. Example
            // with five items: index 0 gives 1, index 1 gives 0.75 and index 4 gives 0. With one
            // item the divisor is 0, and 0/0 yields NaN in float arithmetic.
            get { return 1 - ((float)index / (float)(menuItems.Count - 1)); }
        }

        private void Awake()
        {
            if (m_Hook_Awake != null)
            {
                m_Hook_Awake.Call(this);
                return;
            }
            else
            {
                if (m_Fix_Awake != null)
                {
                    m_Fix_Awake.Call(this);
                }
            }

            // The prefab reference is hidden so it stays a template; LoadMenuItem activates each
            // clone.
            menuItemPrefab.SetActive(false);
        }

        public void SetFocus()
        {
            if (m_Hook_SetFocus != null)
            {
                m_Hook_SetFocus.Call(this);
                return;
            }
            else
            {
                if (m_Fix_SetFocus != null)
                {
                    m_Fix_SetFocus.Call(this);
                }
            }

            scrollRect.verticalNormalizedPosition = nomalizedPosition;
        }

        public void SetFocus(CharacterBehaviour.ID id)
        {
            // None leaves the focus unchanged, and an ID without an item scrolls to index 0, the
            // top.
            if (id == CharacterBehaviour.ID.None)
            {
                return;
            }

            if (menuItems.ContainsKey(id))
            {
                index = menuItems[id].index;
            }
            else
            {
                index = 0;
            }

            SetFocus();
        }

        /// <summary>
        /// Create menu item when the ui is loaded
        /// </summary>
        /// <param name="basicTrainingBundle">Basic training bundle.</param>
        public void CreateMenuItem(Dictionary<CharacterBehaviour.ID, BasicTrainingBehaviour> basicTrainingBundle)
        {
            // The counter advances for every bundle value, including ones LoadMenuItem skips, so
            // stored indices can have gaps. For example, a bundle whose first value has ID None
            // gives the next two items indices 1 and 2.
            int index = 0;
            foreach (var item in basicTrainingBundle.Values)
            {
                LoadMenuItem(item, index++);
            }
            // Completion marks are applied once all items exist.
            SetComplete();
        }

        public UIBasicTrainingMenuItem GetBasicTrainingItem(CharacterBehaviour.ID id)
        {
            if (menuItems.ContainsKey(id))
            {
                // Besides returning the item, this moves the focus index to it; an unknown ID sets
                // the index to 0 and returns null.
                index = menuItems[id].index;
                return menuItems[id];
            }

            index = 0;
            return null;
        }

        private void LoadMenuItem(BasicTrainingBehaviour basicTrainingBehaviour, int index)
        {
            if (m_Hook_LoadMenuItem != null)
            {
                m_Hook_LoadMenuItem.Call(this, basicTrainingBehaviour, index);
                return;
            }
            else
            {
                if (m_Fix_LoadMenuItem != null)
                {
                    m_Fix_LoadMenuItem.Call(this, basicTrainingBehaviour, index);
                }
            }

            // Behaviours with ID None get no menu item.
            if (basicTrainingBehaviour.charBehavID == CharacterBehaviour.ID.None)
            {
                return;
            }

            var menuItem = Instantiate(menuItemPrefab).GetComponent<UIBasicTrainingMenuItem>();
            menuItem.CreateItem(basicTrainingBehaviour, menuItemRoot, index);
            menuItem.gameObject.SetActive(true);


            // Dictionary.Add throws on a duplicate key, so each charBehavID can appear only once
            // in the bundle.
            menuItems.Add(basicTrainingBehaviour.charBehavID, menuItem);

        }


        public void SetComplete()
        {
            if (m_Hook_SetComplete != null)
            {
                m_Hook_SetComplete.Call(this);
                return;
            }
            else
            {
                if (m_Fix_SetComplete != null)
                {
                    m_Fix_SetComplete.Call(this);
                }
            }

            if (menuItems.Count <= 0)
            {
                return;
            }
            if (GameManager.Instance.basicTrainingManager.basicTrainingPrefs != null)
            {
                bool[] allProgress = GameManager.Instance.basicTrainingManager.basicTrainingPrefs.allProgress;
                // Pairs allProgress[i] with the i-th item in the dictionary's enumeration order;
                // the list is rebuilt from Values on each pass.
                for (int i = 0; i < allProgress.Length; i++)
                {
                    menuItems.Values.ToList()[i].complete.SetActive(allProgress[i]);
                }
            }
        }

        public void SetButtonIntractable()
        {
            if (m_Hook_SetButtonIntractable != null)
            {
                m_Hook_SetButtonIntractable.Call(this);
                return;
            }
            else
            {
                if (m_Fix_SetButtonIntractable != null)
                {
                    m_Fix_SetButtonIntractable.Call(this);
                }
            }

            if (menuItems.Count <= 0)
            {
                return;
            }
            // Needs saved progress whose current ID has an item; otherwise button states are left
            // unchanged.
            if (GameManager.Instance.basicTrainingManager.basicTrainingPrefs != null && menuItems.ContainsKey(GameManager.Instance.basicTrainingManager.basicTrainingPrefs.currentProgress))
            {
                int currendProgress = menuItems[GameManager.Instance.basicTrainingManager.basicTrainingPrefs.currentProgress].index;
                foreach (var item in menuItems)
                {
                    // Items up to and including the current progress position stay clickable, and
                    // later ones are locked. Example: if the current item has index 2, items 0 to
                    // 2 are interactable and items 3 onward are not.
                    if (item.Value.index > currendProgress)
                    {
                        item.Value.button.interactable = false;
                    }
                    else
                    {
                        item.Value.button.interactable = true;
                    }
                }

            }

        }

        private void DisableAllArrow()
        {
            if (m_Hook_DisableAllArrow != null)
            {
                m_Hook_DisableAllArrow.Call(this);
                return;
            }
            else
            {
                if (m_Fix_DisableAllArrow != null)
                {
                    m_Fix_DisableAllArrow.Call(this);
                }
            }

            foreach (var item in menuItems.Values)
            {
                item.arrowRoot.SetActive(false);
            }
        }

        public void ShowArrow(CharacterBehaviour.ID id, bool active)
        {
            if (id == CharacterBehaviour.ID.None)
            {
                return;
            }
            // Turning one arrow on first clears all others, so at most one is shown through this
            // path; turning one off touches only the given item.
            if (active)
            {
                DisableAllArrow();
            }
            // The id must have an item, because GetBasicTrainingItem returns null otherwise; this
            // call also moves the focus index.
            GetBasicTrainingItem(id).arrowRoot.SetActive(active);
        }

        public void ShowArrowNextItem(CharacterBehaviour.ID current)
        {
            CharacterBehaviour.ID next = GameManager.Instance.basicTrainingManager.basicTrainingPrefs.currentProgress;
            // Only the item that is the saved current progress can advance it; with no progress
            // left, all arrows are hidden.
            if (next == CharacterBehaviour.ID.None || current != next)
            {
                if (next == CharacterBehaviour.ID.None)
                {
                    DisableAllArrow();
                }
                return;
            }

            bool needToNext = false;
            bool nextExsist = false;
            // Finds the key that follows next in enumeration order, makes it the saved current
            // progress and shows its arrow. Example with keys A, B, C and progress B: finishing B
            // sets progress to C, while finishing C finds no successor.
            foreach (var item in menuItems.Keys)
            {
                if (needToNext)
                {
                    GameManager.Instance.basicTrainingManager.basicTrainingPrefs.currentProgress = item;
                    ShowArrow(item, true);
                    nextExsist = true;
                    break;
                }
                if (item == next)
                {
                    needToNext = true;
                }
                else
                {
                    continue;
                }

            }

            // When the finished item was the last one, progress becomes None and every arrow is
            // hidden.
            if (!nextExsist)
            {
                GameManager.Instance.basicTrainingManager.basicTrainingPrefs.currentProgress = CharacterBehaviour.ID.None;
                DisableAllArrow();

            }
        }



    }
}
