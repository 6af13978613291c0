/*
 * Shows per-object debug text. A DebugAI MonoBehaviour registers itself in Awake as the static
 * Instance. The static Text, RemoveText and ClearText calls look up, or create from
 * componentDebugTextPrefab, a ComponentDebugText child tied to the given Transform, and edit its
 * keys. OnDebugButton toggles the panel on and off. Awake must have run before the static calls do
 * anything, and every method can be replaced or preceded by an optional static Lua function.
 */
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class DebugAI : MonoBehaviour
    {
        /// <summary>
        /// The last DebugAI to run Awake wins; until then the field is null, which turns the static
        /// calls into no-ops.
        /// </summary>
        static DebugAI Instance = null;
        /// <summary>
        /// Prefab that must carry a ComponentDebugText; it is cloned once per tracked Transform.
        /// </summary>
        public GameObject componentDebugTextPrefab;

        private void Awake()
        {
            if (null != m_Hook_Awake)
            {
                m_Hook_Awake.Call((object)(this));
                return;
            }
            if (null != m_Fix_Awake)
            {
                m_Fix_Awake.Call((object)(this));
            }

            // If the Awake hook is set, this assignment is skipped and Instance stays null.
            Instance = this;
        }

        public static void Text(Transform component, string key)
        {
            if (null != m_Hook_Text)
            {
                m_Hook_Text.Call((object)(component), (object)(key));
                return;
            }
            if (null != m_Fix_Text)
            {
                m_Fix_Text.Call((object)(component), (object)(key));
            }

            // Unity's bool conversion makes a destroyed Instance count as absent, and an inactive
            // panel ignores Text, so no text objects are created while it is hidden.
            if (Instance && Instance.gameObject.activeInHierarchy)
            {
                // The key is recorded through Value with string.Empty as its value.
                Instance.GetComponentDebugText(component).Value(key, string.Empty);
            }
        }

        private ComponentDebugText GetComponentDebugText(Transform component)
        {
            if (null != m_Hook_GetComponentDebugText)
            {
                return m_Hook_GetComponentDebugText.Call((object)(this), (object)(component))[0] as ComponentDebugText;
            }
            if (null != m_Fix_GetComponentDebugText)
            {
                m_Fix_GetComponentDebugText.Call((object)(this), (object)(component));
            }

            ComponentDebugText componentDebugText = null;
            // Passing true includes inactive children in the search.
            ComponentDebugText[] componentDebugTextArray = GetComponentsInChildren<ComponentDebugText>(true);

            // The loop does not break, so if several children share the Transform, the last one
            // found is used.
            for (int i = 0; i < componentDebugTextArray.Length; i++)
            {
                ComponentDebugText comp = componentDebugTextArray[i];

                if (comp.component == component)
                {
                    componentDebugText = comp;
                }
            }

            if (componentDebugText == null)
            {
                // The clone is parented under this panel, so the next lookup for the same
                // Transform finds it instead of creating another.
                GameObject textObject = (GameObject)Instantiate(componentDebugTextPrefab);
                textObject.transform.SetParent(this.transform);
                componentDebugText = textObject.GetComponent<ComponentDebugText>();
                componentDebugText.component = component;
            }

            return componentDebugText;
        }

        public static void RemoveText(Transform component, string key)
        {
            if (null != m_Hook_RemoveText)
            {
                m_Hook_RemoveText.Call((object)(component), (object)(key));
                return;
            }
            if (null != m_Fix_RemoveText)
            {
                m_Fix_RemoveText.Call((object)(component), (object)(key));
            }

            // Unlike Text, this only needs Instance to exist, not to be active, and it may create
            // a new text object just to remove a key from it.
            if (!Instance)
            {
                return;
            }

            ComponentDebugText comp = Instance.GetComponentDebugText(component);

            // Missing keys are ignored.
            if (comp.values.ContainsKey(key))
            {
                comp.values.Remove(key);
            }
        }

        public static void ClearText(Transform component)
        {
            if (null != m_Hook_ClearText)
            {
                m_Hook_ClearText.Call((object)(component));
                return;
            }
            if (null != m_Fix_ClearText)
            {
                m_Fix_ClearText.Call((object)(component));
            }

            if (!Instance)
            {
                return;
            }

            // This also creates the text object if none exists yet, leaving it empty.
            ComponentDebugText comp = Instance.GetComponentDebugText(component);
            comp.values.Clear();
        }

        public void OnDebugButton()
        {
            if (null != m_Hook_OnDebugButton)
            {
                m_Hook_OnDebugButton.Call((object)(this));
                return;
            }
            if (null != m_Fix_OnDebugButton)
            {
                m_Fix_OnDebugButton.Call((object)(this));
            }

            // Because this uses activeInHierarchy, under an inactive parent the call sets the
            // object's own active flag to true rather than flipping it.
            gameObject.SetActive(!gameObject.activeInHierarchy);
        }

        /// <summary>
        /// A non-null m_Hook_* replaces its method and returns at once; a non-null m_Fix_* runs
        /// first and the C# body still follows.
        /// </summary>
        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake = null;
        private static LuaFunction m_Hook_Text = null;
        private static LuaFunction m_Fix_Text = null;
        private static LuaFunction m_Hook_GetComponentDebugText = null;
        private static LuaFunction m_Fix_GetComponentDebugText = null;
        private static LuaFunction m_Hook_RemoveText = null;
        private static LuaFunction m_Fix_RemoveText = null;
        private static LuaFunction m_Hook_ClearText = null;
        private static LuaFunction m_Fix_ClearText = null;
        private static LuaFunction m_Hook_OnDebugButton = null;
        private static LuaFunction m_Fix_OnDebugButton = null;
    }
}
