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
            line.positionCount = 2;
            line.SetPosition(0, transform.position.YZero());
            line.SetPosition(1, target.transform.position.YZero());
        }
    }
}
