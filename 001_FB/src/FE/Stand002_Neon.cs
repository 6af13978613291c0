/*
 * Plays the assigned Animation whenever a collider whose object is named Ball enters this trigger.
 */
using UnityEngine;

namespace FE
{
    public class Stand002_Neon : MonoBehaviour
    {
        public Animation Obj;

        void OnTriggerEnter(Collider other)
        {
            if (other.name == "Ball")
            {
                Obj.Play();
            }
        }
    }
}
