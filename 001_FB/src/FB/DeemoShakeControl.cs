using UnityEngine;

namespace FB
{
    /// <summary>Keeps the skybox camera turned with the shaking game camera it sits on.</summary>
    public class DeemoShakeControl : MonoBehaviour
    {
        public Camera skyboxCamera;

        void LateUpdate()
        {
            if (skyboxCamera != null)
            {
                skyboxCamera.transform.rotation = transform.rotation;
            }
        }
    }
}
