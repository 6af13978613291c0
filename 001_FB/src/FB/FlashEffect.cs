/*
 * Pulses the emission color of every renderer material under this object between black and
 * flashColor until a deadline, then blacks it out. StartFlash gathers the materials only on its
 * first call and afterwards just moves the deadline, so calling it again extends a running flash.
 * Update drives the pulse and ends it once the time has passed; EndFlash with bAll resets the
 * emission even when no flash is running.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// Makes an object's renderers flash white for a while (a skill, a fever ball): the
    /// emission blinks until EndFlash, which with bAll also ends the flashes it started before.
    /// </summary>
    public class FlashEffect : MonoBehaviour
    {
        public Color flashColor = Color.white;
        public float frequency = 8f;

        private float endTime;
        private bool flashing;
        private List<Material> materials;

        public void StartFlash(float duration)
        {
            if (materials == null)
            {
                materials = new List<Material>();
                foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
                {
                    materials.AddRange(renderer.materials);
                }
            }
            endTime = Time.time + duration;
            flashing = true;
        }

        public void EndFlash(bool bAll)
        {
            if (!flashing && !bAll)
            {
                return;
            }
            flashing = false;
            SetEmission(Color.black);
        }

        void SetEmission(Color color)
        {
            if (materials != null)
            {
                for (int i = 0; i < materials.Count; i++)
                {
                    materials[i].SetColor("_EmissionColor", color);
                }
            }
        }

        void Update()
        {
            if (!flashing)
            {
                return;
            }
            if (Time.time >= endTime)
            {
                EndFlash(false);
                return;
            }
            // Abs of sin runs from 0 to 1 with period pi/frequency, so at 8 each blink lasts about
            // 0.39 s.
            SetEmission(flashColor * Mathf.Abs(Mathf.Sin(Time.time * frequency)));
        }
    }
}
