/*
 * Deactivates its GameObject a set time after each enable, optionally fading the _TintColor alpha
 * of its mesh materials along the way. Awake records each material's original alpha, and OnEnable
 * starts Timer, which runs once per frame. OnDisable restores the recorded alphas, so the next
 * enable starts fully visible again.
 */
using System.Collections;
using UnityEngine;

namespace FB
{
    public class EffectTimer : MonoBehaviour
    {
        public enum Type        { Default, FadeOut }

        public Type             type;
        public float            duration;
        [Range(0.0f, 1.0f)]
        public float            fadeOutStartRate;

        private Coroutine       coroutine;
        private Material[]      materials;
        private float[]         alphas;

        private void Awake()
        {
            var renderer                            = GetComponent<MeshRenderer>();
            if (null != renderer)
            {
                // Renderer.materials returns per-renderer material instances, so fading does not
                // change shared materials.
                materials                           = renderer.materials;
                alphas                              = new float[materials.Length];
                for (var i = 0; i < alphas.Length; i++)
                {
                    alphas[i]                       = materials[i].GetColor("_TintColor").a;
                }
            }
        }

        private void OnEnable()
        {
            // Re-enabling restarts the countdown from zero.
            if (null != coroutine)
            {
                StopCoroutine(coroutine);
            }
            coroutine                               = StartCoroutine(Timer());
        }

        private IEnumerator Timer()
        {
            var elapsed                             = 0.0f;
            // With a duration of 0 or less the loop never runs and the object is deactivated
            // immediately.
            while (elapsed < duration)
            {
                elapsed                            += Time.deltaTime;
                var t                               = elapsed / duration;
                switch (type)
                {
                    case Type.FadeOut:
                        if ((null != materials) && (t > fadeOutStartRate))
                        {
                            for (var i = 0; i < materials.Length; i++)
                            {
                                var color               = materials[i].GetColor("_TintColor");
                                // Example: duration 2 and fadeOutStartRate 0.5 start the fade
                                // after 1 s, and at elapsed 1.5 the factor is 0.25. The start
                                // value is the current alpha, so each frame removes that fraction
                                // of what is left.
                                var alpha               = Mathf.Lerp(color.a, 0.0f, (elapsed - fadeOutStartRate * duration) / duration);
                                color.a                 = alpha;
                                materials[i].SetColor("_TintColor", color);
                            }
                        }
                        break;
                }
                yield return new WaitForEndOfFrame();
            }
            coroutine                               = null;
            gameObject.SetActive(false);
        }

        private void OnDisable()
        {
            if (null != coroutine)
            {
                StopCoroutine(coroutine);
            }
            // alphas is null when there was no MeshRenderer, and the restore is then skipped.
            if (null != alphas)
            {
                for (var i = 0; i < alphas.Length; i++)
                {
                    var color                       = materials[i].GetColor("_TintColor");
                    color.a                         = alphas[i];
                    materials[i].SetColor("_TintColor", color);
                }
            }
            coroutine                               = null;
        }
    }
}
