/*
 * Keeps an on-screen arrow over the ball while the ball is under physics. Awake hides the arrow,
 * and Update calls ShowArrow every frame with whether the ball's state behaviour is PHYSICS. As a
 * result the arrow follows the ball and disappears otherwise. Every method first consults a static
 * Lua hook that can replace its body, or a fix that runs before it.
 */
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class UIBasicTrainingIndicator : MonoBehaviour
    {
        public RectTransform arrow;

        private static LuaFunction m_Hook_Awake = null;
        private static LuaFunction m_Fix_Awake = null;
        private static LuaFunction m_Hook_SetActiveAll = null;
        private static LuaFunction m_Fix_SetActiveAll = null;
        private static LuaFunction m_Hook_Update = null;
        private static LuaFunction m_Fix_Update = null;
        private static LuaFunction m_Hook_ShowArrow = null;
        private static LuaFunction m_Fix_ShowArrow = null;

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

            // The arrow starts hidden until the first Update decides its visibility.
            SetActiveAll(false);
        }

        /// <summary>
        /// Sets the active all.
        /// </summary>
        /// <param name="value">If set to <c>true</c> value.</param>
        public void SetActiveAll(bool value)
        {
            if (m_Hook_SetActiveAll != null)
            {
                m_Hook_SetActiveAll.Call(this, value);
                return;
            }
            else
            {
                if (m_Fix_SetActiveAll != null)
                {
                    m_Fix_SetActiveAll.Call(this, value);
                }
            }

            arrow.gameObject.SetActive(value);
        }

        private void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            else
            {
                if (m_Fix_Update != null)
                {
                    m_Fix_Update.Call(this);
                }
            }

            // Evaluated every frame, so the arrow's visibility tracks the ball's behaviour without
            // any other caller.
            ShowArrow(Ball.Instance.state.behaviour == BallBehaviour.ID.PHYSICS);
        }

        /// <summary>
        /// Shows the arrow.
        /// </summary>
        /// <param name="isActive">If set to <c>true</c> is active.</param>
        public void ShowArrow(bool isActive)
        {
            if (m_Hook_ShowArrow != null)
            {
                m_Hook_ShowArrow.Call(this, isActive);
                return;
            }
            else
            {
                if (m_Fix_ShowArrow != null)
                {
                    m_Fix_ShowArrow.Call(this, isActive);
                }
            }

            // Visibility is set before the early return, so hiding needs no camera or ball
            // position.
            arrow.gameObject.SetActive(isActive);
            if (!isActive)
            {
                return;
            }
            // Projects the ball's world position through the current camera to screen coordinates
            // and writes that point directly to the arrow's position.
            arrow.position = CameraManager.Instance.current.WorldToScreenPoint(Ball.Instance.transform.position);
        }

    }
}
