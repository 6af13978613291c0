/*
 * One entry in the basic training menu list. Awake fetches the Button on the same object.
 * CreateItem registers a click listener on that Button that calls the behaviour's
 * OnCurrentBehaviourChanged, sets the localized title, stores the list position and reparents the
 * object under the given root. Pointer enter and exit switch the joystick off, and back on, while
 * the pointer is over the item. Every method first consults a static Lua hook that can replace its
 * body, or a fix that runs before it.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace FB
{
    public class UIBasicTrainingMenuItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [HideInInspector]
        public Button button;

        public Text title;
        public GameObject complete;
        public GameObject arrowRoot;
        private int _index;

        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake = null;
        private static LuaFunction m_Hook_CreateItem = null;
        private static LuaFunction m_Fix_CreateItem = null;
        private static LuaFunction m_Hook_UpdateProgress = null;
        private static LuaFunction m_Fix_UpdateProgress = null;
        private static LuaFunction m_Hook_OnPointerEnter = null;
        private static LuaFunction m_Fix_OnPointerEnter = null;
        private static LuaFunction m_Hook_OnPointerExit = null;
        private static LuaFunction m_Fix_OnPointerExit = null;

        /// <summary>
        /// Read-only outside the class and set only by CreateItem; the menu reads it for scroll
        /// focus and for locking later items.
        /// </summary>
        public int index
        {
            get { return _index; }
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

            // The Button component is taken from this same GameObject, and CreateItem adds its
            // listener to it.
            button = GetComponent<Button>();

        }

        public void CreateItem(BasicTrainingBehaviour basicTrainingBehaviour, Transform uiRoot, int index)
        {
            if (m_Hook_CreateItem != null)
            {
                m_Hook_CreateItem.Call(this, basicTrainingBehaviour, uiRoot, index);
                return;
            }
            else
            {
                if (m_Fix_CreateItem != null)
                {
                    m_Fix_CreateItem.Call(this, basicTrainingBehaviour, uiRoot, index);
                }
            }

            // The lambda captures this behaviour. onClick.AddListener appends, so each call to
            // CreateItem adds another listener.
            button.onClick.AddListener(() => basicTrainingBehaviour.OnCurrentBehaviourChanged());

            title.text = Localization.Localize(basicTrainingBehaviour.menuItemKey);
            _index = index;
            transform.SetParent(uiRoot);
            transform.Reset();
        }

        public void UpdateProgress(bool isComplete)
        {
            if (m_Hook_UpdateProgress != null)
            {
                m_Hook_UpdateProgress.Call(this, isComplete);
                return;
            }
            else
            {
                if (m_Fix_UpdateProgress != null)
                {
                    m_Fix_UpdateProgress.Call(this, isComplete);
                }
            }

            // Toggles only the completion mark; the menu's SetComplete sets the same object
            // directly.
            complete.SetActive(isComplete);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (m_Hook_OnPointerEnter != null)
            {
                m_Hook_OnPointerEnter.Call(this, eventData);
                return;
            }
            else
            {
                if (m_Fix_OnPointerEnter != null)
                {
                    m_Fix_OnPointerEnter.Call(this, eventData);
                }
            }

            // The joystick stays disabled until OnPointerExit re-enables it.
            UIJoystick.Instance.SetJoysticActive(false);
        }


        public void OnPointerExit(PointerEventData eventData)
        {
            if (m_Hook_OnPointerExit != null)
            {
                m_Hook_OnPointerExit.Call(this, eventData);
                return;
            }
            else
            {
                if (m_Fix_OnPointerExit != null)
                {
                    m_Fix_OnPointerExit.Call(this, eventData);
                }
            }

            UIJoystick.Instance.SetJoysticActive(true);
        }


    }
}
