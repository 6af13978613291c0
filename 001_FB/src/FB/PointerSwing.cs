using UnityEngine;

namespace FB
{
    /// <summary>The tutorial's pointing hand: it swings toward what it points at, or taps on it.</summary>
    public class PointerSwing : MonoBehaviour
    {
        public float amplitude = 20f;
        public float speed = 4f;
        private bool swingController;
        private Vector3 origin;

        /// <summary>True swings along the pointing direction (a joystick), false taps (a button).</summary>
        public void SetSwingType(bool isController)
        {
            swingController = isController;
            origin = transform.localPosition;
        }

        void Update()
        {
            float offset = Mathf.Sin(Time.time * speed) * amplitude;
            transform.localPosition = origin + (swingController ? transform.right * offset : transform.up * Mathf.Abs(offset));
        }
    }
}
