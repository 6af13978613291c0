using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// Watches named transforms of a character (root, model, bones) and puts one back where it
    /// last was when its position turns invalid (NaN or infinite), logging it once.
    /// </summary>
    public class CharacterPositionWatcher : MonoBehaviour
    {
        private Dictionary<string, Transform> tracked = new Dictionary<string, Transform>();
        private Dictionary<string, Vector3> lastValid = new Dictionary<string, Vector3>();

        public void SetPositionTracking(string name, Transform target)
        {
            if (target != null)
            {
                tracked[name] = target;
                lastValid[name] = target.position;
            }
        }

        static bool IsValid(Vector3 v)
        {
            return !float.IsNaN(v.x + v.y + v.z) && !float.IsInfinity(v.x + v.y + v.z);
        }

        void LateUpdate()
        {
            foreach (KeyValuePair<string, Transform> pair in tracked)
            {
                if (pair.Value == null)
                {
                    continue;
                }
                Vector3 position = pair.Value.position;
                if (IsValid(position))
                {
                    lastValid[pair.Key] = position;
                }
                else
                {
                    Debug.LogError(name + " " + pair.Key + " position is invalid: " + position);
                    pair.Value.position = lastValid[pair.Key];
                }
            }
        }
    }
}
