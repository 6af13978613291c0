/*
 * Fades a CanvasGroup's alpha over a duration with a coroutine. Begin stops any running fade,
 * shows the object, and lerps alpha from 1 to 0 for FadeIn or from 0 to 1 for FadeOut.
 */
using UnityEngine;
using System.Collections;

namespace FB
{
    /// <summary>A full-screen fade over the match (to black and back).</summary>
    public class UIScreenTransition : MonoBehaviour
    {
        public enum Mode { FadeIn, FadeOut }

        public CanvasGroup canvasGroup;

        public bool Initialize()
        {
            if (canvasGroup == null)
            {
                // Uses a CanvasGroup already on the object and adds one only when none is found.
                canvasGroup = GetComponent<CanvasGroup>() ?? gameObject.AddComponent<CanvasGroup>();
            }
            canvasGroup.alpha = 0f;
            return true;
        }

        /// <summary>FadeIn brings the picture in from black, FadeOut takes it to black.</summary>
        public void Begin(Mode mode, float duration)
        {
            if (canvasGroup == null)
            {
                Initialize();
            }
            // Stopping first keeps two fades from writing alpha at the same time.
            StopAllCoroutines();
            gameObject.SetActive(true);
            StartCoroutine(Fade(mode == Mode.FadeIn ? 1f : 0f, mode == Mode.FadeIn ? 0f : 1f, duration));
        }

        IEnumerator Fade(float from, float to, float duration)
        {
            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                canvasGroup.alpha = Mathf.Lerp(from, to, t / duration);
                yield return null;
            }
            // Sets the end alpha exactly, because the loop stops before t reaches the duration.
            // With a zero duration the alpha jumps straight there.
            canvasGroup.alpha = to;
        }
    }
}
