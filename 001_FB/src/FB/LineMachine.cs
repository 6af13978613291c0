using UnityEngine;

namespace FB
{
    /// <summary>Draws a line on the court from its object to the target (the defender's man).</summary>
    public class LineMachine : MonoBehaviour
    {
        public GameObject target;
        public LineRenderer line;

        void LateUpdate()
        {
            if (line == null || target == null)
            {
                return;
            }
            line.SetPositions(new Vector3[] { transform.position.YZero(), target.transform.position.YZero() });
        }
    }
}
