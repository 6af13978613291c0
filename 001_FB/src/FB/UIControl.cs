using UnityEngine;

namespace FB
{
    /// <summary>
    /// The on-screen controls of the match (joystick and buttons, in ControlID order), with the
    /// fever button and the chat list beside them. Lessons switch controls off and on; the
    /// layout saved by the composition screen is applied to them.
    /// </summary>
    public class UIControl : MonoBehaviour
    {
        public enum ControlID { None = -1, Move = 0, Circle = 1, Cross = 2, Rectangle = 3, Triangle = 4, Fever = 5, ControlChange = 6 }

        [System.Serializable]
        public class Control
        {
            public ControlID id;
            public GameObject controlObject;
        }

        public static UIControl instance;

        public Control[] controls = new Control[0];
        public UIFeverButton feverButton;
        public UIChatListControl chatList;

        void Awake()
        {
            instance = this;
            ApplyButtonTransform();
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void ActivateAllControls()
        {
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].controlObject.SetActive(true);
            }
        }

        public void DeactivateControls(params ControlID[] ids)
        {
            for (int i = 0; i < controls.Length; i++)
            {
                if (System.Array.IndexOf(ids, controls[i].id) >= 0)
                {
                    controls[i].controlObject.SetActive(false);
                }
            }
        }

        /// <summary>The layout the composition screen saves (CompositionSystem.ConfigData), read here by its fields.</summary>
        [System.Serializable]
        class Layout
        {
            public Vector2[] buttonPosition;
            public float[] buttonScale;
        }

        /// <summary>Places each control where the saved layout has the button of the same index.</summary>
        public void ApplyButtonTransform()
        {
            string path = System.IO.Path.Combine(Application.persistentDataPath, "buttonPrefer");
            Layout data = System.IO.File.Exists(path) ? JsonUtility.FromJson<Layout>(System.IO.File.ReadAllText(path)) : null;
            if (data == null || data.buttonPosition == null)
            {
                return;
            }
            for (int i = 0; i < controls.Length && i < data.buttonPosition.Length; i++)
            {
                RectTransform rect = controls[i].controlObject.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.anchoredPosition = data.buttonPosition[i];
                    if (data.buttonScale != null && i < data.buttonScale.Length)
                    {
                        rect.localScale = data.buttonScale[i] * Vector3.one;
                    }
                }
            }
        }
    }
}
