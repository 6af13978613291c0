/*
 * Shows a random comment sprite: each time the component is enabled, mainImage gets an entry from
 * comments chosen by RandomEx.Select, unless a set Lua hook replaces that step.
 */
namespace FB
{
    using LuaInterface;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIBasicTrainingComment : MonoBehaviour
    {
        public Image mainImage;
        public Sprite[] comments;
        private static LuaFunction m_Hook_OnEnable = null;
        private static LuaFunction m_Fix_OnEnable;

        public UIBasicTrainingComment()
        {
        }

        private void OnEnable()
        {
            if (m_Hook_OnEnable != null)
            {
                object[] args = new object[] { this };
                m_Hook_OnEnable.Call(args);
            }
            else
            {
                if (m_Fix_OnEnable != null)
                {
                    m_Fix_OnEnable.Call(new object[] { this });
                }
                // The pick is made again on every enable, so comments must hold the sprites before
                // the object becomes active.
                this.mainImage.sprite = RandomEx.Select<Sprite>(this.comments);
            }
        }
    }
}
