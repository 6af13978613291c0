using UnityEngine;

namespace FB
{
    /// <summary>
    /// Afterimages of the character's model: while enabled, a copy of the model's pose is left
    /// behind every interval and removed after its lifetime.
    /// </summary>
    public class MotionGhost : MonoBehaviour
    {
        public float interval = 0.1f;
        public float lifetime = 0.4f;
        private float lastTime;

        void Update()
        {
            if (Time.time - lastTime < interval)
            {
                return;
            }
            lastTime = Time.time;
            GameObject ghost = Instantiate<GameObject>(gameObject);
            Destroy(ghost.GetComponent<MotionGhost>());
            ghost.transform.position = transform.position;
            ghost.transform.rotation = transform.rotation;
            Destroy(ghost, lifetime);
        }
    }
}
