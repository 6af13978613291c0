/*
 * Keeps a UI slider in step with the replay position while a replay runs, and lets the user seek
 * by dragging it.
 */
using UnityEngine;
using UnityEngine.UI;

using LuaInterface;


namespace FB
{
    public class UIReplaySlider : MonoBehaviour,
        UnityEngine.EventSystems.IPointerDownHandler,
        UnityEngine.EventSystems.IPointerUpHandler,
        UnityEngine.EventSystems.IDragHandler
    {
        private Slider slider;
        /// <summary>
        /// True between pointer down and pointer up. While it is set, Update stops overwriting the
        /// slider, so the user's drag is not reset.
        /// </summary>
        private bool dragging;

        void Awake()
        {
            slider = GetComponent<Slider>();
        }

        void Update()
        {
            // Outside replay mode the slider is left alone.
            if (Singleton<ReplayManager>.Instance != null && ReplayManager.mode == ReplayManager.Mode.Replaying)
            {
                if (dragging)
                {
                    // The slider is being dragged, don't update it
                }
                else
                {
                    slider.value = Singleton<ReplayManager>.Instance.replayPosition;
                }
            }
        }

        public void OnDrag(UnityEngine.EventSystems.PointerEventData data)
        {
        }

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData data)
        {
            dragging = true;
        }

        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData data)
        {
            if (dragging)
            {
                // Seeking happens only on release, writing the slider value back as the replay
                // position.
                Singleton<ReplayManager>.Instance.replayPosition = slider.value;
            }
            dragging = false;
        }
    }
}
